/*
 * Bridges native callers into managed services. Static methods take raw char pointers or native
 * string references, turn them into managed strings, and pass them to the printing features
 * database, scale support, data services, the performance publisher and the WPF application
 * lifetime. The database helpers load setup XML into DatabaseSetupData, find record sets and their
 * connections, and rewrite last-known schema field names. That rewriting either swaps quote
 * characters or renames the columns of header-less text files to numbered names, adding aliases
 * that keep the old names reachable. Some helpers build on others: TryGetRecordSetConnection tries
 * FindMatchingConnection and then FindConnectionByName, and NormalizeQuotesInRecordSets recurses
 * into multi record sets.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Runtime.InteropServices;
using ATL;
using BarTender.Managed;
using BarTender.Managed.ConditionalPrinting;
using Seagull.Data;
using Seagull.Data.Configuration.Model.Transformers;
using Seagull.Data.Core;
using Seagull.Data.Databases;
using Seagull.Data.TextFileClient;
using Seagull.Data.XmlSerialization;
using Seagull.Data.XmlSerialization.XmlSerializationUtility;
using Seagull.Forms.Controls;
using Seagull.Framework.Utility;
using Seagull.PrinterSetup;
using PrinterSettingsConfiguration = Seagull.PrinterSetup.PrinterSettingsConfiguration;

internal partial class Module1
{
	/// <summary>
	/// Copies JobEventsMonitor.LastStatus and LastStatusDescription into the two native strings.
	/// Each managed string is placed in a temporary unmanaged UTF-16 buffer that exists only while
	/// AssignNativeString runs. The buffer is freed as soon as that call returns.
	/// </summary>
	internal unsafe static void CopyJobStatusToNative(NativeStringRef* sJobStatus, NativeStringRef* sJobDescription)
	{
		IntPtr statusPtr = Marshal.StringToHGlobalUni(JobEventsMonitor.LastStatus);
		char* statusChars = (char*)((void*)statusPtr);
		AssignNativeString(sJobStatus, statusChars);
		// StringToHGlobalUni returns IntPtr.Zero for a null managed string, so the free is skipped
		// in that case.
		if (statusPtr != IntPtr.Zero)
		{
			Marshal.FreeHGlobal(statusPtr);
		}
		IntPtr descriptionPtr = Marshal.StringToHGlobalUni(JobEventsMonitor.LastStatusDescription);
		char* descriptionChars = (char*)((void*)descriptionPtr);
		AssignNativeString(sJobDescription, descriptionChars);
		if (descriptionPtr != IntPtr.Zero)
		{
			Marshal.FreeHGlobal(descriptionPtr);
		}
	}

	[return : MarshalAs(UnmanagedType.U1)]
	internal static bool IsDataServicesEnabled()
	{
		return SMsgDataServices.IsEnabled();
	}

	/// <summary>
	/// Passes every native argument unchanged to SMsgDataServices; the two flags arrive as one-byte
	/// booleans.
	/// </summary>
	internal unsafe static void StartPrintJobMonitorNative(long originalPrintId, _GUID printJobGuid, char* printerName, char* realPrinterName, char* hostName, char* portName, char* modelName, char* printerComment, int spoolerId, _GUID formatGuid, char* formatPath, uint formatChecksum, char* dataServicesXml, [MarshalAs(UnmanagedType.U1)] bool bPrintToFile, char* printToFileFilename, [MarshalAs(UnmanagedType.U1)] bool bSendFormat)
	{
		SMsgDataServices.StartPrintJobMonitor(originalPrintId, printJobGuid, printerName, realPrinterName, hostName, portName, modelName, printerComment, spoolerId, formatGuid, formatPath, formatChecksum, dataServicesXml, bPrintToFile, printToFileFilename, bSendFormat);
	}

	/// <summary>
	/// This method and the two after it fetch the publisher again on every call. They do nothing
	/// when GetPerformancePublisher returns null, so callers need not check for a publisher first.
	/// </summary>
	internal unsafe static void FlushPerformanceData()
	{
		PerformancePublisher* pPublisher = GetPerformancePublisher();
		if (pPublisher != null)
		{
			PublisherFlush(pPublisher);
		}
	}

	internal unsafe static void ClosePerformancePublisher()
	{
		PerformancePublisher* pPublisher = GetPerformancePublisher();
		if (pPublisher != null)
		{
			PublisherClose(pPublisher);
		}
	}

	internal unsafe static void SetPerformanceBufferSize(int nSize)
	{
		PerformancePublisher* pPublisher = GetPerformancePublisher();
		if (pPublisher != null)
		{
			PublisherSetBufferSize(pPublisher, nSize);
		}
	}

	/// <summary>
	/// Both null-terminated UTF-16 paths are copied into managed strings before Initialize runs.
	/// Per C# string construction from a char pointer, a null pointer becomes an empty string
	/// rather than an exception.
	/// </summary>
	internal unsafe static void InitializeBartenderData(char* btwprnFileName, char* printerSettingsFileName)
	{
		BartenderData.Initialize(new string(btwprnFileName), new string(printerSettingsFileName));
	}

	/// <summary>
	/// This and the Check* wrappers below all query the single
	/// PrinterSettingsConfiguration.PrintingFeaturesDatabase instance. Each converts its
	/// null-terminated printer and model names to managed strings and returns the database's answer
	/// as a one-byte bool.
	/// </summary>
	[return : MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool CheckThermalPrinter(char* printerName, char* modelName)
	{
		return PrinterSettingsConfiguration.PrintingFeaturesDatabase.IsThermalPrinter(new string(printerName), new string(modelName));
	}

	[return : MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool CheckCdPrinter(char* printerName, char* modelName)
	{
		return PrinterSettingsConfiguration.PrintingFeaturesDatabase.IsCDPrinter(new string(printerName), new string(modelName));
	}

	[return : MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool CheckPagePrinter(char* printerName, char* modelName)
	{
		return PrinterSettingsConfiguration.PrintingFeaturesDatabase.IsPagePrinter(new string(printerName), new string(modelName));
	}

	[return : MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool CheckRollPrinter(char* printerName, char* modelName)
	{
		return PrinterSettingsConfiguration.PrintingFeaturesDatabase.IsRollPrinter(new string(printerName), new string(modelName));
	}

	[return : MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool CheckCardPrinter(char* printerName, char* modelName)
	{
		return PrinterSettingsConfiguration.PrintingFeaturesDatabase.IsCardPrinter(new string(printerName), new string(modelName));
	}

	[return : MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool CheckCopyIncapablePrinter(char* printerName, char* modelName)
	{
		return PrinterSettingsConfiguration.PrintingFeaturesDatabase.IsCopyIncapablePrinter(new string(printerName), new string(modelName));
	}

	/// <summary>
	/// Unlike the printer-kind checks above, this one is keyed on the model name alone.
	/// </summary>
	[return : MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool CheckEpdiPrinterModel(char* modelName)
	{
		return PrinterSettingsConfiguration.PrintingFeaturesDatabase.IsEPDIPrinterModel(new string(modelName));
	}

	[return : MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool CheckForceLeadTools(char* modelName)
	{
		return PrinterSettingsConfiguration.PrintingFeaturesDatabase.ForceUseLeadTools(new string(modelName));
	}

	[return : MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool CheckIgnoreReportedPageSizes(char* printerName, char* modelName)
	{
		return PrinterSettingsConfiguration.PrintingFeaturesDatabase.IgnoreReportedPageSizes(new string(printerName), new string(modelName));
	}

	[return : MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool CheckNewDeviceContextNeeded(char* printerName, char* modelName)
	{
		return PrinterSettingsConfiguration.PrintingFeaturesDatabase.NewDeviceContextNeeded(new string(printerName), new string(modelName));
	}

	[return : MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool CheckDotSizeNeedsResIndex(char* modelName)
	{
		return PrinterSettingsConfiguration.PrintingFeaturesDatabase.GetDotSizeNeedsResIndex(new string(modelName));
	}

	/// <summary>
	/// Returns the database's integer for the printer directly; no marshalling attribute is needed
	/// for an int.
	/// </summary>
	internal unsafe static int GetVerifierInstanceId(char* printerName)
	{
		return PrinterSettingsConfiguration.PrintingFeaturesDatabase.GetVerifierInstanceID(new string(printerName));
	}

	/// <summary>
	/// Reloads the same PrintingFeaturesDatabase instance that every Check* wrapper and
	/// IsPrinterPreventUsage query.
	/// </summary>
	internal static void ReloadPrintingFeatures()
	{
		PrinterSettingsConfiguration.PrintingFeaturesDatabase.Reload();
	}

	/// <summary>
	/// The scale configuration's help path is set from the framework help path on every call,
	/// before the dialog is shown.
	/// </summary>
	[return : MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool ShowScaleSetupDialogNative(HWND__* parent, NativeStringRef* selectedScaleName)
	{
		Seagull.Scales.Configuration.HelpUtility.InitializeHelpPath(Seagull.Framework.Utility.HelpUtility.HelpPath);
		return ScaleSupport.ShowScaleSetupDialog(parent, selectedScaleName);
	}

	/// <summary>
	/// This and the next three scale methods pass their native pointers to ScaleSupport without
	/// converting them.
	/// </summary>
	internal unsafe static void SetScalesDepotLocation(char* scalesDepotFileLocation)
	{
		ScaleSupport.SetScalesDepotFileLocation(scalesDepotFileLocation);
	}

	internal unsafe static void SetScaleModelsDepotLocation(char* scaleModelsDepotFileLocation)
	{
		ScaleSupport.SetScaleModelsDepotFileLocation(scaleModelsDepotFileLocation);
	}

	internal unsafe static void GetDefaultScaleControlXml(NativeStringRef* sXmlData)
	{
		ScaleSupport.GetDefaultControlXmlData(sXmlData);
	}

	[return : MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool AutoSelectScaleNative(NativeStringRef* sXmlData)
	{
		return ScaleSupport.AutoSelectScale(sXmlData);
	}

	/// <summary>
	/// Returns false for an empty native string or when Deserialize yields null. Otherwise it
	/// returns the EnableFaceDetection flag of the deserialized settings.
	/// </summary>
	[return : MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsFaceDetectionEnabled(NativeStringRef* sXmlData)
	{
		if (IsNativeStringEmpty((NativeCharBuffer*)sXmlData))
		{
			return false;
		}
		ImageCaptureSettings imageCaptureSettings = ImageCaptureSettings.Deserialize(new string(GetNativeStringBuffer((NativeCharBuffer*)sXmlData)));
		if (imageCaptureSettings == null)
		{
			return false;
		}
		return imageCaptureSettings.EnableFaceDetection;
	}

	/// <summary>
	/// The caller passes a GCHandle that has been turned into a pointer; FromIntPtr recovers it.
	/// The cast throws InvalidCastException if the target is not a List&lt;PrintConditionField&gt;.
	/// The handle is not freed here.
	/// </summary>
	internal unsafe static void ResetConditionalFieldsFromHandle(void* fields)
	{
		IntPtr handlePointer = new IntPtr(fields);
		GCHandle handle = GCHandle.FromIntPtr(handlePointer);
		ResetConditionalFields((List<PrintConditionField>)handle.Target, 0L);
	}

	/// <summary>
	/// Currency maps to double rather than decimal, and all four date kinds map to DateTime. Any
	/// DbType not listed falls through to string; for example DbType.Guid and DbType.Binary both
	/// return typeof(string).
	/// </summary>
	internal static Type MapDbTypeToClrType(DbType type)
	{
		switch (type)
		{
		case DbType.Byte:
			return typeof(byte);
		case DbType.Boolean:
			return typeof(bool);
		case DbType.Currency:
		case DbType.Double:
			return typeof(double);
		case DbType.Date:
		case DbType.DateTime:
		case DbType.DateTime2:
		case DbType.DateTimeOffset:
			return typeof(DateTime);
		case DbType.Decimal:
			return typeof(decimal);
		case DbType.Int16:
			return typeof(short);
		case DbType.Int32:
			return typeof(int);
		case DbType.Int64:
			return typeof(long);
		case DbType.SByte:
			return typeof(sbyte);
		case DbType.Single:
			return typeof(float);
		case DbType.Time:
			return typeof(TimeSpan);
		case DbType.UInt16:
			return typeof(ushort);
		case DbType.UInt32:
			return typeof(uint);
		case DbType.UInt64:
			return typeof(ulong);
		default:
			return typeof(string);
		}
	}

	/// <summary>
	/// Reads the native string's character buffer into a managed string before the lookup.
	/// </summary>
	[return : MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsPrinterPreventUsage(NativeStringRef* printerName)
	{
		return PrinterSettingsConfiguration.PrintingFeaturesDatabase.IsPrinterMarkedAsPreventUsage(new string(GetNativeStringBuffer((NativeCharBuffer*)printerName)));
	}

	[return : MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsPrinterFailoverNative(NativeStringRef* printerName)
	{
		// The second argument is passed as null.
		return PrinterRedirectionUtility.IsPrinterFailover(new string(GetNativeStringBuffer((NativeCharBuffer*)printerName)), null);
	}

	/// <summary>
	/// PrinterSettingsChangedCallback is a native function pointer wrapped as an Action delegate,
	/// which the registry watcher calls. StopWatchingPrinterSettings ends the watching.
	/// </summary>
	internal unsafe static void StartWatchingPrinterSettings()
	{
		IntPtr fnPtr = new IntPtr(PrinterSettingsChangedCallback);
		DefaultPrinterSetupUtility.StartWatchingPrinterSettingsRegistry(Marshal.GetDelegateForFunctionPointer<Action>(fnPtr));
	}

	internal static void StopWatchingPrinterSettings()
	{
		DefaultPrinterSetupUtility.StopWatchingPrinterSettingsRegistry();
	}

	/// <summary>
	/// Constructing the Application makes it Application.Current; WPF allows only one per
	/// AppDomain, so a second call throws. OnExplicitShutdown keeps the application alive until
	/// ShutdownWpfApplication calls Shutdown.
	/// </summary>
	internal static void SetWpfShutdownModeOnExit()
	{
		new System.Windows.Application
		{
			ShutdownMode = System.Windows.ShutdownMode.OnExplicitShutdown
		};
	}

	/// <summary>
	/// Does nothing when no WPF Application has been created.
	/// </summary>
	internal static void ShutdownWpfApplication()
	{
		if (System.Windows.Application.Current != null)
		{
			System.Windows.Application.Current.Shutdown();
		}
	}

	/// <summary>
	/// Treats the first eight bytes of the handle as a long and passes that value to
	/// FreeMarshalledHandle.
	/// </summary>
	internal unsafe static void ReleaseManagedStringHandle(msclr.interop.details.ManagedStringHandle* handle)
	{
		FreeMarshalledHandle(*(long*)handle);
	}

	/// <summary>
	/// The holder's first field is read as an SXmlString pointer. The string is destroyed and then
	/// deleted, and only when that pointer is non-null.
	/// </summary>
	internal unsafe static void DisposeStdStringHolder(std.StdStringHolder* holder)
	{
		SXmlString* xmlString = *(SXmlString**)holder;
		if (xmlString != null)
		{
			DestroyXmlString(xmlString);
			delete(xmlString);
		}
	}

	/// <summary>
	/// True exactly when CompareNativeString reports 0 for the native string and the character
	/// pointer.
	/// </summary>
	[return : MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool CompareNativeWithChars(NativeStringRef* str1, char* psz2)
	{
		return CompareNativeString(str1, psz2) == 0;
	}

	/// <summary>
	/// GetMapEntry supplies the map slot for key, and AssignNativeString writes newValue into it.
	/// </summary>
	internal unsafe static void SetMapValue(CMapStringToString* map, char* key, char* newValue)
	{
		AssignNativeString(GetMapEntry(map, key), newValue);
	}

	internal unsafe static void ReleaseBoolStruct(std._Bool_struct* value)
	{
	}

	/// <summary>
	/// Does nothing when the setup or its RecordSets list is null. Otherwise each top-level record
	/// set is handled together with the whole setup.
	/// </summary>
	internal static void ApplyColumnNameTypeToRecordSets(DatabaseSetupData databaseSetupData, ClrDatabaseConversionSupport.ColumnNameType type)
	{
		if (((databaseSetupData != null) ? databaseSetupData.RecordSets : null) != null)
		{
			foreach (RecordSetData recordSetData in databaseSetupData.RecordSets)
			{
				ApplyColumnNameTypeToRecordSet(databaseSetupData, recordSetData, type);
			}
		}
	}

	/// <summary>
	/// Builds new FieldData objects that copy only five properties; all other properties keep their
	/// defaults. A null list returns null, and an empty list returns a new empty list.
	/// </summary>
	internal static List<FieldData> CloneFieldDataList(List<FieldData> oldList)
	{
		if (oldList == null)
		{
			return null;
		}
		List<FieldData> list = new List<FieldData>();
		using (List<FieldData>.Enumerator enumerator = oldList.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				FieldData fieldData = enumerator.Current;
				FieldData item = new FieldData
				{
					Name = fieldData.Name,
					Type = fieldData.Type,
					XmlRepeatingRule = fieldData.XmlRepeatingRule,
					SAPIDocConcatenation = fieldData.SAPIDocConcatenation,
					SAPIDocSelectionRule = fieldData.SAPIDocSelectionRule
				};
				list.Add(item);
			}
		}
		return list;
	}

	/// <summary>
	/// Returns true when the components or their Queries list are null. For example, the braces
	/// "((" and "" give true, while "( " gives false because of the space.
	/// </summary>
	[return : MarshalAs(UnmanagedType.U1)]
	internal static bool AllQueriesOpenWithParenthesis(SqlParserComponents parserComponents)
	{
		if (((parserComponents != null) ? parserComponents.Queries : null) == null)
		{
			return true;
		}
		foreach (QueryDataInfo queryDataInfo in parserComponents.Queries)
		{
			string openBrace = queryDataInfo.OpenBrace;
			// Returns false as soon as any query's open brace holds a character other than '(';
			// true when every open brace is empty or all '('.
			for (int i = 0; i < openBrace.Length; i++)
			{
				if (openBrace[i] != '(')
				{
					return false;
				}
			}
		}
		return true;
	}

	/// <summary>
	/// Returns true if any query uses one of nine operators: In, NotIn, Contains, EndsWith,
	/// StartWith, NotContains, NotEqualTo, Between or NotBetween. Returns false for null input, a
	/// null Queries list, or when no query uses any of them.
	/// </summary>
	[return : MarshalAs(UnmanagedType.U1)]
	internal static bool HasStopOperator(SqlParserComponents parserComponents)
	{
		if (parserComponents == null)
		{
			return false;
		}
		if (parserComponents.Queries == null)
		{
			return false;
		}
		foreach (QueryDataInfo queryDataInfo in parserComponents.Queries)
		{
			if (queryDataInfo.Operator == DbOperator.In || queryDataInfo.Operator == DbOperator.NotIn || queryDataInfo.Operator == DbOperator.Contains || queryDataInfo.Operator == DbOperator.EndsWith || queryDataInfo.Operator == DbOperator.StartWith || queryDataInfo.Operator == DbOperator.NotContains || queryDataInfo.Operator == DbOperator.NotEqualTo || queryDataInfo.Operator == DbOperator.Between || queryDataInfo.Operator == DbOperator.NotBetween)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Acts only on text-file connections whose connection string says the first record is not a
	/// header, and only when the schema list is non-empty. If every column already has a common
	/// prefix and suffixes 1, 2, 3 in order, nothing changes. For example, Field1 and Field2 pass;
	/// Field1 and Field3 fail at the second field, because 3 is not 2, and every column is renamed.
	/// </summary>
	internal static void RenameNumberedLocalizedColumns(RecordSetData recordSetData, DatabaseConnectionData databaseConnectionData)
	{
		if (databaseConnectionData.Type == ConnectionType.TextFile && !new TextFileDbConnectionStringBuilder(databaseConnectionData.ConnectionString).FirstRecordIsHeader && recordSetData.LastKnownSchemaFieldList != null && recordSetData.LastKnownSchemaFieldList.Count != 0)
		{
			// expectedSuffix is compared and then incremented, so the nth field must carry suffix
			// n.
			int expectedSuffix = 1;
			string prefix = null;
			bool needsRename = false;
			foreach (FieldData fieldData in recordSetData.LastKnownSchemaFieldList)
			{
				// The stored schema names are in bracket-quoted form, so they are parsed with the
				// bracket parser.
				FieldName fieldName = DatabaseParser.ParseBracketedFieldName(fieldData.Name);
				string suffixText = LocalizationUtility.ExtractNumericSuffix(fieldName.ColumnName);
				if (string.IsNullOrWhiteSpace(suffixText))
				{
					needsRename = true;
					break;
				}
				int suffix;
				// A suffix that fails to parse leaves suffix at 0, which never equals expectedSuffix
				// (starting at 1), so it also forces a rename.
				int.TryParse(suffixText, out suffix);
				if (suffix != expectedSuffix++)
				{
					needsRename = true;
					break;
				}
				// The first field's prefix becomes the reference, and any later field with a
				// different prefix forces a rename.
				string columnPrefix = LocalizationUtility.ExtractLocalizedNamePrefix(fieldName.ColumnName);
				if (prefix == null)
				{
					prefix = columnPrefix;
				}
				else if (prefix != columnPrefix)
				{
					needsRename = true;
					break;
				}
			}
			if (!needsRename)
			{
				return;
			}
			// Second pass: column i becomes GenerateLocalizableColumnName(i + 1), whatever its old
			// name was.
			for (int i = 0; i < recordSetData.LastKnownSchemaFieldList.Count; i++)
			{
				FieldName fieldName = DatabaseParser.ParseBracketedFieldName(recordSetData.LastKnownSchemaFieldList[i].Name);
				// A shallow copy is used so that fieldName keeps the old column name for alias
				// matching while renamedField carries the new one.
				FieldName renamedField = fieldName.ShallowCopy();
				renamedField.ColumnName = FieldName.GenerateLocalizableColumnName(i + 1);
				bool aliasUpdated = false;
				// A missing alias list is created so the fallback alias below can be added to it.
				if (recordSetData.AliasList == null)
				{
					recordSetData.AliasList = new List<AliasData>();
				}
				else
				{
					foreach (AliasData aliasData in recordSetData.AliasList)
					{
						FieldName aliasField;
						// An existing field alias whose target has the old column and the same
						// table is repointed at the new column. Only the first such alias is
						// updated.
						if (aliasData.Type == AliasType.Field && DatabaseParser.ParseFieldName(aliasData.Target, "[", "]", out aliasField) && fieldName.ColumnName == aliasField.ColumnName && fieldName.TableName == aliasField.TableName)
						{
							aliasField.ColumnName = renamedField.ColumnName;
							aliasData.Target = aliasField.FullyQualifiedWithQuotesEscaped;
							aliasUpdated = true;
							break;
						}
					}
				}
				// With no matching alias, a new alias named after the old column is added,
				// pointing at the renamed column, so references to the old name still resolve.
				if (!aliasUpdated)
				{
					AliasData newAlias = new AliasData();
					newAlias.Name = fieldName.ColumnName;
					newAlias.Type = AliasType.Field;
					newAlias.Target = renamedField.FullyQualifiedWithQuotesEscaped;
					recordSetData.AliasList.Add(newAlias);
				}
				// The schema entry is rebuilt with [ ] quotes from the displayable form of the new
				// column name.
				FieldName schemaField = new FieldName(renamedField.RecordSetName, renamedField.TableName, renamedField.DisplayableColumnName, '[', ']');
				recordSetData.LastKnownSchemaFieldList[i].Name = schemaField.FullyQualifiedWithQuotesEscaped;
			}
		}
	}

	/// <summary>
	/// This and ReleasePointerListB cast their list to CPtrList and remove all of its entries.
	/// </summary>
	internal unsafe static void ReleasePointerListA(PointerListA* list)
	{
		RemoveAllFromPtrList((CPtrList*)list);
	}

	internal unsafe static void ReleasePointerListB(BufferBlock* list)
	{
		RemoveAllFromPtrList((CPtrList*)list);
	}

	/// <summary>
	/// Record sets are walked depth-first, recursing into MultiRecordSetData children. Each plain
	/// record set with a schema list gets its field names re-quoted for the connection it resolves
	/// to.
	/// </summary>
	internal static void NormalizeQuotesInRecordSets(List<DatabaseConnectionData> databaseConnections, List<RecordSetData> recordSets, ClrDatabaseConversionSupport.LastKnownSchemaQuoteType type)
	{
		foreach (RecordSetData recordSetData in recordSets)
		{
			MultiRecordSetData multiRecordSetData = recordSetData as MultiRecordSetData;
			if (multiRecordSetData != null)
			{
				NormalizeQuotesInRecordSets(databaseConnections, multiRecordSetData.RecordSets, type);
			}
			else if (recordSetData.LastKnownSchemaFieldList != null)
			{
				DatabaseConnectionData databaseConnectionData = FindConnectionByName(recordSetData, databaseConnections);
				if (databaseConnectionData == null)
				{
					// A record set with no resolvable connection is left as it is.
					continue;
				}
				// The database interface supplies the quote characters that the connection
				// actually uses.
				DatabaseInterface databaseInterface = DatabaseInterfaceFactory.CreateDatabaseInterface(databaseConnectionData, recordSetData);
				if (databaseInterface.HasError)
				{
					// When the interface reports an error, the schema list is discarded instead of
					// being converted.
					recordSetData.LastKnownSchemaFieldList = null;
				}
				else
				{
					string targetStartQuote;
					string targetEndQuote;
					string sourceStartQuote;
					string sourceEndQuote;
					// Brackets means converting from the database's own quote characters to [ ];
					// the other direction converts [ ] to the database quotes.
					if (type == ClrDatabaseConversionSupport.LastKnownSchemaQuoteType.Brackets)
					{
						targetStartQuote = "[";
						targetEndQuote = "]";
						sourceStartQuote = databaseInterface.FieldStartQuoteChar;
						sourceEndQuote = databaseInterface.FieldEndQuoteChar;
					}
					else
					{
						targetStartQuote = databaseInterface.FieldStartQuoteChar;
						targetEndQuote = databaseInterface.FieldEndQuoteChar;
						sourceStartQuote = "[";
						sourceEndQuote = "]";
					}
					// If the database already uses [ and ], source and target are equal and the
					// names stay as they are.
					if (!(targetStartQuote == sourceStartQuote) || !(targetEndQuote == sourceEndQuote))
					{
						foreach (FieldData fieldData in recordSetData.LastKnownSchemaFieldList)
						{
							FieldName fieldName = DatabaseParser.ParseFieldName(fieldData.Name, sourceStartQuote, sourceEndQuote);
							// A name that fails to parse with the source quotes is left unchanged.
							if (fieldName != null)
							{
								fieldName.FieldStartQuoteChar = targetStartQuote;
								fieldName.FieldEndQuoteChar = targetEndQuote;
								fieldData.Name = fieldName.FullyQualifiedWithQuotesEscaped;
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Returns whether the key was present; Remove is called only in that case.
	/// </summary>
	[return : MarshalAs(UnmanagedType.U1)]
	internal static bool RemoveConnectionStringKey(DbConnectionStringBuilder connectionString, string key)
	{
		if (!connectionString.ContainsKey(key))
		{
			return false;
		}
		connectionString.Remove(key);
		return true;
	}

	/// <summary>
	/// True when both native strings compare equal; StringsEqualNative below does the same
	/// comparison.
	/// </summary>
	[return : MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool CompareNativeStrings(NativeStringRef* str1, NativeStringRef* str2)
	{
		return CompareNativeString(str1, GetNativeStringBuffer((NativeCharBuffer*)str2)) == 0;
	}

	/// <summary>
	/// Appends the element at the tail of the list and returns its new position.
	/// </summary>
	internal unsafe static __POSITION* AddFieldDataToList(PointerListC* list, DbFieldData* newElement)
	{
		return AddTailToPtrList((CPtrList*)list, newElement);
	}

	internal unsafe static void ReleaseTr1Entries(std.tr1.Tr1EntryContainer* container)
	{
		DestroyTr1EntryBase((std.tr1.Tr1EntryBase*)container);
	}

	[return : MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool StringsEqualNative(NativeStringRef* str1, NativeStringRef* str2)
	{
		return CompareNativeString(str1, GetNativeStringBuffer((NativeCharBuffer*)str2)) == 0;
	}

	/// <summary>
	/// Returns null for an empty native string; otherwise the XML text is parsed by
	/// DbDataTransformer.
	/// </summary>
	internal unsafe static DatabaseSetupData LoadDatabaseSetupFromXml(NativeStringRef* xmlConfig)
	{
		if (IsNativeStringEmpty((NativeCharBuffer*)xmlConfig))
		{
			return null;
		}
		return DbDataTransformer.XmlToDatabaseSetupData(new string(GetNativeStringBuffer((NativeCharBuffer*)xmlConfig)));
	}

	/// <summary>
	/// Gives the same result as LoadDatabaseSetupFromXml for the same input: null when the string
	/// is empty, otherwise the parsed setup.
	/// </summary>
	internal unsafe static DatabaseSetupData LoadDatabaseSetupFromConfig(NativeStringRef* databaseConfiguration)
	{
		if (IsNativeStringEmpty((NativeCharBuffer*)databaseConfiguration))
		{
			return null;
		}
		DatabaseSetupData result;
		if (IsNativeStringEmpty((NativeCharBuffer*)databaseConfiguration))
		{
			result = null;
		}
		else
		{
			result = DbDataTransformer.XmlToDatabaseSetupData(new string(GetNativeStringBuffer((NativeCharBuffer*)databaseConfiguration)));
		}
		return result;
	}

	/// <summary>
	/// Returns the first connection whose Name equals the record set's Connection under
	/// case-sensitive string equality, and whose type matches or the requested type is Any. A null
	/// setup, record set or connection list returns null.
	/// </summary>
	internal static DatabaseConnectionData FindMatchingConnection(DatabaseSetupData databaseSetupData, RecordSetData recordSetData, ConnectionType connectionType)
	{
		if (databaseSetupData == null)
		{
			return null;
		}
		if (recordSetData == null)
		{
			return null;
		}
		List<DatabaseConnectionData> databaseConnections = databaseSetupData.DatabaseConnections;
		if (databaseConnections == null)
		{
			return null;
		}
		foreach (DatabaseConnectionData databaseConnectionData in databaseConnections)
		{
			if (recordSetData.Connection == databaseConnectionData.Name && (databaseConnectionData.Type == connectionType || connectionType == ConnectionType.Any))
			{
				return databaseConnectionData;
			}
		}
		return null;
	}

	/// <summary>
	/// Delegates the lookup to XmlSerializationUtility; the error code and context it reports are
	/// not used.
	/// </summary>
	internal static DatabaseConnectionData FindConnectionByName(RecordSetData recordSetData, List<DatabaseConnectionData> databaseConnections)
	{
		DatabaseErrorCode databaseErrorCode;
		string errorContext = "";
		return XmlSerializationUtility.GetDatabaseConnectionData(recordSetData.Connection, databaseConnections, out databaseErrorCode, out errorContext);
	}

	/// <summary>
	/// The ref outputs are left untouched when databaseSetupData is null. Otherwise the connection
	/// is cleared first, and the record set is looked up by name and stays assigned even if no
	/// connection is then found. An exact match from FindMatchingConnection is tried first. The
	/// lookup by connection name is used only when bSearchNamedConnections is set.
	/// </summary>
	[return : MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool TryGetRecordSetConnection(DatabaseSetupData databaseSetupData, NativeStringRef* recordSetName, ConnectionType connectionType, ref RecordSetData recordSetData, ref DatabaseConnectionData databaseConnectionData, [MarshalAs(UnmanagedType.U1)] bool bSearchNamedConnections)
	{
		if (databaseSetupData == null)
		{
			return false;
		}
		databaseConnectionData = null;
		recordSetData = FindRecordSetByName(databaseSetupData.RecordSets, recordSetName);
		if (recordSetData == null)
		{
			return false;
		}
		databaseConnectionData = FindMatchingConnection(databaseSetupData, recordSetData, connectionType);
		if (databaseConnectionData == null)
		{
			if (bSearchNamedConnections)
			{
				databaseConnectionData = FindConnectionByName(recordSetData, databaseSetupData.DatabaseConnections);
				// The named-lookup result is kept only when its type equals connectionType or
				// connectionType is Any. For example, asking for TextFile and finding an ODBC-type
				// connection gives null and returns false.
				if (databaseConnectionData == null || databaseConnectionData.Type != connectionType)
				{
					if (connectionType != ConnectionType.Any)
					{
						databaseConnectionData = null;
					}
				}
			}
			if (databaseConnectionData == null)
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Returns the first record set, in GetAllRecordSets order, whose connection resolves and whose
	/// type matches the desired type (or the desired type is Any). Null entries are skipped, and
	/// both ref outputs stay unchanged when false is returned.
	/// </summary>
	[return : MarshalAs(UnmanagedType.U1)]
	internal static bool TryFindDesiredConnection(DatabaseSetupData databaseSetupData, ConnectionType connectionTypeDesired, ref RecordSetData recordSetData, ref DatabaseConnectionData databaseConnectionData)
	{
		string errorContext = null;
		if (databaseSetupData == null)
		{
			return false;
		}
		List<RecordSetData> recordSets = GetAllRecordSets(databaseSetupData);
		if (recordSets == null)
		{
			return false;
		}
		foreach (RecordSetData candidateRecordSet in recordSets)
		{
			if (candidateRecordSet != null)
			{
				DatabaseErrorCode databaseErrorCode;
				DatabaseConnectionData candidateConnection = XmlSerializationUtility.GetDatabaseConnectionData(candidateRecordSet.Connection, databaseSetupData.DatabaseConnections, out databaseErrorCode, out errorContext);
				if (candidateConnection != null && (connectionTypeDesired == candidateConnection.Type || connectionTypeDesired == ConnectionType.Any))
				{
					recordSetData = candidateRecordSet;
					databaseConnectionData = candidateConnection;
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Delegates to DatabaseSetupDataExtension.GetPrimaryRecordSetData.
	/// </summary>
	internal static RecordSetData GetPrimaryRecordSet(DatabaseSetupData databaseSetupData)
	{
		return DatabaseSetupDataExtension.GetPrimaryRecordSetData(databaseSetupData);
	}
}
