/*
 * Turns label template PDFs into TIFF images in folders under %appdata% and prints them. A test
 * print starts in CreateTestTemplate. It asks for a printer, renders page one of the template PDF
 * at that printer's resolution and may show a one-time paper-size message. It then passes the TIFF
 * path and the dialog to TestPrintDesigner, which fits the image to the page, stores the printer
 * name under "TestPrinter" and prints. The private converters write preview or print TIFFs into
 * one subfolder per template, and the print converters wipe that subfolder first.
 * DeleteResizeImage removes one named image from the original-image and resized-image folders.
 */
using System;
using System.Xml.Serialization;
using System.Data.SqlTypes;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;
using LabelConnector;
using NReco.PdfRenderer;

namespace LabelConnector
{
    public partial class clsTemplateLabelXmlwork
    {
        /// <summary>
        /// Width and height arrive as whole-number strings. If they fail to convert, the exception
        /// is caught inside the try and the test print still goes ahead. Cancelling the printer
        /// dialog ends the method with nothing rendered or printed.
        /// </summary>
        public void CreateTestTemplate(string pstrTemplatename, string templateWidth, string templateHeight)
        {
            QBConfiguration OBJQB = new QBConfiguration();
            string strTestPrintExist = string.Empty;

            // The TestPrint folder is created up front because the rendered TIFF is written into
            // it once a printer has been chosen.
            DirectoryInfo DR = new DirectoryInfo(Environment.ExpandEnvironmentVariables("%appdata%\\QuickBooks Label Connector\\TestPrint"));
            if (!DR.Exists)
            {
                DR.Create();
            }
            string filename = Environment.ExpandEnvironmentVariables("%appdata%\\QuickBooks Label Connector\\ZPLFormat\\" + pstrTemplatename + ".pdf");

            if (!string.IsNullOrWhiteSpace(filename))
            {

                var pdfFileName = filename;
                var pdfToImg = new PdfToImageConverter();
                var printerDialog = new PrintDialog();
                // The dialog opens with the printer saved by the last TestPrintDesigner call, so
                // each test print starts with the previous choice.
                printerDialog.PrinterSettings.PrinterName = Convert.ToString(OBJQB.GetLabelConfigSettings("TestPrinter"));
                if (printerDialog.ShowDialog() == DialogResult.OK)
                {
                    pdfToImg.EnableVectorAntiAliasing = true;
                    pdfToImg.EnableAntiAliasing = true;
                    // The render DPI is the printer's horizontal resolution, so one image pixel
                    // maps to one printer dot. For example, a 203 dpi printer renders a
                    // 4-inch-wide page 812 pixels wide.
                    pdfToImg.Dpi = Convert.ToInt32(printerDialog.PrinterSettings.DefaultPageSettings.PrinterResolution.X);
                    // Only page 1 of the template PDF is rendered. Any older TIFF for the same
                    // template sits at the same path.
                    pdfToImg.GenerateImage(pdfFileName, 1, ImageFormat.Tiff, Environment.ExpandEnvironmentVariables("%appdata%\\QuickBooks Label Connector\\TestPrint\\" + pstrTemplatename + ".Tiff"));

                    strTestPrintExist = Environment.ExpandEnvironmentVariables("%appdata%\\QuickBooks Label Connector\\TestPrint\\" + pstrTemplatename + ".Tiff");


                    try
                    {
                        // The paper-size check applies only to physical printers. The two built-in
                        // virtual writers skip it and go straight to printing.
                        if (printerDialog.PrinterSettings.PrinterName != "Microsoft Print to PDF" && printerDialog.PrinterSettings.PrinterName != "Microsoft XPS Document Writer")
                        {
                            var pd = new PrintDocument();
                            pd.PrinterSettings.PrinterName = printerDialog.PrinterSettings.PrinterName;
                            var customPaperSize = pd.PrinterSettings;
                            // The template size is multiplied into hundredths of an inch, the unit
                            // of PrintableArea. For example, "4" by "6" gives 400 by 600.
                            int intTempWidth = Convert.ToInt32(templateWidth) * 100;
                            int intTempHeight = Convert.ToInt32(templateHeight) * 100;
                            if (customPaperSize.DefaultPageSettings.PrintableArea.Width != intTempWidth)
                            {
                                // The message appears only when both width and height differ and
                                // the "TestPrintText" setting is still "0". Saving "1" afterwards
                                // means it is shown once and never again.
                                if (customPaperSize.DefaultPageSettings.PrintableArea.Height != intTempHeight && OBJQB.GetLabelConfigSettings("TestPrintText").ToString() == "0")
                                {
                                    frmTestPrintCustomMsgBox Objfrmmessagebox = new frmTestPrintCustomMsgBox();
                                    Objfrmmessagebox.ShowDialog();
                                    OBJQB.SaveLabelFilePathSettings(Convert.ToString(1), "TestPrintText");
                                }


                            }
                        }
                        // Printing follows whether or not the message was shown. The catch below
                        // makes the same call, so a failure in the size check never stops the test
                        // print.
                        TestPrintDesigner(strTestPrintExist, printerDialog);
                    }

                    catch (Exception ex)
                    {
                        TestPrintDesigner(strTestPrintExist, printerDialog);
                    }
                }
            }
        }

