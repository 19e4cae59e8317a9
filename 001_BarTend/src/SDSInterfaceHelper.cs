internal class SDSChannelRegistrar : System.IDisposable
{
	/// <summary>
	/// Static, so every registrar shares it; non-null means this process already holds a registered
	/// client channel.
	/// </summary>
	private static System.Runtime.Remoting.Channels.IChannel m_ipcChannel = null;

	private static System.Runtime.Remoting.Channels.IChannel m_tcpChannel = null;

	private static Seagull.BtSystem.Settings m_settings = new Seagull.BtSystem.Settings();

	public SDSChannelRegistrar()
	{
		RegisterChannel();
	}

	private void Destroy()
	{
		UnregisterChannel();
	}

	private bool RegisterChannel()
	{
		System.Collections.IDictionary dictionary = null;
		try
		{
			// A second registrar returns false here and leaves the first registration in place.
			if (m_ipcChannel != null)
			{
				return false;
			}
			dictionary = new System.Collections.Hashtable();
			dictionary["name"] = "";
			dictionary["secure"] = true;
			dictionary["connectionTimeout"] = m_settings.IpcChannelConnectionTimeout;
			// The secure channel lets the server impersonate the calling user's token.
			dictionary["tokenImpersonationLevel"] = System.Security.Principal.TokenImpersonationLevel.Impersonation;
			m_ipcChannel = new System.Runtime.Remoting.Channels.Ipc.IpcClientChannel(dictionary, null);
			System.Runtime.Remoting.Channels.ChannelServices.RegisterChannel(m_ipcChannel, false);
			return true;
		}
		catch (System.Exception)
		{
			// Any failure while building or registering is reported only as false.
			return false;
		}
	}

	/// <summary>
	/// Clears each field after unregistering it, so a later RegisterChannel can start again; an
	/// exception partway through returns false.
	/// </summary>
	private bool UnregisterChannel()
	{
		try
		{
			if (m_ipcChannel != null)
			{
				System.Runtime.Remoting.Channels.ChannelServices.UnregisterChannel(m_ipcChannel);
				m_ipcChannel = null;
			}
			if (m_tcpChannel != null)
			{
				System.Runtime.Remoting.Channels.ChannelServices.UnregisterChannel(m_tcpChannel);
				m_tcpChannel = null;
			}
			return true;
		}
		catch (System.Exception)
		{
			return false;
		}
	}

	/// <summary>
	/// Only the explicit Dispose path unregisters the channels.
	/// </summary>
	protected virtual void Dispose(bool bDispose)
	{
		if (bDispose)
		{
			UnregisterChannel();
		}
	}

	public void Dispose()
	{
		Dispose(true);
		System.GC.SuppressFinalize(this);
	}
}
/// <summary>
/// Static entry point for the remote data service; all properties return null rather than throw.
/// </summary>
internal class SDSInterfaceHelper : System.IDisposable
{
	/// <summary>
	/// Static initialization creates this registrar, so the IPC channel exists before any property
	/// here connects.
	/// </summary>
	private static SDSChannelRegistrar m_registrar = new SDSChannelRegistrar();

	private static Seagull.BtSystem.Settings m_settings = new Seagull.BtSystem.Settings();

	private void Destroy()
	{
	}

	public static Seagull.BtSystem.IDataServices DataService
	{
		get
		{
			Seagull.BtSystem.IDataServices dataService = null;
			try
			{
				dataService = (Seagull.BtSystem.IDataServices)System.Activator.GetObject(typeof(Seagull.BtSystem.IDataServices), "ipc://" + m_settings.IpcPortDataService + "/" + m_settings.DataServiceSingleton);
			}
			catch (System.Exception)
			{
			}
			return dataService;
		}
	}

	public static Seagull.BtSystem.IServerProperties ServerProperties
	{
		get
		{
			Seagull.BtSystem.IServerProperties result = null;
			try
			{
				// The Query method makes the remote call, so a failure on the server side is
				// caught here and yields null.
				result = QueryServerProperties();
			}
			catch (System.Exception)
			{
			}
			return result;
		}
	}

	public static Seagull.BtSystem.IMessageLog MessageLog
	{
		get
		{
			Seagull.BtSystem.IMessageLog result = null;
			try
			{
				result = QueryMessageLog();
			}
			catch (System.Exception)
			{
			}
			return result;
		}
	}

	public static Seagull.BtSystem.IBtPrintJob BtPrintJob
	{
		get
		{
			Seagull.BtSystem.IBtPrintJob result = null;
			try
			{
				result = QueryBtPrintJob();
			}
			catch (System.Exception)
			{
			}
			return result;
		}
	}

	public static Seagull.BtSystem.IBtGlobalData BtGlobalData
	{
		get
		{
			Seagull.BtSystem.IBtGlobalData result = null;
			try
			{
				result = QueryBtGlobalData();
			}
			catch (System.Exception)
			{
			}
			return result;
		}
	}

	private static Seagull.BtSystem.IServerProperties QueryServerProperties()
	{
		// Each call fetches a fresh proxy through DataService rather than caching one.
		Seagull.BtSystem.IDataServices dataService = DataService;
		if (dataService == null)
		{
			return null;
		}
		return dataService.GetProperties();
	}

	private static Seagull.BtSystem.IMessageLog QueryMessageLog()
	{
		Seagull.BtSystem.IDataServices dataService = DataService;
		if (dataService == null)
		{
			return null;
		}
		return dataService.GetMessageLog();
	}

	private static Seagull.BtSystem.IBtPrintJob QueryBtPrintJob()
	{
		Seagull.BtSystem.IDataServices dataService = DataService;
		if (dataService == null)
		{
			return null;
		}
		return dataService.GetBtPrintJob();
	}

	private static Seagull.BtSystem.IBtGlobalData QueryBtGlobalData()
	{
		Seagull.BtSystem.IDataServices dataService = DataService;
		if (dataService == null)
		{
			return null;
		}
		return dataService.GetBtGlobalData();
	}

	protected virtual void Dispose(bool bDispose)
	{
	}

	/// <summary>
	/// Does nothing; the registrar's channel stays registered for the process.
	/// </summary>
	public void Dispose()
	{
		Dispose(true);
		System.GC.SuppressFinalize(this);
	}
}
