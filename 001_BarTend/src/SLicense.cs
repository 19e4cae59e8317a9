public partial class SLicense : Seagull.Framework.License.LicenseBase, System.IDisposable
{
	public unsafe SLicense(int licenseStatus, ProductKeyCodeData pkcData, ATL.bi* pkcString)
	{
		CollectData(licenseStatus, pkcData, pkcString);
	}

	private void Destroy()
	{
	}

	public unsafe void CollectData(int licenseStatus, ProductKeyCodeData pkcData, ATL.bi* pkcString)
	{
		// Bit 0x100 is a flag apart from the status code: it is read into bRelease and then
		// cleared, since -257 is ~0x100. For example, 0x10C gives bRelease true and status 12.
		bool bRelease = (licenseStatus & 0x100) != 0;
		licenseStatus &= -257;
		// Set true for every status, trial branches included.
		base.IsValid = true;
		switch (licenseStatus)
		{
		// Only these five codes take the licensed path; any other value, listed or not, becomes an
		// evaluation trial.
		case 0:
		case 6:
		case 12:
		case 13:
		case 14:
			SetLicense(pkcData, pkcString, bRelease, licenseStatus);
			IsTrial = false;
			IsTrialExpired = false;
			break;
		case 1:
		case 2:
		case 3:
		case 4:
		case 5:
		case 7:
		case 8:
		case 9:
		case 10:
		case 11:
		default:
			{
				base.Edition = Seagull.Framework.License.LicenseConstants.Edition.Evaluation;
				ActivationState = Seagull.Framework.License.LicenseConstants.ActivationState.Pending;
				TrialDaysRemaining = 0;
				IsTrial = true;
				int trialDaysRemaining = GetTrialDaysRemaining();
				// Zero or negative days marks the trial expired and leaves TrialDaysRemaining at
				// 0.
				if (trialDaysRemaining > 0)
				{
					TrialDaysRemaining = trialDaysRemaining;
					IsTrialExpired = false;
				}
				else
				{
					IsTrialExpired = true;
				}
				break;
			}
		}
		// When Module1.zjw returns true for the key string, the registry's serial and trial
		// numbers replace those set above.
		if (Module1.zjw((ATL.bp*)pkcString))
		{
			SerialNumber = Seagull.Framework.License.LicenseConstants.GetSerialNumberFromRegistry();
			TrialNumber = Seagull.Framework.License.LicenseConstants.GetTrialNumberFromRegistry();
		}
	}

	private int GetGraceDaysRemaining()
	{
		// Passes false so that the license file is not updated.
		return Module1.acas(bUpdateLicenseFile: false);
	}

	protected virtual void Dispose(bool bDispose)
	{
	}

	public sealed override void Dispose()
	{
		Dispose(true);
		System.GC.SuppressFinalize(this);
	}

	/// <summary>
	/// A licensed key counts no trial days. Its serial number is the key string without dashes
	/// until the registry's is read.
	/// </summary>
	private unsafe void SetLicense(ProductKeyCodeData pkcData, ATL.bi* pkcString, bool bRelease, int licenseStatus)
	{
		TrialDaysRemaining = 0;
		SerialNumber = Module1.ProductKeyToString((ATL.NativeStringRef*)pkcString);
	}

	/// <summary>
	/// The host counts the trial days left.
	/// </summary>
	private int GetTrialDaysRemaining()
	{
		return Module1.GetTrialDaysRemaining();
	}
}
