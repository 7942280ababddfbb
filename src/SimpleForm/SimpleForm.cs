/*
 * Provides owner-drawn WinForms parts for a borderless look: a button that switches between
 * pre-rendered state bitmaps, a small round caption button that minimizes, maximizes or closes its
 * form, and a form base that paints its own header and clips itself to rounded corners.
 * SimpleButton renders every state into a bitmap list whenever a visual property, the size or the
 * focus changes, and input events then only pick which bitmap is shown. SimpleControlBase finds
 * its form at load and either acts on it directly or hands clicks to a subscriber. SimpleFormBase
 * owns header height, colors and window region, and SimpleForm adds a drawn close box, header
 * dragging and a status bar whose color follows the header's.
 */
using PrineLin.ConfigClass;
using PrineLin.ControlDesigner;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Drawing.Design;
using System.Drawing.Text;

namespace PrineLin.SimpleForm { 
	#region 简易按钮
	/// <summary>
	/// Bitmap indices are fixed: 0 normal, 1 hover (lighter fill), 2 pressed (20% darker), 3
	/// disabled (normal plus a translucent gray overlay); every event handler below relies on that
	/// order.
	/// </summary>
	[DefaultEvent("Click")]
	public class SimpleButton : UserControl { 
		/// <summary>
		/// Holds the four state bitmaps built by DrawButton; it stays empty until DrawButton first
		/// runs at load, on a resize or on a property change.
		/// </summary>
		private List<Bitmap> BackImgs = new List<Bitmap>();
		/// <summary>
		/// Visual property setters rebuild all four bitmaps at once through DrawButton instead of
		/// invalidating, because what is shown is the chosen BackgroundImage.
		/// </summary>
		public Color FocusUnderLineColor { 
			get { 
				return _focusUnderLineColor; 
			} 
			set { 
				_focusUnderLineColor = value; 
				DrawButton(); 
			} 
		}

		/// <summary>
		/// Turns on a 3-pixel underline near the bottom edge that is baked in only while the
		/// control has focus; the focus handlers redraw only when this is on.
		/// </summary>
		public bool FoucsUnderLine { 
			get { 
				return _focusUnderLine; 
			} 
			set { 
				_focusUnderLine = value; 
				DrawButton(); 
			} 
		}

		public Color FillColor { 
			get { 
				return _fillColor; 
			} 
			set { 
				_fillColor = value; 
				DrawButton(); 
			} 
		}

		/// <summary>
		/// Text and Font are backed by private fields and kept visible to the designer, so designer
		/// edits also regenerate the bitmaps.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[EditorBrowsable(EditorBrowsableState.Always)]
		[Browsable(true)]
		public override string Text { 
			get { 
				return _text; 
			} 
			set { 
				_text = value; 
				DrawButton(); 
			} 
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[EditorBrowsable(EditorBrowsableState.Always)]
		[Browsable(true)]
		public override Font Font { 
			get { 
				return _font; 
			} 
			set { 
				_font = value; 
				DrawButton(); 
			} 
		}

		/// <summary>
		/// Corner radius for FillRoundRect; it also insets the focus underline at each end, e.g.
		/// radius 3 on a 120-wide button draws it from x 3 to x 117.
		/// </summary>
		public int Radius { 
			get { 
				return _radius; 
			} 
			set { 
				_radius = value; 
				DrawButton(); 
			} 
		}

		private bool _focusUnderLine;
		private Color _fillColor = Color.FromArgb(55, 55, 55);
		private string _text = "SimpleBtn";
		private int _radius = 3;
		private Color _focusUnderLineColor = Color.Orange;
		private Font _font = new Font("宋体", 11);
		public SimpleButton() { 
			SetStyle(ControlStyles.UserPaint|ControlStyles.AllPaintingInWmPaint|ControlStyles.OptimizedDoubleBuffer, true);
			ForeColor = Color.White;
			Size = new Size(120, 30);
		}

		protected override void OnLoad(EventArgs e) { 
			base.OnLoad(e);
			// First build of the state bitmaps, once the control is loaded.
			DrawButton();
		}

		/// <summary>
		/// The underline depends on Focused at draw time, so a focus change has to rebuild the
		/// bitmaps.
		/// </summary>
		protected override void OnGotFocus(EventArgs e) { 
			base.OnGotFocus(e);
			if (_focusUnderLine) { 
				DrawButton();
			} 
		}

		protected override void OnLostFocus(EventArgs e) { 
			base.OnLostFocus(e);
			if (_focusUnderLine) { 
				DrawButton();
			} 
		}

		protected override void OnSizeChanged(EventArgs e) { 
			base.OnSizeChanged(e);
			DrawButton();
		}

		/// <summary>
		/// Hover shows index 1; leave, press and release switch among 0, 2 and 1, so after a mouse
		/// release the pointer is still over the control and hover shows again.
		/// </summary>
		protected override void OnMouseEnter(EventArgs e) { 
			base.OnMouseEnter(e);
			BackgroundImage = BackImgs[1];
		}

		protected override void OnMouseLeave(EventArgs e) { 
			BackgroundImage = BackImgs[0];
			base.OnMouseLeave(e);
		}

		protected override void OnMouseDown(MouseEventArgs e) { 
			base.OnMouseDown(e);
			BackgroundImage = BackImgs[2];
		}

		/// <summary>
		/// Enter or Space shows the pressed image on key down; the matching key up raises Click and
		/// returns to the normal image, like a mouse press and release.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e) { 
			base.OnKeyDown(e);
			if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Space && this.Enabled) { 
				BackgroundImage = BackImgs[2];
			} 
		}

