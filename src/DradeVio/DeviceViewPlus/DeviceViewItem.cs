/*
 * Holds one device tile's data: status, model, serial, address, location, name, person count and
 * two flags, plus the rectangle set through Rect. Every public setter except Parent and Rect
 * repaints the owning view through a null-conditional call. An item can therefore be filled in
 * before it is attached, and it repaints nothing until it is.
 */
using System;
using System.ComponentModel;
using System.Drawing;

namespace PrineLin.DradeVio.DeviceViewPlus
{
    /// <summary>
    /// One device tile in a DeviceViewPlus; every change repaints the parent view.
    /// </summary>
    [Serializable]
    public class DeviceViewItem
    {
        /// <summary>
        /// Kept out of serialization, so a deserialized item repaints nothing until Parent is set
        /// again.
        /// </summary>
        [NonSerialized]
        private DeviceViewPlus _parent;
        private Rectangle _rect;
        private bool _selected;
        private StatusTypes _statusType = StatusTypes.Normal;
        /// <summary>
        /// The text fields start as empty strings rather than null, so an unfilled tile reads as
        /// blank text.
        /// </summary>
        private string _model = "", _sn = "", _ip = "", _location = "", _name = "";
        private int _personCount;
        private bool _personCountError;
        private bool _setIO;

        /// <summary>
        /// 设备状态
        /// </summary>
        public enum StatusTypes
        {
            /// <summary>
            /// New items start in this status; see the field initializer above.
            /// </summary>
            Normal,
            Maintenance,
            Fault,
            CannotUse,
            Offline,
            Create
        }

        /// <summary>
        /// Parent and Rect are hidden from the property grid, and neither of their setters triggers
        /// a repaint.
        /// </summary>
        [Browsable(false)]
        public DeviceViewPlus Parent { get => _parent; set => _parent = value; }
        [Browsable(false)]
        public Rectangle Rect { get => _rect; set => _rect = value; }
        [Description("选中")]
        public bool Selected { get => _selected; set { _selected = value; _parent?.Invalidate(); } }
        [Description("状态")]
        public StatusTypes StatusType { get => _statusType; set { _statusType = value; _parent?.Invalidate(); } }
        [Description("设备型号")]
        public string Model { get => _model; set { _model = value; _parent?.Invalidate(); } }
        [Description("设备SN")]
        public string SN { get => _sn; set { _sn = value; _parent?.Invalidate(); } }
        [Description("设备IP")]
        public string IP { get => _ip; set { _ip = value; _parent?.Invalidate(); } }
        [Description("设备位置")]
        public string Location { get => _location; set { _location = value; _parent?.Invalidate(); } }
        [Description("设备名称")]
        public string Name { get => _name; set { _name = value; _parent?.Invalidate(); } }
        [Description("人数")]
        public int PersonCount { get => _personCount; set { _personCount = value; _parent?.Invalidate(); } }
        [Description("人数异常")]
        public bool PersonCountError { get => _personCountError; set { _personCountError = value; _parent?.Invalidate(); } }
        [Description("管控")]
        public bool SetIO { get => _setIO; set { _setIO = value; _parent?.Invalidate(); } }
    }
}
