// Stand-in for the maker's managed library namespace Seagull.Editors.Script: plain shapes of what 001 calls; host-side answers return defaults.
namespace Seagull.Editors.Script
{
    public interface IFileBrowser { }
    public interface IScriptLibraryFile { }
    public class ScriptDocumentFolder { }
    public class ScriptDocumentItem
    {
        public enum ScriptDocumentItemType {  }
    }
    public class ScriptEditor { }
    public class ScriptEditorEventArgs { }
}
