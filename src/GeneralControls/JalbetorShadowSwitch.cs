/*
 * A two-state toggle switch drawn into two cached bitmaps: index 0 for Close with the knob on the
 * left, index 1 for Open with the knob on the right. DrawButton rebuilds both bitmaps on load, on
 * resize and whenever a setter changes an appearance property, and then shows the one matching the
 * current state. Each click or double click flips the state, swaps BackgroundImage and raises the
 * state events. The control does not repaint during a toggle.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using PrineLin.ConfigClass;

namespace PrineLin.GeneralControls;

[DefaultEvent("eventStateChanged")]
[ToolboxBitmap(typeof(Button))]
internal class JalbetorShadowSwitch : JalbetorControlBase
{
    /// <summary>
    /// Handlers receive the state the switch has just changed to.
    /// </summary>
    public delegate void StateChangedEventHandler(SwitchState state);

    public enum SwitchState
    {
        Open = 0,
        Close = 1
    }

    /// <summary>
    /// After DrawButton runs, this list always holds exactly two bitmaps: Close at index 0 and Open
    /// at index 1. OnClick and OnDoubleClick index into it directly.
    /// </summary>
    private List<Bitmap> BkImage = new();

    /// <summary>
    /// Used as a divisor in the glow alpha calculation. The ShadowWidth setter keeps it at 2 or
    /// more.
    /// </summary>
    private int lyShadowWidth = 4;

    private int lyRadius = 3;

    private Color lyShadowColor_Open = Color.GreenYellow;

    private Color lyShadowColor_Close = Color.DimGray;

    private Color lyBorderColor = Color.Black;

    private Color lySwitchCloseColor = Color.Black;

    private Color lySwitchOpenColor = Color.DeepSkyBlue;

    private SwitchState lyInitialState = SwitchState.Close;

    private SwitchState lyCurrentState = SwitchState.Close;

    private bool _useGradient;

    private Color lyBKColor = Color.FromArgb(66, 66, 66);

    public delegate void StateOpenEventHandler();

    public delegate void StateCloseEventHandler();

    /// <summary>
    /// Sets the default size to 80×40 with a transparent back color.
    /// </summary>
    protected override void InitControl()
    {
        base.InitControl();
        BackColor = Color.Transparent;
        Size = new Size(80, 40);
    }

    /// <summary>
    /// Left empty because the switch is shown entirely through BackgroundImage.
    /// </summary>
    protected override void DrawControl(Graphics G)
    {
    }

    public event StateChangedEventHandler eventStateChanged;

    public event StateOpenEventHandler eventStateOpen;

    public event StateCloseEventHandler eventStateClose;

    public bool UseGradient
    {
        get { return _useGradient; }
        set
        {
            _useGradient = value;
            DrawButton();
        }
    }

    public Color BKColor
    {
        get { return lyBKColor; }
        set
        {
            lyBKColor = value;
            DrawButton();
        }
    }

    /// <summary>
    /// Setting this property neither redraws the switch nor raises any events. Setting
    /// InitialState sets it too.
    /// </summary>
    public SwitchState CurrentState
    {
        get { return lyCurrentState; }
        set { lyCurrentState = value; }
    }

    /// <summary>
    /// Sets both the initial and the current state, then redraws, so the shown bitmap follows the
    /// new value at once.
    /// </summary>
    public SwitchState InitialState
    {
        get { return lyInitialState; }
        set
        {
            lyInitialState = value;
            lyCurrentState = value;
            DrawButton();
        }
    }

    public Color ShadowColor_Open
    {
        get { return lyShadowColor_Open; }
        set
        {
            lyShadowColor_Open = value;
            DrawButton();
        }
    }

    public Color ShadowColor_Close
    {
        get { return lyShadowColor_Close; }
        set
        {
            lyShadowColor_Close = value;
            DrawButton();
        }
    }

    public Color BorderColor
    {
        get { return lyBorderColor; }
        set
        {
            lyBorderColor = value;
            DrawButton();
        }
    }

    public Color SwitchCloseColor
    {
        get { return lySwitchCloseColor; }
        set
        {
            lySwitchCloseColor = value;
            DrawButton();
        }
    }

    public Color SwitchOpenColor
    {
        get { return lySwitchOpenColor; }
        set
        {
            lySwitchOpenColor = value;
            DrawButton();
        }
    }

    /// <summary>
    /// A negative value becomes 5 rather than keeping the old radius.
    /// </summary>
    public int Radius
    {
        get { return lyRadius; }
        set
        {
            lyRadius = ((value >= 0) ? value : 5);
            DrawButton();
        }
    }

    /// <summary>
    /// Any value of 2 or less becomes 2.
    /// </summary>
    public int ShadowWidth
    {
        get { return lyShadowWidth; }
        set
        {
            lyShadowWidth = ((value > 2) ? value : 2);
            DrawButton();
        }
    }

    protected override void OnMouseEnter(EventArgs e)
    {
        base.OnMouseEnter(e);
        Cursor = Cursors.Hand;
    }

    protected override void OnMouseLeave(EventArgs e)
    {
        base.OnMouseLeave(e);
        Cursor = Cursors.Default;
    }

    /// <summary>
    /// Builds the bitmaps before the base load logic runs.
    /// </summary>
    protected override void OnLoad(EventArgs e)
    {
        DrawButton();
        base.OnLoad(e);
    }

    /// <summary>
    /// The order here is fixed. First the state flips and the bitmap is swapped. Then
    /// eventStateChanged fires with the new state, followed by either eventStateOpen or
    /// eventStateClose. Click subscribers on the base run last, after all state events.
    /// </summary>
    protected override void OnClick(EventArgs e)
    {
        CurrentState = ((lyCurrentState == SwitchState.Close) ? SwitchState.Open : SwitchState.Close);
        BackgroundImage = ((lyCurrentState == SwitchState.Open) ? BkImage[1] : BkImage[0]);
        if (this.eventStateChanged != null)
        {
            this.eventStateChanged(CurrentState);
        }

        if (lyCurrentState == SwitchState.Open && this.eventStateOpen != null)
        {
            this.eventStateOpen();
        }

        if (lyCurrentState == SwitchState.Close && this.eventStateClose != null)
        {
            this.eventStateClose();
        }

        base.OnClick(e);
    }

    /// <summary>
    /// This handler performs the same toggle as OnClick, independently of it.
    /// </summary>
    protected override void OnDoubleClick(EventArgs e)
    {
        CurrentState = ((lyCurrentState == SwitchState.Close) ? SwitchState.Open : SwitchState.Close);
        BackgroundImage = ((lyCurrentState == SwitchState.Open) ? BkImage[1] : BkImage[0]);
        if (this.eventStateChanged != null)
        {
            this.eventStateChanged(CurrentState);
        }

        if (lyCurrentState == SwitchState.Open && this.eventStateOpen != null)
        {
            this.eventStateOpen();
        }

        if (lyCurrentState == SwitchState.Close && this.eventStateClose != null)
        {
            this.eventStateClose();
        }

        base.OnDoubleClick(e);
    }

    /// <summary>
    /// Rebuilds both bitmaps and shows the one for CurrentState, so a resize or property change
    /// keeps the toggled state.
    /// </summary>
    private void DrawButton()
    {
        // The old bitmaps are disposed before the list is cleared, so resizes and property changes
        // do not leak them.
        foreach (var old in BkImage)
            old.Dispose();
        BkImage.Clear();
        BkImage.Add(new Bitmap(Width, Height));
        BkImage.Add(new Bitmap(Width, Height));
        using (var graphics = Graphics.FromImage(BkImage[0]))
        {
            graphics.SmoothingMode = SmoothingMode.HighQuality;
            // Track for the Close look. For 80×40 with ShadowWidth 4, it is at (5,5) and sized
            // 69×29.
            using (var path = GraphicsExtensions.GetRoundRect(new Rectangle(lyShadowWidth + 1, lyShadowWidth + 1, Width - 2 * lyShadowWidth - 1 - 2, Height - 2 * lyShadowWidth - 1 - 2), lyRadius))
            {
                using (var brush = new SolidBrush(lyBKColor))
                {
                    graphics.FillPath(brush, path);
                }
            }

            // The glow starts fully transparent, and each ring below gets its own alpha.
            var color = Color.FromArgb(0, lyShadowColor_Close);
            using (var pen = new Pen(color, 3f))
            {
                for (int i = 0; i < lyShadowWidth; i++)
                {
                    // Integer math gives alpha 255/ShadowWidth/3 × i. For width 4 that is 0, 21,
                    // 42 and 63, so the inner rings are more opaque.
                    pen.Color = Color.FromArgb(255 / lyShadowWidth / 3 * i, color);
                    // The rings cover the left half plus ShadowWidth and shrink by one pixel on
                    // each side per step. For 80×40, ring 0 is 42×39.
                    DrawRoundRectangle(graphics, pen, new Rectangle(i, i, (Width - 1) / 2 + lyShadowWidth - 2 * i - 1, Height - 2 * i - 1), lyRadius + 4);
                }
            }

            // When UseGradient is false, both ends of the gradient are the same color, so the knob
            // is effectively filled solid.
            using (var knobBrush = new LinearGradientBrush(new Point(0, 0), new Point(0, Height - 1), lySwitchCloseColor, _useGradient ? ControlPaint.Dark(lySwitchCloseColor) : lySwitchCloseColor))
            {
                // Knob on the left half. For 80×40 with ShadowWidth 4, it is at (4,4) and sized
                // 35×31.
                using (var knobPath = GraphicsExtensions.GetRoundRect(new Rectangle(lyShadowWidth, lyShadowWidth, (Width - 1) / 2 - lyShadowWidth, Height - 2 * lyShadowWidth - 1), lyRadius))
                {
                    graphics.FillPath(knobBrush, knobPath);
                    using (var pen = new Pen(lyShadowColor_Close, 2f))
                        graphics.DrawPath(pen, knobPath);
                }
            }
        }

        using (var graphics = Graphics.FromImage(BkImage[1]))
        {
            graphics.SmoothingMode = SmoothingMode.HighQuality;
            // The Open track is inset more than the Close track. For 80×40 with ShadowWidth 4, it
            // is at (6,6) and sized 63×28.
            using (var path = GraphicsExtensions.GetRoundRect(new Rectangle(lyShadowWidth + 2, lyShadowWidth + 2, Width - 1 - 4 * lyShadowWidth, Height - 2 * lyShadowWidth - 4), lyRadius))
            {
                using (var brush = new SolidBrush(lyBKColor))
                {
                    graphics.FillPath(brush, path);
                }
            }

            var color = Color.FromArgb(0, lyShadowColor_Open);
            using (var knobBrush = new LinearGradientBrush(new Point(0, 0), new Point(0, Height - 1), lySwitchOpenColor, _useGradient ? ControlPaint.Dark(lySwitchOpenColor) : lySwitchOpenColor))
            {
                // Knob on the right half, starting at (Width - 1)/2: for an 80-wide switch, X=39
                // and width 35.
                using (var knobPath = GraphicsExtensions.GetRoundRect(new Rectangle((Width - 1) / 2, lyShadowWidth, (Width - 1) / 2 - lyShadowWidth, Height - 2 * lyShadowWidth - 1), lyRadius))
                {
                    graphics.FillPath(knobBrush, knobPath);
                    using (var pen = new Pen(lyShadowColor_Open, 2f))
                        graphics.DrawPath(pen, knobPath);
                }
            }

            // These rings are drawn after the knob, so they lie over it. The color is updated
            // after each draw, so every ring uses the previous index's alpha. For width 4 the
            // alphas are 0, 0, 21 and 42.
            using (var pen = new Pen(color, 3f))
            {
                for (int j = 0; j < lyShadowWidth; j++)
                {
                    DrawRoundRectangle(graphics, pen, new Rectangle(j + (Width - 1) / 2 - lyShadowWidth, j, (Width - 1) / 2 + lyShadowWidth - 2 * j - 1, Height - 2 * j - 1), lyRadius);
                    pen.Color = Color.FromArgb(255 / lyShadowWidth / 3 * j, color);
                }
            }
        }

        // The bitmap is chosen from the current state, so a redraw keeps whatever state the switch
        // has been toggled to.
        BackgroundImage = ((lyCurrentState == SwitchState.Close) ? BkImage[0] : BkImage[1]);
    }

    protected override void OnResize(EventArgs e)
    {
        base.OnResize(e);
        DrawButton();
    }

    /// <summary>
    /// Builds a rounded path, strokes it and disposes the path immediately afterwards.
    /// </summary>
    private void DrawRoundRectangle(Graphics g, Pen pen, Rectangle rect, int cornerRadius)
    {
        using (var path = GraphicsExtensions.GetRoundRect(rect, cornerRadius))
        {
            g.DrawPath(pen, path);
        }
    }
}
