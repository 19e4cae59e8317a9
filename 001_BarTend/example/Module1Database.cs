/*
 * Reads a setup XML file and a record set name into native strings and prints the configuration
 * the XML yields. It then loads the setup into a blank document and walks it: the text-file
 * properties, the named record set and its connection after the column and placeholder rewrites,
 * quote normalization, and the setup read back after the connections are refreshed. Both native
 * strings are freed on either exit path.
 */
using System;
using System.IO;
using System.Linq;
using Seagull.Data;
using Seagull.Data.Configuration.Model.Transformers;
using Seagull.Data.XmlSerialization;

static partial class Program
{
    // Module1: a document's database setup. database <setup XML file> <record set name>
    static unsafe void Database(string[] args)
    {
        NativeStringRef xml = NativeText.From(File.ReadAllText(args[0])), name = NativeText.From(args[1]);
        // The same native name goes through this ATL-typed pointer to the text-file queries, and
        // through &name to TryGetRecordSetConnection.
        ATL.NativeStringRef* recordSetName = (ATL.NativeStringRef*)&name;
        DbConfigurationInfo info = default;
        // info starts zeroed, so any flag the call leaves unset prints as false or 0.
        Module1.ConfigureFromXmlSetup((ATL.NativeStringRef*)&xml, &info);
        Console.WriteLine($"configuration: static {info.IsStatic}, multiple record sets {info.IsMultiRecordSet}, localizable field names {info.FieldNamesLocalizable}, custom command {info.HasCustomCommand}, multiple tables {info.HasMultipleTableMap}, records per label {info.RecordsPerLabelMin}");

        FormatDoc document = default;
        DatabaseSetupData setup = Module1.LoadDatabaseSetupFromXml(&xml);
        if (setup == null)
        {
            // Unreadable setup XML gives no setup; a host stops here.
            Console.WriteLine("the document has no database setup");
            NativeText.Free(ref xml);
            NativeText.Free(ref name);
            return;
        }
        // The setup is saved into the zeroed document first, and every later document query reads
        // from it.
        Module1.DatabaseSetupData_Save(&document, setup, null);
        Console.WriteLine($"text file: separation {Module1.GetTextFieldSeparation(&document, recordSetName)}, fields {Module1.GetTextFieldCount(&document, recordSetName)}, header {Module1.HasTextHeaderRecord(&document, recordSetName)}, localizable names {Module1.UsesLocalizableFieldNames(recordSetName, setup)}");
        RecordSetData recordSet = null;
        DatabaseConnectionData connection = null;
        // recordSet and connection are used only when the call returns true. Otherwise they may
        // still be null.
        if (Module1.TryGetRecordSetConnection(setup, &name, default, ref recordSet, ref connection, true))
        {
            Module1.RenameNumberedLocalizedColumns(recordSet, connection);
            Module1.ReplaceFieldNamePlaceholders(setup, recordSet);
            Console.WriteLine($"record set {args[1]} on {connection.Name}: schema {string.Join(" ", recordSet.LastKnownSchemaFieldList?.Select(field => field.Name) ?? new string[0])}; aliases {string.Join(" ", recordSet.AliasList?.Select(alias => alias.Name + "=" + alias.Target) ?? new string[0])}; command {recordSet.SelectCommand?.Command}");
        }
        Module1.NormalizeQuotesInRecordSets(setup.DatabaseConnections, setup.RecordSets, ClrDatabaseConversionSupport.LastKnownSchemaQuoteType.Brackets);
        Console.WriteLine("after normalizing quotes: " + string.Join(", ", Module1.GetAllRecordSets(setup).Select(set => $"{set.Name} schema {(set.LastKnownSchemaFieldList == null ? "dropped" : "kept")}")));
        Module1.RefreshDatabaseConnections(&document);
        // setup is replaced by the one read back from the document, so the print shows the
        // refreshed state rather than the object normalized above.
        setup = Module1.DatabaseSetupData_GetFromFormat(&document);
        Console.WriteLine($"after refreshing connections: connections [{string.Join(" ", setup.DatabaseConnections.Select(c => c.Name))}], record sets [{string.Join(" ", setup.RecordSets.Select(set => set.Name))}]");
        NativeText.Free(ref xml);
        NativeText.Free(ref name);
    }
}
