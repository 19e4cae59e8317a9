// Stand-in for the maker's managed library namespace Maestro.Interface: plain shapes of what 001 calls; host-side answers return defaults.
namespace Maestro.Interface
{
    public class ErrorInfo
    {
        public Maestro.Interface.ErrorType Type { get; set; }
    }
    public enum ErrorType { EspoolerError = 1, PrinterError, SystemError, Timeout }
    public delegate void JobEventHandler(Maestro.Interface.JobEventInfo eventInfo);
    public delegate void ErrorEventHandler(Maestro.Interface.ErrorInfo errorInfo);
    // Every monitor hears the spooler's events; the host calls the Raise methods as a job moves on.
    public class EventMonitor
    {
        static readonly System.Collections.Generic.List<EventMonitor> monitors = new System.Collections.Generic.List<EventMonitor>();
        public EventMonitor() { lock (monitors) monitors.Add(this); }
        public event JobEventHandler JobStarted, JobSent, JobPrinted, JobPaused, JobResumed, JobSpooled, JobError, JobCompleted, JobCancelled;
        // Drops the job's event handlers; the error handler is the caller's to clear.
        public void UnsubscribeJobEvents(string a0, uint a1) => JobStarted = JobSent = JobPrinted = JobPaused = JobResumed = JobSpooled = JobError = JobCompleted = JobCancelled = null;
        public ErrorEventHandler ErrorHandler { get; set; }
        static EventMonitor[] All() { lock (monitors) return monitors.ToArray(); }
        static void Raise(System.Func<EventMonitor, JobEventHandler> handler, JobEventInfo eventInfo) { foreach (EventMonitor monitor in All()) handler(monitor)?.Invoke(eventInfo); }
        public static void RaiseJobStarted(JobEventInfo eventInfo) => Raise(monitor => monitor.JobStarted, eventInfo);
        public static void RaiseJobSent(JobEventInfo eventInfo) => Raise(monitor => monitor.JobSent, eventInfo);
        public static void RaiseJobPrinted(JobEventInfo eventInfo) => Raise(monitor => monitor.JobPrinted, eventInfo);
        public static void RaiseJobPaused(JobEventInfo eventInfo) => Raise(monitor => monitor.JobPaused, eventInfo);
        public static void RaiseJobResumed(JobEventInfo eventInfo) => Raise(monitor => monitor.JobResumed, eventInfo);
        public static void RaiseJobSpooled(JobEventInfo eventInfo) => Raise(monitor => monitor.JobSpooled, eventInfo);
        public static void RaiseJobError(JobEventInfo eventInfo) => Raise(monitor => monitor.JobError, eventInfo);
        public static void RaiseJobCompleted(JobEventInfo eventInfo) => Raise(monitor => monitor.JobCompleted, eventInfo);
        public static void RaiseJobCancelled(JobEventInfo eventInfo) => Raise(monitor => monitor.JobCancelled, eventInfo);
        public static void RaiseError(ErrorInfo errorInfo) { foreach (EventMonitor monitor in All()) monitor.ErrorHandler?.Invoke(errorInfo); }
    }
    public class JobEventInfo
    {
        public int PagesPrinted { get; set; }
        public string PrinterStatus { get; set; }
    }
}
