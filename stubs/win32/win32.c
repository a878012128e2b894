/*
 * Stand-in for the Win32 functions that GalleTor.Core calls (user32, gdi32, kernel32, advapi32
 * and shell32's Shut Down dialog), for running WinClock under Mono on Linux. GalleTor.Core.dll.config
 * maps those libraries here. Nothing in it shuts down, logs off or restarts anything.
 *
 * Device contexts remember the bitmap selected into them; under Mono, Bitmap.GetHbitmap hands a
 * libgdiplus image, and UpdateLayeredWindow draws it onto the window (Mono's Form.Handle is its X
 * window) with libgdiplus. Window longs are kept per window. The mouse hook never calls back.
 *
 * Built by GalleTor.Core/GalleTor.Core.csproj: gcc -shared -fPIC -o libwin32stub.so win32.c -ldl
 */
#include <dlfcn.h>
#include <stdio.h>
#include <stdlib.h>

typedef struct { void *selected; } DC;
typedef struct { int x, y; } POINT;
typedef struct { int cx, cy; } SIZE;

static void *gdiplus, *x11, *display;

typedef int (*XErrorHandler)(void *, void *);
static int ignore_x_error(void *d, void *e) { return 0; }

static void *symbol(void **lib, const char *file, const char *name)
{
    if (!*lib)
        *lib = dlopen(file, RTLD_NOW | RTLD_GLOBAL);
    return *lib ? dlsym(*lib, name) : NULL;
}

/* user32 */

void *GetDC(void *hwnd) { return calloc(1, sizeof(DC)); }

int ReleaseDC(void *hwnd, void *hdc) { free(hdc); return 1; }

int UpdateLayeredWindow(void *hwnd, void *hdcDst, POINT *pptDst, SIZE *psize, DC *hdcSrc,
                        POINT *pptSrc, int crKey, void *pblend, int dwFlags)
{
    int (*create)(unsigned long, void *, void **) = symbol(&gdiplus, "libgdiplus.so.0", "GdipCreateFromXDrawable_linux");
    int (*draw)(void *, void *, int, int) = symbol(&gdiplus, "libgdiplus.so.0", "GdipDrawImageI");
    int (*delete_graphics)(void *) = symbol(&gdiplus, "libgdiplus.so.0", "GdipDeleteGraphics");
    void *(*open_display)(const char *) = symbol(&x11, "libX11.so.6", "XOpenDisplay");
    XErrorHandler (*set_handler)(XErrorHandler) = symbol(&x11, "libX11.so.6", "XSetErrorHandler");
    int (*sync)(void *, int) = symbol(&x11, "libX11.so.6", "XSync");
    void *graphics = NULL;

    if (!getenv("DISPLAY") || !hdcSrc || !hdcSrc->selected || !create || !draw || !open_display || !set_handler || !sync)
        return 1;
    if (!display && !(display = open_display(NULL)))
        return 1;
    /* A window that is already gone must not end the program through Xlib's default handler. */
    XErrorHandler previous = set_handler(ignore_x_error);
    if (create((unsigned long)hwnd, display, &graphics) == 0) {
        draw(graphics, hdcSrc->selected, pptSrc ? pptSrc->x : 0, pptSrc ? pptSrc->y : 0);
        delete_graphics(graphics);
    }
    sync(display, 0);
    set_handler(previous);
    return 1;
}

#define MAX_LONGS 64
static struct { void *hwnd; int index; unsigned int value; } longs[MAX_LONGS];

static int find_long(void *hwnd, int index)
{
    int i, free_slot = -1;
    for (i = 0; i < MAX_LONGS; i++) {
        if (longs[i].hwnd == hwnd && longs[i].index == index)
            return i;
        if (!longs[i].hwnd && free_slot < 0)
            free_slot = i;
    }
    if (free_slot >= 0) {
        longs[free_slot].hwnd = hwnd;
        longs[free_slot].index = index;
        longs[free_slot].value = 0;
    }
    return free_slot;
}

unsigned int GetWindowLong(void *hwnd, int index)
{
    int i = find_long(hwnd, index);
    return i < 0 ? 0 : longs[i].value;
}

unsigned int SetWindowLong(void *hwnd, int index, unsigned int value)
{
    int i = find_long(hwnd, index);
    unsigned int previous = 0;
    if (i >= 0) {
        previous = longs[i].value;
        longs[i].value = value;
    }
    return previous;
}

int SetForegroundWindow(void *hwnd) { return 1; }

/* X has no global mouse hook here: the hook is accepted and never called. */
void *SetWindowsHookEx(int id, void *proc, void *module, int thread) { return (void *)(long)(id + 1); }

int UnhookWindowsHookEx(void *hook) { return 1; }

int CallNextHookEx(void *hook, int code, void *wparam, void *lparam) { return 0; }

int ExitWindowsEx(unsigned int flags, unsigned int reason)
{
    fprintf(stderr, "win32 stub: ExitWindowsEx(0x%x) called; nothing is shut down\n", flags);
    return 1;
}

/* gdi32 */

void *CreateCompatibleDC(void *hdc) { return calloc(1, sizeof(DC)); }

void *SelectObject(DC *hdc, void *object)
{
    void *previous = hdc->selected;
    hdc->selected = object;
    return previous;
}

int DeleteObject(void *object)
{
    int (*dispose)(void *) = symbol(&gdiplus, "libgdiplus.so.0", "GdipDisposeImage");
    if (object && dispose)
        dispose(object);
    return 1;
}

int DeleteDC(void *hdc) { free(hdc); return 1; }

/* kernel32 */

void *GetCurrentProcess(void) { return (void *)-1; }

void *GetModuleHandle(const char *name) { return (void *)1; }

/* advapi32 */

int OpenProcessToken(void *process, int access, void **token) { *token = (void *)1; return 1; }

int LookupPrivilegeValue(const char *system, const char *name, long long *luid) { *luid = 19; return 1; }

int AdjustTokenPrivileges(void *token, int disable, void *state, int length, void *previous, void *returned) { return 1; }

/* shell32, ordinal 60 */

void ExitWindowsDialog(void *owner)
{
    fprintf(stderr, "win32 stub: Shut Down Windows dialog requested; nothing is shut down\n");
}