        /// <summary>
        /// Deletes every file whose base name is pstrresizeimage, whatever its extension, from both
        /// the OriginalImages and ResizeImages folders of the template. Each folder is created
        /// first if missing, because Directory.GetFiles throws on a directory that does not exist.
        /// </summary>
        public void DeleteResizeImage(string pstrresizeimage, string pstrtemplatename)
        {
            string directoryness, imgdirectoryness;

            DirectoryInfo D = new DirectoryInfo(Environment.ExpandEnvironmentVariables("%appdata%\\QuickBooks Label Connector\\OriginalImages\\" + pstrtemplatename));
            if (!D.Exists)
            {
                D.Create();
            }

            directoryness = Environment.ExpandEnvironmentVariables("%appdata%\\QuickBooks Label Connector\\OriginalImages\\" + pstrtemplatename);

            // The "name.*" pattern matches every extension, so "logo.png" and "logo.bmp" are both
            // removed.
            string[] files = Directory.GetFiles(directoryness, pstrresizeimage + ".*");
            if (files.Length != 0)
            {
                foreach (var f in files)
                {
                    // Collecting and waiting for finalizers before each delete lets any
                    // unreachable image objects that still hold this file open release it first.
                    // This makes a sharing failure in File.Delete less likely.
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                    File.Delete(f);
                }
            }

            DirectoryInfo imgD = new DirectoryInfo(Environment.ExpandEnvironmentVariables("%appdata%\\QuickBooks Label Connector\\ResizeImages\\" + pstrtemplatename));
            if (!imgD.Exists)
            {
                imgD.Create();
            }

            imgdirectoryness = Environment.ExpandEnvironmentVariables("%appdata%\\QuickBooks Label Connector\\ResizeImages\\" + pstrtemplatename);

            // Same extension-agnostic match as above, applied to the resized copies.
            string[] imgfiles = Directory.GetFiles(imgdirectoryness, pstrresizeimage + ".*");
            if (imgfiles.Length != 0)
            {
                foreach (var f in imgfiles)
                {
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                    File.Delete(f);
                }
            }

        }
        /// <summary>
        /// Prints the image at FileName once, on the printer chosen in the given dialog and with
        /// that dialog's copy count. An empty name returns before anything is saved or printed.
        /// Exceptions are logged rather than rethrown, and the finally block writes an
        /// end-of-method marker to the log on every call.
        /// </summary>
        public void TestPrintDesigner(string FileName, PrintDialog printer)
        {
            PrintDocument pd;
            var logger = new System.Text.StringBuilder();
            QBConfiguration OBJQB = new QBConfiguration();
            string strSaveprinter = string.Empty;
            try
            {
                if (string.IsNullOrWhiteSpace(FileName))
                {
                    return;
                }

                pd = new PrintDocument();

                // The handler runs for each page. Because HasMorePages is never set and defaults
                // to false, each Print call produces exactly one page.
                pd.PrintPage += new PrintPageEventHandler(delegate (object sndr, PrintPageEventArgs args)
                {
                    // Disposed after each page, so the file is not kept locked. Read through a
                    // stream, which takes the same paths as the code's other file calls.
                    using (var stream = File.OpenRead(FileName))
                    using (var pic = System.Drawing.Image.FromStream(stream))
                    {
                        // With the margins set to zero below, MarginBounds covers the whole page.
                        Rectangle area = args.MarginBounds;

                        // Aspect fit: if the image is wider relative to the area, it keeps the
                        // full width and the height shrinks; otherwise it keeps the full height
                        // and the width shrinks. For example, an 800x400 image in a 400x600 area
                        // gives 2.0 > 0.67, so the height becomes 400/800*400 = 200 and the image
                        // is drawn at 400x200.
                        if ((double)pic.Width / (double)pic.Height > (double)area.Width / (double)area.Height)
                        {
                            area.Height = (int)((double)pic.Height / (double)pic.Width * (double)area.Width);
                        }
                        else
                        {
                            area.Width = (int)((double)pic.Width / (double)pic.Height * (double)area.Height);
                        }

                        // The area keeps its original top-left corner, so the scaled image is
                        // anchored at the top-left of the page, not centred.
                        args.Graphics.DrawImage(pic, area);
                    }
                });

                PrintDialog dialog = new PrintDialog();
                // StandardPrintController sends pages straight to the spooler without a progress
                // window.
                PrintController controller = new StandardPrintController();
                pd.PrintController = controller;
                dialog.Document = pd;

                pd.PrinterSettings.PrinterName = printer.PrinterSettings.PrinterName;
                pd.PrinterSettings.Copies = printer.PrinterSettings.Copies;
                // Margins are zeroed on both the document and its printer settings so the print
                // handler gets the full page to draw into.
                pd.DefaultPageSettings.Margins = new Margins(0, 0, 0, 0);
                pd.PrinterSettings.DefaultPageSettings.Margins = new Margins(0, 0, 0, 0);
                strSaveprinter = pd.PrinterSettings.PrinterName;
                // The printer name is saved before Print is called, so the choice is remembered
                // even if printing then throws.
                OBJQB.SaveLabelFilePathSettings(strSaveprinter, "TestPrinter");
                pd.Print();

            }
            catch (Exception ex)
            {
                QBHelper.WriteLog("ErrorCatch : {0}" + ex.ToString() );
            }
            finally
            {
                // The end marker carries the method name and the date. It sits in finally, so it
                // is logged after success, failure or an early return.
                logger.AppendLine(string.Format(System.Globalization.CultureInfo.InvariantCulture, "-------------------[ END  - {0} - {1} -------------------]", System.Reflection.MethodBase.GetCurrentMethod().Name, DateTime.Now.ToShortDateString()));
                QBHelper.WriteLog("ErrorFinally : {0}" + logger.ToString());
            }
        }
        /// <summary>
        /// Renders page 1 of the ZPLFormat template PDF at the converter's default resolution and
        /// passes it to ResizeImage. The size is the requested one rounded up, so 203.2 becomes
        /// 204. The result is saved as a TIFF in PdfImagesList, in a subfolder named after the
        /// template.
        /// </summary>
        private void ConvertPdfToImage(string pstrTemplatename, float pfltImgWidth, float pfltImgHeight)
        {
            DirectoryInfo D = new DirectoryInfo(Environment.ExpandEnvironmentVariables("%appdata%\\QuickBooks Label Connector\\PdfImagesList"));
            if (!D.Exists)
            {
                D.Create();
            }
            // CreateSubdirectory raises no error when the subfolder already exists, and
            // File.Create below overwrites any earlier TIFF.
            var makeDirtory = D.CreateSubdirectory(pstrTemplatename);

            string filename = Environment.ExpandEnvironmentVariables("%appdata%\\QuickBooks Label Connector\\ZPLFormat\\" + pstrTemplatename + ".pdf");

            if (!string.IsNullOrWhiteSpace(filename))
            {


                var pdfFileName = filename;
                var pdfToImg = new PdfToImageConverter();

                var resimg = pdfToImg.GenerateImage(pdfFileName, 1);
                var changedrImg = ResizeImage(resimg, Convert.ToInt32(Math.Ceiling(pfltImgWidth)), Convert.ToInt32(Math.Ceiling(pfltImgHeight)));
                // Saved through a FileStream, whose path Mono maps like every other file path here.
                using (FileStream tiff = File.Create(Environment.ExpandEnvironmentVariables("%appdata%\\QuickBooks Label Connector\\PdfImagesList\\" + pstrTemplatename + "\\" + pstrTemplatename + ".Tiff")))
                    changedrImg.Save(tiff, System.Drawing.Imaging.ImageFormat.Tiff);

                // Both the rendered and resized images are disposed once the TIFF has been saved,
                // which releases their memory and handles.
                resimg.Dispose();
                changedrImg.Dispose();
            }
        }

