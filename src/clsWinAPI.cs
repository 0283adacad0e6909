using System;
using System.Runtime.InteropServices;

/// Win32 window functions from user32.
public static class clsWinAPI
{
    public const int WM_CLOSE = 0x0010;

    [DllImport("user32.dll", SetLastError = true)]
    public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

    /// <summary>FindWindow by caption alone; the first argument must be IntPtr.Zero.</summary>
    [DllImport("user32.dll", EntryPoint = "FindWindow", SetLastError = true)]
    public static extern IntPtr FindWindowByCaption(IntPtr zeroOnly, string lpWindowName);

    [DllImport("user32.dll")]
    public static extern IntPtr SendMessage(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);
}
