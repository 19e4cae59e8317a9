/*
 * Follows one print job by spooler id and replays the named events through the event monitor in
 * order. After each recognized step it prints the job status copied to native strings, the
 * following and completed flags, whether the completed event is signalled, and the pages in the
 * return data. A reset step drops the followed job and starts following the next spooler id.
 */
using System;
using Maestro.Interface;

static partial class Program
{
    // Print-job events. printjob <printer> <spoolerId> <event>...
    // events: started sent printed paused resumed queued error=<printer status> completed=<pages> cancelled
    // monitorerror=<EspoolerError|PrinterError|SystemError|Timeout>, and reset (follow the next job, spooler id + 1)
    static unsafe void PrintJob(string[] args)
    {
        string printer = args[0];
        uint spoolerId = uint.Parse(args[1]);
        Module1.ReturnDataRequested = true; // the host asks for the print's XML return data
        StartJob(printer, spoolerId);
        // The loop also walks the printer and spooler id. Unless one of them spells an event word,
        // they match no case and the default branch skips them.
        foreach (string step in args)
        {
            string[] parts = step.Split(new[] { '=' }, 2);
            // PagesPrinted is parsed only for completed, so that step needs "=<pages>"
            // (completed=3 gives 3), or parts[1] throws. PrinterStatus takes any text after '=' on
            // any step.
            JobEventInfo info = new JobEventInfo { PrinterStatus = parts.Length > 1 ? parts[1] : null, PagesPrinted = parts[0] == "completed" ? int.Parse(parts[1]) : 0 };
            switch (parts[0])
            {
                case "started": EventMonitor.RaiseJobStarted(info); break;
                case "sent": EventMonitor.RaiseJobSent(info); break;
                case "printed": EventMonitor.RaiseJobPrinted(info); break;
                case "paused": EventMonitor.RaiseJobPaused(info); break;
                case "resumed": EventMonitor.RaiseJobResumed(info); break;
                case "queued": EventMonitor.RaiseJobSpooled(info); break;
                case "error": EventMonitor.RaiseJobError(info); break;
                case "completed": EventMonitor.RaiseJobCompleted(info); break;
                case "cancelled": EventMonitor.RaiseJobCancelled(info); break;
                // The name after '=' must match an ErrorType member exactly, because this
                // Enum.Parse overload is case-sensitive.
                case "monitorerror": EventMonitor.RaiseError(new ErrorInfo { Type = (ErrorType)Enum.Parse(typeof(ErrorType), parts[1]) }); break;
                case "reset":
                    Module1.ResetJobEvents();
                    // Pre-increment: the next job is followed at spoolerId + 1, and later resets
                    // keep counting up from there.
                    StartJob(printer, ++spoolerId);
                    break;
                default: continue;
            }
            NativeStringRef status = default, description = default;
            Module1.CopyJobStatusToNative(&status, &description);
            Console.WriteLine($"{step}: status \"{new string(Module1.GetNativeStringBuffer(&status))}\" ({new string(Module1.GetNativeStringBuffer(&description))}), " +
                $"following {Module1.IsJobEventsInitialized()}, completed {Module1.IsJobEventsCompleted()}, signalled {JobEventsMonitor.CompletedEvent.WaitOne(0)}, " +
                $"pages in the return data {(Module1.ReturnData.TryGetValue(0, out int pages) ? pages.ToString() : "none")}");
            NativeText.Free(ref status);
            NativeText.Free(ref description);
        }
    }

    static unsafe void StartJob(string printer, uint spoolerId)
    {
        fixed (char* name = printer)
        {
            Module1.InitializeJobEvents(name, spoolerId);
        }
        Console.WriteLine($"job {spoolerId} on {printer}: following {Module1.IsJobEventsInitialized()}, was initialized {Module1.WasJobEventsInitialized()}");
    }
}
