/* Stand-in for the four functions of Windows' user32.dll that QuaneLin.DLPClasses.Utils imports.
 * There are no Windows windows here: no thread has any to enumerate, none is minimised, and a
 * request to restore or raise one is granted without doing anything. Mono loads this library,
 * built as libuser32.so beside the program, in place of user32.dll. */
typedef int (*EnumThreadDelegate)(void *hWnd, void *lParam);

int EnumThreadWindows(int dwThreadId, EnumThreadDelegate lpfn, void *lParam)
{
    (void)dwThreadId; (void)lpfn; (void)lParam;
    return 1;
}

int SetForegroundWindow(int hWnd) { (void)hWnd; return 1; }

int IsIconic(int hWnd) { (void)hWnd; return 0; }

int OpenIcon(int hWnd) { (void)hWnd; return 1; }
