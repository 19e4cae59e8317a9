/*
 * For each native page type, allocates unmanaged memory of the page's size, wraps it in that
 * type's delegate proxy and passes both to Page. Page raises the given handlers and checks through
 * Module1.LastPageEvent which page was reached. It then detaches the proxy, raises the handlers
 * again expecting ArgumentNullException, and frees the memory, so page is not valid after Page
 * returns.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using BarTender.Managed;
using Seagull.Data.Configuration;
using Seagull.Data.Formatting;
using Seagull.Editors.Script;
using Seagull.Forms.Controls;

static partial class Program
{
    // Property-page proxies. pages <sender>: the host makes each native page, attaches a proxy to it and hooks
    // the proxy's handlers to the managed controls' events; each event raised with this sender reaches the page. When the
    // page goes away it detaches the proxy, and an event that still comes then throws.
    static unsafe void Pages(string[] args)
    {
        // Without an argument the sender is the string "control". The printed Sender comes from
        // LastPageEvent, so it shows whatever the handler recorded.
        object sender = args.Length > 0 ? args[0] : "control";
        IntPtr page;
        page = NewPage<DataEntryPage>();
        Page("DataEntryPage", page, new DataEntryPage.delegate_proxy_type((DataEntryPage*)page), p => p.detach(),
            p => p.OnPropertiesChanged(sender, EventArgs.Empty));
        page = NewPage<DataEntryColumnPage>();
        Page("DataEntryColumnPage", page, new DataEntryColumnPage.delegate_proxy_type((DataEntryColumnPage*)page), p => p.detach(),
            p => p.OnColumnMoved(sender, new ColumnMovedEventArgs()), p => p.OnColumnCollectionReset(sender, new List<RecordPickerColumnInfo>()));
        page = NewPage<DataSourceDataTypePage>();
        Page("DataSourceDataTypePage", page, new DataSourceDataTypePage.delegate_proxy_type((DataSourceDataTypePage*)page), p => p.detach(),
            p => p.OnDataTypePropertyChanged(sender, true), p => p.OnGetLegacyDateTimeFormatString(sender, new LegacyFormatterEventArgs()),
            p => p.OnGetLegacyPatternList(sender, new LegacyFormatterEventArgs()));
        page = NewPage<DataValuesPage>();
        // No events are passed here, so Page only detaches and frees. The DataValuesPage proxy has
        // just a constructor and detach.
        Page("DataValuesPage", page, new DataValuesPage.delegate_proxy_type((DataValuesPage*)page), p => p.detach());
        page = NewPage<DropdownListBoxPage>();
        Page("DropdownListBoxPage", page, new DropdownListBoxPage.delegate_proxy_type((DropdownListBoxPage*)page), p => p.detach());
        page = NewPage<DropdownRecordPickerPage>();
        Page("DropdownRecordPickerPage", page, new DropdownRecordPickerPage.delegate_proxy_type((DropdownRecordPickerPage*)page), p => p.detach(),
            p => p.OnPropertiesChanged(sender, EventArgs.Empty));
        page = NewPage<DynamicLayoutPage>();
        Page("DynamicLayoutPage", page, new DynamicLayoutPage.delegate_proxy_type((DynamicLayoutPage*)page), p => p.detach(),
            p => p.OnPropertiesChanged(sender, new LayoutEventArgs()));
        page = NewPage<ErrorHandlingPage>();
        Page("ErrorHandlingPage", page, new ErrorHandlingPage.delegate_proxy_type((ErrorHandlingPage*)page), p => p.detach(),
            p => p.OnPropertiesChanged(sender, EventArgs.Empty));
        page = NewPage<LayoutColumnsPage>();
        Page("LayoutColumnsPage", page, new LayoutColumnsPage.delegate_proxy_type((LayoutColumnsPage*)page), p => p.detach(),
            p => p.OnPropertiesChanged(sender, new LayoutColumnsEventArgs()));
        page = NewPage<LayoutRowsPage>();
        Page("LayoutRowsPage", page, new LayoutRowsPage.delegate_proxy_type((LayoutRowsPage*)page), p => p.detach(),
            p => p.OnPropertiesChanged(sender, new LayoutRowsEventArgs()));
        page = NewPage<ListBoxPage>();
        Page("ListBoxPage", page, new ListBoxPage.delegate_proxy_type((ListBoxPage*)page), p => p.detach(),
            p => p.OnPropertiesChanged(sender, EventArgs.Empty), p => p.OnListTypePropertyChanged(sender, EventArgs.Empty));
        page = NewPage<PrinterNameGeneralPage>();
        Page("PrinterNameGeneralPage", page, new PrinterNameGeneralPage.delegate_proxy_type((PrinterNameGeneralPage*)page), p => p.detach(),
            p => p.OnSourceChanged(sender, EventArgs.Empty), p => p.OnDatabaseFieldChanged(sender, EventArgs.Empty));
        page = NewPage<RecordPickerPage>();
        Page("RecordPickerPage", page, new RecordPickerPage.delegate_proxy_type((RecordPickerPage*)page), p => p.detach(),
            p => p.OnPropertiesChanged(sender, EventArgs.Empty));
        page = NewPage<ScriptPage>();
        Page("ScriptPage", page, new ScriptPage.delegate_proxy_type((ScriptPage*)page), p => p.detach(),
            p => p.ScriptEditor_LostFocus(sender, EventArgs.Empty), p => p.ScriptEditor_DocumentChanged(sender, new ScriptEditorEventArgs()));
        page = NewPage<TableDataPage>();
        Page("TableDataPage", page, new TableDataPage.delegate_proxy_type((TableDataPage*)page), p => p.detach());
        // Two of these handlers get the page pointer as sender instead of sender. The prompt
        // handler takes the list by ref through the captured prompts variable, so any list it
        // assigns is visible here.
        page = NewPage<DatabaseConfigurationProxy>();
        List<FilterVariableInfo> prompts = new List<FilterVariableInfo>();
        Page("DatabaseConfigurationProxy", page, new DatabaseConfigurationProxy.delegate_proxy_type((DatabaseConfigurationProxy*)page), p => p.detach(),
            p => p.OnEditQueryPrompts(page, new QueryPromptEventArgs()), p => p.OnListSegmentDescriptions(sender, new SAPIDocSegmentDescriptionEventArgs()),
            p => p.OnPromptQueryPrompts(page, ref prompts));
    }

    /// <summary>
    /// Marshal.AllocHGlobal returns uninitialized memory sized by Marshal.SizeOf&lt;T&gt;, for
    /// example 8 bytes for a struct holding one long. It must be released with FreeHGlobal, which
    /// Page does.
    /// </summary>
    static IntPtr NewPage<T>() where T : struct => Marshal.AllocHGlobal(Marshal.SizeOf<T>());

    /// <summary>
    /// Every event action runs both before and after detach, so each must be raisable twice. name
    /// is used only for output.
    /// </summary>
    static void Page<TProxy>(string name, IntPtr page, TProxy proxy, Action<TProxy> detach, params Action<TProxy>[] events)
    {
        foreach (Action<TProxy> raise in events)
        {
            raise(proxy);
            // The page is checked by address: a mismatch prints "(not this page)" rather than
            // failing.
            Console.WriteLine($"{name}: event {Module1.LastPageEvent.Args.GetType().Name} from {Module1.LastPageEvent.Sender} reached page 0x{Module1.LastPageEvent.Page.ToInt64():x}{(Module1.LastPageEvent.Page == page ? "" : " (not this page)")}");
        }
        // For the DataValuesPage proxy shown, detach sets the native target to null.
        detach(proxy);
        foreach (Action<TProxy> raise in events)
        {
            // A late event either prints as reaching the page or throws ArgumentNullException. Any
            // other exception propagates and ends the job before the page is freed.
            try
            {
                raise(proxy);
                Console.WriteLine($"{name}: late event reached page after detach");
            }
            catch (ArgumentNullException)
            {
                Console.WriteLine($"{name}: late event after detach throws ArgumentNullException");
            }
        }
        Console.WriteLine($"{name}: detached, {events.Length} event(s)");
        // Freed last, after every use of page and proxy in this method.
        Marshal.FreeHGlobal(page);
    }
}
