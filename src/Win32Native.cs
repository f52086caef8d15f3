using System;
using System.Runtime.InteropServices;

namespace Zenvivel
{
    // функции user32.dll, которыми Program выводит уже запущенную копию на передний план
    static class Win32Native
    {
        [DllImport("user32.dll")]
        public static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

        [DllImport("user32.dll")]
        public static extern bool SetForegroundWindow(IntPtr hWnd);
    }

    enum ShowWindowCommands
    {
        SW_RESTORE = 9
    }
}