        /// <summary>
        /// Builds the single-page print image from the ZPLPrint PDF, not the ZPLFormat one. The
        /// template's PdfPrintImagesList subfolder is deleted and recreated first, so only the
        /// fresh TIFF remains in it.
        /// </summary>
        private void ConvertPdfToPrintImage(string pstrTemplatename, float pfltimgwidth, float pfltimgheight, string printName, string po = "")
        {
            // Finalizers run first so that any unreachable image objects still holding files in
            // this folder let go before the recursive delete.
            GC.Collect();
            GC.WaitForPendingFinalizers();

            string makerPath = System.IO.Path.Combine(Environment.ExpandEnvironmentVariables("%appdata%\\QuickBooks Label Connector\\PdfPrintImagesList\\" + pstrTemplatename + ("\\")));

            if (System.IO.Directory.Exists(makerPath))
            {
                System.IO.Directory.Delete(makerPath, true);
            }

            DirectoryInfo D = new DirectoryInfo(Environment.ExpandEnvironmentVariables("%appdata%\\QuickBooks Label Connector\\PdfPrintImagesList"));
            if (!D.Exists)
            {
                D.Create();
            }
            var directoryness = D.CreateSubdirectory(pstrTemplatename);

            string filename = Environment.ExpandEnvironmentVariables("%appdata%\\QuickBooks Label Connector\\ZPLPrint\\" + pstrTemplatename + ".pdf");

            if (!string.IsNullOrWhiteSpace(filename))
            {
                var pdfFileName = filename;
                var pdfToImg = new PdfToImageConverter();
                // When a printer name is given, the page is rendered at that printer's horizontal
                // resolution with vector anti-aliasing. Otherwise the converter's default DPI is
                // used.
                if (!string.IsNullOrWhiteSpace(printName))
                {
                    var pd = new PrintDocument();
                    PrintController controller = new StandardPrintController();
                    pd.PrintController = controller;
                    pd.PrinterSettings.PrinterName = printName;

                    pdfToImg.EnableVectorAntiAliasing = true;
                    pdfToImg.Dpi = pd.PrinterSettings.DefaultPageSettings.PrinterResolution.X;
                }
                // Only page 1 is rendered, into the freshly recreated subfolder.
                pdfToImg.GenerateImage(pdfFileName, 1, ImageFormat.Tiff, Environment.ExpandEnvironmentVariables("%appdata%\\QuickBooks Label Connector\\PdfPrintImagesList\\" + pstrTemplatename + "\\" + pstrTemplatename + ".Tiff"));

            }
        }
        /// <summary>
        /// Same folder reset and DPI choice as ConvertPdfToPrintImage, but every page of the
        /// ZPLPrint PDF is rendered to its own TIFF in the template's subfolder. The library picks
        /// the file names.
        /// </summary>
        private void ConvertPdfToPrintMultipleImageCopies(string pstrTemplatename, float pfltimgwidth, float pfltimgheight, string PrinterName, string po = "")
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();

