/*
 * Paints a row of rounded, numbered rectangles from the base class's RectList, and repaints them
 * when the base raises enter, down and click events carrying a rectangle index. Each rectangle's
 * fill comes from ListState and MouseEnterKey at paint time, so the handlers only invalidate and
 * leave the choice of colour to DrawControl.
 */
using PrineLin.ConfigClass;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

#nullable disable

namespace PrineLin.RectListControl
{
    public class LabelList : RectListCtrlBase
    {
        private int _radius = 5;
        /// <summary>
        /// Setting the corner radius repaints at once, because DrawControl reads _radius for both
        /// the fill and the outline.
        /// </summary>
        public int Radius
        {
            set { _radius = value; this.Invalidate(); }
            get { return _radius; }
        }

        protected override void InitControl()
        {
            base.InitControl();
            eventRectEnter += LabelList_eventRectEnter;
            eventRectDown += LabelList_eventRectDown;
            eventRectClick += LabelList_eventRectClick;
        }

        private void LabelList_eventRectClick(int rectIndex)
        {
            this.FindForm().Text = rectIndex.ToString();
        }

        private void LabelList_eventRectDown(int rectIndex)
        {
            Console.WriteLine("MouseDown" + rectIndex);
            // An index of -1 means no rectangle was hit, so the whole control is repainted;
            // otherwise only the pressed rectangle's area is.
            if (rectIndex != -1)
                this.Invalidate(this.RectList[rectIndex]);
            else
                this.Invalidate();
        }

        private void LabelList_eventRectEnter(int RectIndex)
        {
            Console.WriteLine("MouseEnter" + RectIndex);
            // The whole control is repainted so that the rectangle that lost the hover is redrawn
            // as well.
            this.Invalidate();
        }

        protected override void DrawControl(Graphics G)
        {
            G.SmoothingMode = SmoothingMode.HighQuality;
            foreach (Rectangle rec in this.RectList)
            {
                int index = this.RectList.IndexOf(rec);
                // A selected rectangle (ListState true) is orange whether hovered or not;
                // otherwise a hovered one is light gray, and the rest use BackColor.
                G.FillRoundRect(rec, this.ListState[index] == true ? Color.Orange : this.MouseEnterKey == index ? ControlPaint.Light(Color.Gray) : this.BackColor, _radius);
                G.DrawRoundRect(rec, Color.DimGray, _radius);
                G.DrawTextBorder(RectList.IndexOf(rec).ToString(), this.Font, Color.White, Color.DimGray, rec);
            }
        }
    }
}
