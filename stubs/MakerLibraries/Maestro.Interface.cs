// Stand-in for the maker's managed library namespace Maestro.Interface: plain shapes of what 001 calls; host-side answers return defaults.
namespace Maestro.Interface
{
    public class ErrorInfo
    {
        public Maestro.Interface.ErrorType Type { get; set; }
    }
    public enum ErrorType { EspoolerError, PrinterError, SystemError, Timeout }
    public class EventMonitor
    {
        public void UnsubscribeJobEvents(string a0, uint a1) { }
        public object ErrorHandler { get; set; }
    }
    public class JobEventInfo
    {
        public int PagesPrinted { get; set; }
        public string PrinterStatus { get; set; }
    }
}