            string makerPath = System.IO.Path.Combine(Environment.ExpandEnvironmentVariables("%appdata%\\QuickBooks Label Connector\\PdfPrintImagesList\\" + pstrTemplatename + ("\\")));

            if (System.IO.Directory.Exists(makerPath))
            {
                System.IO.Directory.Delete(makerPath, true);
            }

            DirectoryInfo D = new DirectoryInfo(Environment.ExpandEnvironmentVariables("%appdata%\\QuickBooks Label Connector\\PdfPrintImagesList"));
            if (!D.Exists)
            {
                D.Create();
            }
            var directoryness = D.CreateSubdirectory(pstrTemplatename);

            string filename = Environment.ExpandEnvironmentVariables("%appdata%\\QuickBooks Label Connector\\ZPLPrint\\" + pstrTemplatename + ".pdf");

            if (!string.IsNullOrWhiteSpace(filename))
            {
                var pdfFileName = filename;
                int NoOfPagesInPdf = 0;
                var objPdfInfo = new PdfInfo();
                PdfInfo.PdfInformation objPDFInformation;
                // The page count read here chooses which GenerateImages overload runs below.
                objPDFInformation = objPdfInfo.GetPdfInfo(pdfFileName);
                NoOfPagesInPdf = objPDFInformation.Pages;
                var pdfToImg = new PdfToImageConverter();
                if (!string.IsNullOrWhiteSpace(PrinterName))
                {
                    var pd = new PrintDocument();
                    PrintController controller = new StandardPrintController();
                    pd.PrintController = controller;
                    pd.PrinterSettings.PrinterName = PrinterName;

                    pdfToImg.EnableVectorAntiAliasing = true;

                    pdfToImg.Dpi = pd.PrinterSettings.DefaultPageSettings.PrinterResolution.X;
                }
                // A PDF with several pages is rendered by page range. For example, 3 pages gives
                // pages 1 to 3 and three TIFFs. A count of one or less uses the overload without a
                // range.
                if (NoOfPagesInPdf > 1)
                {
                    string[] resultFiles = pdfToImg.GenerateImages(pdfFileName, 1, NoOfPagesInPdf, ImageFormat.Tiff, Environment.ExpandEnvironmentVariables("%appdata%\\QuickBooks Label Connector\\PdfPrintImagesList\\" + pstrTemplatename + "\\"));
                }
                else
                {
                    string[] resultFiles = pdfToImg.GenerateImages(pdfFileName, ImageFormat.Tiff, Environment.ExpandEnvironmentVariables("%appdata%\\QuickBooks Label Connector\\PdfPrintImagesList\\" + pstrTemplatename + "\\"));
                }
                
            }
        }
    }
}