		protected override void OnKeyUp(KeyEventArgs e) { 
			base.OnKeyUp(e);
			if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Space && this.Enabled) { 
				OnClick(new EventArgs());
				BackgroundImage = BackImgs[0];
			} 
		}

		protected override void OnMouseUp(MouseEventArgs e) { 
			base.OnMouseUp(e);
			BackgroundImage = BackImgs[1];
		}

		/// <summary>
		/// Leaving the control resets to the normal image whatever state was showing.
		/// </summary>
		protected override void OnLeave(EventArgs e) { 
			base.OnLeave(e);
			BackgroundImage = BackImgs[0];
		}


		public virtual void DrawButton() { 
			// Disposes the previous bitmaps before clearing, since the list owns them;
			// BackgroundImage keeps referring to an old one until the final assignment below.
			for (int q = BackImgs.Count - 1; q >= 0; q--) { 
				BackImgs[q]?.Dispose();
			} 
			BackImgs?.Clear();
			// Each bitmap matches the current size, so this method reruns after every resize.
			for (int q = 0; q < 4; q++) { 
				BackImgs.Add(new Bitmap(this.Width, this.Height));
			}
			using (Graphics g = Graphics.FromImage(BackImgs[0])) { 
				g.SmoothingMode = SmoothingMode.HighQuality;
				// The Width-1 by Height-1 rectangle keeps the rounded shape inside the bitmap.
				GraphicsExtensions.FillRoundRect(g, _fillColor, 0, 0, this.Width - 1, this.Height - 1, _radius);
				GraphicsExtensions.FillRoundRect(g, _fillColor, 0, 0, this.Width - 1, this.Height - 1, _radius);
				using (StringFormat sf = new StringFormat()) { 
					sf.LineAlignment = StringAlignment.Center;
					sf.Alignment = StringAlignment.Center;
					using (var fontBrush = new SolidBrush(this.ForeColor)) { 
						// Text is centered both ways over the whole control in ForeColor, the same
						// in every state.
						g.DrawString(_text, Font, fontBrush, new System.Drawing.Rectangle(0, 0, this.Width, this.Height), sf);
					} 
				}
				g.SmoothingMode = SmoothingMode.None;
				// The underline sits 3 pixels above the bottom, from x=Radius to Width-Radius, and
				// only when it is enabled and the control is focused right now.
				if (_focusUnderLine && Focused) { 
					using (Pen p = new Pen(_focusUnderLineColor, 3)) { 
						g.DrawLine(p, _radius, Height - 3, Width - _radius, Height - 3);
					} 
				}
			}

			using (Graphics g = Graphics.FromImage(BackImgs[1])) { 
				g.SmoothingMode = SmoothingMode.HighQuality;
				// Hover state: same layout with ControlPaint.Light of the fill color.
				GraphicsExtensions.FillRoundRect(g, ControlPaint.Light(_fillColor), 0, 0, this.Width - 1, this.Height - 1, _radius);
				GraphicsExtensions.FillRoundRect(g, ControlPaint.Light(_fillColor), 0, 0, this.Width - 1, this.Height - 1, _radius);
				using (StringFormat sf = new StringFormat()) { 
					sf.LineAlignment = StringAlignment.Center;
					sf.Alignment = StringAlignment.Center;
					using (var fontBrush = new SolidBrush(this.ForeColor)) { 
						g.DrawString(_text, Font, fontBrush, new System.Drawing.Rectangle(0, 0, this.Width, this.Height), sf);
					} 
				}
				g.SmoothingMode = SmoothingMode.None;
				if (_focusUnderLine && Focused) { 
					using (Pen p = new Pen(_focusUnderLineColor, 3)) { 
						g.DrawLine(p, _radius, Height - 3, Width - _radius, Height - 3);
					} 
				}
			}

			using (Graphics g = Graphics.FromImage(BackImgs[2])) { 
				g.SmoothingMode = SmoothingMode.HighQuality;
				// Pressed state: fill darkened by 20%.
				GraphicsExtensions.FillRoundRect(g, ControlPaint.Dark(_fillColor, 0.2f), 0, 0, this.Width - 1, this.Height - 1, _radius);
				GraphicsExtensions.FillRoundRect(g, ControlPaint.Dark(_fillColor, 0.2f), 0, 0, this.Width - 1, this.Height - 1, _radius);
				using (StringFormat sf = new StringFormat()) { 
					sf.LineAlignment = StringAlignment.Center;
					sf.Alignment = StringAlignment.Center;
					using (var fontBrush = new SolidBrush(this.ForeColor)) { 
						g.DrawString(_text, Font, fontBrush, new System.Drawing.Rectangle(0, 0, this.Width, this.Height), sf);
					} 
				}
				g.SmoothingMode = SmoothingMode.None;
				if (_focusUnderLine && Focused) { 
					using (Pen p = new Pen(_focusUnderLineColor, 3)) { 
						g.DrawLine(p, _radius, Height - 3, Width - _radius, Height - 3);
					} 
				}
			}

			using (Graphics g = Graphics.FromImage(BackImgs[3])) { 
				g.SmoothingMode = SmoothingMode.HighQuality;
				GraphicsExtensions.FillRoundRect(g, _fillColor, 0, 0, this.Width - 1, this.Height - 1, _radius);
				GraphicsExtensions.FillRoundRect(g, _fillColor, 0, 0, this.Width - 1, this.Height - 1, _radius);
				using (StringFormat sf = new StringFormat()) { 
					sf.LineAlignment = StringAlignment.Center;
					sf.Alignment = StringAlignment.Center;
					using (var fontBrush = new SolidBrush(this.ForeColor)) { 
						g.DrawString(_text, Font, fontBrush, new Rectangle(0, 0, this.Width, this.Height), sf);
					} 
				}
				// Disabled state: after the normal content, a DimGray wash at alpha 100 covers
				// everything; no focus underline is drawn in this one.
				GraphicsExtensions.FillRoundRect(g, Color.FromArgb(100, Color.DimGray), 0, 0, this.Width - 1, this.Height - 1, _radius);
			}
			// Enabled decides whether the normal or the disabled image is shown after a rebuild.
			BackgroundImage = Enabled ? BackImgs[0] : BackImgs[3];
		}
	}
	#endregion

	#region 关闭最小窗体按钮
	/// <summary>
	/// Property setters only invalidate; the drawing itself is done in DrawControl, which reads the
	/// fields below.
	/// </summary>
	[DefaultEvent("eventButtonDown")]
	[Designer(typeof(InnerPanelDesigner))]
	public abstract class SimpleControlBase : JalbetorControlBase { 
		public Color FillColor { 
			get { 
				return _fillColor; 
			} 
			set { 
				_fillColor = value;
				this.Invalidate();
			} 
		}

		public Color HoverColor { 
			get { 
				return _hoverColor; 
			} 
			set { 
				_hoverColor = value;
				this.Invalidate();
			} 
		}

		private Color _fillColor = Color.DimGray;
		/// <summary>
		/// True between mouse enter and leave; it switches the glyph pen from ForeColor to
		/// HoverColor.
		/// </summary>
		private bool _mouseEnter = false;
		private BtnTypes _btnType = BtnTypes.Close;
		private Color _hoverColor = Color.Orange;
		private bool _showCircle = true;
		public delegate void BtnDownEventHandler(object sender);
		public event BtnDownEventHandler eventButtonDown;
		/// <summary>
		/// The hosting form, captured in OnLoad; the Max glyph and the default click actions read
		/// it.
		/// </summary>
		private Form dlg;
		public enum BtnTypes { 
			Min = 0,
			Max = 1,
			Close = 2
		}

		public BtnTypes BtnType { 
			get { 
				return _btnType; 
			} 
			set { 
				_btnType = value;
				this.Invalidate();
			} 
		}

		public bool ShowCircle { 
			get { 
				return _showCircle; 
			} 
			set { 
				_showCircle = value;
				this.Invalidate();
			} 
		}

		public SimpleControlBase() { 
			this.Size = new Size(25, 25);
			this.ForeColor = Color.White;
			this.Anchor = AnchorStyles.Right | AnchorStyles.Top;
			// Not selectable, so clicking it does not move focus away from the form's controls.
			this.SetStyle(ControlStyles.Selectable, false);
		}

		protected override void DrawControl(Graphics G) { 
			G.SmoothingMode = SmoothingMode.HighQuality;
			if (_showCircle) { 
				// Two stacked gradient ellipses, both top to bottom: an outer rim from 20% to 50%
				// darker, and an inner body inset by one pixel from 20% lighter to 40% darker.
				using (LinearGradientBrush b = new LinearGradientBrush(new Rectangle(-1, -1, this.Width + 1, this.Height + 1), ControlPaint.Dark(_fillColor, 0.2f), ControlPaint.Dark(_fillColor, 0.5f), 90)) { 
					G.FillEllipse(b, 0, 0, this.Width - 1, this.Height - 1);
				} 
				using (LinearGradientBrush b = new LinearGradientBrush(new Rectangle(0, 0, this.Width, this.Height), ControlPaint.Light(_fillColor, 0.2f), ControlPaint.Dark(_fillColor, 0.4f), 90)) { 
					G.FillEllipse(b, 1, 1, this.Width - 3, this.Height - 3);
				} 
			}
			G.SmoothingMode = SmoothingMode.None;
			// The glyph box is the middle third minus one pixel; for 25x25 it is at (8,8) sized
			// 8x8, since 25-2*8-1 is 8.
			var R = new Rectangle(this.Width / 3, this.Height / 3, this.Width - 2 * this.Width / 3 - 1, this.Height - 2 * this.Height / 3 - 1);
			using (Pen p = new Pen(_mouseEnter ? _hoverColor : this.ForeColor, 2)) { 
				switch (_btnType) { 
					case BtnTypes.Min: 
						// Minimize: a 3-pixel bar 3 pixels above the box bottom, 2 pixels wider on
						// each side; for 25x25 it runs from (6,13) to (18,13).
						p.Width = 3;
						G.DrawLine(p, R.X - 2, R.Y + R.Height - 3, R.X + R.Width + 2, R.Height + R.Y - 3);
						break;
					case BtnTypes.Max: 
						// The Maximize glyph follows the form's state: one rectangle, a pixel
						// larger, when Normal, or two overlapping windows when Maximized.
						if (dlg.WindowState == FormWindowState.Normal) { 
							R.Width += 1;
							R.Height += 1;
							G.DrawRectangle(p, R);
						} else if (dlg.WindowState == FormWindowState.Maximized) { 
							// The back window is drawn first, then the front one is filled with a
							// 10% darker fill to hide the overlap; for 25x25 the back is at (11,8)
							// and the front at (8,11), both 6x6.
							G.DrawRectangle(p, new Rectangle(this.Width / 2 - 1, this.Height / 4 + 2, this.Width / 4, this.Height / 4));
							using (SolidBrush b = new SolidBrush(ControlPaint.Dark(_fillColor, 0.1f))) { 
								G.FillRectangle(b, new Rectangle((int)(this.Width / 3.5 + 1), this.Height / 2 - 1, this.Width / 4, this.Height / 4));
							} 
							G.DrawRectangle(p, new Rectangle((int)(this.Width / 3.5 + 1), this.Height / 2 - 1, this.Width / 4, this.Height / 4));
						} 
						break;
					case BtnTypes.Close: 
						// Close: the two diagonals of the glyph box form an X.
						p.StartCap = LineCap.Round;
						p.DashCap = DashCap.Triangle;
						G.DrawLine(p, R.X, R.Y, R.X + R.Width, R.Y + R.Height);
						p.StartCap = LineCap.Triangle;
						p.EndCap = LineCap.Custom;
						G.DrawLine(p, R.X, R.Y + R.Height, R.X + R.Width, R.Y);
						break;
				} 
			} 
			// Disabled: a translucent ellipse in the fill color dims the circle and glyph.
			if (!this.Enabled) { 
				using (SolidBrush b = new SolidBrush(Color.FromArgb(100, FillColor))) { 
					G.FillEllipse(b, 2, 2, this.Width - 5, this.Height - 5);
				} 
			}
		}

		protected override void OnLoad(EventArgs e) { 
			base.OnLoad(e);
			dlg = this.FindForm();
			dlg.Resize += dlg_Resize;
		}

		/// <summary>
		/// Repaints when the form becomes maximized so the Max glyph takes its restore shape.
		/// </summary>
		private void dlg_Resize(object sender, EventArgs e) { 
			if (dlg.WindowState == FormWindowState.Maximized) { 
				this.Invalidate();
			} 
		}

		protected override void OnMouseEnter(EventArgs e) { 
			base.OnMouseEnter(e);
			_mouseEnter = true;
			this.Invalidate();
		}

		protected override void OnMouseDown(MouseEventArgs e) { 
			base.OnMouseDown(e);
			this.Cursor = Cursors.Hand;
		}

		protected override void OnMouseUp(MouseEventArgs e) { 
			base.OnMouseUp(e);
			this.Cursor = Cursors.Default;
		}

		protected override void OnMouseLeave(EventArgs e) { 
			base.OnMouseLeave(e);
			_mouseEnter = false;
			this.Invalidate();
		}

		/// <summary>
		/// Each type has a default action on the form that runs only when eventButtonDown has no
		/// subscriber; with a subscriber the event replaces it, so the subscriber must minimize,
		/// maximize or close on its own.
		/// </summary>
		protected override void OnMouseClick(MouseEventArgs e) { 
			base.OnMouseClick(e);
			if (!this.Enabled) { 
				return;
			} 
			switch (_btnType) { 
				case BtnTypes.Min: 
					if (eventButtonDown == null) 
						dlg.WindowState = FormWindowState.Minimized;
					else 
						eventButtonDown?.Invoke(this);
					break;
				case BtnTypes.Max: 
					if (eventButtonDown == null) 
						dlg.WindowState = dlg?.WindowState == FormWindowState.Maximized ? FormWindowState.Normal : FormWindowState.Maximized;
					else 
						eventButtonDown?.Invoke(this);
					break;
				case BtnTypes.Close: 
					if (eventButtonDown == null) 
						dlg?.Close();
					else 
						eventButtonDown?.Invoke(this);
					break;
			} 
		}
	}

	public class SimpleControlButton : SimpleControlBase, IButtonControl { 
		#region IButtonControl Members

		public DialogResult DialogResult { 
			get; 
			set; 
		}

		public SimpleControlButton() { 
			// A transparent background lets the round button show the header behind its corners.
			this.BackColor = Color.Transparent;
		}

		public void NotifyDefault(bool value) { 

		}

		public void PerformClick() { 

		}

		#endregion
	}
	#endregion

	#region 简易对话框
	/// <summary>
	/// The close box is a 10x10 square whose right and top margins are both (HeaderHeight-10)/2;
	/// with HeaderHeight 35 that is 12, placing it at (Width-22, 12). The ShowCloseButton setter,
	/// OnMouseMove, OnPaint and OnMouseClick all compute this same rectangle.
	/// </summary>
	public class SimpleForm : SimpleFormBase { 
		public delegate void CloseButtonClickedEventHandler(SimpleForm sender);
		public event CloseButtonClickedEventHandler eventCloseButtonClicked;
		protected JalbetorStatusBar _bar;
		public JalbetorStatusBar StatusBar { 
			get { 
				return _bar; 
			} 
			set { 
				_bar = value; 
			} 
		}

		private bool _showCloseButton = true;
		public bool ShowCloseButton { 
			get { 
				return _showCloseButton; 
			} 
			set { 
				_showCloseButton = value;
				// Only the close box area is repainted when it is shown or hidden.
				this.Invalidate(new Rectangle(Width - 10 - (HeaderHeight - 10)/2, (HeaderHeight - 10)/2, 10, 10));
			} 
		}

		/// <summary>
		/// When true, the status bar's color follows header color changes, 10% darker.
		/// </summary>
		public bool StyleFlowHeader { 
			get; 
			set; 
		} = true;

		/// <summary>
		/// Whether the pointer is over the close box; it paints the X red and limits repaints to
		/// the moments the state changes.
		/// </summary>
		private bool _mouseHover = false;

		public SimpleForm() : base() { 
			eventHeaderBackColorChanged += SimpleForm_eventHeaderBackColorChanged;
			// A 35-pixel header; the MinimumSize here replaces the base's 300x300.
			HeaderHeight = 35;
			Padding = new Padding(0, 35, 0, 0);
			MinimumSize = new Size(200, 150);
			// The status bar starts with the plain header color; the 10% darkening only applies
			// once HeaderBackColor changes.
			_bar = new JalbetorStatusBar();
			_bar.SizeChangeBarColor = Color.DimGray;
			_bar.Height = 25;
			_bar.Text = "";
			_bar.BackColor = HeaderBackColor;
			this.Controls.Add(_bar);
		}

		protected override void OnMouseMove(MouseEventArgs e) { 
			// A left drag inside the header moves the window through APIHelper.MoveControl, except
			// near the close box, so a press there can still end in a click.
			if (e.Button == MouseButtons.Left && e.Y < HeaderHeight) { 
				if (!_showCloseButton) { 
					APIHelper.MoveControl(Handle);
				} else { 
					if (e.X < Width - 10 - (HeaderHeight - 10)/2 || e.X > Width - 10 && e.Y < (HeaderHeight - 10)/2 || e.Y > HeaderHeight - 10) { 
						APIHelper.MoveControl(Handle);
					} 
				} 
			} 
			using Region r = new Region(new Rectangle(Width - 10 - (HeaderHeight - 10)/2, (HeaderHeight - 10)/2, 10, 10));
			// Hover is tested against the close box on every move, but the right header square is
			// invalidated only when the state flips.
			if (r.IsVisible(e.X, e.Y)) { 
				if (!_mouseHover) { 
					_mouseHover = true;
					this.Invalidate(new Rectangle(Width - HeaderHeight, 0, Width, HeaderHeight));
				} 
			} else if (_mouseHover) { 
				_mouseHover = false;
				this.Invalidate(new Rectangle(Width - HeaderHeight, 0, Width, HeaderHeight));
			} 
			base.OnMouseMove(e);
		}

		protected override void OnPaint(PaintEventArgs e) { 
			base.OnPaint(e);
			if (_showCloseButton) { 
				// Drawn after the base header so the X sits on top of it; red while hovered, white
				// otherwise.
				GraphicsExtensions.DrawClose(e.Graphics, new Rectangle(Width - 10 - (HeaderHeight - 10)/2, (HeaderHeight - 10)/2, 10, 10), _mouseHover ? Color.Red : Color.White, 2);
			} 
		}

		protected override void OnMouseClick(MouseEventArgs e) { 
			base.OnMouseClick(e);
			using Region r = new Region(new Rectangle(Width - 10 - (HeaderHeight - 10)/2, (HeaderHeight - 10)/2, 10, 10));
			// A click on the box closes the form unless eventCloseButtonClicked has a subscriber,
			// which then decides what happens.
			if (r.IsVisible(e.X, e.Y) && ShowCloseButton) { 
				if (eventCloseButtonClicked != null) { 
					eventCloseButtonClicked?.Invoke(this);
				} else 
					Close();
			} 
		}

		private void SimpleForm_eventHeaderBackColorChanged(object sender, Color headBkColor) { 
			if (StyleFlowHeader) { 
				_bar.BackColor = ControlPaint.Dark(headBkColor, 0.1f);
			} 
		}
	}
	#endregion

	#region 简易窗体基类
	/// <summary>
	/// Borderless form base: it paints its header band in the top HeaderHeight pixels, keeps
	/// Padding.Top equal to that height so docked children start below it, and applies a rounded
	/// window region through APIHelper, with radius 0 when maximized.
	/// </summary>
	public class SimpleFormBase : Form { 
		public enum TextAligns { 
			Left = 0,
			Center = 1
		}

		public delegate void HeaderBackColorChangedEventHandler(object sender, Color headBkColor);
		public event HeaderBackColorChangedEventHandler eventHeaderBackColorChanged;
		private int _radius = 9;
		private int _headerHeight = 40;
		private Color _headerBackColor = Color.FromArgb(80, 160, 255);
		private Font _headerFont = new Font("宋体", 12f);
		private Color _headerForeColor = Color.White;
		private bool _headerGradient = true;
		private TextAligns _textAlign;
		public int Radius { 
			get { 
				return _radius; 
			} 
			set { 
				// Values outside 0..HeaderHeight are ignored and the old radius kept, e.g. 50 with
				// a 40-pixel header stays 9; the region is reapplied at once.
				_radius = value >= 0 && value <= _headerHeight ? value : _radius;
				if (WindowState != FormWindowState.Maximized) { 
					APIHelper.SetFormRoundRectRgn(this, Radius); 
				} else { 
					APIHelper.SetFormRoundRectRgn(this, 0);
				} 
			} 
		}

		public bool HeaderGradient { 
			get { 
				return _headerGradient; 
			} 
			set { 
				_headerGradient = value;
				this.Invalidate(new Rectangle(0, 0, this.Width, _headerHeight));
			} 
		}

		public Font HeaderFont { 
			get { 
				return _headerFont; 
			} 
			set { 
				_headerFont = value;
				this.Invalidate(new Rectangle(0, 0, this.Width, _headerHeight));
			} 
		}

		public Color HeaderBackColor { 
			get { 
				return _headerBackColor; 
			} 
			set { 
				_headerBackColor = value;
				this.Invalidate(new Rectangle(0, 0, this.Width, _headerHeight));
				// Raised after the invalidate so listeners such as SimpleForm can restyle with the
				// new color.
				eventHeaderBackColorChanged?.Invoke(this, value);
			} 
		}

		public int HeaderHeight { 
			get { 
				return _headerHeight; 
			} 
			set { 
				// A negative height or one taller than the form leaves the value unchanged, yet
				// Padding and the repaint still run.
				_headerHeight = value >= 0 && value <= this.Height ? value : _headerHeight;
				this.Padding = new Padding(0, _headerHeight, 0, 0);
				this.Invalidate(new Rectangle(0, 0, this.Width, _headerHeight));
			} 
		}

		public TextAligns TextAlign { 
			get { 
				return _textAlign; 
			} 
			set { 
				_textAlign = value;
				this.Invalidate(new Rectangle(0, 0, this.Width, _headerHeight));
			} 
		}

		public SimpleFormBase() : base() { 
			FormBorderStyle = FormBorderStyle.None;
			this.MinimumSize = new Size(300, 300);
			ShowIcon = false;
			StartPosition = FormStartPosition.CenterScreen;
			this.SetStyle(ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
		}

		protected override void OnResize(EventArgs e) { 
			base.OnResize(e);
			// Each resize rebuilds the rounded region at the new size; a maximized window gets
			// radius 0, so its corners stay square.
			if (WindowState != FormWindowState.Maximized) { 
				APIHelper.SetFormRoundRectRgn(this, Radius);
			} else { 
				APIHelper.SetFormRoundRectRgn(this, 0);
			} 
		}

		protected override CreateParams CreateParams { 
			get { 
				CreateParams cp = base.CreateParams;
				cp.Style |= 0x0020000;
				return cp;
			} 
		}

		protected override void OnMouseDoubleClick(MouseEventArgs e) { 
			base.OnMouseDoubleClick(e);
			// Double-clicking the header toggles maximize, only when MaximizeBox is on.
			if (e.Button == MouseButtons.Left && e.Y < _headerHeight && MaximizeBox) { 
				WindowState = WindowState == FormWindowState.Maximized ? FormWindowState.Normal : FormWindowState.Maximized;
			} 
		}

		protected override void OnLoad(EventArgs e) { 
			base.OnLoad(e);
			this.Padding = new Padding(0, _headerHeight, 0, 0);
			if (WindowState != FormWindowState.Maximized) { 
				APIHelper.SetFormRoundRectRgn(this, Radius);
			} else { 
				APIHelper.SetFormRoundRectRgn(this, 0);
			} 
			// Caps the window size at the primary screen's working area, which also bounds the
			// maximized size.
			this.MaximumSize = new Size(Screen.PrimaryScreen.WorkingArea.Width, Screen.PrimaryScreen.WorkingArea.Height);
		}

		protected override void OnPaint(PaintEventArgs e) { 
			base.OnPaint(e);
			// Skips header drawing until the window has been created.
			if (!this.Created) { 
				return;
			} 
			using (SolidBrush b = new SolidBrush(_headerBackColor)) { 
				if (!HeaderGradient) { 
					e.Graphics.FillRectangle(b, 0, 0, this.Width, _headerHeight);
				} else { 
					// The gradient runs top to bottom from HeaderBackColor to 20% darker.
					using (LinearGradientBrush lb = new LinearGradientBrush(new Rectangle(0, 0, this.Width, _headerHeight), _headerBackColor, ControlPaint.Dark(_headerBackColor, 0.2f), 90)) { 
						e.Graphics.FillRectangle(lb, 0, 0, this.Width, _headerHeight);
					} 
				} 
				// The same brush is recolored for the header text.
				b.Color = _headerForeColor;
				if (ShowIcon) { 
					// The icon square is inset by HeaderHeight/8; with a 40-pixel header it is at
					// (5,5) sized 30x30.
					e.Graphics.DrawIcon(this.Icon, new Rectangle(HeaderHeight / 8, HeaderHeight / 8, HeaderHeight - HeaderHeight / 4, HeaderHeight - HeaderHeight / 4));
				} 
				// Text is centered vertically from its measured height; left alignment starts at x
				// 3, or at HeaderHeight to clear the icon, and center alignment subtracts half the
				// measured width from the middle.
				var sizeF = e.Graphics.MeasureString(Text, _headerFont);
				if (_textAlign.Equals(TextAligns.Left)) { 
					if (!ShowIcon) { 
						e.Graphics.DrawString(Text, _headerFont, b, 3, _headerHeight / 2 - sizeF.Height / 2);
					} else { 
						e.Graphics.DrawString(Text, _headerFont, b, HeaderHeight, _headerHeight / 2 - sizeF.Height / 2);
					} 
				} else { 
					e.Graphics.DrawString(Text, _headerFont, b, this.Width / 2 - sizeF.Width / 2, _headerHeight / 2 - sizeF.Height / 2);
				} 
			} 
		}
	}
	#endregion
} 
