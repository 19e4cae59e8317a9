// Stand-in for the native host's functions that Module1 calls: default results (nothing decrypts, nothing is licensed), except that
// native strings hold their text, a print's return data and a table's line styles keep what is set, and page handlers record their events.
internal unsafe partial class Module1
{
    // A native string (NativeStringRef, NativeCharBuffer, SStringW: 8 bytes) holds one pointer to a zero-terminated
    // UTF-16 buffer from the process heap, or null when it is empty.
    static readonly char* EmptyNativeChars = (char*)System.Runtime.InteropServices.Marshal.StringToHGlobalUni("");
    static char* NativeStringChars(void* native) => *(char**)native != null ? *(char**)native : EmptyNativeChars;
    internal static void* @new(ulong a0) => default;
    internal static void ActivateSymbolButton(BTSymbolButton* a0) { }
    internal static __POSITION* AddTailToList(CPtrList* a0, void* a1) => default;
    internal static __POSITION* AddTailToPtrList(CPtrList* a0, void* a1) => default;
    internal static void AfxGetModuleState() { }
    /// <summary>
    /// Does nothing here, unlike MFC's AfxThrowArchiveException, which throws a CArchiveException
    /// and never returns.
    /// </summary>
    internal static void AfxThrowArchiveException(int a0, long a1) { }
    /// <summary>
    /// Throws a managed ArgumentException here, where MFC's AfxThrowInvalidArgException throws a
    /// CInvalidArgException.
    /// </summary>
    internal static void AfxThrowInvalidArgException() => throw new System.ArgumentException();
    /// <summary>
    /// Throws a managed OutOfMemoryException here, where MFC's AfxThrowMemoryException throws a
    /// CMemoryException.
    /// </summary>
    internal static void AfxThrowMemoryException() => throw new System.OutOfMemoryException();
    /// <summary>
    /// Throws a managed COMException that carries the code as its HRESULT, where MFC's
    /// AfxThrowOleException throws a COleException.
    /// </summary>
    internal static void AfxThrowOleException(int a0) => throw new System.Runtime.InteropServices.COMException(null, a0);
    internal static void AfxWriteStringLength(CArchive* a0, ulong a1, int a2) { }
    internal static void ApplyColumnNameTypeToRecordSet(Seagull.Data.XmlSerialization.DatabaseSetupData a0, Seagull.Data.RecordSetData a1, ClrDatabaseConversionSupport.ColumnNameType a2) { }
    internal static System.DateTime ApplyDateTimeOffset(System.ValueType a0, double a1, int a2, bool a3) => default;
    internal static void AssignNativeString(NativeStringRef* a0, char* a1)
    {
        char* copy = (char*)System.Runtime.InteropServices.Marshal.StringToHGlobalUni(a1 == null ? "" : new string(a1));
        aedh(a0);
        *(char**)a0 = copy;
    }
    internal static void AssignSObject(SObject* a0, SObject* a1) { }
    internal static AFX_MSGMAP* BTSymbolButtonMessageMap() => default;
    internal static void BitmapButtonOnLButtonUp(SBitmapButton* a0, uint a1, CPoint a2) { }
    internal static void CWndDestroyWindow(CWnd* a0) { }
    internal static int CWndPreTranslateMessage(CWnd* a0, tagMSG* a1) => default;
    internal static bool CanRenameLayer(LayerListCtrl* a0, long a1) => default;
    internal static bool CanUseTrialFeature(TrialFeaturesManager.FeatureId a0, uint a1) => default;
    internal static bool CheckSecurityCenterAccess(bool a0, SSecurityCenterSupport.InteractiveType a1, bool a2) => default;
    internal static void ClearDbFieldName(DbFieldNamePage* a0) { }
    internal static void CollectTableRecordFieldNames(TableRecordData* a0, FieldNameVector* a1) { }
    internal static CRuntimeClass* ColumnManagerRuntimeClass() => default;
    internal static BarTender.Managed.ColumnPropertiesPage ColumnPropertiesPageOf(Microsoft.VisualC.MFC.ColumnPageWindow* a0) => default;
    internal static int CompareNativeString(NativeStringRef* a0, char* a1) => System.Math.Sign(string.CompareOrdinal(new string(NativeStringChars(a0)), new string(a1)));
    internal static void CompleteConfigurationUpdate() { }
    internal static void* ConstructCalendarControl(CalendarControlData* a0) => default;
    internal static void* ConstructCheckboxControl(CheckboxControlData* a0) => default;
    internal static ColumnInfo* ConstructColumnInfo(ColumnInfo* a0) => default;
    internal static ColumnManager* ConstructColumnManager(ColumnManager* a0) => default;
    internal static void* ConstructDatePickerControl(DatePickerControlData* a0) => default;
    internal static DocumentMetadataControl* ConstructDocumentMetadataControl(DocumentMetadataControl* a0) => default;
    internal static DropdownRecordPickerControlData* ConstructDropdownRecordPickerControlData(DropdownRecordPickerControlData* a0) => default;
    internal static void* ConstructLayerList(LayerListCtrl* a0) => default;
    internal static void* ConstructListItem(ListItemData* a0, bool a1) => default;
    internal static void* ConstructNumberControl(NumberControlData* a0) => default;
    internal static void* ConstructRadioButtonControl(RadioButtonControlData* a0) => default;
    internal static RecordPickerControlData* ConstructRecordPickerData(RecordPickerControlData* a0) => default;
    internal static DfWizardPageSelectGlobalDataField* ConstructSelectGlobalDataFieldPage(DfWizardPageSelectGlobalDataField* a0) => default;
    internal static void* ConstructTimePickerControl(TimePickerControlData* a0) => default;
    internal static BarTender.Managed.TableDataPropertyPage ConvertToTableDataPage(Microsoft.VisualC.MFC.MfcAdapterRef* a0) => default;
    internal static void CopyLayerItemToData(DesignLayerData* a0, object a1) { }
    internal static void CopyPrintCopiesData(PrintCopiesData* a0, PrintCopiesData* a1) { }
    internal static object CornerInfo_get_CornerType(CornerInfo* a0) => default;
    internal static int CornerInfo_get_Height(CornerInfo* a0) => default;
    internal static int CornerInfo_get_Width(CornerInfo* a0) => default;
    internal static int CornerInfo_get_WidthEqualsHeight(CornerInfo* a0) => default;
    internal static AFX_MSGMAP* CornersPageMessageMap() => default;
    internal static void CreatePerformanceCountersNative() { }
    internal static AFX_MSGMAP* DataEntryPageMessageMap() => default;
    internal static BarTender.Managed.DataEntryPropertyPage DataEntryPropertyPageOf(Microsoft.VisualC.MFC.DataEntryPageWindow* a0) => default;
    internal static AFX_MSGMAP* DataSourcePageMessageMap() => default;
    internal static void DatabaseConfigurationProxy_OnEditQueryPrompts(DatabaseConfigurationProxy* a0, System.IntPtr a1, Seagull.Data.Configuration.QueryPromptEventArgs a2) => ReceivePageEvent(a0, a1, a2);
    internal static void DatabaseConfigurationProxy_OnListSegmentDescriptions(DatabaseConfigurationProxy* a0, object a1, Seagull.Data.Configuration.SAPIDocSegmentDescriptionEventArgs a2) => ReceivePageEvent(a0, a1, a2);
    internal static void DatabaseConfigurationProxy_OnPromptQueryPrompts(DatabaseConfigurationProxy* a0, System.IntPtr a1, ref System.Collections.Generic.List<Seagull.Data.Configuration.FilterVariableInfo> a2) => ReceivePageEvent(a0, a1, a2);
    // A document keeps the database setup last saved to it.
    static readonly System.Collections.Concurrent.ConcurrentDictionary<System.IntPtr, Seagull.Data.XmlSerialization.DatabaseSetupData> formatDocDatabaseSetups = new System.Collections.Concurrent.ConcurrentDictionary<System.IntPtr, Seagull.Data.XmlSerialization.DatabaseSetupData>();
    internal static Seagull.Data.XmlSerialization.DatabaseSetupData DatabaseSetupData_GetFromFormat(FormatDoc* a0) => formatDocDatabaseSetups.TryGetValue((System.IntPtr)a0, out var setup) ? setup : null;
    internal static void DatabaseSetupData_Save(FormatDoc* a0, Seagull.Data.XmlSerialization.DatabaseSetupData a1, object a2) => formatDocDatabaseSetups[(System.IntPtr)a0] = a1;
    internal static bool DateTimeOffsetData_get_IsEnabled(DateTimeOffsetData* a0) => default;
    internal static int DateTimeOffsetData_get_OffsetUnit(DateTimeOffsetData* a0) => default;
    internal static double DateTimeOffsetData_get_OffsetValue(DateTimeOffsetData* a0) => default;
    internal static void DbConfigurationInfoEx_SetAllowLiteralPages(DbConfigurationInfo* a0, bool a1) => a0->AllowLiteralPages = a1;
    internal static void DbConfigurationInfoEx_SetAllowSimplifiedXPath(DbConfigurationInfo* a0, bool a1) => a0->AllowSimplifiedXPath = a1;
    internal static void DbConfigurationInfoEx_SetDynamicFieldGeneration(DbConfigurationInfo* a0, bool a1) => a0->DynamicFieldGeneration = a1;
    internal static void DbConfigurationInfoEx_SetFieldNamesLocalizable(DbConfigurationInfo* a0, bool a1) => a0->FieldNamesLocalizable = a1;
    internal static void DbConfigurationInfoEx_SetHasCustomCommand(DbConfigurationInfo* a0, bool a1) => a0->HasCustomCommand = a1;
    internal static void DbConfigurationInfoEx_SetHasMultipleTableMap(DbConfigurationInfo* a0, bool a1) => a0->HasMultipleTableMap = a1;
    internal static void DbConfigurationInfoEx_SetIsMultiRecordSet(DbConfigurationInfo* a0, bool a1) => a0->IsMultiRecordSet = a1;
    internal static void DbConfigurationInfoEx_SetIsStatic(DbConfigurationInfo* a0, bool a1) => a0->IsStatic = a1;
    internal static void DbConfigurationInfoEx_SetRecordsPerLabelMin(DbConfigurationInfo* a0, int a1) => a0->RecordsPerLabelMin = a1;
    internal static void DbConfigurationInfoEx_SetReliesOnDatabaseCredentials(DbConfigurationInfo* a0, bool a1) => a0->ReliesOnDatabaseCredentials = a1;
    internal static void DbConfigurationInfoEx_SetSupportSubItems(DbConfigurationInfo* a0, bool a1) => a0->SupportSubItems = a1;
    internal static AFX_MSGMAP* DbFieldNamePageMessageMap() => default;
    internal static void DbFieldName_set_HasPrimaryKey(DbFieldName* a0, object a1) { }
    internal static void DbFieldName_set_HasWritePermissions(DbFieldName* a0, object a1) { }
    internal static void DbFieldName_set_IsPrimaryKey(DbFieldName* a0, object a1) { }
    internal static void DbFieldName_set_SupportsDataUpdate(DbFieldName* a0, object a1) { }
    internal static void DbRecordSetOptions_Copy(DbRecordSetOptions* a0, DbRecordSetOptions* a1) { }
    internal static void DbRecordSetOptions_Destroy(DbRecordSetOptions* a0) { }
    internal static void DefaultOnKeyDown(CWnd* a0) { }
    /// <summary>
    /// Always returns 0 and deletes nothing, unlike Windows' DeleteFileW, which removes the file
    /// and returns nonzero on success.
    /// </summary>
    internal static int DeleteFileW(char* a0) => default;
    internal static void DestroyCWnd(CWnd* a0) { }
    internal static void DestroyNativeString(ATL.NativeStringRef* a0) { }
    internal static void DestroyNativeWindow(CWnd* a0) { }
    internal static void DestroyObList(CObList* a0) { }
    internal static void DestroySObject(SObject* a0) { }
    internal static void DestroySequenceIterator(std.SequenceIterator* a0) { }
    internal static void DestroyTr1EntryBase(std.tr1.Tr1EntryBase* a0) { }
    internal static void DestroyXmlString(SXmlString* a0) { }
    internal static void DestructSImage(SImage* a0) { }
    internal static AFX_MSGMAP* DfWizardPageMessageMap() => default;
    internal static void DismissDialog(CWnd* a0) { }
    internal static CRuntimeClass* DocumentMetadataControlRuntimeClass() => default;
    internal static void DragObjectSelection(ObjectView* a0, CPoint* a1, CPoint* a2) { }
    internal static void DragObjectView(ObjectView* a0, CPoint* a1, CPoint* a2) { }
    internal static CRuntimeClass* DropdownRecordPickerRuntimeClass() => default;
    internal static void DynamicLayoutPage_OnPropertiesChanged(DynamicLayoutPage* a0, object a1, BarTender.Managed.LayoutEventArgs a2) => ReceivePageEvent(a0, a1, a2);
    /// <summary>
    /// Always returns null, unlike Windows' EncodePointer, which returns an encoded value that
    /// DecodePointer turns back into the pointer.
    /// </summary>
    internal static void* EncodePointer(void* a0) => default;
    internal static void ExecuteLayerCommand(LayerListCtrl* a0, int a1) { }
    internal static CArchive* ExtractIntFromArchive(CArchive* a0, int* a1) => default;
    internal static bool FilterControlMessage(tagMSG* a0) => default;
    // The record set of that name in the list or in its multiple record sets, or null.
    internal static Seagull.Data.RecordSetData FindRecordSetByName(System.Collections.Generic.List<Seagull.Data.RecordSetData> a0, NativeStringRef* a1)
    {
        string name = new string(NativeStringChars(a1));
        foreach (Seagull.Data.RecordSetData recordSet in a0 ?? new System.Collections.Generic.List<Seagull.Data.RecordSetData>())
        {
            Seagull.Data.RecordSetData found = recordSet.Name == name ? recordSet : recordSet is Seagull.Data.MultiRecordSetData multi ? FindRecordSetByName(multi.RecordSets, a1) : null;
            if (found != null) return found;
        }
        return null;
    }
    internal static AFX_MSGMAP* FormatOptionsPageMessageMap() => default;
    internal static void FreeMarshalledHandle(long a0) { }
    internal static void FreeNativeBuffer(sbyte* a0) { }
    internal static void FreeNativeMemory(void* a0) { }
    internal static void GdipDeleteMatrix(void* a0) { }
    internal static void GdipDeletePath(void* a0) { }
    internal static void GdipDeletePen(long a0) { }
    internal static uint GetArchiveVersion(SArchive* a0) => default;
    internal static CRuntimeClass* GetBaseRuntimeClassInfo() => default;
    internal static int GetBufferText(NativeCharBuffer* a0) => default;
    internal static CRuntimeClass* GetColumnInfoRuntimeClass() => default;
    internal static BarTender.Managed.LayoutColumnsPropertyPage GetColumnsPageControl(Microsoft.VisualC.MFC.ColumnsPageHost* a0) => default;
    internal static CRuntimeClass* GetDataEntryClassInfo() => default;
    internal static void GetDatabaseFieldNames(ref System.Collections.Generic.List<string> a0, ref System.Collections.Generic.List<string> a1) { }
    internal static int GetDocumentOwner(DocumentDatabaseConnectionManager* a0) => default;
    internal static System.Windows.Forms.Control GetHostedControlCore(WinFormsControlRef* a0) => default;
    internal static AFX_MSGMAP* GetLayerListBaseMessageMap() => default;
    internal static CRuntimeClass* GetLayerListClassInfo() => default;
    internal static BarTender.Managed.LayoutPropertyPage GetLayoutPageControl(Microsoft.VisualC.MFC.LayoutPageHost* a0) => default;
    internal static CRuntimeClass* GetListItemClassInfo() => default;
    internal static Seagull.Wpf.DataEntryItemValuesPropertyPage GetManagedPropertyPage(MfcWindowRef* a0) => default;
    internal static NativeStringRef* GetMapEntry(CMapStringToString* a0, char* a1) => default;
    internal static System.Collections.Generic.List<string> GetNamedDataSourceNames() => default;
    internal static System.Collections.Generic.List<string> GetGlobalDataFieldNames(FormatDoc* a0) => default;
    internal static System.Collections.Generic.Dictionary<string, int> GetTemplateObjects(FormatDoc* a0) => default;
    internal static char* GetNativeChars(ATL.NativeCharBuffer* a0) => NativeStringChars(a0);
    internal static char* GetNativeStringBuffer(void* a0) => NativeStringChars(a0);
    internal static Seagull.Services.Licensing.ClientExtensions.SRepositorySupport.PathType GetPathType(char* a0) => default;
    internal static PerformancePublisher* GetPerformancePublisher() => default;
    internal static int GetProductVersion() => default;
    internal static Seagull.Data.RecordSetData GetRecordSetDataFromRecordSetName(System.Collections.Generic.List<Seagull.Data.RecordSetData> a0, ATL.NativeStringRef* a1) => FindRecordSetByName(a0, (NativeStringRef*)a1);
    internal static AFX_MSGMAP* GetRegistrationInfoBaseMessageMap() => default;
    internal static BarTender.Managed.LayoutRowsPropertyPage GetRowsPageControl(Microsoft.VisualC.MFC.RowsPageHost* a0) => default;
    internal static AFX_MSGMAP* GetSelectLicensingBaseMessageMap() => default;
    internal static void* GetString(uint a0) => default;
    internal static void* GetStringBuffer(ATL.NativeCharBuffer* a0) => default;
    internal static ulong GetStringLength(ATL.NativeCharBuffer* a0) => default;
    internal static int GetStringPointer(void* a0) => default;
    internal static int GetTrialDaysRemaining() => default;
    internal static int GetWizardLicenseInfo(ActivationWizardDialog* a0) => default;
    internal static void HandleDbFieldNameCommand(DbFieldNamePage* a0) { }
    internal static void HandleScreenDataCommand(ScreenDataPage* a0) { }
    internal static void HandleTableDataFieldNameCommand(TableDataFieldNamePage* a0) { }
    internal static void InitBaseDisplayProperties(ObjectData* a0, ObjectDisplayProperties* a1) { }
    /// <summary>
    /// Always returns 0, so two equal GUIDs read as different; Windows' IsEqualGUID returns nonzero
    /// when they match.
    /// </summary>
    internal static int IsEqualGUID(_GUID* a0, _GUID* a1) => default;
    internal static bool IsFeatureInEdition(TrialFeaturesManager.FeatureId a0, uint a1) => default;
    internal static bool IsLicenseAcceptable(object a0) => default;
    internal static bool IsNativeStringEmpty(void* a0) => *NativeStringChars(a0) == '\0';
    internal static bool IsPromptEntryLicensedEdition(PromptEntryControlData* a0, uint a1) => default;
    internal static bool IsPromptEntryLocked(PromptEntryControlData* a0) => true;
    internal static bool IsWizardForced(ActivationWizardDialog* a0) => default;
    internal static int LoadCursorW(long a0, long a1) => default;
    internal static NativeStringRef* LookupValueForKey(ValueMap* a0, int a1) => default;
    internal static void MRecipient_Copy(MRecipient* a0, MRecipient* a1) { }
    internal static void MRecipient_Destroy(MRecipient* a0) { }
    internal static int ModifyPropertyPageOnPageEnd(ModifyPropertyPage* a0, bool a1) => default;
    internal static bool MoveColumn(ColumnManager* a0, ColumnInfo* a1, int a2) => default;
    internal static int NativeString_Find(NativeStringRef* a0, char a1, int a2) => new string(NativeStringChars(a0)).IndexOf(a1, a2);
    internal static char NativeString_GetAt(NativeCharBuffer* a0, int a1) => NativeStringChars(a0)[a1];
    internal static int NativeString_GetLength(NativeCharBuffer* a0) => new string(NativeStringChars(a0)).Length;
    internal static char* NativeString_GetString(NativeCharBuffer* a0) => NativeStringChars(a0);
    internal static AFX_MSGMAP* NumericRangeDialogMessageMap() => default;
    internal static bool OnCornerTypeClicked(CornersPage* a0) => default;
    internal static void OnDataSourceTypeChanged(DataSourceDataTypePage* a0) { }
    internal static void OnSelectLicensingPageClosed(SelectLicensingServicePage* a0) { }
    internal static BarTender.Managed.Controls.PathAwareDropDown PathAwareDropDownOf(Microsoft.VisualC.MFC.PathAwareDropDownWindow* a0) => default;
    internal static int PictureFormatData_get_Height(PictureFormatData* a0) => default;
    internal static int PictureFormatData_get_PictureColors(PictureFormatData* a0) => default;
    internal static int PictureFormatData_get_PictureDithering(PictureFormatData* a0) => default;
    internal static int PictureFormatData_get_PictureFitToRectangle(PictureFormatData* a0) => default;
    internal static int PictureFormatData_get_PictureFormat(PictureFormatData* a0) => default;
    internal static int PictureFormatData_get_PictureJPEGQuality(PictureFormatData* a0) => default;
    internal static int PictureFormatData_get_PicturePercentageOfOriginalSize(PictureFormatData* a0) => default;
    internal static int PictureFormatData_get_PictureSizing(PictureFormatData* a0) => default;
    internal static int PictureFormatData_get_Width(PictureFormatData* a0) => default;
    internal static void PictureFormatData_set_Height(PictureFormatData* a0, object a1) { }
    internal static void PictureFormatData_set_PictureColors(PictureFormatData* a0, object a1) { }
    internal static void PictureFormatData_set_PictureDithering(PictureFormatData* a0, object a1) { }
    internal static void PictureFormatData_set_PictureFitToRectangle(PictureFormatData* a0, object a1) { }
    internal static void PictureFormatData_set_PictureFormat(PictureFormatData* a0, object a1) { }
    internal static void PictureFormatData_set_PictureJPEGQuality(PictureFormatData* a0, object a1) { }
    internal static void PictureFormatData_set_PicturePercentageOfOriginalSize(PictureFormatData* a0, object a1) { }
    internal static void PictureFormatData_set_PictureSizing(PictureFormatData* a0, object a1) { }
    internal static void PictureFormatData_set_Width(PictureFormatData* a0, object a1) { }
    internal static AFX_MSGMAP* PrintVerifierPageMessageMap() => default;
    internal static AFX_MSGMAP* PrinterTemplatePageMessageMap() => default;
    internal static void ProcessArchiveExtras(SArchive* a0) { }
    internal static int PropertyPageOnInitDialog(SPropertyPage* a0) => default;
    internal static int PropertyPageOnPageEnd(SPropertyPage* a0, bool a1) => default;
    internal static int PropertyPagePreTranslateMessage(CPropertyPage* a0, tagMSG* a1) => default;
    internal static void PublisherClose(PerformancePublisher* a0) { }
    internal static void PublisherFlush(PerformancePublisher* a0) { }
    internal static void PublisherSetBufferSize(PerformancePublisher* a0, int a1) { }
    internal static int QueryPropertyPageState(SPropertyPage* a0) => default;
    internal static uint ReadArchiveBytes(CArchive* a0, tagPOINT* a1, uint a2) => default;
    internal static CRuntimeClass* RecordPickerRuntimeClass() => default;
    internal static Seagull.Data.RecordSetData RecordSetDataFromFormat(FormatDoc* a0, ATL.NativeStringRef* a1) => FindRecordSetByName(DatabaseSetupData_GetFromFormat(a0)?.RecordSets, (NativeStringRef*)a1);
    internal static void RefreshButton(CButton* a0) { }
    internal static void RefreshEdit(SEdit* a0) { }
    internal static void RegisterPerformanceCountersNative() { }
    /// <summary>
    /// Always returns 0, the value Windows' RegisterWindowMessageW gives only on failure; otherwise
    /// it returns a message id from 0xC000 up.
    /// </summary>
    internal static int RegisterWindowMessageW(object a0) => default;
    internal static void ReleaseSequenceNodeBase(std.SequenceNodeListBase* a0) { }
    internal static void ReleaseSharedObjectState(std.tr1.SharedObjectState* a0) { }
    internal static void ReleaseSharedPointerState(std.tr1.SharedPointerState* a0) { }
    internal static void RemoveAllFromPtrList(CPtrList* a0) { }
    internal static void ResetButton(CButton* a0) { }
    internal static void ResetConditionalFields(object a0, long a1) { }
    internal static int ResizeNativeRegexMatchSet(ATL.RegexMatchSet* a0, ulong a1) => default;
    internal static AFX_MSGMAP* RfidSecurityPageMessageMap() => default;
    internal static int RunActivationWizardPage(ActivationWizardPage* a0) => default;
    internal static DocumentDatabaseConnectionManager* SDK_GetDocumentDatabaseConnectionMgr(FormatDoc* a0) => default;
    internal static AFX_MSGMAP* ScreenDataPageMessageMap() => default;
    internal static AFX_MSGMAP* ScriptPageMessageMap() => default;
    internal static int SeagullMessage(uint a0, CWnd* a1, object a2, long a3, long a4, long a5, long a6, long a7, long a8, long a9, long a10, long a11, long a12, long a13, long a14, long a15, long a16, long a17) => default;
    internal static void SerializeArchiveTrailer(SArchive* a0) { }
    internal static void SerializeCurrentRecordPickerData(RecordPickerControlData* a0, SArchive* a1) { }
    internal static void SerializeLegacyRecordPickerData(RecordPickerControlData* a0, SArchive* a1) { }
    internal static void SerializeListItemCurrent(ListItemData* a0, SArchive* a1) { }
    internal static void SerializeListItemLegacy(ListItemData* a0, SArchive* a1) { }
    internal static void SerializePromptEntryData(PromptEntryControlData* a0, SArchive* a1) { }
    internal static HICON__* SetCursor(object a0) => default;
    internal static void SetDisplayIcon(ObjectDisplayProperties* a0, int a1) { }
    internal static void SetDisplayIconId(ObjectDisplayProperties* a0, int a1) { }
    internal static void SetPrintQuantityValues(BarTender.Managed.Serialization.SerializationForm a0) { }
    internal static void SetStringArraySize(CStringArray* a0, int a1, int a2) { }
    internal static void SetupColumnPage(DataEntryColumnPage* a0) { }
    internal static void SetupDataEntryPage(DataEntryPage* a0) { }
    internal static bool ShouldSetDisplayIcon(ObjectDisplayProperties* a0) => default;
    internal static void ShowNativeWindow(CWnd* a0, int a1) { }
    /// <summary>
    /// Returns at once, unlike Windows' Sleep, which suspends the thread for the given
    /// milliseconds.
    /// </summary>
    internal static void Sleep(uint a0) { }
    /// <summary>
    /// Frees nothing, unlike OLE's SysFreeString, which releases the BSTR.
    /// </summary>
    internal static void SysFreeString(char* a0) { }
    internal static AFX_MSGMAP* TableDataFieldNamePageMessageMap() => default;
    internal static CRuntimeClass* TableRecordRuntimeClass() => default;
    internal static System.ValueType ToDateTime(_SYSTEMTIME* a0) => default;
    internal static System.Guid ToManagedGuid(_GUID a0) => default;
    internal static _SYSTEMTIME ToSystemTime(System.ValueType a0) => default;
    internal static void UnregisterPerformanceCountersNative() { }
    internal static void UpdateDbFieldNameControls(DbFieldNamePage* a0) { }
    internal static void UpdateObjectDisplay(ObjectData* a0, ObjectDisplayProperties* a1) { }
    internal static void UpdateRichEdit(SRichEdit* a0) { }
    internal static bool ValidatePrintVerifierSettings(PrintVerifierPage* a0, bool a1) => default;
    /// <summary>
    /// Does nothing, unlike OLE's VariantClear, which releases what the VARIANT holds and sets it
    /// to VT_EMPTY.
    /// </summary>
    internal static void VariantClear(tagVARIANT* a0) { }
    internal static void WriteArchiveBytes(CArchive* a0, void* a1, uint a2) { }
    internal static void ___CxxCallUnwindDelDtor(delegate*<void*, void> a0, void* a1) { }
    internal static void _app_exit_callback() { }
    internal static void _atexit_m(delegate*<void> a0) { }
    internal static void _cexit() { }
    internal static void _exit_callback() { }
    /// <summary>
    /// Always returns 0, unlike the C runtime's _time64, which returns the current time in seconds
    /// since 1970.
    /// </summary>
    internal static long _time64(long a0) => default;
    /// <summary>
    /// Returns 0 (success) but leaves the text unchanged, unlike the C runtime's _wcslwr_s, which
    /// lowercases it in place.
    /// </summary>
    internal static int _wcslwr_s(char* a0, ulong a1) => default;
    /// <summary>
    /// Always returns 0, so any two strings compare as equal; the C runtime's _wcsnicmp compares up
    /// to the count of characters, ignoring case.
    /// </summary>
    internal static int _wcsnicmp(char* a0, char* a1, ulong a2) => default;
    internal static void aacs(PrinterNameGeneralPage* a0, object a1, System.EventArgs a2) => ReceivePageEvent(a0, a1, a2);
    internal static void aact(PrinterNameGeneralPage* a0, object a1, System.EventArgs a2) => ReceivePageEvent(a0, a1, a2);
    internal static void aaim(RecordPickerPage* a0, object a1, System.EventArgs a2) => ReceivePageEvent(a0, a1, a2);
    internal static void aaop(ScriptPage* a0, object a1, System.EventArgs a2) => ReceivePageEvent(a0, a1, a2);
    internal static void aaoq(ScriptPage* a0, object a1, Seagull.Editors.Script.ScriptEditorEventArgs a2) => ReceivePageEvent(a0, a1, a2);
    internal static bool abie(DataSourceDataTypePage* a0, object a1, bool a2) { ReceivePageEvent(a0, a1, a2); return default; }
    internal static string abif(DataSourceDataTypePage* a0, object a1, Seagull.Data.Formatting.LegacyFormatterEventArgs a2) { ReceivePageEvent(a0, a1, a2); return default; }
    internal static Seagull.Data.Formatting.DateTimePatternList abig(DataSourceDataTypePage* a0, object a1, Seagull.Data.Formatting.LegacyFormatterEventArgs a2) { ReceivePageEvent(a0, a1, a2); return default; }
    internal static BarTender.Managed.DataTypes.DataTypePropertiesPage abiz(su* a0) => default;
    internal static BtFillOptionsPageManaged* abjc(BtFillOptionsPageManaged* a0) => default;
    internal static void abjd(BtFillOptionsPageManaged* a0) { }
    internal static void abji(BtFillOptionsPageManaged* a0, FillStyleData* a1) { }
    internal static FillStyleData* abjj(BtFillOptionsPageManaged* a0) => default;
    internal static AFX_MSGMAP* abki() => default;
    internal static void abmn(ListBoxPage* a0, object a1, System.EventArgs a2) => ReceivePageEvent(a0, a1, a2);
    internal static void abmo(ListBoxPage* a0, object a1, System.EventArgs a2) => ReceivePageEvent(a0, a1, a2);
    internal static AFX_MSGMAP* abmx() => default;
    internal static void abnd(ScalePage* a0) { }
    internal static void abnj(ScalePage* a0) { }
    internal static Seagull.Scales.Configuration.ScaleControl abow(ta* a0) => default;
    internal static int abpn(tf* a0, System.Type a1, uint a2, tagRECT* a3, CWnd* a4, int a5) => default;
    internal static Seagull.Framework.Utility.BtImageBox abpq(tf* a0) => default;
    internal static AFX_MSGMAP* abqe() => default;
    internal static ColorPickerButton* abqf(ColorPickerButton* a0, bool a1) => default;
    internal static void abqv(ColorPickerButton* a0) { }
    internal static void abyi(ScriptEditorEngine_PCT* a0, bool a1, void* a2, void* a3) { }
    internal static void abyv(FormatDoc* a0, NativeStringRef* a1, _GUID a2, void* a3, NativeStringRef* a4, int a5) { }
    internal static int acas(bool bUpdateLicenseFile) => default;
    internal static void acck(RichTextDotNetView* a0) { }
    internal static void accl(RichTextDotNetView* a0) { }
    internal static void accm(RichTextDotNetView* a0) { }
    internal static void accn(RichTextDotNetView* a0) { }
    internal static BTWinFormsDataNavigator* acdp(BTWinFormsDataNavigator* a0) => default;
    internal static void adig(ProductKeyCodeData* a0, ProductKeyCodeData* a1) { }
    internal static byte[] adyb(byte[] a0, int a1) => default;
    internal static bool aeam() => default;
    internal static bool aean() => default;
    internal static void aeaq() { }
    internal static void aebe(CppRuntime.LanguageSupport* a0) { }
    internal static void aebh() { }
    internal static void aebq(object a0) { }
    internal static object aebr() => default;
    internal static void aebs() { }
    internal static void aecf(SArchive* a0) { }
    internal static uint aecg(SArchive* a0) => default;
    internal static void aedh(NativeStringRef* a0)
    {
        System.Runtime.InteropServices.Marshal.FreeHGlobal((System.IntPtr)(*(char**)a0));
        *(char**)a0 = null;
    }
    internal static char* aedi(NativeCharBuffer* a0) => NativeStringChars(a0);
    internal static bool aedp(NativeCharBuffer* a0) => *NativeStringChars(a0) == '\0';
    internal static void aedq(NativeStringRef* a0, NativeStringRef* a1) => AssignNativeString(a0, NativeStringChars(a1));
    internal static void aeej(SObject* a0) { }
    internal static void aeet(DbFieldName* a0, DbFieldName* a1) { }
    internal static void aegi(DbFieldName* a0) { }
    internal static void aeln(CWnd* a0) { }
    internal static void aeni(SDecimal* a0, SDecimal* a1) { }
    internal static void aeoz(SStringW* a0, SStringW* a1) { }
    internal static int aepy(NativeStringRef* a0, char* a1) => CompareNativeString(a0, a1);
    internal static bool afdd(TrialFeaturesManager.FeatureId a0, uint a1) => default;
    internal static int afnk(CWnd* a0) => default;
    internal static CRuntimeClass* afvd() => default;
    internal static void afvl(ObjectDisplayProperties* a0, int a1) { }
    internal static bool afvm(ObjectDisplayProperties* a0) => default;
    internal static void afvn(ObjectData* a0, ObjectDisplayProperties* a1) { }
    internal static bool afvo(PromptEntryControlData* a0, uint a1) => default;
    internal static bool afvp(PromptEntryControlData* a0) => true;
    internal static void afvy(PromptEntryControlData* a0, SArchive* a1) { }
    internal static void agdl(LayoutView* a0) { }
    internal static int ageo(LineStyleData* a0) => *(int*)a0;
    internal static void aglq(CWnd* a0, uint a1, uint a2, uint a3) { }
    internal static void ahdh(CWnd* a0) { }
    internal static void ahdi(CWnd* a0) { }
    internal static void ahds(CWnd* a0) { }
    internal static CRuntimeClass* ahdt() => default;
    internal static void delete(void* a0) { }
    internal static void free(void* a0) { }
    // The host's XML return data of a print: it has data once the host asks for it (ReturnDataRequested), and keeps
    // each value saved into it by index (ReturnData).
    internal static bool ReturnDataRequested;
    internal static readonly System.Collections.Generic.Dictionary<int, int> ReturnData = new System.Collections.Generic.Dictionary<int, int>();
    static readonly XMLReturnPrintDataSingleton* ReturnDataSingleton = (XMLReturnPrintDataSingleton*)System.Runtime.InteropServices.Marshal.AllocHGlobal(sizeof(XMLReturnPrintDataSingleton));
    internal static bool hasData(XMLReturnPrintDataSingleton* a0) => ReturnDataRequested;
    /// <summary>
    /// Always returns 0, unlike Windows' lstrlenW, which returns the number of characters before
    /// the terminating zero.
    /// </summary>
    internal static int lstrlenW(char* a0) => default;
    /// <summary>
    /// Always returns null, the value the C runtime's malloc gives only when the allocation fails.
    /// </summary>
    internal static void* malloc(ulong a0) => default;
    // The C runtime's checked copies: 0, or 22 (EINVAL) for a missing buffer, or 34 (ERANGE) when the destination is too small.
    internal static int memcpy_s(void* a0, ulong a1, void* a2, ulong a3)
    {
        if (a3 == 0) return 0;
        if (a0 == null) return 22;
        if (a2 == null || a1 < a3) { for (ulong i = 0; i < a1; i++) ((byte*)a0)[i] = 0; return a2 == null ? 22 : 34; }
        System.Buffer.MemoryCopy(a2, a0, a1, a3);
        return 0;
    }
    internal static int memmove_s(void* a0, ulong a1, void* a2, ulong a3)
    {
        if (a3 == 0) return 0;
        if (a0 == null || a2 == null) return 22;
        if (a1 < a3) return 34;
        // Overlap: copy from the end when the destination lies after the source.
        byte* to = (byte*)a0, from = (byte*)a2;
        if (to > from) for (ulong i = a3; i-- > 0;) to[i] = from[i];
        else for (ulong i = 0; i < a3; i++) to[i] = from[i];
        return 0;
    }
    internal static void saveInCollection(XMLReturnPrintDataSingleton* a0, int a1, int a2) => ReturnData[a1] = a2;
    /// <summary>
    /// Always returns 0, so any two strings compare as equal; the C runtime's wcsncmp compares up
    /// to the count of characters.
    /// </summary>
    internal static int wcsncmp(char* a0, char* a1, ulong a2) => default;
    internal static XMLReturnPrintDataSingleton* xmlRetPrintDataSingleton() => ReturnDataSingleton;
    internal static void xmt(LayoutColumnsPage* a0, object a1, BarTender.Managed.LayoutColumnsEventArgs a2) => ReceivePageEvent(a0, a1, a2);
    internal static void xnt(LayoutRowsPage* a0, object a1, BarTender.Managed.LayoutRowsEventArgs a2) => ReceivePageEvent(a0, a1, a2);
    internal static bool xox(DataSourceDataTypeForm* a0, object a1, bool a2) { ReceivePageEvent(a0, a1, a2); return default; }
    internal static string xoz(DataSourceDataTypeForm* a0, object a1, Seagull.Data.Formatting.LegacyFormatterEventArgs a2) { ReceivePageEvent(a0, a1, a2); return default; }
    internal static Seagull.Data.Formatting.DateTimePatternList xpa(DataSourceDataTypeForm* a0, object a1, Seagull.Data.Formatting.LegacyFormatterEventArgs a2) { ReceivePageEvent(a0, a1, a2); return default; }
    internal static void ykd(RecordBlock40A* a0) { }
    internal static void yld(ProductKeyCodeData* a0) { }
    internal static int ynh(CStringList* a0) => default;
    internal static void yon(NativePDFPrinterClrSupport.NativePDFPrinterFileLocationDataSource* a0, object a1, System.EventArgs a2) => ReceivePageEvent(a0, a1, a2);
    internal static void yoo(NativePDFPrinterClrSupport.NativePDFPrinterFileLocationDataSource* a0, object a1, System.EventArgs a2) => ReceivePageEvent(a0, a1, a2);
    internal static void ytj(DataEntryColumnPage* a0, object a1, Seagull.Forms.Controls.ColumnMovedEventArgs a2) => ReceivePageEvent(a0, a1, a2);
    internal static void ytk(DataEntryColumnPage* a0, object a1, object a2) => ReceivePageEvent(a0, a1, a2);
    internal static void ywt(DataEntryPage* a0, object a1, System.EventArgs a2) => ReceivePageEvent(a0, a1, a2);
    internal static void zfs(DotNetPathAwareDropDown* a0, object a1, BarTender.Managed.Controls.DropDownSelectionChangedEventArgs a2) => ReceivePageEvent(a0, a1, a2);
    internal static void zil(CWnd* a0, CDC* a1) { }
    internal static double zim(CDC* a0, int a1) => default;
    internal static CDC* zin(CWnd* a0) => default;
    internal static void zjj(DropdownRecordPickerControlData* a0, SArchive* a1) { }
    internal static void zjk(DropdownRecordPickerControlData* a0, SArchive* a1) { }
    internal static bool zjw(ATL.bp* a0) => default;
    internal static void zlw(DropdownRecordPickerPage* a0, object a1, System.EventArgs a2) => ReceivePageEvent(a0, a1, a2);
    internal static void zng(ErrorHandlingPage* a0, object a1, System.EventArgs a2) => ReceivePageEvent(a0, a1, a2);
    internal static BarTender.Managed.GlobalData.ErrorHandlingPropertyPage zoc(MfcWindowTwo* a0) => default;
    internal static int zqu(uint a0, long a1, NativeStringRef* a2, BarTender.Managed.GlobalData.EGlobalDataResult a3, bool a4) => default;
    internal static AFX_MSGMAP* zsa() => default;
    internal static AFX_MSGMAP* zsp() => default;
    internal static AFX_MSGMAP* ztt() => default;
    internal static int zvo(CComBSTR* a0, char* a1, int a2) => default;
    // The host's table keeps the line styles set on it by row and column, horizontal ones (zxj) and vertical ones (zxd);
    // a line style holds its width (ageo).
    internal static readonly System.Collections.Generic.Dictionary<(System.IntPtr Table, int Row, int Column), System.IntPtr> HorizontalTableLines = new System.Collections.Generic.Dictionary<(System.IntPtr, int, int), System.IntPtr>(), VerticalTableLines = new System.Collections.Generic.Dictionary<(System.IntPtr, int, int), System.IntPtr>();
    internal static System.IntPtr NewLineStyle(int width) { System.IntPtr line = System.Runtime.InteropServices.Marshal.AllocHGlobal(sizeof(LineStyleData)); *(int*)line = width; return line; }
    static LineStyleData* TableLine(System.Collections.Generic.Dictionary<(System.IntPtr, int, int), System.IntPtr> lines, TableView* table, int row, int column) => lines.TryGetValue(((System.IntPtr)table, row, column), out System.IntPtr line) ? (LineStyleData*)line : null;
    internal static LineStyleData* zxd(TableView* a0, int a1, int a2) => TableLine(VerticalTableLines, a0, a1, a2);
    internal static LineStyleData* zxj(TableView* a0, int a1, int a2) => TableLine(HorizontalTableLines, a0, a1, a2);
    internal static bool ShowDataEntryForms(DataEntryEngine* a0, FormatDoc* a1, long a2, bool* a3) => default;
    internal static void OnModuleExit() { }
}
