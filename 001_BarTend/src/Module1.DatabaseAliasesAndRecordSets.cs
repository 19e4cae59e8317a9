/*
 * Helpers that connect native document pointers to the managed database setup model. They
 * translate field names between real names and aliases, and derive configuration flags from an XML
 * setup. They also rewrite generic field placeholders in select commands, prune record sets and
 * connections, and pass lifecycle calls to the shared database service. Most lookups follow one
 * path: read the document's DatabaseSetupData, find the record set by name, then find its
 * connection by type and, failing that, by name. From that connection they build a
 * DatabaseInterface or a text connection-string builder. Methods that change the setup finish by
 * saving it under the owner from the document's connection manager.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Seagull.Data;
using Seagull.Data.Configuration.ConnectionDialog.Utility;
using Seagull.Data.Configuration.Model.Transformers;
using Seagull.Data.Core;
using Seagull.Data.Databases;
using Seagull.Data.TextFileClient;
using Seagull.Data.XmlSerialization.XmlSerializationUtility;
using Seagull.BtSystem.Client;
using Seagull.Data.XmlSerialization;

internal partial class Module1
{
    /// <summary>
    /// Rewrites a field name from real names to alias names, so each match maps an alias Target to
    /// its Name. Nothing happens when aliases or fieldName is null. The quote characters are only
    /// read, to parse column alias targets. Example: a table alias with Name "Cust" and Target
    /// "Customers" turns Customers.Id into Cust.Id.
    /// </summary>
    internal static void ApplyAliasesToFieldName(List<Seagull.Data.XmlSerialization.AliasData> aliases, Seagull.Data.Core.FieldName fieldName, ref string fieldStartQuoteChar, ref string fieldEndQuoteChar) {
        Seagull.Data.Core.FieldName objFieldNameReal;
        if (aliases != null) {
            if (fieldName != null) {
                string strTableNameReal = null;
                string strColumnNameReal = null;

                foreach (Seagull.Data.XmlSerialization.AliasData aliasDataCur in aliases) {
                    // Only the first table alias whose target equals the field's table is used,
                    // because of the break.
                    if (aliasDataCur.Type == Seagull.Data.Core.AliasType.Table && aliasDataCur.Target == fieldName.TableName) {
                        strTableNameReal = aliasDataCur.Name;
                        break;
                    }
                }

                // Column aliases have no break, so the last matching alias wins. Matching compares
                // against the field's original table name, because the table rename is applied
                // only after both loops.
                foreach (Seagull.Data.XmlSerialization.AliasData aliasDataCur in aliases) {
                    // An alias whose target does not parse with the given quote characters is
                    // skipped by the short-circuit and never compared.
                    if (aliasDataCur.Type == Seagull.Data.Core.AliasType.Column && Seagull.Data.Core.DatabaseParser.ParseFieldName(aliasDataCur.Target, fieldStartQuoteChar, fieldEndQuoteChar, out objFieldNameReal) && fieldName.ColumnName == objFieldNameReal.ColumnName && fieldName.TableName == objFieldNameReal.TableName) {
                        strColumnNameReal = aliasDataCur.Name;
                    }
                }

                // Both renames are applied together at the end, so the column search above never
                // sees the aliased table name.
                if (strTableNameReal != null) {
                    fieldName.TableName = strTableNameReal;
                }
                if (strColumnNameReal != null) {
                    fieldName.ColumnName = strColumnNameReal;
                }
            }
        }
    }

    /// <summary>
    /// Sets a new server name on a record set's connection. When that changes the credential-free
    /// connection string, the stored string is replaced and the setup is saved. The method returns
    /// silently if the security check fails, the setup or record set is missing, or no connection
    /// matches either by type or by name.
    /// </summary>
    internal static unsafe void UpdateServerNameAndCredentials(FormatDoc* pFormatDoc, ATL.NativeStringRef* databaseName, ATL.NativeStringRef* server) { 
        if (!CheckSecurityCenterAccess(true, SSecurityCenterSupport.InteractiveType.ShowMessage, true))
        { return; }

        DatabaseSetupData databaseSetupData = DatabaseSetupData_GetFromFormat(pFormatDoc);

        if (databaseSetupData != null) {
            RecordSetData recordSetData = GetRecordSetDataFromRecordSetName(databaseSetupData.RecordSets, databaseName);

            if (recordSetData != null) {
                // Passing the default ConnectionType asks for a connection matched without a
                // specific type. The name-based lookup below is the fallback.
                DatabaseConnectionData databaseConnectionData = FindMatchingConnection(databaseSetupData, recordSetData, default(Seagull.Data.Core.ConnectionType));
                if (databaseConnectionData == null) {
                    databaseConnectionData = FindConnectionByName(recordSetData, databaseSetupData.DatabaseConnections);
                    if (databaseConnectionData == null) {	
                        return;
                    }
                }
                DatabaseInterface databaseInterface = DatabaseInterfaceFactory.CreateDatabaseInterface(databaseConnectionData, recordSetData);
                if (databaseInterface != null) {
                    // The server name is copied out of the native buffer into a managed string
                    // before it is assigned to the interface.
                    databaseInterface.ServerName = new string(GetNativeStringBuffer((ATL.NativeCharBuffer*)server));

                    // When the strings are equal, nothing is copied or saved, so the document
                    // stays untouched.
                    if (databaseConnectionData.ConnectionString != databaseInterface.ConnectionStringWithoutCredentials) {
                        // Cached credentials are copied before ConnectionString is overwritten,
                        // because the old string is the key they are copied from.
                        DatabaseCredentialCacheSingleton.Instance.CopyCredentials(databaseConnectionData.ConnectionString, databaseInterface.ConnectionStringWithoutCredentials); 	
                        databaseConnectionData.ConnectionString = databaseInterface.ConnectionStringWithoutCredentials;
                        DocumentDatabaseConnectionManager* pDocumentDatabaseConnectionManager = SDK_GetDocumentDatabaseConnectionMgr(pFormatDoc);
                        DatabaseSetupData_Save(pFormatDoc, databaseSetupData, GetDocumentOwner(pDocumentDatabaseConnectionManager));
                    }
                }
            }
        }
    }

    /// <summary>
    /// Reports the field quote characters used by the record set's connection. It returns false,
    /// leaving start and end unchanged, when the connection cannot be resolved, no interface is
    /// created, or the interface has an error. The error code and context from the lookup are not
    /// used.
    /// </summary>
    internal static bool GetFieldQuoteChars(RecordSetData recordSetData, List<DatabaseConnectionData> databaseConnections, ref string start, ref string end) {
        DatabaseErrorCode nOddErrorCode = new DatabaseErrorCode();
        string strErrorContext = "";

        DatabaseConnectionData objConnectionData = XmlSerializationUtility.GetDatabaseConnectionData(recordSetData.Connection, databaseConnections, out nOddErrorCode, out strErrorContext);
        if (objConnectionData == null) {
            return false;
        }

        DatabaseInterface objDatabaseInterface = DatabaseInterfaceFactory.CreateDatabaseInterface(objConnectionData, recordSetData);
        if (objDatabaseInterface == null) {
            return false;
        }
        else if (objDatabaseInterface.HasError) {	
            return false;
        }

        start = objDatabaseInterface.FieldStartQuoteChar;
        end = objDatabaseInterface.FieldEndQuoteChar;
        return true;
    }

    /// <summary>
    /// A name is plain when it does not start with '@'. A null name is not plain. The ref parameter
    /// is only read.
    /// </summary>
    internal static bool IsPlainName(ref string name) {
        if (name == null) {
            return false;
        }

        // Field name is known if the first letter is not an '@'
        return name[0] != '@';
    }

    /// <summary>
    /// Sets flags on the native configuration for one record set, but only when its connection
    /// resolves. The switch sets at most one type-specific flag and clears none. That lets flags
    /// from earlier record sets of a multi record set accumulate after ConfigureFromXmlSetup has
    /// reset them.
    /// </summary>
    internal static unsafe void ConfigureRecordSetFlags(RecordSetData recordSetData, List<DatabaseConnectionData> databaseConnections, DbConfigurationInfo* dbConfigurationInfo) {
        DatabaseErrorCode nOddErrorCode = new DatabaseErrorCode();
        string strErrorContext = "";
        DatabaseConnectionData objConnectionData = XmlSerializationUtility.GetDatabaseConnectionData(recordSetData.Connection, databaseConnections, out nOddErrorCode, out strErrorContext);
        if (objConnectionData != null) {
            DbConfigurationInfoEx_SetIsStatic(dbConfigurationInfo, true);
            // Types not listed below get dynamic field generation turned on by the default branch.
            // The two types grouped just before it turn it off explicitly.
            switch(objConnectionData.Type) {
                case Seagull.Data.Core.ConnectionType.Text:
                    DbConfigurationInfoEx_SetFieldNamesLocalizable(dbConfigurationInfo, true);
                    break;
                case Seagull.Data.Core.ConnectionType.XML:
                    DbConfigurationInfoEx_SetAllowSimplifiedXPath(dbConfigurationInfo, true);
                    break;
                case Seagull.Data.Core.ConnectionType.Excel:
                case Seagull.Data.Core.ConnectionType.Excel2007:
                    DbConfigurationInfoEx_SetAllowLiteralPages(dbConfigurationInfo, true);
                    break;
                case Seagull.Data.Core.ConnectionType.SAP:
                    DbConfigurationInfoEx_SetSupportSubItems(dbConfigurationInfo, true);
                    break;
                case Seagull.Data.Core.ConnectionType.Access:
                case Seagull.Data.Core.ConnectionType.Access2007:
                    DbConfigurationInfoEx_SetReliesOnDatabaseCredentials(dbConfigurationInfo, true);
                    break;
                case Seagull.Data.Core.ConnectionType.SAPIDoc:
                case Seagull.Data.Core.ConnectionType.Revit:
                    DbConfigurationInfoEx_SetDynamicFieldGeneration(dbConfigurationInfo, false);
                    break;
                default:
                    DbConfigurationInfoEx_SetDynamicFieldGeneration(dbConfigurationInfo, true);
                    break;
            }

            if (recordSetData.SelectCommand.Custom) {
                DbConfigurationInfoEx_SetHasCustomCommand(dbConfigurationInfo, true);
            }

            // A minimum records-per-label is written only when Max is above 1, so the reset value
            // of 1 is otherwise kept.
            if (recordSetData.RecordsPerItemData != null && recordSetData.RecordsPerItemData.Max > 1) {
                DbConfigurationInfoEx_SetRecordsPerLabelMin(dbConfigurationInfo, recordSetData.RecordsPerItemData.Max);
            }

            // This flag is cleared on every call. For a multi record set, only the last record set
            // configured decides its final value.
            DbConfigurationInfoEx_SetHasMultipleTableMap(dbConfigurationInfo, false);	

            // Schema field names are parsed with "[" and "]" quotes. As soon as two fields name
            // different tables, the flag is set. Example: [Orders].[Id] and [Orders].[Qty] leave
            // it false, while adding [Items].[Sku] sets it true.
            string tableName = null;
            if (recordSetData.LastKnownSchemaFieldList != null && recordSetData.LastKnownSchemaFieldList.Count > 0) {
                foreach (FieldData fieldData in recordSetData.LastKnownSchemaFieldList) {
                    FieldName fieldName = DatabaseParser.ParseFieldName(fieldData.Name, "[", "]");
                    if (tableName == null) {
                        tableName = fieldName.TableName;
                        continue;
                    }

                    if (tableName != fieldName.TableName) {
                        DbConfigurationInfoEx_SetHasMultipleTableMap(dbConfigurationInfo, true);
                        break;
                    }
                }
            }
            else 
            {
                // If the schema is unknown, assume multiple tables.
                DbConfigurationInfoEx_SetHasMultipleTableMap(dbConfigurationInfo, true);
            }

            CompleteConfigurationUpdate();
        }
    }

    /// <summary>
    /// Resets every configuration flag to a neutral value, then fills the flags in from the XML
    /// database setup. An empty string, unparsable XML, or a setup without a connection list leaves
    /// only the reset values. The records-per-label minimum starts at 1.
    /// </summary>
    internal static unsafe void ConfigureFromXmlSetup(ATL.NativeStringRef* databaseConfiguration, DbConfigurationInfo* dbConfigurationInfo) {
        DbConfigurationInfoEx_SetIsStatic(dbConfigurationInfo, false);
        DbConfigurationInfoEx_SetIsMultiRecordSet(dbConfigurationInfo, false);
        DbConfigurationInfoEx_SetReliesOnDatabaseCredentials(dbConfigurationInfo, false);
        DbConfigurationInfoEx_SetAllowLiteralPages(dbConfigurationInfo, false);
        DbConfigurationInfoEx_SetFieldNamesLocalizable(dbConfigurationInfo, false);
        DbConfigurationInfoEx_SetAllowSimplifiedXPath(dbConfigurationInfo, false);
        DbConfigurationInfoEx_SetSupportSubItems(dbConfigurationInfo, false);
        DbConfigurationInfoEx_SetHasCustomCommand(dbConfigurationInfo, false);
        DbConfigurationInfoEx_SetDynamicFieldGeneration(dbConfigurationInfo, false);
        DbConfigurationInfoEx_SetRecordsPerLabelMin(dbConfigurationInfo, 1);
		
        if (IsNativeStringEmpty((ATL.NativeCharBuffer*)databaseConfiguration)) {
            return;
        }

        DatabaseSetupData configuration = DbDataTransformer.XmlToDatabaseSetupData(new string(GetNativeStringBuffer((ATL.NativeCharBuffer*)databaseConfiguration)));
        if (configuration == null) {
            return;
        } else {
            List<Seagull.Data.XmlSerialization.DatabaseConnectionData> connections = configuration.DatabaseConnections;
            if (connections == null) {
                return;
            } else {
                // A primary record set that is not a multi record set is configured only when its
                // connection can be found by name.
                RecordSetData primaryRecordSetData = DatabaseSetupDataExtension.GetPrimaryRecordSetData(configuration);
                MultiRecordSetData multiRecordSetData = primaryRecordSetData as MultiRecordSetData;
                if (multiRecordSetData == null) {
                    if(primaryRecordSetData != null && FindConnectionByName(primaryRecordSetData, connections) != null) {
                        ConfigureRecordSetFlags(primaryRecordSetData, connections, dbConfigurationInfo);
                    }
                }
                else {
                    // For a multi record set, each inner record set whose connection resolves is
                    // configured in turn, so their flags combine.
                    DbConfigurationInfoEx_SetIsMultiRecordSet(dbConfigurationInfo, true);

                    if (multiRecordSetData.RecordSets != null) {
                        string strErrorContext = "";
                        DatabaseErrorCode nOddErrorCode = new DatabaseErrorCode();
                        foreach (RecordSetData recordSet in multiRecordSetData.RecordSets) {
                            strErrorContext = "";
                            if (XmlSerializationUtility.GetDatabaseConnectionData(recordSet.Connection, connections, out nOddErrorCode, out strErrorContext) != null) {
                                ConfigureRecordSetFlags(recordSet, connections, dbConfigurationInfo);
                            }
                        }

                        // The container's Max replaces whatever the inner record sets set, even
                        // when it is 1 or less. It is not applied when the inner list is null.
                        if (multiRecordSetData.RecordsPerItemData != null) {
                            DbConfigurationInfoEx_SetRecordsPerLabelMin(dbConfigurationInfo, multiRecordSetData.RecordsPerItemData.Max);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Reports true only for a Text connection whose connection string enables localizable field
    /// names. A null setup, an unknown record set, no matching connection, or any other connection
    /// type gives false.
    /// </summary>
    internal static unsafe bool UsesLocalizableFieldNames(ATL.NativeStringRef* recordSetName, Seagull.Data.XmlSerialization.DatabaseSetupData databaseSetupData) {
        DatabaseConnectionData databaseConnection = null;

        if (databaseSetupData == null) {
            return false;
        }

        if (databaseSetupData != null) {
            databaseConnection = null; 
            RecordSetData recordSet = GetRecordSetDataFromRecordSetName(databaseSetupData.RecordSets, recordSetName);

            if (recordSet != null) {
                databaseConnection = FindMatchingConnection(databaseSetupData, recordSet, default(Seagull.Data.Core.ConnectionType));
                if (databaseConnection == null) {
                    databaseConnection = FindConnectionByName(recordSet, databaseSetupData.DatabaseConnections);
                }
            }
        }

        if (databaseConnection == null) {	
            return false;
        }

        if (databaseConnection.Type != Seagull.Data.Core.ConnectionType.Text) {
            return false;
        }

        // The flag is read by parsing the stored connection string with the text-file connection
        // string builder.
        TextFileDbConnectionStringBuilder textFileDbConnectionStringBuilder = new TextFileDbConnectionStringBuilder(databaseConnection.ConnectionString);
        return textFileDbConnectionStringBuilder.UsingLocalizableFieldNames;
    }

    /// <summary>
    /// Rewrites generic numbered field references in the select command to the "__field__" prefix.
    /// It uses the connection's quote characters. Nothing is rewritten when the first schema field
    /// already uses that prefix, or when the command is null.
    /// </summary>
    internal static void ReplaceFieldNamePlaceholders(DatabaseSetupData databaseSetupData, RecordSetData recordSetData) {
        string fieldNameGenericDynamic = null;

        if (databaseSetupData != null) {
            if (recordSetData != null) {
                List<Seagull.Data.XmlSerialization.DatabaseConnectionData> databaseConnections = databaseSetupData.DatabaseConnections;
                string strErrorContext = "";
                DatabaseInterface databaseInterface = DatabaseInterfaceFactory.CreateDatabaseInterface(XmlSerializationUtility.GetDatabaseConnectionData(recordSetData.Connection, databaseConnections, out DatabaseErrorCode nOddErrorCode, out strErrorContext), recordSetData);
                if (databaseInterface != null) {
                    string fieldStartQuoteChar = databaseInterface.FieldStartQuoteChar;
                    string fieldEndQuoteChar = databaseInterface.FieldEndQuoteChar;
                    // "Field " is the default prefix. It stays in effect when the schema list is
                    // null or empty, because the condition short-circuits before calling the
                    // extractor.
                    fieldNameGenericDynamic = "Field ";
                    // Otherwise the prefix comes from the first schema field's column name.
                    // Excluding "__field__" keeps the loop below from endlessly replacing the
                    // prefix with itself.
                    if (recordSetData.LastKnownSchemaFieldList == null || recordSetData.LastKnownSchemaFieldList.Count == 0 || (fieldNameGenericDynamic = LocalizationUtility.ExtractLocalizedNamePrefix(DatabaseParser.ParseBracketedFieldName(recordSetData.LastKnownSchemaFieldList[0].Name).ColumnName)) != "__field__") {
                        if (recordSetData.SelectCommand.Command != null) {
                            // The pattern requires the start quote, the prefix, digits, the end
                            // quote, and then a space or comma. A reference at the very end of the
                            // command is therefore not matched. Only the quote characters are
                            // escaped.
                            string pattern = Regex.Escape(fieldStartQuoteChar) + fieldNameGenericDynamic + "[0-9]+" + Regex.Escape(fieldEndQuoteChar) + "[ ,]";
                            string text = recordSetData.SelectCommand.Command;
                            Match match = Regex.Match(text, pattern, RegexOptions.None);
                            if (match.Success) {
                                // Each pass replaces the prefix just after the matched start quote
                                // and searches again from the beginning. Example with "[" "]":
                                // "SELECT [Field 1], [Field 2] FROM t" becomes "SELECT
                                // [__field__1], [__field__2] FROM t".
                                do {
                                    text = text.Remove(match.Index + 1, fieldNameGenericDynamic.Length);
                                    text = text.Insert(match.Index + 1, "__field__");
                                    match = Regex.Match(text, pattern, RegexOptions.None);
                                }
                                while (match.Success);
                            }
                            // The command is written back even when no match changed it.
                            recordSetData.SelectCommand.Command = text;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Resolves an alias name into its real table and column, the reverse of
    /// ApplyAliasesToFieldName. It returns true when a table alias or a qualifying column alias
    /// matches. On false, realTableName and realFieldName are left unchanged.
    /// </summary>
    internal static bool ResolveAliasedField(List<AliasData> aliases, string tableName, string fieldName, ref string realTableName, ref string realFieldName, ref string fieldStartQuoteChar, ref string fieldEndQuoteChar) {
        bool madeContact = false;

        foreach (AliasData aliasData in aliases) {
            // The first table alias whose Name equals tableName supplies the real table.
            if (aliasData.Type == Seagull.Data.Core.AliasType.Table) {
                if (aliasData.Name == tableName) {
                    realTableName = aliasData.Target;
                    madeContact = true;
                    break;
                }
            }
        }

        // A column alias qualifies when its name matches and its target parses with the quote
        // characters. It resolves the first time the parsed table equals either the resolved real
        // table or the original table name.
        foreach (AliasData aliasData in aliases) {
            if (aliasData.Type == Seagull.Data.Core.AliasType.Column && fieldName == aliasData.Name && DatabaseParser.ParseFieldName(aliasData.Target, fieldStartQuoteChar, fieldEndQuoteChar, out FieldName fieldNameReal)) {
                // Example: table alias C targeting Customers, plus column alias ID whose target
                // parses as table Customers and column CustomerId. Then C.ID resolves to
                // Customers.CustomerId.
                if (madeContact && realTableName == fieldNameReal.TableName) {
                    realFieldName = fieldNameReal.ColumnName;
                    return true;
                }
                else if (tableName == fieldNameReal.TableName)
                {
                    realTableName = fieldNameReal.TableName;
                    realFieldName = fieldNameReal.ColumnName;
                    return true;
                }
            }
        }

        // With only a table match, the column name passes through unchanged.
        if (madeContact) {
            realFieldName = fieldName;
            return true;
        }
        else {
            return false;
        }
    }

    /// <summary>
    /// Applies ResolveAliasedField to a FieldName object in place. The object is modified only when
    /// resolution succeeds, and the result is returned.
    /// </summary>
    internal static bool ResolveFieldNameAlias(List<AliasData> aliases, Seagull.Data.Core.FieldName fieldName, ref string fieldStartQuoteChar, ref string fieldEndQuoteChar) {
        string realTableName = null;
        string realFieldName = null;

        // Hit test and real field name retriever.
        string tableName = fieldName.TableName;
        string columnName = fieldName.ColumnName;
        bool resolved = ResolveAliasedField(aliases, tableName, columnName, ref realTableName, ref realFieldName, ref fieldStartQuoteChar, ref fieldEndQuoteChar);

        if (resolved) {
            fieldName.TableName = realTableName;
            fieldName.ColumnName = realFieldName;
        }

        return resolved;
    }

    /// <summary>
    /// Returns the field separation setting of the record set's Text connection as an int. It
    /// returns 0 when the setup, the record set, or a Text-typed connection is missing.
    /// </summary>
    internal static unsafe int GetTextFieldSeparation(FormatDoc* pFormatDoc, ATL.NativeStringRef* recordSetName) {
        DatabaseSetupData databaseSetupData = DatabaseSetupData_GetFromFormat(pFormatDoc);
        if (databaseSetupData == null) { 			return 0;		 }

        if (databaseSetupData != null) {
            RecordSetData recordSetData = GetRecordSetDataFromRecordSetName(databaseSetupData.RecordSets, recordSetName);

            if (recordSetData != null) {
                DatabaseConnectionData databaseConnectionData = FindMatchingConnection(databaseSetupData, recordSetData, Seagull.Data.Core.ConnectionType.Text);
                if (databaseConnectionData != null) {
                    return (int)new TextFileDbConnectionStringBuilder(databaseConnectionData.ConnectionString).FieldSeparation;
                }
            }
        }

        return 0;
    }

    /// <summary>
    /// Reports whether the record set's Text connection treats its first record as a header. It
    /// returns false when any lookup fails or the connection is not matched as Text.
    /// </summary>
    internal static unsafe bool HasTextHeaderRecord(FormatDoc* pFormatDoc, ATL.NativeStringRef* recordSetName) {
        DatabaseSetupData databaseSetupData = DatabaseSetupData_GetFromFormat(pFormatDoc);
        if (databaseSetupData == null) {	 return false;		 }

        if (databaseSetupData != null) {
            RecordSetData recordSetData = GetRecordSetDataFromRecordSetName(databaseSetupData.RecordSets, recordSetName);

            if (recordSetData != null) {
                DatabaseConnectionData databaseConnectionData = FindMatchingConnection(databaseSetupData, recordSetData, Seagull.Data.Core.ConnectionType.Text);
                if (databaseConnectionData != null) {
                    return new TextFileDbConnectionStringBuilder(databaseConnectionData.ConnectionString).FirstRecordIsHeader;
                }
            }
        }

        return false;
    }


    /// <summary>
    /// Returns the field count configured on the record set's Text connection, or 0 when any lookup
    /// fails.
    /// </summary>
    internal static unsafe int GetTextFieldCount(FormatDoc* pFormatDoc, ATL.NativeStringRef* recordSetName) {
        DatabaseSetupData databaseSetupData = DatabaseSetupData_GetFromFormat(pFormatDoc);
        if (databaseSetupData == null) {	 return 0;		 }

        if (databaseSetupData != null) {
            RecordSetData recordSetData = GetRecordSetDataFromRecordSetName(databaseSetupData.RecordSets, recordSetName);
            if (recordSetData != null) {
                DatabaseConnectionData databaseConnectionData = FindMatchingConnection(databaseSetupData, recordSetData, Seagull.Data.Core.ConnectionType.Text);
                if (databaseConnectionData != null) {
                    return new TextFileDbConnectionStringBuilder(databaseConnectionData.ConnectionString).FieldCount;
                }
            }
        }

        return 0;
    }

    /// <summary>
    /// Flattens the primary record set into a list. A multi record set contributes its inner record
    /// sets one level deep, and a plain one contributes itself. A missing primary gives an empty
    /// list. A null setup, or a multi record set with a null inner list, gives null.
    /// </summary>
    internal static List<RecordSetData> GetAllRecordSets(DatabaseSetupData databaseSetupData) {
        if (databaseSetupData == null) {
            return null;
        }

        List<RecordSetData> recordSetData = new List<RecordSetData>();
        MultiRecordSetData multiRecordData = null; 

        RecordSetData primaryRecordSetData = DatabaseSetupDataExtension.GetPrimaryRecordSetData(databaseSetupData);
        multiRecordData = primaryRecordSetData as MultiRecordSetData;
        
        if (multiRecordData == null) {
            if (primaryRecordSetData != null) {
                recordSetData.Add(primaryRecordSetData);	
            }
        }
        else {
            if (multiRecordData.RecordSets == null) {
                return null;
            }
            foreach(RecordSetData innerRecordSetData in multiRecordData.RecordSets) {
                recordSetData.Add(innerRecordSetData);	
            }
        }

        return recordSetData;
    }

    /// <summary>
    /// Applies the same '@' rule as IsPlainName to the connection name of the record set found in
    /// the document. A missing record set or a null connection gives false.
    /// </summary>
    internal static unsafe bool HasPlainConnectionName(FormatDoc* pFormatDoc, ATL.NativeStringRef* recordSetName) {
        RecordSetData recordSetData = RecordSetDataFromFormat(pFormatDoc, recordSetName);
        if (recordSetData == null) {
            return false;
        }

        string connection = recordSetData.Connection;
        if (connection == null) {
            return false;
        }
        else {	
            return connection[0] != '@';
        }
    }

    /// <summary>
    /// Removes, in place, every non-multi record set whose connection name equals connectionName.
    /// It recurses into multi record sets but never removes the containers themselves, even when
    /// they are emptied.
    /// </summary>
    internal static void RemoveRecordSetsByConnection(List<RecordSetData> recordSets, string connectionName) {
        if (recordSets != null) {
            List<RecordSetData> removalRecordData = new List<RecordSetData>();
            foreach (RecordSetData currentRecordSetData in recordSets) {
                MultiRecordSetData currentMultiRecordSetData = currentRecordSetData as MultiRecordSetData;
                if (currentMultiRecordSetData != null) {
                    RemoveRecordSetsByConnection(currentMultiRecordSetData.RecordSets, connectionName);
                }
                else {
                    if (currentRecordSetData.Connection == connectionName) {
                        removalRecordData.Add(currentRecordSetData);
                    }
                }
            }

            // Removal happens after the loop, because changing a List while enumerating it with
            // foreach throws InvalidOperationException.
            foreach (RecordSetData recordSetDataCur in removalRecordData) {
                recordSets.Remove(recordSetDataCur);
            }
        }
    }

    /// <summary>
    /// Removes, recursively and in place, record sets with a plain (not '@') connection name that
    /// equals the name of a named connection. That named connection's type must be covered by the
    /// databaseFlags mask. Removals are deferred for the same enumeration reason as above.
    /// </summary>
    internal static void RemoveRecordSetsByConnectionType(List<RecordSetData> recordSets, List<DatabaseConnectionData> NamedConnections, Seagull.Data.Core.ConnectionType databaseFlags) {
        if (recordSets != null) {
            List<RecordSetData> removalRecordData = new List<RecordSetData>();
            foreach (RecordSetData currentRecordSetData in recordSets) {
                MultiRecordSetData currentMultiRecordSetData = currentRecordSetData as MultiRecordSetData;
                if (currentMultiRecordSetData != null) {
                    RemoveRecordSetsByConnectionType(currentMultiRecordSetData.RecordSets, NamedConnections, databaseFlags);
                }
                else if (currentRecordSetData.Connection != null && currentRecordSetData.Connection[0] != '@'){
                        foreach (DatabaseConnectionData connection in NamedConnections) {
                                // HasFlag is true when all bits of the connection's type are in
                                // the mask. With an empty mask, it is true only for a type whose
                                // value is zero.
                                if (databaseFlags.HasFlag(connection.Type)) {
                                    if (currentRecordSetData.Connection == connection.Name) {
                                        removalRecordData.Add(currentRecordSetData);	
                                    }
                                }
                        }
                }
            }

            foreach (RecordSetData rsd in removalRecordData) {
                recordSets.Remove(rsd);
            }
        } 
    }

    /// <summary>
    /// Drops connection data from the document and saves it. Record sets using document connections
    /// of masked types are removed. Every connection reached in the loop is then taken out of the
    /// document's list. Record sets pointing at named connections of masked types are removed as
    /// well.
    /// </summary>
    internal static unsafe void RefreshDatabaseConnections(FormatDoc* pFormatDoc) {
        DatabaseSetupData databaseSetupData = DatabaseSetupData_GetFromFormat(pFormatDoc);
        if (databaseSetupData == null) { 	return;		 }

        if (databaseSetupData != null) {
            Seagull.Data.Core.ConnectionType databaseFlags = default(Seagull.Data.Core.ConnectionType);
            // Without the trial feature, the mask stays at its default, so the type checks below
            // match only a zero-valued type.
            if (CanUseTrialFeature(TrialFeaturesManager.FeatureId.Connections_All, uint.MaxValue))
            {
                databaseFlags = Seagull.Data.Core.ConnectionType.Access | Seagull.Data.Core.ConnectionType.Excel | Seagull.Data.Core.ConnectionType.Text | Seagull.Data.Core.ConnectionType.XML | Seagull.Data.Core.ConnectionType.Excel2007 | Seagull.Data.Core.ConnectionType.Access2007;
            }

            List<DatabaseConnectionData> connections = databaseSetupData.DatabaseConnections;
            if (connections != null) {
                List<DatabaseConnectionData> appendConnections = new List<DatabaseConnectionData>();
                foreach (DatabaseConnectionData databaseConnection in connections) {
                    if (databaseFlags.HasFlag(databaseConnection.Type)) {
                        List<RecordSetData> RecordSets = databaseSetupData.RecordSets;
                        // When the setup has no record sets, continue also skips adding this
                        // connection to the removal list, so it stays in the document.
                        if (RecordSets == null) {
                            continue;
                        }
                        RemoveRecordSetsByConnection(RecordSets, databaseConnection.Name);
                    }

                    // Connections of any type reach this line, so each one that is not skipped
                    // above is removed from the list.
                    appendConnections.Add(databaseConnection);
                }

                // Connections are removed after enumeration, for the same foreach rule as in the
                // record set helpers.
                foreach (DatabaseConnectionData databaseConnection in appendConnections) {
                    connections.Remove(databaseConnection);
                }

                List<DatabaseConnectionData> NamedConnections = null;

                // NamedConnections starts as null and is filled through the ref parameter before
                // it is used for type-based pruning.
                NamedConnectionManager.ReadNamedConnections(ref NamedConnections);

                RemoveRecordSetsByConnectionType(databaseSetupData.RecordSets, NamedConnections, databaseFlags);
                DocumentDatabaseConnectionManager* pDocumentDatabaseConnectionManager = SDK_GetDocumentDatabaseConnectionMgr(pFormatDoc);
                DatabaseSetupData_Save(pFormatDoc, databaseSetupData, GetDocumentOwner(pDocumentDatabaseConnectionManager));
            }
        }
    }

    /// <summary>
    /// Asks a new stateless server connection whether a database upgrade is required, passing null
    /// as its argument.
    /// </summary>
    internal static bool CheckDbUpgradeRequired()
    {
        return new ServerStatelessConnection().IsDbUpgradeRequired(null);
    }

    /// <summary>
    /// Releases the database service's connections for one document. A null document pointer does
    /// nothing.
    /// </summary>
    internal static unsafe void ReleaseDocumentConnections(FormatDoc* pFormatDoc)
    {
        if (pFormatDoc != null)
        {
            // The document pointer value itself serves as the owner identifier.
            IntPtr ownerDocId = (IntPtr) pFormatDoc;

            // The owner id is set on the shared service instance before cleanup, because
            // CleanupDocumentConnections takes no document argument.
            DataBuilderDatabaseService.Instance.DocumentOwnerId = ownerDocId;

            DataBuilderDatabaseService.Instance.CleanupDocumentConnections(true);
        }
    }

    /// <summary>
    /// Passes a non-empty server name, copied from the native buffer, to the database service. For
    /// an empty name, nothing is passed.
    /// </summary>
    internal static unsafe void SetLocalDbServer(ATL.NativeStringRef* serverName)
    {
        if (!IsNativeStringEmpty((ATL.NativeCharBuffer*)serverName))
        {
            DataBuilderDatabaseService.Instance.SetLocalDBServerName(new string(GetNativeStringBuffer((ATL.NativeCharBuffer*)serverName)));
        }
    }

    /// <summary>
    /// Delegates exit-time cleanup to the shared database service instance.
    /// </summary>
    internal static void ShutdownDataBuilderConnections()
    {
        DataBuilderDatabaseService.Instance.CleanupOnExit();
    }
}
