using System;
using System.Drawing;

static partial class Program
{
    // Script library files. scriptfile rename <name> <new name> | delete <name> | preview <file> <image file to write>
    // A name that is a URI other than a file path is a vault file.
    static unsafe void ScriptFile(string[] args)
    {
        using (BTScriptEditor_ScriptLibraryFile file = new BTScriptEditor_ScriptLibraryFile(null))
        {
            switch (args[0])
            {
                case "rename":
                    Console.WriteLine($"rename {args[1]} to {args[2]}: {file.Rename(args[1], args[2])}");
                    break;
                case "delete":
                    Console.WriteLine($"delete {args[1]}: {file.Delete(args[1])}");
                    break;
                case "preview":
                    Image image = null;
                    bool read = file.GetPreviewImage(args[1], ref image);
                    Console.WriteLine($"preview of {args[1]}: {read}, {image?.Width}x{image?.Height}");
                    image?.Save(args[2]);
                    break;
            }
        }
    }
}
