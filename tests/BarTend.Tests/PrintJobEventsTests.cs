/*
 * Drives the print job event monitor through Module1 and EventMonitor's raise methods, reading the
 * job status back as native text. StartJob must run before any event: it resets state and
 * registers the printer name and spooler id. Status copies the status and description into native
 * strings, reads the status and frees both. Completion, cancellation and errors all end the job
 * and signal JobEventsMonitor.CompletedEvent, but only completion sets IsJobEventsCompleted.
 * ResetJobEvents clears the status, the was-initialized flag and the event.
 */
using Maestro.Interface;
using Xunit;

public unsafe class PrintJobEventsTests
{
    static void StartJob(uint spoolerId)
    {
        Module1.ResetJobEvents();
        // fixed pins the string so the char pointer stays valid for the native call.
        fixed (char* printer = "LabelPrinter")
        {
            Module1.InitializeJobEvents(printer, spoolerId);
        }
    }

    static string Status()
    {
        NativeStringRef status = default, description = default;
        Module1.CopyJobStatusToNative(&status, &description);
        string text = new string(Module1.GetNativeStringBuffer(&status));
        NativeText.Free(ref status);
        NativeText.Free(ref description);
        return text;
    }

    [Fact]
    public void AJobIsFollowedToCompletion()
    {
        // Set before the job starts; with it set, completion is expected to leave PagesPrinted in
        // ReturnData[0], checked below.
        Module1.ReturnDataRequested = true;
        StartJob(7);
        Assert.True(Module1.IsJobEventsInitialized());
        Assert.True(Module1.WasJobEventsInitialized());
        string[] steps = { "Queued", "Sending", "Sent", "Paused", "Resumed", "Error", "Sent (Printing Verified)" };
        // raise[i] pairs with steps[i]; every event carries the same printer status, which only
        // the Error step is expected to surface as the description.
        JobEventHandler[] raise = { EventMonitor.RaiseJobSpooled, EventMonitor.RaiseJobStarted, EventMonitor.RaiseJobSent, EventMonitor.RaiseJobPaused, EventMonitor.RaiseJobResumed, EventMonitor.RaiseJobError, EventMonitor.RaiseJobPrinted };
        for (int index = 0; index < steps.Length; index++)
        {
            raise[index](new JobEventInfo { PrinterStatus = "Out of paper" });
            Assert.Equal(steps[index], Status());
            if (steps[index] == "Error")
            {
                Assert.Equal("Out of paper", JobEventsMonitor.LastStatusDescription);
            }
            Assert.True(Module1.IsJobEventsInitialized());
            // WaitOne(0) polls without blocking, so no intermediate step may signal completion.
            Assert.False(JobEventsMonitor.CompletedEvent.WaitOne(0));
        }
        EventMonitor.RaiseJobCompleted(new JobEventInfo { PagesPrinted = 3 });
        Assert.True(Module1.IsJobEventsCompleted());
        // Completion ends the job, so it is no longer initialized though it was.
        Assert.False(Module1.IsJobEventsInitialized());
        Assert.True(JobEventsMonitor.CompletedEvent.WaitOne(0));
        Assert.Equal(3, Module1.ReturnData[0]);
        // The finished job hears no more events.
        EventMonitor.RaiseJobStarted(new JobEventInfo());
        Assert.Equal("Sent (Printing Verified)", Status());
    }

    [Fact]
    public void ACancelledOrFailedJobEndsWithoutCompletingAndResetStartsTheNextJobAfresh()
    {
        StartJob(8);
        EventMonitor.RaiseJobCancelled(new JobEventInfo());
        Assert.Equal("Cancelled", Status());
        Assert.False(Module1.IsJobEventsCompleted());
        Assert.False(Module1.IsJobEventsInitialized());
        Assert.True(JobEventsMonitor.CompletedEvent.WaitOne(0));

        Module1.ResetJobEvents();
        // After reset the status reads back as an empty string.
        Assert.Equal("", Status());
        Assert.False(Module1.WasJobEventsInitialized());
        Assert.False(JobEventsMonitor.CompletedEvent.WaitOne(0));

        StartJob(9);
        // A timeout raised as a general error, not a job event, still ends the job, with status
        // Unknown and no completion.
        EventMonitor.RaiseError(new ErrorInfo { Type = ErrorType.Timeout });
        Assert.Equal("Unknown", Status());
        Assert.False(Module1.IsJobEventsCompleted());
        Assert.False(Module1.IsJobEventsInitialized());
        Assert.True(JobEventsMonitor.CompletedEvent.WaitOne(0));
    }
}
