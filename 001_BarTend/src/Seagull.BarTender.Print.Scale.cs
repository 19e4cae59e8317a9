/*
 * Connects native callers to the scale configuration: depot file locations, scale lookup, the
 * setup dialog and the XML settings of a scale control. Both depots are loaded from their files
 * afresh on every call that needs them. A load failure yields null, which makes the public methods
 * return false or do nothing. Settings travel as XML strings, read from native char buffers and
 * written back through AssignNativeString. Initialize, called first by each public method, only
 * sets m_bInitialized.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Seagull.Scales.Configuration;
using Seagull.Scales;

public static partial class ScaleSupport
{
	public static unsafe void SetScalesDepotFileLocation(char* scalesDepotFileLocation)
	{
		ScaleSupport.Initialize();
		// new string(char*) copies up to the first NUL; a null pointer gives an empty string.
		ScalesDepot.FileName = new string(scalesDepotFileLocation);
	}

	public static unsafe void SetScaleModelsDepotFileLocation(char* scaleModelsDepotFileLocation)
	{
		ScaleSupport.Initialize();
		ScaleModelsDepot.FileName = new string(scaleModelsDepotFileLocation);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public static bool GetScaleProperties(string scaleName, ref ScaleDefinition scaleDefinition, ref ScaleModel scaleModel, ref IScale protocol)
	{
		ScaleSupport.Initialize();
		ScalesDepot scalesDepot = ScaleSupport.GetScalesDepot();
		if (scalesDepot != null)
		{
			ScaleModelsDepot scaleModelsDepot = ScaleSupport.GetScaleModelsDepot();
			if (scaleModelsDepot != null)
			{
				return ScaleSupport.GetScaleProperties(scaleName, scalesDepot, scaleModelsDepot, ref scaleDefinition, ref scaleModel, ref protocol);
			}
		}
		return false;
	}

	public static void SetDefaultScaleName(ScaleSettings scaleSettings)
	{
		ScaleSupport.Initialize();
		ScalesDepot scalesDepot = ScaleSupport.GetScalesDepot();
		if (scalesDepot != null && scalesDepot.Scales.Count > 0)
		{
			// The first scale is the default; an empty or unreadable depot leaves the name
			// unchanged.
			scaleSettings.ScaleName = scalesDepot.Scales[0].ScaleName;
		}
	}
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool HasInputControls(char* sXmlData)
	{
		ScaleSupport.Initialize();
		// Null or empty XML has no controls to show.
		if (sXmlData != null && *sXmlData != '\0')
		{
			ScaleSettings scaleSettings = ScaleSettings.Deserialize(new string(sXmlData));
			if (scaleSettings != null && scaleSettings.ScaleAppearanceSettings != null)
			{
				return scaleSettings.ScaleAppearanceSettings.ShowCaptureButton || scaleSettings.ScaleAppearanceSettings.ShowTareButton || scaleSettings.ScaleAppearanceSettings.ShowClearTareWeightButton;
			}
		}
		return false;
	}

	private static void ValidateScalesDepot()
	{
		ScaleSupport.Initialize();
		ScalesDepot scalesDepot = ScaleSupport.GetScalesDepot();
		ScaleModelsDepot scaleModelsDepot = ScaleSupport.GetScaleModelsDepot();
		// The depot is rewritten only when Validate returns false; scaleModelsDepot may be null
		// here.
		if (scalesDepot != null && !scalesDepot.Validate(scaleModelsDepot))
		{
			ScaleSupport.SaveScalesDepot(scalesDepot);
		}
	}

	private static bool m_bInitialized = false;

	private static void Initialize() { m_bInitialized = true; }

	/// <summary>
	/// Read from the depot file on each call; null when the file cannot be read.
	/// </summary>
	private static ScalesDepot GetScalesDepot()
	{
		try
		{
			return ScalesDepot.Load(ScalesDepot.FileName);
		}
		catch (System.Exception)
		{
			return null;
		}
	}

	private static ScaleModelsDepot GetScaleModelsDepot()
	{
		try
		{
			return ScaleModelsDepot.Load(ScaleModelsDepot.FileName);
		}
		catch (System.Exception)
		{
			return null;
		}
	}

	private static void SaveScalesDepot(ScalesDepot scalesDepot)
	{
		scalesDepot.Save(ScalesDepot.FileName);
	}

	private static bool GetScaleProperties(string scaleName, ScalesDepot scalesDepot, ScaleModelsDepot scaleModelsDepot, ref ScaleDefinition scaleDefinition, ref ScaleModel scaleModel, ref IScale protocol)
	{
		// The scale is found by name, then its model by the scale's ModelName; a missing scale or
		// model gives false. Example: scale A names model M, but the models depot has no M, so the
		// result is false.
		ScaleDefinition definition = scalesDepot.Scales.Find(scale => scale.ScaleName == scaleName);
		ScaleModel model = definition == null ? null : scaleModelsDepot.Models.Find(candidate => candidate.ModelName == definition.ModelName);
		if (model == null)
		{
			return false;
		}
		// The ref outputs are written only on success, so on false they keep the caller's values.
		scaleDefinition = definition;
		scaleModel = model;
		protocol = model.CreateProtocol();
		return true;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool ShowScaleSetupDialog(HWND__* parent, NativeStringRef* selectedScaleName)
	{
		ScaleSupport.Initialize();
		ScaleSetupDialog dialog = new ScaleSetupDialog();
		dialog.SelectedScaleName = new string(Module1.GetNativeStringBuffer(selectedScaleName));
		// Cancelling returns false and leaves the native name as it was.
		if (!dialog.ShowDialog(new System.IntPtr(parent)))
		{
			return false;
		}
		ScaleSupport.AssignNativeString(selectedScaleName, dialog.SelectedScaleName);
		return true;
	}

	/// <summary>
	/// The settings XML of a new scale control: default appearance, the depot's first scale.
	/// </summary>
	public static unsafe void GetDefaultControlXmlData(NativeStringRef* sXmlData)
	{
		ScaleSupport.Initialize();
		ScaleSettings scaleSettings = new ScaleSettings();
		scaleSettings.ScaleAppearanceSettings = new ScaleAppearanceSettings();
		ScaleSupport.SetDefaultScaleName(scaleSettings);
		ScaleSupport.AssignNativeString(sXmlData, scaleSettings.Serialize());
	}

	/// <summary>
	/// A control whose scale is not in the depot is pointed at the default scale; true when the
	/// settings XML changed.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe bool AutoSelectScale(NativeStringRef* sXmlData)
	{
		ScaleSupport.Initialize();
		ScalesDepot scalesDepot = ScaleSupport.GetScalesDepot();
		// Nothing changes when the depot cannot be loaded or when Module1.aedp reports true for
		// the buffer.
		if (Module1.aedp((NativeCharBuffer*)sXmlData) || scalesDepot == null)
		{
			return false;
		}
		ScaleSettings scaleSettings = ScaleSettings.Deserialize(new string(Module1.GetNativeStringBuffer(sXmlData)));
		string scaleName = scaleSettings.ScaleName;
		if (scalesDepot.Scales.Exists(scale => scale.ScaleName == scaleName))
		{
			return false;
		}
		ScaleSupport.SetDefaultScaleName(scaleSettings);
		// Example: scale Old is missing from a depot holding S1 and S2, so it becomes S1 and the
		// XML is rewritten. With an empty depot the name stays Old and false is returned.
		if (scaleSettings.ScaleName == scaleName)
		{
			return false;
		}
		ScaleSupport.AssignNativeString(sXmlData, scaleSettings.Serialize());
		return true;
	}

	private static unsafe void AssignNativeString(NativeStringRef* target, string text)
	{
		// Pinning keeps the string's characters in place while the native side reads them; the
		// pointer is valid only inside this block.
		fixed (char* chars = text)
		{
			Module1.AssignNativeString(target, chars);
		}
	}
}
