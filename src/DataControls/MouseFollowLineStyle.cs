/*
 * Groups the display options of the line that follows the mouse: its color, visibility, dash style
 * and compositing quality, plus the visibility, color and font of the point information text.
 * Every setter stores the value and then raises eventMouseFollowLineStyleChanged with no
 * arguments, so a listener must reread every property it uses. ToString returns a fixed label for
 * display in a property grid.
 */
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;

namespace PrineLin.DataControls
{
    public class MouseFollowLineStyle 
    {
        public delegate void MouseFollowLineStyleChangedEventHandler();

        #region event
        /// <summary>
        /// Raised after each property assignment, including one that sets the same value again.
        /// Nothing is raised while no handler is attached.
        /// </summary>
        public event MouseFollowLineStyleChangedEventHandler eventMouseFollowLineStyleChanged;
        #endregion
        /// <summary>
        /// 鼠标跟随线的颜色
        /// </summary>
        private Color _color = Color.Gray;

        /// <summary>
        /// 鼠标跟随线的可见性
        /// </summary>
        private bool _visible = true;

        /// <summary>
        /// 鼠标跟随线的虚实样式
        /// </summary>
        private DashStyle _dashStyle = DashStyle.Dot;

        /// <summary>
        /// 鼠标跟随线的绘图质量
        /// </summary>
        private CompositingQuality _compositingQuality;

        /// <summary>
        /// 鼠标跟随线中坐标点数据的可见性
        /// </summary>
        private bool _pointInformationVisible = true;

        /// <summary>
        /// 鼠标跟随线中坐标点数据的颜色
        /// </summary>
        private Color _pointInformationColor = Color.OrangeRed;

        /// <summary>
        /// 鼠标跟随线中坐标点数据的字体样式
        /// </summary>
        private Font _pointInformationFont = new Font("宋体", 9);

        /// <summary>
        /// Returns a fixed label so a property grid shows it instead of the type name.
        /// </summary>
        public override string ToString()
        {
            return "提示线";
        }

        /// <summary>
        /// 鼠标跟随线的颜色
        /// </summary>
        public Color Color
        {
            get { return _color; }
            // The value is stored first and the event raised second, so handlers already see the
            // new color.
            set 
            { 
                _color = value;
                if (eventMouseFollowLineStyleChanged !=null)
                {
                    eventMouseFollowLineStyleChanged();
                }
            }
        }

        /// <summary>
        /// 鼠标跟随线的可见性
        /// </summary>
        public bool Visible
        {
            get { return _visible; }
            set 
            { 
                // Setting false only stores the flag. Whether the line disappears depends on the
                // listener reading Visible when it redraws.
                _visible = value;
                if (eventMouseFollowLineStyleChanged != null)
                {
                    eventMouseFollowLineStyleChanged();
                }
            }
        }

        /// <summary>
        /// 鼠标跟随线的虚实样式
        /// </summary>
        public DashStyle DashStyle
        {
            get { return _dashStyle; }
            set 
            { _dashStyle = value;
                if (eventMouseFollowLineStyleChanged != null)
                {
                    eventMouseFollowLineStyleChanged();
                }
            }
        }

        /// <summary>
        /// 鼠标跟随线的绘图质量
        /// </summary>
        public CompositingQuality CompositingQuality
        {
            // The backing field has no initializer, so until it is set this returns the enum's
            // zero value, CompositingQuality.Default.
            get { return _compositingQuality; }
            set 
            { 
                _compositingQuality = value;
                if (eventMouseFollowLineStyleChanged != null)
                {
                    eventMouseFollowLineStyleChanged();
                }
            }
        }

        /// <summary>
        /// 鼠标跟随线中坐标点数据的可见性
        /// </summary>
        public bool PointInformationVisible
        {
            // Defaults to true, so the coordinate text flag is on unless a caller turns it off.
            get { return _pointInformationVisible; }
            set 
            { 
                _pointInformationVisible = value;
                if (eventMouseFollowLineStyleChanged != null)
                {
                    eventMouseFollowLineStyleChanged();
                }
            }
        }

        /// <summary>
        /// 鼠标跟随线中坐标点数据的颜色
        /// </summary>
        public Color PointInformationColor
        {
            get { return _pointInformationColor; }
            set 
            { 
                _pointInformationColor = value;
                if (eventMouseFollowLineStyleChanged != null)
                {
                    eventMouseFollowLineStyleChanged();
                }
            }
        }

        /// <summary>
        /// 鼠标跟随线中坐标点数据的字体样式
        /// </summary>
        public Font PointInformationFont
        {
            get { return _pointInformationFont; }
            set 
            { 
                // Replaces the font reference. A Font cannot be modified, so changing size or
                // style means assigning a new Font, which also raises the event.
                _pointInformationFont = value;
                if (eventMouseFollowLineStyleChanged != null)
                {
                    eventMouseFollowLineStyleChanged();
                }
            }
        }
    }
}
