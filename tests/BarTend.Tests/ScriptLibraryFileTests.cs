/*
 * Exercises BTScriptEditor_ScriptLibraryFile's Rename, GetPreviewImage and Delete on files in a
 * per-test temp folder and on vault paths. The object is built with null and disposed after each
 * test, and each operation reports success as a bool.
 */
using System.Drawing;
using System.IO;
using Xunit;

public unsafe class ScriptLibraryFileTests
{
    readonly string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;

    [Fact]
    public void AFileIsRenamedPreviewedAndDeleted()
    {
        string script = Path.Combine(folder, "a.vbs"), renamed = Path.Combine(folder, "b.vbs"), picture = Path.Combine(folder, "p.png");
        File.WriteAllText(script, "Sub Main\nEnd Sub");
        using (Bitmap bitmap = new Bitmap(20, 10))
        {
            bitmap.Save(picture);
        }
        using (BTScriptEditor_ScriptLibraryFile file = new BTScriptEditor_ScriptLibraryFile(null))
        {
            Assert.True(file.Rename(script, renamed));
            Assert.True(File.Exists(renamed));
            // The source is gone after the first rename, so renaming it again fails; an empty
            // target fails too.
            Assert.False(file.Rename(script, renamed));
            Assert.False(file.Rename(renamed, ""));

            Image image = null;
            // The 20 by 10 bitmap saved as PNG must come back at that size.
            Assert.True(file.GetPreviewImage(picture, ref image));
            Assert.Equal(new Size(20, 10), image.Size);
            Assert.False(file.GetPreviewImage("", ref image));

            Assert.True(file.Delete(renamed));
            Assert.False(File.Exists(renamed));
        }
    }

    [Fact]
    public void AVaultFileIsNotRenamedOrDeletedWithoutAVaultServer()
    {
        using (BTScriptEditor_ScriptLibraryFile file = new BTScriptEditor_ScriptLibraryFile(null))
        {
            Assert.False(file.Rename("vault://server/Scripts/a.vbs", "vault://server/Scripts/b.vbs"));
            Assert.False(file.Delete("vault://server/Scripts/a.vbs"));
            Assert.True(file.Delete(""));
        }
    }
}
