/*
 * Wraps a native window handle as an IWin32Window, so WinForms calls that take an owner window can
 * be given a native HWND.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Microsoft.VisualC;

public class SIWin32WindowWrapper : IWin32Window
{
    private IntPtr m_hwnd;

    public unsafe SIWin32WindowWrapper(HWND__* hWnd)
    {
        var hWndptr = new IntPtr(hWnd);
        m_hwnd = hWndptr;
    }

    public virtual IntPtr Handle
    {
        get
        {
            return m_hwnd;
        }
    }
}
