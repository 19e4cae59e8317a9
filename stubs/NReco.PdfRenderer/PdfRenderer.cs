// Stand-in for the NReco PDF renderer (not served by NuGet): renders and reads PDFs by handing on to
// poppler's pdftoppm and pdfinfo (Debian poppler-utils).
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;

namespace NReco.PdfRenderer
{
    /// <summary>
    /// Each page gets its own pdftoppm run, which writes a GUID-named file beside the target that
    /// is then moved over it; the in-memory overload goes through a temporary PNG that it deletes,
    /// and the all-pages overload first takes the page count from pdfinfo's Pages: line.
    /// Poppler.Run throws InvalidOperationException carrying stderr when a tool exits nonzero.
    /// </summary>
    public enum ImageFormat { Png, Jpeg, Tiff }

    public class PdfToImageConverter
    {
        public int Dpi { get; set; } = 150;
        public bool EnableAntiAliasing { get; set; }
        public bool EnableVectorAntiAliasing { get; set; }

        /// <summary>Renders one page (from 1) into the given image file.</summary>
        public void GenerateImage(string pdfFile, int pageNumber, ImageFormat format, string outputImageFile)
        {
            string output = Poppler.Local(outputImageFile);
            string root = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(output)), Guid.NewGuid().ToString("N"));
            Poppler.Run("pdftoppm", string.Format("-{0} -singlefile -f {1} -l {1} -r {2} -aa {3} -aaVector {4} \"{5}\" \"{6}\"",
                format == ImageFormat.Jpeg ? "jpeg" : format.ToString().ToLower(), pageNumber, Dpi,
                EnableAntiAliasing ? "yes" : "no", EnableVectorAntiAliasing ? "yes" : "no", Poppler.Local(pdfFile), root));
            string written = Directory.GetFiles(Path.GetDirectoryName(root), Path.GetFileName(root) + ".*").Single();
            if (File.Exists(output)) File.Delete(output);
            File.Move(written, output);
        }

        /// <summary>Renders one page (from 1) into an image in memory.</summary>
        public Image GenerateImage(string pdfFile, int pageNumber)
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".png");
            GenerateImage(pdfFile, pageNumber, ImageFormat.Png, file);
            try
            {
                using (var loaded = Image.FromFile(file))
                {
                    var copy = new Bitmap(loaded);
                    copy.SetResolution(loaded.HorizontalResolution, loaded.VerticalResolution);
                    return copy;
                }
            }
            finally { File.Delete(file); }
        }

        /// <summary>Renders pages startPage..endPage into the folder, one file a page named by its number; returns the files.</summary>
        public string[] GenerateImages(string pdfFile, int startPage, int endPage, ImageFormat format, string outputFolder)
        {
            string ext = format == ImageFormat.Tiff ? ".tiff" : format == ImageFormat.Jpeg ? ".jpg" : ".png";
            return Enumerable.Range(startPage, endPage - startPage + 1).Select(page =>
            {
                string file = Path.Combine(Poppler.Local(outputFolder), page + ext);
                GenerateImage(pdfFile, page, format, file);
                return file;
            }).ToArray();
        }

        /// <summary>Renders every page into the folder.</summary>
        public string[] GenerateImages(string pdfFile, ImageFormat format, string outputFolder) =>
            GenerateImages(pdfFile, 1, new PdfInfo().GetPdfInfo(pdfFile).Pages, format, outputFolder);
    }

    public class PdfInfo
    {
        public class PdfInformation
        {
            public int Pages { get; set; }
        }

        public PdfInformation GetPdfInfo(string pdfFile)
        {
            string pages = Poppler.Run("pdfinfo", "\"" + Poppler.Local(pdfFile) + "\"").Split('\n').First(l => l.StartsWith("Pages:"));
            return new PdfInformation { Pages = int.Parse(pages.Substring(6).Trim()) };
        }
    }

    static class Poppler
    {
        // The callers build Windows paths with '\'; poppler needs this system's separator.
        public static string Local(string path) => Path.DirectorySeparatorChar == '/' ? path.Replace('\\', '/') : path;

        public static string Run(string tool, string arguments)
        {
            var start = new ProcessStartInfo(tool, arguments) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            using (var process = Process.Start(start))
            {
                string output = process.StandardOutput.ReadToEnd(), error = process.StandardError.ReadToEnd();
                process.WaitForExit();
                if (process.ExitCode != 0) throw new InvalidOperationException(tool + " failed: " + error);
                return output;
            }
        }
    }
}
