/*
 * Exercises Module1's database-setup routines on in-memory record sets and connections: renaming
 * numbered text-file columns, rewriting generic field names in commands, resolving aliases,
 * deriving document flags from an XML setup, and finding, cloning and removing record sets by
 * connection. Record sets built by the helpers below name either the headerless "Labels" text
 * connection or the "Stock" Access connection. Native strings are created and freed around each
 * pointer call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using BarTender.Managed.ConditionalPrinting;
using Seagull.Data;
using Seagull.Data.Core;
using Seagull.Data.XmlSerialization;
using Xunit;

// Module1: the database setup of a label document (record sets, their connections, aliases and schema).
public unsafe class Module1DatabaseTests
{
    /// <summary>
    /// Headerless text connection; the query tests read back separation 2, field count 3, no header
    /// record and localizable field names from it.
    /// </summary>
    const string TextFile = "FirstRecordIsHeader=false;FieldSeparation=2;FieldCount=3;UsingLocalizableFieldNames=true";

    /// <summary>
    /// An empty schema argument yields a null field list rather than an empty one, which the flag
    /// tests treat as no known schema.
    /// </summary>
    static RecordSetData RecordSet(string name, string connection, params string[] schema) => new RecordSetData
    {
        Name = name,
        Connection = connection,
        SelectCommand = new SelectCommand(),
        LastKnownSchemaFieldList = schema.Length == 0 ? null : schema.Select(field => new FieldData { Name = field }).ToList()
    };

    /// <summary>
    /// Connection 0 is the headerless text file "Labels" and connection 1 is the Access database
    /// "Stock"; a record set naming any other connection, such as "Missing", has none.
    /// </summary>
    static DatabaseSetupData Setup(params RecordSetData[] recordSets) => new DatabaseSetupData
    {
        DatabaseConnections = new List<DatabaseConnectionData>
        {
            new DatabaseConnectionData { Name = "Labels", Type = ConnectionType.Text, ConnectionString = TextFile },
            new DatabaseConnectionData { Name = "Stock", Type = ConnectionType.Access, ConnectionString = "Data Source=stock.mdb" }
        },
        RecordSets = recordSets.ToList()
    };

    /// <summary>
    /// Needs a non-null field list, since LINQ's Select throws on null, so it is only used on
    /// record sets built with a schema.
    /// </summary>
    static string[] Schema(RecordSetData recordSet) => recordSet.LastKnownSchemaFieldList.Select(field => field.Name).ToArray();

    [Fact]
    public void TextFileColumnsWithoutAHeaderGetNumberedNamesAndAliasesForTheOldOnes()
    {
        DatabaseSetupData setup = Setup(RecordSet("Labels", "Labels", "[Items].[Code]", "[Items].[Qty]"));
        RecordSetData recordSet = setup.RecordSets[0];
        // Connection 0 has no header record, so positional names replace the column names while
        // the table prefix is kept.
        Module1.RenameNumberedLocalizedColumns(recordSet, setup.DatabaseConnections[0]);
        Assert.Equal(new[] { "[Items].[Field 1]", "[Items].[Field 2]" }, Schema(recordSet));
        // Each old column name becomes an alias targeting the __field__ placeholder for its
        // position: Code is first, so it targets [Items].[__field__1].
        Assert.Equal(new[] { "Code=[Items].[__field__1]", "Qty=[Items].[__field__2]" }, recordSet.AliasList.Select(alias => alias.Name + "=" + alias.Target));

        // Numbered in order under one prefix: nothing more to rename.
        Module1.RenameNumberedLocalizedColumns(recordSet, setup.DatabaseConnections[0]);
        Assert.Equal(2, recordSet.AliasList.Count);

        var withHeader = new DatabaseConnectionData { Name = "Labels", Type = ConnectionType.Text, ConnectionString = "FirstRecordIsHeader=true" };
        RecordSetData named = RecordSet("Labels", "Labels", "[Code]");
        // With FirstRecordIsHeader=true the names come from the file, so the schema is left as it
        // was.
        Module1.RenameNumberedLocalizedColumns(named, withHeader);
        Assert.Equal(new[] { "[Code]" }, Schema(named));
    }

    [Fact]
    public void AnExistingFieldAliasIsRetargetedAndAGapInTheNumbersRenamesAll()
    {
        RecordSetData recordSet = RecordSet("Labels", "Labels", "[Field 1]", "[Field 3]");
        recordSet.AliasList = new List<AliasData> { new AliasData { Name = "Serial", Type = AliasType.Field, Target = "[Field 3]" } };
        Module1.RenameNumberedLocalizedColumns(recordSet, Setup().DatabaseConnections[0]);
        Assert.Equal(new[] { "[Field 1]", "[Field 2]" }, Schema(recordSet));
        // [Field 3] sits at position 2, so the gap is closed: the existing alias Serial is
        // retargeted to [__field__2] and kept first, and a new alias is appended for [Field 1]
        // only.
        Assert.Equal(new[] { "Serial=[__field__2]", "Field 1=[__field__1]" }, recordSet.AliasList.Select(alias => alias.Name + "=" + alias.Target));
    }

    [Fact]
    public void GenericFieldNamesInTheCommandBecomePlaceholders()
    {
        DatabaseSetupData setup = Setup(RecordSet("Labels", "Labels", "[Field 1]", "[Field 2]"));
        RecordSetData recordSet = setup.RecordSets[0];
        recordSet.SelectCommand.Command = "SELECT [Field 1], [Field 12] FROM [labels.csv]";
        Module1.ReplaceFieldNamePlaceholders(setup, recordSet);
        // Every [Field N] in the command is rewritten, [Field 12] too, although the schema has
        // only two fields.
        Assert.Equal("SELECT [__field__1], [__field__12] FROM [labels.csv]", recordSet.SelectCommand.Command);

        // A schema already in placeholders leaves the command alone, and so does a record set with no connection.
        RecordSetData converted = RecordSet("Labels", "Labels", "[__field__1]");
        converted.SelectCommand.Command = "SELECT [Field 1] ,x";
        Module1.ReplaceFieldNamePlaceholders(setup, converted);
        RecordSetData unconnected = RecordSet("Other", "Missing");
        unconnected.SelectCommand.Command = "SELECT [Field 1] ,x";
        Module1.ReplaceFieldNamePlaceholders(setup, unconnected);
        Assert.Equal("SELECT [Field 1] ,x", converted.SelectCommand.Command);
        Assert.Equal("SELECT [Field 1] ,x", unconnected.SelectCommand.Command);
    }

    [Fact]
    public void QuoteNormalizingSkipsARecordSetWithoutConnectionAndDropsASchemaTheEngineCannotConfirm()
    {
        RecordSetData unconnected = RecordSet("Old", "Missing", "[A]");
        RecordSetData nested = RecordSet("Labels", "Labels", "[B]");
        var multi = new MultiRecordSetData { Name = "All", RecordSets = { nested } };
        DatabaseSetupData setup = Setup(unconnected, RecordSet("Stock", "Stock", "[C]"), multi);
        // Multi record sets are descended into, so the nested Labels record set is checked as well
        // as the top-level ones.
        Module1.NormalizeQuotesInRecordSets(setup.DatabaseConnections, setup.RecordSets, ClrDatabaseConversionSupport.LastKnownSchemaQuoteType.Brackets);
        // Its connection "Missing" does not exist, so the record set is skipped and keeps its
        // schema.
        Assert.Equal(new[] { "[A]" }, Schema(unconnected));
        // The Stock record set on the Access connection loses its schema, which becomes null
        // rather than empty.
        Assert.Null(setup.RecordSets[1].LastKnownSchemaFieldList);
        Assert.Null(nested.LastKnownSchemaFieldList);
    }

    [Fact]
    public void AliasesResolveToTheRealTableAndColumnAndBack()
    {
        var aliases = new List<AliasData>
        {
            new AliasData { Name = "Parts", Type = AliasType.Table, Target = "tblParts" },
            new AliasData { Name = "Part", Type = AliasType.Column, Target = "[tblParts].[PartNo]" }
        };
        // The quote strings are passed by ref to every call below and start as brackets.
        string start = "[", end = "]";
        FieldName field = DatabaseParser.ParseBracketedFieldName("[Parts].[Part]");
        // Part is a column alias whose target is fully qualified, so the whole name becomes
        // [tblParts].[PartNo] and true is returned.
        Assert.True(Module1.ResolveFieldNameAlias(aliases, field, ref start, ref end));
        Assert.Equal("[tblParts].[PartNo]", field.FullyQualifiedWithQuotesEscaped);
        // Applying the aliases reverses the resolution, giving back the alias names.
        Module1.ApplyAliasesToFieldName(aliases, field, ref start, ref end);
        Assert.Equal("[Parts].[Part]", field.FullyQualifiedWithQuotesEscaped);

        // Only the table aliased: the column passes through. Nothing aliased: no change.
        FieldName tableOnly = DatabaseParser.ParseBracketedFieldName("[Parts].[Price]");
        Assert.True(Module1.ResolveFieldNameAlias(aliases, tableOnly, ref start, ref end));
        Assert.Equal("[tblParts].[Price]", tableOnly.FullyQualifiedWithQuotesEscaped);
        FieldName plain = DatabaseParser.ParseBracketedFieldName("[Orders].[Id]");
        Assert.False(Module1.ResolveFieldNameAlias(aliases, plain, ref start, ref end));
        Assert.Equal("[Orders].[Id]", plain.FullyQualifiedWithQuotesEscaped);
    }

    static ATL.NativeStringRef* AsAtl(NativeStringRef* text) => (ATL.NativeStringRef*)text;

    static string Xml(DatabaseSetupData setup)
    {
        var writer = new StringWriter();
        // The setup is serialized with XmlSerializer into the text that ConfigureFromXmlSetup
        // reads.
        new XmlSerializer(typeof(DatabaseSetupData)).Serialize(writer, setup);
        return writer.ToString();
    }

    static DbConfigurationInfo Configure(string xml)
    {
        NativeStringRef text = NativeText.From(xml);
        // Two flags start set so that a failed parse can be seen to clear them.
        var info = new DbConfigurationInfo { IsStatic = true, HasCustomCommand = true };
        Module1.ConfigureFromXmlSetup(AsAtl(&text), &info);
        NativeText.Free(ref text);
        return info;
    }

    [Fact]
    public void TheXmlSetupConfiguresTheDocumentsDatabaseFlags()
    {
        RecordSetData labels = RecordSet("Labels", "Labels", "[Items].[Code]", "[Lots].[Code]");
        labels.SelectCommand.Custom = true;
        labels.RecordsPerItemData = new RecordsPerItemData { Max = 4 };
        DbConfigurationInfo info = Configure(Xml(Setup(labels)));
        // Two tables in the schema give HasMultipleTableMap, the custom select gives
        // HasCustomCommand, and the text connection gives FieldNamesLocalizable.
        Assert.True(info.IsStatic && info.FieldNamesLocalizable && info.HasCustomCommand && info.HasMultipleTableMap);
        Assert.False(info.IsMultiRecordSet || info.ReliesOnDatabaseCredentials || info.DynamicFieldGeneration);
        // RecordsPerItemData.Max of 4 becomes the minimum records per label.
        Assert.Equal(4, info.RecordsPerLabelMin);

        var multi = new MultiRecordSetData { Name = "All", RecordsPerItemData = new RecordsPerItemData { Max = 2 }, RecordSets = { RecordSet("Stock", "Stock", "[Parts].[Id]"), labels } };
        info = Configure(Xml(Setup(multi)));
        // With the nested Stock record set on the Access connection, ReliesOnDatabaseCredentials
        // is set; the minimum now comes from the multi record set's Max of 2.
        Assert.True(info.IsMultiRecordSet && info.ReliesOnDatabaseCredentials && info.FieldNamesLocalizable);
        Assert.Equal(2, info.RecordsPerLabelMin);

        // An empty or unreadable setup leaves every flag cleared.
        foreach (string xml in new[] { "", "<not a setup" })
        {
            info = Configure(xml);
            Assert.False(info.IsStatic || info.HasCustomCommand);
            // On failure the minimum records per label is 1, not 0.
            Assert.Equal(1, info.RecordsPerLabelMin);
        }
    }

    [Fact]
    public void RecordSetFlagsTakeTheConnectionTypeAndAssumeManyTablesWithoutSchema()
    {
        var info = new DbConfigurationInfo();
        var connections = new List<DatabaseConnectionData> { new DatabaseConnectionData { Name = "Feed", Type = ConnectionType.XML } };
        Module1.ConfigureRecordSetFlags(RecordSet("Feed", "Feed"), connections, &info);
        // An XML connection sets AllowSimplifiedXPath, and with no schema many tables are assumed.
        Assert.True(info.IsStatic && info.AllowSimplifiedXPath && info.HasMultipleTableMap);
        var untouched = new DbConfigurationInfo();
        // The record set names a connection that is absent, so the info is not modified.
        Module1.ConfigureRecordSetFlags(RecordSet("Feed", "Missing"), connections, &untouched);
        Assert.False(untouched.IsStatic);
    }

    [Fact]
    public void TextFileQueriesReadTheDocumentsConnectionString()
    {
        FormatDoc doc = default;
        DatabaseSetupData setup = Setup(RecordSet("Labels", "Labels"), RecordSet("Stock", "Stock"));
        // Storing the setup in the document lets the queries below find record sets by name
        // through the document.
        Module1.DatabaseSetupData_Save(&doc, setup, null);
        NativeStringRef labels = NativeText.From("Labels"), stock = NativeText.From("Stock"), missing = NativeText.From("Missing");
        Assert.Equal(2, Module1.GetTextFieldSeparation(&doc, AsAtl(&labels)));
        Assert.Equal(3, Module1.GetTextFieldCount(&doc, AsAtl(&labels)));
        Assert.False(Module1.HasTextHeaderRecord(&doc, AsAtl(&labels)));
        Assert.True(Module1.UsesLocalizableFieldNames(AsAtl(&labels), setup));
        Assert.True(Module1.HasPlainConnectionName(&doc, AsAtl(&labels)));
        // Not a text file, or no such record set.
        Assert.Equal(0, Module1.GetTextFieldCount(&doc, AsAtl(&stock)));
        Assert.False(Module1.UsesLocalizableFieldNames(AsAtl(&stock), setup));
        Assert.Equal(0, Module1.GetTextFieldSeparation(&doc, AsAtl(&missing)));
        Assert.False(Module1.HasPlainConnectionName(&doc, AsAtl(&missing)));

        RecordSetData recordSet = null;
        DatabaseConnectionData connection = null;
        Assert.True(Module1.TryGetRecordSetConnection(setup, &stock, ConnectionType.Any, ref recordSet, ref connection, false));
        Assert.Equal("Stock", connection.Name);
        // Stock's connection is not of the Text type, so false is returned and the connection is
        // cleared, yet the record set found by name is still handed back.
        Assert.False(Module1.TryGetRecordSetConnection(setup, &stock, ConnectionType.Text, ref recordSet, ref connection, true));
        Assert.Null(connection);
        Assert.Same(setup.RecordSets[1], recordSet);
        foreach (NativeStringRef name in new[] { labels, stock, missing })
        {
            // A foreach variable cannot be passed by ref, so each struct is copied into a local
            // before it is freed.
            NativeStringRef text = name;
            NativeText.Free(ref text);
        }
    }

    [Fact]
    public void RecordSetsAreClonedFoundAndRemovedByConnection()
    {
        RecordSetData labels = RecordSet("Labels", "Labels", "[Code]");
        labels.LastKnownSchemaFieldList[0].Type = 7;
        // The clone is deep: renaming its field leaves the original alone, while the Type value is
        // copied across.
        List<FieldData> clone = Module1.CloneFieldDataList(labels.LastKnownSchemaFieldList);
        clone[0].Name = "[Changed]";
        Assert.Equal("[Code]", labels.LastKnownSchemaFieldList[0].Name);
        Assert.Equal(7, clone[0].Type);
        Assert.Null(Module1.CloneFieldDataList(null));

        var multi = new MultiRecordSetData { Name = "All", RecordSets = { RecordSet("Stock", "Stock"), RecordSet("More", "Labels") } };
        DatabaseSetupData setup = Setup(multi, labels);
        // The multi record set is expanded into its nested record sets, in their order.
        Assert.Equal(new[] { "Stock", "More" }, Module1.GetAllRecordSets(setup).Select(recordSet => recordSet.Name));
        Assert.Equal("Stock", Module1.FindMatchingConnection(setup, multi.RecordSets[0], ConnectionType.Any).Name);
        Assert.Null(Module1.FindMatchingConnection(setup, multi.RecordSets[0], ConnectionType.Text));

        RecordSetData found = null;
        DatabaseConnectionData connection = null;
        Assert.True(Module1.TryFindDesiredConnection(setup, ConnectionType.Text, ref found, ref connection));
        // The nested More record set on the Labels text connection is found ahead of the top-level
        // Labels record set.
        Assert.Equal("More", found.Name);

        // Record sets on the connection are removed at the top level and inside multi record sets;
        // the multi record set itself stays.
        Module1.RemoveRecordSetsByConnection(setup.RecordSets, "Labels");
        Assert.Equal(new[] { "All" }, setup.RecordSets.Select(recordSet => recordSet.Name));
        Assert.Equal(new[] { "Stock" }, multi.RecordSets.Select(recordSet => recordSet.Name));
    }

    [Fact]
    public void RefreshingConnectionsWithoutTheTrialFeatureDropsTheEmbeddedConnectionsButNoRecordSet()
    {
        FormatDoc doc = default;
        DatabaseSetupData setup = Setup(RecordSet("Labels", "Labels"), RecordSet("Stock", "Stock"));
        Module1.DatabaseSetupData_Save(&doc, setup, null);
        Module1.RefreshDatabaseConnections(&doc);
        DatabaseSetupData saved = Module1.DatabaseSetupData_GetFromFormat(&doc);
        // After the round trip through the document the connections list is empty, while both
        // record sets remain in their order.
        Assert.Empty(saved.DatabaseConnections);
        Assert.Equal(new[] { "Labels", "Stock" }, saved.RecordSets.Select(recordSet => recordSet.Name));
    }

    [Fact]
    public void ConnectionStringKeysAndDatabaseTypes()
    {
        var builder = new DbConnectionStringBuilder { ConnectionString = "Data Source=a.csv;Password=x" };
        // Key lookup ignores case, so "password" removes the Password entry; the second call
        // returns false because it is gone.
        Assert.True(Module1.RemoveConnectionStringKey(builder, "password"));
        Assert.False(Module1.RemoveConnectionStringKey(builder, "Password"));
        Assert.Equal("data source=a.csv", builder.ConnectionString);

        // Currency maps to double, DateTimeOffset to DateTime and Guid to string.
        Assert.Equal(typeof(double), Module1.MapDbTypeToClrType(DbType.Currency));
        Assert.Equal(typeof(DateTime), Module1.MapDbTypeToClrType(DbType.DateTimeOffset));
        Assert.Equal(typeof(TimeSpan), Module1.MapDbTypeToClrType(DbType.Time));
        Assert.Equal(typeof(ulong), Module1.MapDbTypeToClrType(DbType.UInt64));
        Assert.Equal(typeof(string), Module1.MapDbTypeToClrType(DbType.Guid));
    }

    [Fact]
    public void QueriesOpenWithParenthesisOnlyWhenEveryOpenBraceIsMadeOfThem()
    {
        SqlParserComponents Queries(params string[] openBraces) => new SqlParserComponents { Queries = openBraces.Select(brace => new QueryDataInfo { OpenBrace = brace }).ToList() };
        // An empty open brace counts as made of parentheses; any other character, here a space and
        // a bracket, makes the result false.
        Assert.True(Module1.AllQueriesOpenWithParenthesis(Queries("((", "(", "")));
        Assert.False(Module1.AllQueriesOpenWithParenthesis(Queries("(", "( [")));
    }
}
