/*
 * Holds the native parent window pointer given at construction; Dispose releases nothing and only
 * suppresses finalization.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Microsoft.VisualC;
using Seagull.Editors.Script;
using System.Runtime.InteropServices;

public class BTScriptEditorFileBrowser : IFileBrowser, IDisposable
{
    /// <summary>
    /// Stored as given; nothing here frees it.
    /// </summary>
    private unsafe CWnd* m_pParentWnd;
    public unsafe BTScriptEditorFileBrowser(CWnd* pParentWnd)
    {
        this.m_pParentWnd = pParentWnd;
    }

    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool fDisposing)
    {
    }

    public void Dispose()
    {
        this.Dispose(true);
        GC.SuppressFinalize(this);
    }
}
