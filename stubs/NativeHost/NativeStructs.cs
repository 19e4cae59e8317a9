// Stand-in for the native host's opaque types that 001 names (plain structs; the host owns their real layout).
public enum __enative_startup_state { __uninitialized }
/// <summary>
/// Most host types here are opaque structs that hold only a private eight-byte fixed buffer
/// (sixteen bytes for _GUID), while a few carry real members. DbConfigurationInfo and tagLOGFONTW
/// expose plain fields; ObjectData, RichTextDotNetView and SSecurityCenterSupport nest enums.
/// CppRuntime nests the module-load exception types and a ModuleUninitializer singleton.
/// ScopedSecurityContext hands its own address to Module1's begin function when constructed and to
/// the end function on Dispose. tagLOGFONTW is sequential with Unicode characters and a
/// 32-character face name buffer, the shape of the Win32 LOGFONTW structure.
/// </summary>
public unsafe struct __POSITION { fixed byte _[8]; }
public unsafe struct _GUID { fixed byte _[16]; }
public unsafe struct _SYSTEMTIME { fixed byte _[8]; }
public unsafe struct _variant_t { fixed byte _[8]; }
public unsafe struct ActivationWizardDialog { fixed byte _[8]; }
public unsafe struct ActivationWizardPage { fixed byte _[8]; }
public unsafe struct AFX_MSGMAP { fixed byte _[8]; }
public unsafe struct AppData { fixed byte _[8]; }
public unsafe struct BarcodeBrowser { fixed byte _[8]; }
public unsafe struct BTDataNavigator { fixed byte _[8]; }
public unsafe struct BtFillOptionsForm { fixed byte _[8]; }
public unsafe struct BtFillOptionsPageManaged { fixed byte _[8]; }
public unsafe struct BTLocationManager { fixed byte _[8]; }
public unsafe struct BtScriptEditorDialog { fixed byte _[8]; }
public unsafe struct BTSymbolButton { fixed byte _[8]; }
public unsafe struct BufferBlock { fixed byte _[8]; }
public unsafe struct CalendarControlData { fixed byte _[8]; }
public unsafe struct CallbackHandleSlot { fixed byte _[8]; }
public unsafe struct CArchive { fixed byte _[8]; }
public unsafe struct CButton { fixed byte _[8]; }
public unsafe struct CCmdUI { fixed byte _[8]; }
public unsafe struct CComBSTR { fixed byte _[8]; }
public unsafe struct CDataExchange { fixed byte _[8]; }
public unsafe struct CDC { fixed byte _[8]; }
public unsafe struct CharacterFilterHolder { fixed byte _[8]; }
public unsafe struct CharacterFilterTransformFormBridge { fixed byte _[8]; }
public unsafe struct CheckboxControlData { fixed byte _[8]; }
public unsafe struct ClipArtBrowser { fixed byte _[8]; }
public unsafe struct CMapStringToString { fixed byte _[8]; }
public unsafe struct CObject { fixed byte _[8]; }
public unsafe struct CObList { fixed byte _[8]; }
public unsafe struct ColorPickerButton { fixed byte _[8]; }
public unsafe struct ColumnInfo { fixed byte _[8]; }
public unsafe struct ColumnManager { fixed byte _[8]; }
public unsafe struct ColumnsProxyHolder { fixed byte _[8]; }
public unsafe struct ConfigBlock { fixed byte _[8]; }
public unsafe struct ControlView { fixed byte _[8]; }
public unsafe struct CopiesData { fixed byte _[8]; }
public unsafe struct CopySharedDsMap { fixed byte _[8]; }
public unsafe struct CornerInfo { fixed byte _[8]; }
public unsafe struct CornersPage { fixed byte _[8]; }
public unsafe struct CounterHandleSlot { fixed byte _[8]; }
public unsafe struct CounterTableHandleSlot { fixed byte _[8]; }
public unsafe struct CPoint { fixed byte _[8]; }
// The C++ runtime's module support (load errors, unload handlers, progress states).
public unsafe struct CppRuntime
{
    fixed byte _[8];
    public unsafe struct LanguageSupport { fixed byte _[8]; }
    public struct ThisModule { }
    public class ModuleLoadException : System.Exception
    {
        public ModuleLoadException(string message) : base(message) { }
        public ModuleLoadException(string message, System.Exception innerException) : base(message, innerException) { }
    }
    public class ModuleLoadExceptionHandlerException : ModuleLoadException
    {
        public ModuleLoadExceptionHandlerException(string message, System.Exception innerException, System.Exception nestedException) : base(message, innerException) { NestedException = nestedException; }
        public System.Exception NestedException { get; }
    }
    public class ModuleUninitializer
    {
        public static readonly ModuleUninitializer _ModuleUninitializer = new ModuleUninitializer();
        // Runs the handler when the domain goes away (the default domain only exits with the process).
        public void AddHandler(System.EventHandler handler)
        {
            if (System.AppDomain.CurrentDomain.IsDefaultAppDomain()) System.AppDomain.CurrentDomain.ProcessExit += handler;
            else System.AppDomain.CurrentDomain.DomainUnload += handler;
        }
    }
    public static class Progress
    {
        public enum State { BeforeConstruction }
    }
}
public unsafe struct CPropertyPage { fixed byte _[8]; }
public unsafe struct CPtrList { fixed byte _[8]; }
public unsafe struct CRect { fixed byte _[8]; }
public unsafe struct CRuntimeClass { fixed byte _[8]; }
public unsafe struct CStringArray { fixed byte _[8]; }
public unsafe struct CStringList { fixed byte _[8]; }
public unsafe struct CTime { fixed byte _[8]; }
public unsafe struct CWnd { fixed byte _[8]; }
public unsafe struct DataEntryEngine { fixed byte _[8]; }
public unsafe struct DataEntryHandle { fixed byte _[8]; }
public unsafe struct DataSourceHandle { fixed byte _[8]; }
public unsafe struct DataSourceHandleSlot { fixed byte _[8]; }
public unsafe struct DataTypeProxyHolder { fixed byte _[8]; }
public unsafe struct DataValuesHandle { fixed byte _[8]; }
public unsafe struct DatePickerControlData { fixed byte _[8]; }
public unsafe struct DateTimeFormatterHandle { fixed byte _[8]; }
public unsafe struct DateTimeOffsetData { fixed byte _[8]; }
// The host's database configuration flags, as the DbConfigurationInfoEx_Set* functions write them.
public struct DbConfigurationInfo
{
    public bool IsStatic, IsMultiRecordSet, ReliesOnDatabaseCredentials, AllowLiteralPages, FieldNamesLocalizable, AllowSimplifiedXPath;
    public bool SupportSubItems, HasCustomCommand, DynamicFieldGeneration, HasMultipleTableMap;
    public int RecordsPerLabelMin;
}
public unsafe struct DbFieldData { fixed byte _[8]; }
public unsafe struct DbFieldNamePage { fixed byte _[8]; }
public unsafe struct DesignLayerData { fixed byte _[8]; }
public unsafe struct DfWizardPageSelectGlobalDataField { fixed byte _[8]; }
public unsafe struct DialogAssocMap
{
    fixed byte _[8];
    public unsafe struct CAssoc { fixed byte _[8]; }
}
public unsafe struct DialogView { fixed byte _[8]; }
public unsafe struct DocumentDatabaseConnectionManager { fixed byte _[8]; }
public unsafe struct DocumentMetadata { fixed byte _[8]; }
public unsafe struct DocumentMetadataControl { fixed byte _[8]; }
public unsafe struct DocumentMetadataHandle { fixed byte _[8]; }
public unsafe struct DotNetDfWizardPage { fixed byte _[8]; }
public unsafe struct DropDownHandle { fixed byte _[8]; }
public unsafe struct DropdownRecordPickerControlData { fixed byte _[8]; }
public unsafe struct DynamicLayoutProxyHolder { fixed byte _[8]; }
public unsafe struct EventProxyHolder { fixed byte _[8]; }
public unsafe struct FieldList { fixed byte _[8]; }
public unsafe struct FieldNameVector { fixed byte _[8]; }
public unsafe struct FillStyleData { fixed byte _[8]; }
public unsafe struct FormatDoc { fixed byte _[8]; }
public unsafe struct FormatOptionsGeneralPage { fixed byte _[8]; }
public unsafe struct FormatOptionsMetadataPage { fixed byte _[8]; }
public unsafe struct GcHandleSlot { fixed byte _[8]; }
public unsafe struct GCHandleSlot { fixed byte _[8]; }
public unsafe struct GcHandleSlot2 { fixed byte _[8]; }
public unsafe struct GeoNamesDataBridge { fixed byte _[8]; }
public unsafe struct GlobalDataFieldPage { fixed byte _[8]; }
public unsafe struct HandleHolder { fixed byte _[8]; }
public unsafe struct HICON__ { fixed byte _[8]; }
public unsafe struct HWND__ { fixed byte _[8]; }
public unsafe struct ImageCapturePage { fixed byte _[8]; }
public unsafe struct IpAddressHandle { fixed byte _[8]; }
public unsafe struct IRecordSetBridge { fixed byte _[8]; }
public unsafe struct IVerifierJob { fixed byte _[8]; }
public unsafe struct LabelFormatRevisionLogDialog { fixed byte _[8]; }
public unsafe struct LayerAssocMap
{
    fixed byte _[8];
    public unsafe struct CAssoc { fixed byte _[8]; }
}
public unsafe struct LayerListCtrl { fixed byte _[8]; }
public unsafe struct LayoutView { fixed byte _[8]; }
public unsafe struct LicensingClientHandle { fixed byte _[8]; }
public unsafe struct LineStyleData { fixed byte _[8]; }
public unsafe struct ListItemData { fixed byte _[8]; }
public unsafe struct LocationHandle { fixed byte _[8]; }
public unsafe struct MfcAdapterRef { fixed byte _[8]; }
public unsafe struct MfcControlRef { fixed byte _[8]; }
public unsafe struct MfcWindowOne { fixed byte _[8]; }
public unsafe struct MfcWindowRef { fixed byte _[8]; }
public unsafe struct MfcWindowThree { fixed byte _[8]; }
public unsafe struct MfcWindowTwo { fixed byte _[8]; }
public unsafe struct ModifyPropertyPage { fixed byte _[8]; }
public unsafe struct ModifyRFIDPage { fixed byte _[8]; }
public unsafe struct MutexHandleSlot { fixed byte _[8]; }
public unsafe struct NativeCharBuffer { fixed byte _[8]; }
public unsafe struct NativeDialogHandle { fixed byte _[8]; }
public unsafe struct NativeLocationHandle { fixed byte _[8]; }
public unsafe struct NativePageHandle { fixed byte _[8]; }
public unsafe struct NativeScriptDialogHandle { fixed byte _[8]; }
public unsafe struct NativeScriptEditorHandle { fixed byte _[8]; }
public unsafe struct NativeSymbolDialogHandle { fixed byte _[8]; }
public unsafe struct nb { fixed byte _[8]; }
public unsafe struct nk { fixed byte _[8]; }
public unsafe struct NumberControlData { fixed byte _[8]; }
public unsafe struct NumericFormatterHandle { fixed byte _[8]; }
public unsafe struct NumericRangeCheckingTransformDialog { fixed byte _[8]; }
public unsafe struct ObjectData
{
    fixed byte _[8];
    public enum SizeSupport { WidthVariable, WidthOnly }
    public enum SizeMode { Custom }
    public enum BackgroundMode { Automatic }
}
public unsafe struct ObjectDisplayProperties { fixed byte _[8]; }
public unsafe struct ObjectListHandle { fixed byte _[8]; }
public unsafe struct ObjectView { fixed byte _[8]; }
public unsafe struct PaginatorHolder { fixed byte _[8]; }
public unsafe struct PathItemInfo { fixed byte _[8]; }
public unsafe struct Pen { fixed byte _[8]; }
public unsafe struct PerformancePublisher { fixed byte _[8]; }
public unsafe struct PerformanceSeagullPTFData { fixed byte _[8]; }
public unsafe struct PictureFormatData { fixed byte _[8]; }
public unsafe struct PointerListA { fixed byte _[8]; }
public unsafe struct PointerListC { fixed byte _[8]; }
public unsafe struct PrintCopiesData { fixed byte _[8]; }
public unsafe struct PrinterCodeTemplateSetting { fixed byte _[8]; }
public unsafe struct PrinterNameHandleSlot { fixed byte _[8]; }
public unsafe struct PrinterTemplatePrintSystemOptionsPage { fixed byte _[8]; }
public unsafe struct PrintVerifierPage { fixed byte _[8]; }
public unsafe struct PromptEntryControlData { fixed byte _[8]; }
public unsafe struct PropertyPageHandle { fixed byte _[8]; }
public unsafe struct RadioButtonControlData { fixed byte _[8]; }
public unsafe struct RecordBlock40A { fixed byte _[8]; }
public unsafe struct RecordPickerControlData { fixed byte _[8]; }
public unsafe struct RecordPickerHandle { fixed byte _[8]; }
public unsafe struct RecordPickerPageHandleSlot { fixed byte _[8]; }
public unsafe struct RecordSetBridge { fixed byte _[8]; }
public unsafe struct RecordSetHandle { fixed byte _[8]; }
public unsafe struct RegistrationInfo1Page { fixed byte _[8]; }
public unsafe struct RfidSecurityHandleSlot { fixed byte _[8]; }
public unsafe struct RFIDSecurityPage { fixed byte _[8]; }
public unsafe struct RichTextDotNetView
{
    fixed byte _[8];
    public enum UpdateLevel { UpdateNone, UpdateAutoSize, UpdateContent, UpdateDisplay }
}
public unsafe struct RowsProxyHolder { fixed byte _[8]; }
public unsafe struct SArchive { fixed byte _[8]; }
public unsafe struct SBitmapButton { fixed byte _[8]; }
public unsafe struct ScalePage { fixed byte _[8]; }
public unsafe struct SCheckBox { fixed byte _[8]; }
// The host's security scope object: a transaction from construction to Dispose.
public unsafe struct ScopedSecurityContext : System.IDisposable
{
    fixed byte _[8];
    public ScopedSecurityContext() { fixed (ScopedSecurityContext* p = &this) Module1.BeginScopedSecurityTransaction(p); }
    public void Dispose() { fixed (ScopedSecurityContext* p = &this) Module1.EndScopedSecurityTransaction(p); }
}
public unsafe struct ScreenDataPage { fixed byte _[8]; }
public unsafe struct ScriptEditorEngine { fixed byte _[8]; }
public unsafe struct ScriptEditorEngine_PCT { fixed byte _[8]; }
public unsafe struct ScriptPageHandleSlot { fixed byte _[8]; }
public unsafe struct SEdit { fixed byte _[8]; }
public unsafe struct SelectLicensingServicePage { fixed byte _[8]; }
public unsafe struct SerializedCopiesData { fixed byte _[8]; }
public unsafe struct ServiceInfoHandle { fixed byte _[8]; }
public unsafe struct ServiceListHandle { fixed byte _[8]; }
public unsafe struct SettingsHandleSlot { fixed byte _[8]; }
public unsafe struct SImage { fixed byte _[8]; }
public unsafe struct SIntEdit { fixed byte _[8]; }
public unsafe struct SMsgTargetDataServices { fixed byte _[8]; }
public unsafe struct SObject { fixed byte _[8]; }
public unsafe struct SPropertyPage { fixed byte _[8]; }
public unsafe struct SRadioButton { fixed byte _[8]; }
public unsafe struct SRichEdit { fixed byte _[8]; }
public unsafe struct SRichEditPad { fixed byte _[8]; }
public unsafe struct SSecurityCenterSupport
{
    fixed byte _[8];
    public enum SecurityPermission { ModifySecurityWindowsUAC, ModifyPrintingFeaturesFullUAC }
    public enum InteractiveType { ShowMessage, ModalPromptUserAccountControlSecurity, Interactive }
}
public unsafe struct StringHandleSlot { fixed byte _[8]; }
public unsafe struct su { fixed byte _[8]; }
public unsafe struct sw { fixed byte _[8]; }
public unsafe struct sx { fixed byte _[8]; }
public unsafe struct SXmlString { fixed byte _[8]; }
public unsafe struct sy { fixed byte _[8]; }
public unsafe struct SymbolFormHandle { fixed byte _[8]; }
public unsafe struct ta { fixed byte _[8]; }
public unsafe struct TableDataFieldNamePage { fixed byte _[8]; }
public unsafe struct TableDataHandle { fixed byte _[8]; }
public unsafe struct TableLayoutPage { fixed byte _[8]; }
public unsafe struct TablePaginatorBridge { fixed byte _[8]; }
public unsafe struct TableRecordData { fixed byte _[8]; }
public unsafe struct TableView { fixed byte _[8]; }
public unsafe struct tagCREATESTRUCTW { fixed byte _[8]; }
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
public unsafe struct tagLOGFONTW
{
    public int lfHeight, lfWidth, lfEscapement, lfOrientation, lfWeight;
    public byte lfItalic, lfUnderline, lfStrikeOut, lfCharSet, lfOutPrecision, lfClipPrecision, lfQuality, lfPitchAndFamily;
    public fixed char lfFaceName[32];
}
public unsafe struct tagMSG { fixed byte _[8]; }
public unsafe struct tagPOINT { fixed byte _[8]; }
public unsafe struct tagRECT { fixed byte _[8]; }
public unsafe struct tagVARIANT { fixed byte _[8]; }
public unsafe struct tb { fixed byte _[8]; }
public unsafe struct tc { fixed byte _[8]; }
public unsafe struct td { fixed byte _[8]; }
public unsafe struct tf { fixed byte _[8]; }
public unsafe struct TimePickerControlData { fixed byte _[8]; }
public unsafe struct tj { fixed byte _[8]; }
public unsafe struct tl { fixed byte _[8]; }
public unsafe struct tn { fixed byte _[8]; }
public unsafe struct to { fixed byte _[8]; }
public unsafe struct ts { fixed byte _[8]; }
public unsafe struct TupleListHandle { fixed byte _[8]; }
public unsafe struct ud { fixed byte _[8]; }
public unsafe struct uj { fixed byte _[8]; }
public unsafe struct ul { fixed byte _[8]; }
public unsafe struct un { fixed byte _[8]; }
public unsafe struct UnitPoint { fixed byte _[8]; }
public unsafe struct UnmanagedClientHandle { fixed byte _[8]; }
public unsafe struct uo { fixed byte _[8]; }
public unsafe struct up { fixed byte _[8]; }
public unsafe struct ValueMap { fixed byte _[8]; }
public unsafe struct VerifierDriverHandleSlot { fixed byte _[8]; }
public unsafe struct VerifierInteropHandleSlot { fixed byte _[8]; }
public unsafe struct VerifierJob { fixed byte _[8]; }
public unsafe struct WinFormsControlRef { fixed byte _[8]; }
public unsafe struct WinFormsDataEntryControl { fixed byte _[8]; }
public unsafe struct WinFormsEventsRef { fixed byte _[8]; }
public unsafe struct XMLReturnPrintDataSingleton { fixed byte _[8]; }
