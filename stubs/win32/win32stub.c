/*
 * Stand-in for Windows' user32, gdi32 and dwmapi on Linux: a plain native library that exports
 * exactly the functions PrineLin declares by P/Invoke and returns plain success values, so that
 * the library's code runs under Mono. It draws, moves, records and animates nothing; Mono's own
 * WinForms does the real windowing. PrineLin.dll.config maps the DLL names to it.
 */
#include <stdint.h>

typedef void *HWND;

/* user32 */
int ReleaseCapture(void) { return 1; }
intptr_t SendMessage(HWND hwnd, int msg, intptr_t wParam, intptr_t lParam) { return 1; }
int SetWindowRgn(HWND hwnd, int hRgn, int redraw) { return 1; }
int FlashWindow(HWND hwnd, int invert) { return 0; }
int AnimateWindow(HWND hwnd, int time, int flags) { return 1; }
int SetWindowCompositionAttribute(HWND hwnd, void *data) { return 1; }

/* gdi32: a non-zero region handle, and success on delete */
int CreateRoundRectRgn(int x1, int y1, int x2, int y2, int w, int h) { return 1; }
int DeleteObject(int handle) { return 1; }

/* dwmapi: S_OK */
int DwmExtendFrameIntoClientArea(HWND hwnd, void *margins) { return 0; }
int DwmSetWindowAttribute(HWND hwnd, int attr, void *value, int size) { return 0; }
int DwmIsCompositionEnabled(int *enabled) { return 0; }
