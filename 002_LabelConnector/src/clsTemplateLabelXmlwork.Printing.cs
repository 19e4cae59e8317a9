using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.Management;
using System.Text.RegularExpressions;

namespace LabelConnector
{
    public partial class clsTemplateLabelXmlwork
    {
        /// <summary>
        /// Prints the image as one job of that many copies on the named printer, fitted to the page
        /// with zero margins and its aspect ratio kept. Errors reach the caller.
        /// </summary>
        public void PrintDateRangeUDFLabel(string tiffPath, int copies, string printerName)
        {
            var pd = new PrintDocument();
            pd.PrintController = new StandardPrintController();
            pd.PrinterSettings.PrinterName = printerName;
            pd.PrinterSettings.Copies = Convert.ToInt16(copies);
            pd.DefaultPageSettings.Margins = new Margins(0, 0, 0, 0);
            pd.PrintPage += (sndr, args) =>
            {
                using (var stream = System.IO.File.OpenRead(tiffPath))
                using (var img = System.Drawing.Image.FromStream(stream))
                {
                    System.Drawing.Rectangle area = args.MarginBounds;
                    if ((double)img.Width / img.Height > (double)area.Width / area.Height)
                        area.Height = (int)((double)img.Height / img.Width * area.Width);
                    else
                        area.Width = (int)((double)img.Width / img.Height * area.Height);
                    args.Graphics.DrawImage(img, area);
                }
            };
            pd.Print();
        }

        /// <summary>
        /// The printer's model as the system reports it: its driver name on Windows, its make and
        /// model from CUPS elsewhere; empty for a printer the system does not know.
        /// </summary>
        public string GetPrinterModel(string printerName)
        {
            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                var start = new ProcessStartInfo("lpoptions", "-p \"" + printerName + "\"") { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
                using (Process lpoptions = Process.Start(start))
                {
                    string options = lpoptions.StandardOutput.ReadToEnd();
                    lpoptions.WaitForExit();
                    return Regex.Match(options, "printer-make-and-model='([^']*)'").Groups[1].Value;
                }
            }
            using (var printers = new ManagementObjectSearcher("SELECT Name, DriverName FROM Win32_Printer"))
            {
                foreach (ManagementBaseObject printer in printers.Get())
                {
                    if (string.Equals(Convert.ToString(printer["Name"]), printerName, StringComparison.OrdinalIgnoreCase))
                        return Convert.ToString(printer["DriverName"]);
                }
            }
            return string.Empty;
        }
    }
}
