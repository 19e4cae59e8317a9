// Stand-in for the maker's managed library namespace BarTender.Managed.RFID: plain shapes of what 001 calls; host-side answers return defaults.
namespace BarTender.Managed.RFID
{
    public class RFIDEncoderProperties { }
    public class RFIDPasswordEntryDialog
    {
        public void SetNamedDataSources(System.Collections.Generic.List<string> a0) { }
        public void SetDatabaseFields(System.Collections.Generic.List<string> a0, System.Collections.Generic.List<string> a1) { }
    }
    public class RFIDSecurityProperties { }
}
