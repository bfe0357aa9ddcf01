/*
 * Stand-in for user32.dll off Windows, built into libuser32.so beside the assemblies: a window
 * manager with only the functions that Win32Declaration imports. It keeps a table of windows by
 * handle, each with its parent, position, size and window procedure. Messages are delivered at
 * once: there is no message queue.
 */
#include <stdint.h>

typedef int (*WNDPROC)(void *hWnd, unsigned int msg, int wParam, int lParam);

typedef struct
{
    int left, top, right, bottom;
} RECT;

typedef struct
{
    void *handle;
    void *parent;
    int x, y, width, height;
    WNDPROC proc;
} WINDOW;

#define MAX_WINDOWS 256
#define GWL_WNDPROC (-4)
#define WM_WINDOWPOSCHANGED 0x0047

static WINDOW windows[MAX_WINDOWS];
static int windowCount;

static int DefaultWindowProc(void *hWnd, unsigned int msg, int wParam, int lParam)
{
    return 0;
}

/* Finds the window, entering an unknown handle with no parent, no size and the default procedure. */
static WINDOW *FindWindow(void *hWnd)
{
    int i;
    for (i = 0; i < windowCount; i++)
    {
        if (windows[i].handle == hWnd)
            return &windows[i];
    }
    if (windowCount == MAX_WINDOWS)
        return 0;
    windows[windowCount].handle = hWnd;
    windows[windowCount].proc = DefaultWindowProc;
    return &windows[windowCount++];
}

void *SetParent(void *hWndChild, void *hWndNewParent)
{
    WINDOW *window = FindWindow(hWndChild);
    void *previous = window->parent;
    window->parent = hWndNewParent;
    return previous;
}

/* As on Windows, a subclassed window hears of its new position and size. */
int MoveWindow(void *hWnd, int x, int y, int width, int height, int repaint)
{
    WINDOW *window = FindWindow(hWnd);
    window->x = x;
    window->y = y;
    window->width = width;
    window->height = height;
    if (window->proc != DefaultWindowProc)
        window->proc(hWnd, WM_WINDOWPOSCHANGED, 0, 0);
    return 1;
}

int GetClientRect(void *hWnd, RECT *rect)
{
    WINDOW *window = FindWindow(hWnd);
    rect->left = 0;
    rect->top = 0;
    rect->right = window->width;
    rect->bottom = window->height;
    return 1;
}

int BringWindowToTop(void *hWnd)
{
    return 1;
}

/* Only GWL_WNDPROC is kept; returns the previous procedure. */
void *SetWindowLong(void *hWnd, int index, void *newLong)
{
    WINDOW *window = FindWindow(hWnd);
    WNDPROC previous = window->proc;
    if (index != GWL_WNDPROC)
        return 0;
    window->proc = (WNDPROC)newLong;
    return (void *)previous;
}

int PostMessage(void *hWnd, unsigned int msg, intptr_t wParam, intptr_t lParam)
{
    WINDOW *window = FindWindow(hWnd);
    window->proc(hWnd, msg, (int)wParam, (int)lParam);
    return 1;
}

int CallWindowProc(WNDPROC proc, void *hWnd, unsigned int msg, int wParam, int lParam)
{
    return proc(hWnd, msg, wParam, lParam);
}
