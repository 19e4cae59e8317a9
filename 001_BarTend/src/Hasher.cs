/*
 * Hands out one SHA1 hasher shared by all callers, created by SHA1.Create on the first read of
 * Instance and reused after that.
 */
using System.Runtime.CompilerServices;
using Microsoft.VisualC;
using msclr.interop;
using System.IO;

class Hasher
{
    static System.Security.Cryptography.SHA1 m_hasher = null;

    public static System.Security.Cryptography.SHA1 Instance {
        get
        {
            if (m_hasher == null)
            {
                m_hasher = System.Security.Cryptography.SHA1.Create();
            }
            return m_hasher;
        }
    }
};
