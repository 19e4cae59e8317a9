// Stand-in for the native pages (and the data type form, PDF file location data source and path dropdown) that take the managed events: each handler of NativeFunctions.cs records what its page received (the page, sender and event args) and answers defaults.
internal unsafe partial class Module1
{
    internal static (System.IntPtr Page, object Sender, object Args) LastPageEvent;

    static void ReceivePageEvent(void* page, object sender, object args) => LastPageEvent = ((System.IntPtr)page, sender, args);
}
