/// <summary>
/// Static wrapper over the SecurityManager singleton. Each public method fetches
/// SecurityManager.Instance into m_manager on first use, sets InteractiveSession to true on that
/// fetch, and then forwards a single query or setter. If Instance is null, queries return null or
/// false, setters do nothing, and the next call tries the fetch again because the field stays null.
/// Nothing locks the fetch, so two threads can both run it. The vault security context is cached
/// the same way, in its own field.
/// </summary>
internal class SSecurityManagerWrapper : System.IDisposable
{
	private static Seagull.Security.SecurityManager m_manager = null;

	private static Seagull.Librarian.Core.IVaultSecurityContext m_securityContext = null;

	private void Destroy()
	{
	}

	public static Seagull.Security.EncryptionKey EncryptionKey()
	{
		if (m_manager == null)
		{
			m_manager = Seagull.Security.SecurityManager.Instance;
			// Only the first successful fetch sets this; later calls leave InteractiveSession as
			// it is unless SetInteractiveSession changes it.
			Seagull.Security.SecurityManager.InteractiveSession = true;
		}
		Seagull.Security.SecurityManager securityManager = m_manager;
		if (securityManager == null)
		{
			return null;
		}
		return securityManager.GetActiveFormatEncryptionKey();
	}

	public static bool EncryptLabelFormats()
	{
		if (m_manager == null)
		{
			m_manager = Seagull.Security.SecurityManager.Instance;
			Seagull.Security.SecurityManager.InteractiveSession = true;
		}
		Seagull.Security.SecurityManager securityManager = m_manager;
		if (securityManager == null)
		{
			return false;
		}
		return securityManager.GetEncryptLabelFormats();
	}

	public static bool AllowLoginOverride()
	{
		if (m_manager == null)
		{
			m_manager = Seagull.Security.SecurityManager.Instance;
			Seagull.Security.SecurityManager.InteractiveSession = true;
		}
		Seagull.Security.SecurityManager securityManager = m_manager;
		if (securityManager == null)
		{
			return false;
		}
		return securityManager.AllowLoginOverride;
	}

	public static System.Collections.ObjectModel.ReadOnlyCollection<Seagull.Security.EncryptionKey> FormatEncryptionKeys()
	{
		if (m_manager == null)
		{
			m_manager = Seagull.Security.SecurityManager.Instance;
			Seagull.Security.SecurityManager.InteractiveSession = true;
		}
		Seagull.Security.SecurityManager securityManager = m_manager;
		if (securityManager == null)
		{
			return null;
		}
		return securityManager.GetFormatEncryptionKeys();
	}

	public static bool HasPotentialPermission(Seagull.Security.SecurityPermission permission, bool bIgnoreLoginOverride)
	{
		if (m_manager == null)
		{
			m_manager = Seagull.Security.SecurityManager.Instance;
			Seagull.Security.SecurityManager.InteractiveSession = true;
		}
		Seagull.Security.SecurityManager securityManager = m_manager;
		if (securityManager == null)
		{
			return false;
		}
		// bIgnoreLoginOverride is passed on unchanged to the manager.
		return securityManager.HasPotentialPermission(permission, bIgnoreLoginOverride);
	}

	public static void SetParentWindow(nint parentWindow)
	{
		if (m_manager == null)
		{
			m_manager = Seagull.Security.SecurityManager.Instance;
			Seagull.Security.SecurityManager.InteractiveSession = true;
		}
		Seagull.Security.SecurityManager securityManager = m_manager;
		if (securityManager != null)
		{
			securityManager.ParentWindow = parentWindow;
		}
	}

	/// <summary>
	/// On first use InteractiveSession is set true and then overwritten with bSet, so a first call
	/// with false leaves it false. The property is static on SecurityManager, so the change applies
	/// process-wide.
	/// </summary>
	public static void SetInteractiveSession(bool bSet)
	{
		if (m_manager == null)
		{
			m_manager = Seagull.Security.SecurityManager.Instance;
			Seagull.Security.SecurityManager.InteractiveSession = true;
		}
		if (m_manager != null)
		{
			Seagull.Security.SecurityManager.InteractiveSession = bSet;
		}
	}

	public static void RefreshEditionInformation()
	{
		if (m_manager == null)
		{
			m_manager = Seagull.Security.SecurityManager.Instance;
			Seagull.Security.SecurityManager.InteractiveSession = true;
		}
		Seagull.Security.SecurityManager securityManager = m_manager;
		if (securityManager != null)
		{
			securityManager.RefreshEditionInformation();
		}
	}

	private static Seagull.Security.SecurityManager GetManager()
	{
		if (m_manager == null)
		{
			m_manager = Seagull.Security.SecurityManager.Instance;
			Seagull.Security.SecurityManager.InteractiveSession = true;
		}
		return m_manager;
	}

	/// <summary>
	/// Caches the first non-null context; a null result is fetched again on the next call.
	/// </summary>
	private static Seagull.Librarian.Core.IVaultSecurityContext GetSecurityContext()
	{
		if (m_securityContext == null)
		{
			m_securityContext = Seagull.Librarian.Core.Vault.GetSecurityContext();
		}
		return m_securityContext;
	}

	/// <summary>
	/// Does nothing; the cached manager and context stay in static fields for the life of the
	/// process.
	/// </summary>
	protected virtual void Dispose(bool bDispose)
	{
	}

	public void Dispose()
	{
		Dispose(true);
		System.GC.SuppressFinalize(this);
	}
}
