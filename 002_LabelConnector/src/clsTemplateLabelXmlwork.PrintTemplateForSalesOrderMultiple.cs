/*
 * Renders one label as a one-page PDF under %appdata%, then passes the template name, page size
 * and printer name to ConvertPdfToPrintImage. For each template field, a value is resolved from
 * the clsSalesOrderLine rows in one of three ways: by reflection, by keywords such as entryone,
 * static, Static1, TimeStamp and DateStamp, or, when reflection throws, from the upper-cased
 * lobjDataExtension dictionary. The field is then drawn as a picture, a barcode or text on one
 * shared direct-content layer. Locals such as datasurceval, PreX, PreY and strList are shared by
 * every field and row, so each branch must set what it reads. Earlier output for the template is
 * deleted first, and the PDF is closed before the conversion call.
 */
using System;
using System.Collections;
using System.Text;
using iTextSharp.text.pdf;
using iTextSharp.text;
using System.Xml.Linq;
using System.IO;
using System.Collections.Generic;
using System.Reflection;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using ZXing;
using ZXing.Rendering;
using ALLALIO;

namespace LabelConnector
{      
        public partial class clsTemplateLabelXmlwork
        {
            /// <summary>
            /// Renders one label as a PDF from a list of template fields and converts it into a
            /// print image for PrinterName. Sizes and positions are template inches at 96 units
            /// each. objdatasource holds clsSalesOrderLine rows, and lobjDataExtension supplies
            /// extra values by upper-cased name. An exception that reaches the outer catch is passed
            /// on to the caller.
            /// </summary>
            public string PrintTemplateForSalesOrderMultiple
                (string Templatename, string templateheaderwidth, string templateheaderheight, string TransType, 
                int SalesOrderQuantity, List<clsTemplateLabelXmlwork> objtemplatedetailslist, ArrayList objdatasource,
                string pstrQtyContainerCheck, string pstrdecnumber, string qtypercontianerField, string pstrbarcodevalue,
                string pstrcarrier, Dictionary<string, string> lobjDataExtension,string editDesc, string PrinterName)
            {
                // Width and Height are replaced by the header sizes before anything reads them.
                // From then on they are the page size in the same units as the converted field
                // positions. Every centring formula below measures against them, such as Width / 2
                // for a barcode or line of text centred across the label, or Height / 2 for text
                // turned 90 or 270 degrees.
                var Width = 48f;
                var Height = 48f;

                // Width_first and Height_first are only read at the end. There they are recomputed
                // from the same header strings and passed to ConvertPdfToPrintImage together with
                // the template name and the printer name.
                var Width_first = 48f;
                var Height_first = 48f;

                // Dividing a template value in inches by inch multiplies it by about 96.006, the
                // page units per inch used for positions and heights. For example, an x of "0.5"
                // becomes about 48.003, a y of "2" about 192.012 and "1.25" about 120.008. The
                // page size itself is built by multiplying the header strings by exactly 96.
                float inch = 0.010416f;
                float xposition, yposition;
                float fontsize;
                // imgheight, imgwidth and imgnewwidth are nullable, but every assignment below
                // gives them a number, with 0 when the template string is empty. The (float) cast
                // on imgheight in the barcode code therefore never meets null.
                float? imgheight, imgwidth, imgnewwidth;
                // barcode is the string this method hands back to its caller.
                string barcode = string.Empty;
                string wrappedText = string.Empty;
                // datasurceval holds the value resolved for the current field and row. It is
                // declared once for the whole method and never reset between fields. A path that
                // assigns nothing keeps the value left by the previous field or row, for example a
                // text field when pstrQtyContainerCheck is neither "0" nor "1". It may hold a
                // string, a boxed int, or whatever object a reflected property returns, including
                // null.
                object datasurceval = null;
                double parsedValue;
                string strpath = string.Empty;
                string pdfstring = string.Empty;
                string Pdffilename = string.Empty;
                bool isDesc;
                // PreX and PreY are the running offsets of a multi-line text block. Each
                // orientation branch sets their starting values before it draws, and each line
                // drawn adds a step. The numbers left by one field therefore never carry into the
                // next drawing pass.
                float PreX = 48f, PreY = 48f;
                // strList holds the names split out of a delimited datasource. It is rebuilt for
                // every row of every delimited field, so no field reads a list left by another.
                List<string> strList = null;
              
                // One configuration object serves the whole label. Dynamic pictures ask it for
                // SelectedCustomImageDirectoryPath, SOSyncExcelData and
                // SelectedExcelDirectoryPath. Barcodes ask it for SubItemOfBarcode, and text
                // fields ask it for LineBreakEnable. Each setting is read again for every field
                // and row that needs it, so values are not cached between calls.
                QBConfiguration objQBConfiguration = new QBConfiguration();

                // pdfstring is the print image for this template, a .Tiff file in a subfolder
                // named after the template. Templatename is placed into the path as given, so a
                // name with characters not allowed in file names makes the file calls below throw.
                // The outer catch then passes that exception to the caller.
                pdfstring = System.Environment.ExpandEnvironmentVariables(@"%appdata%\QuickBooks Label Connector\PdfPrintImagesList\" + Templatename + @"\" + Templatename + ".Tiff");
                // Pdffilename is the PDF this method writes, the same path later rebuilt as
                // strpath. Both this file and the TIFF are deleted before anything is written, so
                // a run that fails partway leaves no label from an earlier run at these paths.
                Pdffilename = System.Environment.ExpandEnvironmentVariables(@"%appdata%\QuickBooks Label Connector\ZPLPrint\" + Templatename + ".pdf");

                    // The catch at the end only rethrows. Any exception not swallowed by one of
                    // the inner empty catches therefore ends the method and reaches the caller.
                    // The inner catches cover value lookup and barcode drawing only. Picture
                    // loading, page setup, orientation parsing for text and text layout have no
                    // local catch.
                    try
                    {
                        if (System.IO.File.Exists(Pdffilename))
                        {
                            // Forcing a collection and waiting for finalizers lets any
                            // unreachable, undisposed stream that still holds the file release its
                            // handle before Delete runs. If a live object or another process still
                            // has the file open, Delete throws and the outer catch passes the
                            // error on.
                            System.GC.Collect();
                            System.GC.WaitForPendingFinalizers();
                            System.IO.File.Delete(Pdffilename);
                        }

                        // The TIFF gets the same treatment as the PDF. Its folder is not created
                        // here, so when the folder is missing File.Exists simply returns false and
                        // nothing is deleted.
                        if (File.Exists(pdfstring))
                        {
                            System.GC.Collect();
                            System.GC.WaitForPendingFinalizers();
                            System.IO.File.Delete(pdfstring);
                        }
                        clsSalesOrderLine objclsSalesOrderLine = null;

                        objclsSalesOrderLine = new clsSalesOrderLine();
                        // t is the runtime type of clsSalesOrderLine and is used for every
                        // reflection lookup below. Template data sources name its properties. A
                        // name with no matching property makes GetProperty return null, and the
                        // later GetValue call on that null throws. That exception is what routes a
                        // field to the lobjDataExtension fallback in each catch, so extension
                        // values are reached through the exception path.
                        Type t = objclsSalesOrderLine.GetType();

                        // strpath is the file the PdfWriter creates, identical to Pdffilename.
                        strpath = System.Environment.ExpandEnvironmentVariables(@"%appdata%\QuickBooks Label Connector\ZPLPrint\" + Templatename + ".pdf");

                        // The ZPLPrint folder must exist before the FileStream is opened; if the
                        // folder is missing, the FileStream constructor throws
                        // DirectoryNotFoundException.
                        if (!System.IO.Directory.Exists(System.Environment.ExpandEnvironmentVariables(@"%appdata%\QuickBooks Label Connector\ZPLPrint")))
                        {
                            System.IO.Directory.CreateDirectory(System.Environment.ExpandEnvironmentVariables(@"%appdata%\QuickBooks Label Connector\ZPLPrint"));
                        }

                        // Header sizes are inch strings multiplied by 96, so "4" by "3" gives a
                        // page of 384 by 288 units. Convert.ToSingle parses with the current
                        // culture, so "2.5" needs a culture whose decimal separator is a dot.
                        // Empty or non-numeric text throws before the PDF file is opened.
                        Width = Convert.ToSingle(templateheaderwidth) * 96;
                        Height = Convert.ToSingle(templateheaderheight) * 96;

                        // Every margin is zero, so field positions are measured from the very edge
                        // of the page.
                        iTextSharp.text.Document document = new iTextSharp.text.Document(new iTextSharp.text.Rectangle(Width, Height), 0.0f, 0.0f, 0.0f, 0.0f);

                        // FileMode.Create truncates an existing file or makes a new one. The
                        // stream is handed to the writer, and closing the document and the writer
                        // at the end finishes the file on disk.
                        PdfWriter writer = PdfWriter.GetInstance(document, new FileStream(strpath, FileMode.Create));
                        // Opening the document starts its first page, which every later drawing
                        // call writes to.
                        document.Open();

                        // cb is the direct content layer of that page. Pictures, barcodes and text
                        // are all placed on it at absolute coordinates. The origin is the
                        // bottom-left corner and y grows upward, as in any PDF page, so a larger
                        // yposition puts a field higher on the label.
                        PdfContentByte cb = writer.DirectContent;

                        // Page Size or full page
                        iTextSharp.text.Rectangle pagesize = new iTextSharp.text.Rectangle(document.PageSize);

                        // Margin values respected
                        pagesize.Left = pagesize.Left + document.LeftMargin;
                        // The Document constructor set every margin to 0, so these adjustments
                        // leave pagesize equal to the full page rectangle.
                        pagesize.Right = pagesize.Right - document.RightMargin;
                        pagesize.Top = pagesize.Top - document.TopMargin;
                        pagesize.Bottom = pagesize.Bottom + document.BottomMargin;

                        // With no template fields nothing is drawn and the conversion at the end
                        // is not called. The PDF opened above is still closed.
                        if (objtemplatedetailslist.Count > 0)
                        {
                            // Fields are drawn in list order onto the same layer, so a later field
                            // covers an earlier one where they overlap. Each field is handled on
                            // its own, but all fields share the locals declared at the top,
                            // including datasurceval and the text offsets.
                            foreach (clsTemplateLabelXmlwork objclsTemplateLabelXmlwork in objtemplatedetailslist)
                            {
                                // Positions are template inches converted with inch, so "1.25"
                                // becomes about 120.008 units. Convert.ToSingle turns a null
                                // string into 0. Empty or non-numeric text throws and, with no
                                // local catch, ends the whole call through the outer catch.
                                xposition = Convert.ToSingle(objclsTemplateLabelXmlwork.xposition) / (inch);
                                yposition = Convert.ToSingle(objclsTemplateLabelXmlwork.yposition) / (inch);
                                // An empty fontsize becomes 0. That later hides barcode text and
                                // gives text fields a zero-size font. A null fontsize passes the
                                // != "" test, and Convert.ToSingle turns it into 0 as well.
                                fontsize = (objclsTemplateLabelXmlwork.fontsize != "") ? (Convert.ToSingle(objclsTemplateLabelXmlwork.fontsize)) : 0;
                                // imgheight becomes the barcode height in page units, so "0.5"
                                // gives about 48.003. Picture fields do not use these converted
                                // sizes; they read the raw imgwidth and imgheight strings instead.
                                imgheight = (objclsTemplateLabelXmlwork.imgheight != "") ? (Convert.ToSingle(objclsTemplateLabelXmlwork.imgheight) / (inch)) : 0;
                                imgwidth = (objclsTemplateLabelXmlwork.imgwidth != "") ? (Convert.ToSingle(objclsTemplateLabelXmlwork.imgwidth) / (inch)) : 0;
                                imgnewwidth = (objclsTemplateLabelXmlwork.imgnewwidth != "") ? (Convert.ToSingle(objclsTemplateLabelXmlwork.imgnewwidth) / (inch)) : 0;

                                // Image and line fields both draw a picture. Barcode fields go to
                                // the barcode branch, and every other fieldtype is drawn as text.
                                // fieldtype is lowered and trimmed for each test. A null fieldtype
                                // throws here and ends the call through the outer catch.
                                if (objclsTemplateLabelXmlwork.fieldtype.ToLower().Trim() == "image" || objclsTemplateLabelXmlwork.fieldtype.ToLower().Trim() == "line")
                                {
                                    // A datasourcetext of "0" or blank means the picture is fixed
                                    // in the template. It is either embedded as base64 text in
                                    // imagestring or, when that is blank, taken from the
                                    // default.png file. Any other datasourcetext leads to a file
                                    // name looked up per label.
                                    if (objclsTemplateLabelXmlwork.datasourcetext == "0" || String.IsNullOrWhiteSpace(objclsTemplateLabelXmlwork.datasourcetext))
                                    {
                                        if (!String.IsNullOrWhiteSpace(objclsTemplateLabelXmlwork.imagestring))
                                        {
                                            // The embedded picture is stored as base64 text. Text
                                            // that is not valid base64 makes FromBase64String
                                            // throw FormatException, which is not caught locally
                                            // and ends the whole call.
                                            byte[] decodedBytes = System.Convert.FromBase64String(objclsTemplateLabelXmlwork.imagestring);
                                            iTextSharp.text.Image pdfimage = iTextSharp.text.Image.GetInstance(decodedBytes);
                                            // ScaleAbsolute replaces the size set by ScaleToFit,
                                            // so the final size is exactly half the raw imgwidth
                                            // and imgheight, and the source picture's aspect ratio
                                            // is not kept. With imgwidth "200" and imgheight "80"
                                            // the picture is drawn 100 by 40 units, whatever its
                                            // own proportions.
                                            pdfimage.ScaleToFit(Convert.ToSingle(objclsTemplateLabelXmlwork.imgwidth)/2, Convert.ToSingle(objclsTemplateLabelXmlwork.imgheight)/2);
                                            pdfimage.ScaleAbsolute(Convert.ToSingle(objclsTemplateLabelXmlwork.imgwidth)/2, Convert.ToSingle(objclsTemplateLabelXmlwork.imgheight)/2);
                                            // SetAbsolutePosition places the picture's bottom-left
                                            // corner at the converted template position.
                                            pdfimage.SetAbsolutePosition(xposition,yposition );
                                            // A blank orientation means no rotation. Any other
                                            // value must parse as a number, or Convert.ToSingle
                                            // throws and the outer catch ends the call.
                                            pdfimage.RotationDegrees = (objclsTemplateLabelXmlwork.orientation != "") ? Convert.ToSingle(objclsTemplateLabelXmlwork.orientation) : 0f;
                                            cb.AddImage(pdfimage);
                                        }
                                        else
                                        {
                                            // The fallback picture comes from the Images folder
                                            // under %appdata%. Unlike the embedded and per-label
                                            // pictures, it is scaled to the full raw imgwidth and
                                            // imgheight, not half of them. If the file is missing,
                                            // GetInstance fails and the outer catch ends the call.
                                            iTextSharp.text.Image pdfimage = iTextSharp.text.Image.GetInstance(System.Environment.ExpandEnvironmentVariables(@"%appdata%\QuickBooks Label Connector\Images\default.png"));
                                            pdfimage.ScaleToFit(Convert.ToSingle(objclsTemplateLabelXmlwork.imgwidth), Convert.ToSingle(objclsTemplateLabelXmlwork.imgheight));
                                            pdfimage.ScaleAbsolute(Convert.ToSingle(objclsTemplateLabelXmlwork.imgwidth), Convert.ToSingle(objclsTemplateLabelXmlwork.imgheight));
                                            pdfimage.SetAbsolutePosition(xposition, yposition);
                                            pdfimage.RotationDegrees = (objclsTemplateLabelXmlwork.orientation != "") ? Convert.ToSingle(objclsTemplateLabelXmlwork.orientation) : 0f;
                                            cb.AddImage(pdfimage);
                                        }
                                    }
                                    else
                                    {
                                    try
                                    {
                                        // The file name comes only from lobjDataExtension, never
                                        // from a clsSalesOrderLine property. The key is tried
                                        // first from datasourcetext, then from datasource, each
                                        // trimmed and upper-cased, so a datasourcetext of " Logo "
                                        // looks up "LOGO". The first key found supplies the name.
                                        string datasource = string.Empty;
                                        if (lobjDataExtension.ContainsKey(objclsTemplateLabelXmlwork.datasourcetext.Trim().ToUpper()))
                                        {
                                         lobjDataExtension.TryGetValue(objclsTemplateLabelXmlwork.datasourcetext.Trim().ToUpper(), out datasource);
                                            datasurceval = datasource;
                                        }
                                        else  if (lobjDataExtension.ContainsKey(objclsTemplateLabelXmlwork.datasource.Trim().ToUpper()))
                                        {
                                            lobjDataExtension.TryGetValue(objclsTemplateLabelXmlwork.datasource.Trim().ToUpper(), out datasource);
                                            datasurceval = datasource;
                                        }
                                        else
                                        {
                                            // Without a matching key the name is empty. The joined
                                            // path then ends in a backslash and names the folder
                                            // itself, File.Exists returns false for a folder, and
                                            // no picture is drawn.
                                            datasurceval = string.Empty;
                                        }
                                    }
                                    catch (Exception)
                                    {
                                        // A null datasource makes its Trim throw inside the
                                        // lookup. The catch turns that, like any other lookup
                                        // failure, into an empty name, which then draws nothing.
                                        datasurceval = string.Empty;
                                    }

                                // Per-label pictures are normally read from the folder set as
                                // SelectedCustomImageDirectoryPath, with the value from
                                // lobjDataExtension appended as the file name.
                                string imageFilePath = objQBConfiguration.GetLabelConfigSettings("SelectedCustomImageDirectoryPath").ToString();

                                    // The name is appended after a backslash as it stands, so a
                                    // value such as "items\cup.png" reaches a subfolder of the
                                    // picture folder.
                                    string ImageFilename1 = imageFilePath + "\\" + datasurceval;

                                // When SOSyncExcelData is "1" and SelectedExcelDirectoryPath is
                                // set, pictures are looked up in the folder of that path instead.
                                // For example, "D:\Labels\stock.xlsx" gives "D:\Labels" through
                                // GetDirectoryName. If the setting names a folder rather than a
                                // file, GetDirectoryName returns its parent, so "D:\Labels" gives
                                // "D:\".
                                if (objQBConfiguration.GetLabelConfigSettings("SOSyncExcelData").ToString() == "1" && objQBConfiguration.GetLabelConfigSettings("SelectedExcelDirectoryPath").ToString() != "")
                                {
                                    imageFilePath = objQBConfiguration.GetLabelConfigSettings("SelectedExcelDirectoryPath").ToString();
                                    if (imageFilePath != null && imageFilePath != "")
                                    {
                                        string fileDirectory = Path.GetDirectoryName(imageFilePath);
                                        ImageFilename1 = fileDirectory + "\\" + datasurceval;
                                    }
                                }

                                    // A missing picture file is skipped without error, so the rest
                                    // of the label still prints. The existence test uses the
                                    // joined path as written.
                                    if (File.Exists(ImageFilename1))
                                    {
                                        // The path is passed through ExpandEnvironmentVariables
                                        // before loading, so %NAME% segments in it are expanded at
                                        // this step.
                                        iTextSharp.text.Image pdfimage = iTextSharp.text.Image.GetInstance(System.Environment.ExpandEnvironmentVariables(ImageFilename1)); 
                                        // As with the embedded picture, the final size is half the
                                        // raw imgwidth and imgheight strings, with ScaleAbsolute
                                        // overriding ScaleToFit.
                                        pdfimage.ScaleToFit(Convert.ToSingle(objclsTemplateLabelXmlwork.imgwidth) / 2, Convert.ToSingle(objclsTemplateLabelXmlwork.imgheight) / 2);
                                        pdfimage.ScaleAbsolute(Convert.ToSingle(objclsTemplateLabelXmlwork.imgwidth ) / 2, Convert.ToSingle(objclsTemplateLabelXmlwork.imgheight ) / 2);
                                        pdfimage.SetAbsolutePosition(xposition, yposition);
                                        pdfimage.RotationDegrees = (objclsTemplateLabelXmlwork.orientation != "") ? Convert.ToSingle(objclsTemplateLabelXmlwork.orientation) : 0f;
                                        cb.AddImage(pdfimage);
                                    }
                                    }
                                }
                                else
                                {
                                    // Barcode types are matched on the lowered barcodetype without
                                    // trimming. An unknown type, or one with stray spaces, matches
                                    // no branch, and the field is left off the label. A null
                                    // barcodetype throws and ends the call.
                                    if (objclsTemplateLabelXmlwork.fieldtype.ToLower().Trim() == "barcode")
                                    {
                                        if (objclsTemplateLabelXmlwork.barcodetype.ToString().ToLower() == "code128")
                                        {
                                            // One Barcode128 serves the whole field. The row loop
                                            // below rewrites its Code for each row in
                                            // objdatasource, so the barcode drawn afterwards
                                            // carries the value built from the last row. With no
                                            // rows, Code is never assigned and keeps the value the
                                            // new object started with.
                                            Barcode128 barcode1 = new Barcode128();
                                            // Human-readable text under a Code 128 barcode is
                                            // always centred here; only the UPC-A and Code 39
                                            // branches read DataCharAlign.
                                            barcode1.TextAlignment = Element.ALIGN_CENTER;
                                            // Each row is resolved in turn, and each one
                                            // overwrites the previous row's Code.
                                            for (int iCount = 0; iCount < objdatasource.Count; iCount++)
                                            {
                                                barcode = string.Empty;
                                                // A fresh StringBuilder per row means a delimited
                                                // Code 128 value holds only the current row's
                                                // pieces, not a join across rows.
                                                StringBuilder sb = new StringBuilder();
                                                // A delimiter turns datasource into a list of names
                                                // whose values are joined with that delimiter into
                                                // one barcode value. Without a delimiter, the single
                                                // name in datasourcetext is resolved instead.
                                                if (!String.IsNullOrEmpty(objclsTemplateLabelXmlwork.delimiter))
                                                {
                                                    strList = new List<string>();
                                                    // d1 counts how many Static1 names in this row have
                                                    // already taken a value, so the n-th Static1 takes
                                                    // the n-th marked piece of datasourcetext.
                                                    int d1 = 0;
                                                    String delimiter1 = objclsTemplateLabelXmlwork.delimiter;
                                                    // Swapping the delimiter for "~" lets a delimiter of
                                                    // any length be split on a single char. With
                                                    // delimiter ", ", the datasource "Name, Qty" becomes
                                                    // "Name~Qty" and then the names "Name" and "Qty". A
                                                    // "~" already present in datasource also splits
                                                    // there.
                                                    string s3 = objclsTemplateLabelXmlwork.datasource.Replace(objclsTemplateLabelXmlwork.delimiter, "~");
                                                    strList = s3.Split(new char[] { '~' }).ToList();

                                                    // Each name is resolved in a fixed order. First come
                                                    // the keywords entryone, entrytwo and static, then
                                                    // Static1, TimeStamp, DateStamp and barcodevalue,
                                                    // then the sub-item rule, and finally reflection
                                                    // over the current row. Any exception in that chain
                                                    // drops to the dictionary lookup in the catch.
                                                    foreach (string str in strList)
                                                    {

                                                        // The property name is the token with line breaks
                                                        // removed and spaces trimmed. The keyword tests that
                                                        // follow compare the token as split, only lowered. A
                                                        // token with spaces around it is therefore looked up
                                                        // as a property rather than matched as a keyword.
                                                        PropertyInfo propertyInfos = t.GetProperty(str.ToString().Replace(System.Environment.NewLine, string.Empty).Trim());
                                                        try
                                                        {
                                                            if (str.ToString().ToLower() == "entryone")
                                                            {
                                                                // entryone resolves to pstrdecnumber, or to an empty
                                                                // string when that argument is blank or null.
                                                                datasurceval = (!string.IsNullOrWhiteSpace(pstrdecnumber)) ? pstrdecnumber : "";
                                                                 
                                                            }
                                                            else if (str.ToString().ToLower() == "entrytwo")
                                                            {
                                                                // entrytwo resolves to pstrcarrier, with blank or
                                                                // null giving an empty string.
                                                                datasurceval = (!string.IsNullOrWhiteSpace(pstrcarrier)) ? pstrcarrier : "";  
                                                            }
                                                            else if (str.ToString().ToLower() == "static")
                                                            {
                                                                // static uses the template's own testdata text. A
                                                                // null testdata throws on ToString and falls to the
                                                                // dictionary lookup in the catch.
                                                                datasurceval = objclsTemplateLabelXmlwork.testdata.ToString();
                                                              
                                                            }
                                                            else
                                                            {
                                                                // Static1 takes its text from datasourcetext, split
                                                                // on the same delimiter. Only pieces containing the
                                                                // "∬" mark count, and the part after the first mark
                                                                // is used. With delimiter "|", datasourcetext
                                                                // "x∬A|y∬B" and datasource "Static1|Static1", the
                                                                // first Static1 gets "A" and the second gets "B". If
                                                                // no unused marked piece is left, datasurceval keeps
                                                                // the previous token's value.
                                                                if (str.ToString().ToLower() == "Static1".ToLower())
                                                                {
                                                                    string str1 = objclsTemplateLabelXmlwork.datasourcetext.Replace(objclsTemplateLabelXmlwork.delimiter, "~");
                                                                    List<string> strList1 = str1.Split(new char[] { '~' }).ToList();
                                                                    int d2 = 0;
                                                                    foreach (string str2 in strList1)
                                                                    {
                                                                        // a[0] is the text before the first mark and a[1]
                                                                        // the text after it. A piece with no mark has Length
                                                                        // 1 and is not counted.
                                                                        string[] a = str2.Split(new char[] { '∬' });

                                                                        if (a.Length > 1)
                                                                        {
                                                                            // d2 counts the marked pieces seen so far in this
                                                                            // scan. The scan restarts from the first piece for
                                                                            // every Static1 token and stops at the piece whose
                                                                            // position matches d1.
                                                                            if (d2 == d1)
                                                                            {
                                                                                datasurceval = a[1];
                                                                                d1 = d1 + 1; break;
                                                                            }
                                                                            d2 = d2 + 1;
                                                                        }

                                                                    }
                                                                }
                                                                else if (str.ToString().ToLower() == "TimeStamp".ToLower())
                                                                {
                                                                    // TimeStamp is the current local time formatted with
                                                                    // the pattern held in ModGlobal.TimeStamp.
                                                                    DateTime value = DateTime.Now;
                                                                    datasurceval = value.ToString(ModGlobal.TimeStamp);
                                                                }
                                                                else if (str.ToString().ToLower() == "DateStamp".ToLower())
                                                                {
                                                                    DateTime value = DateTime.Now;
                                                                    // DateStamp moves today by ModGlobal.DateShift days
                                                                    // before formatting with ModGlobal.DataStamp. A
                                                                    // shift of 3 on the 10th of a month prints the 13th,
                                                                    // and a negative shift goes back.
                                                                    value = value.AddDays(ModGlobal.DateShift);
                                                                    datasurceval = value.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                                }
                                                                else if (str.ToString().ToLower() == "barcodevalue")
                                                                {
                                                                    // barcodevalue is the pstrbarcodevalue argument
                                                                    // unchanged, null included; a null adds nothing to
                                                                    // the joined value.
                                                                    datasurceval = pstrbarcodevalue;
                                                                }
                                                                else if (str.ToString().ToLower() == "Item Name/Number".ToLower() && objQBConfiguration.GetLabelConfigSettings("SubItemOfBarcode") == "1" && !String.IsNullOrEmpty(((clsSalesOrderLine)objdatasource[iCount]).SubItemof))
                                                                {
                                                                    datasurceval = ((clsSalesOrderLine)objdatasource[iCount]).SalesORderItemName.ToString();
                                                                }
                                                                else
                                                                {
                                                                    // Reflection returns the property's boxed value,
                                                                    // possibly null. It is turned into text only when
                                                                    // appended below.
                                                                    datasurceval = propertyInfos.GetValue((clsSalesOrderLine)objdatasource[iCount], null);
                                                                }
                                                            }
                                                        }
                                                        catch (Exception )
                                                        {
                                                            // The fallback tries the token itself as an
                                                            // upper-cased key, then the whole datasource string,
                                                            // delimiters included, as a key. With datasource
                                                            // "Name|Qty", that second key is "NAME|QTY". Without
                                                            // either key, the piece is empty and is left out of
                                                            // the joined value.
                                                            datasurceval = string.Empty;
                                                            try
                                                            {
                                                                string LibelName = string.Empty;
                                                                if (lobjDataExtension.ContainsKey(str.Trim().ToUpper()))
                                                                {
                                                                    lobjDataExtension.TryGetValue(str.Trim().ToUpper(), out LibelName);
                                                                    datasurceval = LibelName;
                                                                }
                                                                else  if (lobjDataExtension.ContainsKey(objclsTemplateLabelXmlwork.datasource.Trim().ToUpper()))
                                                                {
                                                                    lobjDataExtension.TryGetValue(objclsTemplateLabelXmlwork.datasource.Trim().ToUpper(), out LibelName);
                                                                    datasurceval = LibelName;
                                                                }
                                                                else
                                                                {
                                                                    datasurceval = string.Empty;
                                                                }
                                                            }
                                                            catch (Exception)
                                                            {
                                                                datasurceval = string.Empty;
                                                            }   
                                                        }

                                                        // Only non-empty pieces are appended, each followed
                                                        // by the delimiter, so an empty piece leaves no
                                                        // doubled delimiter. Values "A", "" and "B" with "|"
                                                        // build "A|B|".
                                                        if (!String.IsNullOrEmpty(Convert.ToString(datasurceval)))
                                                        {
                                                            sb.Append(datasurceval);
                                                            sb.Append(delimiter1);
                                                        }
                                                    }

                                                    if (sb.Length != 0)
                                                    {
                                                        // Removing the last delimiter-length characters
                                                        // drops the trailing delimiter, so "A|B|" becomes
                                                        // "A|B". Doubled "∬∬" marks are then removed and
                                                        // "--" is turned into a space. When nothing was
                                                        // appended, datasurceval keeps the last piece's own
                                                        // empty or null value.
                                                        datasurceval = sb.ToString().Remove(sb.Length - objclsTemplateLabelXmlwork.delimiter.Length, objclsTemplateLabelXmlwork.delimiter.Length);
                                                        datasurceval = datasurceval.ToString().Replace("∬∬", "");
                                                        datasurceval = datasurceval.ToString().Replace("--", " ");
                                                    }
                                                }
                                                else
                                                {
                                                    // The single-value path reads the name from
                                                    // datasourcetext, while the delimited path splits
                                                    // datasource. The two paths read different template
                                                    // properties.
                                                    PropertyInfo propertyInfos = t.GetProperty(objclsTemplateLabelXmlwork.datasourcetext.ToString().Replace(System.Environment.NewLine, string.Empty).Trim());
                                                    try
                                                    {
                                                        // The keywords are compared on the lowered
                                                        // datasourcetext without trimming, while the
                                                        // property lookup uses the trimmed form.
                                                        if (objclsTemplateLabelXmlwork.datasourcetext.ToString().ToLower() == "entryone")
                                                        {
                                                            datasurceval = (!string.IsNullOrWhiteSpace(pstrdecnumber)) ? pstrdecnumber : "";
                                                        }
                                                        else if (objclsTemplateLabelXmlwork.datasourcetext.ToString().ToLower() == "entrytwo")
                                                        {
                                                            datasurceval = (!string.IsNullOrWhiteSpace(pstrcarrier)) ? pstrcarrier : "";
                                                        }
                                                        else if (objclsTemplateLabelXmlwork.datasourcetext.ToString().ToLower() == "static")
                                                        {
                                                            datasurceval = objclsTemplateLabelXmlwork.testdata.ToString();

                                                        }
                                                        else if (objclsTemplateLabelXmlwork.datasourcetext.ToString().ToLower() == "TimeStamp".ToLower())
                                                        {
                                                            DateTime value = DateTime.Now;
                                                            datasurceval = value.ToString(ModGlobal.TimeStamp);
                                                        }
                                                        else if (objclsTemplateLabelXmlwork.datasourcetext.ToString().ToLower() == "DateStamp".ToLower())
                                                        {
                                                            DateTime value = DateTime.Now;
                                                            value = value.AddDays(ModGlobal.DateShift);
                                                            datasurceval = value.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                        }
                                                        else if (objclsTemplateLabelXmlwork.datasourcetext.ToString().ToLower() == "barcodevalue")
                                                        {
                                                            datasurceval = pstrbarcodevalue;
                                                        }
                                                        else if (objclsTemplateLabelXmlwork.datasourcetext.ToLower() == "salesprice")
                                                        {
                                                            // salesprice is read from the row by reflection.
                                                            // When it parses as a number, it is reformatted with
                                                            // "N2": two decimals with group separators in the
                                                            // current culture, so 1234.5 becomes "1,234.50"
                                                            // under en-US. A null value makes ToString throw,
                                                            // which leads to the dictionary lookup.
                                                            datasurceval = propertyInfos.GetValue((clsSalesOrderLine)objdatasource[iCount], null);
                                                            isDesc = double.TryParse(datasurceval.ToString(), out parsedValue);
                                                            if (isDesc == true)
                                                            {
                                                                datasurceval = Convert.ToDouble(datasurceval.ToString()).ToString("N2");
                                                            }
                                                            else
                                                            {
                                                                datasurceval = datasurceval.ToString();
                                                            }
                                                        }
                                                        else if (objclsTemplateLabelXmlwork.datasourcetext.ToLower() == "SalesOrderLineItemRefFullName".ToLower() && objQBConfiguration.GetLabelConfigSettings("SubItemOfBarcode") == "1" && !String.IsNullOrEmpty(((clsSalesOrderLine)objdatasource[iCount]).SubItemof))
                                                        {
                                                            datasurceval = ((clsSalesOrderLine)objdatasource[iCount]).SalesORderItemName.ToString();
                                                        }
                                                        else
                                                        {
                                                            // Any other name is read by reflection. An unknown
                                                            // name leaves propertyInfos null, and the throw from
                                                            // GetValue leads to the catch.
                                                            datasurceval = propertyInfos.GetValue((clsSalesOrderLine)objdatasource[iCount], null);
                                                           
                                                        }
                                                    }
                                                    catch (Exception)
                                                    {
                                                        // The single-value fallback tries datasourcetext as
                                                        // a key before datasource, and the first key found
                                                        // supplies the barcode value.
                                                        datasurceval = string.Empty;
                                                        try
                                                        {
                                                            string LibelName = string.Empty;
                                                            if (lobjDataExtension.ContainsKey(objclsTemplateLabelXmlwork.datasourcetext.Trim().ToUpper()))
                                                            {
                                                                lobjDataExtension.TryGetValue(objclsTemplateLabelXmlwork.datasourcetext.Trim().ToUpper(), out LibelName);
                                                                datasurceval = LibelName;
                                                            }
                                                            else  if (lobjDataExtension.ContainsKey(objclsTemplateLabelXmlwork.datasource.Trim().ToUpper()))
                                                            {
                                                                lobjDataExtension.TryGetValue(objclsTemplateLabelXmlwork.datasource.Trim().ToUpper(), out LibelName);
                                                                datasurceval = LibelName;
                                                            }
                                                            else
                                                            {
                                                                datasurceval = string.Empty;
                                                            }
                                                        }
                                                        catch (Exception)
                                                        {
                                                            datasurceval = string.Empty;
                                                        }  
                                                    }
                                                }

                                                // salesprice is formatted again when the final code
                                                // is set. Text already in "N2" form parses back to
                                                // the same number, so "1,234.50" stays "1,234.50".
                                                // This test trims datasourcetext, unlike the one in
                                                // the resolution chain.
                                                if (objclsTemplateLabelXmlwork.datasourcetext.ToLower().Trim() == "salesprice" && datasurceval != null)
                                                {
                                                    isDesc = double.TryParse(datasurceval.ToString(), out parsedValue);
                                                    if (isDesc == true)
                                                    {
                                                        barcode1.Code = Convert.ToDouble(datasurceval.ToString()).ToString("N2");
                                                    }
                                                    else
                                                    {
                                                        barcode1.Code = (datasurceval != null) ? datasurceval.ToString() : string.Empty;
                                                    }
                                                }
                                                else
                                                {
                                                    // Every other value becomes its text, and null
                                                    // becomes empty, which the draw step treats as
                                                    // nothing to draw.
                                                    barcode1.Code = (datasurceval != null) ? datasurceval.ToString() : string.Empty;
                                                }
                                            }

                                            // These settings are applied once, after the row loop,
                                            // to the barcode holding the last row's value.
                                            barcode1.StartStopText = false;
                                            barcode1.CodeType = 1;
                                            barcode1.ChecksumText = true;
                                            barcode1.GenerateChecksum = true;
                                            barcode1.Extended = true;
                                            // Any exception while drawing is swallowed by the
                                            // empty catch below, whether from parsing
                                            // barcharvisible or orientation, from the font or from
                                            // building the barcode image. The barcode is then
                                            // simply missing from the label, and the remaining
                                            // fields still print.
                                            try
                                            {
                                                // An empty or null Code draws nothing, which is how
                                                // a field whose data resolved to nothing disappears
                                                // from the label.
                                                if (barcode1.Code != null && barcode1.Code != string.Empty)
                                                {
                                                    // Human-readable text is turned off when fontsize is
                                                    // 0 or barcharvisible is not true. Because the
                                                    // fontsize test short-circuits, barcharvisible is
                                                    // parsed only when a size is set. Convert.ToBoolean
                                                    // accepts "True" or "False" in any case; other text
                                                    // throws into the empty catch, dropping the barcode.
                                                    if (fontsize == 0 || !Convert.ToBoolean(objclsTemplateLabelXmlwork.barcharvisible) == true)
                                                    {
                                                        barcode1.Font = null;
                                                    }
                                                    else
                                                    {
                                                        // The text uses Helvetica in CP1252 without
                                                        // embedding. Size and Baseline both equal fontsize,
                                                        // and a positive Baseline puts the text that far
                                                        // below the bars.
                                                        barcode1.Font = BaseFont.CreateFont(BaseFont.HELVETICA, BaseFont.CP1252, false);
                                                        barcode1.Size = fontsize;
                                                        barcode1.Baseline = fontsize;

                                                    }
                                                    // X is the width of the narrowest bar, taken from
                                                    // the raw imgwidth string rather than the converted
                                                    // size. The generated image width follows from X and
                                                    // the length of the code, so longer values give
                                                    // wider barcodes.
                                                    barcode1.X = Convert.ToSingle(objclsTemplateLabelXmlwork.imgwidth);
                                                    iTextSharp.text.Image iTextSharpImage = barcode1.CreateImageWithBarcode(cb, new iTextSharp.text.BaseColor(System.Drawing.Color.Black), new iTextSharp.text.BaseColor(System.Drawing.Color.Black));
                                                    // ScaleAbsolute keeps the generated width and
                                                    // stretches the height to imgheight in page units. A
                                                    // 0.5-inch template height gives bars about 48 units
                                                    // tall, whatever their natural height.
                                                    iTextSharpImage.ScaleAbsolute(iTextSharpImage.Width, (float)imgheight);
                                                    // LabelAlign "1" centres the barcode on the label
                                                    // instead of using the template position. The test
                                                    // is an exact string match, so " 1" does not count.
                                                    // Each orientation is parsed with Convert.ToSingle,
                                                    // and a blank value throws into the empty catch,
                                                    // leaving the barcode off the label.
                                                    if (objclsTemplateLabelXmlwork.LabelAlign == "1")
                                                    {
                                                        if (Convert.ToSingle(objclsTemplateLabelXmlwork.orientation) == 0)
                                                        {
                                                            // At 0 degrees only x is centred. With Width 384 and
                                                            // an image 120 wide, x is 192 - 60 = 132, while y
                                                            // stays at the template position.
                                                            iTextSharpImage.SetAbsolutePosition((Width / 2) - ((iTextSharpImage.Width) / 2), yposition);
                                                        }
                                                        else if (Convert.ToSingle(objclsTemplateLabelXmlwork.orientation) == 90)
                                                        {
                                                            // At 90 and 270 degrees the bars run across the
                                                            // label's height, so the image width is centred
                                                            // against Height instead. With Height 288 and an
                                                            // image 100 wide, y is 144 - 50 = 94, and x stays at
                                                            // the template position.
                                                            iTextSharpImage.SetAbsolutePosition(xposition, (Height / 2) - ((iTextSharpImage.Width) / 2));
                                                        }
                                                        else if (Convert.ToSingle(objclsTemplateLabelXmlwork.orientation) == 180)
                                                        {
                                                            // 180 degrees centres x exactly as 0 degrees does.
                                                            iTextSharpImage.SetAbsolutePosition((Width / 2) - ((iTextSharpImage.Width) / 2), yposition);
                                                        }
                                                        else if (Convert.ToSingle(objclsTemplateLabelXmlwork.orientation) == 270)
                                                        {
                                                            iTextSharpImage.SetAbsolutePosition(xposition, (Height / 2) - ((iTextSharpImage.Width) / 2));
                                                        }
                                                        else
                                                        {
                                                            // Other angles, such as 45, keep the template
                                                            // position even when centring is asked for.
                                                            iTextSharpImage.SetAbsolutePosition(xposition, yposition);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        iTextSharpImage.SetAbsolutePosition(xposition, yposition);
                                                    }
                                                    // Rotation is applied to the positioned image; a
                                                    // blank orientation gives 0.
                                                    iTextSharpImage.RotationDegrees = (objclsTemplateLabelXmlwork.orientation != "") ? Convert.ToSingle(objclsTemplateLabelXmlwork.orientation) : 0f;
                                                    cb.AddImage(iTextSharpImage);
                                                }
                                            }
                                            catch (Exception)
                                            {

                                            }
                                        }
                                        else if (objclsTemplateLabelXmlwork.barcodetype.ToString().ToLower() == "qrcode")
                                        {
                                            // For QR codes one StringBuilder is shared by all
                                            // rows, so a delimited value collects pieces from
                                            // every row. Two rows giving "A|B" and "C|D" end as
                                            // "A|B|C|D" after the trailing delimiter is cut.
                                            // barcodevalue starts empty, so with no rows no QR
                                            // code is drawn.
                                            string barcodevalue = string.Empty;
                                            StringBuilder sb = new StringBuilder();

                                            for (int iCount = 0; iCount < objdatasource.Count; iCount++)
                                            {
                                                // The delimited path follows the same resolution
                                                // order as Code 128, but its pieces are appended
                                                // inside the try.
                                                if (!String.IsNullOrEmpty(objclsTemplateLabelXmlwork.delimiter))
                                                {
                                                    strList = new List<string>();
                                                    int d1 = 0;
                                                    String delimiter1 = objclsTemplateLabelXmlwork.delimiter;
                                                    string s3 = objclsTemplateLabelXmlwork.datasource.Replace(objclsTemplateLabelXmlwork.delimiter, "~");
                                                    strList = s3.Split(new char[] { '~' }).ToList();

                                                    foreach (string str in strList)
                                                    {
                                                        // As before, an unknown name leaves propertyInfos
                                                        // null, and the throw from GetValue sends the token
                                                        // to the catch.
                                                        PropertyInfo propertyInfos = t.GetProperty(str.ToString().Replace(System.Environment.NewLine, string.Empty).Trim());
                                                        try
                                                        {
                                                            if (str.ToString().ToLower() == "entryone")
                                                            {
                                                                datasurceval = (!string.IsNullOrWhiteSpace(pstrdecnumber)) ? pstrdecnumber : ""; 

                                                            }
                                                            else if (str.ToString().ToLower() == "entrytwo")
                                                            {
                                                                datasurceval = (!string.IsNullOrWhiteSpace(pstrcarrier)) ? pstrcarrier : "";
                                                            }
                                                            else if (str.ToString().ToLower() == "static")
                                                            {
                                                                datasurceval = objclsTemplateLabelXmlwork.testdata.ToString();
                                                            }
                                                            else
                                                            {
                                                                if (str.ToString().ToLower() == "Static1".ToLower())
                                                                {
                                                                    string str1 = objclsTemplateLabelXmlwork.datasourcetext.Replace(objclsTemplateLabelXmlwork.delimiter, "~");
                                                                    List<string> strList1 = str1.Split(new char[] { '~' }).ToList();
                                                                    int d2 = 0;
                                                                    foreach (string str2 in strList1)
                                                                    {
                                                                        string[] a = str2.Split(new char[] { '∬' });

                                                                        if (a.Length > 1)
                                                                        {
                                                                            if (d2 == d1)
                                                                            {
                                                                                datasurceval = a[1];
                                                                                d1 = d1 + 1; break;
                                                                            }
                                                                            d2 = d2 + 1;
                                                                        }

                                                                    }
                                                                }
                                                                else if (str.ToString().ToLower() == "timestamp")
                                                                {
                                                                    DateTime value = DateTime.Now;
                                                                    datasurceval = value.ToString(ModGlobal.TimeStamp);
                                                                }
                                                                else if (str.ToString().ToLower() == "DateStamp".ToLower())
                                                                {
                                                                    DateTime value = DateTime.Now;
                                                                    value = value.AddDays(ModGlobal.DateShift);
                                                                    datasurceval = value.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                                }
                                                                else if (str.ToString().ToLower() == "barcodevalue")
                                                                {
                                                                    datasurceval = pstrbarcodevalue;
                                                                }
                                                                else if (str.ToString().ToLower() == "Item Name/Number".ToLower() && objQBConfiguration.GetLabelConfigSettings("SubItemOfBarcode") == "1" && !String.IsNullOrEmpty(((clsSalesOrderLine)objdatasource[iCount]).SubItemof))
                                                                {
                                                                    datasurceval = ((clsSalesOrderLine)objdatasource[iCount]).SalesORderItemName.ToString();
                                                                }
                                                                else
                                                                {
                                                                    datasurceval = propertyInfos.GetValue((clsSalesOrderLine)objdatasource[iCount], null);
                                                                }
                                                            }
                                                            // Appending sits inside the try, so a piece is kept
                                                            // here only when resolution finished without an
                                                            // exception. A failed piece is handled entirely in
                                                            // the catch below.
                                                            if (!String.IsNullOrEmpty(Convert.ToString(datasurceval)))
                                                            {
                                                                sb.Append(datasurceval);
                                                                sb.Append(delimiter1);
                                                            }
                                                        }
                                                        catch (Exception)
                                                        {
                                                            // Unlike the Code 128 fallback, this one tries only
                                                            // the token as a key and appends its value only when
                                                            // it is non-empty. There is no second lookup with
                                                            // the whole datasource string, so a token with no
                                                            // key adds nothing.
                                                            try
                                                            {
                                                                string LibelName = string.Empty;
                                                                if (lobjDataExtension.ContainsKey(str.ToString().Trim().ToUpper()))
                                                                {
                                                                    lobjDataExtension.TryGetValue(str.ToString().Trim().ToUpper(), out LibelName);
                                                                    datasurceval = LibelName;
                                                                    if (!String.IsNullOrEmpty(Convert.ToString(datasurceval)))
                                                                    {
                                                                        sb.Append(datasurceval);
                                                                        sb.Append(delimiter1);
                                                                    }
                                                                }
                                                            }
                                                            catch (Exception)
                                                            {
                                                                datasurceval = string.Empty;
                                                            } 
                                                        }

                                                    }
                                                    // barcodevalue is recut from the shared builder
                                                    // after every row. After the last row it holds every
                                                    // row's pieces joined, with the final delimiter
                                                    // removed and the "∬∬" and "--" replacements
                                                    // applied.
                                                    if (sb.Length != 0)
                                                    {
                                                        barcodevalue = sb.ToString().Remove(sb.Length - objclsTemplateLabelXmlwork.delimiter.Length, objclsTemplateLabelXmlwork.delimiter.Length);
                                                        barcodevalue = barcodevalue.Replace("∬∬", "");
                                                        barcodevalue = barcodevalue.Replace("--", " ");
                                                    }
                                                }
                                                else
                                                {
                                                    // Without a delimiter, each row overwrites
                                                    // datasurceval, so the QR code carries the last
                                                    // row's value. The same keyword, salesprice and
                                                    // sub-item rules apply as in the Code 128
                                                    // single-value path.
                                                    PropertyInfo propertyInfos = t.GetProperty(objclsTemplateLabelXmlwork.datasourcetext.ToString().Replace(System.Environment.NewLine, string.Empty).Trim());
                                                    try
                                                    {
                                                        if (objclsTemplateLabelXmlwork.datasourcetext.ToString().ToLower() == "entryone")
                                                        {
                                                            datasurceval = (!string.IsNullOrWhiteSpace(pstrdecnumber)) ? pstrdecnumber : "";
                                                        }
                                                        else if (objclsTemplateLabelXmlwork.datasourcetext.ToString().ToLower() == "entrytwo")
                                                        {
                                                            datasurceval = (!string.IsNullOrWhiteSpace(pstrcarrier)) ? pstrcarrier : "";
                                                        }
                                                        else if (objclsTemplateLabelXmlwork.datasourcetext.ToString().ToLower() == "static")
                                                        {
                                                            datasurceval = objclsTemplateLabelXmlwork.testdata.ToString();
                                                        }
                                                        else if (objclsTemplateLabelXmlwork.datasourcetext.ToString().ToLower() == "TimeStamp".ToLower())
                                                        {
                                                            DateTime value = DateTime.Now;
                                                            datasurceval = value.ToString(ModGlobal.TimeStamp);
                                                        }
                                                        else if (objclsTemplateLabelXmlwork.datasourcetext.ToString().ToLower() == "DateStamp".ToLower())
                                                        {
                                                            DateTime value = DateTime.Now;
                                                            value = value.AddDays(ModGlobal.DateShift);
                                                            datasurceval = value.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                        }
                                                        else if (objclsTemplateLabelXmlwork.datasourcetext.ToString().ToLower() == "barcodevalue")
                                                        {
                                                            datasurceval = pstrbarcodevalue;
                                                        }
                                                        else if (objclsTemplateLabelXmlwork.datasourcetext.ToLower() == "salesprice")
                                                        {
                                                            datasurceval = propertyInfos.GetValue((clsSalesOrderLine)objdatasource[iCount], null);
                                                            isDesc = double.TryParse(datasurceval.ToString(), out parsedValue);
                                                            if (isDesc == true)
                                                            {
                                                                datasurceval = Convert.ToDouble(datasurceval.ToString()).ToString("N2");
                                                            }
                                                            else
                                                            {
                                                                datasurceval = datasurceval.ToString();
                                                            }
                                                        }
                                                        else if (objclsTemplateLabelXmlwork.datasourcetext.ToLower() == "SalesOrderLineItemRefFullName".ToLower() && objQBConfiguration.GetLabelConfigSettings("SubItemOfBarcode") == "1" && !String.IsNullOrEmpty(((clsSalesOrderLine)objdatasource[iCount]).SubItemof))
                                                        {
                                                            datasurceval = ((clsSalesOrderLine)objdatasource[iCount]).SalesORderItemName.ToString();
                                                        }
                                                        else
                                                        {
                                                            datasurceval = propertyInfos.GetValue((clsSalesOrderLine)objdatasource[iCount], null);
                                                        }
                                                    }
                                                    catch (Exception)
                                                    {
                                                        datasurceval = string.Empty;
                                                        try
                                                        {
                                                            string LibelName = string.Empty;
                                                            if (lobjDataExtension.ContainsKey(objclsTemplateLabelXmlwork.datasourcetext.Trim().ToUpper()))
                                                            {
                                                                lobjDataExtension.TryGetValue(objclsTemplateLabelXmlwork.datasourcetext.Trim().ToUpper(), out LibelName);
                                                                datasurceval = LibelName;
                                                            }
                                                            else if (lobjDataExtension.ContainsKey(objclsTemplateLabelXmlwork.datasource.Trim().ToUpper()))
                                                            {
                                                                lobjDataExtension.TryGetValue(objclsTemplateLabelXmlwork.datasource.Trim().ToUpper(), out LibelName);
                                                                datasurceval = LibelName;
                                                            }
                                                            else
                                                            {
                                                                datasurceval = string.Empty;
                                                            }
                                                        }
                                                        catch (Exception)
                                                        {
                                                            datasurceval = string.Empty;
                                                        }   
                                                    }
                                                    // A null property value becomes empty text here, so
                                                    // no QR code is drawn for it.
                                                    barcodevalue = Convert.ToString(datasurceval);
                                                }
                                            }
                                            // Failures while building or placing the QR code are
                                            // swallowed by the empty catch below, leaving the
                                            // field off the label.
                                            try
                                            {
                                                if (!string.IsNullOrWhiteSpace(barcodevalue))
                                                {
                                                    // The QR size adds a quarter inch to imgwidth before
                                                    // converting. "1" gives 1.25 / 0.010416, about
                                                    // 120.008, rounded to 120 for both width and height.
                                                    // An imgwidth that is not a number throws here into
                                                    // the empty catch.
                                                    double imgwidthValue = Convert.ToDouble(objclsTemplateLabelXmlwork.imgwidth) + 0.25;
                                                    var qrsize = (objclsTemplateLabelXmlwork.imgwidth != "") ? (imgwidthValue / (inch)) : 0;
                                                    int qrcodesize = (int)(Math.Round(Convert.ToDecimal(qrsize)));
                                                    // The replacements are repeated here, so
                                                    // single-value QR content also has "∬∬" removed and
                                                    // "--" turned into a space.
                                                    barcodevalue = barcodevalue.Replace("∬∬", "");
                                                    barcodevalue = barcodevalue.Replace("--", " ");
                                                    // BarcodeQRCode receives the text, the same value
                                                    // for width and height, and no hints, so the
                                                    // library's default settings apply.
                                                    var BarcodeQRCode = new iTextSharp.text.pdf.BarcodeQRCode(barcodevalue, qrcodesize, qrcodesize, null);
                                                    iTextSharp.text.Image iTextSharpImage = BarcodeQRCode.GetImage();
                                                    // Centring follows the same rules as for Code 128.
                                                    // At 0 and 180 degrees x is centred on Width, at 90
                                                    // and 270 degrees y is centred on Height using the
                                                    // image width, and other angles keep the template
                                                    // position.
                                                    if (objclsTemplateLabelXmlwork.LabelAlign == "1")
                                                    {
                                                        if (Convert.ToSingle(objclsTemplateLabelXmlwork.orientation) == 0)
                                                        {
                                                            iTextSharpImage.SetAbsolutePosition((Width / 2) - ((iTextSharpImage.Width) / 2), yposition);
                                                        }
                                                        else if (Convert.ToSingle(objclsTemplateLabelXmlwork.orientation) == 90)
                                                        {
                                                            iTextSharpImage.SetAbsolutePosition(xposition, (Height / 2) - ((iTextSharpImage.Width) / 2));
                                                        }
                                                        else if (Convert.ToSingle(objclsTemplateLabelXmlwork.orientation) == 180)
                                                        {
                                                            iTextSharpImage.SetAbsolutePosition((Width / 2) - ((iTextSharpImage.Width) / 2), yposition);
                                                        }
                                                        else if (Convert.ToSingle(objclsTemplateLabelXmlwork.orientation) == 270)
                                                        {
                                                            iTextSharpImage.SetAbsolutePosition(xposition, (Height / 2) - ((iTextSharpImage.Width) / 2));
                                                        }
                                                        else
                                                        {
                                                            iTextSharpImage.SetAbsolutePosition(xposition, yposition);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        iTextSharpImage.SetAbsolutePosition(xposition, yposition);
                                                    }
                                                    iTextSharpImage.RotationDegrees = (objclsTemplateLabelXmlwork.orientation != "") ? Convert.ToSingle(objclsTemplateLabelXmlwork.orientation) : 0f;
                                                    cb.AddImage(iTextSharpImage);
                                                }
                                            }
                                            catch (Exception)
                                            {

                                            }
                                        }
                                        else if (objclsTemplateLabelXmlwork.barcodetype.ToString().ToLower() == "datamatrix")
                                        {
                                            // Data Matrix resolution is a copy of the QR path: one
                                            // StringBuilder shared by all rows for delimited
                                            // values, pieces appended inside the try, a dictionary
                                            // fallback on the token only, and the last row's value
                                            // for single names.
                                            string barcodevalue = string.Empty;
                                            StringBuilder sb = new StringBuilder();
                                            for (int iCount = 0; iCount < objdatasource.Count; iCount++)
                                            {
                                                if (!String.IsNullOrEmpty(objclsTemplateLabelXmlwork.delimiter))
                                                {
                                                    strList = new List<string>();
                                                    int d1 = 0;
                                                    String delimiter1 = objclsTemplateLabelXmlwork.delimiter;
                                                    string s3 = objclsTemplateLabelXmlwork.datasource.Replace(objclsTemplateLabelXmlwork.delimiter, "~");
                                                    strList = s3.Split(new char[] { '~' }).ToList();

                                                    foreach (string str in strList)
                                                    {
                                                        // As in the other paths, the trimmed token names a
                                                        // clsSalesOrderLine property, and a missing property
                                                        // routes the token to the catch.
                                                        PropertyInfo propertyInfos = t.GetProperty(str.ToString().Replace(System.Environment.NewLine, string.Empty).Trim());
                                                        try
                                                        {
                                                            if (str.ToString().ToLower() == "entryone")
                                                            {
                                                                datasurceval = (!string.IsNullOrWhiteSpace(pstrdecnumber)) ? pstrdecnumber : ""; 
                                                            }
                                                            else if (str.ToString().ToLower() == "entrytwo")
                                                            {
                                                                datasurceval = (!string.IsNullOrWhiteSpace(pstrcarrier)) ? pstrcarrier : "";
                                                            }
                                                            else if (str.ToString().ToLower() == "static")
                                                            {
                                                                datasurceval = objclsTemplateLabelXmlwork.testdata.ToString();
                                                            }
                                                            else
                                                            {
                                                                if (str.ToString().ToLower() == "Static1".ToLower())
                                                                {
                                                                    string str1 = objclsTemplateLabelXmlwork.datasourcetext.Replace(objclsTemplateLabelXmlwork.delimiter, "~");
                                                                    List<string> strList1 = str1.Split(new char[] { '~' }).ToList();
                                                                    int d2 = 0;
                                                                    foreach (string str2 in strList1)
                                                                    {
                                                                        string[] a = str2.Split(new char[] { '∬' });

                                                                        if (a.Length > 1)
                                                                        {
                                                                            if (d2 == d1)
                                                                            {
                                                                                datasurceval = a[1];
                                                                                d1 = d1 + 1; break;
                                                                            }
                                                                            d2 = d2 + 1;
                                                                        }

                                                                    }
                                                                }
                                                                else if (str.ToString().ToLower() == "timestamp")
                                                                {
                                                                    DateTime value = DateTime.Now;
                                                                    datasurceval = value.ToString(ModGlobal.TimeStamp);
                                                                }
                                                                else if (str.ToString().ToLower() == "DateStamp".ToLower())
                                                                {
                                                                    DateTime value = DateTime.Now;
                                                                    value = value.AddDays(ModGlobal.DateShift);
                                                                    datasurceval = value.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                                }
                                                                else if (str.ToString().ToLower() == "barcodevalue")
                                                                {
                                                                    datasurceval = pstrbarcodevalue;
                                                                }
                                                                else if (str.ToString().ToLower() == "Item Name/Number".ToLower() && objQBConfiguration.GetLabelConfigSettings("SubItemOfBarcode") == "1" && !String.IsNullOrEmpty(((clsSalesOrderLine)objdatasource[iCount]).SubItemof))
                                                                {
                                                                    datasurceval = ((clsSalesOrderLine)objdatasource[iCount]).SalesORderItemName.ToString();
                                                                }
                                                                else
                                                                {
                                                                    datasurceval = propertyInfos.GetValue((clsSalesOrderLine)objdatasource[iCount], null);
                                                                }
                                                            }
                                                            if (!String.IsNullOrEmpty(Convert.ToString(datasurceval)))
                                                            {
                                                                sb.Append(datasurceval);
                                                                sb.Append(delimiter1);
                                                            }
                                                        }
                                                        catch (Exception)
                                                        {
                                                            // As in the QR path, a failed piece is replaced only
                                                            // by a non-empty dictionary value for the token
                                                            // itself.
                                                            try
                                                            {
                                                                string LibelName = string.Empty;
                                                                if (lobjDataExtension.ContainsKey(str.ToString().Trim().ToUpper()))
                                                                {
                                                                    lobjDataExtension.TryGetValue(str.ToString().Trim().ToUpper(), out LibelName);
                                                                    datasurceval = LibelName;
                                                                    if (!String.IsNullOrEmpty(Convert.ToString(datasurceval)))
                                                                    {
                                                                        sb.Append(datasurceval);
                                                                        sb.Append(delimiter1);
                                                                    }
                                                                } 
                                                            }
                                                            catch (Exception)
                                                            {
                                                                datasurceval = string.Empty;
                                                            }                                                
                                                        }

                                                    }
                                                    if (sb.Length != 0)
                                                    {
                                                        // The shared builder is recut after each row, so the
                                                        // final value joins every row's pieces.
                                                        barcodevalue = sb.ToString().Remove(sb.Length - objclsTemplateLabelXmlwork.delimiter.Length, objclsTemplateLabelXmlwork.delimiter.Length);
                                                        barcodevalue = barcodevalue.Replace("∬∬", "");
                                                        barcodevalue = barcodevalue.Replace("--", " ");
                                                    }
                                                }
                                                else
                                                {
                                                    PropertyInfo propertyInfos = t.GetProperty(objclsTemplateLabelXmlwork.datasourcetext.ToString().Replace(System.Environment.NewLine, string.Empty).Trim());
                                                    try
                                                    {
                                                        if (objclsTemplateLabelXmlwork.datasourcetext.ToString().ToLower() == "entryone")
                                                        {
                                                            datasurceval = (!string.IsNullOrWhiteSpace(pstrdecnumber)) ? pstrdecnumber : ""; 
                                                        }
                                                        else if (objclsTemplateLabelXmlwork.datasourcetext.ToString().ToLower() == "entrytwo")
                                                        {
                                                            datasurceval = (!string.IsNullOrWhiteSpace(pstrcarrier)) ? pstrcarrier : "";
                                                        }
                                                        else if (objclsTemplateLabelXmlwork.datasourcetext.ToString().ToLower() == "static")
                                                        {
                                                            datasurceval = objclsTemplateLabelXmlwork.testdata.ToString();
                                                        }
                                                        else if (objclsTemplateLabelXmlwork.datasourcetext.ToString().ToLower() == "TimeStamp".ToLower())
                                                        {
                                                            DateTime value = DateTime.Now;
                                                            datasurceval = value.ToString(ModGlobal.TimeStamp);
                                                        }
                                                        else if (objclsTemplateLabelXmlwork.datasourcetext.ToString().ToLower() == "DateStamp".ToLower())
                                                        {
                                                            DateTime value = DateTime.Now;
                                                            value = value.AddDays(ModGlobal.DateShift);
                                                            datasurceval = value.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                        }
                                                        else if (objclsTemplateLabelXmlwork.datasourcetext.ToString().ToLower() == "barcodevalue")
                                                        {
                                                            datasurceval = pstrbarcodevalue;
                                                        }
                                                        else if (objclsTemplateLabelXmlwork.datasourcetext.ToLower() == "salesprice")
                                                        {
                                                            datasurceval = propertyInfos.GetValue((clsSalesOrderLine)objdatasource[iCount], null);
                                                            isDesc = double.TryParse(datasurceval.ToString(), out parsedValue);
                                                            if (isDesc == true)
                                                            {
                                                                datasurceval = Convert.ToDouble(datasurceval.ToString()).ToString("N2");
                                                            }
                                                            else
                                                            {
                                                                datasurceval = datasurceval.ToString();
                                                            }
                                                        }
                                                        else if (objclsTemplateLabelXmlwork.datasourcetext.ToLower() == "SalesOrderLineItemRefFullName".ToLower() && objQBConfiguration.GetLabelConfigSettings("SubItemOfBarcode") == "1" && !String.IsNullOrEmpty(((clsSalesOrderLine)objdatasource[iCount]).SubItemof))
                                                        {
                                                            datasurceval = ((clsSalesOrderLine)objdatasource[iCount]).SalesORderItemName.ToString();
                                                        }
                                                        else
                                                        {
                                                            datasurceval = propertyInfos.GetValue((clsSalesOrderLine)objdatasource[iCount], null);
                                                        }
                                                    }
                                                    catch (Exception)
                                                    {
                                                        datasurceval = string.Empty;
                                                        try
                                                        {
                                                            string LibelName = string.Empty;
                                                            if (lobjDataExtension.ContainsKey(objclsTemplateLabelXmlwork.datasourcetext.Trim().ToUpper()))
                                                            {
                                                                lobjDataExtension.TryGetValue(objclsTemplateLabelXmlwork.datasourcetext.Trim().ToUpper(), out LibelName);
                                                                datasurceval = LibelName;
                                                            }
                                                            else if (lobjDataExtension.ContainsKey(objclsTemplateLabelXmlwork.datasource.Trim().ToUpper()))
                                                            {
                                                                lobjDataExtension.TryGetValue(objclsTemplateLabelXmlwork.datasource.Trim().ToUpper(), out LibelName);
                                                                datasurceval = LibelName;
                                                            }
                                                            else
                                                            {
                                                                datasurceval = string.Empty;
                                                            }
                                                        }
                                                        catch (Exception)
                                                        {
                                                            datasurceval = string.Empty;
                                                        }  
                                                    }
                                                    // As with QR, a null property value becomes empty
                                                    // text here.
                                                    barcodevalue = Convert.ToString(datasurceval);
                                                }
                                            }
                                            try
                                            {
                                                // Nothing is drawn for a blank value.
                                                if (!string.IsNullOrWhiteSpace(barcodevalue))
                                                {
                                                    // Both sides come from imgwidth, so the Data Matrix
                                                    // is requested as a square. The raw string is parsed
                                                    // with Convert.ToInt32, so "100" requests 100 by 100
                                                    // pixels. A decimal such as "1.5" throws into the
                                                    // empty catch, and the field is dropped.
                                                    int imagewidth = Convert.ToInt32(objclsTemplateLabelXmlwork.imgwidth);
                                                    int imageheight = Convert.ToInt32(objclsTemplateLabelXmlwork.imgwidth);
                                                    int margin = 0;
                                                    // The writer is set to DATA_MATRIX. The options
                                                    // object has the QR options type, but only its
                                                    // general Width, Height and Margin settings are set.
                                                    // A margin of 0 adds no quiet zone around the
                                                    // symbol.
                                                    var datamatrixSize = new BarcodeWriterPixelData { Format = BarcodeFormat.DATA_MATRIX, Options = new ZXing.QrCode.QrCodeEncodingOptions { Height = imageheight, Width = imagewidth, Margin = margin } };
                                                    // The pixel data is turned into a bitmap and wrapped
                                                    // as an iTextSharp image, which is then placed like
                                                    // the other barcodes.
                                                    var pixelData = datamatrixSize.Write(barcodevalue);
                                                    var bitmap = pixelData.ToBitmap();
                                                    iTextSharp.text.Image iTextSharpPngImage = iTextSharp.text.Image.GetInstance(bitmap, iTextSharp.text.BaseColor.BLACK);
                                                    if (iTextSharpPngImage != null)
                                                    {
                                                        // Centring with LabelAlign "1" uses the same
                                                        // orientation rules as Code 128 and QR.
                                                        if (objclsTemplateLabelXmlwork.LabelAlign == "1")
                                                        {
                                                            if (Convert.ToSingle(objclsTemplateLabelXmlwork.orientation) == 0)
                                                            {
                                                                iTextSharpPngImage.SetAbsolutePosition((Width / 2) - ((iTextSharpPngImage.Width) / 2), yposition);
                                                            }
                                                            else if (Convert.ToSingle(objclsTemplateLabelXmlwork.orientation) == 90)
                                                            {
                                                                iTextSharpPngImage.SetAbsolutePosition(xposition, (Height / 2) - ((iTextSharpPngImage.Width) / 2));
                                                            }
                                                            else if (Convert.ToSingle(objclsTemplateLabelXmlwork.orientation) == 180)
                                                            {
                                                                iTextSharpPngImage.SetAbsolutePosition((Width / 2) - ((iTextSharpPngImage.Width) / 2), yposition);
                                                            }
                                                            else if (Convert.ToSingle(objclsTemplateLabelXmlwork.orientation) == 270)
                                                            {
                                                                iTextSharpPngImage.SetAbsolutePosition(xposition, (Height / 2) - ((iTextSharpPngImage.Width) / 2));
                                                            }
                                                            else
                                                            {
                                                                iTextSharpPngImage.SetAbsolutePosition(xposition, yposition);
                                                            }
                                                        }
                                                        else
                                                        {
                                                            iTextSharpPngImage.SetAbsolutePosition(xposition, yposition);
                                                        }
                                                        iTextSharpPngImage.RotationDegrees = (objclsTemplateLabelXmlwork.orientation != "") ? Convert.ToSingle(objclsTemplateLabelXmlwork.orientation) : 0f;
                                                        cb.AddImage(iTextSharpPngImage);
                                                    }
                                                }
                                            }
                                            catch (Exception)
                                            {

                                            }
                                        }
                                        else if (objclsTemplateLabelXmlwork.barcodetype.ToString().ToLower() == "upc-a")
                                        {
                                            // UPC-A has no delimited form. Each row resolves the
                                            // single name in datasourcetext, with the same
                                            // keyword, salesprice and sub-item rules as the other
                                            // single-value paths. Code is set only when the check
                                            // below passes, so the last row that passes supplies
                                            // the code.
                                            BarcodeEAN UPCAbarcode1 = new BarcodeEAN();
                                            for (int iCount = 0; iCount < objdatasource.Count; iCount++)
                                            {
                                                // The trimmed datasourcetext names the property. An
                                                // unknown name leaves propertyInfos null, and the
                                                // GetValue call on it throws into the catch.
                                                PropertyInfo propertyInfos = t.GetProperty(objclsTemplateLabelXmlwork.datasourcetext.ToString().Replace(System.Environment.NewLine, string.Empty).Trim());
                                                try
                                                {

                                                    if (objclsTemplateLabelXmlwork.datasourcetext.ToString().ToLower() == "entryone")
                                                    {
                                                        datasurceval = (!string.IsNullOrWhiteSpace(pstrdecnumber)) ? pstrdecnumber : ""; 
                                                    }
                                                    else if (objclsTemplateLabelXmlwork.datasourcetext.ToString().ToLower() == "entrytwo")
                                                    {
                                                        datasurceval = (!string.IsNullOrWhiteSpace(pstrcarrier)) ? pstrcarrier : "";
                                                    }
                                                    else if (objclsTemplateLabelXmlwork.datasourcetext.ToString().ToLower() == "static")
                                                    {
                                                        datasurceval = objclsTemplateLabelXmlwork.testdata.ToString();
                                                    }
                                                    else if (objclsTemplateLabelXmlwork.datasourcetext.ToString().ToLower() == "TimeStamp".ToLower())
                                                    {
                                                        DateTime value = DateTime.Now;
                                                        datasurceval = value.ToString(ModGlobal.TimeStamp);
                                                    }
                                                    else if (objclsTemplateLabelXmlwork.datasourcetext.ToString().ToLower() == "DateStamp".ToLower())
                                                    {
                                                        DateTime value = DateTime.Now;
                                                        value = value.AddDays(ModGlobal.DateShift);
                                                        datasurceval = value.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                    }
                                                    else if (objclsTemplateLabelXmlwork.datasourcetext.ToString().ToLower() == "barcodevalue")
                                                    {
                                                        datasurceval = pstrbarcodevalue;
                                                    }
                                                    else if (objclsTemplateLabelXmlwork.datasourcetext.ToLower() == "salesprice")
                                                    {
                                                        // salesprice is read and "N2"-formatted as in the
                                                        // other barcode paths before the check digit is
                                                        // appended.
                                                        datasurceval = propertyInfos.GetValue((clsSalesOrderLine)objdatasource[iCount], null);
                                                        isDesc = double.TryParse(datasurceval.ToString(), out parsedValue);
                                                        if (isDesc == true)
                                                        {
                                                            datasurceval = Convert.ToDouble(datasurceval.ToString()).ToString("N2");
                                                        }
                                                        else
                                                        {
                                                            datasurceval = datasurceval.ToString();
                                                        }
                                                    }
                                                    else if (objclsTemplateLabelXmlwork.datasourcetext.ToLower() == "SalesOrderLineItemRefFullName".ToLower() && objQBConfiguration.GetLabelConfigSettings("SubItemOfBarcode") == "1" && !String.IsNullOrEmpty(((clsSalesOrderLine)objdatasource[iCount]).SubItemof))
                                                    {
                                                        datasurceval = ((clsSalesOrderLine)objdatasource[iCount]).SalesORderItemName.ToString();
                                                    }
                                                    else
                                                    {
                                                        datasurceval = propertyInfos.GetValue((clsSalesOrderLine)objdatasource[iCount], null);
                                                    }
                                                }
                                                catch (Exception)
                                                {
                                                    datasurceval = string.Empty;
                                                    try
                                                    {
                                                        string LibelName = string.Empty;
                                                        if (lobjDataExtension.ContainsKey(objclsTemplateLabelXmlwork.datasourcetext.Trim().ToUpper()))
                                                        {
                                                            lobjDataExtension.TryGetValue(objclsTemplateLabelXmlwork.datasourcetext.Trim().ToUpper(), out LibelName);
                                                            datasurceval = LibelName;
                                                        }
                                                        else if (lobjDataExtension.ContainsKey(objclsTemplateLabelXmlwork.datasource.Trim().ToUpper()))
                                                        {
                                                            lobjDataExtension.TryGetValue(objclsTemplateLabelXmlwork.datasource.Trim().ToUpper(), out LibelName);
                                                            datasurceval = LibelName;
                                                        }
                                                        else
                                                        {
                                                            datasurceval = string.Empty;
                                                        }
                                                    }
                                                    catch (Exception)
                                                    {
                                                        datasurceval = string.Empty;
                                                    }  
                                                }

                                                // The result of GetUPCDigit, called with the value's
                                                // text and openWith, is appended to the value. A
                                                // null value joins as empty text, so only the
                                                // returned text remains. This step and the check
                                                // below sit outside any local try, so an exception
                                                // here ends the whole call through the outer catch.
                                                datasurceval = datasurceval + GetUPCDigit(Convert.ToString(datasurceval), openWith);

                                                // The code is set when ValidateChecksumDigit accepts
                                                // the extended text or openWith["Digit"] is true.
                                                // Otherwise this row leaves Code as it was, so an
                                                // earlier row's code may still be drawn.
                                                if (ValidateChecksumDigit(Convert.ToString(datasurceval)) || openWith["Digit"])
                                                {
                                                    if (objclsTemplateLabelXmlwork.datasourcetext.ToLower().Trim() == "salesprice")
                                                    {
                                                        isDesc = double.TryParse(objclsTemplateLabelXmlwork.testdata.Trim(), out parsedValue);
                                                        if (isDesc == true)
                                                        {
                                                            UPCAbarcode1.Code = Convert.ToDouble(datasurceval.ToString()).ToString("N2");
                                                        }
                                                        else
                                                        {
                                                            UPCAbarcode1.Code = (datasurceval != null) ? datasurceval.ToString() : string.Empty;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        UPCAbarcode1.Code = (datasurceval != null) ? datasurceval.ToString() : string.Empty;
                                                    }
                                                }
                                            }
                                            // UPC-A settings are applied after the row loop, as
                                            // for Code 128. CodeType selects UPC-A through the
                                            // library's own constant.
                                            UPCAbarcode1.StartStopText = false;
                                            UPCAbarcode1.CodeType = Barcode.UPCA;
                                            UPCAbarcode1.Extended = true;
                                            try
                                            {
                                                if (UPCAbarcode1.Code != null && UPCAbarcode1.Code != string.Empty)
                                                {
                                                    // Visibility follows the Code 128 rule: fontsize 0
                                                    // or a false barcharvisible hides the digits, and
                                                    // unparsable barcharvisible text drops the barcode
                                                    // through the empty catch.
                                                    if (fontsize == 0 || !Convert.ToBoolean(objclsTemplateLabelXmlwork.barcharvisible) == true)
                                                    {
                                                        UPCAbarcode1.Font = null;
                                                    }
                                                    else
                                                    {
                                                        UPCAbarcode1.Font = BaseFont.CreateFont(BaseFont.HELVETICA, BaseFont.CP1252, false);
                                                        UPCAbarcode1.Size = fontsize;

                                                        // DataCharView 0 puts the digits above the bars,
                                                        // since a negative Baseline means text above. The
                                                        // amount is a quarter of fontsize, rounded to a
                                                        // whole number and then divided with integer
                                                        // division. Fontsize 10 gives 10 / 4 = 2 and a
                                                        // Baseline of -2. Any other DataCharView puts the
                                                        // digits fontsize below the bars, and non-numeric
                                                        // DataCharView text throws into the empty catch.
                                                        if (Convert.ToInt32(objclsTemplateLabelXmlwork.DataCharView) == 0)
                                                        {
                                                            UPCAbarcode1.Baseline = Convert.ToSingle(-(Convert.ToInt32(fontsize) / 4));
                                                        }
                                                        else
                                                        {
                                                            UPCAbarcode1.Baseline = Convert.ToSingle(fontsize);
                                                        }

                                                        // DataCharAlign 0, 1 and 2 give left, centred and
                                                        // right digits, and any other number falls back to
                                                        // centred. Text that is not a whole number throws
                                                        // into the empty catch and drops the barcode.
                                                        switch (Convert.ToInt32(objclsTemplateLabelXmlwork.DataCharAlign))
                                                        {
                                                            case 0:
                                                                UPCAbarcode1.TextAlignment = Element.ALIGN_LEFT;
                                                                break;
                                                            case 1:
                                                                UPCAbarcode1.TextAlignment = Element.ALIGN_CENTER;
                                                                break;
                                                            case 2:
                                                                UPCAbarcode1.TextAlignment = Element.ALIGN_RIGHT;
                                                                break;
                                                            default:
                                                                UPCAbarcode1.TextAlignment = Element.ALIGN_CENTER;
                                                                break;

                                                        }
                                                    }
                                                    // Bar width and height are set as for Code 128: X
                                                    // from the raw imgwidth string, and the height
                                                    // stretched to the converted imgheight.
                                                    UPCAbarcode1.X = Convert.ToSingle(objclsTemplateLabelXmlwork.imgwidth);
                                                    iTextSharp.text.Image iTextSharpImage = UPCAbarcode1.CreateImageWithBarcode(cb, new iTextSharp.text.BaseColor(System.Drawing.Color.Black), new iTextSharp.text.BaseColor(System.Drawing.Color.Black));
                                                    iTextSharpImage.ScaleAbsolute(iTextSharpImage.Width, (float)imgheight);
                                                    // Centring with LabelAlign "1" uses the same
                                                    // orientation rules as the other barcodes.
                                                    if (objclsTemplateLabelXmlwork.LabelAlign == "1")
                                                    {
                                                        if (Convert.ToSingle(objclsTemplateLabelXmlwork.orientation) == 0)
                                                        {
                                                            iTextSharpImage.SetAbsolutePosition((Width / 2) - ((iTextSharpImage.Width) / 2), yposition);
                                                        }
                                                        else if (Convert.ToSingle(objclsTemplateLabelXmlwork.orientation) == 90)
                                                        {
                                                            iTextSharpImage.SetAbsolutePosition(xposition, (Height / 2) - ((iTextSharpImage.Width) / 2));
                                                        }
                                                        else if (Convert.ToSingle(objclsTemplateLabelXmlwork.orientation) == 180)
                                                        {
                                                            iTextSharpImage.SetAbsolutePosition((Width / 2) - ((iTextSharpImage.Width) / 2), yposition);
                                                        }
                                                        else if (Convert.ToSingle(objclsTemplateLabelXmlwork.orientation) == 270)
                                                        {
                                                            iTextSharpImage.SetAbsolutePosition(xposition, (Height / 2) - ((iTextSharpImage.Width) / 2));
                                                        }
                                                        else
                                                        {
                                                            iTextSharpImage.SetAbsolutePosition(xposition, yposition);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        iTextSharpImage.SetAbsolutePosition(xposition, yposition);
                                                    }
                                                    iTextSharpImage.RotationDegrees = (objclsTemplateLabelXmlwork.orientation != "") ? Convert.ToSingle(objclsTemplateLabelXmlwork.orientation) : 0f;
                                                    cb.AddImage(iTextSharpImage);
                                                }
                                            }
                                            catch (Exception)
                                            {
                                            }
                                        }
                                        else if (objclsTemplateLabelXmlwork.barcodetype.ToString().ToLower() == "code39")
                                        {
                                            // Code 39 resolves values like Code 128: one barcode
                                            // object, a fresh StringBuilder per row, the fallback
                                            // lookup on the whole datasource string, and the last
                                            // row's value drawn.
                                            Barcode39 Code39barcode1 = new Barcode39();
                                            for (int iCount = 0; iCount < objdatasource.Count; iCount++)
                                            {
                                                StringBuilder sb = new StringBuilder();
                                                // The delimiter test chooses between joining the
                                                // names in datasource and resolving the single name
                                                // in datasourcetext, as in the Code 128 path.
                                                if (!String.IsNullOrEmpty(objclsTemplateLabelXmlwork.delimiter))
                                                {
                                                    strList = new List<string>();
                                                    int d1 = 0;
                                                    String delimiter1 = objclsTemplateLabelXmlwork.delimiter;
                                                    string s3 = objclsTemplateLabelXmlwork.datasource.Replace(objclsTemplateLabelXmlwork.delimiter, "~");
                                                    strList = s3.Split(new char[] { '~' }).ToList();

                                                    foreach (string str in strList)
                                                    {
                                                        PropertyInfo propertyInfos = t.GetProperty(str.ToString().Replace(System.Environment.NewLine, string.Empty).Trim());
                                                        try
                                                        {
                                                            if (str.ToString().ToLower() == "entryone")
                                                            {
                                                                datasurceval = (!string.IsNullOrWhiteSpace(pstrdecnumber)) ? pstrdecnumber : "";


                                                            }
                                                            else if (str.ToString().ToLower() == "entrytwo")
                                                            {
                                                                datasurceval = (!string.IsNullOrWhiteSpace(pstrcarrier)) ? pstrcarrier : "";
                                                            }
                                                            else if (str.ToString().ToLower() == "static")
                                                            {
                                                                datasurceval = objclsTemplateLabelXmlwork.testdata.ToString();
                                                            }
                                                            else
                                                            {
                                                                if (str.ToString().ToLower() == "Static1".ToLower())
                                                                {
                                                                    string str1 = objclsTemplateLabelXmlwork.datasourcetext.Replace(objclsTemplateLabelXmlwork.delimiter, "~");
                                                                    List<string> strList1 = str1.Split(new char[] { '~' }).ToList();
                                                                    int d2 = 0;
                                                                    foreach (string str2 in strList1)
                                                                    {
                                                                        string[] a = str2.Split(new char[] { '∬' });

                                                                        if (a.Length > 1)
                                                                        {
                                                                            if (d2 == d1)
                                                                            {
                                                                                datasurceval = a[1];
                                                                                d1 = d1 + 1; break;
                                                                            }
                                                                            d2 = d2 + 1;
                                                                        }

                                                                    }
                                                                }
                                                                else if (str.ToString().ToLower() == "TimeStamp".ToLower())
                                                                {
                                                                    DateTime value = DateTime.Now;
                                                                    datasurceval = value.ToString(ModGlobal.TimeStamp);
                                                                }
                                                                else if (str.ToString().ToLower() == "DateStamp".ToLower())
                                                                {
                                                                    DateTime value = DateTime.Now;
                                                                    value = value.AddDays(ModGlobal.DateShift);
                                                                    datasurceval = value.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                                }
                                                                else if (str.ToString().ToLower() == "barcodevalue")
                                                                {
                                                                    datasurceval = pstrbarcodevalue;
                                                                }
                                                                else if (str.ToString().ToLower() == "Item Name/Number".ToLower() && objQBConfiguration.GetLabelConfigSettings("SubItemOfBarcode") == "1" && !String.IsNullOrEmpty(((clsSalesOrderLine)objdatasource[iCount]).SubItemof))
                                                                {
                                                                    datasurceval = ((clsSalesOrderLine)objdatasource[iCount]).SalesORderItemName.ToString();
                                                                }
                                                                else
                                                                {
                                                                    datasurceval = propertyInfos.GetValue((clsSalesOrderLine)objdatasource[iCount], null);
                                                                }
                                                            }
                                                        }
                                                        catch (Exception)
                                                        {
                                                            datasurceval = string.Empty;
                                                            try
                                                            {
                                                                string LibelName = string.Empty;
                                                                if (lobjDataExtension.ContainsKey(str.ToString().Trim().ToUpper()))
                                                                {
                                                                    lobjDataExtension.TryGetValue(str.ToString().Trim().ToUpper(), out LibelName);
                                                                    datasurceval = LibelName;
                                                                }
                                                                else if (lobjDataExtension.ContainsKey(objclsTemplateLabelXmlwork.datasource.Trim().ToUpper()))
                                                                {
                                                                    lobjDataExtension.TryGetValue(objclsTemplateLabelXmlwork.datasource.Trim().ToUpper(), out LibelName);
                                                                    datasurceval = LibelName;
                                                                }
                                                                else
                                                                {
                                                                    datasurceval = string.Empty;
                                                                }
                                                            }
                                                            catch (Exception)
                                                            {
                                                                datasurceval = string.Empty;
                                                            }   
                                                        }
                                                        if (!String.IsNullOrEmpty(Convert.ToString(datasurceval)))
                                                        {
                                                            sb.Append(datasurceval);
                                                            sb.Append(delimiter1);
                                                        }
                                                    }

                                                    if (sb.Length != 0)
                                                    {
                                                        // Trailing delimiter removal and the "∬∬" and "--"
                                                        // replacements match the Code 128 path.
                                                        datasurceval = sb.ToString().Remove(sb.Length - objclsTemplateLabelXmlwork.delimiter.Length, objclsTemplateLabelXmlwork.delimiter.Length);
                                                        datasurceval = datasurceval.ToString().Replace("∬∬", "");
                                                        datasurceval = datasurceval.ToString().Replace("--", " ");
                                                    }
                                                }
                                                else
                                                {
                                                    PropertyInfo propertyInfos = t.GetProperty(objclsTemplateLabelXmlwork.datasourcetext.ToString().Replace(System.Environment.NewLine, string.Empty).Trim());
                                                    try
                                                    {
                                                        if (objclsTemplateLabelXmlwork.datasourcetext.ToString().ToLower() == "entryone")
                                                        {
                                                            datasurceval = (!string.IsNullOrWhiteSpace(pstrdecnumber)) ? pstrdecnumber : "";
                                                        }
                                                        else if (objclsTemplateLabelXmlwork.datasourcetext.ToString().ToLower() == "entrytwo")
                                                        {
                                                            datasurceval = (!string.IsNullOrWhiteSpace(pstrcarrier)) ? pstrcarrier : "";
                                                        }
                                                        else if (objclsTemplateLabelXmlwork.datasourcetext.ToString().ToLower() == "static")
                                                        {
                                                            datasurceval = objclsTemplateLabelXmlwork.testdata.ToString();
                                                        }
                                                        else if (objclsTemplateLabelXmlwork.datasourcetext.ToString().ToLower() == "TimeStamp".ToLower())
                                                        {
                                                            DateTime value = DateTime.Now;
                                                            datasurceval = value.ToString(ModGlobal.TimeStamp);
                                                        }
                                                        else if (objclsTemplateLabelXmlwork.datasourcetext.ToString().ToLower() == "DateStamp".ToLower())
                                                        {
                                                            DateTime value = DateTime.Now;
                                                            value = value.AddDays(ModGlobal.DateShift);
                                                            datasurceval = value.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                        }
                                                        else if (objclsTemplateLabelXmlwork.datasourcetext.ToString().ToLower() == "barcodevalue")
                                                        {
                                                            datasurceval = pstrbarcodevalue;
                                                        }
                                                        else if (objclsTemplateLabelXmlwork.datasourcetext.ToLower() == "salesprice")
                                                        {
                                                            datasurceval = propertyInfos.GetValue((clsSalesOrderLine)objdatasource[iCount], null);
                                                            isDesc = double.TryParse(datasurceval.ToString(), out parsedValue);
                                                            if (isDesc == true)
                                                            {
                                                                datasurceval = Convert.ToDouble(datasurceval.ToString()).ToString("N2");
                                                            }
                                                            else
                                                            {
                                                                datasurceval = datasurceval.ToString();
                                                            }
                                                        }
                                                        else if (objclsTemplateLabelXmlwork.datasourcetext.ToLower() == "SalesOrderLineItemRefFullName".ToLower() && objQBConfiguration.GetLabelConfigSettings("SubItemOfBarcode") == "1" && !String.IsNullOrEmpty(((clsSalesOrderLine)objdatasource[iCount]).SubItemof))
                                                        {
                                                            datasurceval = ((clsSalesOrderLine)objdatasource[iCount]).SalesORderItemName.ToString();
                                                        }
                                                        else
                                                        {
                                                            datasurceval = propertyInfos.GetValue((clsSalesOrderLine)objdatasource[iCount], null);
                                                        }
                                                    }
                                                    catch (Exception)
                                                    {
                                                        datasurceval = string.Empty;
                                                        try
                                                        {
                                                            string LibelName = string.Empty;
                                                            if (lobjDataExtension.ContainsKey(objclsTemplateLabelXmlwork.datasourcetext.Trim().ToUpper()))
                                                            {
                                                                lobjDataExtension.TryGetValue(objclsTemplateLabelXmlwork.datasourcetext.Trim().ToUpper(), out LibelName);
                                                                datasurceval = LibelName;
                                                            }
                                                            else if (lobjDataExtension.ContainsKey(objclsTemplateLabelXmlwork.datasource.Trim().ToUpper()))
                                                            {
                                                                lobjDataExtension.TryGetValue(objclsTemplateLabelXmlwork.datasource.Trim().ToUpper(), out LibelName);
                                                                datasurceval = LibelName;
                                                            }
                                                            else
                                                            {
                                                                datasurceval = string.Empty;
                                                            }
                                                        }
                                                        catch (Exception)
                                                        {
                                                            datasurceval = string.Empty;
                                                        }  
                                                    }
                                                }
                                                // salesprice is formatted again with "N2" here. This
                                                // test does not trim datasourcetext, so a name with
                                                // spaces around it is not treated as salesprice at
                                                // this step.
                                                if (objclsTemplateLabelXmlwork.datasourcetext.ToLower() == "salesprice" && datasurceval != null)
                                                {
                                                    isDesc = double.TryParse(datasurceval.ToString(), out parsedValue);
                                                    if (isDesc == true)
                                                    {
                                                        Code39barcode1.Code = Convert.ToDouble(datasurceval.ToString()).ToString("N2");
                                                    }
                                                    else
                                                    {
                                                        Code39barcode1.Code = (datasurceval != null) ? datasurceval.ToString() : string.Empty;
                                                    }
                                                }
                                                else
                                                {
                                                    Code39barcode1.Code = (datasurceval != null) ? datasurceval.ToString() : string.Empty;
                                                }
                                            }

                                            // Only StartStopText and Extended are set for Code 39.
                                            // Extended lets the library encode characters outside
                                            // the basic Code 39 set, and no checksum settings are
                                            // changed.
                                            Code39barcode1.StartStopText = false;
                                            Code39barcode1.Extended = true;
                                            try
                                            {
                                                if (Code39barcode1.Code != null && Code39barcode1.Code != string.Empty)
                                                {
                                                    if (fontsize == 0 || !Convert.ToBoolean(objclsTemplateLabelXmlwork.barcharvisible) == true)
                                                    {
                                                        Code39barcode1.Font = null;
                                                    }
                                                    else
                                                    {
                                                        Code39barcode1.Font = BaseFont.CreateFont(BaseFont.HELVETICA, BaseFont.CP1252, false);
                                                        Code39barcode1.Size = fontsize;
                                                        // Digit baseline and alignment follow the same
                                                        // DataCharView and DataCharAlign rules as UPC-A.
                                                        if (Convert.ToInt32(objclsTemplateLabelXmlwork.DataCharView) == 0)
                                                        {
                                                            Code39barcode1.Baseline = Convert.ToSingle(-(Convert.ToInt32(fontsize) / 4));
                                                        }
                                                        else
                                                        {
                                                            Code39barcode1.Baseline = Convert.ToSingle(fontsize);
                                                        }

                                                        switch (Convert.ToInt32(objclsTemplateLabelXmlwork.DataCharAlign))
                                                        {
                                                            case 0:
                                                                Code39barcode1.TextAlignment = Element.ALIGN_LEFT;
                                                                break;
                                                            case 1:
                                                                Code39barcode1.TextAlignment = Element.ALIGN_CENTER;
                                                                break;
                                                            case 2:
                                                                Code39barcode1.TextAlignment = Element.ALIGN_RIGHT;
                                                                break;
                                                            default:
                                                                Code39barcode1.TextAlignment = Element.ALIGN_CENTER;
                                                                break;
                                                        }
                                                    }
                                                    // X and the stretched height are set as for the
                                                    // other linear barcodes.
                                                    Code39barcode1.X = Convert.ToSingle(objclsTemplateLabelXmlwork.imgwidth);
                                                    iTextSharp.text.Image iTextSharpImage = Code39barcode1.CreateImageWithBarcode(cb, new iTextSharp.text.BaseColor(System.Drawing.Color.Black), new iTextSharp.text.BaseColor(System.Drawing.Color.Black));
                                                    iTextSharpImage.ScaleAbsolute(iTextSharpImage.Width, (float)imgheight);
                                                    if (objclsTemplateLabelXmlwork.LabelAlign == "1")
                                                    {
                                                        if (Convert.ToSingle(objclsTemplateLabelXmlwork.orientation) == 0)
                                                        {
                                                            iTextSharpImage.SetAbsolutePosition((Width / 2) - ((iTextSharpImage.Width) / 2), yposition);
                                                        }
                                                        else if (Convert.ToSingle(objclsTemplateLabelXmlwork.orientation) == 90)
                                                        {
                                                            iTextSharpImage.SetAbsolutePosition(xposition, (Height / 2) - ((iTextSharpImage.Width) / 2));
                                                        }
                                                        else if (Convert.ToSingle(objclsTemplateLabelXmlwork.orientation) == 180)
                                                        {
                                                            iTextSharpImage.SetAbsolutePosition((Width / 2) - ((iTextSharpImage.Width) / 2), yposition);
                                                        }
                                                        else if (Convert.ToSingle(objclsTemplateLabelXmlwork.orientation) == 270)
                                                        {
                                                            iTextSharpImage.SetAbsolutePosition(xposition, (Height / 2) - ((iTextSharpImage.Width) / 2));
                                                        }
                                                        else
                                                        {
                                                            iTextSharpImage.SetAbsolutePosition(xposition, yposition);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        iTextSharpImage.SetAbsolutePosition(xposition, yposition);
                                                    }
                                                    iTextSharpImage.RotationDegrees = (objclsTemplateLabelXmlwork.orientation != "") ? Convert.ToSingle(objclsTemplateLabelXmlwork.orientation) : 0f;
                                                    cb.AddImage(iTextSharpImage);
                                                }
                                            }
                                            catch (Exception)
                                            {

                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Text fields draw every row rather than only the last.
                                        // Each row's value is resolved and drawn inside the row
                                        // loop, at the same template position unless a layout step
                                        // moves it, so several rows print on top of one another.
                                        bool isDescriptionValue = false;
                                        bool lineBreakEnable = false;
                                        string fontype = "Helvetica";
                                        // A null FontType or FontColor is treated as "0", which
                                        // maps to Helvetica and black.
                                        string _strfonttype = objclsTemplateLabelXmlwork.FontType;
                                        if (_strfonttype == null)
                                        {
                                            _strfonttype = "0";
                                        }
                                        BaseColor customColor = BaseColor.BLACK;
                                        string _strfontColor = objclsTemplateLabelXmlwork.FontColor;
                                        if (_strfontColor == null)
                                        {
                                            _strfontColor = "0";
                                        }
                                        // FontType codes 0 to 13 name the fourteen standard PDF
                                        // fonts, and any other code falls back to Helvetica. The
                                        // codes are matched as exact strings, so "01" is not 1.
                                        switch (_strfonttype)
                                        {
                                            case "0":
                                                fontype = "Helvetica";
                                                break;
                                            case "1":
                                                fontype = "Helvetica-Bold";
                                                break;
                                            case "2":
                                                fontype = "Helvetica-BoldOblique";
                                                break;
                                            case "3":
                                                fontype = "Helvetica-Oblique";
                                                break;
                                            case "4":
                                                fontype = "Courier";
                                                break;
                                            case "5":
                                                fontype = "Courier-Bold";
                                                break;
                                            case "6":
                                                fontype = "Courier-BoldOblique";
                                                break;
                                            case "7":
                                                fontype = "Courier-Oblique";
                                                break;
                                            case "8":
                                                fontype = "Times-Roman";
                                                break;
                                            case "9":
                                                fontype = "Times-Bold";
                                                break;
                                            case "10":
                                                fontype = "Times-BoldItalic";
                                                break;
                                            case "11":
                                                fontype = "Times-Italic";
                                                break;
                                            case "12":
                                                fontype = "Symbol";
                                                break;
                                            case "13":
                                                fontype = "ZapfDingbats";
                                                break;
                                            default:
                                                fontype = "Helvetica";
                                                break;
                                        }
                                        // FontColor codes 0 to 12 pick iTextSharp's predefined
                                        // colours, and anything else gives black.
                                        switch (_strfontColor)
                                        {
                                            case "0":
                                                customColor = BaseColor.BLACK;
                                                break;
                                            case "1":
                                                customColor = BaseColor.GREEN;
                                                break;
                                            case "2":
                                                customColor = BaseColor.WHITE;
                                                break;
                                            case "3":
                                                customColor = BaseColor.MAGENTA;
                                                break;
                                            case "4":
                                                customColor = BaseColor.PINK;
                                                break;
                                            case "5":
                                                customColor = BaseColor.GRAY;
                                                break;
                                            case "6":
                                                customColor = BaseColor.BLUE;
                                                break;
                                            case "7":
                                                customColor = BaseColor.CYAN;
                                                break;
                                            case "8":
                                                customColor = BaseColor.DARK_GRAY;
                                                break;
                                            case "9":
                                                customColor = BaseColor.LIGHT_GRAY;
                                                break;
                                            case "10":
                                                customColor = BaseColor.ORANGE;
                                                break;
                                            case "11":
                                                customColor = BaseColor.RED;
                                                break;
                                            case "12":
                                                customColor = BaseColor.YELLOW;
                                                break;
                                            default:
                                                customColor = BaseColor.BLACK;
                                                break;
                                        }
                                        // The fill colour is set on the shared layer before the
                                        // text block, so it colours every line this field draws.
                                        cb.SetColorFill(customColor);
                                        // BeginText opens one text block for the field, and the
                                        // EndText after the row loop closes it. Every
                                        // ShowTextAligned call below runs between the two.
                                        cb.BeginText();
                                        // The PDF font is looked up by name through FontFactory,
                                        // and a fontsize of 0 gives invisible text. The centring
                                        // code further down measures text with Arial Bold through
                                        // GDI+, not with this font.
                                        cb.SetFontAndSize(FontFactory.GetFont(fontype).BaseFont, fontsize);
                                        cb.SetTextMatrix(xposition, yposition);
                                        // Each row is resolved and drawn before the next one
                                        // starts, so datasurceval always holds the current row's
                                        // text when drawing begins.
                                        for (int iCount = 0; iCount < objdatasource.Count; iCount++)
                                        {
                                            StringBuilder sb = new StringBuilder();
                                            if (!String.IsNullOrEmpty(objclsTemplateLabelXmlwork.delimiter))
                                            {
                                                strList = new List<string>();
                                                int d1 = 0;
                                                String delimiter1 = objclsTemplateLabelXmlwork.delimiter;
                                                string s3 = objclsTemplateLabelXmlwork.datasource.Replace(objclsTemplateLabelXmlwork.delimiter, "~");
                                                strList = s3.Split(new char[] { '~' }).ToList();

                                                foreach (string str in strList)
                                                {
                                                    PropertyInfo propertyInfos = t.GetProperty(str.ToString().Replace(System.Environment.NewLine, string.Empty).Trim());
                                                    try
                                                    {
                                                        // Values are resolved only when
                                                        // pstrQtyContainerCheck is "0" or "1". For any other
                                                        // value nothing is assigned, and datasurceval keeps
                                                        // the value from the previous field or row.
                                                        if (pstrQtyContainerCheck == "1" || pstrQtyContainerCheck == "0")
                                                        {
                                                            // The keyword order here differs from the barcode
                                                            // paths. barcodevalue is checked before static,
                                                            // SalesOrderLineDesc and PrintLblQty are handled,
                                                            // and there is no "Item Name/Number" sub-item rule.
                                                            if (str.ToString().ToLower() == "entryone")
                                                            {
                                                                datasurceval = (!string.IsNullOrWhiteSpace(pstrdecnumber)) ? pstrdecnumber : "";

                                                            }
                                                            else if (str.ToString().ToLower() == "entrytwo")
                                                            {
                                                                datasurceval = (!string.IsNullOrWhiteSpace(pstrcarrier)) ? pstrcarrier : "";
                                                            }
                                                            else if (str.ToString().ToLower() == "barcodevalue")
                                                            {
                                                                datasurceval = pstrbarcodevalue;
                                                            }
                                                            else if (str.ToString().ToLower() == "static")
                                                            {
                                                                datasurceval = objclsTemplateLabelXmlwork.testdata.ToString();
                                                            }
                                                            else
                                                            {
                                                                if (str.ToString().ToLower() == "Static1".ToLower())
                                                                {
                                                                    string str1 = objclsTemplateLabelXmlwork.datasourcetext.Replace(objclsTemplateLabelXmlwork.delimiter, "~");
                                                                    List<string> strList1 = str1.Split(new char[] { '~' }).ToList();
                                                                    int d2 = 0;
                                                                    foreach (string str2 in strList1)
                                                                    {
                                                                        string[] a = str2.Split(new char[] { '∬' });

                                                                        if (a.Length > 1)
                                                                        {
                                                                            if (d2 == d1)
                                                                            {
                                                                                datasurceval = a[1];
                                                                                d1 = d1 + 1; break;
                                                                            }
                                                                            d2 = d2 + 1;
                                                                        }

                                                                    }
                                                                }
                                                                else if (str.ToString() == "SalesOrderLineDesc" && editDesc != null)
                                                                {
                                                                    if (objclsTemplateLabelXmlwork.trimTextValue != null && objclsTemplateLabelXmlwork.trimTextValue != "")
                                                                    {
                                                                        string trimTextvalue = objclsTemplateLabelXmlwork.trimTextValue;
                                                                        string trimTextvalue1 = objclsTemplateLabelXmlwork.trimTextValue1 != null ? objclsTemplateLabelXmlwork.trimTextValue1 : "";
                                                                        string trimSelect = objclsTemplateLabelXmlwork.trimSelection;
                                                                        string[] trimvalue = new[] { trimTextvalue };
                                                                        // Splitting editDesc on trimTextValue finds the
                                                                        // marker; more than one piece means it was found.
                                                                        string[] trimvalue1 = editDesc.ToString().Split(trimvalue, StringSplitOptions.None);
                                                                        if (trimvalue1.Count() > 1)
                                                                        {
                                                                            if (trimSelect == "trimafter")
                                                                            {
                                                                                // trimafter keeps only the piece between the first
                                                                                // and second marker, so with marker "-" and editDesc
                                                                                // "Red-Cup-Large" it yields "Cup". trimbefore keeps
                                                                                // "Red". Any other trimSelection keeps the whole
                                                                                // text.
                                                                                datasurceval = trimvalue1[1].ToString();
                                                                            }
                                                                            else if (trimSelect == "trimbefore")
                                                                            {

                                                                                datasurceval = trimvalue1[0].ToString();
                                                                            }
                                                                            else
                                                                            {
                                                                                datasurceval = editDesc.ToString();
                                                                            }
                                                                        }
                                                                        else if (trimTextvalue1 != "")
                                                                        {
                                                                            string[] trimvalue2 = new[] { trimTextvalue1 };
                                                                            string[] trimvalue22 = editDesc.ToString().Split(trimvalue2, StringSplitOptions.None);
                                                                            if (trimvalue22.Count() > 1)
                                                                            {
                                                                                if (trimSelect == "trimafter")
                                                                                {
                                                                                    datasurceval = trimvalue22[1].ToString();
                                                                                }
                                                                                else if (trimSelect == "trimbefore")
                                                                                {

                                                                                    datasurceval = trimvalue22[0].ToString();
                                                                                }
                                                                                else
                                                                                {
                                                                                    datasurceval = editDesc.ToString();
                                                                                }
                                                                            }
                                                                            else
                                                                            {
                                                                                datasurceval = editDesc.ToString();
                                                                            }
                                                                        }
                                                                        else
                                                                        {
                                                                            datasurceval = editDesc.ToString();
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        datasurceval = editDesc.ToString();
                                                                    }
                                                                }
                                                                else if (str.ToString().ToLower() == "TimeStamp".ToLower())
                                                                {
                                                                    DateTime value = DateTime.Now;
                                                                    datasurceval = value.ToString(ModGlobal.TimeStamp);
                                                                }
                                                                else if (str.ToString().ToLower() == "DateStamp".ToLower())
                                                                {
                                                                    DateTime value = DateTime.Now;
                                                                    value = value.AddDays(ModGlobal.DateShift);
                                                                    datasurceval = value.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                                }
                                                                else if (str.ToString().ToLower() == "PrintLblQty".ToLower())
                                                                {
                                                                    // PrintLblQty prints SalesOrderQuantity. The int is
                                                                    // boxed and turned into text when appended.
                                                                    datasurceval = Convert.ToInt32(SalesOrderQuantity);
                                                                }
                                                                else
                                                                {
                                                                    // Any other name reads the row by reflection, and an
                                                                    // unknown name throws into the catch.
                                                                    datasurceval = propertyInfos.GetValue((clsSalesOrderLine)objdatasource[iCount], null);
                                                                }
                                                            }
                                                        }
                                                    }
                                                    catch (Exception)
                                                    {
                                                        datasurceval = string.Empty;
                                                        try
                                                        {
                                                            string LibelName = string.Empty;
                                                            // The text fallback tries the token as a key, then
                                                            // the whole datasource string, as Code 128 and Code
                                                            // 39 do.
                                                            if (lobjDataExtension.ContainsKey(str.Trim().ToUpper()))
                                                            {
                                                                lobjDataExtension.TryGetValue(str.Trim().ToUpper(), out LibelName);
                                                                datasurceval = LibelName;
                                                            }
                                                            else if (lobjDataExtension.ContainsKey(objclsTemplateLabelXmlwork.datasource.Trim().ToUpper()))
                                                            {
                                                                lobjDataExtension.TryGetValue(objclsTemplateLabelXmlwork.datasource.Trim().ToUpper(), out LibelName);
                                                                datasurceval = LibelName;
                                                            }
                                                            else
                                                            {
                                                                datasurceval = string.Empty;
                                                            }
                                                        }
                                                        catch (Exception)
                                                        {
                                                            datasurceval = string.Empty;
                                                        }  
                                                    }
                                                    // Pieces are joined as for Code 128: only non-empty
                                                    // values are kept, each followed by the delimiter.
                                                    if (!String.IsNullOrEmpty(Convert.ToString(datasurceval)))
                                                    {
                                                        sb.Append(datasurceval);
                                                        sb.Append(delimiter1);
                                                    }
                                                }

                                                if (sb.Length != 0)
                                                {
                                                    // The trailing delimiter is cut and the "∬∬" and
                                                    // "--" replacements are applied. With no pieces,
                                                    // datasurceval keeps the last piece's own value.
                                                    datasurceval = sb.ToString().Remove(sb.Length - objclsTemplateLabelXmlwork.delimiter.Length, objclsTemplateLabelXmlwork.delimiter.Length);
                                                    datasurceval = datasurceval.ToString().Replace("∬∬", "");
                                                    datasurceval = datasurceval.ToString().Replace("--", " ");
                                                }
                                            }
                                            else
                                            {
                                                // The single-value text path resolves datasourcetext
                                                // under the same pstrQtyContainerCheck gate.
                                                PropertyInfo propertyInfos = t.GetProperty(objclsTemplateLabelXmlwork.datasourcetext.ToString().Replace(System.Environment.NewLine, string.Empty).Trim());
                                                try
                                                {
                                                    if (pstrQtyContainerCheck == "1" || pstrQtyContainerCheck == "0")
                                                    {
                                                        if (objclsTemplateLabelXmlwork.datasourcetext.ToString().ToLower() == "entryone")
                                                        {
                                                            datasurceval = (!string.IsNullOrWhiteSpace(pstrdecnumber)) ? pstrdecnumber : "";
                                                           
                                                        }
                                                        else if (objclsTemplateLabelXmlwork.datasourcetext.ToString().ToLower() == "entrytwo")
                                                        {
                                                            datasurceval = (!string.IsNullOrWhiteSpace(pstrcarrier)) ? pstrcarrier : "";
                                                        }
                                                        else if (objclsTemplateLabelXmlwork.datasourcetext.ToString().ToLower() == "barcodevalue")
                                                        {
                                                            datasurceval = pstrbarcodevalue;
                                                        }
                                                        else if (objclsTemplateLabelXmlwork.datasourcetext.ToString().ToLower() == "static")
                                                        {
                                                            datasurceval = objclsTemplateLabelXmlwork.testdata.ToString();
                                                        }
                                                        else if (objclsTemplateLabelXmlwork.datasourcetext.ToString()== "SalesOrderLineDesc" && editDesc != null )
                                                        {
                                                            // The description trim rules are the same as in the
                                                            // delimited path above.
                                                            if (objclsTemplateLabelXmlwork.trimTextValue != null && objclsTemplateLabelXmlwork.trimTextValue != "" )
                                                            {
                                                                string trimTextvalue = objclsTemplateLabelXmlwork.trimTextValue;
                                                                string trimTextvalue1 = objclsTemplateLabelXmlwork.trimTextValue1 != null ? objclsTemplateLabelXmlwork.trimTextValue1 : "";
                                                                string trimSelect = objclsTemplateLabelXmlwork.trimSelection;
                                                                string[] trimvalue = new[] { trimTextvalue };
                                                                string[] trimvalue1 = editDesc.ToString().Split(trimvalue, StringSplitOptions.None);
                                                                if (trimvalue1.Count() > 1)
                                                                {
                                                                    if (trimSelect == "trimafter")
                                                                    {
                                                                        datasurceval = trimvalue1[1].ToString();
                                                                    }
                                                                    else if (trimSelect == "trimbefore")
                                                                    {

                                                                        datasurceval = trimvalue1[0].ToString();
                                                                    }
                                                                    else
                                                                    {
                                                                        datasurceval = editDesc.ToString();
                                                                    }
                                                                }
                                                                else if (trimTextvalue1 != "")
                                                                {
                                                                    string[] trimvalue2 = new[] { trimTextvalue1 };
                                                                    string[] trimvalue22 = editDesc.ToString().Split(trimvalue2, StringSplitOptions.None);
                                                                    if (trimvalue22.Count() > 1)
                                                                    {
                                                                        if (trimSelect == "trimafter")
                                                                        {
                                                                            datasurceval = trimvalue22[1].ToString();
                                                                        }
                                                                        else if (trimSelect == "trimbefore")
                                                                        {

                                                                            datasurceval = trimvalue22[0].ToString();
                                                                        }
                                                                        else
                                                                        {
                                                                            datasurceval = editDesc.ToString();
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        datasurceval = editDesc.ToString();
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    datasurceval = editDesc.ToString();
                                                                }
                                                            }
                                                            else
                                                            {
                                                                datasurceval = editDesc.ToString();
                                                            }
                                                        }
                                                        else if (objclsTemplateLabelXmlwork.datasourcetext.ToString().ToLower() == "TimeStamp".ToLower())
                                                        {
                                                            DateTime value = DateTime.Now;
                                                            datasurceval = value.ToString(ModGlobal.TimeStamp);
                                                        }
                                                        else if (objclsTemplateLabelXmlwork.datasourcetext.ToString().ToLower() == "DateStamp".ToLower())
                                                        {
                                                            DateTime value = DateTime.Now;
                                                            value = value.AddDays(ModGlobal.DateShift);
                                                            datasurceval = value.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                        }
                                                        else if (objclsTemplateLabelXmlwork.datasourcetext.ToString().ToLower() == "PrintLblQty".ToLower())
                                                        {                                                           
                                                            datasurceval = Convert.ToInt32(SalesOrderQuantity);
                                                        }
                                                        else if (objclsTemplateLabelXmlwork.datasourcetext.ToLower() == "salesprice")
                                                        {
                                                            // salesprice gets the same "N2" formatting as in the
                                                            // barcode paths.
                                                            datasurceval = propertyInfos.GetValue((clsSalesOrderLine)objdatasource[iCount], null);
                                                            isDesc = double.TryParse(datasurceval.ToString(), out parsedValue);
                                                            if (isDesc == true)
                                                            {
                                                                datasurceval = Convert.ToDouble(datasurceval.ToString()).ToString("N2");
                                                            }
                                                            else
                                                            {
                                                                datasurceval = datasurceval.ToString();
                                                            }
                                                        }
                                                        else
                                                        {
                                                            datasurceval = propertyInfos.GetValue((clsSalesOrderLine)objdatasource[iCount], null);
                                                        }
                                                    }
                                                }
                                                catch (Exception )
                                                {
                                                    // The fallback order matches the other single-value
                                                    // paths: datasourcetext as a key, then datasource.
                                                    datasurceval = string.Empty;
                                                    try
                                                    {
                                                        string LibelName = string.Empty;
                                                        if (lobjDataExtension.ContainsKey(objclsTemplateLabelXmlwork.datasourcetext.Trim().ToUpper()))
                                                        {
                                                            lobjDataExtension.TryGetValue(objclsTemplateLabelXmlwork.datasourcetext.Trim().ToUpper(), out LibelName);
                                                            datasurceval = LibelName;
                                                        }
                                                        else if (lobjDataExtension.ContainsKey(objclsTemplateLabelXmlwork.datasource.Trim().ToUpper()))
                                                        {
                                                            lobjDataExtension.TryGetValue(objclsTemplateLabelXmlwork.datasource.Trim().ToUpper(), out LibelName);
                                                            datasurceval = LibelName;
                                                        }
                                                        else
                                                        {
                                                            datasurceval = string.Empty;
                                                        }
                                                    }
                                                    catch (Exception)
                                                    {
                                                        datasurceval = string.Empty;
                                                    }  
                                                }
                                            }


                                            // A field counts as a description when datasource or
                                            // datasourcetext contains "desc" in any case. The flag
                                            // is only ever set to true, so once one row sets it,
                                            // it stays set for this field's remaining rows.
                                            if (objclsTemplateLabelXmlwork.datasource.ToString().ToLower().Contains("desc") || objclsTemplateLabelXmlwork.datasourcetext.ToString().ToLower().Contains("desc"))
                                            {
                                                isDescriptionValue = true;
                                            }

                                            // LineBreakEnable is read once per row. Together with
                                            // the description flag and a value containing "\n", it
                                            // selects the line-break layout.
                                            if (objQBConfiguration.GetLabelConfigSettings("LineBreakEnable").ToString() == "1")
                                            {
                                                lineBreakEnable = true;
                                            }
                                            // A null value becomes an empty string, so the
                                            // ToString calls below are safe and the later != null
                                            // tests always pass.
                                            if (datasurceval == null )
                                            {
                                                datasurceval = "";
                                            }

                                            // Layout is chosen in a fixed order. A positive
                                            // wordwrap wraps the text; otherwise a description
                                            // with line breaks enabled is split at its own line
                                            // breaks. Otherwise a positive whole-number
                                            // orientation uses the wrapping layout, and anything
                                            // else is drawn as one line. wordwrap must be numeric
                                            // text or null, which Convert.ToInt32 reads as 0,
                                            // because empty text throws and ends the call.
                                            if (Convert.ToInt32(objclsTemplateLabelXmlwork.wordwrap) > 0 && datasurceval != null )
                                            {
                                                    // Two wrapped texts are made: the row value, which
                                                    // is drawn, and the template's testdata, which is
                                                    // only measured when centring. Centred placement is
                                                    // therefore based on the width of the sample text,
                                                    // not the printed value.
                                                    wrappedText = WordWrap((datasurceval).ToString(), Convert.ToInt32(objclsTemplateLabelXmlwork.wordwrap), fontsize);
                                                    string Testdatavalue = string.Empty;
                                                    Testdatavalue = WordWrap(objclsTemplateLabelXmlwork.testdata.ToString(), Convert.ToInt32(objclsTemplateLabelXmlwork.wordwrap), fontsize);
                                                    // Lines are split on "\r\n". Blank lines are not
                                                    // drawn but still advance the offsets, so they leave
                                                    // a gap.
                                                    string[] strWrapArr = wrappedText.Split(new[] { "\r\n" }, StringSplitOptions.None);

                                                    // orientation must parse as a number here; a blank
                                                    // value throws and, with no local catch, ends the
                                                    // call. A value that matches none of the branches,
                                                    // such as 15, draws nothing for this field.
                                                    if (Convert.ToSingle(objclsTemplateLabelXmlwork.orientation) == 30)
                                                    {
                                                        PreX = PreY = 0f;
                                                        foreach (var item in strWrapArr)
                                                        {
                                                            if (!String.IsNullOrWhiteSpace(item))
                                                            {
                                                                // The alignment passed to ShowTextAligned is
                                                                // textAlign as a number, except that blank and 3
                                                                // both become 0. iTextSharp reads 0, 1 and 2 as
                                                                // left, centred and right.
                                                                cb.ShowTextAligned((!String.IsNullOrWhiteSpace(objclsTemplateLabelXmlwork.textAlign)) ? Convert.ToInt16(objclsTemplateLabelXmlwork.textAlign) != 3 ? Convert.ToInt16(objclsTemplateLabelXmlwork.textAlign) : 0 : 0, item, xposition + PreX, yposition - PreY, (objclsTemplateLabelXmlwork.orientation != "") ? Convert.ToSingle(objclsTemplateLabelXmlwork.orientation) : 0f);
                                                            }
                                                            // At 30 degrees each line steps 5 right and 8 down,
                                                            // so lines start at (x, y), (x+5, y-8) and (x+10,
                                                            // y-16).
                                                            PreX += 5;
                                                            PreY += 8;
                                                        }
                                                    }

                                                    else if (Convert.ToSingle(objclsTemplateLabelXmlwork.orientation) == 60)
                                                    {
                                                        PreX = PreY = 0f;
                                                        foreach (var item in strWrapArr)
                                                        {
                                                            if (!String.IsNullOrWhiteSpace(item))
                                                            {
                                                                cb.ShowTextAligned((!String.IsNullOrWhiteSpace(objclsTemplateLabelXmlwork.textAlign)) ? Convert.ToInt16(objclsTemplateLabelXmlwork.textAlign) != 3 ? Convert.ToInt16(objclsTemplateLabelXmlwork.textAlign) : 0 : 0, item, xposition + PreX, yposition - PreY, (objclsTemplateLabelXmlwork.orientation != "") ? Convert.ToSingle(objclsTemplateLabelXmlwork.orientation) : 0f);
                                                            }
                                                            // At 60 degrees each line steps 8 right and 6 down.
                                                            PreX += 8;
                                                            PreY += 6;
                                                        }
                                                    }

                                                    else if (Convert.ToSingle(objclsTemplateLabelXmlwork.orientation) == 90)
                                                    {
                                                        // At 90 degrees lines stack to the right, one
                                                        // fontsize apart, starting one fontsize right of
                                                        // xposition. With fontsize "10", lines sit at x+10,
                                                        // x+20 and so on. fontsize must be whole-number text
                                                        // here, because Convert.ToInt16 and Convert.ToInt32
                                                        // throw on "10.5".
                                                        PreX = Convert.ToInt16(objclsTemplateLabelXmlwork.fontsize); PreY = 0f;

                                                        if (!String.IsNullOrWhiteSpace(objclsTemplateLabelXmlwork.textAlign))
                                                        {
                                                            if (Convert.ToInt16(objclsTemplateLabelXmlwork.textAlign) == 3)
                                                            {
                                                                foreach (var item in strWrapArr)
                                                                {
                                                                    if (!String.IsNullOrWhiteSpace(item))
                                                                    {
                                                                        // textAlign 3 centres each line on the label's
                                                                        // height and ignores yposition.
                                                                        cb.ShowTextAligned(iTextSharp.text.Element.ALIGN_CENTER, item, xposition + PreX, Height / 2, 90);
                                                                    }
                                                                    PreX += Convert.ToInt32(objclsTemplateLabelXmlwork.fontsize);
                                                                    PreY += 0f;
                                                                }
                                                            }
                                                            else if (!string.IsNullOrWhiteSpace(objclsTemplateLabelXmlwork.LabelAlign) && Convert.ToInt16(objclsTemplateLabelXmlwork.LabelAlign) == 1)
                                                            {
                                                                // A hidden Form is created only to obtain a GDI+
                                                                // Graphics, and the form, graphics and font are
                                                                // disposed right after. The measured width is that
                                                                // of the wrapped testdata in Arial Bold at fontsize.
                                                                Form f = new Form();
                                                                Graphics graphics = f.CreateGraphics();
                                                                System.Drawing.Font TextFont = new System.Drawing.Font("Arial", fontsize, System.Drawing.FontStyle.Bold);
                                                                Size stringSize = graphics.MeasureString(Testdatavalue.ToString(), TextFont).ToSize();
                                                                TextFont.Dispose();
                                                                graphics.Dispose();
                                                                f.Dispose();
                                                                // LabelAlign 1 starts each line half the sample
                                                                // width below the middle of the label's height. With
                                                                // Height 288 and a measured width of 120, lines
                                                                // start at y = 144 - 60 = 84, so the upward-running
                                                                // sample is centred vertically.
                                                                float valuetimes = (stringSize.Width / 2);
                                                                valuetimes = (Height / 2) - valuetimes;
                                                                foreach (var item in strWrapArr)
                                                                {
                                                                    if (!String.IsNullOrWhiteSpace(item))
                                                                    {
                                                                        cb.ShowTextAligned(iTextSharp.text.Element.ALIGN_LEFT, item, xposition + PreX, valuetimes, 90);
                                                                    }
                                                                    PreX += Convert.ToInt32(objclsTemplateLabelXmlwork.fontsize);
                                                                    PreY += 0f;
                                                                }
                                                            }
                                                        }

                                                        if (!String.IsNullOrWhiteSpace(objclsTemplateLabelXmlwork.textAlign) && !String.IsNullOrWhiteSpace(objclsTemplateLabelXmlwork.LabelAlign))
                                                        {
                                                            // LabelAlign 0 with textAlign 1 centres each line at
                                                            // yposition plus half the sample width. The sample
                                                            // text, which runs upward at 90 degrees, then starts
                                                            // at yposition.
                                                            if (!string.IsNullOrWhiteSpace(objclsTemplateLabelXmlwork.textAlign) && Convert.ToInt16(objclsTemplateLabelXmlwork.LabelAlign) == 0 && Convert.ToInt16(objclsTemplateLabelXmlwork.textAlign) == 1)
                                                            {
                                                                Form f = new Form();
                                                                Graphics graphics = f.CreateGraphics();
                                                                System.Drawing.Font TextFont = new System.Drawing.Font("Arial", fontsize, System.Drawing.FontStyle.Bold);
                                                                Size stringSize = graphics.MeasureString(Testdatavalue.ToString(), TextFont).ToSize();
                                                                TextFont.Dispose();
                                                                graphics.Dispose();
                                                                f.Dispose();
                                                                float valuetimes = (stringSize.Width / 2);
                                                                valuetimes = yposition + valuetimes;
                                                                foreach (var item in strWrapArr)
                                                                {
                                                                    if (!String.IsNullOrWhiteSpace(item))
                                                                    {
                                                                        cb.ShowTextAligned(iTextSharp.text.Element.ALIGN_CENTER, item, xposition + PreX, valuetimes, 90);
                                                                    }
                                                                    PreX += Convert.ToInt32(objclsTemplateLabelXmlwork.fontsize);
                                                                    PreY += 0f;
                                                                }
                                                            }
                                                        }

                                                        // Exactly one of the three passes draws each field.
                                                        // The first needs textAlign 3 or LabelAlign 1, the
                                                        // second needs LabelAlign 0 with textAlign 1, and
                                                        // this one takes everything else, a blank textAlign
                                                        // included. A blank or missing LabelAlign reads as 0.
                                                        if (string.IsNullOrWhiteSpace(objclsTemplateLabelXmlwork.textAlign) || (Convert.ToInt16(objclsTemplateLabelXmlwork.textAlign) != 3 && (string.IsNullOrWhiteSpace(objclsTemplateLabelXmlwork.LabelAlign) || Convert.ToInt16(objclsTemplateLabelXmlwork.LabelAlign) != 1) && Convert.ToInt16(objclsTemplateLabelXmlwork.textAlign) != 1))
                                                        {
                                                            foreach (var item in strWrapArr)
                                                            {
                                                                if (!String.IsNullOrWhiteSpace(item))
                                                                {
                                                                    cb.ShowTextAligned((!String.IsNullOrWhiteSpace(objclsTemplateLabelXmlwork.textAlign)) ? Convert.ToInt16(objclsTemplateLabelXmlwork.textAlign) != 3 ? Convert.ToInt16(objclsTemplateLabelXmlwork.textAlign) : 0 : 0, item, xposition + PreX, yposition + PreY, (objclsTemplateLabelXmlwork.orientation != "") ? Convert.ToSingle(objclsTemplateLabelXmlwork.orientation) : 0f);
                                                                }
                                                                PreX += Convert.ToInt32(objclsTemplateLabelXmlwork.fontsize);
                                                                PreY += 0f;
                                                            }
                                                        }
                                                    }
                                                    else if (Convert.ToSingle(objclsTemplateLabelXmlwork.orientation) == 180)
                                                    {
                                                        // At 180 degrees lines stack downward one fontsize
                                                        // apart, and the remaining pass starts 2 units left
                                                        // of xposition.
                                                        PreX = -2f; PreY = 0f;
                                                        if (!String.IsNullOrWhiteSpace(objclsTemplateLabelXmlwork.textAlign))
                                                        {
                                                            if (Convert.ToInt16(objclsTemplateLabelXmlwork.textAlign) == 3)
                                                            {
                                                                foreach (var item in strWrapArr)
                                                                {
                                                                    if (!String.IsNullOrWhiteSpace(item))
                                                                    {
                                                                        // textAlign 3 centres each line on the label's
                                                                        // width.
                                                                        cb.ShowTextAligned(iTextSharp.text.Element.ALIGN_CENTER, item, Width / 2, yposition - PreY, 180);
                                                                    }
                                                                    PreX += 0f;
                                                                    PreY += Convert.ToInt32(objclsTemplateLabelXmlwork.fontsize);
                                                                }
                                                            }
                                                            else if (!string.IsNullOrWhiteSpace(objclsTemplateLabelXmlwork.LabelAlign) && Convert.ToInt16(objclsTemplateLabelXmlwork.LabelAlign) == 1)
                                                            {
                                                                Form f = new Form();
                                                                Graphics graphics = f.CreateGraphics();
                                                                System.Drawing.Font TextFont = new System.Drawing.Font("Arial", fontsize, System.Drawing.FontStyle.Bold);
                                                                Size stringSize = graphics.MeasureString(Testdatavalue.ToString(), TextFont).ToSize();
                                                                TextFont.Dispose();
                                                                graphics.Dispose();
                                                                f.Dispose();
                                                                float valuetimes = (stringSize.Width / 2);
                                                                // At 180 degrees text runs leftward, so LabelAlign 1
                                                                // starts each line half the sample width right of
                                                                // the middle. With Width 384 and a width of 100,
                                                                // lines start at 242.
                                                                valuetimes = (Width / 2) + valuetimes;
                                                                foreach (var item in strWrapArr)
                                                                {
                                                                    if (!String.IsNullOrWhiteSpace(item))
                                                                    {
                                                                        cb.ShowTextAligned(iTextSharp.text.Element.ALIGN_LEFT, item, valuetimes, yposition - PreY, 180);
                                                                    }
                                                                    PreX += 0f;
                                                                    PreY += Convert.ToInt32(objclsTemplateLabelXmlwork.fontsize);
                                                                }
                                                            }
                                                        }

                                                        // The line order is reversed after the first pass
                                                        // and before the other two. Those passes draw the
                                                        // last line at yposition and earlier lines below it,
                                                        // so with the label turned upside down the first
                                                        // line reads on top. The first pass has already
                                                        // drawn in the original order.
                                                        Array.Reverse(strWrapArr);

                                                        if (!String.IsNullOrWhiteSpace(objclsTemplateLabelXmlwork.textAlign) && !String.IsNullOrWhiteSpace(objclsTemplateLabelXmlwork.LabelAlign))
                                                        {
                                                            if (!string.IsNullOrWhiteSpace(objclsTemplateLabelXmlwork.textAlign) && Convert.ToInt16(objclsTemplateLabelXmlwork.LabelAlign) == 0 && Convert.ToInt16(objclsTemplateLabelXmlwork.textAlign) == 1)
                                                            {
                                                                Form f = new Form();
                                                                Graphics graphics = f.CreateGraphics();
                                                                System.Drawing.Font TextFont = new System.Drawing.Font("Arial", fontsize, System.Drawing.FontStyle.Bold);
                                                                Size stringSize = graphics.MeasureString(Testdatavalue.ToString(), TextFont).ToSize();
                                                                TextFont.Dispose();
                                                                graphics.Dispose();
                                                                f.Dispose();
                                                                float valuetimes = (stringSize.Width / 2);
                                                                // LabelAlign 0 with textAlign 1 centres each line
                                                                // half the sample width left of xposition, so the
                                                                // leftward-running sample text starts at xposition.
                                                                valuetimes = xposition - valuetimes;
                                                                foreach (var item in strWrapArr)
                                                                {
                                                                    if (!String.IsNullOrWhiteSpace(item))
                                                                    {
                                                                        cb.ShowTextAligned(iTextSharp.text.Element.ALIGN_CENTER, item, valuetimes, yposition - PreY, 180);
                                                                    }
                                                                    PreX += 0f;
                                                                    PreY += Convert.ToInt32(objclsTemplateLabelXmlwork.fontsize);
                                                                }
                                                            }
                                                        }





                                                        // This pass uses the same condition as at 90 degrees
                                                        // and draws the reversed lines downward from
                                                        // xposition - 2.
                                                        if (string.IsNullOrWhiteSpace(objclsTemplateLabelXmlwork.textAlign) || (Convert.ToInt16(objclsTemplateLabelXmlwork.textAlign) != 3 && (string.IsNullOrWhiteSpace(objclsTemplateLabelXmlwork.LabelAlign) || Convert.ToInt16(objclsTemplateLabelXmlwork.LabelAlign) != 1) && Convert.ToInt16(objclsTemplateLabelXmlwork.textAlign) != 1))
                                                        {
                                                            foreach (var item in strWrapArr)
                                                            {
                                                                if (!String.IsNullOrWhiteSpace(item))
                                                                {
                                                                    cb.ShowTextAligned((!String.IsNullOrWhiteSpace(objclsTemplateLabelXmlwork.textAlign)) ? Convert.ToInt16(objclsTemplateLabelXmlwork.textAlign) != 3 ? Convert.ToInt16(objclsTemplateLabelXmlwork.textAlign) : 0 : 0, item, xposition + PreX, yposition - PreY, (objclsTemplateLabelXmlwork.orientation != "") ? Convert.ToSingle(objclsTemplateLabelXmlwork.orientation) : 0f);
                                                                }
                                                                PreX += 0f;
                                                                PreY += Convert.ToInt32(objclsTemplateLabelXmlwork.fontsize);
                                                            }
                                                        }  
                                            
                                                    }
                                                    else if (Convert.ToSingle(objclsTemplateLabelXmlwork.orientation) == 270)
                                                    {
                                                        // At 270 degrees lines stack leftward one fontsize
                                                        // apart, starting 18 units left of xposition.
                                                        PreX = 18f; PreY = 0f;
                                                        if (!String.IsNullOrWhiteSpace(objclsTemplateLabelXmlwork.textAlign))
                                                        {
                                                            if (Convert.ToInt16(objclsTemplateLabelXmlwork.textAlign) == 3)
                                                            {
                                                                foreach (var item in strWrapArr)
                                                                {
                                                                    if (!String.IsNullOrWhiteSpace(item))
                                                                    {
                                                                        // textAlign 3 centres each line on the label's
                                                                        // height.
                                                                        cb.ShowTextAligned(iTextSharp.text.Element.ALIGN_CENTER, item, xposition - PreX, Height / 2, 270);
                                                                    }
                                                                    PreX += Convert.ToInt32(objclsTemplateLabelXmlwork.fontsize);
                                                                    PreY += 0f;
                                                                }
                                                            }
                                                            else if (!string.IsNullOrWhiteSpace(objclsTemplateLabelXmlwork.LabelAlign) && Convert.ToInt16(objclsTemplateLabelXmlwork.LabelAlign) == 1)
                                                            {
                                                                Form f = new Form();
                                                                Graphics graphics = f.CreateGraphics();
                                                                System.Drawing.Font TextFont = new System.Drawing.Font("Arial", fontsize, System.Drawing.FontStyle.Bold);
                                                                Size stringSize = graphics.MeasureString(Testdatavalue.ToString(), TextFont).ToSize();
                                                                TextFont.Dispose();
                                                                graphics.Dispose();
                                                                f.Dispose();
                                                                float valuetimes = (stringSize.Width / 2);
                                                                // Text at 270 degrees runs downward, so LabelAlign 1
                                                                // starts half the sample width above the middle of
                                                                // the height. Height 288 and a width of 120 give y =
                                                                // 204.
                                                                valuetimes = (Height / 2) + valuetimes;
                                                                foreach (var item in strWrapArr)
                                                                {
                                                                    if (!String.IsNullOrWhiteSpace(item))
                                                                    {
                                                                        cb.ShowTextAligned(iTextSharp.text.Element.ALIGN_LEFT, item, xposition - PreX, valuetimes, 270);
                                                                    }
                                                                    PreX += Convert.ToInt32(objclsTemplateLabelXmlwork.fontsize);
                                                                    PreY += 0f;
                                                                }
                                                            }
                                                        }

                                                        if (!String.IsNullOrWhiteSpace(objclsTemplateLabelXmlwork.textAlign) && !String.IsNullOrWhiteSpace(objclsTemplateLabelXmlwork.LabelAlign))
                                                        {
                                                            if (!string.IsNullOrWhiteSpace(objclsTemplateLabelXmlwork.textAlign) && Convert.ToInt16(objclsTemplateLabelXmlwork.LabelAlign) == 0 && Convert.ToInt16(objclsTemplateLabelXmlwork.textAlign) == 1)
                                                            {
                                                                Form f = new Form();
                                                                Graphics graphics = f.CreateGraphics();
                                                                System.Drawing.Font TextFont = new System.Drawing.Font("Arial", fontsize, System.Drawing.FontStyle.Bold);
                                                                Size stringSize = graphics.MeasureString(Testdatavalue.ToString(), TextFont).ToSize();
                                                                TextFont.Dispose();
                                                                graphics.Dispose();
                                                                f.Dispose();
                                                                float valuetimes = (stringSize.Width / 2);
                                                                // LabelAlign 0 with textAlign 1 centres each line
                                                                // half the sample width below yposition, so the
                                                                // downward-running sample text starts at yposition.
                                                                valuetimes = yposition - valuetimes;
                                                                foreach (var item in strWrapArr)
                                                                {
                                                                    if (!String.IsNullOrWhiteSpace(item))
                                                                    {
                                                                        cb.ShowTextAligned(iTextSharp.text.Element.ALIGN_CENTER, item, xposition - PreX, valuetimes, 270);
                                                                    }
                                                                    PreX += Convert.ToInt32(objclsTemplateLabelXmlwork.fontsize);
                                                                    PreY += 0f;
                                                                }
                                                            }
                                                        }




                                                        // The remaining pass draws from xposition - 18 at
                                                        // the template y.
                                                        if (string.IsNullOrWhiteSpace(objclsTemplateLabelXmlwork.textAlign) || (Convert.ToInt16(objclsTemplateLabelXmlwork.textAlign) != 3 && (string.IsNullOrWhiteSpace(objclsTemplateLabelXmlwork.LabelAlign) || Convert.ToInt16(objclsTemplateLabelXmlwork.LabelAlign) != 1) && Convert.ToInt16(objclsTemplateLabelXmlwork.textAlign) != 1))
                                                        {
                                                            foreach (var item in strWrapArr)
                                                            {
                                                                if (!String.IsNullOrWhiteSpace(item))
                                                                {
                                                                    cb.ShowTextAligned((!String.IsNullOrWhiteSpace(objclsTemplateLabelXmlwork.textAlign)) ? Convert.ToInt16(objclsTemplateLabelXmlwork.textAlign) != 3 ? Convert.ToInt16(objclsTemplateLabelXmlwork.textAlign) : 0 : 0, item, xposition - PreX, yposition - PreY, (objclsTemplateLabelXmlwork.orientation != "") ? Convert.ToSingle(objclsTemplateLabelXmlwork.orientation) : 0f);
                                                                }
                                                                PreX += Convert.ToInt32(objclsTemplateLabelXmlwork.fontsize);
                                                                PreY += 0f;
                                                            }
                                                        }  
                                            
                                                    }
                                                    else if (Convert.ToSingle(objclsTemplateLabelXmlwork.orientation) == 45)
                                                    {
                                                        PreX = PreY = 0f;
                                                        foreach (var item in strWrapArr)
                                                        {
                                                            if (!String.IsNullOrWhiteSpace(item))
                                                            {
                                                                // At 45 degrees each line steps 7 right and 7 down.
                                                                cb.ShowTextAligned((!String.IsNullOrWhiteSpace(objclsTemplateLabelXmlwork.textAlign)) ? Convert.ToInt16(objclsTemplateLabelXmlwork.textAlign) != 3 ? Convert.ToInt16(objclsTemplateLabelXmlwork.textAlign) : 0 : 0, item, xposition + PreX, yposition - PreY, (objclsTemplateLabelXmlwork.orientation != "") ? Convert.ToSingle(objclsTemplateLabelXmlwork.orientation) : 0f);
                                                            }
                                                            PreX += 7;
                                                            PreY += 7;
                                                        }
                                                    }
                                                    else if (Convert.ToSingle(objclsTemplateLabelXmlwork.orientation) == 360 || Convert.ToSingle(objclsTemplateLabelXmlwork.orientation) == 0)
                                                    {
                                                        // Orientation 0 and 360 are treated alike, with
                                                        // lines stacked downward one fontsize apart.
                                                        PreX = PreY = 0f;
                                                        if (!String.IsNullOrWhiteSpace(objclsTemplateLabelXmlwork.textAlign))
                                                        {
                                                            if (Convert.ToInt16(objclsTemplateLabelXmlwork.textAlign) == 3)
                                                            {
                                                                foreach (var item in strWrapArr)
                                                                {
                                                                    if (!String.IsNullOrWhiteSpace(item))
                                                                    {
                                                                        // textAlign 3 centres each line on the label's width
                                                                        // at the template y.
                                                                        cb.ShowTextAligned(iTextSharp.text.Element.ALIGN_CENTER, item, Width / 2, yposition - PreY, 0);
                                                                    }
                                                                    PreX += 0f;
                                                                    PreY += Convert.ToInt32(objclsTemplateLabelXmlwork.fontsize);
                                                                }
                                                            }
                                                            else if (!string.IsNullOrWhiteSpace(objclsTemplateLabelXmlwork.LabelAlign) && Convert.ToInt16(objclsTemplateLabelXmlwork.LabelAlign) == 1)
                                                            {
                                                                Form f = new Form();
                                                                Graphics graphics = f.CreateGraphics();
                                                                System.Drawing.Font TextFont = new System.Drawing.Font("Arial", fontsize, System.Drawing.FontStyle.Bold);
                                                                Size stringSize = graphics.MeasureString(Testdatavalue.ToString(), TextFont).ToSize();
                                                                TextFont.Dispose();
                                                                graphics.Dispose();
                                                                f.Dispose();
                                                                float valuetimes = (stringSize.Width / 2);
                                                                // LabelAlign 1 starts each line half the sample
                                                                // width left of the middle, so Width 384 and a width
                                                                // of 100 give x = 142.
                                                                valuetimes = (Width / 2) - valuetimes;
                                                                foreach (var item in strWrapArr)
                                                                {
                                                                    if (!String.IsNullOrWhiteSpace(item))
                                                                    {
                                                                        cb.ShowTextAligned(iTextSharp.text.Element.ALIGN_LEFT, item, valuetimes, yposition - PreY, 0);
                                                                    }
                                                                    PreX += 0f;
                                                                    PreY += Convert.ToInt32(objclsTemplateLabelXmlwork.fontsize);
                                                                }
                                                            }
                                                        }

                                                        if (!String.IsNullOrWhiteSpace(objclsTemplateLabelXmlwork.textAlign) && !String.IsNullOrWhiteSpace(objclsTemplateLabelXmlwork.LabelAlign))
                                                        {
                                                            if (!string.IsNullOrWhiteSpace(objclsTemplateLabelXmlwork.textAlign) && Convert.ToInt16(objclsTemplateLabelXmlwork.LabelAlign) == 0 && Convert.ToInt16(objclsTemplateLabelXmlwork.textAlign) == 1)
                                                            {
                                                                Form f = new Form();
                                                                Graphics graphics = f.CreateGraphics();
                                                                System.Drawing.Font TextFont = new System.Drawing.Font("Arial", fontsize, System.Drawing.FontStyle.Bold);
                                                                Size stringSize = graphics.MeasureString(Testdatavalue.ToString(), TextFont).ToSize();
                                                                TextFont.Dispose();
                                                                graphics.Dispose();
                                                                f.Dispose();
                                                                float valuetimes = (stringSize.Width / 2);
                                                                // LabelAlign 0 with textAlign 1 centres each line at
                                                                // xposition plus half the sample width, so the
                                                                // sample text starts at xposition.
                                                                valuetimes = xposition + valuetimes;
                                                                foreach (var item in strWrapArr)
                                                                {
                                                                    if (!String.IsNullOrWhiteSpace(item))
                                                                    {
                                                                        cb.ShowTextAligned(iTextSharp.text.Element.ALIGN_CENTER, item, valuetimes, yposition - PreY, 0);
                                                                    }
                                                                    PreX += 0f;
                                                                    PreY += Convert.ToInt32(objclsTemplateLabelXmlwork.fontsize);
                                                                }
                                                            }
                                                        }




                                                        if (string.IsNullOrWhiteSpace(objclsTemplateLabelXmlwork.textAlign) || (Convert.ToInt16(objclsTemplateLabelXmlwork.textAlign) != 3 && (string.IsNullOrWhiteSpace(objclsTemplateLabelXmlwork.LabelAlign) || Convert.ToInt16(objclsTemplateLabelXmlwork.LabelAlign) != 1) && Convert.ToInt16(objclsTemplateLabelXmlwork.textAlign) != 1))
                                                        {
                                                            foreach (var item in strWrapArr)
                                                            {
                                                                if (!String.IsNullOrWhiteSpace(item))
                                                                {
                                                                    cb.ShowTextAligned((!String.IsNullOrWhiteSpace(objclsTemplateLabelXmlwork.textAlign)) ? Convert.ToInt16(objclsTemplateLabelXmlwork.textAlign) != 3 ? Convert.ToInt16(objclsTemplateLabelXmlwork.textAlign) : 0 : 0, item, xposition + PreX, yposition - PreY, (objclsTemplateLabelXmlwork.orientation != "") ? Convert.ToSingle(objclsTemplateLabelXmlwork.orientation) : 0f);
                                                                }
                                                                PreX += 0f;
                                                                PreY += Convert.ToInt32(objclsTemplateLabelXmlwork.fontsize);
                                                            }
                                                        }  
                                            
                                                    }
                                            }
                                            else if (isDescriptionValue == true && lineBreakEnable != false && (datasurceval != null && datasurceval.ToString().Contains("\n")))
                                            {
                                                // The line-break layout splits the value at "\n"
                                                // through LineBreakByChar and then on "\r\n". Unlike
                                                // the wrapping layout, it moves xposition or
                                                // yposition directly. Those variables are only reset
                                                // when the next field starts, so with several rows
                                                // each row's shift adds to the last.
                                                wrappedText = LineBreakByChar(Convert.ToString(datasurceval), "\n", fontsize);
                                                string[] strWrapArr = wrappedText.Split(new[] { "\r\n" }, StringSplitOptions.None);

                                                // orientation must parse here as well, and angles
                                                // without a branch draw nothing.
                                                if (Convert.ToSingle(objclsTemplateLabelXmlwork.orientation) == 30)
                                                {
                                                    PreX = PreY = 0f;
                                                    if (!String.IsNullOrWhiteSpace(objclsTemplateLabelXmlwork.textAlign) && !String.IsNullOrWhiteSpace(objclsTemplateLabelXmlwork.LabelAlign))
                                                    {
                                                        // The extra shift needs LabelAlign 1 and textAlign 3
                                                        // together, both parsed as Int16; a blank value in
                                                        // either one skips it.
                                                        if (Convert.ToInt16(objclsTemplateLabelXmlwork.LabelAlign) == 1 && Convert.ToInt16(objclsTemplateLabelXmlwork.textAlign) == 3)
                                                        {
                                                            if (strWrapArr.Length > 0)
                                                            {
                                                                // The longest line is found by sorting on length and
                                                                // taking the last entry. Lines "ab", "abcd" and
                                                                // "wxyz" give index 2, because OrderBy keeps equal
                                                                // lengths in their original order.
                                                                int index2 = strWrapArr.Select((x, li) => new { Length = x.Length, Index = li }).OrderBy(x => x.Length).Last().Index;

                                                                // frmgetsize gets the longest line and the template
                                                                // fontsize text. It is shown and hidden before valH
                                                                // is read, and closed afterwards.
                                                                frmgetsize f2 = new frmgetsize(strWrapArr[index2].ToString(), objclsTemplateLabelXmlwork.fontsize);
                                                                f2.Show();
                                                                f2.Hide();
                                                                // xposition moves right by valH divided by 3.5, so a
                                                                // valH of "70" adds 20. valH must be whole-number
                                                                // text within Int16 range for Convert.ToInt16.
                                                                xposition += Convert.ToInt16(f2.valH) / 3.5f;
                                                                f2.Close();
                                                            }
                                                        }
                                                    }

                                                    foreach (var item in strWrapArr)
                                                    {
                                                        if (!String.IsNullOrWhiteSpace(item))
                                                        {
                                                            // Lines are drawn with the same 5-right, 8-down step
                                                            // as the wrapping layout uses at 30 degrees.
                                                            cb.ShowTextAligned((!String.IsNullOrWhiteSpace(objclsTemplateLabelXmlwork.textAlign)) ? Convert.ToInt16(objclsTemplateLabelXmlwork.textAlign) != 3 ? Convert.ToInt16(objclsTemplateLabelXmlwork.textAlign) : 0 : 0, item, xposition + PreX, yposition - PreY, (objclsTemplateLabelXmlwork.orientation != "") ? Convert.ToSingle(objclsTemplateLabelXmlwork.orientation) : 0f);
                                                        }
                                                        PreX += 5;
                                                        PreY += 8;
                                                    }
                                                }

                                                else if (Convert.ToSingle(objclsTemplateLabelXmlwork.orientation) == 60)
                                                {
                                                    PreX = PreY = 0f;
                                                    if (!String.IsNullOrWhiteSpace(objclsTemplateLabelXmlwork.textAlign) && !String.IsNullOrWhiteSpace(objclsTemplateLabelXmlwork.LabelAlign))
                                                    {
                                                        if (Convert.ToInt16(objclsTemplateLabelXmlwork.LabelAlign) == 1 && Convert.ToInt16(objclsTemplateLabelXmlwork.textAlign) == 3)
                                                        {
                                                            if (strWrapArr.Length > 0)
                                                            {
                                                                int index2 = strWrapArr.Select((x, li) => new { Length = x.Length, Index = li }).OrderBy(x => x.Length).Last().Index;

                                                                frmgetsize f2 = new frmgetsize(strWrapArr[index2].ToString(), objclsTemplateLabelXmlwork.fontsize);
                                                                f2.Show();
                                                                f2.Hide();
                                                                // The shift is the same as at 30 degrees, and the
                                                                // lines then step 8 right and 6 down.
                                                                xposition += Convert.ToInt16(f2.valH) / 3.5f;
                                                                f2.Close();
                                                            }
                                                        }
                                                    }
                                                    foreach (var item in strWrapArr)
                                                    {
                                                        if (!String.IsNullOrWhiteSpace(item))
                                                        {
                                                            cb.ShowTextAligned((!String.IsNullOrWhiteSpace(objclsTemplateLabelXmlwork.textAlign)) ? Convert.ToInt16(objclsTemplateLabelXmlwork.textAlign) != 3 ? Convert.ToInt16(objclsTemplateLabelXmlwork.textAlign) : 0 : 0, item, xposition + PreX, yposition - PreY, (objclsTemplateLabelXmlwork.orientation != "") ? Convert.ToSingle(objclsTemplateLabelXmlwork.orientation) : 0f);
                                                        }
                                                        PreX += 8;
                                                        PreY += 6;
                                                    }
                                                }

                                                else if (Convert.ToSingle(objclsTemplateLabelXmlwork.orientation) == 90)
                                                {
                                                    // At 90 degrees lines stack right of xposition, one
                                                    // fontsize apart, all at the same y.
                                                    PreX = Convert.ToInt16(objclsTemplateLabelXmlwork.fontsize); PreY = 0f;

                                                    if (!String.IsNullOrWhiteSpace(objclsTemplateLabelXmlwork.textAlign))
                                                    {
                                                        if (Convert.ToInt16(objclsTemplateLabelXmlwork.textAlign) == 3)
                                                        {

                                                            // With textAlign 3 the whole broken text is passed,
                                                            // and yposition rises by a quarter of valH, so "40"
                                                            // adds 10.
                                                            frmgetsize f1 = new frmgetsize(wrappedText, objclsTemplateLabelXmlwork.fontsize);
                                                            f1.Show();
                                                            f1.Hide();
                                                            string value1 = f1.valH;
                                                            yposition += Convert.ToInt16(value1) / 4f;
                                                            f1.Close();
                                                            PreY = 0f;
                                                        }
                                                    }

                                                    if (!String.IsNullOrWhiteSpace(objclsTemplateLabelXmlwork.textAlign) && !String.IsNullOrWhiteSpace(objclsTemplateLabelXmlwork.LabelAlign))
                                                    {
                                                        if (Convert.ToInt16(objclsTemplateLabelXmlwork.LabelAlign) == 1 && Convert.ToInt16(objclsTemplateLabelXmlwork.textAlign) == 3)
                                                        {
                                                            if (strWrapArr.Length > 0)
                                                            {
                                                                // LabelAlign 1 with textAlign 3 adds a second rise
                                                                // of a quarter of valH, this time measured on the
                                                                // longest line.
                                                                int index2 = strWrapArr.Select((x, li) => new { Length = x.Length, Index = li }).OrderBy(x => x.Length).Last().Index;

                                                                frmgetsize f2 = new frmgetsize(strWrapArr[index2].ToString(), objclsTemplateLabelXmlwork.fontsize);
                                                                f2.Show();
                                                                f2.Hide();
                                                                string value2 = f2.valH;
                                                                f2.Close();
                                                                yposition += Convert.ToInt16(value2) / 4f;
                                                            }
                                                        }
                                                    }
                                                    foreach (var item in strWrapArr)
                                                    {
                                                        if (!String.IsNullOrWhiteSpace(item))
                                                        {
                                                            // Alignment follows the usual textAlign mapping, so
                                                            // with textAlign 3 each line is drawn left-aligned
                                                            // from the shifted position.
                                                            cb.ShowTextAligned((!String.IsNullOrWhiteSpace(objclsTemplateLabelXmlwork.textAlign)) ? Convert.ToInt16(objclsTemplateLabelXmlwork.textAlign) != 3 ? Convert.ToInt16(objclsTemplateLabelXmlwork.textAlign) : 0 : 0, item, xposition + PreX, yposition - PreY, (objclsTemplateLabelXmlwork.orientation != "") ? Convert.ToSingle(objclsTemplateLabelXmlwork.orientation) : 0f);
                                                        }
                                                        PreX += Convert.ToInt32(objclsTemplateLabelXmlwork.fontsize);
                                                        PreY += 0f;
                                                    }
                                                }
                                                else if (Convert.ToSingle(objclsTemplateLabelXmlwork.orientation) == 180)
                                                {
                                                    // At 180 degrees lines stack downward from xposition
                                                    // - 2.
                                                    PreX = -2f; PreY = 0f;
                                                    if (!String.IsNullOrWhiteSpace(objclsTemplateLabelXmlwork.textAlign))
                                                    {
                                                        if (Convert.ToInt16(objclsTemplateLabelXmlwork.textAlign) == 3)
                                                        {
                                                            frmgetsize f1 = new frmgetsize(wrappedText, objclsTemplateLabelXmlwork.fontsize);
                                                            f1.Show();
                                                            f1.Hide();
                                                            string value1 = f1.valW;
                                                            // textAlign 3 moves xposition left by a quarter of
                                                            // valH measured on the whole text.
                                                            xposition -= Convert.ToInt16(f1.valH) / 4f;
                                                            f1.Close();
                                                            PreY = 0f;
                                                        }
                                                    }

                                                    // Reversing before drawing puts the last line at
                                                    // yposition and the first line lowest, which reads
                                                    // first when the label is turned upside down. The
                                                    // longest-line search below runs on the reversed
                                                    // array.
                                                    Array.Reverse(strWrapArr);

                                                    if (!String.IsNullOrWhiteSpace(objclsTemplateLabelXmlwork.textAlign) && !String.IsNullOrWhiteSpace(objclsTemplateLabelXmlwork.LabelAlign))
                                                    {
                                                        if (Convert.ToInt16(objclsTemplateLabelXmlwork.LabelAlign) == 1 && Convert.ToInt16(objclsTemplateLabelXmlwork.textAlign) == 3)
                                                        {
                                                            if (strWrapArr.Length > 0)
                                                            {
                                                                int index2 = strWrapArr.Select((x, li) => new { Length = x.Length, Index = li }).OrderBy(x => x.Length).Last().Index;

                                                                frmgetsize f2 = new frmgetsize(strWrapArr[index2].ToString(), objclsTemplateLabelXmlwork.fontsize);
                                                                f2.Show();
                                                                f2.Hide();
                                                                // LabelAlign 1 with textAlign 3 moves xposition
                                                                // further left by a quarter of the longest line's
                                                                // valH.
                                                                xposition -= Convert.ToInt16(f2.valH) / 4f;
                                                                f2.Close();
                                                            }
                                                        }
                                                    }

                                                    foreach (var item in strWrapArr)
                                                    {
                                                        if (!String.IsNullOrWhiteSpace(item))
                                                        {
                                                            cb.ShowTextAligned((!String.IsNullOrWhiteSpace(objclsTemplateLabelXmlwork.textAlign)) ? Convert.ToInt16(objclsTemplateLabelXmlwork.textAlign) != 3 ? Convert.ToInt16(objclsTemplateLabelXmlwork.textAlign) : 0 : 0, item, xposition + PreX, yposition - PreY, (objclsTemplateLabelXmlwork.orientation != "") ? Convert.ToSingle(objclsTemplateLabelXmlwork.orientation) : 0f);
                                                        }
                                                        PreX += 0f;
                                                        PreY += Convert.ToInt32(objclsTemplateLabelXmlwork.fontsize);
                                                    }
                                                }
                                                else if (Convert.ToSingle(objclsTemplateLabelXmlwork.orientation) == 270)
                                                {
                                                    // At 270 degrees lines stack leftward from xposition
                                                    // - 18.
                                                    PreX = 18f; PreY = 0f;
                                                    if (!String.IsNullOrWhiteSpace(objclsTemplateLabelXmlwork.textAlign))
                                                    {
                                                        if (Convert.ToInt16(objclsTemplateLabelXmlwork.textAlign) == 3)
                                                        {
                                                            PreX = 18f;
                                                            frmgetsize f1 = new frmgetsize(wrappedText, objclsTemplateLabelXmlwork.fontsize);
                                                            f1.Show();
                                                            f1.Hide();
                                                            string value1 = f1.valH;
                                                            yposition -= Convert.ToInt16(value1) / 4f;
                                                            f1.Close();
                                                            PreY = 5f;
                                                        }
                                                    }

                                                    if (!String.IsNullOrWhiteSpace(objclsTemplateLabelXmlwork.textAlign) && !String.IsNullOrWhiteSpace(objclsTemplateLabelXmlwork.LabelAlign))
                                                    {
                                                        if (Convert.ToInt16(objclsTemplateLabelXmlwork.LabelAlign) == 1 && Convert.ToInt16(objclsTemplateLabelXmlwork.textAlign) == 3)
                                                        {
                                                            if (strWrapArr.Length > 0)
                                                            {
                                                                int index2 = strWrapArr.Select((x, li) => new { Length = x.Length, Index = li }).OrderBy(x => x.Length).Last().Index;

                                                                frmgetsize f2 = new frmgetsize(strWrapArr[index2].ToString(), objclsTemplateLabelXmlwork.fontsize);
                                                                f2.Show();
                                                                f2.Hide();
                                                                string value2 = f2.valH;
                                                                f2.Close();
                                                                // LabelAlign 1 with textAlign 3 lowers yposition
                                                                // again by a quarter of the longest line's valH.
                                                                yposition -= Convert.ToInt16(value2) / 4f;
                                                            }
                                                        }
                                                    }

                                                    foreach (var item in strWrapArr)
                                                    {
                                                        if (!String.IsNullOrWhiteSpace(item))
                                                        {
                                                            cb.ShowTextAligned((!String.IsNullOrWhiteSpace(objclsTemplateLabelXmlwork.textAlign)) ? Convert.ToInt16(objclsTemplateLabelXmlwork.textAlign) != 3 ? Convert.ToInt16(objclsTemplateLabelXmlwork.textAlign) : 0 : 0, item, xposition - PreX, yposition - PreY, (objclsTemplateLabelXmlwork.orientation != "") ? Convert.ToSingle(objclsTemplateLabelXmlwork.orientation) : 0f);
                                                        }
                                                        PreX += Convert.ToInt32(objclsTemplateLabelXmlwork.fontsize);
                                                        PreY += 0f;
                                                    }
                                                }
                                                else if (Convert.ToSingle(objclsTemplateLabelXmlwork.orientation) == 45)
                                                {
                                                    PreX = PreY = 0f;
                                                    if (!String.IsNullOrWhiteSpace(objclsTemplateLabelXmlwork.textAlign) && !String.IsNullOrWhiteSpace(objclsTemplateLabelXmlwork.LabelAlign))
                                                    {
                                                        if (Convert.ToInt16(objclsTemplateLabelXmlwork.LabelAlign) == 1 && Convert.ToInt16(objclsTemplateLabelXmlwork.textAlign) == 3)
                                                        {
                                                            if (strWrapArr.Length > 0)
                                                            {
                                                                int index2 = strWrapArr.Select((x, li) => new { Length = x.Length, Index = li }).OrderBy(x => x.Length).Last().Index;

                                                                frmgetsize f2 = new frmgetsize(strWrapArr[index2].ToString(), objclsTemplateLabelXmlwork.fontsize);
                                                                f2.Show();
                                                                f2.Hide();
                                                                // At 45 degrees the shift divides by 3.5 as at 30
                                                                // degrees, and lines step 7 right and 7 down.
                                                                xposition += Convert.ToInt16(f2.valH) / 3.5f;
                                                                f2.Close();
                                                            }
                                                        }
                                                    }

                                                    foreach (var item in strWrapArr)
                                                    {
                                                        if (!String.IsNullOrWhiteSpace(item))
                                                        {
                                                            cb.ShowTextAligned((!String.IsNullOrWhiteSpace(objclsTemplateLabelXmlwork.textAlign)) ? Convert.ToInt16(objclsTemplateLabelXmlwork.textAlign) != 3 ? Convert.ToInt16(objclsTemplateLabelXmlwork.textAlign) : 0 : 0, item, xposition + PreX, yposition - PreY, (objclsTemplateLabelXmlwork.orientation != "") ? Convert.ToSingle(objclsTemplateLabelXmlwork.orientation) : 0f);
                                                        }
                                                        PreX += 7;
                                                        PreY += 7;
                                                    }
                                                }
                                                else if (Convert.ToSingle(objclsTemplateLabelXmlwork.orientation) == 360 || Convert.ToSingle(objclsTemplateLabelXmlwork.orientation) == 0)
                                                {
                                                    // Orientation 0 and 360 stack lines downward one
                                                    // fontsize apart.
                                                    PreX = PreY = 0f;
                                                    if (!String.IsNullOrWhiteSpace(objclsTemplateLabelXmlwork.textAlign))
                                                    {
                                                        if (Convert.ToInt16(objclsTemplateLabelXmlwork.textAlign) == 3)
                                                        {
                                                            frmgetsize f1 = new frmgetsize(wrappedText, objclsTemplateLabelXmlwork.fontsize);
                                                            f1.Show();
                                                            f1.Hide();
                                                            string value1 = f1.valW;
                                                            // textAlign 3 moves xposition right by valH divided
                                                            // by 3.5 and sets PreY to -3, so the first line sits
                                                            // 3 units above yposition.
                                                            xposition += Convert.ToInt16(f1.valH) / 3.5f;
                                                            f1.Close();
                                                            PreY = -3f;
                                                        }
                                                    }

                                                    if (!String.IsNullOrWhiteSpace(objclsTemplateLabelXmlwork.textAlign) && !String.IsNullOrWhiteSpace(objclsTemplateLabelXmlwork.LabelAlign))
                                                    {
                                                        if (Convert.ToInt16(objclsTemplateLabelXmlwork.LabelAlign) == 1 && Convert.ToInt16(objclsTemplateLabelXmlwork.textAlign) == 3)
                                                        {
                                                            if (strWrapArr.Length > 0)
                                                            {
                                                                int index2 = strWrapArr.Select((x, li) => new { Length = x.Length, Index = li }).OrderBy(x => x.Length).Last().Index;

                                                                frmgetsize f2 = new frmgetsize(strWrapArr[index2].ToString(), objclsTemplateLabelXmlwork.fontsize);
                                                                f2.Show();
                                                                f2.Hide();
                                                                // LabelAlign 1 with textAlign 3 adds a second shift
                                                                // measured on the longest line, so with both
                                                                // conditions the text moves twice.
                                                                xposition += Convert.ToInt16(f2.valH) / 3.5f;
                                                                f2.Close();
                                                            }
                                                        }
                                                    }

                                                    foreach (var item in strWrapArr)
                                                    {
                                                        if (!String.IsNullOrWhiteSpace(item))
                                                        {
                                                            cb.ShowTextAligned((!String.IsNullOrWhiteSpace(objclsTemplateLabelXmlwork.textAlign)) ? Convert.ToInt16(objclsTemplateLabelXmlwork.textAlign) != 3 ? Convert.ToInt16(objclsTemplateLabelXmlwork.textAlign) : 0 : 0, item, xposition + PreX, yposition - PreY, (objclsTemplateLabelXmlwork.orientation != "") ? Convert.ToSingle(objclsTemplateLabelXmlwork.orientation) : 0f);
                                                        }
                                                        PreX += 0f;
                                                        PreY += Convert.ToInt32(objclsTemplateLabelXmlwork.fontsize);
                                                    }
                                                }  
                                            }
                                            else if (!string.IsNullOrWhiteSpace(objclsTemplateLabelXmlwork.orientation) && Convert.ToInt32(objclsTemplateLabelXmlwork.orientation) > 0 && datasurceval != null )
                                            {
                                                // This layout handles a positive whole-number
                                                // orientation when wordwrap is not positive, so
                                                // wordwrap is passed as it stands, at 0 or below.
                                                // Convert.ToInt32 rejects fractional text such as
                                                // "45.5", which throws and ends the call. The
                                                // branches below repeat the wrapping layout's rules
                                                // for each angle.
                                                wrappedText = WordWrap((datasurceval).ToString(), Convert.ToInt32(objclsTemplateLabelXmlwork.wordwrap), fontsize);
                                                string Testdatavalue = string.Empty;
                                                Testdatavalue = WordWrap(objclsTemplateLabelXmlwork.testdata.ToString(), Convert.ToInt32(objclsTemplateLabelXmlwork.wordwrap), fontsize);
                                                string[] strWrapArr = wrappedText.Split(new[] { "\r\n" }, StringSplitOptions.None);

                                                // At 30 degrees lines step 5 right and 8 down, as in
                                                // the wrapping layout.
                                                if (Convert.ToSingle(objclsTemplateLabelXmlwork.orientation) == 30)
                                                {
                                                    PreX = PreY = 0f;
                                                    foreach (var item in strWrapArr)
                                                    {
                                                        if (!String.IsNullOrWhiteSpace(item))
                                                        {
                                                            cb.ShowTextAligned((!String.IsNullOrWhiteSpace(objclsTemplateLabelXmlwork.textAlign)) ? Convert.ToInt16(objclsTemplateLabelXmlwork.textAlign) != 3 ? Convert.ToInt16(objclsTemplateLabelXmlwork.textAlign) : 0 : 0, item, xposition + PreX, yposition - PreY, (objclsTemplateLabelXmlwork.orientation != "") ? Convert.ToSingle(objclsTemplateLabelXmlwork.orientation) : 0f);
                                                        }
                                                        PreX += 5;
                                                        PreY += 8;
                                                    }
                                                }

                                                else if (Convert.ToSingle(objclsTemplateLabelXmlwork.orientation) == 60)
                                                {
                                                    PreX = PreY = 0f;
                                                    foreach (var item in strWrapArr)
                                                    {
                                                        if (!String.IsNullOrWhiteSpace(item))
                                                        {
                                                            cb.ShowTextAligned((!String.IsNullOrWhiteSpace(objclsTemplateLabelXmlwork.textAlign)) ? Convert.ToInt16(objclsTemplateLabelXmlwork.textAlign) != 3 ? Convert.ToInt16(objclsTemplateLabelXmlwork.textAlign) : 0 : 0, item, xposition + PreX, yposition - PreY, (objclsTemplateLabelXmlwork.orientation != "") ? Convert.ToSingle(objclsTemplateLabelXmlwork.orientation) : 0f);
                                                        }
                                                        PreX += 8;
                                                        PreY += 6;
                                                    }
                                                }

                                                else if (Convert.ToSingle(objclsTemplateLabelXmlwork.orientation) == 90)
                                                {
                                                    // At 90 degrees the same three passes run as in the
                                                    // wrapping layout, with lines one fontsize apart
                                                    // starting one fontsize right of xposition.
                                                    PreX = Convert.ToInt16(objclsTemplateLabelXmlwork.fontsize); PreY = 0f;
                                                    if (!String.IsNullOrWhiteSpace(objclsTemplateLabelXmlwork.textAlign))
                                                    {
                                                        if (Convert.ToInt16(objclsTemplateLabelXmlwork.textAlign) == 3)
                                                        {
                                                            foreach (var item in strWrapArr)
                                                            {
                                                                if (!String.IsNullOrWhiteSpace(item))
                                                                {
                                                                    cb.ShowTextAligned(iTextSharp.text.Element.ALIGN_CENTER, item, xposition + PreX, Height / 2, 90);
                                                                }
                                                                PreX += Convert.ToInt32(objclsTemplateLabelXmlwork.fontsize);
                                                                PreY += 0f;
                                                            }
                                                        }
                                                        else if (!string.IsNullOrWhiteSpace(objclsTemplateLabelXmlwork.LabelAlign) && Convert.ToInt16(objclsTemplateLabelXmlwork.LabelAlign) == 1)
                                                        {
                                                            Form f = new Form();
                                                            Graphics graphics = f.CreateGraphics();
                                                            System.Drawing.Font TextFont = new System.Drawing.Font("Arial", fontsize, System.Drawing.FontStyle.Bold);
                                                            Size stringSize = graphics.MeasureString(Testdatavalue.ToString(), TextFont).ToSize();
                                                            TextFont.Dispose();
                                                            graphics.Dispose();
                                                            f.Dispose();
                                                            float valuetimes = (stringSize.Width / 2);
                                                            // Lines start half the sample width below the middle
                                                            // of the height, so Height 288 and a width of 120
                                                            // give 84.
                                                            valuetimes = (Height / 2) - valuetimes;
                                                            foreach (var item in strWrapArr)
                                                            {
                                                                if (!String.IsNullOrWhiteSpace(item))
                                                                {
                                                                    cb.ShowTextAligned(iTextSharp.text.Element.ALIGN_LEFT, item, xposition + PreX, valuetimes, 90);
                                                                }
                                                                PreX += Convert.ToInt32(objclsTemplateLabelXmlwork.fontsize);
                                                                PreY += 0f;
                                                            }
                                                        }
                                                    }

                                                    if (!String.IsNullOrWhiteSpace(objclsTemplateLabelXmlwork.textAlign) && !String.IsNullOrWhiteSpace(objclsTemplateLabelXmlwork.LabelAlign))
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(objclsTemplateLabelXmlwork.textAlign) && Convert.ToInt16(objclsTemplateLabelXmlwork.LabelAlign) == 0 && Convert.ToInt16(objclsTemplateLabelXmlwork.textAlign) == 1)
                                                        {
                                                            Form f = new Form();
                                                            Graphics graphics = f.CreateGraphics();
                                                            System.Drawing.Font TextFont = new System.Drawing.Font("Arial", fontsize, System.Drawing.FontStyle.Bold);
                                                            Size stringSize = graphics.MeasureString(Testdatavalue.ToString(), TextFont).ToSize();
                                                            TextFont.Dispose();
                                                            graphics.Dispose();
                                                            f.Dispose();
                                                            float valuetimes = (stringSize.Width / 2);
                                                            // Lines are centred half the sample width above
                                                            // yposition, so the sample starts at yposition.
                                                            valuetimes = yposition + valuetimes;
                                                            foreach (var item in strWrapArr)
                                                            {
                                                                if (!String.IsNullOrWhiteSpace(item))
                                                                {
                                                                    cb.ShowTextAligned(iTextSharp.text.Element.ALIGN_CENTER, item, xposition + PreX, valuetimes, 90);
                                                                }
                                                                PreX += Convert.ToInt32(objclsTemplateLabelXmlwork.fontsize);
                                                                PreY += 0f;
                                                            }
                                                        }
                                                    }

                                                    if (string.IsNullOrWhiteSpace(objclsTemplateLabelXmlwork.textAlign) || (Convert.ToInt16(objclsTemplateLabelXmlwork.textAlign) != 3 && (string.IsNullOrWhiteSpace(objclsTemplateLabelXmlwork.LabelAlign) || Convert.ToInt16(objclsTemplateLabelXmlwork.LabelAlign) != 1) && Convert.ToInt16(objclsTemplateLabelXmlwork.textAlign) != 1))
                                                    {
                                                        foreach (var item in strWrapArr)
                                                        {
                                                            if (!String.IsNullOrWhiteSpace(item))
                                                            {
                                                                cb.ShowTextAligned((!String.IsNullOrWhiteSpace(objclsTemplateLabelXmlwork.textAlign)) ? Convert.ToInt16(objclsTemplateLabelXmlwork.textAlign) != 3 ? Convert.ToInt16(objclsTemplateLabelXmlwork.textAlign) : 0 : 0, item, xposition + PreX, yposition + PreY, (objclsTemplateLabelXmlwork.orientation != "") ? Convert.ToSingle(objclsTemplateLabelXmlwork.orientation) : 0f);
                                                            }
                                                            PreX += Convert.ToInt32(objclsTemplateLabelXmlwork.fontsize);
                                                            PreY += 0f;
                                                        }
                                                    }
                                                }
                                                else if (Convert.ToSingle(objclsTemplateLabelXmlwork.orientation) == 180)
                                                {
                                                    // At 180 degrees the same passes run, with the
                                                    // reversal before the second and third.
                                                    PreX = -2f; PreY = 0f;
                                                    if (!String.IsNullOrWhiteSpace(objclsTemplateLabelXmlwork.textAlign))
                                                    {
                                                        if (Convert.ToInt16(objclsTemplateLabelXmlwork.textAlign) == 3)
                                                        {
                                                            foreach (var item in strWrapArr)
                                                            {
                                                                if (!String.IsNullOrWhiteSpace(item))
                                                                {
                                                                    cb.ShowTextAligned(iTextSharp.text.Element.ALIGN_CENTER, item, Width / 2, yposition - PreY, 180);
                                                                }
                                                                PreX += 0f;
                                                                PreY += Convert.ToInt32(objclsTemplateLabelXmlwork.fontsize);
                                                            }
                                                        }
                                                        else if (!string.IsNullOrWhiteSpace(objclsTemplateLabelXmlwork.LabelAlign) && Convert.ToInt16(objclsTemplateLabelXmlwork.LabelAlign) == 1)
                                                        {
                                                            Form f = new Form();
                                                            Graphics graphics = f.CreateGraphics();
                                                            System.Drawing.Font TextFont = new System.Drawing.Font("Arial", fontsize, System.Drawing.FontStyle.Bold);
                                                            Size stringSize = graphics.MeasureString(Testdatavalue.ToString(), TextFont).ToSize();
                                                            TextFont.Dispose();
                                                            graphics.Dispose();
                                                            f.Dispose();
                                                            float valuetimes = (stringSize.Width / 2);
                                                            // Lines start half the sample width right of the
                                                            // middle, since the text runs leftward.
                                                            valuetimes = (Width / 2) + valuetimes;
                                                            foreach (var item in strWrapArr)
                                                            {
                                                                if (!String.IsNullOrWhiteSpace(item))
                                                                {
                                                                    cb.ShowTextAligned(iTextSharp.text.Element.ALIGN_LEFT, item, valuetimes, yposition - PreY, 180);
                                                                }
                                                                PreX += 0f;
                                                                PreY += Convert.ToInt32(objclsTemplateLabelXmlwork.fontsize);
                                                            }
                                                        }
                                                    }

                                                    // The reversal makes the later passes draw the last
                                                    // line at yposition.
                                                    Array.Reverse(strWrapArr);

                                                    if (!String.IsNullOrWhiteSpace(objclsTemplateLabelXmlwork.textAlign) && !String.IsNullOrWhiteSpace(objclsTemplateLabelXmlwork.LabelAlign))
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(objclsTemplateLabelXmlwork.textAlign) && Convert.ToInt16(objclsTemplateLabelXmlwork.LabelAlign) == 0 && Convert.ToInt16(objclsTemplateLabelXmlwork.textAlign) == 1)
                                                        {
                                                            Form f = new Form();
                                                            Graphics graphics = f.CreateGraphics();
                                                            System.Drawing.Font TextFont = new System.Drawing.Font("Arial", fontsize, System.Drawing.FontStyle.Bold);
                                                            Size stringSize = graphics.MeasureString(Testdatavalue.ToString(), TextFont).ToSize();
                                                            TextFont.Dispose();
                                                            graphics.Dispose();
                                                            f.Dispose();
                                                            float valuetimes = (stringSize.Width / 2);
                                                            // Lines are centred half the sample width left of
                                                            // xposition.
                                                            valuetimes = xposition - valuetimes;
                                                            foreach (var item in strWrapArr)
                                                            {
                                                                if (!String.IsNullOrWhiteSpace(item))
                                                                {
                                                                    cb.ShowTextAligned(iTextSharp.text.Element.ALIGN_CENTER, item, valuetimes, yposition - PreY, 180);
                                                                }
                                                                PreX += 0f;
                                                                PreY += Convert.ToInt32(objclsTemplateLabelXmlwork.fontsize);
                                                            }
                                                        }
                                                    }





                                                    if (string.IsNullOrWhiteSpace(objclsTemplateLabelXmlwork.textAlign) || (Convert.ToInt16(objclsTemplateLabelXmlwork.textAlign) != 3 && (string.IsNullOrWhiteSpace(objclsTemplateLabelXmlwork.LabelAlign) || Convert.ToInt16(objclsTemplateLabelXmlwork.LabelAlign) != 1) && Convert.ToInt16(objclsTemplateLabelXmlwork.textAlign) != 1))
                                                    {
                                                        foreach (var item in strWrapArr)
                                                        {
                                                            if (!String.IsNullOrWhiteSpace(item))
                                                            {
                                                                cb.ShowTextAligned((!String.IsNullOrWhiteSpace(objclsTemplateLabelXmlwork.textAlign)) ? Convert.ToInt16(objclsTemplateLabelXmlwork.textAlign) != 3 ? Convert.ToInt16(objclsTemplateLabelXmlwork.textAlign) : 0 : 0, item, xposition + PreX, yposition - PreY, (objclsTemplateLabelXmlwork.orientation != "") ? Convert.ToSingle(objclsTemplateLabelXmlwork.orientation) : 0f);
                                                            }
                                                            PreX += 0f;
                                                            PreY += Convert.ToInt32(objclsTemplateLabelXmlwork.fontsize);
                                                        }
                                                    }
                                                }
                                                else if (Convert.ToSingle(objclsTemplateLabelXmlwork.orientation) == 270)
                                                {
                                                    // At 270 degrees lines stack leftward from xposition
                                                    // - 18.
                                                    PreX = 18f; PreY = 0f;
                                                    if (!String.IsNullOrWhiteSpace(objclsTemplateLabelXmlwork.textAlign))
                                                    {
                                                        if (Convert.ToInt16(objclsTemplateLabelXmlwork.textAlign) == 3)
                                                        {
                                                            foreach (var item in strWrapArr)
                                                            {
                                                                if (!String.IsNullOrWhiteSpace(item))
                                                                {
                                                                    cb.ShowTextAligned(iTextSharp.text.Element.ALIGN_CENTER, item, xposition - PreX, Height / 2, 270);
                                                                }
                                                                PreX += Convert.ToInt32(objclsTemplateLabelXmlwork.fontsize);
                                                                PreY += 0f;
                                                            }
                                                        }
                                                        else if (!string.IsNullOrWhiteSpace(objclsTemplateLabelXmlwork.LabelAlign) && Convert.ToInt16(objclsTemplateLabelXmlwork.LabelAlign) == 1)
                                                        {
                                                            Form f = new Form();
                                                            Graphics graphics = f.CreateGraphics();
                                                            System.Drawing.Font TextFont = new System.Drawing.Font("Arial", fontsize, System.Drawing.FontStyle.Bold);
                                                            Size stringSize = graphics.MeasureString(Testdatavalue.ToString(), TextFont).ToSize();
                                                            TextFont.Dispose();
                                                            graphics.Dispose();
                                                            f.Dispose();
                                                            float valuetimes = (stringSize.Width / 2);
                                                            // Lines start half the sample width above the middle
                                                            // of the height.
                                                            valuetimes = (Height / 2) + valuetimes;
                                                            foreach (var item in strWrapArr)
                                                            {
                                                                if (!String.IsNullOrWhiteSpace(item))
                                                                {
                                                                    cb.ShowTextAligned(iTextSharp.text.Element.ALIGN_LEFT, item, xposition - PreX, valuetimes, 270);
                                                                }
                                                                PreX += Convert.ToInt32(objclsTemplateLabelXmlwork.fontsize);
                                                                PreY += 0f;
                                                            }
                                                        }
                                                    }

                                                    if (!String.IsNullOrWhiteSpace(objclsTemplateLabelXmlwork.textAlign) && !String.IsNullOrWhiteSpace(objclsTemplateLabelXmlwork.LabelAlign))
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(objclsTemplateLabelXmlwork.textAlign) && Convert.ToInt16(objclsTemplateLabelXmlwork.LabelAlign) == 0 && Convert.ToInt16(objclsTemplateLabelXmlwork.textAlign) == 1)
                                                        {
                                                            Form f = new Form();
                                                            Graphics graphics = f.CreateGraphics();
                                                            System.Drawing.Font TextFont = new System.Drawing.Font("Arial", fontsize, System.Drawing.FontStyle.Bold);
                                                            Size stringSize = graphics.MeasureString(Testdatavalue.ToString(), TextFont).ToSize();
                                                            TextFont.Dispose();
                                                            graphics.Dispose();
                                                            f.Dispose();
                                                            float valuetimes = (stringSize.Width / 2);
                                                            // Lines are centred half the sample width below
                                                            // yposition.
                                                            valuetimes = yposition - valuetimes;
                                                            foreach (var item in strWrapArr)
                                                            {
                                                                if (!String.IsNullOrWhiteSpace(item))
                                                                {
                                                                    cb.ShowTextAligned(iTextSharp.text.Element.ALIGN_CENTER, item, xposition - PreX, valuetimes, 270);
                                                                }
                                                                PreX += Convert.ToInt32(objclsTemplateLabelXmlwork.fontsize);
                                                                PreY += 0f;
                                                            }
                                                        }
                                                    }




                                                    if (string.IsNullOrWhiteSpace(objclsTemplateLabelXmlwork.textAlign) || (Convert.ToInt16(objclsTemplateLabelXmlwork.textAlign) != 3 && (string.IsNullOrWhiteSpace(objclsTemplateLabelXmlwork.LabelAlign) || Convert.ToInt16(objclsTemplateLabelXmlwork.LabelAlign) != 1) && Convert.ToInt16(objclsTemplateLabelXmlwork.textAlign) != 1))
                                                    {
                                                        foreach (var item in strWrapArr)
                                                        {
                                                            if (!String.IsNullOrWhiteSpace(item))
                                                            {
                                                                cb.ShowTextAligned((!String.IsNullOrWhiteSpace(objclsTemplateLabelXmlwork.textAlign)) ? Convert.ToInt16(objclsTemplateLabelXmlwork.textAlign) != 3 ? Convert.ToInt16(objclsTemplateLabelXmlwork.textAlign) : 0 : 0, item, xposition - PreX, yposition - PreY, (objclsTemplateLabelXmlwork.orientation != "") ? Convert.ToSingle(objclsTemplateLabelXmlwork.orientation) : 0f);
                                                            }
                                                            PreX += Convert.ToInt32(objclsTemplateLabelXmlwork.fontsize);
                                                            PreY += 0f;
                                                        }
                                                    }
                                                }
                                                else if (Convert.ToSingle(objclsTemplateLabelXmlwork.orientation) == 45)
                                                {
                                                    // At 45 degrees each line steps 7 right and 7 down.
                                                    PreX = PreY = 0f;
                                                    foreach (var item in strWrapArr)
                                                    {
                                                        if (!String.IsNullOrWhiteSpace(item))
                                                        {
                                                            cb.ShowTextAligned((!String.IsNullOrWhiteSpace(objclsTemplateLabelXmlwork.textAlign)) ? Convert.ToInt16(objclsTemplateLabelXmlwork.textAlign) != 3 ? Convert.ToInt16(objclsTemplateLabelXmlwork.textAlign) : 0 : 0, item, xposition + PreX, yposition - PreY, (objclsTemplateLabelXmlwork.orientation != "") ? Convert.ToSingle(objclsTemplateLabelXmlwork.orientation) : 0f);
                                                        }
                                                        PreX += 7;
                                                        PreY += 7;
                                                    }
                                                }
                                                else if (Convert.ToSingle(objclsTemplateLabelXmlwork.orientation) == 360 || Convert.ToSingle(objclsTemplateLabelXmlwork.orientation) == 0)
                                                {
                                                    // At 0 and 360 degrees lines stack downward one
                                                    // fontsize apart.
                                                    PreX = PreY = 0f;
                                                    if (!String.IsNullOrWhiteSpace(objclsTemplateLabelXmlwork.textAlign))
                                                    {
                                                        if (Convert.ToInt16(objclsTemplateLabelXmlwork.textAlign) == 3)
                                                        {
                                                            foreach (var item in strWrapArr)
                                                            {
                                                                if (!String.IsNullOrWhiteSpace(item))
                                                                {
                                                                    cb.ShowTextAligned(iTextSharp.text.Element.ALIGN_CENTER, item, Width / 2, yposition - PreY, 0);
                                                                }
                                                                PreX += 0f;
                                                                PreY += Convert.ToInt32(objclsTemplateLabelXmlwork.fontsize);
                                                            }
                                                        }
                                                        else if (!string.IsNullOrWhiteSpace(objclsTemplateLabelXmlwork.LabelAlign) && Convert.ToInt16(objclsTemplateLabelXmlwork.LabelAlign) == 1)
                                                        {
                                                            Form f = new Form();
                                                            Graphics graphics = f.CreateGraphics();
                                                            System.Drawing.Font TextFont = new System.Drawing.Font("Arial", fontsize, System.Drawing.FontStyle.Bold);
                                                            Size stringSize = graphics.MeasureString(Testdatavalue.ToString(), TextFont).ToSize();
                                                            TextFont.Dispose();
                                                            graphics.Dispose();
                                                            f.Dispose();
                                                            float valuetimes = (stringSize.Width / 2);
                                                            // Lines start half the sample width left of the
                                                            // middle, so Width 384 and a width of 100 give 142.
                                                            valuetimes = (Width / 2) - valuetimes;
                                                            foreach (var item in strWrapArr)
                                                            {
                                                                if (!String.IsNullOrWhiteSpace(item))
                                                                {
                                                                    cb.ShowTextAligned(iTextSharp.text.Element.ALIGN_LEFT, item, valuetimes, yposition - PreY, 0);
                                                                }
                                                                PreX += 0f;
                                                                PreY += Convert.ToInt32(objclsTemplateLabelXmlwork.fontsize);
                                                            }
                                                        }
                                                    }

                                                    if (!String.IsNullOrWhiteSpace(objclsTemplateLabelXmlwork.textAlign) && !String.IsNullOrWhiteSpace(objclsTemplateLabelXmlwork.LabelAlign))
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(objclsTemplateLabelXmlwork.textAlign) && Convert.ToInt16(objclsTemplateLabelXmlwork.LabelAlign) == 0 && Convert.ToInt16(objclsTemplateLabelXmlwork.textAlign) == 1)
                                                        {
                                                            Form f = new Form();
                                                            Graphics graphics = f.CreateGraphics();
                                                            System.Drawing.Font TextFont = new System.Drawing.Font("Arial", fontsize, System.Drawing.FontStyle.Bold);
                                                            Size stringSize = graphics.MeasureString(Testdatavalue.ToString(), TextFont).ToSize();
                                                            TextFont.Dispose();
                                                            graphics.Dispose();
                                                            f.Dispose();
                                                            float valuetimes = (stringSize.Width / 2);
                                                            // Lines are centred half the sample width right of
                                                            // xposition.
                                                            valuetimes = xposition + valuetimes;
                                                            foreach (var item in strWrapArr)
                                                            {
                                                                if (!String.IsNullOrWhiteSpace(item))
                                                                {
                                                                    cb.ShowTextAligned(iTextSharp.text.Element.ALIGN_CENTER, item, valuetimes, yposition - PreY, 0);
                                                                }
                                                                PreX += 0f;
                                                                PreY += Convert.ToInt32(objclsTemplateLabelXmlwork.fontsize);
                                                            }
                                                        }
                                                    }




                                                    if (string.IsNullOrWhiteSpace(objclsTemplateLabelXmlwork.textAlign) || (Convert.ToInt16(objclsTemplateLabelXmlwork.textAlign) != 3 && (string.IsNullOrWhiteSpace(objclsTemplateLabelXmlwork.LabelAlign) || Convert.ToInt16(objclsTemplateLabelXmlwork.LabelAlign) != 1) && Convert.ToInt16(objclsTemplateLabelXmlwork.textAlign) != 1))
                                                    {
                                                        foreach (var item in strWrapArr)
                                                        {
                                                            if (!String.IsNullOrWhiteSpace(item))
                                                            {
                                                                cb.ShowTextAligned((!String.IsNullOrWhiteSpace(objclsTemplateLabelXmlwork.textAlign)) ? Convert.ToInt16(objclsTemplateLabelXmlwork.textAlign) != 3 ? Convert.ToInt16(objclsTemplateLabelXmlwork.textAlign) : 0 : 0, item, xposition + PreX, yposition - PreY, (objclsTemplateLabelXmlwork.orientation != "") ? Convert.ToSingle(objclsTemplateLabelXmlwork.orientation) : 0f);
                                                            }
                                                            PreX += 0f;
                                                            PreY += Convert.ToInt32(objclsTemplateLabelXmlwork.fontsize);
                                                        }
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // The single-line layout is reached when wordwrap is
                                                // not positive, the line-break layout does not
                                                // apply, and orientation is blank or not above zero.
                                                // The value is drawn once, unwrapped.
                                                if (!String.IsNullOrWhiteSpace(objclsTemplateLabelXmlwork.textAlign))
                                                {
                                                    if (Convert.ToInt16(objclsTemplateLabelXmlwork.textAlign) == 3)
                                                    {
                                                        // textAlign 3 centres the whole value on the label's
                                                        // width at the template y.
                                                        cb.ShowTextAligned(iTextSharp.text.Element.ALIGN_CENTER, datasurceval.ToString(), Width / 2, yposition, 0);
                                                    }
                                                    else if (!string.IsNullOrWhiteSpace(objclsTemplateLabelXmlwork.LabelAlign) && Convert.ToInt16(objclsTemplateLabelXmlwork.LabelAlign) == 1)
                                                    {
                                                        Form f = new Form();
                                                        Graphics graphics = f.CreateGraphics();
                                                        System.Drawing.Font TextFont = new System.Drawing.Font("Arial", fontsize, System.Drawing.FontStyle.Bold);
                                                        // The measured width is that of the unwrapped
                                                        // testdata, so LabelAlign 1 places the value where
                                                        // the sample would be centred. Width 384 and a width
                                                        // of 100 start it at 142.
                                                        Size stringSize = graphics.MeasureString(objclsTemplateLabelXmlwork.testdata.ToString(), TextFont).ToSize();
                                                        TextFont.Dispose();
                                                        graphics.Dispose();
                                                        f.Dispose();
                                                        float valuetimes = (stringSize.Width / 2);
                                                        valuetimes = (Width / 2) - valuetimes;
                                                        cb.ShowTextAligned(iTextSharp.text.Element.ALIGN_LEFT, datasurceval.ToString(), valuetimes, yposition, 0);
                                                    }
                                                }

                                                // A blank textAlign skips this block. A blank or missing
                                                // LabelAlign reads as 0.
                                                if (!string.IsNullOrWhiteSpace(objclsTemplateLabelXmlwork.textAlign) && (string.IsNullOrWhiteSpace(objclsTemplateLabelXmlwork.LabelAlign) || Convert.ToInt16(objclsTemplateLabelXmlwork.LabelAlign) == 0) && Convert.ToInt16(objclsTemplateLabelXmlwork.textAlign) == 1)
                                                {
                                                    Form f = new Form();
                                                    Graphics graphics = f.CreateGraphics();
                                                    System.Drawing.Font TextFont = new System.Drawing.Font("Arial", fontsize, System.Drawing.FontStyle.Bold);
                                                    Size stringSize = graphics.MeasureString(objclsTemplateLabelXmlwork.testdata.ToString(), TextFont).ToSize();
                                                    TextFont.Dispose();
                                                    graphics.Dispose();
                                                    f.Dispose();
                                                    float valuetimes = (stringSize.Width / 2);
                                                    // The value is centred half the sample width right
                                                    // of xposition, so the sample text starts at
                                                    // xposition.
                                                    valuetimes = xposition + valuetimes;
                                                    cb.ShowTextAligned(iTextSharp.text.Element.ALIGN_CENTER, datasurceval.ToString(), valuetimes, yposition, 0);
                                                }




                                                if (string.IsNullOrWhiteSpace(objclsTemplateLabelXmlwork.textAlign) || (Convert.ToInt16(objclsTemplateLabelXmlwork.textAlign) != 3 && (string.IsNullOrWhiteSpace(objclsTemplateLabelXmlwork.LabelAlign) || Convert.ToInt16(objclsTemplateLabelXmlwork.LabelAlign) != 1) && Convert.ToInt16(objclsTemplateLabelXmlwork.textAlign) != 1))
                                                {
                                                    // The remaining pass draws the value at the template
                                                    // position with the textAlign mapping. The rotation
                                                    // is the parsed orientation, which here is 0 when
                                                    // blank or a whole number not above zero.
                                                    cb.ShowTextAligned((!String.IsNullOrWhiteSpace(objclsTemplateLabelXmlwork.textAlign)) ? Convert.ToInt16(objclsTemplateLabelXmlwork.textAlign) != 3 ? Convert.ToInt16(objclsTemplateLabelXmlwork.textAlign) : 0 : 0, datasurceval.ToString(), xposition, yposition, (objclsTemplateLabelXmlwork.orientation != "") ? Convert.ToSingle(objclsTemplateLabelXmlwork.orientation) : 0f);
                                                }

                                            }
                                        }

                                        // EndText closes the block opened before the row loop,
                                        // after every row of this field has been drawn.
                                        cb.EndText();
                                    }
                                }
                            }
                        }
                        // The document is closed, which finishes the PDF file, before the
                        // conversion call below.
                        document.Close();
                        writer.Close();
                        // The print image is produced only when the template had fields.
                        if (objtemplatedetailslist.Count > 0)
                        {
                            // The sizes are recomputed from the header strings exactly as for the
                            // page, at 96 units per inch.
                            Width_first = Convert.ToSingle(templateheaderwidth) * 96f;
                            Height_first = Convert.ToSingle(templateheaderheight) * 96f;
                            // The conversion gets the template name, the page size in those units,
                            // the printer name and an empty string as the last argument.
                            ConvertPdfToPrintImage(Templatename, Width_first, Height_first, PrinterName, "");
                        }
                    }

                    catch (Exception)
                    {
                        // throw; rethrows the same exception and keeps its original stack trace
                        // for the caller.
                        throw;
                    }
                return barcode;
            }
        }
}
