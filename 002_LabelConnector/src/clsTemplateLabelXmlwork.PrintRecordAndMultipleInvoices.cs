/*
 * Prints every .tiff image in a folder as its own print job, then deletes the images and the
 * folder once all jobs succeed. A separate private helper reports print details to a remote
 * license service. In the print loop, each image becomes a PrintDocument whose PrintPage handler
 * loads the file and scales it into the page's margin bounds. Cleanup in the finally block runs
 * only when no exception was raised.
 */
#region using
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Text;
using System.Windows.Forms;
#endregion

namespace LabelConnector
{
    public partial class clsTemplateLabelXmlwork
    {
        #region PrintUpdateforCustomers
        /// <summary>
        /// Sends the login identity, label count, template, printer, dimension and model to the
        /// license service; any exception is discarded, so a failed call never reaches the caller.
        /// </summary>
        private void PrintUpdateforCustomers(Int32 PrintLabelCount ,string PrintTemplateName,string PrinterName,string Dimension, string printerModel)
        { 
            try
            {
                var _FreetrialServices = new WebReference.LicenseService();
                _FreetrialServices.InsertCustomers(Globalvariables.LoginMailID, Globalvariables.EncryptLoginMailID, "ALLALIO2022", PrintLabelCount, PrintTemplateName, PrinterName, Dimension, printerModel);
            }
            catch (Exception)
            { }
        }
        #endregion
        #region PrintMultipleInvoices
        public void PrintMultipleInvoices(string pstrimagepath, Int32 pintprintcount, double printdelay, string printername, int InvoicePrintQty)
        {
            StringBuilder loggerstring = new StringBuilder();
            bool allPrinted = true;
            try
            {
                int intQuantity = 1;
                int countinvoices = 0;
                // Only files ending in .tiff, in any letter case, are printed; if none match, the
                // loop does nothing and the folder is still removed in the finally block.
                string[] imagefilepaths = Array.FindAll(Directory.GetFiles(pstrimagepath), f => f.EndsWith(".tiff", StringComparison.OrdinalIgnoreCase));
                if (imagefilepaths != null)
                {

                    foreach (string _imgpath in imagefilepaths)
                    {
                        // A print count of zero means each image prints InvoicePrintQty copies;
                        // any other value prints one copy.
                        if (pintprintcount == 0)
                        {
                            intQuantity = InvoicePrintQty;
                        }
                        else
                        {
                            intQuantity = 1;
                        }
                        System.Drawing.Printing.PrintDocument pd = new System.Drawing.Printing.PrintDocument();
                        // StandardPrintController prints without the progress dialog that Windows
                        // Forms shows by default.
                        PrintController ctrl = new StandardPrintController();
                        pd.PrintController = ctrl;
                        pd.PrinterSettings.PrinterName = printername;
                        pd.DefaultPageSettings.Landscape = false;
                        // Copies is a short, so a quantity above 32767 throws an OverflowException
                        // here.
                        pd.PrinterSettings.Copies = System.Convert.ToInt16(intQuantity);
                        // With zero margins, MarginBounds in the handler covers the whole
                        // printable page.
                        pd.DefaultPageSettings.Margins = new Margins(0, 0, 0, 0);
                        pd.PrinterSettings.DefaultPageSettings.Margins = new Margins(0, 0, 0, 0);
                        // The delay is passed to Thread.Sleep as milliseconds and is applied
                        // before each image's job.
                        if (printdelay > 0)
                        { System.Threading.Thread.Sleep(System.Convert.ToInt32(printdelay)); }
                        pd.DefaultPageSettings.Landscape = false;
                        pd.PrintPage += new PrintPageEventHandler((object sndr, PrintPageEventArgs args) =>
                        {
                            Image img = Image.FromStream(File.OpenRead(_imgpath.ToString()));
                            Rectangle m = args.MarginBounds;
                            // Keeps the aspect ratio by shrinking one side of the bounds. Example:
                            // 600x800 bounds and a 1000x500 image give 2 > 0.75, so the height
                            // becomes 500/1000*600 = 300 and the image is drawn at 600x300.
                            if ((double)img.Width / (double)img.Height > (double)m.Width / (double)m.Height) // image is wider
                            {
                                m.Height = (int)((double)img.Height / (double)img.Width * (double)m.Width);
                            }

                            else
                            {
                                m.Width = (int)((double)img.Width / (double)img.Height * (double)m.Height);
                            }
                            pd.DefaultPageSettings.Landscape = m.Width > m.Height;
                            pd.DefaultPageSettings.Landscape = false;
                            args.Graphics.DrawImage(img, m);
                            
                        });
                        pd.Print();
                        countinvoices = countinvoices + 1;
                    }                    
                }               
            }
            catch (Exception ex)
            {

                QBHelper.WriteLog("ErrorCatch : {0}" +  ex.ToString());
                // Clearing the flag keeps the finally block from deleting images after a failed
                // print.
                allPrinted = false;
                throw;
            }
            finally
            {
                loggerstring.AppendLine(string.Format(System.Globalization.CultureInfo.InvariantCulture, "-------------------[ END  - {0} - {1} -------------------]", System.Reflection.MethodBase.GetCurrentMethod().Name, DateTime.Now.ToShortDateString()));
                QBHelper.WriteLog("ErrorFinally : {0}" +  loggerstring.ToString());
                //Invoice tiff file deletion            
                if (allPrinted && System.IO.Directory.Exists(pstrimagepath))
                {
                  string[] files = Array.FindAll(Directory.GetFiles(pstrimagepath), f => f.EndsWith(".tiff", StringComparison.OrdinalIgnoreCase));
                    if (files.Length>0)
                    {
                        // Pending finalizers run first, so file handles that are released by
                        // finalization are closed before the files are deleted.
                        GC.Collect();
                        GC.WaitForPendingFinalizers();
                        foreach (string file in files)
                        {
                            System.IO.File.Delete(file);
                        }                          
                    }
                    // Directory.Delete without the recursive flag throws an IOException if any
                    // non-.tiff files remain in the folder.
                    System.IO.Directory.Delete(pstrimagepath);
                }              
            }
        }
        #endregion
    }
}
