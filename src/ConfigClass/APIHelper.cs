/*
 * Wraps user32, dwmapi and gdi32 calls for borderless WinForms windows: dragging a window with no
 * caption, adding a DWM shadow, glass or blur behind it, clipping it to rounded corners, setting
 * edit-box cue text, flashing and animating. Each public method takes a window handle or a Form
 * and makes a few native calls in a fixed order. Nothing is kept between calls, and return codes
 * are ignored except where SetFormRoundRectRgn decides whether to delete its region.
 */
using System;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace PrineLin.ConfigClass
{
    public static class APIHelper
    {
        #region 无框阴影窗口==================================
        /// <summary>
        /// The eight sizing values run consecutively from 61441 to 61448, one per edge or corner;
        /// MoveControl instead sends SC_MOVE + HTCAPTION, which is 61458.
        /// </summary>
        public const int WMSZ_LEFT = 61441;
        public const int WMSZ_RIGHT = 61442;
        public const int WMSZ_TOP = 61443;
        public const int WMSZ_TOPLEFT = 61444;
        public const int WMSZ_TOPRIGHT = 61445;
        public const int WMSZ_BOTTOM = 61446;
        public const int WMSZ_BOTTOMLEFT = 61447;
        public const int WMSZ_BOTTOMRIGHT = 61448;
        public const int WM_SYSCOMMAND = 274;
        public const int SC_MOVE = 61456;
        public const int HTCAPTION = 2;
        #endregion
        private const string user32 = "user32";
        private const string dwmapi = "dwmapi";
        private const int EM_SETCUEBANNER = 5377;

        [DllImport("user32.dll", EntryPoint = "ReleaseCapture")]
        public static extern bool ReleaseCapture();
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern bool SendMessage(IntPtr hwnd, int wMsg, int wParam, int lParam);
        [DllImport("dwmapi.dll", EntryPoint = "DwmExtendFrameIntoClientArea")]
        public static extern int DwmExtendFrameIntoClientArea(IntPtr hWnd, ref MARGINS pMarInset);
        [DllImport("dwmapi.dll", EntryPoint = "DwmSetWindowAttribute")]
        public static extern int DwmSetWindowAttribute(IntPtr hwnd, int attr, ref int attrValue, int attrSize);
        [DllImport("dwmapi.dll", EntryPoint = "DwmIsCompositionEnabled")]
        public static extern int DwmIsCompositionEnabled(ref int pfEnabled);
        /// <summary>
        /// isUsedAero and Transparency bind the same DWM entry points as the imports above but
        /// discard the HRESULT, and Transparency takes a RECT whose four ints are laid out like
        /// MARGINS.
        /// </summary>
        [DllImport(dwmapi, EntryPoint = "DwmIsCompositionEnabled")]
        internal static extern void isUsedAero(ref int enabled);
        [DllImport(dwmapi, EntryPoint = "DwmExtendFrameIntoClientArea")]
        internal static extern void Transparency(IntPtr handle, ref RECT rect);
        [DllImport("user32.dll", EntryPoint = "SetWindowCompositionAttribute")]
        internal static extern int SetWindowCompositionAttribute(IntPtr hwnd, ref WindowCompositionAttributeData data);
        [DllImport("gdi32.dll", EntryPoint = "CreateRoundRectRgn")]
        public static extern int CreateRoundRectRgn(int x1, int y1, int x2, int y2, int x3, int y3);
        [DllImport("user32.dll", EntryPoint = "SetWindowRgn")]
        public static extern int SetWindowRgn(IntPtr hwnd, int hRgn, bool bRedraw);
        [DllImport("gdi32.dll", EntryPoint = "DeleteObject", CharSet = CharSet.Ansi)]
        public static extern int DeleteObject(int hObject);
        [DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Auto)]
        private static extern int SendMessage(IntPtr hWnd, int msg, int wParm, [MarshalAs(UnmanagedType.LPWStr)] string lPa);
        [DllImport("user32.dll", EntryPoint = "FlashWindow")]
        private static extern bool FlashWindow(IntPtr handle, bool bInvert);
        [DllImport(user32, EntryPoint = "AnimateWindow")]
        private static extern bool AnimateWindow(IntPtr hwnd, int dwTime, int dwFlags);

        /// <summary>
        /// 移动没有标题栏的窗口
        /// </summary>
        public static void MoveControl(IntPtr handle)
        {
            // Releasing mouse capture first lets the system start its own move loop; WM_SYSCOMMAND
            // with SC_MOVE + HTCAPTION (61458) then makes the window follow the mouse as if its
            // caption were dragged.
            APIHelper.ReleaseCapture();
            SendMessage(handle, WM_SYSCOMMAND, SC_MOVE + HTCAPTION, 0);
        }
        /// <summary>
        /// 设置窗口阴影
        /// </summary>
        public static void SetShadowWithForm(IntPtr handle)//设置阴影
        {
            int policy = 2; // 对于DWM_ATTR_NCRENDERING_POLICY, 2为Enable 
            // attrSize 4 is the byte size of the int policy; with non-client rendering enabled,
            // the one-pixel margins below give DWM a frame to draw its shadow from on a borderless
            // window.
            DwmSetWindowAttribute(handle, 2, ref policy, 4);//DWMWA_NCRENDERING_POLICY, Enable
            MARGINS margins = new MARGINS
            {
                bottomHeight = 1,
                leftWidth = 1,
                rightWidth = 1,
                topHeight = 1
            };
            DwmExtendFrameIntoClientArea(handle, ref margins);
        }
        /// <summary>
        /// 设置窗口透明度
        /// </summary>
        public static void SetTransparency(IntPtr handle)//默认透明度
        {
            //背景透明
            int enabled = 0;
            // enabled is set nonzero when desktop composition is on; with 0 the method returns
            // without touching the window.
            isUsedAero(ref enabled);
            if (enabled < 1)
                return;
            RECT mRECT = new RECT();
            // All four margins are -1, which extends the glass frame over the whole client area;
            // because every field has the same value, the RECT's field order does not affect the
            // result.
            mRECT.LEFT = -1;
            mRECT.TOP = -1;
            mRECT.BOTTOM = -1;
            mRECT.RIGHT = -1;
            Transparency(handle, ref mRECT);
           
        }
        /// <summary>
        /// 设置毛玻璃
        /// </summary>
        internal static void EnableBlur(IntPtr handle)
        {
            var accent = new AccentPolicy();
            var accentStructSize = Marshal.SizeOf(accent);

            accent.AccentState = AccentState.ACCENT_ENABLE_BLURBEHIND; //设置为模糊化状态

            // The native call takes a pointer, so the policy is copied into newly allocated
            // unmanaged memory; fDeleteOld is false because the block holds nothing to release
            // yet, and FreeHGlobal after the call balances the allocation.
            var accentPtr = Marshal.AllocHGlobal(accentStructSize);
            Marshal.StructureToPtr(accent, accentPtr, false);

            var data = new WindowCompositionAttributeData();
            data.Attribute = WindowCompositionAttribute.WCA_ACCENT_POLICY;
            data.SizeOfData = accentStructSize;
            data.Data = accentPtr;

            SetWindowCompositionAttribute(handle, ref data);

            Marshal.FreeHGlobal(accentPtr);
        }

        internal enum AccentState
        {
            ACCENT_DISABLED = 0,
            ACCENT_ENABLE_GRADIENT = 1,
            ACCENT_ENABLE_TRANSPARENTGRADIENT = 2,
            ACCENT_ENABLE_BLURBEHIND = 3, //设置窗口半透明状态（win10中为win7 aero的模糊状态）
            ACCENT_INVALID_STATE = 4
        }

        internal struct AccentPolicy
        {
            public AccentState AccentState;
            public int AccentFlags;
            public int GradientColor;
            public int AnimationId;
        }

        internal enum WindowCompositionAttribute
        {
            WCA_ACCENT_POLICY = 19
        }

        /// <summary>
        /// Laid out in order as attribute, pointer, byte count; reordering the fields changes what
        /// SetWindowCompositionAttribute receives.
        /// </summary>
        internal struct WindowCompositionAttributeData
        {
            public WindowCompositionAttribute Attribute;
            public IntPtr Data;
            public int SizeOfData;
        }

        public struct MARGINS
        {
            public int leftWidth;
            public int rightWidth;
            public int topHeight;
            public int bottomHeight;
        }

        /// <summary>
        /// Fields follow the MARGINS order (left, right, top, bottom) because Transparency passes
        /// this struct to DwmExtendFrameIntoClientArea as margins.
        /// </summary>
        public struct RECT
        {
            public int LEFT;
            public int RIGHT;
            public int TOP;
            public int BOTTOM;
        }
        /// <summary>
        /// 毛玻璃
        /// </summary>
        public static void EnableFrostedGlass(IntPtr handle)//启用毛玻璃
        {
            EnableBlur(handle);
        }
        /// <summary>
        /// 设置窗体边缘弧度
        /// </summary>
        public static void SetFormRoundRectRgn(System.Windows.Forms.Form form, int rgnRadius)
        {
            // The last two arguments are the width and height of the corner ellipse, so rgnRadius
            // 20 gives corners about 10 pixels in radius; the region runs from the window's
            // top-left to Width + 1 by Height + 1.
            int hRgn = APIHelper.CreateRoundRectRgn(0, 0, form.Width + 1, form.Height + 1, rgnRadius, rgnRadius);
            // Once SetWindowRgn succeeds the system owns the region; only a refused one is deleted.
            if (APIHelper.SetWindowRgn(form.Handle, hRgn, true) == 0)
                APIHelper.DeleteObject(hRgn);
        }
        /// <summary>
        /// 设置水印文本
        /// </summary>
        public static void SetWaterMark(IntPtr handle, string text)
        {
            // wParam 0 makes the cue text disappear while the edit control has focus.
            SendMessage(handle, EM_SETCUEBANNER, 0, text);
        }
        /// <summary>
        /// 清除水印文本
        /// </summary>
        public static void ClearWaterMark(IntPtr handle)
        {
            SendMessage(handle, EM_SETCUEBANNER, 0, string.Empty);
        }
        /// <summary>
        /// 闪烁窗口
        /// </summary>
        public static void WindowFlash(this System.Windows.Forms.Form dlg, bool flash = true)
        {
            // FlashWindow with true switches the caption and taskbar button once between active
            // and inactive looks; false returns them to their original state.
            FlashWindow(dlg.Handle, flash);
        }
        /// <summary>
        /// 窗口动画
        /// </summary>
        public static void SetWindowAnimate(IntPtr handle, int dwTime = 200, int dwFlgs = 16)
        {
            AnimateWindow(handle, dwTime, dwFlgs);
        }
    }
}
