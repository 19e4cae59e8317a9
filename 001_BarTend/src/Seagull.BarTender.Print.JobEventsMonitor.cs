/*
 * Tracks one print job at a time through static state that every instance shares. Initialize
 * stores the printer name and spooler id and attaches a handler to each job event. Most handlers
 * only overwrite LastStatus and LastStatusDescription; completion, cancellation and monitor errors
 * also end the job. Ending a job unsubscribes, clears IsInitialized and sets CompletedEvent. That
 * manual-reset event stays set until Reset, which also returns the status and flags to their
 * starting values before the next job.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Text;
using Maestro.Interface;
using Microsoft.VisualC;
using System.Runtime.InteropServices;
using System.Threading;

internal partial class JobEventsMonitor : IDisposable
{
    static EventMonitor m_eventMonitor;
    static EventWaitHandle m_completedEvent;
    /// <summary>
    /// m_initialized is true only while subscribed. m_wasInitialized stays true after the job ends,
    /// until Reset. m_completed is set only by OnJobCompleted, so a cancelled or failed job leaves
    /// it false.
    /// </summary>
    static bool m_initialized;
    static bool m_wasInitialized;
    static bool m_completed;
    static uint m_spoolerId;
    static string m_printerName;
    static string m_lastStatus;
    static string m_lastStatusDescription;
    static int m_printedPages;

    unsafe static JobEventsMonitor()
    {
        m_initialized = false;
        m_wasInitialized = false;
        m_completed = false;
        m_spoolerId = 0;
        m_eventMonitor = new EventMonitor();
        // Manual reset: once set, it releases every waiter and stays set until Reset clears it.
        m_completedEvent = new EventWaitHandle(false, EventResetMode.ManualReset);
        m_lastStatus = string.Empty;
        // Starts with the same text that Reset restores and that a timeout error sets.
        m_lastStatusDescription = Marshal.PtrToStringUni(new IntPtr(Module1.GetStringPointer(Module1.GetString(34149))));
    }

    /// <summary>
    /// Shared end-of-job path. It records the page count if return data is pending, unsubscribes and
    /// clears the initialized flag, and only then signals waiters, which may start the next job.
    /// </summary>
    private static unsafe void FinalizeJob(JobEventInfo eventInfo)
    {
        XMLReturnPrintDataSingleton* singleton = Module1.xmlRetPrintDataSingleton();
        if ((singleton != null) && Module1.hasData(singleton))
        {
            Module1.saveInCollection(singleton, 0, (int)eventInfo.PagesPrinted);
        }
        m_eventMonitor.UnsubscribeJobEvents(m_printerName, m_spoolerId);
        m_eventMonitor.ErrorHandler = null;
        m_initialized = false;
        m_completedEvent.Set();
    }

    public static EventWaitHandle CompletedEvent
    {
        get
        {
            return m_completedEvent;
        }
    }

    public static string LastStatus
    {
        get
        {
            return m_lastStatus;
        }
    }

    public static string LastStatusDescription
    {
        get
        {
            return m_lastStatusDescription;
        }
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public static bool IsInitialized()
    {
        return m_initialized;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public static bool WasInitialized()
    {
        return m_wasInitialized;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public static bool IsCompleted()
    {
        return m_completed;
    }

    /// <summary>
    /// Native entry point: converts the UTF-16 printer name and passes it to the string overload.
    /// </summary>
    public static unsafe void Initialize(char* printerName, uint spoolerId)
    {
        Initialize(Marshal.PtrToStringUni(new IntPtr(printerName)), spoolerId);
    }

    private static void OnJobCompleted(JobEventInfo eventInfo)
    {
        m_completed = true;
        FinalizeJob(eventInfo);
    }

    private static unsafe void OnJobCancelled(JobEventInfo eventInfo)
    {
        m_lastStatus = "Cancelled";
        m_lastStatusDescription = Marshal.PtrToStringUni(new IntPtr(Module1.GetStringPointer(Module1.GetString(34151))));
        FinalizeJob(eventInfo);
    }

    private static unsafe void OnJobStarted(JobEventInfo eventInfo)
    {
        m_lastStatus = "Sending";
        m_lastStatusDescription = Marshal.PtrToStringUni(new IntPtr(Module1.GetStringPointer(Module1.GetString(34152))));
    }

    private static unsafe void OnJobSent(JobEventInfo eventInfo)
    {
        m_lastStatus = "Sent";
        m_lastStatusDescription = Marshal.PtrToStringUni(new IntPtr(Module1.GetStringPointer(Module1.GetString(34153))));
    }

    private static unsafe void OnJobPrinted(JobEventInfo eventInfo)
    {
        m_lastStatus = "Sent (Printing Verified)"; 
        m_lastStatusDescription = Marshal.PtrToStringUni(new IntPtr(Module1.GetStringPointer(Module1.GetString(34154))));
    }

    private static unsafe void OnJobPaused(JobEventInfo eventInfo)
    {
        m_lastStatus = "Paused";
        m_lastStatusDescription = Marshal.PtrToStringUni(new IntPtr(Module1.GetStringPointer(Module1.GetString(34155))));
    }

    private static unsafe void OnJobResumed(JobEventInfo eventInfo)
    {
        m_lastStatus = "Resumed";
        m_lastStatusDescription = Marshal.PtrToStringUni(new IntPtr(Module1.GetStringPointer(Module1.GetString(34156))));
    }

    private static void OnJobError(JobEventInfo eventInfo)
    {
        m_lastStatus = "Error";
        // The error text comes from the printer's own status. This handler does not end the job:
        // it stays subscribed and IsInitialized stays true.
        m_lastStatusDescription = eventInfo.PrinterStatus;
    }

    private static unsafe void OnJobSpooled(JobEventInfo eventInfo)
    {
        m_lastStatus = "Queued";
        m_lastStatusDescription = Marshal.PtrToStringUni(new IntPtr(Module1.GetStringPointer(Module1.GetString(34157))));
    }

    /// <summary>
    /// Installed as EventMonitor.ErrorHandler by Initialize, and cleared again here.
    /// </summary>
    private static unsafe void ErrorHandler(ErrorInfo errorInfo)
    {
        m_lastStatus = "Unknown";
        // Every error type leaves the status as Unknown; only the description varies by type.
        if (errorInfo.Type == 0)
        {
            m_lastStatusDescription = Marshal.PtrToStringUni(new IntPtr(Module1.GetStringPointer(Module1.GetString(34158))));
        }
        else if (errorInfo.Type == ErrorType.EspoolerError)
        {
            m_lastStatusDescription = Marshal.PtrToStringUni(new IntPtr(Module1.GetStringPointer(Module1.GetString(34161))));
        }
        else if (errorInfo.Type == ErrorType.PrinterError)
        {
            m_lastStatusDescription = Marshal.PtrToStringUni(new IntPtr(Module1.GetStringPointer(Module1.GetString(34160))));
        }
        else if (errorInfo.Type == ErrorType.SystemError)
        {
            m_lastStatusDescription = Marshal.PtrToStringUni(new IntPtr(Module1.GetStringPointer(Module1.GetString(34159))));
        }
        else if (errorInfo.Type == ErrorType.Timeout)
        {
            m_lastStatusDescription = Marshal.PtrToStringUni(new IntPtr(Module1.GetStringPointer(Module1.GetString(34149))));
        }
        else
        {
            // A type not listed trips the assert in debug builds only; the job is still ended
            // below.
            System.Diagnostics.Debug.Assert(false);
        }
        // Same end steps as FinalizeJob, except that no page count is saved and IsCompleted stays
        // false.
        m_eventMonitor.UnsubscribeJobEvents(m_printerName, m_spoolerId);
        m_eventMonitor.ErrorHandler = null;
        m_initialized = false;
        m_completedEvent.Set();
    }

    /// <summary>
    /// Shared by Dispose and Reset; leaves the flags and the completed event untouched.
    /// </summary>
    private static void UnsubscribeEvents()
    {
        m_eventMonitor.UnsubscribeJobEvents(m_printerName, m_spoolerId);
        m_eventMonitor.ErrorHandler = null;
    }

    [HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool fDisposing)
    {
        if (fDisposing)
        {
            // Unsubscribes only while a job is in progress; flags and the completed event are left
            // as they are.
            if ((m_eventMonitor != null) && m_initialized)
            {
                UnsubscribeEvents();
            }
        }
    }

    public void Dispose()
    {
        this.Dispose(true);
        GC.SuppressFinalize(this);
    }

    public static void Initialize(string printerName, uint spoolerId)
    {
        m_printerName = printerName;
        m_spoolerId = spoolerId;
        // Handlers are attached before m_initialized is set, so IsInitialized does not report true
        // ahead of the subscription.
        m_eventMonitor.JobStarted += OnJobStarted;
        m_eventMonitor.JobSent += OnJobSent;
        m_eventMonitor.JobPrinted += OnJobPrinted;
        m_eventMonitor.JobPaused += OnJobPaused;
        m_eventMonitor.JobResumed += OnJobResumed;
        m_eventMonitor.JobSpooled += OnJobSpooled;
        m_eventMonitor.JobError += OnJobError;
        m_eventMonitor.JobCompleted += OnJobCompleted;
        m_eventMonitor.JobCancelled += OnJobCancelled;
        m_eventMonitor.ErrorHandler = ErrorHandler;
        m_initialized = true;
        m_wasInitialized = true;
    }

    /// <summary>
    /// Back to the state of a new monitor, so the next job is tracked from the start.
    /// </summary>
    public static unsafe void Reset()
    {
        // Unsubscribes only while subscribed, so a job that already ended is not unsubscribed
        // twice.
        if (m_initialized)
        {
            UnsubscribeEvents();
        }
        m_initialized = false;
        m_wasInitialized = false;
        m_completed = false;
        m_spoolerId = 0;
        m_printedPages = 0;
        // Clears the completed signal so that waiters on the next job block again.
        m_completedEvent.Reset();
        m_lastStatus = string.Empty;
        m_lastStatusDescription = Marshal.PtrToStringUni(new IntPtr(Module1.GetStringPointer(Module1.GetString(34149))));
    }
}
