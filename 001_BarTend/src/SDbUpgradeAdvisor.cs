/// <summary>
/// Asks the remote data service about database upgrades; each check answers false if the service is
/// unreachable or throws, so false may mean unknown.
/// </summary>
internal class SDbUpgradeAdvisor : System.IDisposable
{
	private void Destroy()
	{
	}

	/// <summary>
	/// Enabled only means a server properties proxy was obtained.
	/// </summary>
	public static bool IsEnabled()
	{
		try
		{
			if (SDSInterfaceHelper.ServerProperties != null)
			{
				return true;
			}
		}
		catch (System.Exception)
		{
		}
		return false;
	}

	public static bool IsUpgradeRequired()
	{
		try
		{
			Seagull.BtSystem.IServerProperties serverProperties = SDSInterfaceHelper.ServerProperties;
			if (serverProperties == null)
			{
				return false;
			}
			return serverProperties.IsDbUpgradeRequired(null);
		}
		catch (System.Exception)
		{
		}
		return false;
	}

	protected virtual void Dispose(bool bDispose)
	{
	}

	public void Dispose()
	{
		Dispose(true);
		System.GC.SuppressFinalize(this);
	}
}
