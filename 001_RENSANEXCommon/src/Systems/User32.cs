/*
 * Exposes four user32.dll functions through P/Invoke, with native window and device-context
 * handles passed as nint.
 */
using System.Runtime.InteropServices;

namespace RENSANEX.Common.Systems;

public static class User32 {
    [DllImport("user32.dll")]
    public static extern nint GetDesktopWindow();

    [DllImport("user32.dll")]
    public static extern nint GetWindowDC(nint hWnd);

    /// <summary>
    /// RECT is passed by ref so the native call fills its fields in place.
    /// </summary>
    [DllImport("user32.dll")]
    public static extern nint GetWindowRect(nint hWnd, ref RECT rect);

    /// <summary>
    /// A DC obtained from GetWindowDC is returned here with the same window handle.
    /// </summary>
    [DllImport("user32.dll")]
    public static extern nint ReleaseDC(nint hWnd, nint hDC);
}
