/*
 * Turns a native template string into script assistant text by swapping placeholder stubs for
 * lists of names the host supplies. GetText drives it: with a format document it fills the
 * database field, shared data source, global data field and template object stubs, and without one
 * it deletes the six data stubs. Every step rewrites _data in place. Resource localization runs
 * last because the template object lines carry $key$ tokens that only it resolves.
 * _objectPropertiesList is rebuilt for each template object and supplies those tokens.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BarTender.Managed;

    internal partial class ScriptAssistantDataFormatter
    {
		/// <summary>
		/// Working text; each replacement step reads and overwrites it, so GetText's result
		/// reflects all earlier steps.
		/// </summary>
		private string _data;

		/// <summary>
		/// A SortedList, so each object's property lines come out ordered by property name, not
		/// insertion order.
		/// </summary>
		private IDictionary _objectPropertiesList;

		private unsafe FormatDoc* _pFormatDoc;

		/// <summary>
		/// Zero selects the short property list in InitializeObjectPropertiesList; any other value
		/// selects the full list.
		/// </summary>
		private int _helpSource;

		private unsafe IRecordSetBridge* _pIRecordSetBridge;

		public unsafe ScriptAssistantDataFormatter(FormatDoc* pFormatDoc, NativeStringRef* data, int helpSource)
		{
			this._pFormatDoc = pFormatDoc;
			// Copies the native characters into a managed string so later replacements never touch
			// native memory.
			this._data = new string(Module1.aedi((NativeCharBuffer*)data));
			this._helpSource = helpSource;
		}

		public unsafe string GetText()
		{
			if (this._pFormatDoc != (FormatDoc*)null)
			{
				// Order matters only for the last step: ReplaceTemplateObjects must run before
				// ReplaceResourceStrings, which GetText calls afterwards.
				this.ReplaceDatabaseFields();
				this.ReplaceSharedDataSources();
				this.ReplaceGlobalDataFields();
				this.ReplaceTemplateObjects();
			}
			else
			{
                // With no document there are no names to list, so the data stubs are removed
                // outright rather than filled.
                this._data = this._data.Replace(m_dbFieldStub, string.Empty);
                this._data = this._data.Replace(m_referenceFieldStub, string.Empty);
                this._data = this._data.Replace(m_sharedDSStub, string.Empty);
                this._data = this._data.Replace(m_referenceShareDSStub, string.Empty);
                this._data = this._data.Replace(m_globalDataFieldStub, string.Empty);
                this._data = this._data.Replace(m_referenceGlobalDataFieldStub, string.Empty);
			}
			// Runs in both branches, so resource tokens are resolved even when no document is
			// present.
			this.ReplaceResourceStrings();
			return this._data;
		}

        private void ReplaceResourceStrings()
		{
			string empty;
            var resources = ManagedStrings.GetAllStrings();
            string key;
            var enumerator = resources.Keys.GetEnumerator();
			// The MoveNext guard skips the loop entirely when there are no resources.
			if (enumerator.MoveNext())
			{
				do
				{
					key = enumerator.Current;
                    empty = "$";
					string oldValue;
                    // For key "IdsScriptAssistant_ObjectName" this builds
                    // "$IdsScriptAssistant_ObjectName$", replaced everywhere by that resource's
                    // text; replacements follow the dictionary's enumeration order, so a value
                    // containing another $key$ is resolved only if that key comes later.
                    oldValue = empty + key + empty;
                    this._data = this._data.Replace(oldValue, resources[key]);
				}
				while (enumerator.MoveNext());
			}
		}

        private void InitializeObjectPropertiesList(int objectType)
		{
			// A fresh list each call, so properties from the previous template object never carry
			// over.
			this._objectPropertiesList = new SortedList();
			// These type-specific entries are added before the help source check and survive in
			// both branches.
			if (objectType == 8192)
			{
				this._objectPropertiesList["EncodedValue"] = "IdsScriptAssistant_RFIDEncodedValue";
			}
			else if (objectType == 1)
			{
				this._objectPropertiesList["HumanReadableValue"] = "IdsScriptAssistant_BarCodeHRValue";
			}
			if (this._helpSource == 0)
			{
				this._objectPropertiesList["Name"] = "IdsScriptAssistant_ObjectName";
				this._objectPropertiesList["Type"] = "IdsScriptAssistant_ObjectType";
				// Example: type 1 with help source 0 yields four entries, HumanReadableValue,
				// Name, Type and Value.
				if ((objectType == 2) || (objectType == 1) || (objectType == 8192) || (objectType == 0x400001))
				{
					this._objectPropertiesList["Value"] = "IdsScriptAssistant_ObjectValue";
				}
			}
			else
			{
				// Indexer assignment overwrites, so re-adding Value or Name for a type already set
				// causes no duplicate-key error.
				this._objectPropertiesList["BarCodeColor"] = "IdsScriptAssistant_ObjectPropertyBarCodeColor";
				this._objectPropertiesList["Comment"] = "IdsScriptAssistant_ObjectPropertyComment";
				this._objectPropertiesList["CornerRadius"] = "IdsScriptAssistant_ObjectPropertyCornerRadius";
				this._objectPropertiesList["DoNotPrint"] = "IdsScriptAssistant_ObjectPropertyDoNotPrint";
				this._objectPropertiesList["FillColor"] = "IdsScriptAssistant_ObjectPropertyFillColor";
				this._objectPropertiesList["FontBold"] = "IdsScriptAssistant_ObjectPropertyFontBold";
				this._objectPropertiesList["FontItalic"] = "IdsScriptAssistant_ObjectPropertyFontItalic";
				this._objectPropertiesList["FontName"] = "IdsScriptAssistant_ObjectPropertyFontName";
				this._objectPropertiesList["FontScale"] = "IdsScriptAssistant_ObjectPropertyFontScale";
				this._objectPropertiesList["FontScript"] = "IdsScriptAssistant_ObjectPropertyFontScript";
				this._objectPropertiesList["FontSize"] = "IdsScriptAssistant_ObjectPropertyFontSize";
				this._objectPropertiesList["FontStrikeout"] = "IdsScriptAssistant_ObjectPropertyFontStrikeout";
				this._objectPropertiesList["FontUnderline"] = "IdsScriptAssistant_ObjectPropertyFontUnderline";
				this._objectPropertiesList["FontWeight"] = "IdsScriptAssistant_ObjectPropertyFontWeight";
				this._objectPropertiesList["Height"] = "IdsScriptAssistant_ObjectPropertyHeight";
				this._objectPropertiesList["Length"] = "IdsScriptAssistant_ObjectPropertyLength";
				this._objectPropertiesList["LineColor"] = "IdsScriptAssistant_ObjectPropertyLineColor";
				this._objectPropertiesList["LineEndX"] = "IdsScriptAssistant_ObjectPropertyLineEndX";
				this._objectPropertiesList["LineEndY"] = "IdsScriptAssistant_ObjectPropertyLineEndY";
				this._objectPropertiesList["LineStartX"] = "IdsScriptAssistant_ObjectPropertyLineStartX";
				this._objectPropertiesList["LineStartY"] = "IdsScriptAssistant_ObjectPropertyLineStartY";
				this._objectPropertiesList["LineThickness"] = "IdsScriptAssistant_ObjectPropertyLineThickness";
				this._objectPropertiesList["MirrorHorizontal"] = "IdsScriptAssistant_ObjectPropertyMirrorHorizontal";
				this._objectPropertiesList["MirrorVertical"] = "IdsScriptAssistant_ObjectPropertyMirrorVertical";
				this._objectPropertiesList["Name"] = "IdsScriptAssistant_ObjectName";
				this._objectPropertiesList["PercentHeight"] = "IdsScriptAssistant_ObjectPropertyPercentHeight";
				this._objectPropertiesList["PercentWidth"] = "IdsScriptAssistant_ObjectPropertyPercentWidth";
				this._objectPropertiesList["PicturePath"] = "IdsScriptAssistant_ObjectPropertyPicturePath";
				this._objectPropertiesList["PreserveAspectRatio"] = "IdsScriptAssistant_ObjectPropertyPreserveAspectRatio";
				this._objectPropertiesList["PrintVisibility"] = "IdsScriptAssistant_ObjectPropertyPrintVisibility";
				this._objectPropertiesList["RotationAngle"] = "IdsScriptAssistant_ObjectPropertyRotationAngle";
				this._objectPropertiesList["TextBackgroundColor"] = "IdsScriptAssistant_ObjectPropertyTextBackgroundColor";
				this._objectPropertiesList["TextColor"] = "IdsScriptAssistant_ObjectPropertyTextColor";
				this._objectPropertiesList["Type"] = "IdsScriptAssistant_ObjectType";
				this._objectPropertiesList["Value"] = "IdsScriptAssistant_ObjectValue";
				this._objectPropertiesList["Width"] = "IdsScriptAssistant_ObjectPropertyWidth";
				this._objectPropertiesList["X"] = "IdsScriptAssistant_ObjectPropertyX";
				this._objectPropertiesList["Y"] = "IdsScriptAssistant_ObjectPropertyY";
			}
		}

        private const string m_dbFieldStub = "%BarTender_DbFieldStub%";
        private const string m_referenceFieldStub = "%BarTender_ReferenceFieldStub%";
        private const string m_sharedDSStub = "%BarTender_SharedDsStub%";
        private const string m_referenceShareDSStub = "%BarTender_ReferenceSharedDsStub%";
        private const string m_globalDataFieldStub = "%BarTender_GlobalDataFieldStub%";
        private const string m_referenceGlobalDataFieldStub = "%BarTender_ReferenceGlobalDataFieldStub%";
        private const string m_TemplateObjectsStub = "%BarTender_TemplateObjectsStub%";

        /// <summary>
        /// Each stub pair is filled with the document's names, one a line, as the host lists them.
        /// </summary>
        private void ReplaceDatabaseFields()
        {
            List<string> fieldNames = null;
            List<string> fieldTypes = null;
            // Both lists start null; if the host leaves fieldNames null, ReplaceStubs writes empty
            // text.
            Module1.GetDatabaseFieldNames(ref fieldNames, ref fieldTypes);
            this.ReplaceStubs(m_dbFieldStub, m_referenceFieldStub, fieldNames);
        }

        private void ReplaceSharedDataSources()
        {
            // The host's name list goes straight to ReplaceStubs; a null list clears both stubs.
            this.ReplaceStubs(m_sharedDSStub, m_referenceShareDSStub, Module1.GetNamedDataSourceNames());
        }

        private unsafe void ReplaceGlobalDataFields()
        {
            // Needs the format document, which GetText checks for null before calling this.
            this.ReplaceStubs(m_globalDataFieldStub, m_referenceGlobalDataFieldStub, Module1.GetGlobalDataFieldNames(this._pFormatDoc));
        }

        /// <summary>
        /// One line for each property of each template object, with the property's description as
        /// a $key$ token that ReplaceResourceStrings localizes afterwards.
        /// </summary>
        private unsafe void ReplaceTemplateObjects()
        {
            List<string> lines = new List<string>();
            Dictionary<string, int> templateObjects = Module1.GetTemplateObjects(this._pFormatDoc);
            // A null dictionary leaves lines empty, so the stub is replaced with an empty string.
            if (templateObjects != null)
            {
                foreach (KeyValuePair<string, int> templateObject in templateObjects)
                {
                    // Rebuilds the property list for this object's type before its lines are
                    // written.
                    this.InitializeObjectPropertiesList(templateObject.Value);
                    foreach (DictionaryEntry property in this._objectPropertiesList)
                    {
                        // Example: object "Text1" of type 1 with help source 0 gives
                        // "Text1.HumanReadableValue: $IdsScriptAssistant_BarCodeHRValue$".
                        lines.Add(templateObject.Key + "." + property.Key + ": $" + property.Value + "$");
                    }
                }
            }
            this._data = this._data.Replace(m_TemplateObjectsStub, string.Join(Environment.NewLine, lines));
        }

        private void ReplaceStubs(string stub, string referenceStub, List<string> names)
        {
            // Names ["A", "B"] become "A", a newline, then "B"; a null or empty list gives an
            // empty string.
            string text = (names == null) ? string.Empty : string.Join(Environment.NewLine, names);
            this._data = this._data.Replace(stub, text);
            // Every occurrence of both stubs receives the same text.
            this._data = this._data.Replace(referenceStub, text);
        }
    }
