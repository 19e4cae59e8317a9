/*
 * Gives the script editor file operations that work on both vault files and plain files. IsVault
 * sorts each name: an absolute URI that is not a file URI goes to the Vault calls, once
 * ConnectToDatabase succeeds, and anything else goes to System.IO. Rename and Delete return false
 * instead of acting when a name, the connection or a permission check fails. Preview images come
 * from FilePreviewUtility, and GetEncodingType picks a text encoding from a file's leading bytes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using Microsoft.VisualC;
using Seagull.Editors.Script;
using System.Runtime.InteropServices;
using Seagull.Librarian.Core;
using Seagull.Librarian;
using Seagull.Drawing;
using Seagull.Services.SecuritySettings.Client;
using Seagull.Services.SecuritySettings.Contracts;

public partial class BTScriptEditor_ScriptLibraryFile : IScriptLibraryFile, IDisposable
{
    /// <summary>
    /// Returned by GetEncodingType when no byte-order mark matches or the file cannot be read.
    /// </summary>
    private static Encoding m_defaultEncoding = Encoding.UTF8;

    private unsafe CWnd* m_pParentWnd;

    private List<string> m_deniedFilesList;

    public unsafe BTScriptEditor_ScriptLibraryFile(CWnd* pParentWnd)
    {
        this.m_pParentWnd = pParentWnd;
        this.m_deniedFilesList = new List<string>();
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public virtual bool Rename(string fileName, string fileNewName)
    {
        using (ScopedSecurityContext scopedSecurityContext = new ScopedSecurityContext())
        {
            if (string.IsNullOrEmpty(fileName))
            {
                return false;
            }
            if (string.IsNullOrEmpty(fileNewName))
            {
                return false;
            }
            if (this.IsVault(fileName))
            {
                if (!this.ConnectToDatabase())
                {
                    return false;
                }
                Vault.Rename(fileName, fileNewName, "");
            }
            else
            {
                // File.Move would throw for a missing source, so that case is reported as false;
                // an existing target still throws out of this method.
                if (!File.Exists(fileName))
                {
                    return false;
                }
                File.Move(fileName, fileNewName);
            }
            return true;
        }
    }

    [return: MarshalAs(UnmanagedType.U1)]

    public virtual bool Delete(string fileName)
    {
        // An empty name counts as already deleted, so the result is true.
        if (string.IsNullOrEmpty(fileName))
        {
            return true;
        }
        if (this.IsVault(fileName))
        {
            using (ScopedSecurityContext scopedSecurityContext = new ScopedSecurityContext())
            {
                // The permission is read before connecting, but a failed connection is reported
                // first.
                bool flag = SecurityContext.Instance.HasPermissions(null, FileSystemPermission.None, (SecurityPermission)655364, null, null, null, false, false, null);
                if (!this.ConnectToDatabase())
                {
                    return false;
                }
                if (!flag)
                {
                    return false;
                }
                Vault.Delete(fileName, string.Empty);
                return true;
            }
        }
        // File.Delete does not throw when the file is absent, so a missing plain file also gives
        // true.
        File.Delete(fileName);
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public virtual bool ConnectToDatabase()
    {
        try
        {
            Vault.Connect();
        }
        catch (Exception exception)
        {
            // Any connect error is handed to Support.HandleException and becomes false, so callers
            // only test the result.
            Support.HandleException(exception);
            return false;
        }
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public virtual bool GetPreviewImage(string fileName, ref System.Drawing.Image image)
    {
        using (ScopedSecurityContext scopedSecurityContext = new ScopedSecurityContext())
        {
            if (!string.IsNullOrEmpty(fileName))
            {
                using (MemoryStream memoryStream = new MemoryStream(FilePreviewUtility.GetPreviewFromFile(fileName)))
                {
                    if (memoryStream != null)
                    {
                        using (System.Drawing.Bitmap streamBitmap = new System.Drawing.Bitmap(memoryStream))
                        {
                            // A Bitmap read from a stream needs that stream open for its whole
                            // life; copying it into a new Bitmap lets both the stream and the
                            // first bitmap be disposed here.
                            image = new System.Drawing.Bitmap(streamBitmap);
                        }
                        memoryStream.Close();
                        return true;
                    }
                }
            }
            return false;
        }
    }

    private Encoding GetEncodingType(string fileName)
    {
        if (!string.IsNullOrEmpty(fileName) && File.Exists(fileName))
        {
            FileStream fileStream = null;
            try
            {
                // Five bytes are read but at most four are tested; bytes past the end of a short
                // file stay zero.
                byte[] data = new byte[5];
                fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                fileStream.Read(data, 0, 5);
                byte firstByte = data[0];
                // Byte-order marks are tested in this order and the first match wins.
                if (firstByte == 239 && data[1] == 187 && data[2] == 191)
                {
                    return Encoding.UTF8;
                }
                if (firstByte == 254 && data[1] == 255)
                {
                    return Encoding.BigEndianUnicode;
                }
                // FF FE followed by a non-zero byte is UTF-16 little-endian, for example FF FE 41
                // 00; FF FE 00 00 falls through to the UTF-32 test below.
                if (firstByte == 255 && data[1] == 254 && (data[2] != 0 || data[3] != 0))
                {
                    return Encoding.Unicode;
                }
                if (firstByte == 0 && data[1] == 0 && data[2] == 254 && data[3] == 255)
                {
                    return Encoding.GetEncoding("utf-32BE");
                }
                if (firstByte == 255 && data[1] == 254 && data[2] == 0 && data[3] == 0)
                {
                    return Encoding.UTF32;
                }
                if (firstByte == 43 && data[1] == 47 && data[2] == 118)
                {
                    return Encoding.UTF7;
                }
            }
            catch (Exception exception)
            {
                Support.HandleException(exception);
                // Read errors are reported and give the default encoding rather than failing.
                return BTScriptEditor_ScriptLibraryFile.m_defaultEncoding;
            }
            finally
            {
                if (fileStream != null)
                {
                    fileStream.Close();
                }
            }
            return BTScriptEditor_ScriptLibraryFile.m_defaultEncoding;
        }
        return BTScriptEditor_ScriptLibraryFile.m_defaultEncoding;
    }

    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool fDisposing)
    {
    }

    public void Dispose()
    {
        this.Dispose(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// A vault file is named by a URI other than a file path; any other name is a file-system path.
    /// </summary>
    private bool IsVault(string fileName)
    {
        Uri uri;
        return Uri.TryCreate(fileName, UriKind.Absolute, out uri) && !uri.IsFile;
    }
}
