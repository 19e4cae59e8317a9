/*
 * Turns each matching invoice line into a one-page PDF label and prints it before moving to the
 * next line. For every invoice entry, the data-source lines with that RefNumber are drawn from the
 * template field list as images, Code 128, QR, DataMatrix, UPC-A and Code 39 barcodes, or text. A
 * field's value comes from a public clsInvoiceLine property read by reflection, from a keyword
 * such as Static, Static1, TimeStamp or DateStamp, or from the line's data-extension dictionary
 * when reflection throws. All lines reuse one PDF path and one TIFF path, so each line is written,
 * closed, converted and printed in that order. One usage record with the summed quantity ends the
 * call.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;
using LabelConnector;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using ZXing;
using Image = iTextSharp.text.Image;
using Rectangle = iTextSharp.text.Rectangle;
using Font = System.Drawing.Font;



namespace LabelConnector
{

    public partial class clsTemplateLabelXmlwork
    {
        /// <summary>
        /// Builds and prints one label per matching invoice line. For each entry of arrinvoicelist,
        /// every item of objdatasource with that RefNumber gets a single-page PDF sized from the
        /// template header, and each field in objtemplatedetailslist is drawn onto it in list
        /// order. The PDF is converted and printed before the next line starts, because all lines
        /// share one PDF path and one TIFF path. After all invoices, one print record is written
        /// with the summed quantity.
        /// </summary>
        public string GetInvUDFFilterOrdersDefault(string Invsearchno, System.Collections.ArrayList arrinvoicelist, System.Collections.ArrayList selitemlist, string Templatename, string templateheaderwidth, string templateheaderheight, string TransType, List<clsTemplateLabelXmlwork> objtemplatedetailslist, ArrayList objdatasource, string pstrprintername, List<Dictionary<string, string>> lobjDataExtension1, string printerName)
        {
            iTextSharp.text.Rectangle objpagesize = null;
                // HeaderWidth and Headerheight start at 48, but they are overwritten from
                // templateheaderwidth and templateheaderheight at the top of every line, before
                // any field reads them, so the 48 never reaches a page. The barcode and text
                // centring code halves them to find the middle of the label, so they must always
                // hold the current page size in PDF units. Example: a header width of "4" makes
                // HeaderWidth 384, and a centred field then measures from 192.
                float HeaderWidth = 48.0f;
                float Headerheight = 48.0f;
                // Headerx and Headery are recomputed just before each conversion call from the
                // same header strings times 96. At that point they always equal HeaderWidth and
                // Headerheight. The page is built from one pair and ConvertPdfToPrintImage
                // receives the other, so both pairs must keep using the same factor of 96.
                // Changing the scaling in only one place would hand the conversion a size
                // different from the page that was written.
                float Headerx = 48.0f;
                float Headery = 48.0f;
                // These are declared once outside the loops, but x and y are recomputed from each
                // field's xposition and yposition before use. The x and y shifts made by the
                // line-break centring therefore affect only the field that makes them.
                float x, y, fontsize, imgheight, imgwidth, imgnewwidth = 0.0f;
                // 0.010416 is close to 1/96, so dividing by it multiplies by about 96.006.
                // Example: an xposition of "1.5" becomes about 144.01. The page size multiplies
                // the header by exactly 96, so a position equal to a 4-wide header lands at about
                // 384.02 on a 384-wide page.
                float iFactor = 0.010416f;
                string sReportName = string.Empty;
                // sFileName is set on every line to the same PDF path as Filepath1. That makes the
                // file deleted before the loop the same file that each line's FileStream
                // recreates. Changing one of the two path expressions without the other would
                // leave a stale PDF from an earlier run beside the one this call writes.
                string sFileName = string.Empty; ;
                // numb only serves as the out target of TryParse. Only the success flag is used,
                // and the value is re-parsed afterwards.
                double numb, intoffset = 0.0;
                int Singleorder = 0;
                // sucess holds only the result of the second sales price parse in the Code 128,
                // UPC-A and Code 39 paths. Each use overwrites it, and it is read on the next line
                // only, so nothing from one field or line carries over through it.
                Boolean sucess;
                // desctemp and strArray1 hold the laid-out text of the current text field and its
                // split lines. Every multi-line text branch assigns both before drawing, so a
                // field never draws lines left over from an earlier field. The single-line branch
                // uses neither of them.
                string desctemp;
                string[] strArray1;
                // dataactivity holds the split name list of the current delimited field. Every
                // delimited path builds it afresh with new List and Split before reading it, so
                // names from an earlier field or an earlier barcode type never leak into the
                // current one.
                List<string> dataactivity = null;
                // PX and PY are the per-line offsets that the multi-line text layouts add to x and
                // y. Each orientation case resets them, to 0, fontsize, -2 or 18, before its first
                // draw, so their 48 start values never reach the page. The single-line path
                // ignores them.
                float PX = 48.0f;
                float PY = 48.0f;
                // TempFilepath is built from Templatename here and rebuilt to the same value after
                // each line's conversion. The delete below and the print call at the end of each
                // line therefore address one file. The folder level of the path repeats the
                // template name, so the TIFF for template "Box" is "Box\Box.Tiff" under the image
                // list folder.
                string TempFilepath = string.Empty;
                string Filepath1 = string.Empty;

                // One configuration object serves the whole call, and its settings are read at the
                // point of use rather than once up front. SubItemOfBarcode is read in each keyword
                // test that reaches it, LineBreakEnable once per text field, the custom image and
                // Excel folders once per data-driven image, and MultiInvoiceMode once per printed
                // line.
                QBConfiguration objconfiglabel = new QBConfiguration();
                // objinvlist is replaced by a new list for every line. All value paths read the
                // line through objinvlist[i], so the casts to clsInvoiceLine on its elements
                // always succeed, and reflection always reads the line currently being printed.
                List<ALLALIO.clsInvoiceLine> objinvlist = null;
                // Both paths depend only on Templatename. Two runs for the same template write the
                // same files, and Templatename must be usable as a folder name and a file name.
                // The TIFF lives in a subfolder named after the template.
                TempFilepath = System.Environment.ExpandEnvironmentVariables(@"%appdata%\QuickBooks Label Connector\PdfPrintImagesList\" + Templatename + "\\" + Templatename + ".Tiff");
                // Filepath1 is the same PDF path that each line later writes through sFileName. It
                // is used only for the existence check and delete below, so that leftover output
                // from an earlier call is removed before the first line runs.
                Filepath1 = System.Environment.ExpandEnvironmentVariables(@"%appdata%\QuickBooks Label Connector\ZPLPrint\" + Templatename + ".pdf");
                // Leftover output from an earlier run is removed before any line is processed.
                // Each line later recreates the PDF with FileMode.Create anyway.
                if (File.Exists(Filepath1))
                {
                    // Forcing a collection and waiting for finalizers lets unreferenced objects
                    // that may still hold this file open release their handles before the delete.
                    // This code sits outside the try below, so if File.Delete throws because the
                    // file is still in use, the exception leaves the method before any label is
                    // drawn.
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                    File.Delete(Filepath1);
                }
                // If the template's own subfolder under the image list folder does not exist,
                // File.Exists reports false and nothing is deleted. This block never creates that
                // folder, so it must come into being through the conversion step before a TIFF can
                // be written there.
                if (File.Exists(TempFilepath))
                {
                    // The TIFF is cleared the same way and for the same reason. Each printed line
                    // reuses this one path, so a file left from an earlier run must not be there
                    // when the first line is converted.
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                    File.Delete(TempFilepath);
                }

                ALLALIO.clsInvoiceLine myobj = null;
                // testdataval is an object because it holds whatever a property getter returns, a
                // number, a decimal or a string, as well as the strings built by the keyword and
                // data-extension paths. It lives outside every loop and is not reset when a field
                // starts, so each value path must assign it before it is read. Every branch
                // converts it with ToString or Convert.ToString just before drawing or encoding.
                object testdataval = null;
                // All label work runs inside one try with an empty catch. Any exception that is
                // not caught by a field-level try ends processing of all remaining lines and
                // invoices. It also skips the print record, and the method still returns normally.
                try
                {
                    myobj = new ALLALIO.clsInvoiceLine();
                    // The type is used only to look up template field names as properties of
                    // clsInvoiceLine. Values are always read from the current invoice line, never
                    // from this empty instance.
                    Type myobjtpe = myobj.GetType();
                    // The step messages go through QBHelper.WriteLog. The Step9 and Step10
                    // messages inside the field loop are written once per field per line, so a
                    // template with 20 fields printed for 50 lines adds 2,000 of them to the log
                    // in one call.
                    QBHelper.WriteLog("Step7: before loop");
                    ALLALIO.clsInvoiceLine myobj1 = null;
                    int j = 0;
                    // An empty template list means nothing is drawn or printed, and no print
                    // record is written.
                    if (objtemplatedetailslist.Count > 0)
                    {
                        // qa sums InvoiceLineQuantity over every line processed in this call. It
                        // is reported once after all invoices, not once per label.
                        int qa = 0;
                        // OutputFormat1 is a copy of Templatename taken before the loops. It is
                        // used only as the format argument of the usage record written after the
                        // last invoice, so the record names the template that produced every label
                        // of the call.
                        string OutputFormat1 = Templatename;
                        // POrint stays empty until the usage record is built, where it takes
                        // printerName. That is the same printer name every line was converted and
                        // printed with, so the record and the actual output agree on the printer.
                        string POrint = "";
                        // Duplicate entries in arrinvoicelist match the same lines again. Those
                        // lines then print twice and are counted twice in qa.
                        foreach (var invlist in arrinvoicelist)
                        {

                            // The match compares the trimmed invoice entry with RefNumber exactly
                            // and case-sensitively, and RefNumber itself is not trimmed. Cast is
                            // lazy, so a non-clsInvoiceLine element throws only when enumeration
                            // reaches it, and that throw ends the run.
                            var myjsonresult = objdatasource.Cast<ALLALIO.clsInvoiceLine>().Where(objinvitem => objinvitem.RefNumber == invlist.ToString().Trim());
                            // Each matching line produces exactly one PDF page, one conversion and
                            // one print call, whatever the number of template fields. Enumerating
                            // myjsonresult runs the Where filter over the whole data source again
                            // for every invoice entry. With 10 entries and 1,000 items, the filter
                            // therefore makes 10,000 RefNumber comparisons.
                            foreach (ALLALIO.clsInvoiceLine objiv in myjsonresult)
                            {
                                // If the quantity cannot be converted to Int32, the exception goes
                                // to the outer catch and no further lines print.
                                int invqty = Convert.ToInt32(objiv.InvoiceLineQuantity);
                                // Example: two lines with quantities 3 and 5 leave qa at 8 once
                                // all invoices are done, and the usage record reports 8. Each
                                // print helper meanwhile receives its own line's quantity, 3 and
                                // then 5. qa grows before any drawing, so a line whose label later
                                // throws has already been counted.
                                qa = qa + invqty;
                                myobj1 = new ALLALIO.clsInvoiceLine();
                                // myobjtpe is taken again from a fresh instance on every line. The
                                // type is always clsInvoiceLine, so every GetProperty lookup below
                                // resolves against the same public properties no matter which line
                                // or invoice is being printed.
                                myobjtpe = myobj1.GetType();
                                sFileName = System.Environment.ExpandEnvironmentVariables(@"%appdata%\QuickBooks Label Connector\ZPLPrint\" + Templatename + ".pdf");
                                // The folder is checked on every line because the FileStream below
                                // fails if it is missing. CreateDirectory also creates the missing
                                // parents under %appdata%.
                                if (!System.IO.Directory.Exists(System.Environment.ExpandEnvironmentVariables(@"%appdata%\QuickBooks Label Connector\ZPLPrint\")))
                                {
                                    System.IO.Directory.CreateDirectory(System.Environment.ExpandEnvironmentVariables(@"%appdata%\QuickBooks Label Connector\ZPLPrint\"));
                                }
                                // Both header values are parsed with the current culture and
                                // multiplied by 96. Example: "4" and "2" give a 384 by 192 page. A
                                // value written with the other decimal separator either throws or
                                // parses to a different number, depending on the culture.
                                HeaderWidth = Convert.ToSingle(templateheaderwidth) * 96;
                                // Both header values are parsed again on every line even though
                                // they never change within one call. A malformed header therefore
                                // throws on the first line, before its FileStream is opened, and
                                // no PDF is created for it.
                                Headerheight = Convert.ToSingle(templateheaderheight) * 96;

                                // Zero margins make the page box the drawing area. PdfContentByte
                                // coordinates start at the bottom-left corner, so template y
                                // values are measured upward from the bottom edge of the label.
                                var doc = new iTextSharp.text.Document(new Rectangle(HeaderWidth, Headerheight), 00f, 00f, 00f, 00f);
                                // FileMode.Create truncates the previous line's PDF. The stream is
                                // closed after the writer, which leaves it open.
                                var pdfStream = new FileStream(sFileName, FileMode.Create);
                                // GetInstance ties the writer to the document and the open stream.
                                // It has to come before doc.Open, because opening the document
                                // starts writing the PDF to this stream. DirectContent, taken just
                                // below, can only be used once the document is open.
                                var convertpdf = iTextSharp.text.pdf.PdfWriter.GetInstance(doc, pdfStream);
                                // Once open, the document has a single page of the header size.
                                // Every field of this line is drawn on that one page, so anything
                                // placed beyond HeaderWidth or Headerheight falls outside the
                                // visible page rather than starting a new one.
                                doc.Open();
                                // Every field draws straight onto this one content layer in
                                // template order. A later field therefore paints over an earlier
                                // one wherever they overlap. Images added with AddImage and text
                                // shown between BeginText and EndText all land in this same
                                // stream.
                                var pdfCB = convertpdf.DirectContent;
                                objpagesize = new iTextSharp.text.Rectangle(doc.PageSize) { Left = doc.PageSize.Left + doc.LeftMargin, Right = doc.PageSize.Right - doc.RightMargin, Top = doc.PageSize.Top - doc.TopMargin, Bottom = doc.PageSize.Bottom + doc.BottomMargin };

                                // The dictionary starts empty for each line, so values from the
                                // previous line never leak into this one. If no data-extension
                                // entry matches, every data-extension lookup below resolves to an
                                // empty string.
                                Dictionary<string, string> objDEResults = new Dictionary<string, string>();
                                objinvlist = new List<ALLALIO.clsInvoiceLine>();
                                objinvlist.Clear();
                                // objinvlist always holds exactly this one line. Each "for i" loop
                                // over it therefore runs once with i equal to 0.
                                objinvlist.Add(objiv);
                                // Every line scans the whole data-extension list, and the scan
                                // does not stop at a match, so the cost grows with lines times
                                // list entries. A null list makes foreach throw. Nothing between
                                // here and the end of the line catches that, so the run stops.
                                foreach (Dictionary<string, string> objresults in lobjDataExtension1)
                                {
                                    // Single throws when a dictionary has no "refnumber" key
                                    // (exact case), and that ends the run. Dictionary keys are
                                    // unique, so a duplicate can never be the cause.
                                    var searchobj = objresults.Single(kv => kv.Key == "refnumber");


                                    var objSearchResult = searchobj.Value;
                                    // The value must read "RefNumber&TxnLineID". A value without
                                    // "&" makes split[1] throw and ends the run. When several
                                    // dictionaries match, the last one wins. Example: "1001&AB-1"
                                    // matches RefNumber "1001" with line id "AB-1".
                                    string[] split = objSearchResult.Split('&');
                                    // Both halves are compared exactly, with no trimming and no
                                    // case folding. Example: "1001&AB-1" matches RefNumber "1001"
                                    // and line id "AB-1", but "1001 &AB-1" does not. Parts after a
                                    // second "&" are ignored, so "1001&AB-1&x" still matches.
                                    if (Convert.ToString(split[0]) == objiv.RefNumber && Convert.ToString(split[1]) == objiv.InvoiceLineTxnLineID)
                                        objDEResults = objresults;
                                }

                                // Each template field is handled on its own. Its position, sizes
                                // and type are read afresh, its value is resolved against
                                // objinvlist and objDEResults, and it is drawn before the next
                                // field starts. Fields share only testdataval, the page and the
                                // content layer.
                                foreach (clsTemplateLabelXmlwork objtempdetails in objtemplatedetailslist)
                                {

                                    QBHelper.WriteLog("Step9: In for each getting dimensions start");

                                    // Convert.ToSingle parses with the current culture. A null
                                    // xposition gives 0 and puts the field on the left edge. An
                                    // empty string throws a FormatException, and because this
                                    // conversion is outside every field-level try, that ends the
                                    // run.
                                    x = Convert.ToSingle(objtempdetails.xposition) / iFactor;
                                    // y counts upward from the bottom edge of the label. Example:
                                    // a yposition of "0.25" gives about 24.0, so the field sits
                                    // roughly 24 units above the bottom. The same rules as for x
                                    // apply: null gives 0 and an empty string ends the run.
                                    y = Convert.ToSingle(objtempdetails.yposition) / iFactor;
                                    // A blank fontsize gives 0. Convert.ToSingle also returns 0
                                    // for null, so a missing size and an empty size behave the
                                    // same. A size of 0 still reaches the text and barcode code
                                    // below.
                                    fontsize = (objtempdetails.fontsize != "") ? Convert.ToSingle(objtempdetails.fontsize) : 0;
                                    // Image sizes go through the same 1/iFactor scaling as the
                                    // positions. Example: "0.5" becomes about 48.0. Blank or null
                                    // gives 0.
                                    imgheight = (objtempdetails.imgheight != "") ? Convert.ToSingle(objtempdetails.imgheight) / iFactor : 0;
                                    imgwidth = (objtempdetails.imgwidth != "") ? Convert.ToSingle(objtempdetails.imgwidth) / iFactor : 0;
                                    imgnewwidth = (objtempdetails.imgnewwidth != "") ? Convert.ToSingle(objtempdetails.imgnewwidth) / iFactor : 0;
                                    QBHelper.WriteLog("Step:10 getting dimenstions end");
                                    // The match is case-insensitive and trimmed. "line" fields go
                                    // through the image path. Every fieldtype other than image,
                                    // line or barcode is drawn as text. A null fieldtype throws
                                    // and ends the run.
                                    if (objtempdetails.fieldtype.ToLower().Trim() == "image" || objtempdetails.fieldtype.ToLower().Trim() == "line")
                                    {
                                        // A datasourcetext of "0" or blank marks a fixed image.
                                        // Anything else names a data-extension field whose value
                                        // is an image file name.
                                        if (objtempdetails.datasourcetext == "0" || string.IsNullOrWhiteSpace(objtempdetails.datasourcetext))
                                        {
                                            // A non-blank imagestring is read as base64 image data
                                            // and takes precedence over the default image.
                                            // default.png is loaded only when imagestring is
                                            // blank, so a template carrying its own picture never
                                            // depends on that file being present.
                                            if (!string.IsNullOrWhiteSpace(objtempdetails.imagestring))
                                            {
                                                // Invalid base64 throws a FormatException, which is
                                                // not caught here and ends the run.
                                                var bytes = Convert.FromBase64String(objtempdetails.imagestring);
                                                // GetInstance works out the image format from the
                                                // decoded bytes. Data that is valid base64 but not
                                                // an image format iTextSharp can read throws here.
                                                // This branch has no local try, so that error ends
                                                // the run.
                                                var image = iTextSharp.text.Image.GetInstance(bytes);
                                                // The raw imgwidth and imgheight are used here, not
                                                // the scaled values. ScaleAbsolute overrides the
                                                // fit, so the final size is exactly half of each
                                                // regardless of aspect ratio. Example: "200" and
                                                // "100" give 100 by 50.
                                                image.ScaleToFit(Convert.ToSingle(objtempdetails.imgwidth) / 2, Convert.ToSingle(objtempdetails.imgheight) / 2);
                                                image.ScaleAbsolute(Convert.ToSingle(objtempdetails.imgwidth) / 2, Convert.ToSingle(objtempdetails.imgheight) / 2);
                                                // SetAbsolutePosition places the lower-left corner
                                                // of the image at x and y, so a larger image grows
                                                // upward and to the right of the template position.
                                                // Example: x 96 and y 24 with a 100 by 50 image
                                                // cover 96 to 196 across and 24 to 74 up, before any
                                                // rotation.
                                                image.SetAbsolutePosition(x, y);
                                                // A null and an empty orientation both give no
                                                // rotation, because Convert.ToSingle turns null into
                                                // 0. Any other text must be a number in the current
                                                // culture. "abc" throws here, outside any local try,
                                                // and ends the run.
                                                image.RotationDegrees = objtempdetails.orientation != "" ? Convert.ToSingle(objtempdetails.orientation) : 0;
                                                // AddImage uses the position and rotation set on the
                                                // image just above. Those setters must therefore run
                                                // before this call, since the image is placed on the
                                                // page as it stands at that moment.
                                                pdfCB.AddImage(image);
                                            }
                                            else
                                            {
                                                // If the default image is missing, GetInstance
                                                // throws and ends the run. Unlike the base64 path,
                                                // this image gets the full raw width and height
                                                // rather than half.
                                                var image = iTextSharp.text.Image.GetInstance((System.Environment.ExpandEnvironmentVariables(System.Environment.ExpandEnvironmentVariables(@"%appdata%\QuickBooks Label Connector\Images\default.png"))));
                                                // Example: imgwidth "200" and imgheight "100" give a
                                                // 200 by 100 unit default image. The raw strings go
                                                // through Convert.ToSingle, so an empty imgwidth or
                                                // imgheight throws here and ends the run, whereas
                                                // the scaled values computed earlier treat blank as
                                                // 0.
                                                image.ScaleToFit(Convert.ToSingle(objtempdetails.imgwidth), Convert.ToSingle(objtempdetails.imgheight));
                                                image.ScaleAbsolute(Convert.ToSingle(objtempdetails.imgwidth), Convert.ToSingle(objtempdetails.imgheight));
                                                image.SetAbsolutePosition(x, y);
                                                image.RotationDegrees = objtempdetails.orientation != "" ? Convert.ToSingle(objtempdetails.orientation) : 0;
                                                pdfCB.AddImage(image);

                                            }
                                        }
                                        else
                                        {
                                            // This try covers only the dictionary lookup. The test
                                            // above has already ruled out a null datasourcetext,
                                            // so the throw left to handle here is a null
                                            // datasource, whose Trim fails. The catch turns that
                                            // into an empty value, and with an empty value no
                                            // image is drawn.
                                            try
                                            {
                                                string stringResult = string.Empty;
                                                // Lookups try the trimmed, upper-cased
                                                // datasourcetext first and then datasource. Entries
                                                // match only if stored under that upper-case form,
                                                // unless the dictionary's comparer ignores case.
                                                if (objDEResults.ContainsKey(objtempdetails.datasourcetext.Trim().ToUpper()))
                                                {
                                                    // ContainsKey followed by TryGetValue reads the same
                                                    // key twice. TryGetValue on a key that is known to
                                                    // exist always succeeds, so stringResult receives
                                                    // the stored string, which may itself be empty and
                                                    // then yields a path that names only the folder.
                                                    objDEResults.TryGetValue(objtempdetails.datasourcetext.Trim().ToUpper(), out stringResult);
                                                    testdataval = stringResult;
                                                }
                                                else if (objDEResults.ContainsKey(objtempdetails.datasource.Trim().ToUpper()))
                                                {
                                                    objDEResults.TryGetValue(objtempdetails.datasource.Trim().ToUpper(), out stringResult);
                                                    testdataval = stringResult;
                                                }

                                                else
                                                {
                                                    testdataval = string.Empty;
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                testdataval = string.Empty;

                                            }

                                            // The image file name is the data-extension value
                                            // appended to the configured custom image folder. An
                                            // empty value leaves a path ending in "\", which
                                            // File.Exists reports as false, so nothing is drawn.
                                            string imagepath = objconfiglabel.GetLabelConfigSettings("SelectedCustomImageDirectoryPath").ToString() + "\\" + (testdataval != null ? testdataval.ToString() : null);
                                            // With Excel sync set to "1" and an Excel path
                                            // configured, images are looked up beside the Excel
                                            // file instead. Example: "C:\data\items.xlsx" gives
                                            // the folder "C:\data".
                                            if (objconfiglabel.GetLabelConfigSettings("SOSyncExcelData").ToString() == "1" && objconfiglabel.GetLabelConfigSettings("SelectedExcelDirectoryPath").ToString() != "")
                                            {
                                                // The Excel path setting is read a second time here.
                                                // The condition above has already made sure it is
                                                // not empty, so the inner test only repeats that
                                                // check.
                                                string path = objconfiglabel.GetLabelConfigSettings("SelectedExcelDirectoryPath").ToString();
                                                if (path != null && path != "")
                                                {
                                                    // GetDirectoryName returns an empty string for a
                                                    // bare file name such as "items.xlsx". The image
                                                    // path then becomes "\A1.png", which is resolved
                                                    // against the root of the current drive rather than
                                                    // any configured folder.
                                                    string excelsheetpath = System.IO.Path.GetDirectoryName(path);
                                                    imagepath = excelsheetpath + "\\" + (testdataval != null ? testdataval.ToString() : null);
                                                }
                                            }
                                            // A missing file silently skips this field, and the
                                            // rest of the label still prints.
                                            if (System.IO.File.Exists(imagepath))
                                            {
                                                // The image is loaded only after File.Exists
                                                // confirms the path. A file that exists but cannot
                                                // be decoded as an image still throws here. There is
                                                // no local try around this load, so that ends the
                                                // run rather than just skipping the field.
                                                var image = iTextSharp.text.Image.GetInstance((System.Environment.ExpandEnvironmentVariables(imagepath)));
                                                // Same halving of the raw width and height as the
                                                // base64 image.
                                                image.ScaleToFit(Convert.ToSingle(objtempdetails.imgwidth) / 2, Convert.ToSingle(objtempdetails.imgheight) / 2);
                                                image.ScaleAbsolute(Convert.ToSingle(objtempdetails.imgwidth) / 2, Convert.ToSingle(objtempdetails.imgheight) / 2);
                                                image.SetAbsolutePosition(x, y);
                                                image.RotationDegrees = objtempdetails.orientation != "" ? Convert.ToSingle(objtempdetails.orientation) : 0;
                                                pdfCB.AddImage(image);
                                            }
                                        }
                                    }
                                    else if (objtempdetails.fieldtype.ToLower().Trim() == "barcode")
                                    {
                                        // The type name is compared in lower case. A type not
                                        // handled by any branch below draws nothing for the field.
                                        if (objtempdetails.barcodetype.ToString().ToLower() == "code128")
                                        {
                                            // One barcode object serves the whole field. Code is
                                            // assigned inside the loop, and because the loop runs
                                            // once, that single assignment is what gets drawn.
                                            Barcode128 barcode = new Barcode128();
                                            // objinvlist holds only the current line, so i is
                                            // always 0 and objinvlist[i] is that line. Everything
                                            // created inside the loop body, including sb, is
                                            // therefore created once per field.
                                            for (int i = 0; i < objinvlist.Count; i++)
                                            {
                                                var txttest = string.Empty;
                                                // sb collects the joined values of a delimited
                                                // field. It starts empty for every field, so nothing
                                                // from another field's barcode can end up in this
                                                // one.
                                                StringBuilder sb = new StringBuilder();

                                                // A non-empty delimiter means datasource lists
                                                // several field names. Their values are joined with
                                                // the same delimiter into one barcode value.
                                                // Otherwise datasourcetext names a single field.
                                                if (!string.IsNullOrEmpty(objtempdetails.delimiter))
                                                {
                                                    dataactivity = new List<string>();
                                                    // counter records how many Static1 values have been
                                                    // taken so far in this field.
                                                    int counter = 0;
                                                    // sval keeps the raw delimiter so that values are
                                                    // joined again with exactly the text the template
                                                    // used, even though the names were split on "~".
                                                    // Example: delimiter " / " joins 5 and "Hammer" as
                                                    // "5 / Hammer".
                                                    string sval = objtempdetails.delimiter;
                                                    // Every occurrence of the delimiter is turned into
                                                    // "~" before splitting. A "~" inside a field name
                                                    // therefore splits that name as well. The
                                                    // IsNullOrEmpty guard above matters because
                                                    // String.Replace throws on an empty old value.
                                                    // Example: datasource "Name|Static1|Qty" with
                                                    // delimiter "|" gives ["Name", "Static1", "Qty"].
                                                    string toreplace = objtempdetails.datasource.Replace(objtempdetails.delimiter, "~");
                                                    // The split names keep their own spaces and line
                                                    // breaks for the keyword tests below, which compare
                                                    // the untrimmed text, while GetProperty and the
                                                    // fallback key trim them. Example: "Name| Static"
                                                    // yields " Static". That is not taken as the Static
                                                    // keyword and ends up looking up the key "STATIC"
                                                    // through the fallback.
                                                    dataactivity = toreplace.Split('~').ToList();
                                                    // Names are resolved in list order, and each
                                                    // resolved value is appended at once, so the barcode
                                                    // text follows the order of datasource. Example:
                                                    // "Qty|Name", where Qty resolves to 5 and Name to
                                                    // "Hammer", gives "5|Hammer".
                                                    foreach (var str in dataactivity)
                                                    {
                                                        // GetProperty is case-sensitive and returns null for
                                                        // any name that is not a public property of
                                                        // clsInvoiceLine. The GetValue call further down
                                                        // then throws, and the catch treats the name as a
                                                        // data-extension key. That throw is the normal route
                                                        // to data-extension values, so any rework must keep
                                                        // the fallback. The "static", "Static1", "TimeStamp"
                                                        // and "DateStamp" names are tested before GetValue,
                                                        // so a null lookup does no harm for them.
                                                        PropertyInfo propertyInfo1 = myobjtpe.GetProperty(str.ToString().Replace(System.Environment.NewLine, string.Empty).Trim());
                                                        // This try covers the keyword tests and the GetValue
                                                        // call. Any exception inside it, including a null
                                                        // testdata or a name that is not a property, moves
                                                        // this one name to the data-extension fallback
                                                        // instead of ending the run. The other names in the
                                                        // list are unaffected.
                                                        try
                                                        {
                                                            // The comparison is exact apart from case, so
                                                            // "Static" matches here but "Static1" does not.
                                                            if (str.ToString().ToLower() == "static")
                                                            {
                                                                // Every "static" name in the list takes the same
                                                                // testdata text. Example: "Static|Qty|Static" with
                                                                // testdata "LOT", where Qty resolves to 5, gives
                                                                // "LOT|5|LOT". A null testdata throws here and sends
                                                                // the name to the data-extension lookup.
                                                                testdataval = objtempdetails.testdata.ToString();
                                                            }
                                                            else
                                                            {
                                                                if (str.ToString().ToLower() == "Static1".ToLower())
                                                                {
                                                                    // Static1 entries take their text from
                                                                    // datasourcetext, which holds the same delimited
                                                                    // list with static parts written as "label∬value".
                                                                    // The nth "Static1" in datasource takes the value of
                                                                    // the nth entry that contains "∬". Entries without
                                                                    // "∬" are neither used nor counted. Example:
                                                                    // datasource "Static1|Item|Static1" and
                                                                    // datasourcetext "A∬x|Item|B∬y" give "x" for the
                                                                    // first Static1 and "y" for the second.
                                                                    string toreplace1 = objtempdetails.datasourcetext.Replace(objtempdetails.delimiter, "~");
                                                                    // datasourcetext is split with the same delimiter as
                                                                    // datasource, so both lists must use it
                                                                    // consistently. If datasourcetext is null, Replace
                                                                    // throws, and this Static1 name falls back to the
                                                                    // entry stored under "STATIC1" or under the whole
                                                                    // upper-cased datasource.
                                                                    List<string> dataactivity1 = toreplace1.Split('~').ToList();
                                                                    int counter1 = 0;
                                                                    foreach (var subdatavalue in dataactivity1)
                                                                    {
                                                                        // Example: "Batch∬B7" splits into "Batch" and "B7",
                                                                        // and the value taken is "B7". With "A∬B∬C" the
                                                                        // value taken is "B", and anything after a second
                                                                        // "∬" is dropped.
                                                                        string[] myArray1 = subdatavalue.Split('∬');

                                                                        if (myArray1.Length > 1)
                                                                        {

                                                                            // counter1 advances only over entries that contain
                                                                            // "∬", while counter advances only when a value is
                                                                            // taken. That keeps the two counts in step, so
                                                                            // repeated Static1 entries never reuse the same
                                                                            // value.
                                                                            if (counter1 == counter)
                                                                            {
                                                                                testdataval = myArray1[1];
                                                                                counter++;
                                                                                break;
                                                                            }
                                                                            counter1++;
                                                                        }
                                                                    }
                                                                }
                                                                else if (str.ToString().ToLower() == "TimeStamp".ToLower())
                                                                {
                                                                    // DateTime.Now is read per field, so two time fields
                                                                    // on one label can differ if a second boundary
                                                                    // passes between them. The format string comes from
                                                                    // ModGlobal.TimeStamp.
                                                                    DateTime currentDate = DateTime.Now;

                                                                    testdataval = currentDate.ToString(ModGlobal.TimeStamp);
                                                                }
                                                                else if (str.ToString().ToLower() == "DateStamp".ToLower())
                                                                {
                                                                    // DateStamp reads the clock at this point as well.
                                                                    // Two labels printed on either side of midnight
                                                                    // within one call can therefore carry different
                                                                    // dates, even for the same invoice.
                                                                    DateTime currentDate = DateTime.Now;

                                                                    // ModGlobal.DateShift days are added before
                                                                    // formatting, and a negative shift moves the date
                                                                    // back. Example: a shift of 7 prints the date a week
                                                                    // ahead.
                                                                    currentDate = currentDate.AddDays(ModGlobal.DateShift);
                                                                    // ModGlobal.DataStamp supplies the format. If it is
                                                                    // null, Convert.ToString makes it an empty string,
                                                                    // and DateTime.ToString then uses the general "G"
                                                                    // pattern, which includes the time. The current
                                                                    // culture decides separators and field order, so one
                                                                    // format can print differently on another machine.
                                                                    testdataval = currentDate.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                                }
                                                                else if (str.ToString().ToLower() == "Item Name/Number".ToLower() && objconfiglabel.GetLabelConfigSettings("SubItemOfBarcode") == "1" && !string.IsNullOrEmpty(((ALLALIO.clsInvoiceLine)objinvlist[i]).SubItemof))
                                                                {
                                                                    // In a delimited list the keyword for the combined
                                                                    // name is "Item Name/Number", compared without case.
                                                                    // Example: SubItemof "Tools" and
                                                                    // InvoiceLineItemRefFullName "Hammer" give
                                                                    // "Tools:Hammer". When SubItemOfBarcode is not "1"
                                                                    // or SubItemof is empty, no property can carry that
                                                                    // name, GetValue throws, and the fallback looks up
                                                                    // "ITEM NAME/NUMBER".
                                                                    testdataval = ((ALLALIO.clsInvoiceLine)objinvlist[i]).SubItemof.ToString() + ":" + ((ALLALIO.clsInvoiceLine)objinvlist[i]).InvoiceLineItemRefFullName.ToString();
                                                                }
                                                                else
                                                                {
                                                                    // GetValue can return null without throwing.
                                                                    // Convert.ToString turns that null into an empty
                                                                    // string, so the value is simply not appended.
                                                                    testdataval = propertyInfo1.GetValue(objinvlist[i], null);
                                                                }
                                                            }

                                                        }
                                                        catch (Exception ex)
                                                        {
                                                            // testdataval is cleared first so that a failed
                                                            // lookup never carries the previous field's value
                                                            // into this barcode.
                                                            testdataval = string.Empty;
                                                            // The inner try keeps a failed fallback from
                                                            // escaping the field. If datasource is null, its
                                                            // Trim throws, and the catch below leaves an empty
                                                            // value for this name, which is then simply left out
                                                            // of the joined text.
                                                            try
                                                            {
                                                                string stringResult = string.Empty;
                                                                // The fallback tries this item's own name first and
                                                                // then the whole datasource string, both trimmed and
                                                                // upper-cased.
                                                                if (objDEResults.ContainsKey(str.Trim().ToUpper()))
                                                                {
                                                                    objDEResults.TryGetValue(str.Trim().ToUpper(), out stringResult);
                                                                    testdataval = stringResult;
                                                                }
                                                                else if (objDEResults.ContainsKey(objtempdetails.datasource.Trim().ToUpper()))
                                                                {
                                                                    // The whole-datasource fallback can match several
                                                                    // names in one list. Example: with datasource "A|B"
                                                                    // and an entry stored under "A|B", both names, if
                                                                    // neither is a property or its own key, take that
                                                                    // same value. It then appears twice in the barcode
                                                                    // text.
                                                                    objDEResults.TryGetValue(objtempdetails.datasource.Trim().ToUpper(), out stringResult);
                                                                    testdataval = stringResult;
                                                                }
                                                                else
                                                                {
                                                                    testdataval = string.Empty;
                                                                }
                                                            }
                                                            catch (Exception ex1)
                                                            {
                                                                testdataval = string.Empty;

                                                            }
                                                        }


                                                        // Empty or null values are left out together with
                                                        // their delimiter, so missing fields do not leave
                                                        // doubled separators. Example: values "A", "" and
                                                        // "C" with delimiter "|" build "A|C|" before the
                                                        // trailing delimiter is cut.
                                                        if (!string.IsNullOrEmpty(Convert.ToString(testdataval)))
                                                        {
                                                            sb.Append(testdataval);
                                                            sb.Append(sval);
                                                        }
                                                    }

                                                    // Remove would be called with a negative start index
                                                    // on an empty builder and throw. When nothing
                                                    // resolved, testdataval keeps whatever the last item
                                                    // set, which is empty or null. The two Replace calls
                                                    // then drop every "∬∬" and turn every "--" into a
                                                    // single space, e.g. "AB--12" becomes "AB 12".
                                                    if (sb.Length != 0)
                                                    {
                                                        // With a multi-character delimiter the whole
                                                        // delimiter is cut. Example: delimiter ", " and
                                                        // values "A" and "C" build "A, C, " of length 6, and
                                                        // Remove at index 4 for 2 characters leaves "A, C".
                                                        testdataval = sb.ToString().Remove(sb.Length - objtempdetails.delimiter.Length, objtempdetails.delimiter.Length);  // Remove last delimiters
                                                        testdataval = testdataval.ToString().Replace("∬∬", "");
                                                        testdataval = testdataval.ToString().Replace("--", " ");
                                                    }

                                                }
                                                else
                                                {
                                                    // Newlines and surrounding spaces are stripped from
                                                    // the name before the property lookup, so a name
                                                    // stored with a trailing line break still resolves.
                                                    PropertyInfo propertyInfo1 = myobjtpe.GetProperty(objtempdetails.datasourcetext.ToString().Replace(System.Environment.NewLine, string.Empty).Trim());
                                                    try
                                                    {
                                                        // These keyword tests run before GetValue, so a null
                                                        // propertyInfo1 does not matter for them.
                                                        if (objtempdetails.datasourcetext.ToString().ToLower() == "static")
                                                        {
                                                            // In the single-field path, "static" makes the
                                                            // template's testdata the whole barcode value, with
                                                            // nothing joined before or after it.
                                                            testdataval = objtempdetails.testdata.ToString();
                                                        }
                                                        else if (objtempdetails.datasourcetext.ToString().ToLower() == "TimeStamp".ToLower())
                                                        {
                                                            DateTime currentDate = DateTime.Now;

                                                            testdataval = currentDate.ToString(ModGlobal.TimeStamp);
                                                        }
                                                        else if (objtempdetails.datasourcetext.ToString().ToLower() == "DateStamp".ToLower())
                                                        {
                                                            DateTime currentDate = DateTime.Now;

                                                            currentDate = currentDate.AddDays(ModGlobal.DateShift);
                                                            testdataval = currentDate.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                        }
                                                        else if (objtempdetails.datasourcetext.ToLower() == "salesprice")
                                                        {
                                                            // Numeric sales prices are formatted with "N2" in
                                                            // the current culture. Example: 1234.5 becomes
                                                            // "1,234.50" under en-US, and non-numeric text is
                                                            // kept as is. A null value makes ToString throw
                                                            // here, which sends the field to the data-extension
                                                            // fallback.
                                                            testdataval = propertyInfo1.GetValue(objinvlist[i], null);
                                                            Boolean dsucess = double.TryParse(testdataval.ToString(), out numb);
                                                            if (dsucess)
                                                            {
                                                                // N2 rounds to two decimals and inserts group
                                                                // separators of the current culture. Example: 19.999
                                                                // becomes "20.00", and 1234567 becomes
                                                                // "1,234,567.00" under en-US.
                                                                testdataval = Convert.ToDouble(testdataval.ToString()).ToString("N2");
                                                            }
                                                            else
                                                            {
                                                                testdataval = testdataval.ToString();
                                                            }
                                                        }
                                                        else if (objtempdetails.datasourcetext.ToString().ToLower() == "InvoiceLineItemRefFullName".ToLower() && objconfiglabel.GetLabelConfigSettings("SubItemOfBarcode") == "1" && !string.IsNullOrEmpty(((ALLALIO.clsInvoiceLine)objinvlist[i]).SubItemof))
                                                        {
                                                            // In the single-field path the combined name is
                                                            // triggered by the keyword
                                                            // "InvoiceLineItemRefFullName", not by the "Item
                                                            // Name/Number" keyword of the delimited path. When
                                                            // SubItemOfBarcode is not "1" or SubItemof is empty,
                                                            // the same name falls to GetValue and reads the
                                                            // plain property.
                                                            testdataval = ((ALLALIO.clsInvoiceLine)objinvlist[i]).SubItemof.ToString() + ":" + ((ALLALIO.clsInvoiceLine)objinvlist[i]).InvoiceLineItemRefFullName.ToString();
                                                        }
                                                        else
                                                        {
                                                            // GetValue with a null index list reads an ordinary
                                                            // property. When propertyInfo1 is null because the
                                                            // name is not a public property, this call throws
                                                            // and the catch below takes over the lookup.
                                                            testdataval = propertyInfo1.GetValue(objinvlist[i], null);
                                                        }
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        // Clearing first means that when the fallback finds
                                                        // nothing, the barcode gets an empty code and is not
                                                        // drawn. Without it, the value left by the previous
                                                        // field would be encoded instead.
                                                        testdataval = string.Empty;
                                                        try
                                                        {
                                                            string stringResult = string.Empty;
                                                            // The single-field fallback tries datasourcetext
                                                            // first. Example: a datasourcetext "lot no" matches
                                                            // an entry stored under "LOT NO". Only if none
                                                            // exists is the upper-cased datasource tried.
                                                            if (objDEResults.ContainsKey(objtempdetails.datasourcetext.Trim().ToUpper()))
                                                            {
                                                                objDEResults.TryGetValue(objtempdetails.datasourcetext.Trim().ToUpper(), out stringResult);
                                                                testdataval = stringResult;
                                                            }
                                                            else if (objDEResults.ContainsKey(objtempdetails.datasource.Trim().ToUpper()))
                                                            {
                                                                objDEResults.TryGetValue(objtempdetails.datasource.Trim().ToUpper(), out stringResult);
                                                                testdataval = stringResult;
                                                            }
                                                            else
                                                            {
                                                                testdataval = string.Empty;
                                                            }
                                                        }
                                                        catch (Exception ex1)
                                                        {
                                                            testdataval = string.Empty;

                                                        }
                                                    }

                                                }

                                                // The value is parsed again after the N2 formatting
                                                // above. "1,234.50" parses back under the same
                                                // culture, so the code is unchanged. A null value
                                                // skips this and falls through to an empty code.
                                                if (objtempdetails.datasourcetext.ToLower().Trim() == "salesprice" && testdataval != null)
                                                {
                                                    sucess = double.TryParse(testdataval.ToString(), out numb);
                                                    if (sucess)
                                                    {
                                                        // Example under de-DE: 1234.5 was formatted as
                                                        // "1.234,50". That text parses back to 1234.5 in the
                                                        // same culture and formats to the same "1.234,50",
                                                        // so this second pass leaves the code unchanged.
                                                        barcode.Code = Convert.ToDouble(testdataval.ToString()).ToString("N2");
                                                    }
                                                    else
                                                    {
                                                        barcode.Code = testdataval != null ? testdataval.ToString() : string.Empty;
                                                    }
                                                }
                                                else
                                                {
                                                    // For every other field the code is simply the text
                                                    // of the resolved value. An empty string leaves
                                                    // barcode.Code empty, which the check inside the try
                                                    // below treats as nothing to draw.
                                                    barcode.Code = testdataval != null ? testdataval.ToString() : string.Empty;
                                                }

                                            }
                                            barcode.StartStopText = false;
                                            barcode.CodeType = Barcode.EAN13;
                                            barcode.ChecksumText = true;
                                            barcode.GenerateChecksum = true;
                                            barcode.Extended = true;
                                            // Errors while building or placing this barcode are
                                            // swallowed here. Only this field is skipped, and the
                                            // label still prints.
                                            try
                                            {
                                                // An empty code draws nothing, for example when no
                                                // field resolved.
                                                if (barcode.Code != null && barcode.Code != string.Empty)
                                                {
                                                    // Human-readable text is shown only when fontsize is
                                                    // non-zero and barcharvisible converts to true.
                                                    // Convert.ToBoolean accepts "True" or "False" in any
                                                    // case and returns false for null. "1" or "" throws
                                                    // a FormatException, which the catch above swallows,
                                                    // so the whole barcode is then left out.
                                                    if (fontsize != 0 && Convert.ToBoolean(objtempdetails.barcharvisible))
                                                    {
                                                        // Standard Helvetica with CP1252 and no embedding:
                                                        // characters outside that code page cannot be shown
                                                        // in the text line.
                                                        barcode.Font = iTextSharp.text.pdf.BaseFont.CreateFont(BaseFont.HELVETICA, BaseFont.CP1252, BaseFont.NOT_EMBEDDED);
                                                        // Size is the font size of the human-readable text
                                                        // in PDF units. It is set only when the text is
                                                        // shown, so a field with hidden text keeps whatever
                                                        // size the barcode object had.
                                                        barcode.Size = fontsize;


                                                        // DataCharView goes through Convert.ToInt32. An
                                                        // empty string throws and drops the barcode. Null
                                                        // counts as 0, which puts the text above the bars.
                                                        if (Convert.ToInt32(objtempdetails.DataCharView) == 0)
                                                        {
                                                            // iTextSharp places the text above the bars when
                                                            // Baseline is zero or negative and below them when
                                                            // it is positive. The integer division truncates, so
                                                            // fontsize 10 gives a baseline of -2, and fontsize 9
                                                            // also gives -2. Convert.ToInt32 rounds a fractional
                                                            // size to even first, so 10.5 is treated as 10.
                                                            barcode.Baseline = Convert.ToSingle(-(Convert.ToInt32(fontsize) / 4));
                                                        }
                                                        else
                                                        {
                                                            // A positive baseline puts the text below the bars
                                                            // at that distance. Example: fontsize 10 with a
                                                            // non-zero DataCharView gives a baseline of 10, so
                                                            // the text is set 10 units under the bars.
                                                            barcode.Baseline = Convert.ToSingle(fontsize);
                                                        }

                                                        // 0, 1 and 2 mean left, centre and right, and any
                                                        // other number centres. A non-numeric value throws
                                                        // and drops the barcode.
                                                        switch (Convert.ToInt32(objtempdetails.DataCharAlign))
                                                        {
                                                            case 0: barcode.TextAlignment = Element.ALIGN_LEFT; break;
                                                            case 1: barcode.TextAlignment = Element.ALIGN_CENTER; break;
                                                            case 2: barcode.TextAlignment = Element.ALIGN_RIGHT; break;
                                                            default: barcode.TextAlignment = Element.ALIGN_CENTER; break;

                                                        }
                                                    }
                                                    else
                                                    {
                                                        // With Font set to null, iTextSharp draws only the
                                                        // bars and leaves out the human-readable line. This
                                                        // also applies when barcharvisible is "False" while
                                                        // fontsize is non-zero.
                                                        barcode.Font = null;
                                                    }
                                                    // X is the narrowest bar width in PDF units and
                                                    // takes the raw imgwidth without iFactor scaling.
                                                    // Example: "1" gives bars one unit wide. The overall
                                                    // width grows with the length of the code.
                                                    barcode.X = Convert.ToSingle(objtempdetails.imgwidth);
                                                    // CreateImageWithBarcode renders the bars and any
                                                    // text into a template on this content layer and
                                                    // wraps it as an Image. Both colour arguments are
                                                    // black, so bars and text print alike. A character
                                                    // the symbology cannot encode throws here, and the
                                                    // catch drops only this barcode.
                                                    Image image = barcode.CreateImageWithBarcode(pdfCB, BaseColor.BLACK, BaseColor.BLACK);
                                                    // The generated width is kept and only the height is
                                                    // stretched to the scaled imgheight. Example: "0.5"
                                                    // gives bars about 48 units tall.
                                                    image.ScaleAbsolute(image.Width, (float)imgheight);
                                                    // LabelAlign must be the exact string "1". Any other
                                                    // value places the image at the template x and y.
                                                    if (objtempdetails.LabelAlign == "1")
                                                    {
                                                        // Convert.ToSingle throws on an empty orientation,
                                                        // so LabelAlign "1" with a blank orientation drops
                                                        // the barcode. The RotationDegrees line below treats
                                                        // blank as 0.
                                                        if (Convert.ToSingle(objtempdetails.orientation) == 0)
                                                        {
                                                            // Centred across the page. Example: a 384-wide page
                                                            // and a 120-wide image give x = 132. At 90 and 270
                                                            // the unrotated width becomes the vertical extent,
                                                            // so it is centred against Headerheight instead.
                                                            image.SetAbsolutePosition((HeaderWidth / 2) - (image.Width / 2), y);
                                                        }
                                                        else if (Convert.ToSingle(objtempdetails.orientation) == 90)
                                                        {
                                                            // Example: Headerheight 192 and an image width of
                                                            // 120 give a y of 36. The template x is kept, and
                                                            // the template y is not used in this case.
                                                            image.SetAbsolutePosition(x, (Headerheight / 2) - (image.Width) / 2);
                                                        }
                                                        else if (Convert.ToSingle(objtempdetails.orientation) == 180)
                                                        {
                                                            // At 180 the horizontal centring of the 0-degree
                                                            // case is repeated and the template y is kept.
                                                            // Example: a 384-wide page and a 120-wide image give
                                                            // x = 132.
                                                            image.SetAbsolutePosition((HeaderWidth / 2) - (image.Width / 2), y);
                                                        }
                                                        else if (Convert.ToSingle(objtempdetails.orientation) == 270)
                                                        {
                                                            // 270 repeats the 90-degree formula. Example:
                                                            // Headerheight 192 and an 80-wide image give y = 56,
                                                            // with the template x kept.
                                                            image.SetAbsolutePosition(x, (Headerheight / 2) - (image.Width / 2));
                                                        }
                                                        else
                                                        {
                                                            // Any other angle, such as 45, uses the template x
                                                            // and y unchanged, even though LabelAlign asks for
                                                            // centring.
                                                            image.SetAbsolutePosition(x, y);
                                                        }

                                                    }
                                                    else
                                                    {
                                                        image.SetAbsolutePosition(x, y);
                                                    }
                                                    // A blank orientation means no rotation. Any other
                                                    // value must parse as a number or the barcode is
                                                    // dropped.
                                                    image.RotationDegrees = objtempdetails.orientation != "" ? Convert.ToSingle(objtempdetails.orientation) : 0;
                                                    // The barcode is added only after its position and
                                                    // rotation are final. If anything above throws
                                                    // within this try, such as a non-numeric
                                                    // orientation, nothing of this barcode reaches the
                                                    // page.
                                                    pdfCB.AddImage(image);
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                            }
                                        }
                                        else if (objtempdetails.barcodetype.ToString().ToLower() == "qrcode")
                                        {
                                            // This QR branch joins values like the Code 128 one.
                                            // Within the delimited list, a failing lookup falls
                                            // back only to this item's own key.
                                            string Barcodetext = string.Empty;
                                            // BarCodeRVal is the final QR text. It starts empty
                                            // for each QR field. It is set either by the delimited
                                            // join, which assigns it only when at least one value
                                            // was found, or by the single-field conversion.
                                            string BarCodeRVal = string.Empty;
                                            // Unlike Code 128, sb is created once before the loop
                                            // here. The loop runs once per field, so the joined
                                            // text is the same either way.
                                            StringBuilder sb = new StringBuilder();
                                            for (int i = 0; i < objinvlist.Count; i++)
                                            {
                                                if (!string.IsNullOrEmpty(objtempdetails.delimiter))
                                                {
                                                    dataactivity = new List<string>();
                                                    int counter = 0;
                                                    string sval = objtempdetails.delimiter;
                                                    string toreplace = objtempdetails.datasource.Replace(objtempdetails.delimiter, "~");
                                                    dataactivity = toreplace.Split('~').ToList();
                                                    foreach (var str in dataactivity)
                                                    {
                                                        PropertyInfo propertyInfo1 = myobjtpe.GetProperty(str.ToString().Replace(System.Environment.NewLine, string.Empty).Trim());
                                                        try
                                                        {
                                                            if (str.ToString().ToLower() == "static")
                                                            {
                                                                // Static values are appended inside the try as soon
                                                                // as they are set. Example: delimiter ", " with
                                                                // "Static, Qty", testdata "LOT" and Qty resolving to
                                                                // 5 gives "LOT, 5" once the last ", " is cut.
                                                                testdataval = objtempdetails.testdata.ToString();
                                                            }
                                                            else
                                                            {
                                                                // The Static1 pairing with datasourcetext works
                                                                // exactly as in the Code 128 branch.
                                                                if (str.ToString().ToLower() == "Static1".ToLower())
                                                                {
                                                                    string toreplace1 = objtempdetails.datasourcetext.Replace(objtempdetails.delimiter, "~");
                                                                    List<string> dataactivity1 = toreplace1.Split('~').ToList();
                                                                    int counter1 = 0;
                                                                    foreach (var subdatavalue in dataactivity1)
                                                                    {
                                                                        string[] myArray1 = subdatavalue.Split('∬');

                                                                        if (myArray1.Length > 1)
                                                                        {

                                                                            if (counter1 == counter)
                                                                            {
                                                                                testdataval = myArray1[1];
                                                                                counter++;
                                                                                break;
                                                                            }
                                                                            counter1++;
                                                                        }
                                                                    }
                                                                }
                                                                else if (str.ToString().ToLower() == "timestamp")
                                                                {
                                                                    DateTime currentDate = DateTime.Now;
                                                                    // The QR and DataMatrix paths compare against
                                                                    // "timestamp" written in lower case. The name is
                                                                    // lower-cased first, so "TimeStamp", "TIMESTAMP" and
                                                                    // "timestamp" all match, just as in the other
                                                                    // branches.
                                                                    testdataval = currentDate.ToString(ModGlobal.TimeStamp);
                                                                }
                                                                else if (str.ToString().ToLower() == "DateStamp".ToLower())
                                                                {
                                                                    DateTime currentDate = DateTime.Now;
                                                                    currentDate = currentDate.AddDays(ModGlobal.DateShift);
                                                                    testdataval = currentDate.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                                }
                                                                else if (str.ToString().ToLower() == "Item Name/Number".ToLower() && objconfiglabel.GetLabelConfigSettings("SubItemOfBarcode") == "1" && !string.IsNullOrEmpty(((ALLALIO.clsInvoiceLine)objinvlist[i]).SubItemof))
                                                                {
                                                                    testdataval = ((ALLALIO.clsInvoiceLine)objinvlist[i]).SubItemof.ToString() + ":" + ((ALLALIO.clsInvoiceLine)objinvlist[i]).InvoiceLineItemRefFullName.ToString();
                                                                }
                                                                else
                                                                {
                                                                    // The cast to clsInvoiceLine yields the same object
                                                                    // as objinvlist[i]. GetValue reads the named
                                                                    // property, and the result is appended right below,
                                                                    // still within this try, so a throw here skips the
                                                                    // append.
                                                                    testdataval = propertyInfo1.GetValue((ALLALIO.clsInvoiceLine)objinvlist[i], null);
                                                                }
                                                            }
                                                            // Values are appended inside the try. When GetValue
                                                            // throws, the catch appends only an exact
                                                            // data-extension match for this item's name, with no
                                                            // fallback to the whole datasource string.
                                                            // testdataval is not cleared in that case.
                                                            if (!string.IsNullOrEmpty(Convert.ToString(testdataval)))
                                                            {
                                                                sb.Append(testdataval);
                                                                sb.Append(sval);
                                                            }
                                                        }
                                                        catch (Exception ex)
                                                        {
                                                            try
                                                            {
                                                                string stringResult = string.Empty;
                                                                // The key is this name trimmed and upper-cased.
                                                                // Example: the name "lot no" looks up "LOT NO". A
                                                                // value found there is appended with the delimiter
                                                                // just like a resolved property.
                                                                if (objDEResults.ContainsKey(str.Trim().ToUpper()))
                                                                {
                                                                    objDEResults.TryGetValue(str.Trim().ToUpper(), out stringResult);
                                                                    testdataval = stringResult;
                                                                    if (!string.IsNullOrEmpty(Convert.ToString(testdataval)))
                                                                    {
                                                                        sb.Append(testdataval);
                                                                        sb.Append(sval);
                                                                    }
                                                                }
                                                            }
                                                            catch (Exception ex1)
                                                            {
                                                                testdataval = string.Empty;
                                                            }
                                                        }
                                                    }
                                                    if (sb.Length != 0)
                                                    {
                                                        // The cleanup below is repeated later, just before
                                                        // encoding, so a single-field value gets it too.
                                                        BarCodeRVal = sb.ToString().Remove(sb.Length - objtempdetails.delimiter.Length, objtempdetails.delimiter.Length);  // Remove last delimiters
                                                        BarCodeRVal = BarCodeRVal.Replace("∬∬", "");
                                                        BarCodeRVal = BarCodeRVal.Replace("--", " ");
                                                    }
                                                }
                                                else
                                                {
                                                    // A single-field QR takes the same keyword, sales
                                                    // price and sub-item rules as the Code 128
                                                    // single-field path.
                                                    PropertyInfo propertyInfo = myobjtpe.GetProperty(objtempdetails.datasourcetext.ToString().Replace(System.Environment.NewLine, string.Empty).Trim());
                                                    try
                                                    {
                                                        if (objtempdetails.datasourcetext.ToString().ToLower() == "static")
                                                        {
                                                            // A QR field whose datasourcetext is "static"
                                                            // encodes the template's testdata exactly, apart
                                                            // from the "∬∬" and "--" clean-up applied just
                                                            // before encoding.
                                                            testdataval = objtempdetails.testdata.ToString();
                                                        }
                                                        else if (objtempdetails.datasourcetext.ToString().ToLower() == "TimeStamp".ToLower())
                                                        {
                                                            DateTime currentDate = DateTime.Now;
                                                            testdataval = currentDate.ToString(ModGlobal.TimeStamp);
                                                        }
                                                        else if (objtempdetails.datasourcetext.ToString().ToLower() == "DateStamp".ToLower())
                                                        {
                                                            DateTime currentDate = DateTime.Now;
                                                            currentDate = currentDate.AddDays(ModGlobal.DateShift);
                                                            testdataval = currentDate.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                        }
                                                        else if (objtempdetails.datasourcetext.ToLower() == "salesprice")
                                                        {
                                                            // A null sales price makes ToString throw. The catch
                                                            // then clears the value and tries the data-extension
                                                            // keys, so the QR shows a stored value or nothing at
                                                            // all.
                                                            testdataval = propertyInfo.GetValue(objinvlist[i], null);
                                                            Boolean dsucess = double.TryParse(testdataval.ToString(), out numb);
                                                            if (dsucess)
                                                            {
                                                                // Unlike Code 128, the QR path does not parse the
                                                                // price a second time. The N2 text from here goes
                                                                // into BarCodeRVal unchanged.
                                                                testdataval = Convert.ToDouble(testdataval.ToString()).ToString("N2");
                                                            }
                                                            else
                                                            {
                                                                testdataval = testdataval.ToString();
                                                            }
                                                        }
                                                        else if (objtempdetails.datasourcetext.ToString().ToLower() == "InvoiceLineItemRefFullName".ToLower() && objconfiglabel.GetLabelConfigSettings("SubItemOfBarcode") == "1" && !string.IsNullOrEmpty(((ALLALIO.clsInvoiceLine)objinvlist[i]).SubItemof))
                                                        {
                                                            testdataval = ((ALLALIO.clsInvoiceLine)objinvlist[i]).SubItemof.ToString() + ":" + ((ALLALIO.clsInvoiceLine)objinvlist[i]).InvoiceLineItemRefFullName.ToString();
                                                        }
                                                        else
                                                        {
                                                            testdataval = propertyInfo.GetValue(objinvlist[i], null);
                                                        }
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        testdataval = string.Empty;
                                                        try
                                                        {
                                                            string stringResult = string.Empty;
                                                            // For a single-field QR the fallback tries
                                                            // datasourcetext first, then datasource, both
                                                            // trimmed and upper-cased. This is the same order as
                                                            // the Code 128 single-field path.
                                                            if (objDEResults.ContainsKey(objtempdetails.datasourcetext.Trim().ToUpper()))
                                                            {
                                                                objDEResults.TryGetValue(objtempdetails.datasourcetext.Trim().ToUpper(), out stringResult);
                                                                testdataval = stringResult;
                                                            }
                                                            else if (objDEResults.ContainsKey(objtempdetails.datasource.Trim().ToUpper()))
                                                            {
                                                                objDEResults.TryGetValue(objtempdetails.datasource.Trim().ToUpper(), out stringResult);
                                                                testdataval = stringResult;
                                                            }
                                                            else
                                                            {
                                                                testdataval = string.Empty;
                                                            }
                                                        }
                                                        catch (Exception ex1)
                                                        {
                                                            testdataval = string.Empty;

                                                        }
                                                    }
                                                    // This conversion sits outside the field's try. A
                                                    // null value here becomes empty text, which skips the
                                                    // QR.
                                                    BarCodeRVal = Convert.ToString(testdataval);
                                                }
                                            }
                                            // Errors from sizing, encoding or placing the QR are
                                            // caught here and drop only this QR. Text too long for
                                            // the largest QR version is one such error, and the
                                            // rest of the label still prints.
                                            try
                                            {
                                                // A blank value produces no QR.
                                                if (!string.IsNullOrWhiteSpace(BarCodeRVal))
                                                {
                                                    // A quarter unit is added to imgwidth before
                                                    // scaling. Example: "1" becomes 1.25. An empty or
                                                    // non-numeric imgwidth throws here, and the catch
                                                    // drops the QR.
                                                    double width1dp = Convert.ToDouble(objtempdetails.imgwidth) + 0.25;
                                                    // Example: 1.25 / 0.010416 ≈ 120.01, so a template
                                                    // width of "1" asks for a QR about 120 units wide.
                                                    // "2" gives 2.25 / 0.010416 ≈ 216.01.
                                                    double? imgheight2 = (objtempdetails.imgwidth != "") ? width1dp / iFactor : 0;
                                                    // Math.Round on a decimal rounds half to even, so
                                                    // 120.01 becomes 120 and an exact 120.5 would also
                                                    // become 120. The same number is used for the
                                                    // requested width and height, so the request is
                                                    // square.
                                                    int height2 = (int)Math.Round(Convert.ToDecimal(imgheight2));
                                                    // This repeats the delimited-path cleanup so that a
                                                    // single-field value also loses "∬∬" and has "--"
                                                    // turned into a space.
                                                    BarCodeRVal = BarCodeRVal.Replace("∬∬", "");
                                                    BarCodeRVal = BarCodeRVal.Replace("--", " ");
                                                    // Null hints leave error correction and character
                                                    // set at the library defaults.
                                                    BarcodeQRCode qrcode = new BarcodeQRCode(BarCodeRVal, height2, height2, null);
                                                    // GetImage turns the encoded module grid into an
                                                    // Image. Its Width is what the centring below uses,
                                                    // so the rendered size, not the requested one,
                                                    // decides the centred position.
                                                    var qr2 = qrcode.GetImage();
                                                    // Centring follows the same rules as the barcodes,
                                                    // using the QR image width.
                                                    if (objtempdetails.LabelAlign == "1")
                                                    {
                                                        if (Convert.ToSingle(objtempdetails.orientation) == 0)
                                                        {
                                                            // Example: a 384-wide page and a QR 120 wide give x
                                                            // = 132, while y stays at the template value.
                                                            qr2.SetAbsolutePosition((HeaderWidth / 2) - (qr2.Width / 2), y);
                                                        }
                                                        else if (Convert.ToSingle(objtempdetails.orientation) == 90)
                                                        {
                                                            // At 90 degrees the QR is centred on the label
                                                            // height instead. Example: Headerheight 192 and a
                                                            // width of 120 give y = 36.
                                                            qr2.SetAbsolutePosition(x, (Headerheight / 2) - (qr2.Width) / 2);
                                                        }
                                                        else if (Convert.ToSingle(objtempdetails.orientation) == 180)
                                                        {
                                                            qr2.SetAbsolutePosition((HeaderWidth / 2) - (qr2.Width / 2), y);
                                                        }
                                                        else if (Convert.ToSingle(objtempdetails.orientation) == 270)
                                                        {
                                                            qr2.SetAbsolutePosition(x, (Headerheight / 2) - (qr2.Width / 2));
                                                        }
                                                        else
                                                        {
                                                            qr2.SetAbsolutePosition(x, y);
                                                        }

                                                    }
                                                    else
                                                    {
                                                        qr2.SetAbsolutePosition(x, y);
                                                    }
                                                    // The QR rotation follows the same blank-as-zero
                                                    // rule as the other images. A non-numeric value
                                                    // throws into the catch above and drops only the QR.
                                                    qr2.RotationDegrees = objtempdetails.orientation != "" ? Convert.ToSingle(objtempdetails.orientation) : 0;
                                                    pdfCB.AddImage(qr2);

                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                            }

                                        }

                                        else if (objtempdetails.barcodetype.ToString().ToLower() == "datamatrix")
                                        {
                                            // The DataMatrix value is built exactly as for QR.
                                            // Only the encoder and the sizing below differ.
                                            string Barcodetext = string.Empty;
                                            // BarCodeRVal carries the joined or single value, as
                                            // in the QR branch. It stays empty when nothing
                                            // resolves, and the blank test further down then skips
                                            // the symbol.
                                            string BarCodeRVal = string.Empty;


                                            StringBuilder sb = new StringBuilder();
                                            for (int i = 0; i < objinvlist.Count; i++)
                                            {
                                                if (!string.IsNullOrEmpty(objtempdetails.delimiter))
                                                {
                                                    dataactivity = new List<string>();
                                                    int counter = 0;
                                                    string sval = objtempdetails.delimiter;
                                                    string toreplace = objtempdetails.datasource.Replace(objtempdetails.delimiter, "~");
                                                    // Example: datasource "Item;Qty" with delimiter ";"
                                                    // becomes "Item~Qty" and then "Item" and "Qty". The
                                                    // later join uses ";" again, not "~".
                                                    dataactivity = toreplace.Split('~').ToList();
                                                    foreach (var datev in dataactivity)
                                                    {
                                                        // Newlines and spaces are stripped from the name
                                                        // before the property lookup, as in the other
                                                        // branches.
                                                        PropertyInfo propertyInfo = myobjtpe.GetProperty(datev.ToString().Replace(System.Environment.NewLine, string.Empty).Trim());
                                                        try
                                                        {
                                                            if (datev.ToString().ToLower() == "static")
                                                            {
                                                                testdataval = objtempdetails.testdata.ToString();
                                                            }
                                                            else
                                                            {
                                                                if (datev.ToString().ToLower() == "Static1".ToLower())
                                                                {
                                                                    // As elsewhere, Static1 values are taken from
                                                                    // datasourcetext in order. counter is local to this
                                                                    // field, so the first Static1 of every field starts
                                                                    // again at the first "∬" entry.
                                                                    string toreplace1 = objtempdetails.datasourcetext.Replace(objtempdetails.delimiter, "~");
                                                                    List<string> dataactivity1 = toreplace1.Split('~').ToList();
                                                                    int counter1 = 0;
                                                                    foreach (var subdatavalue in dataactivity1)
                                                                    {
                                                                        string[] myArray1 = subdatavalue.Split('∬');

                                                                        if (myArray1.Length > 1)
                                                                        {

                                                                            if (counter1 == counter)
                                                                            {
                                                                                testdataval = myArray1[1];
                                                                                counter++;
                                                                                break;
                                                                            }
                                                                            counter1++;
                                                                        }
                                                                    }
                                                                }
                                                                else if (datev.ToString().ToLower() == "timestamp")
                                                                {
                                                                    DateTime currentDate = DateTime.Now;
                                                                    testdataval = currentDate.ToString(ModGlobal.TimeStamp);
                                                                }
                                                                else if (datev.ToString().ToLower() == "DateStamp".ToLower())
                                                                {
                                                                    DateTime currentDate = DateTime.Now;
                                                                    currentDate = currentDate.AddDays(ModGlobal.DateShift);
                                                                    testdataval = currentDate.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                                }
                                                                else if (datev.ToString().ToLower() == "Item Name/Number".ToLower() && objconfiglabel.GetLabelConfigSettings("SubItemOfBarcode") == "1" && !string.IsNullOrEmpty(((ALLALIO.clsInvoiceLine)objinvlist[i]).SubItemof))
                                                                {
                                                                    testdataval = ((ALLALIO.clsInvoiceLine)objinvlist[i]).SubItemof.ToString() + ":" + ((ALLALIO.clsInvoiceLine)objinvlist[i]).InvoiceLineItemRefFullName.ToString();
                                                                }
                                                                else
                                                                {
                                                                    testdataval = propertyInfo.GetValue((ALLALIO.clsInvoiceLine)objinvlist[i], null);
                                                                }
                                                            }
                                                            // As in QR, values are appended inside the try. The
                                                            // catch appends only an exact key match for this
                                                            // item.
                                                            if (!string.IsNullOrEmpty(Convert.ToString(testdataval)))
                                                            {
                                                                sb.Append(testdataval);
                                                                sb.Append(sval);
                                                            }
                                                        }
                                                        catch (Exception ex)
                                                        {
                                                            try
                                                            {
                                                                string stringResult = string.Empty;
                                                                // The DataMatrix catch also looks up only this
                                                                // name's own key. Example: "Bin" looks up "BIN". A
                                                                // match is appended, and a miss adds nothing for
                                                                // this name.
                                                                if (objDEResults.ContainsKey(datev.ToString().Trim().ToUpper()))
                                                                {
                                                                    objDEResults.TryGetValue(datev.ToString().Trim().ToUpper(), out stringResult);
                                                                    testdataval = stringResult;
                                                                    if (!string.IsNullOrEmpty(Convert.ToString(testdataval)))
                                                                    {
                                                                        sb.Append(testdataval);
                                                                        sb.Append(sval);
                                                                    }
                                                                }
                                                            }
                                                            catch (Exception ex1)
                                                            {
                                                                testdataval = string.Empty;
                                                            }
                                                        }
                                                    }
                                                    if (sb.Length != 0)
                                                    {
                                                        // Example: values "A1" and "7" with delimiter "-"
                                                        // build "A1-7-", which becomes "A1-7" after the cut.
                                                        // The "--" rule can touch joined data: values "A-"
                                                        // and "B" join to "A--B" and then become "A B".
                                                        BarCodeRVal = sb.ToString().Remove(sb.Length - objtempdetails.delimiter.Length, objtempdetails.delimiter.Length);  // Remove last delimiters
                                                        BarCodeRVal = BarCodeRVal.Replace("∬∬", "");
                                                        BarCodeRVal = BarCodeRVal.Replace("--", " ");
                                                    }
                                                }
                                                else
                                                {
                                                    PropertyInfo propertyInfo = myobjtpe.GetProperty(objtempdetails.datasourcetext.ToString().Replace(System.Environment.NewLine, string.Empty).Trim());
                                                    try
                                                    {
                                                        if (objtempdetails.datasourcetext.ToString().ToLower() == "static")
                                                        {
                                                            testdataval = objtempdetails.testdata.ToString();
                                                        }
                                                        else if (objtempdetails.datasourcetext.ToString().ToLower() == "TimeStamp".ToLower())
                                                        {
                                                            DateTime currentDate = DateTime.Now;
                                                            testdataval = currentDate.ToString(ModGlobal.TimeStamp);
                                                        }
                                                        else if (objtempdetails.datasourcetext.ToString().ToLower() == "DateStamp".ToLower())
                                                        {
                                                            DateTime currentDate = DateTime.Now;
                                                            currentDate = currentDate.AddDays(ModGlobal.DateShift);
                                                            testdataval = currentDate.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                        }
                                                        else if (objtempdetails.datasourcetext.ToLower() == "salesprice")
                                                        {
                                                            testdataval = propertyInfo.GetValue(objinvlist[i], null);
                                                            Boolean dsucess = double.TryParse(testdataval.ToString(), out numb);
                                                            if (dsucess)
                                                            {
                                                                testdataval = Convert.ToDouble(testdataval.ToString()).ToString("N2");
                                                            }
                                                            else
                                                            {
                                                                testdataval = testdataval.ToString();
                                                            }
                                                        }
                                                        else if (objtempdetails.datasourcetext.ToString().ToLower() == "InvoiceLineItemRefFullName".ToLower() && objconfiglabel.GetLabelConfigSettings("SubItemOfBarcode") == "1" && !string.IsNullOrEmpty(((ALLALIO.clsInvoiceLine)objinvlist[i]).SubItemof))
                                                        {
                                                            testdataval = ((ALLALIO.clsInvoiceLine)objinvlist[i]).SubItemof.ToString() + ":" + ((ALLALIO.clsInvoiceLine)objinvlist[i]).InvoiceLineItemRefFullName.ToString();
                                                        }
                                                        else
                                                        {
                                                            testdataval = propertyInfo.GetValue(objinvlist[i], null);
                                                        }
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        testdataval = string.Empty;
                                                        try
                                                        {
                                                            string stringResult = string.Empty;
                                                            if (objDEResults.ContainsKey(objtempdetails.datasourcetext.Trim().ToUpper()))
                                                            {
                                                                objDEResults.TryGetValue(objtempdetails.datasourcetext.Trim().ToUpper(), out stringResult);
                                                                testdataval = stringResult;
                                                            }
                                                            else if (objDEResults.ContainsKey(objtempdetails.datasource.Trim().ToUpper()))
                                                            {
                                                                objDEResults.TryGetValue(objtempdetails.datasource.Trim().ToUpper(), out stringResult);
                                                                testdataval = stringResult;
                                                            }
                                                            else
                                                            {
                                                                testdataval = string.Empty;
                                                            }
                                                        }
                                                        catch (Exception ex1)
                                                        {
                                                            testdataval = string.Empty;

                                                        }
                                                    }
                                                    // As in QR, this runs outside the local try, so a
                                                    // null value becomes empty text.
                                                    BarCodeRVal = Convert.ToString(testdataval);
                                                }
                                            }
                                            try
                                            {
                                                // Whitespace-only text counts as empty, so a value
                                                // made only of spaces produces no DataMatrix and
                                                // leaves its area blank.
                                                if (!string.IsNullOrWhiteSpace(BarCodeRVal))
                                                {
                                                    // Convert.ToInt32 needs a whole-number imgwidth.
                                                    // "1.5" throws, and the catch drops the symbol. The
                                                    // raw value is used for both sides, unscaled.
                                                    // Example: "80" asks for an 80 by 80 pixel symbol.
                                                    int width2 = Convert.ToInt32(objtempdetails.imgwidth);
                                                    int height2 = Convert.ToInt32(objtempdetails.imgwidth);
                                                    // No margin means no quiet zone is added around the
                                                    // symbol. Any needed spacing has to come from the
                                                    // template position.
                                                    int margin = 0;
                                                    // The QR options class only carries the shared
                                                    // Height, Width and Margin settings. The format is
                                                    // DATA_MATRIX.
                                                    var writer = new BarcodeWriterPixelData
                                                    {
                                                        Format = ZXing.BarcodeFormat.DATA_MATRIX,
                                                        Options = new ZXing.QrCode.QrCodeEncodingOptions
                                                        {
                                                            Height = height2,
                                                            Width = width2,
                                                            Margin = margin
                                                        }
                                                    };
                                                    // Write encodes the text and renders it as raw pixel
                                                    // data at the requested size. If ZXing cannot encode
                                                    // the text at this size it throws, and the catch
                                                    // below drops only this symbol.
                                                    var pixelData = writer.Write(BarCodeRVal);
                                                    // The BaseColor argument is the colour iTextSharp
                                                    // uses in place of transparent pixels of the bitmap,
                                                    // so any transparent pixel would print black.
                                                    var image = iTextSharp.text.Image.GetInstance(pixelData.ToBitmap(), BaseColor.BLACK);

                                                    // If no image was produced, the field is skipped and
                                                    // the label still prints.
                                                    if (image != null)
                                                    {
                                                        // Centring follows the same rules as the other
                                                        // barcodes.
                                                        if (objtempdetails.LabelAlign == "1")
                                                        {
                                                            if (Convert.ToSingle(objtempdetails.orientation) == 0)
                                                            {
                                                                // Example: a 384-wide page and an 80-wide symbol
                                                                // give x = 152, with the template y kept.
                                                                image.SetAbsolutePosition((HeaderWidth / 2) - (image.Width / 2), y);
                                                            }
                                                            else if (Convert.ToSingle(objtempdetails.orientation) == 90)
                                                            {
                                                                image.SetAbsolutePosition(x, (Headerheight / 2) - (image.Width) / 2);
                                                            }
                                                            else if (Convert.ToSingle(objtempdetails.orientation) == 180)
                                                            {
                                                                image.SetAbsolutePosition((HeaderWidth / 2) - (image.Width / 2), y);
                                                            }
                                                            else if (Convert.ToSingle(objtempdetails.orientation) == 270)
                                                            {
                                                                image.SetAbsolutePosition(x, (Headerheight / 2) - (image.Width / 2));
                                                            }
                                                            else
                                                            {
                                                                image.SetAbsolutePosition(x, y);
                                                            }
                                                        }
                                                        else
                                                        {
                                                            image.SetAbsolutePosition(x, y);
                                                        }

                                                        image.RotationDegrees = objtempdetails.orientation != "" ? Convert.ToSingle(objtempdetails.orientation) : 0;
                                                        pdfCB.AddImage(image);
                                                    }

                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                            }

                                        }
                                        else if (objtempdetails.barcodetype.ToString().ToLower() == "upc-a")
                                        {
                                            // UPC-A takes a single field only. The delimiter and
                                            // Static1 handling of the other barcode types is not
                                            // available here.
                                            BarcodeEAN barcode = new BarcodeEAN();
                                            for (int i = 0; i < objinvlist.Count; i++)
                                            {
                                                // The same name clean-up and property lookup as the
                                                // other single-field paths.
                                                PropertyInfo propertyInfo1 = myobjtpe.GetProperty(objtempdetails.datasourcetext.ToString().Replace(System.Environment.NewLine, string.Empty).Trim());
                                                try
                                                {
                                                    if (objtempdetails.datasourcetext.ToString().ToLower() == "static")
                                                    {
                                                        // A static UPC-A value is the template's testdata.
                                                        // The GetUPCDigit step below then adds to it, as it
                                                        // does for any other value.
                                                        testdataval = objtempdetails.testdata.ToString();
                                                    }
                                                    else if (objtempdetails.datasourcetext.ToString().ToLower() == "TimeStamp".ToLower())
                                                    {
                                                        DateTime currentDate = DateTime.Now;

                                                        testdataval = currentDate.ToString(ModGlobal.TimeStamp);
                                                    }
                                                    else if (objtempdetails.datasourcetext.ToString().ToLower() == "DateStamp".ToLower())
                                                    {
                                                        DateTime currentDate = DateTime.Now;

                                                        currentDate = currentDate.AddDays(ModGlobal.DateShift);
                                                        testdataval = currentDate.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                    }
                                                    else if (objtempdetails.datasourcetext.ToLower() == "salesprice")
                                                    {
                                                        testdataval = propertyInfo1.GetValue(objinvlist[i], null);
                                                        Boolean dsucess = double.TryParse(testdataval.ToString(), out numb);
                                                        if (dsucess)
                                                        {
                                                            testdataval = Convert.ToDouble(testdataval.ToString()).ToString("N2");
                                                        }
                                                        else
                                                        {
                                                            testdataval = testdataval.ToString();
                                                        }
                                                    }
                                                    else if (objtempdetails.datasourcetext.ToString().ToLower() == "InvoiceLineItemRefFullName".ToLower() && objconfiglabel.GetLabelConfigSettings("SubItemOfBarcode") == "1" && !string.IsNullOrEmpty(((ALLALIO.clsInvoiceLine)objinvlist[i]).SubItemof))
                                                    {
                                                        testdataval = ((ALLALIO.clsInvoiceLine)objinvlist[i]).SubItemof.ToString() + ":" + ((ALLALIO.clsInvoiceLine)objinvlist[i]).InvoiceLineItemRefFullName.ToString();
                                                    }
                                                    else
                                                    {
                                                        testdataval = propertyInfo1.GetValue(objinvlist[i], null);
                                                    }

                                                }
                                                catch (Exception ex)
                                                {

                                                    // The data-extension fallback order is the same as
                                                    // in the single-field barcode paths: datasourcetext
                                                    // first, then datasource.
                                                    testdataval = string.Empty;
                                                    try
                                                    {
                                                        string stringResult = string.Empty;
                                                        if (objDEResults.ContainsKey(objtempdetails.datasourcetext.Trim().ToUpper()))
                                                        {
                                                            objDEResults.TryGetValue(objtempdetails.datasourcetext.Trim().ToUpper(), out stringResult);
                                                            testdataval = stringResult;
                                                        }
                                                        else if (objDEResults.ContainsKey(objtempdetails.datasource.Trim().ToUpper()))
                                                        {
                                                            objDEResults.TryGetValue(objtempdetails.datasource.Trim().ToUpper(), out stringResult);
                                                            testdataval = stringResult;
                                                        }
                                                        else
                                                        {
                                                            testdataval = string.Empty;
                                                        }
                                                    }
                                                    catch (Exception ex1)
                                                    {
                                                        testdataval = string.Empty;

                                                    }
                                                }
                                                // The result of GetUPCDigit is appended to the
                                                // resolved value. A null value concatenates as
                                                // empty, so only the appended part remains.
                                                testdataval = testdataval + GetUPCDigit(Convert.ToString(testdataval), openWith);

                                                // Code is assigned only when ValidateChecksumDigit
                                                // accepts the value or openWith["Digit"] is true.
                                                // Otherwise barcode.Code keeps the value it already
                                                // had.
                                                if (ValidateChecksumDigit(Convert.ToString(testdataval)) || openWith["Digit"])
                                                {
                                                    if (objtempdetails.datasourcetext.ToLower().Trim() == "salesprice" && testdataval != null)
                                                    {
                                                        sucess = double.TryParse(testdataval.ToString().Trim(), out numb);
                                                        if (sucess)
                                                        {
                                                            barcode.Code = Convert.ToDouble(testdataval.ToString()).ToString("N2");
                                                        }
                                                        else
                                                        {
                                                            barcode.Code = testdataval != null ? testdataval.ToString() : string.Empty;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // The code is the value exactly as it stands after
                                                        // the GetUPCDigit step, without trimming.
                                                        barcode.Code = testdataval != null ? testdataval.ToString() : string.Empty;
                                                    }
                                                }

                                            }
                                            // The code type must be set to UPCA. BarcodeEAN
                                            // otherwise encodes with its default EAN type.
                                            barcode.StartStopText = false;
                                            barcode.CodeType = Barcode.UPCA;
                                            barcode.Extended = true;
                                            // The try covers the font, layout, rendering and
                                            // placement of this UPC-A barcode. Any failure among
                                            // them drops just this field and leaves the rest of
                                            // the label intact.
                                            try
                                            {
                                                // An empty or null code draws nothing, for example
                                                // when the checksum test failed.
                                                if (barcode.Code != null && barcode.Code != string.Empty)
                                                {
                                                    // Unlike Code 128 and Code 39, the font and size are
                                                    // set without checking fontsize. A size of 0 is
                                                    // passed through when the text is visible.
                                                    barcode.Font = iTextSharp.text.pdf.BaseFont.CreateFont(BaseFont.HELVETICA, BaseFont.CP1252, BaseFont.NOT_EMBEDDED);
                                                    // Size takes fontsize here even when it is 0.
                                                    // Whether the digits appear is then decided only by
                                                    // barcharvisible below.
                                                    barcode.Size = fontsize;
                                                    // The same Convert.ToBoolean rule applies: "True" or
                                                    // "False" only. Any other non-null string drops the
                                                    // barcode through the catch.
                                                    if (!Convert.ToBoolean(objtempdetails.barcharvisible))
                                                    {
                                                        // A barcharvisible of "False" clears the font again,
                                                        // so the digits under the bars are not drawn.
                                                        barcode.Font = null;
                                                    }
                                                    else
                                                    {
                                                        if (Convert.ToInt32(objtempdetails.DataCharView) == 0)
                                                        {
                                                            // Example: fontsize 12 gives a baseline of -3, which
                                                            // places the digits above the bars. This is the same
                                                            // rule as in Code 128.
                                                            barcode.Baseline = Convert.ToSingle(-(Convert.ToInt32(fontsize) / 4));
                                                        }
                                                        else
                                                        {
                                                            barcode.Baseline = Convert.ToSingle(fontsize);
                                                        }
                                                        switch (Convert.ToInt32(objtempdetails.DataCharAlign))
                                                        {
                                                            case 0: barcode.TextAlignment = Element.ALIGN_LEFT; break;
                                                            case 1: barcode.TextAlignment = Element.ALIGN_CENTER; break;
                                                            case 2: barcode.TextAlignment = Element.ALIGN_RIGHT; break;
                                                            default: barcode.TextAlignment = Element.ALIGN_CENTER; break;
                                                        }
                                                    }
                                                    // The raw imgwidth is the narrowest bar width, as
                                                    // for Code 128.
                                                    barcode.X = Convert.ToSingle(objtempdetails.imgwidth);

                                                    Image image = barcode.CreateImageWithBarcode(pdfCB, BaseColor.BLACK, BaseColor.BLACK);
                                                    // The natural width is kept and the height is
                                                    // stretched to the scaled imgheight.
                                                    image.ScaleAbsolute(image.Width, (float)imgheight);
                                                    if (objtempdetails.LabelAlign == "1")
                                                    {
                                                        if (Convert.ToSingle(objtempdetails.orientation) == 0)
                                                        {
                                                            // Example: a 384-wide page and a 95-unit barcode
                                                            // give x = 144.5, with the template y kept.
                                                            image.SetAbsolutePosition((HeaderWidth / 2) - (image.Width / 2), y);
                                                        }
                                                        else if (Convert.ToSingle(objtempdetails.orientation) == 90)
                                                        {
                                                            image.SetAbsolutePosition(x, (Headerheight / 2) - (image.Width) / 2);
                                                        }
                                                        else if (Convert.ToSingle(objtempdetails.orientation) == 180)
                                                        {
                                                            image.SetAbsolutePosition((HeaderWidth / 2) - (image.Width / 2), y);
                                                        }
                                                        else if (Convert.ToSingle(objtempdetails.orientation) == 270)
                                                        {
                                                            image.SetAbsolutePosition(x, (Headerheight / 2) - (image.Width / 2));
                                                        }
                                                        else
                                                        {
                                                            image.SetAbsolutePosition(x, y);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        image.SetAbsolutePosition(x, y);
                                                    }
                                                    image.RotationDegrees = objtempdetails.orientation != "" ? Convert.ToSingle(objtempdetails.orientation) : 0;
                                                    pdfCB.AddImage(image);
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                            }
                                        }
                                        else if (objtempdetails.barcodetype.ToString().ToLower() == "code39")
                                        {
                                            // Code 39 follows the Code 128 value rules, including
                                            // delimited lists and Static1.
                                            Barcode39 barcode = new Barcode39();
                                            for (int i = 0; i < objinvlist.Count; i++)
                                            {
                                                var txttest = string.Empty;
                                                // sb is created afresh for each Code 39 field, so
                                                // the joined text never includes values from another
                                                // field.
                                                StringBuilder sb = new StringBuilder();

                                                if (!string.IsNullOrEmpty(objtempdetails.delimiter))
                                                {
                                                    dataactivity = new List<string>();
                                                    int counter = 0;
                                                    string sval = objtempdetails.delimiter;
                                                    string toreplace = objtempdetails.datasource.Replace(objtempdetails.delimiter, "~");
                                                    dataactivity = toreplace.Split('~').ToList();
                                                    foreach (var str in dataactivity)
                                                    {
                                                        PropertyInfo propertyInfo1 = myobjtpe.GetProperty(str.ToString().Replace(System.Environment.NewLine, string.Empty).Trim());
                                                        try
                                                        {
                                                            if (str.ToString().ToLower() == "static")
                                                            {
                                                                testdataval = objtempdetails.testdata.ToString();
                                                            }
                                                            else
                                                            {
                                                                if (str.ToString().ToLower() == "Static1".ToLower())
                                                                {
                                                                    string toreplace1 = objtempdetails.datasourcetext.Replace(objtempdetails.delimiter, "~");
                                                                    List<string> dataactivity1 = toreplace1.Split('~').ToList();
                                                                    int counter1 = 0;
                                                                    foreach (var subdatavalue in dataactivity1)
                                                                    {
                                                                        string[] myArray1 = subdatavalue.Split('∬');

                                                                        if (myArray1.Length > 1)
                                                                        {

                                                                            if (counter1 == counter)
                                                                            {
                                                                                testdataval = myArray1[1];
                                                                                counter++;
                                                                                break;
                                                                            }
                                                                            counter1++;
                                                                        }
                                                                    }
                                                                }
                                                                else if (str.ToString().ToLower() == "TimeStamp".ToLower())
                                                                {
                                                                    DateTime currentDate = DateTime.Now;

                                                                    // Characters outside the basic Code 39 set, such as
                                                                    // ":" or lower-case letters, are encoded as
                                                                    // two-character pairs because Extended is set below.
                                                                    // A time format therefore makes the barcode longer
                                                                    // than its printed length suggests.
                                                                    testdataval = currentDate.ToString(ModGlobal.TimeStamp);
                                                                }
                                                                else if (str.ToString().ToLower() == "DateStamp".ToLower())
                                                                {
                                                                    DateTime currentDate = DateTime.Now;

                                                                    currentDate = currentDate.AddDays(ModGlobal.DateShift);
                                                                    testdataval = currentDate.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                                }
                                                                else if (str.ToString().ToLower() == "Item Name/Number".ToLower() && objconfiglabel.GetLabelConfigSettings("SubItemOfBarcode") == "1" && !string.IsNullOrEmpty(((ALLALIO.clsInvoiceLine)objinvlist[i]).SubItemof))
                                                                {
                                                                    testdataval = ((ALLALIO.clsInvoiceLine)objinvlist[i]).SubItemof.ToString() + ":" + ((ALLALIO.clsInvoiceLine)objinvlist[i]).InvoiceLineItemRefFullName.ToString();
                                                                }
                                                                else
                                                                {
                                                                    testdataval = propertyInfo1.GetValue(objinvlist[i], null);
                                                                }
                                                            }

                                                        }
                                                        catch (Exception ex)
                                                        {

                                                            // testdataval is cleared before the fallback so a
                                                            // failed lookup cannot reuse an earlier value.
                                                            testdataval = string.Empty;
                                                            try
                                                            {
                                                                string stringResult = string.Empty;
                                                                // The Code 39 fallback matches the Code 128 one:
                                                                // this name's own key first, then the whole
                                                                // datasource string.
                                                                if (objDEResults.ContainsKey(str.Trim().ToUpper()))
                                                                {
                                                                    objDEResults.TryGetValue(str.Trim().ToUpper(), out stringResult);
                                                                    testdataval = stringResult;
                                                                }
                                                                else if (objDEResults.ContainsKey(objtempdetails.datasource.Trim().ToUpper()))
                                                                {
                                                                    objDEResults.TryGetValue(objtempdetails.datasource.Trim().ToUpper(), out stringResult);
                                                                    testdataval = stringResult;
                                                                }
                                                                else
                                                                {
                                                                    testdataval = string.Empty;
                                                                }
                                                            }
                                                            catch (Exception ex1)
                                                            {
                                                                testdataval = string.Empty;

                                                            }

                                                        }

                                                        // Example: values "A", null and "C" with delimiter
                                                        // "/" build "A/C/". The null value is skipped
                                                        // together with its delimiter.
                                                        if (!string.IsNullOrEmpty(Convert.ToString(testdataval)))
                                                        {
                                                            sb.Append(testdataval);
                                                            sb.Append(sval);
                                                        }
                                                    }

                                                    if (sb.Length != 0)
                                                    {
                                                        // The cleanup after cutting the last delimiter is
                                                        // the same as in Code 128: "∬∬" removed and "--"
                                                        // turned into a space.
                                                        testdataval = sb.ToString().Remove(sb.Length - objtempdetails.delimiter.Length, objtempdetails.delimiter.Length);  // Remove last delimiters
                                                        testdataval = testdataval.ToString().Replace("∬∬", "");
                                                        testdataval = testdataval.ToString().Replace("--", " ");
                                                    }

                                                }
                                                else
                                                {
                                                    PropertyInfo propertyInfo1 = myobjtpe.GetProperty(objtempdetails.datasourcetext.ToString().Replace(System.Environment.NewLine, string.Empty).Trim());
                                                    try
                                                    {
                                                        if (objtempdetails.datasourcetext.ToString().ToLower() == "static")
                                                        {
                                                            testdataval = objtempdetails.testdata.ToString();
                                                        }
                                                        else if (objtempdetails.datasourcetext.ToString().ToLower() == "TimeStamp".ToLower())
                                                        {
                                                            DateTime currentDate = DateTime.Now;

                                                            testdataval = currentDate.ToString(ModGlobal.TimeStamp);
                                                        }
                                                        else if (objtempdetails.datasourcetext.ToString().ToLower() == "DateStamp".ToLower())
                                                        {
                                                            DateTime currentDate = DateTime.Now;

                                                            currentDate = currentDate.AddDays(ModGlobal.DateShift);
                                                            testdataval = currentDate.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                        }
                                                        else if (objtempdetails.datasourcetext.ToLower() == "salesprice")
                                                        {
                                                            testdataval = propertyInfo1.GetValue(objinvlist[i], null);
                                                            Boolean dsucess = double.TryParse(testdataval.ToString(), out numb);
                                                            if (dsucess)
                                                            {
                                                                testdataval = Convert.ToDouble(testdataval.ToString()).ToString("N2");
                                                            }
                                                            else
                                                            {
                                                                testdataval = testdataval.ToString();
                                                            }
                                                        }
                                                        else if (objtempdetails.datasourcetext.ToString().ToLower() == "InvoiceLineItemRefFullName".ToLower() && objconfiglabel.GetLabelConfigSettings("SubItemOfBarcode") == "1" && !string.IsNullOrEmpty(((ALLALIO.clsInvoiceLine)objinvlist[i]).SubItemof))
                                                        {
                                                            testdataval = ((ALLALIO.clsInvoiceLine)objinvlist[i]).SubItemof.ToString() + ":" + ((ALLALIO.clsInvoiceLine)objinvlist[i]).InvoiceLineItemRefFullName.ToString();
                                                        }
                                                        else
                                                        {
                                                            testdataval = propertyInfo1.GetValue(objinvlist[i], null);
                                                        }
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        testdataval = string.Empty;
                                                        try
                                                        {
                                                            string stringResult = string.Empty;
                                                            if (objDEResults.ContainsKey(objtempdetails.datasourcetext.Trim().ToUpper()))
                                                            {
                                                                objDEResults.TryGetValue(objtempdetails.datasourcetext.Trim().ToUpper(), out stringResult);
                                                                testdataval = stringResult;
                                                            }
                                                            else if (objDEResults.ContainsKey(objtempdetails.datasource.Trim().ToUpper()))
                                                            {
                                                                objDEResults.TryGetValue(objtempdetails.datasource.Trim().ToUpper(), out stringResult);
                                                                testdataval = stringResult;
                                                            }
                                                            else
                                                            {
                                                                testdataval = string.Empty;
                                                            }
                                                        }
                                                        catch (Exception ex1)
                                                        {
                                                            testdataval = string.Empty;

                                                        }
                                                    }
                                                }

                                                // The sales price is re-parsed and reformatted with
                                                // N2, as in Code 128.
                                                if (objtempdetails.datasourcetext.ToLower() == "salesprice" && testdataval != null)
                                                {
                                                    // This comparison is not trimmed, unlike the Code
                                                    // 128 one. A datasourcetext of "salesprice " with a
                                                    // trailing space therefore skips the re-parse and
                                                    // encodes the text as it is.
                                                    sucess = double.TryParse(testdataval.ToString(), out numb);
                                                    if (sucess)
                                                    {
                                                        barcode.Code = Convert.ToDouble(testdataval.ToString()).ToString("N2");
                                                    }
                                                    else
                                                    {
                                                        barcode.Code = testdataval != null ? testdataval.ToString() : string.Empty;
                                                    }
                                                }
                                                else
                                                {
                                                    barcode.Code = testdataval != null ? testdataval.ToString() : string.Empty;
                                                }
                                            }
                                            // StartStopText false leaves the "*" start and stop
                                            // characters out of the printed text. Extended true
                                            // lets the full ASCII range be encoded. Characters
                                            // outside the basic Code 39 set would otherwise throw
                                            // and drop the barcode.
                                            barcode.StartStopText = false;
                                            barcode.Extended = true;
                                            // The try covers font, rendering and placement. A
                                            // failure drops only this Code 39 field, and the
                                            // remaining fields are still drawn.
                                            try
                                            {
                                                if (barcode.Code != null && barcode.Code != string.Empty)
                                                {
                                                    // The visibility rules match Code 128: both a
                                                    // non-zero fontsize and a true barcharvisible are
                                                    // needed.
                                                    if (fontsize != 0 && Convert.ToBoolean(objtempdetails.barcharvisible))
                                                    {
                                                        barcode.Font = iTextSharp.text.pdf.BaseFont.CreateFont(BaseFont.HELVETICA, BaseFont.CP1252, BaseFont.NOT_EMBEDDED);
                                                        barcode.Size = fontsize;

                                                        if (Convert.ToInt32(objtempdetails.DataCharView) == 0)
                                                        {
                                                            barcode.Baseline = Convert.ToSingle(-(Convert.ToInt32(fontsize) / 4));
                                                        }
                                                        else
                                                        {
                                                            barcode.Baseline = Convert.ToSingle(fontsize);
                                                        }

                                                        switch (Convert.ToInt32(objtempdetails.DataCharAlign))
                                                        {
                                                            case 0: barcode.TextAlignment = Element.ALIGN_LEFT; break;
                                                            case 1: barcode.TextAlignment = Element.ALIGN_CENTER; break;
                                                            case 2: barcode.TextAlignment = Element.ALIGN_RIGHT; break;
                                                            default: barcode.TextAlignment = Element.ALIGN_CENTER; break;

                                                        }
                                                    }
                                                    else
                                                    {
                                                        barcode.Font = null;
                                                    }

                                                    // X is the raw narrowest bar width, as in the other
                                                    // linear barcodes.
                                                    barcode.X = Convert.ToSingle(objtempdetails.imgwidth);
                                                    // With Extended on, each character outside the basic
                                                    // set takes two symbol characters. Example: "ab"
                                                    // encodes as four symbol characters and comes out
                                                    // about twice as wide as "AB".
                                                    Image image = barcode.CreateImageWithBarcode(pdfCB, BaseColor.BLACK, BaseColor.BLACK);
                                                    // Example: an imgheight of "0.25" stretches the bars
                                                    // to about 24 units tall. A blank imgheight gives 0
                                                    // and a flat image.
                                                    image.ScaleAbsolute(image.Width, (float)imgheight);
                                                    if (objtempdetails.LabelAlign == "1")
                                                    {
                                                        if (Convert.ToSingle(objtempdetails.orientation) == 0)
                                                        {
                                                            image.SetAbsolutePosition((HeaderWidth / 2) - (image.Width / 2), y);
                                                        }
                                                        else if (Convert.ToSingle(objtempdetails.orientation) == 90)
                                                        {
                                                            image.SetAbsolutePosition(x, (Headerheight / 2) - (image.Width) / 2);
                                                        }
                                                        else if (Convert.ToSingle(objtempdetails.orientation) == 180)
                                                        {
                                                            image.SetAbsolutePosition((HeaderWidth / 2) - (image.Width / 2), y);
                                                        }
                                                        else if (Convert.ToSingle(objtempdetails.orientation) == 270)
                                                        {
                                                            image.SetAbsolutePosition(x, (Headerheight / 2) - (image.Width / 2));
                                                        }
                                                        else
                                                        {
                                                            image.SetAbsolutePosition(x, y);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        image.SetAbsolutePosition(x, y);
                                                    }
                                                    image.RotationDegrees = objtempdetails.orientation != "" ? Convert.ToSingle(objtempdetails.orientation) : 0;
                                                    pdfCB.AddImage(image);
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                            }
                                        }
                                    }
                                    else //Text
                                    {


                                        // isnextline and isdescnextline1 choose the line-break
                                        // branch further down. They are reset for each text field.
                                        bool isnextline = false;
                                        bool isdescnextline1 = false;
                                        // fonttype starts as Helvetica and is replaced by the
                                        // switch below. It always names one of the standard PDF
                                        // fonts, so FontFactory needs no font file.
                                        string fonttype = "Helvetica";
                                        // FontType is a code string, not a font name. Only the
                                        // exact strings "0" to "13" are recognised, so " 1" with a
                                        // space or "01" falls to the Helvetica default.
                                        string fonttype1 = objtempdetails.FontType;
                                        // A missing font code falls back to "0", which is
                                        // Helvetica.
                                        if (fonttype1 == null)
                                        {
                                            fonttype1 = "0";
                                        }
                                        BaseColor ftpcolor = BaseColor.BLACK;
                                        // FontColor is likewise a code string from "0" to "12",
                                        // and null is treated as "0".
                                        string ftpcolor1 = objtempdetails.FontColor;
                                        if (ftpcolor1 == null)
                                        {
                                            ftpcolor1 = "0";
                                        }
                                        // Codes 0 to 13 map to the fourteen standard PDF font
                                        // names, and any other code gives Helvetica.
                                        switch (fonttype1)
                                        {
                                            case "0":
                                                fonttype = "Helvetica";
                                                break;

                                            case "1":
                                                fonttype = "Helvetica-Bold";
                                                break;

                                            case "2":
                                                fonttype = "Helvetica-BoldOblique";
                                                break;

                                            case "3":
                                                fonttype = "Helvetica-Oblique";
                                                break;

                                            case "4":
                                                fonttype = "Courier";
                                                break;
                                            case "5":
                                                fonttype = "Courier-Bold";
                                                break;
                                            case "6":
                                                fonttype = "Courier-BoldOblique";
                                                break;
                                            case "7":
                                                fonttype = "Courier-Oblique";
                                                break;
                                            case "8":
                                                fonttype = "Times-Roman";
                                                break;
                                            case "9":
                                                fonttype = "Times-Bold";
                                                break;
                                            case "10":
                                                fonttype = "Times-BoldItalic";
                                                break;
                                            case "11":
                                                fonttype = "Times-Italic";
                                                break;
                                            case "12":
                                                // Symbol and ZapfDingbats map ordinary letters to
                                                // symbol glyphs, so codes 12 and 13 print letters as
                                                // symbols rather than readable text. Example: "a" in
                                                // Symbol shows as a Greek alpha.
                                                fonttype = "Symbol";
                                                break;
                                            case "13":
                                                fonttype = "ZapfDingbats";
                                                break;
                                            default:
                                                fonttype = "Helvetica";
                                                break;
                                        }
                                        // Colour codes 0 to 12 map to the named BaseColor values,
                                        // and unknown or missing codes give black.
                                        switch (ftpcolor1)
                                        {
                                            case "0":
                                                ftpcolor = BaseColor.BLACK;
                                                break;

                                            case "1":
                                                ftpcolor = BaseColor.GREEN;
                                                break;

                                            case "2":
                                                // White text is visible only over something dark
                                                // drawn by an earlier field, because later fields
                                                // paint over earlier ones on the same layer.
                                                ftpcolor = BaseColor.WHITE;
                                                break;

                                            case "3":
                                                ftpcolor = BaseColor.MAGENTA;
                                                break;

                                            case "4":
                                                ftpcolor = BaseColor.PINK;
                                                break;
                                            case "5":
                                                ftpcolor = BaseColor.GRAY;
                                                break;
                                            case "6":
                                                ftpcolor = BaseColor.BLUE;
                                                break;
                                            case "7":
                                                ftpcolor = BaseColor.CYAN;
                                                break;
                                            case "8":
                                                ftpcolor = BaseColor.DARK_GRAY;
                                                break;
                                            case "9":
                                                ftpcolor = BaseColor.LIGHT_GRAY;
                                                break;
                                            case "10":
                                                ftpcolor = BaseColor.ORANGE;
                                                break;
                                            case "11":
                                                ftpcolor = BaseColor.RED;
                                                break;
                                            case "12":
                                                ftpcolor = BaseColor.YELLOW;
                                                break;
                                            default:
                                                ftpcolor = BaseColor.BLACK;
                                                break;
                                        }



                                        // The fill colour is set before the text block opens and
                                        // applies to every string drawn in it. Every
                                        // ShowTextAligned below must run between BeginText and
                                        // EndText, so the pairing with the EndText at the end of
                                        // this branch must stay intact.
                                        pdfCB.SetColorFill(ftpcolor);
                                        // BeginText opens the text object that every
                                        // ShowTextAligned call below draws into. The font must be
                                        // set inside it before the first string is shown.
                                        pdfCB.BeginText();

                                        // FontFactory resolves these standard names without a font
                                        // file. A fontsize of 0, from a blank template value, is
                                        // passed through unchanged.
                                        pdfCB.SetFontAndSize(iTextSharp.text.FontFactory.GetFont(fonttype).BaseFont, fontsize);
                                        pdfCB.SetTextMatrix(x, y);

                                        string TestDesc = string.Empty;
                                        // sb collects the joined values of a delimited text field
                                        // and is created once per text field.
                                        StringBuilder sb = new StringBuilder();

                                        for (int i = 0; i < objinvlist.Count; i++)
                                        {

                                            // The delimited text path builds its joined value the
                                            // same way as the barcode paths.
                                            if (!string.IsNullOrEmpty(objtempdetails.delimiter))
                                            {
                                                dataactivity = new List<string>();
                                                // counter tracks the Static1 values taken so far, as
                                                // in the barcode branches.
                                                int counter = 0;
                                                string sval = objtempdetails.delimiter;
                                                string toreplace = objtempdetails.datasource.Replace(objtempdetails.delimiter, "~");
                                                dataactivity = toreplace.Split('~').ToList();
                                                foreach (var str in dataactivity)
                                                {
                                                    // A property lookup is made for every name, keywords
                                                    // included. For keyword names the result is never
                                                    // used, because the keyword tests below assign
                                                    // testdataval before any GetValue call.
                                                    PropertyInfo propertyInfo1 = myobjtpe.GetProperty(str.ToString().Replace(System.Environment.NewLine, string.Empty).Trim());
                                                    try
                                                    {
                                                        if (str.ToString().ToLower() == "static")
                                                        {
                                                            testdataval = objtempdetails.testdata.ToString();
                                                        }
                                                        else
                                                        {
                                                            if (str.ToString().ToLower() == "Static1".ToLower())
                                                            {
                                                                // In text, Static1 supports labelled parts. Example:
                                                                // datasource "Static1|Name" with datasourcetext
                                                                // "Lot∬L-5|Name", and Name resolving to "Hammer",
                                                                // prints "L-5|Hammer".
                                                                string toreplace1 = objtempdetails.datasourcetext.Replace(objtempdetails.delimiter, "~");
                                                                List<string> dataactivity1 = toreplace1.Split('~').ToList();
                                                                int counter1 = 0;
                                                                foreach (var subdatavalue in dataactivity1)
                                                                {
                                                                    string[] myArray = subdatavalue.Split('∬');

                                                                    if (myArray.Length > 1)
                                                                    {

                                                                        if (counter1 == counter)
                                                                        {
                                                                            testdataval = myArray[1];
                                                                            counter++;
                                                                            break;
                                                                        }
                                                                        counter1++;
                                                                    }
                                                                }
                                                            }
                                                            else if (str.ToString().ToLower() == "TimeStamp".ToLower())
                                                            {
                                                                DateTime currentDate = DateTime.Now;

                                                                testdataval = currentDate.ToString(ModGlobal.TimeStamp);
                                                            }
                                                            else if (str.ToString().ToLower() == "DateStamp".ToLower())
                                                            {
                                                                DateTime currentDate = DateTime.Now;

                                                                currentDate = currentDate.AddDays(ModGlobal.DateShift);
                                                                testdataval = currentDate.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                            }
                                                            else if (str.ToString().ToLower() == "invoicelinedesc")
                                                            {
                                                                // The keyword test ignores case, but the GetProperty
                                                                // lookup above it does not. Only a spelling that
                                                                // matches the property name exactly reaches this
                                                                // value. Otherwise GetValue throws here, and the
                                                                // text fallback runs with datasourcetext and
                                                                // datasource as keys.
                                                                var linedescval = propertyInfo1.GetValue(objinvlist[i], null);
                                                                // Trimming applies only when trimTextValue is set.
                                                                // Without it the description is printed whole, and a
                                                                // null description then makes ToString throw.
                                                                if (objtempdetails.trimTextValue != null && objtempdetails.trimTextValue != "")
                                                                {
                                                                    string my_var = objtempdetails.trimTextValue;
                                                                    // trimTextValue1 is an alternate marker, tried only
                                                                    // when the first one does not occur in the
                                                                    // description. A null value is read as no alternate
                                                                    // marker.
                                                                    String my_var1 = objtempdetails.trimTextValue1 != null ? objtempdetails.trimTextValue1 : "";
                                                                    // trimSelection must be exactly "trimafter" or
                                                                    // "trimbefore". Any other value, including different
                                                                    // case, keeps the whole description even when a
                                                                    // marker is found.
                                                                    String select_var = objtempdetails.trimSelection;
                                                                    string[] split = { my_var };
                                                                    // A null or empty description gives an empty value,
                                                                    // so this part is left out of the joined text
                                                                    // together with its delimiter.
                                                                    if (linedescval != null && linedescval != "")
                                                                    {
                                                                        // Example: the description "Blue Widget - Large"
                                                                        // with marker " - " splits into "Blue Widget" and
                                                                        // "Large". trimafter keeps "Large", and trimbefore
                                                                        // keeps "Blue Widget".
                                                                        String[] value_split = linedescval.ToString().Split(split, StringSplitOptions.None);
                                                                        if (value_split.Count() > 1)
                                                                        {
                                                                            if (select_var == "trimafter")
                                                                            {
                                                                                // Only the text between the first and second marker
                                                                                // is kept. Example: "a - b - c" with " - " gives
                                                                                // "b".
                                                                                testdataval = value_split[1].ToString();
                                                                            }
                                                                            else if (select_var == "trimbefore")
                                                                            {
                                                                                // Example: "Blue Widget - Large" with " - " gives
                                                                                // "Blue Widget". Everything after the first marker
                                                                                // is dropped, however many markers follow.
                                                                                testdataval = value_split[0].ToString();
                                                                            }
                                                                            else
                                                                            {
                                                                                testdataval = linedescval.ToString();
                                                                            }
                                                                        }
                                                                        else if (my_var1 != "")
                                                                        {
                                                                            // Example: marker "#" is absent and alternate ":" is
                                                                            // present, so "Size: 10" with trimafter gives " 10",
                                                                            // keeping the leading space.
                                                                            string[] split1 = { my_var1 };
                                                                            String[] value_split1 = linedescval.ToString().Split(split1, StringSplitOptions.None);
                                                                            if (value_split1.Count() > 1)
                                                                            {
                                                                                if (select_var == "trimafter")
                                                                                {
                                                                                    testdataval = value_split1[1].ToString();
                                                                                }
                                                                                else if (select_var == "trimbefore")
                                                                                {
                                                                                    testdataval = value_split1[0].ToString();
                                                                                }
                                                                                else
                                                                                {
                                                                                    testdataval = linedescval.ToString();
                                                                                }
                                                                            }
                                                                            else
                                                                            {
                                                                                testdataval = linedescval.ToString();
                                                                            }
                                                                        }
                                                                        else
                                                                        {
                                                                            testdataval = linedescval.ToString();
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        testdataval = "";
                                                                    }
                                                                }

                                                                else
                                                                {
                                                                    // With no trim text configured, a null description
                                                                    // makes ToString throw, and the field goes to the
                                                                    // data-extension fallback.
                                                                    testdataval = linedescval.ToString();
                                                                }

                                                            }
                                                            else
                                                            {
                                                                testdataval = propertyInfo1.GetValue(objinvlist[i], null);
                                                            }
                                                        }

                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        // Unlike the barcode paths, the text fallback looks
                                                        // up the field's datasourcetext and datasource, not
                                                        // the name of the item that failed.
                                                        testdataval = string.Empty;
                                                        try
                                                        {
                                                            string stringResult = string.Empty;
                                                            if (objDEResults.ContainsKey(objtempdetails.datasourcetext.Trim().ToUpper()))
                                                            {
                                                                objDEResults.TryGetValue(objtempdetails.datasourcetext.Trim().ToUpper(), out stringResult);
                                                                testdataval = stringResult;
                                                            }
                                                            else if (objDEResults.ContainsKey(objtempdetails.datasource.Trim().ToUpper()))
                                                            {
                                                                objDEResults.TryGetValue(objtempdetails.datasource.Trim().ToUpper(), out stringResult);
                                                                testdataval = stringResult;
                                                            }
                                                            else
                                                            {
                                                                testdataval = string.Empty;
                                                            }
                                                        }
                                                        catch (Exception ex1)
                                                        {
                                                            testdataval = string.Empty;

                                                        }
                                                    }


                                                    // Only non-empty values are appended, so missing
                                                    // parts leave no doubled delimiter.
                                                    if (!string.IsNullOrEmpty(Convert.ToString(testdataval)))
                                                    {
                                                        sb.Append(testdataval);
                                                        sb.Append(sval);
                                                    }

                                                }

                                                // The guard avoids Remove with a negative index on
                                                // an empty builder.
                                                if (sb.Length != 0)
                                                {
                                                    testdataval = sb.ToString().Remove(sb.Length - objtempdetails.delimiter.Length, objtempdetails.delimiter.Length);  // Remove last delimiters
                                                    testdataval = testdataval.ToString().Replace("∬∬", "");
                                                    testdataval = testdataval.ToString().Replace("--", " ");
                                                }

                                            }
                                            else
                                            {
                                                // The single-field text path handles the same
                                                // keywords as the barcodes, plus InvoiceLineDesc
                                                // trimming.
                                                PropertyInfo propertyInfo1 = myobjtpe.GetProperty(objtempdetails.datasourcetext.ToString().Replace(System.Environment.NewLine, string.Empty).Trim());
                                                try
                                                {
                                                    if (objtempdetails.datasourcetext.ToString().ToLower() == "static")
                                                    {
                                                        // A static text field prints the template's testdata
                                                        // exactly, apart from any wrapping or line breaking
                                                        // applied later.
                                                        testdataval = objtempdetails.testdata.ToString();
                                                    }
                                                    else if (objtempdetails.datasourcetext.ToString().ToLower() == "TimeStamp".ToLower())
                                                    {
                                                        DateTime currentDate = DateTime.Now;

                                                        testdataval = currentDate.ToString(ModGlobal.TimeStamp);
                                                    }
                                                    else if (objtempdetails.datasourcetext.ToString().ToLower() == "DateStamp".ToLower())
                                                    {
                                                        DateTime currentDate = DateTime.Now;

                                                        currentDate = currentDate.AddDays(ModGlobal.DateShift);
                                                        testdataval = currentDate.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                    }
                                                    else if (objtempdetails.datasourcetext.ToLower() == "salesprice")
                                                    {
                                                        // Sales price formatting is N2 in the current
                                                        // culture, as in the barcode branches.
                                                        testdataval = propertyInfo1.GetValue(objinvlist[i], null);
                                                        Boolean dsucess = double.TryParse(testdataval.ToString(), out numb);
                                                        if (dsucess)
                                                        {
                                                            // Example: a sales price of 5 prints as "5.00" under
                                                            // en-US, and the text "n/a" stays "n/a".
                                                            testdataval = Convert.ToDouble(testdataval.ToString()).ToString("N2");
                                                        }
                                                        else
                                                        {
                                                            testdataval = testdataval.ToString();
                                                        }
                                                    }
                                                    else if (objtempdetails.datasourcetext.ToLower() == "invoicelinedesc")
                                                    {
                                                        // Trimming follows the same rules as the delimited
                                                        // path above.
                                                        var linedescval = propertyInfo1.GetValue(objinvlist[i], null);
                                                        if (objtempdetails.trimTextValue != null && objtempdetails.trimTextValue != "")
                                                        {
                                                            string my_var = objtempdetails.trimTextValue;
                                                            String my_var1 = objtempdetails.trimTextValue1 != null ? objtempdetails.trimTextValue1 : "";
                                                            String select_var = objtempdetails.trimSelection;
                                                            string[] split = { my_var };
                                                            // Example: a description of "Red Cap - XL" with
                                                            // marker " - " and trimbefore prints "Red Cap".
                                                            if (linedescval != null && linedescval != "")
                                                            {
                                                                String[] value_split = linedescval.ToString().Split(split, StringSplitOptions.None);
                                                                if (value_split.Count() > 1)
                                                                {
                                                                    if (select_var == "trimafter")
                                                                    {
                                                                        testdataval = value_split[1].ToString();
                                                                    }
                                                                    else if (select_var == "trimbefore")
                                                                    {
                                                                        testdataval = value_split[0].ToString();
                                                                    }
                                                                    else
                                                                    {
                                                                        testdataval = linedescval.ToString();
                                                                    }
                                                                }
                                                                else if (my_var1 != "")
                                                                {
                                                                    string[] split1 = { my_var1 };
                                                                    String[] value_split1 = linedescval.ToString().Split(split1, StringSplitOptions.None);
                                                                    if (value_split1.Count() > 1)
                                                                    {
                                                                        if (select_var == "trimafter")
                                                                        {
                                                                            testdataval = value_split1[1].ToString();
                                                                        }
                                                                        else if (select_var == "trimbefore")
                                                                        {
                                                                            testdataval = value_split1[0].ToString();
                                                                        }
                                                                        else
                                                                        {
                                                                            testdataval = linedescval.ToString();
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        testdataval = linedescval.ToString();
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    testdataval = linedescval.ToString();
                                                                }
                                                            }
                                                            else
                                                            {
                                                                testdataval = "";
                                                            }
                                                        }

                                                        else
                                                        {
                                                            testdataval = linedescval.ToString();
                                                        }

                                                    }
                                                    else
                                                    {
                                                        testdataval = propertyInfo1.GetValue(objinvlist[i], null);
                                                    }
                                                }
                                                catch (Exception ex)
                                                {
                                                    // The fallback order is datasourcetext first, then
                                                    // datasource.
                                                    testdataval = string.Empty;
                                                    try
                                                    {
                                                        string stringResult = string.Empty;
                                                        if (objDEResults.ContainsKey(objtempdetails.datasourcetext.Trim().ToUpper()))
                                                        {
                                                            objDEResults.TryGetValue(objtempdetails.datasourcetext.Trim().ToUpper(), out stringResult);
                                                            testdataval = stringResult;
                                                        }
                                                        else if (objDEResults.ContainsKey(objtempdetails.datasource.Trim().ToUpper()))
                                                        {
                                                            objDEResults.TryGetValue(objtempdetails.datasource.Trim().ToUpper(), out stringResult);
                                                            testdataval = stringResult;
                                                        }
                                                        else
                                                        {
                                                            testdataval = string.Empty;
                                                        }
                                                    }
                                                    catch (Exception ex1)
                                                    {
                                                        testdataval = string.Empty;

                                                    }
                                                }
                                            }

                                            // Any field whose datasource or datasourcetext
                                            // contains "desc", in any case, is treated as a
                                            // description for the line-break branch.
                                            if (objtempdetails.datasource.ToString().ToLower().Contains("desc") || objtempdetails.datasourcetext.ToString().ToLower().Contains("desc"))
                                            {
                                                // Example: a datasource of "Description" or
                                                // "LineDesc" contains "desc". A null datasource or
                                                // datasourcetext makes ToString throw here, outside
                                                // any local try, which ends the run.
                                                isdescnextline1 = true;
                                            }

                                            // Line breaks inside values are honoured only when the
                                            // LineBreakEnable setting is "1".
                                            if (objconfiglabel.GetLabelConfigSettings("LineBreakEnable").ToString() == "1")
                                            {
                                                // Example: with the setting "1", a description
                                                // containing "A\nB" and a wordwrap of 0 goes to the
                                                // line-break branch and prints as two lines. With
                                                // any other setting it takes one of the other
                                                // layouts instead.
                                                isnextline = true;
                                            }
                                            // Null becomes empty so that the ToString calls below
                                            // cannot throw.
                                            if (testdataval == null)
                                            {
                                                testdataval = "";
                                            }
                                            // Wrapping wins over every other layout whenever
                                            // wordwrap is above zero. Convert.ToInt32 gives 0 for
                                            // null but throws on an empty string, which ends the
                                            // run.
                                            if (Convert.ToInt32(objtempdetails.wordwrap) > 0 && testdataval!=null)

                                            {
                                                 // The wrapped value is split on Environment.NewLine.
                                                 // desctemp11 wraps the template's testdata, and that
                                                 // sample text, not the printed value, is what the
                                                 // centring code measures.
                                                 desctemp = WordWrap(testdataval.ToString(), Convert.ToInt32(objtempdetails.wordwrap), fontsize);
                                                // desctemp11 exists only for measuring. A null
                                                // testdata makes ToString throw here and ends the
                                                // run, even for fields that never centre.
                                                string desctemp11 = string.Empty;
                                                desctemp11 = WordWrap(objtempdetails.testdata.ToString(), Convert.ToInt32(objtempdetails.wordwrap), fontsize);
                                                // Lines are split on Environment.NewLine, which is
                                                // "\r\n" on Windows. A bare "\n" in the wrapped text
                                                // stays inside one line and is passed to
                                                // ShowTextAligned as part of it.
                                                string[] myArray = { Environment.NewLine };
                                                // A blank or non-numeric orientation makes the first
                                                // Convert.ToSingle test below throw and ends the
                                                // run. A null orientation counts as 0. An angle that
                                                // is not listed, such as 120, matches no case and
                                                // draws nothing.
                                                strArray1 = desctemp.Split(myArray, StringSplitOptions.None);

                                                // At 30 degrees each line is offset by 5 right and 8
                                                // down, so the block follows the slant. Example: the
                                                // third line sits at x+10, y-16. Blank lines are
                                                // skipped but still advance the offset.
                                                if (Convert.ToSingle(objtempdetails.orientation) == 30)
                                                {
                                                    // Example: with x 100 and y 200 the lines start at
                                                    // (100, 200), (105, 192) and (110, 184). A blank
                                                    // line in between still moves the next one along.
                                                    PX = 0;
                                                    PY = 0;
                                                    foreach (string item in strArray1)
                                                    {
                                                        // Alignment codes 0, 1 and 2 are left, centre and
                                                        // right around x. Code 3 and a blank value fall back
                                                        // to left here, because 3 is handled separately as
                                                        // centring on the page.
                                                        if (!string.IsNullOrWhiteSpace(item))
                                                            pdfCB.ShowTextAligned(!string.IsNullOrWhiteSpace(objtempdetails.textAlign) ? (Convert.ToInt16(objtempdetails.textAlign)!=3? Convert.ToInt16(objtempdetails.textAlign):0):(Convert.ToInt16(0)), item, x + PX, y - PY, objtempdetails.orientation != "" ? Convert.ToSingle(objtempdetails.orientation) : 0);
                                                        PX = PX + 5.0f;
                                                        PY = PY + 8.0f;

                                                    }
                                                }
                                                else if (Convert.ToSingle(objtempdetails.orientation) == 60)
                                                {
                                                    // At 60 degrees each line is offset by 8 right and 6
                                                    // down.
                                                    PX = 0;
                                                    // Example: with x 100 and y 200 the lines start at
                                                    // (100, 200), (108, 194) and (116, 188).
                                                    PY = 0;
                                                    foreach (string item in strArray1)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(item))
                                                            pdfCB.ShowTextAligned(!string.IsNullOrWhiteSpace(objtempdetails.textAlign) ? (Convert.ToInt16(objtempdetails.textAlign) != 3 ? Convert.ToInt16(objtempdetails.textAlign) : 0) : (Convert.ToInt16(0)), item, x + PX, y - PY, objtempdetails.orientation != "" ? Convert.ToSingle(objtempdetails.orientation) : 0);
                                                        PX = PX + 8.0f;
                                                        PY = PY + 6.0f;


                                                    }
                                                }
                                                else if (Convert.ToSingle(objtempdetails.orientation) == 90)
                                                {
                                                    // Convert.ToInt16 needs a whole-number fontsize
                                                    // string. "10.5" throws and ends the run. The first
                                                    // line starts one font size to the right of x, and
                                                    // each further line moves one more. Example: size
                                                    // "10" gives x+10, x+20, x+30.
                                                    PX = Convert.ToInt16(objtempdetails.fontsize);
                                                    // PY stays 0 at 90 degrees, so every rotated line
                                                    // shares the same y and the lines sit side by side.
                                                    PY = 0;


                                                    // For a given textAlign and LabelAlign, at most one
                                                    // of the four 90-degree paths draws. They are:
                                                    // centring on the label height for textAlign 3,
                                                    // measured centring for LabelAlign 1, point centring
                                                    // for LabelAlign 0 with textAlign 1, and the general
                                                    // path.
                                                    if (!string.IsNullOrWhiteSpace(objtempdetails.textAlign))
                                                    {
                                                        // textAlign 3 centres each rotated line on the
                                                        // page's vertical middle, Headerheight/2.
                                                        if (Convert.ToInt16(objtempdetails.textAlign) == 3)
                                                        {
                                                            // Example: Headerheight 192 and fontsize 10 centre
                                                            // each line at y 96, at x+10, x+20 and so on.
                                                            foreach (string item in strArray1)
                                                            {
                                                                if (!string.IsNullOrWhiteSpace(item))
                                                                    pdfCB.ShowTextAligned(1, item, x + PX, Headerheight / 2, 90);
                                                                PX = PX + Convert.ToInt32(objtempdetails.fontsize);
                                                                PY = PY + 0.0f;
                                                            }
                                                        }
                                                        else if (!string.IsNullOrWhiteSpace(objtempdetails.LabelAlign) && Convert.ToInt16(objtempdetails.LabelAlign) == 1)
                                                        {
                                                            // A Form is created only to get a Graphics for
                                                            // MeasureString. The width comes from bold GDI Arial
                                                            // in screen pixels, not from the PDF font. new Font
                                                            // throws when fontsize is 0, which ends the run.
                                                            Form frmdtails = new Form();
                                                            Graphics grphdtails = frmdtails.CreateGraphics();
                                                            Font ftdata = new Font("Arial", fontsize, FontStyle.Bold);
                                                            // The measured sample is the wrapped testdata, line
                                                            // breaks included, so MeasureString returns the
                                                            // width of its widest line.
                                                            SizeF size = grphdtails.MeasureString(desctemp11.ToString(), ftdata);
                                                            ftdata.Dispose();
                                                            grphdtails.Dispose();
                                                            frmdtails.Dispose();
                                                            // ToSize truncates, and fm.Width is an int, so the
                                                            // halving that follows is integer division. Example:
                                                            // a measured 101.7 becomes 101, and 101 / 2 gives
                                                            // 50.
                                                            var fm = size.ToSize();
                                                            float WR = fm.Width / 2;
                                                            // The text starts half the measured sample width
                                                            // below the page's vertical middle and is
                                                            // left-aligned, so the sample text would be centred.
                                                            WR = Headerheight / 2 - WR;
                                                            // Example: Headerheight 192 and a measured width of
                                                            // 100 start every line at y 46, left-aligned and
                                                            // rotated 90 degrees.
                                                            foreach (string item in strArray1)
                                                            {
                                                                if (!string.IsNullOrWhiteSpace(item))
                                                                    pdfCB.ShowTextAligned(0, item, x + PX, WR, 90);
                                                                PX = PX + Convert.ToInt32(objtempdetails.fontsize);
                                                                PY = PY + 0.0f;
                                                            }
                                                        }
                                                    }
                                                    // LabelAlign 0 with textAlign 1 centres on a point
                                                    // half the sample width above y. The block spans
                                                    // from y upward as if the sample text were
                                                    // left-aligned there.
                                                    if (!string.IsNullOrWhiteSpace(objtempdetails.textAlign) && !string.IsNullOrWhiteSpace(objtempdetails.LabelAlign) && Convert.ToInt16(objtempdetails.LabelAlign) == 0 && Convert.ToInt16(objtempdetails.textAlign) == 1)
                                                    {
                                                        Form frmdtails = new Form();
                                                        Graphics grphdtails = frmdtails.CreateGraphics();
                                                        Font ftdata = new Font("Arial", fontsize, FontStyle.Bold);
                                                        SizeF size = grphdtails.MeasureString(desctemp11.ToString(), ftdata);
                                                        ftdata.Dispose();
                                                        grphdtails.Dispose();
                                                        frmdtails.Dispose();
                                                        var fm = size.ToSize();
                                                        float WR = fm.Width / 2;
                                                        // Example: y 40 and a measured width of 100 centre
                                                        // each line on y 90.
                                                        WR = y + WR;
                                                        foreach (string item in strArray1)
                                                        {
                                                            if (!string.IsNullOrWhiteSpace(item))
                                                                pdfCB.ShowTextAligned(1, item, x + PX, WR, 90);
                                                            PX = PX + Convert.ToInt32(objtempdetails.fontsize);
                                                            PY = PY + 0.0f;
                                                        }
                                                    }
                                                    // This general path runs only when none of the
                                                    // centred cases above applied. A blank LabelAlign is
                                                    // read like a missing one, as 0. A blank
                                                    // textAlign draws here.
                                                    if (string.IsNullOrWhiteSpace(objtempdetails.textAlign) || (Convert.ToInt16(objtempdetails.textAlign) != 3 && (string.IsNullOrWhiteSpace(objtempdetails.LabelAlign) || Convert.ToInt16(objtempdetails.LabelAlign) != 1) && Convert.ToInt16(objtempdetails.textAlign) != 1))
                                                    {
                                                        // Example: fontsize 10 and textAlign 0 draw the
                                                        // lines at x+10, x+20 and x+30, all at y, each
                                                        // starting at its own point.
                                                        foreach (string item in strArray1)
                                                        {
                                                            if (!string.IsNullOrWhiteSpace(item))
                                                                pdfCB.ShowTextAligned(!string.IsNullOrWhiteSpace(objtempdetails.textAlign) ? (Convert.ToInt16(objtempdetails.textAlign) != 3 ? Convert.ToInt16(objtempdetails.textAlign) : 0) : (Convert.ToInt16(0)), item, x + PX, y + PY, objtempdetails.orientation != "" ? Convert.ToSingle(objtempdetails.orientation) : 0);
                                                            PX = PX + Convert.ToInt32(objtempdetails.fontsize);
                                                            PY = PY + 0.0f;
                                                        }
                                                    }
                                                }
                                                else if (Convert.ToSingle(objtempdetails.orientation) == 180)
                                                {
                                                    // At 180 degrees the lines step downward by one font
                                                    // size. The small negative PX only shifts the
                                                    // general path.
                                                    PX = -2f;
                                                    PY = 0;
                                                    if (!string.IsNullOrWhiteSpace(objtempdetails.textAlign))
                                                    {
                                                        if (Convert.ToInt16(objtempdetails.textAlign) == 3)
                                                        {
                                                            // textAlign 3 centres each upside-down line on the
                                                            // page width.
                                                            foreach (string item in strArray1)
                                                            {
                                                                // Example: a 384-wide page and fontsize 10 centre
                                                                // the lines at x 192 on y, y-10 and y-20.
                                                                if (!string.IsNullOrWhiteSpace(item))
                                                                    pdfCB.ShowTextAligned(1, item, HeaderWidth / 2, y - PY, 180);
                                                                PX = PX + 0.0f;
                                                                PY = PY + Convert.ToInt32(objtempdetails.fontsize);
                                                            }
                                                        }
                                                        else if (!string.IsNullOrWhiteSpace(objtempdetails.LabelAlign) && Convert.ToInt16(objtempdetails.LabelAlign) == 1)
                                                        {
                                                            Form frmdtails = new Form();
                                                            Graphics grphdtails = frmdtails.CreateGraphics();
                                                            Font ftdata = new Font("Arial", fontsize, FontStyle.Bold);
                                                            SizeF size = grphdtails.MeasureString(desctemp11.ToString(), ftdata);
                                                            ftdata.Dispose();
                                                            grphdtails.Dispose();
                                                            frmdtails.Dispose();
                                                            var fm = size.ToSize();
                                                            float WR = fm.Width / 2;
                                                            // Rotated text runs leftward from its start point,
                                                            // so the start is half the sample width to the right
                                                            // of the page centre.
                                                            WR = HeaderWidth / 2 + WR;
                                                            // Example: a 384-wide page and a measured width of
                                                            // 100 start every line at x 242.
                                                            foreach (string item in strArray1)
                                                            {
                                                                if (!string.IsNullOrWhiteSpace(item))
                                                                    pdfCB.ShowTextAligned(0, item, WR, y - PY, 180);
                                                                PX = PX + 0.0f;
                                                                PY = PY + Convert.ToInt32(objtempdetails.fontsize);
                                                            }
                                                        }
                                                    }
                                                    // Only the draw paths after this point see the lines
                                                    // in reversed order. The centred-on-page and
                                                    // LabelAlign 1 paths above have already drawn in the
                                                    // original order. Because y - PY steps downward, the
                                                    // reversed order puts the last wrapped line highest
                                                    // on the page.
                                                    Array.Reverse(strArray1);
                                                    if (!string.IsNullOrWhiteSpace(objtempdetails.textAlign) && !string.IsNullOrWhiteSpace(objtempdetails.LabelAlign) && Convert.ToInt16(objtempdetails.LabelAlign) == 0 && Convert.ToInt16(objtempdetails.textAlign) == 1)
                                                    {
                                                        Form frmdtails = new Form();
                                                        Graphics grphdtails = frmdtails.CreateGraphics();
                                                        Font ftdata = new Font("Arial", fontsize, FontStyle.Bold);
                                                        SizeF size = grphdtails.MeasureString(desctemp11.ToString(), ftdata);
                                                        ftdata.Dispose();
                                                        grphdtails.Dispose();
                                                        frmdtails.Dispose();
                                                        var fm = size.ToSize();
                                                        float WR = fm.Width / 2;
                                                        // Upside-down centring is measured leftward from x.
                                                        WR = x - WR;
                                                        // Example: x 300 and a measured width of 100 centre
                                                        // the reversed lines on x 250.
                                                        foreach (string item in strArray1)
                                                        {
                                                            if (!string.IsNullOrWhiteSpace(item))
                                                                pdfCB.ShowTextAligned(1, item, WR, y - PY, 180);
                                                            PX = PX + 0.0f;
                                                            PY = PY + Convert.ToInt32(objtempdetails.fontsize);
                                                        }
                                                    }
                                                    if (string.IsNullOrWhiteSpace(objtempdetails.textAlign) || (Convert.ToInt16(objtempdetails.textAlign) != 3 && (string.IsNullOrWhiteSpace(objtempdetails.LabelAlign) || Convert.ToInt16(objtempdetails.LabelAlign) != 1) && Convert.ToInt16(objtempdetails.textAlign) != 1))
                                                    {
                                                        // Example: fontsize 10, x 300 and y 200 draw the
                                                        // last wrapped line first at (298, 200) and the one
                                                        // before it at (298, 190).
                                                        foreach (string item in strArray1)
                                                        {
                                                            if (!string.IsNullOrWhiteSpace(item))
                                                                pdfCB.ShowTextAligned(!string.IsNullOrWhiteSpace(objtempdetails.textAlign) ? (Convert.ToInt16(objtempdetails.textAlign) != 3 ? Convert.ToInt16(objtempdetails.textAlign) : 0) : (Convert.ToInt16(0)), item, x + PX, y - PY, objtempdetails.orientation != "" ? Convert.ToSingle(objtempdetails.orientation) : 0);
                                                            PX = PX + 0.0f;
                                                            PY = PY + Convert.ToInt32(objtempdetails.fontsize);
                                                        }
                                                    }
                                                }
                                                else if (Convert.ToSingle(objtempdetails.orientation) == 270)
                                                {
                                                    // At 270 degrees the first line is drawn 18 units
                                                    // left of x, and each further line one font size
                                                    // further left.
                                                    PX = 18f;
                                                    PY = 0;
                                                    if (!string.IsNullOrWhiteSpace(objtempdetails.textAlign))
                                                    {
                                                        if (Convert.ToInt16(objtempdetails.textAlign) == 3)
                                                        {
                                                            foreach (string item in strArray1)
                                                            {
                                                                // Example: x 100 and fontsize 10 centre the lines on
                                                                // the label's vertical middle at x 82, 72 and 62.
                                                                if (!string.IsNullOrWhiteSpace(item))
                                                                    pdfCB.ShowTextAligned(1, item, x - PX, Headerheight / 2, 270);
                                                                PX = PX + Convert.ToInt32(objtempdetails.fontsize);
                                                                PY = PY + 0.0f;
                                                            }
                                                        }
                                                        else if (!string.IsNullOrWhiteSpace(objtempdetails.LabelAlign) && Convert.ToInt16(objtempdetails.LabelAlign) == 1)
                                                        {
                                                            Form frmdtails = new Form();
                                                            Graphics grphdtails = frmdtails.CreateGraphics();
                                                            Font ftdata = new Font("Arial", fontsize, FontStyle.Bold);
                                                            SizeF size = grphdtails.MeasureString(desctemp11.ToString(), ftdata);
                                                            ftdata.Dispose();
                                                            grphdtails.Dispose();
                                                            frmdtails.Dispose();
                                                            var fm = size.ToSize();
                                                            float WR = fm.Width / 2;
                                                            // Text at 270 runs downward, so the start is half
                                                            // the sample width above the vertical middle.
                                                            WR = Headerheight / 2 + WR;
                                                            // Example: Headerheight 192 and a measured width of
                                                            // 100 start each line at y 146, running downward.
                                                            foreach (string item in strArray1)
                                                            {
                                                                if (!string.IsNullOrWhiteSpace(item))
                                                                    pdfCB.ShowTextAligned(0, item, x - PX, WR, 270);
                                                                PX = PX + Convert.ToInt32(objtempdetails.fontsize);
                                                                PY = PY + 0.0f;
                                                            }
                                                        }
                                                    }
                                                    if (!string.IsNullOrWhiteSpace(objtempdetails.textAlign) && !string.IsNullOrWhiteSpace(objtempdetails.LabelAlign) && Convert.ToInt16(objtempdetails.LabelAlign) == 0 && Convert.ToInt16(objtempdetails.textAlign) == 1)
                                                    {
                                                        Form frmdtails = new Form();
                                                        Graphics grphdtails = frmdtails.CreateGraphics();
                                                        Font ftdata = new Font("Arial", fontsize, FontStyle.Bold);
                                                        SizeF size = grphdtails.MeasureString(desctemp11.ToString(), ftdata);
                                                        ftdata.Dispose();
                                                        grphdtails.Dispose();
                                                        frmdtails.Dispose();
                                                        var fm = size.ToSize();
                                                        float WR = fm.Width / 2;
                                                        // For LabelAlign 0 with textAlign 1 the centre point
                                                        // is half the sample width below y.
                                                        WR = y - WR;
                                                        // Example: y 150 and a measured width of 100 centre
                                                        // the lines on y 100.
                                                        foreach (string item in strArray1)
                                                        {
                                                            if (!string.IsNullOrWhiteSpace(item))
                                                                pdfCB.ShowTextAligned(1, item, x - PX, WR, 270);
                                                            PX = PX + Convert.ToInt32(objtempdetails.fontsize);
                                                            PY = PY + 0.0f;
                                                        }
                                                    }
                                                    if (string.IsNullOrWhiteSpace(objtempdetails.textAlign) || (Convert.ToInt16(objtempdetails.textAlign) != 3 && (string.IsNullOrWhiteSpace(objtempdetails.LabelAlign) || Convert.ToInt16(objtempdetails.LabelAlign) != 1) && Convert.ToInt16(objtempdetails.textAlign) != 1))
                                                    {
                                                        // Example: x 100, y 150 and fontsize 10 start the
                                                        // lines at (82, 150), (72, 150) and (62, 150).
                                                        foreach (string item in strArray1)
                                                        {
                                                            if (!string.IsNullOrWhiteSpace(item))
                                                                pdfCB.ShowTextAligned(!string.IsNullOrWhiteSpace(objtempdetails.textAlign) ? (Convert.ToInt16(objtempdetails.textAlign) != 3 ? Convert.ToInt16(objtempdetails.textAlign) : 0) : (Convert.ToInt16(0)), item, x - PX, y - PY, objtempdetails.orientation != "" ? Convert.ToSingle(objtempdetails.orientation) : 0);
                                                            PX = PX + Convert.ToInt32(objtempdetails.fontsize);
                                                            PY = PY + 0.0f;
                                                        }
                                                    }
                                                }
                                                else if (Convert.ToSingle(objtempdetails.orientation) == 45)
                                                {
                                                    // At 45 degrees each line steps 7 right and 7 down.
                                                    PX = 0;
                                                    // Example: x 100 and y 200 give line starts at (100,
                                                    // 200), (107, 193) and (114, 186).
                                                    PY = 0;
                                                    foreach (string item in strArray1)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(item))
                                                            pdfCB.ShowTextAligned(!string.IsNullOrWhiteSpace(objtempdetails.textAlign) ? (Convert.ToInt16(objtempdetails.textAlign) != 3 ? Convert.ToInt16(objtempdetails.textAlign) : 0) : (Convert.ToInt16(0)), item, x + PX, y - PY, objtempdetails.orientation != "" ? Convert.ToSingle(objtempdetails.orientation) : 0);
                                                        PX = PX + 7.0f;
                                                        PY = PY + 7.0f;
                                                    }
                                                }
                                                else if (Convert.ToSingle(objtempdetails.orientation) == 360 || Convert.ToSingle(objtempdetails.orientation) == 0)
                                                {
                                                    // 360 is handled the same as 0, so a template
                                                    // storing a full turn lays out like unrotated text.
                                                    PX = 0;
                                                    PY = 0;

                                                    if (!string.IsNullOrWhiteSpace(objtempdetails.textAlign))
                                                    {
                                                        if (Convert.ToInt16(objtempdetails.textAlign) == 3)
                                                        {
                                                            // Example: on a 384-wide page each line is centred
                                                            // on x 192, stepping down one font size per line
                                                            // from y.
                                                            foreach (string item in strArray1)
                                                            {
                                                                if (!string.IsNullOrWhiteSpace(item))
                                                                    pdfCB.ShowTextAligned(1, item, HeaderWidth / 2, y - PY, 0);
                                                                PX = PX + 0.0f;
                                                                PY = PY + Convert.ToInt32(objtempdetails.fontsize);
                                                            }
                                                        }
                                                        else if (!string.IsNullOrWhiteSpace(objtempdetails.LabelAlign) && Convert.ToInt16(objtempdetails.LabelAlign) == 1)
                                                        {
                                                            Form frmdtails = new Form();
                                                            Graphics grphdtails = frmdtails.CreateGraphics();
                                                            Font ftdata = new Font("Arial", fontsize, FontStyle.Bold);
                                                            SizeF size = grphdtails.MeasureString(desctemp11.ToString(), ftdata);
                                                            ftdata.Dispose();
                                                            grphdtails.Dispose();
                                                            frmdtails.Dispose();
                                                            var fm = size.ToSize();
                                                            float WR = fm.Width / 2;
                                                            // The sample width is measured and the block is
                                                            // left-aligned so that the sample text would be
                                                            // centred on the page.
                                                            WR = HeaderWidth / 2 - WR;
                                                            // Example: a 384-wide page and a measured width of
                                                            // 120 start every line at x 132, left-aligned.
                                                            foreach (string item in strArray1)
                                                            {
                                                                if (!string.IsNullOrWhiteSpace(item))
                                                                    pdfCB.ShowTextAligned(0, item, WR, y - PY, 0);
                                                                PX = PX + 0.0f;
                                                                PY = PY + Convert.ToInt32(objtempdetails.fontsize);
                                                            }
                                                        }
                                                    }
                                                    if (!string.IsNullOrWhiteSpace(objtempdetails.textAlign) && !string.IsNullOrWhiteSpace(objtempdetails.LabelAlign) && Convert.ToInt16(objtempdetails.LabelAlign) == 0 && Convert.ToInt16(objtempdetails.textAlign) == 1)
                                                    {
                                                        Form frmdtails = new Form();
                                                        Graphics grphdtails = frmdtails.CreateGraphics();
                                                        Font ftdata = new Font("Arial", fontsize, FontStyle.Bold);
                                                        SizeF size = grphdtails.MeasureString(desctemp11.ToString(), ftdata);
                                                        ftdata.Dispose();
                                                        grphdtails.Dispose();
                                                        frmdtails.Dispose();
                                                        var fm = size.ToSize();
                                                        float WR = fm.Width / 2;
                                                        // For LabelAlign 0 with textAlign 1, lines centre on
                                                        // a point half the sample width right of x.
                                                        WR = x + WR;
                                                        // Example: x 96 and a measured width of 120 centre
                                                        // each line on x 156.
                                                        foreach (string item in strArray1)
                                                        {
                                                            if (!string.IsNullOrWhiteSpace(item))
                                                                pdfCB.ShowTextAligned(1, item, WR, y - PY, 0);
                                                            PX = PX + 0.0f;
                                                            PY = PY + Convert.ToInt32(objtempdetails.fontsize);
                                                        }
                                                    }
                                                    if (string.IsNullOrWhiteSpace(objtempdetails.textAlign) || (Convert.ToInt16(objtempdetails.textAlign) != 3 && (string.IsNullOrWhiteSpace(objtempdetails.LabelAlign) || Convert.ToInt16(objtempdetails.LabelAlign) != 1) && Convert.ToInt16(objtempdetails.textAlign) != 1))
                                                    {
                                                        // Example: textAlign 2, x 300 and fontsize 12 end
                                                        // each line at x 300, on y, y-12 and y-24.
                                                        foreach (string item in strArray1)
                                                        {
                                                            if (!string.IsNullOrWhiteSpace(item))
                                                                pdfCB.ShowTextAligned(!string.IsNullOrWhiteSpace(objtempdetails.textAlign) ? (Convert.ToInt16(objtempdetails.textAlign) != 3 ? Convert.ToInt16(objtempdetails.textAlign) : 0) : (Convert.ToInt16(0)), item, x + PX, y - PY, objtempdetails.orientation != "" ? Convert.ToSingle(objtempdetails.orientation) : 0);
                                                            PX = PX + 0.0f;
                                                            PY = PY + Convert.ToInt32(objtempdetails.fontsize);
                                                        }
                                                    }
                                                }
                                            }
                                            else if (isdescnextline1 && isnextline != false && testdataval != null && testdataval.ToString().Contains("\n"))
                                            {
                                                // This branch is reached only when wordwrap is 0,
                                                // null or negative, the field counts as a
                                                // description, LineBreakEnable is "1" and the value
                                                // contains "\n". LineBreakByChar receives the raw
                                                // value, and its result is split on
                                                // Environment.NewLine as in the wrap branch.
                                                desctemp = LineBreakByChar(Convert.ToString(testdataval), "\n", fontsize);
                                                string[] myArray = { Environment.NewLine };
                                                // No testdata sample is measured here. Centring uses
                                                // frmgetsize's valH on the actual text instead. A
                                                // blank orientation ends the run, and an unlisted
                                                // angle draws nothing, as in the wrap branch.
                                                strArray1 = desctemp.Split(myArray, StringSplitOptions.None);

                                                if (Convert.ToSingle(objtempdetails.orientation) == 30)
                                                {
                                                    PX = 0;
                                                    PY = 0;
                                                    // For LabelAlign 1 with textAlign 3 the longest line
                                                    // is measured. OrderBy is stable, so when lines tie
                                                    // the last of the longest is used. The shift is valH
                                                    // divided by 3.5, e.g. a valH of "70" moves x by 20.
                                                    // Convert.ToInt16 needs valH to be a whole-number
                                                    // string.
                                                    if (!string.IsNullOrWhiteSpace(objtempdetails.textAlign) && !string.IsNullOrWhiteSpace(objtempdetails.LabelAlign) && Convert.ToInt16(objtempdetails.LabelAlign) == 1 && Convert.ToInt16(objtempdetails.textAlign) == 3 && strArray1.Length > 0)
                                                    {
                                                        var index = strArray1.Select((line, li) => new { Length = line.Length, Index = li }).OrderBy(entry => entry.Length).Last().Index;
                                                        // frmgetsize receives the longest line and the raw
                                                        // fontsize string. Its valH is read after Show and
                                                        // Hide and must be a whole-number string for
                                                        // Convert.ToInt16.
                                                        frmgetsize fr = new frmgetsize(strArray1[index].ToString(), objtempdetails.fontsize);
                                                        fr.Show();
                                                        fr.Hide();
                                                        x = x + Convert.ToInt16(fr.valH) / 3.5f;
                                                        fr.Close();
                                                    }
                                                    // x has already been shifted when the lines are
                                                    // drawn, so every line moves by the same amount.
                                                    foreach (string item in strArray1)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(item))
                                                            pdfCB.ShowTextAligned(!string.IsNullOrWhiteSpace(objtempdetails.textAlign) ? (Convert.ToInt16(objtempdetails.textAlign) != 3 ? Convert.ToInt16(objtempdetails.textAlign) : 0) : (Convert.ToInt16(0)), item, x + PX, y - PY, objtempdetails.orientation != "" ? Convert.ToSingle(objtempdetails.orientation) : 0);
                                                        // The per-line offsets match the wrap branch: 5
                                                        // right and 8 down at 30 degrees.
                                                        PX = PX + 5.0f;
                                                        PY = PY + 8.0f;

                                                    }
                                                }
                                                else if (Convert.ToSingle(objtempdetails.orientation) == 60)
                                                {
                                                    PX = 0;
                                                    PY = 0;
                                                    // The 60-degree case takes the same longest-line
                                                    // shift as 30 degrees.
                                                    if (!string.IsNullOrWhiteSpace(objtempdetails.textAlign) && !string.IsNullOrWhiteSpace(objtempdetails.LabelAlign) && Convert.ToInt16(objtempdetails.LabelAlign) == 1 && Convert.ToInt16(objtempdetails.textAlign) == 3 && strArray1.Length > 0)
                                                    {
                                                        var index = strArray1.Select((line, li) => new { Length = line.Length, Index = li }).OrderBy(entry => entry.Length).Last().Index;
                                                        frmgetsize fr = new frmgetsize(strArray1[index].ToString(), objtempdetails.fontsize);
                                                        fr.Show();
                                                        fr.Hide();
                                                        x = x + Convert.ToInt16(fr.valH) / 3.5f;
                                                        fr.Close();
                                                    }
                                                    foreach (string item in strArray1)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(item))
                                                            pdfCB.ShowTextAligned(!string.IsNullOrWhiteSpace(objtempdetails.textAlign) ? (Convert.ToInt16(objtempdetails.textAlign) != 3 ? Convert.ToInt16(objtempdetails.textAlign) : 0) : (Convert.ToInt16(0)), item, x + PX, y - PY, objtempdetails.orientation != "" ? Convert.ToSingle(objtempdetails.orientation) : 0);
                                                        PX = PX + 8.0f;
                                                        PY = PY + 6.0f;


                                                    }
                                                }
                                                else if (Convert.ToSingle(objtempdetails.orientation) == 90)
                                                {
                                                    // Example: a fontsize of "12" starts the first line
                                                    // at x+12 and the second at x+24.
                                                    PX = Convert.ToInt16(objtempdetails.fontsize);
                                                    PY = 0;

                                                    // textAlign 3 moves y up by a quarter of valH for
                                                    // the whole text, e.g. "80" gives 20. PY is reset
                                                    // afterwards.
                                                    if (!string.IsNullOrWhiteSpace(objtempdetails.textAlign) && Convert.ToInt16(objtempdetails.textAlign) == 3)
                                                    {
                                                        // This measurement is made on the whole broken text,
                                                        // not on a single line.
                                                        frmgetsize obj = new frmgetsize(desctemp, objtempdetails.fontsize);
                                                        obj.Show();
                                                        obj.Hide();
                                                        string valH = obj.valH;
                                                        y = y + Convert.ToInt16(valH) / 4f;
                                                        obj.Close();
                                                        PY = 0;
                                                    }
                                                    // When LabelAlign is also 1, this adds a second
                                                    // quarter-valH shift for the longest line on top of
                                                    // the one above.
                                                    if (!string.IsNullOrWhiteSpace(objtempdetails.textAlign) && !string.IsNullOrWhiteSpace(objtempdetails.LabelAlign) && Convert.ToInt16(objtempdetails.LabelAlign) == 1 && Convert.ToInt16(objtempdetails.textAlign) == 3 && strArray1.Length > 0)
                                                    {
                                                        var index = strArray1.Select((line, li) => new { Length = line.Length, Index = li }).OrderBy(entry => entry.Length).Last().Index;
                                                        frmgetsize fr = new frmgetsize(strArray1[index].ToString(), objtempdetails.fontsize);
                                                        fr.Show();
                                                        fr.Hide();
                                                        string valH = fr.valH;
                                                        fr.Close();
                                                        // Example: valH "80" for the whole text and "40" for
                                                        // the longest line move y up by 20 and then by 10,
                                                        // 30 in all.
                                                        y = y + Convert.ToInt16(valH) / 4f;
                                                    }
                                                    foreach (string item in strArray1)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(item))
                                                            pdfCB.ShowTextAligned(!string.IsNullOrWhiteSpace(objtempdetails.textAlign) ? (Convert.ToInt16(objtempdetails.textAlign) != 3 ? Convert.ToInt16(objtempdetails.textAlign) : 0) : (Convert.ToInt16(0)), item, x + PX, y - PY, objtempdetails.orientation != "" ? Convert.ToSingle(objtempdetails.orientation) : 0);
                                                        PX = PX + Convert.ToInt32(objtempdetails.fontsize);
                                                        PY = PY + 0.0f;
                                                    }
                                                }
                                                else if (Convert.ToSingle(objtempdetails.orientation) == 180)
                                                {
                                                    PX = -2f;
                                                    PY = 0;
                                                    // At 180 degrees, textAlign 3 moves x left by a
                                                    // quarter of valH. valW is read but does not affect
                                                    // placement.
                                                    if (!string.IsNullOrWhiteSpace(objtempdetails.textAlign) && Convert.ToInt16(objtempdetails.textAlign) == 3)
                                                    {
                                                        frmgetsize obj = new frmgetsize(desctemp, objtempdetails.fontsize);
                                                        obj.Show();
                                                        obj.Hide();
                                                        string valW = obj.valW;
                                                        // Example: a valH of "60" moves x left by 15 for
                                                        // every line.
                                                        x = x - Convert.ToInt16(obj.valH) / 4f;
                                                        obj.Close();
                                                        PY = 0;
                                                    }
                                                    // The lines are reversed here, before the LabelAlign
                                                    // measurement. The longest line is the same either
                                                    // way, but the draw loop below runs in reversed
                                                    // order.
                                                    Array.Reverse(strArray1);
                                                    if (!string.IsNullOrWhiteSpace(objtempdetails.textAlign) && !string.IsNullOrWhiteSpace(objtempdetails.LabelAlign) && Convert.ToInt16(objtempdetails.LabelAlign) == 1 && Convert.ToInt16(objtempdetails.textAlign) == 3 && strArray1.Length > 0)
                                                    {
                                                        var index = strArray1.Select((line, li) => new { Length = line.Length, Index = li }).OrderBy(entry => entry.Length).Last().Index;
                                                        frmgetsize fr = new frmgetsize(strArray1[index].ToString(), objtempdetails.fontsize);
                                                        fr.Show();
                                                        fr.Hide();
                                                        x = x - Convert.ToInt16(fr.valH) / 4f;
                                                        fr.Close();
                                                    }
                                                    // Example: fontsize 10 and y 200 draw the last
                                                    // broken line at y 200 and the line before it at y
                                                    // 190, all at x-2.
                                                    foreach (string item in strArray1)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(item))
                                                            pdfCB.ShowTextAligned(!string.IsNullOrWhiteSpace(objtempdetails.textAlign) ? (Convert.ToInt16(objtempdetails.textAlign) != 3 ? Convert.ToInt16(objtempdetails.textAlign) : 0) : (Convert.ToInt16(0)), item, x + PX, y - PY, objtempdetails.orientation != "" ? Convert.ToSingle(objtempdetails.orientation) : 0);
                                                        PX = PX + 0.0f;
                                                        PY = PY + Convert.ToInt32(objtempdetails.fontsize);
                                                    }
                                                }
                                                else if (Convert.ToSingle(objtempdetails.orientation) == 270)
                                                {
                                                    PX = 18f;
                                                    PY = 0;
                                                    // At 270 degrees with textAlign 3, y moves down by a
                                                    // quarter of valH, and every line is drawn 5 units
                                                    // lower through PY.
                                                    if (!string.IsNullOrWhiteSpace(objtempdetails.textAlign) && Convert.ToInt16(objtempdetails.textAlign) == 3)
                                                    {
                                                        PX = 18f;
                                                        frmgetsize obj = new frmgetsize(desctemp, objtempdetails.fontsize);
                                                        obj.Show();
                                                        obj.Hide();
                                                        string valH = obj.valH;
                                                        // Example: a valH of "40" moves y down by 10, and PY
                                                        // 5 lowers each line a further 5.
                                                        y = y - Convert.ToInt16(valH) / 4f;
                                                        obj.Close();
                                                        PY = 5;
                                                    }
                                                    if (!string.IsNullOrWhiteSpace(objtempdetails.textAlign) && !string.IsNullOrWhiteSpace(objtempdetails.LabelAlign) && Convert.ToInt16(objtempdetails.LabelAlign) == 1 && Convert.ToInt16(objtempdetails.textAlign) == 3 && strArray1.Length > 0)
                                                    {
                                                        var index = strArray1.Select((line, li) => new { Length = line.Length, Index = li }).OrderBy(entry => entry.Length).Last().Index;
                                                        frmgetsize fr = new frmgetsize(strArray1[index].ToString(), objtempdetails.fontsize);
                                                        fr.Show();
                                                        fr.Hide();
                                                        string valH = fr.valH;
                                                        fr.Close();
                                                        y = y - Convert.ToInt16(valH) / 4f;
                                                    }
                                                    // Example: x 100 and fontsize 10 start the lines at
                                                    // x 82, 72 and 62.
                                                    foreach (string item in strArray1)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(item))
                                                            pdfCB.ShowTextAligned(!string.IsNullOrWhiteSpace(objtempdetails.textAlign) ? (Convert.ToInt16(objtempdetails.textAlign) != 3 ? Convert.ToInt16(objtempdetails.textAlign) : 0) : (Convert.ToInt16(0)), item, x - PX, y - PY, objtempdetails.orientation != "" ? Convert.ToSingle(objtempdetails.orientation) : 0);
                                                        PX = PX + Convert.ToInt32(objtempdetails.fontsize);
                                                        PY = PY + 0.0f;
                                                    }
                                                }
                                                else if (Convert.ToSingle(objtempdetails.orientation) == 45)
                                                {
                                                    PX = 0;
                                                    PY = 0;
                                                    // The 45-degree case takes the same longest-line
                                                    // shift as 30 and 60 degrees.
                                                    if (!string.IsNullOrWhiteSpace(objtempdetails.textAlign) && !string.IsNullOrWhiteSpace(objtempdetails.LabelAlign) && Convert.ToInt16(objtempdetails.LabelAlign) == 1 && Convert.ToInt16(objtempdetails.textAlign) == 3 && strArray1.Length > 0)
                                                    {
                                                        var index = strArray1.Select((line, li) => new { Length = line.Length, Index = li }).OrderBy(entry => entry.Length).Last().Index;
                                                        frmgetsize fr = new frmgetsize(strArray1[index].ToString(), objtempdetails.fontsize);
                                                        fr.Show();
                                                        fr.Hide();
                                                        x = x + Convert.ToInt16(fr.valH) / 3.5f;
                                                        fr.Close();
                                                    }
                                                    // The 7-unit step in both directions is the same one
                                                    // the wrap branch uses at 45 degrees.
                                                    foreach (string item in strArray1)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(item))
                                                            pdfCB.ShowTextAligned(!string.IsNullOrWhiteSpace(objtempdetails.textAlign) ? (Convert.ToInt16(objtempdetails.textAlign) != 3 ? Convert.ToInt16(objtempdetails.textAlign) : 0) : (Convert.ToInt16(0)), item, x + PX, y - PY, objtempdetails.orientation != "" ? Convert.ToSingle(objtempdetails.orientation) : 0);
                                                        PX = PX + 7.0f;
                                                        PY = PY + 7.0f;
                                                    }
                                                }
                                                else if (Convert.ToSingle(objtempdetails.orientation) == 360 || Convert.ToSingle(objtempdetails.orientation) == 0)
                                                {
                                                    PX = 0;
                                                    PY = 0;

                                                    // For unrotated text with textAlign 3, x moves right
                                                    // by valH/3.5 and PY starts at -3, so the first line
                                                    // sits 3 units above y.
                                                    if (!string.IsNullOrWhiteSpace(objtempdetails.textAlign) && Convert.ToInt16(objtempdetails.textAlign) == 3)
                                                    {
                                                        frmgetsize obj = new frmgetsize(desctemp, objtempdetails.fontsize);
                                                        obj.Show();
                                                        obj.Hide();
                                                        string valW = obj.valW;
                                                        x = x + Convert.ToInt16(obj.valH) / 3.5f;
                                                        obj.Close();
                                                        PY = -3;
                                                    }
                                                    if (!string.IsNullOrWhiteSpace(objtempdetails.textAlign) && !string.IsNullOrWhiteSpace(objtempdetails.LabelAlign) && Convert.ToInt16(objtempdetails.LabelAlign) == 1 && Convert.ToInt16(objtempdetails.textAlign) == 3 && strArray1.Length > 0)
                                                    {
                                                        var index = strArray1.Select((line, li) => new { Length = line.Length, Index = li }).OrderBy(entry => entry.Length).Last().Index;
                                                        frmgetsize fr = new frmgetsize(strArray1[index].ToString(), objtempdetails.fontsize);
                                                        fr.Show();
                                                        fr.Hide();
                                                        x = x + Convert.ToInt16(fr.valH) / 3.5f;
                                                        fr.Close();
                                                    }
                                                    // Example: with textAlign 3, PY starts at -3, so
                                                    // fontsize 10 and y 200 put the lines at y 203, 193
                                                    // and 183. Without textAlign 3 they sit at 200, 190
                                                    // and 180.
                                                    foreach (string item in strArray1)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(item))
                                                            pdfCB.ShowTextAligned(!string.IsNullOrWhiteSpace(objtempdetails.textAlign) ? (Convert.ToInt16(objtempdetails.textAlign) != 3 ? Convert.ToInt16(objtempdetails.textAlign) : 0) : (Convert.ToInt16(0)), item, x + PX, y - PY, objtempdetails.orientation != "" ? Convert.ToSingle(objtempdetails.orientation) : 0);
                                                        PX = PX + 0.0f;
                                                        PY = PY + Convert.ToInt32(objtempdetails.fontsize);
                                                    }
                                                }
                                            }
                                            else if (!string.IsNullOrWhiteSpace(objtempdetails.orientation) && Convert.ToInt32(objtempdetails.orientation) > 0 && testdataval != null)
                                            {
                                                // This branch is reached when wordwrap is 0, null or
                                                // negative and orientation is a whole number above
                                                // 0. "45.5" makes Convert.ToInt32 throw and ends the
                                                // run. The wordwrap passed to WordWrap is never
                                                // positive here, so the drawn lines are whatever
                                                // WordWrap returns for it.
                                                desctemp = WordWrap(testdataval.ToString(), Convert.ToInt32(objtempdetails.wordwrap), fontsize);
                                                string desctemp11 = string.Empty;
                                                // A null testdata throws here as in the wrap branch,
                                                // so rotated text needs a sample even when it is not
                                                // centred.
                                                desctemp11 = WordWrap(objtempdetails.testdata.ToString(), Convert.ToInt32(objtempdetails.wordwrap), fontsize);
                                                string[] myArray = { Environment.NewLine };
                                                strArray1 = desctemp.Split(myArray, StringSplitOptions.None);

                                                // The per-orientation layout from here on repeats
                                                // the wrap branch.
                                                if (Convert.ToSingle(objtempdetails.orientation) == 30)
                                                {
                                                    PX = 0;
                                                    PY = 0;
                                                    foreach (string item in strArray1)
                                                    {
                                                        if(!string.IsNullOrWhiteSpace(item))
                                                        pdfCB.ShowTextAligned(!string.IsNullOrWhiteSpace(objtempdetails.textAlign) ? (Convert.ToInt16(objtempdetails.textAlign) != 3 ? Convert.ToInt16(objtempdetails.textAlign) : 0) : (Convert.ToInt16(0)), item, x + PX, y - PY, objtempdetails.orientation != "" ? Convert.ToSingle(objtempdetails.orientation) : 0);
                                                        PX = PX + 5.0f;
                                                        PY = PY + 8.0f;

                                                    }
                                                }
                                                else if (Convert.ToSingle(objtempdetails.orientation) == 60)
                                                {
                                                    PX = 0;
                                                    PY = 0;
                                                    foreach (string item in strArray1)
                                                    {
                                                        if(!string.IsNullOrWhiteSpace(item))
                                                        pdfCB.ShowTextAligned(!string.IsNullOrWhiteSpace(objtempdetails.textAlign) ? (Convert.ToInt16(objtempdetails.textAlign) != 3 ? Convert.ToInt16(objtempdetails.textAlign) : 0) : (Convert.ToInt16(0)), item, x + PX, y - PY, objtempdetails.orientation != "" ? Convert.ToSingle(objtempdetails.orientation) : 0);
                                                        PX = PX + 8.0f;
                                                        PY = PY + 6.0f;


                                                    }
                                                }
                                                else if (Convert.ToSingle(objtempdetails.orientation) == 90)
                                                {
                                                    PX = Convert.ToInt16(objtempdetails.fontsize);
                                                    PY = 0;


                                                    // At 90 degrees the centring cases work as in the
                                                    // wrap branch.
                                                    if (!string.IsNullOrWhiteSpace(objtempdetails.textAlign))
                                                    {
                                                        if (Convert.ToInt16(objtempdetails.textAlign) == 3)
                                                        {
                                                            foreach (string item in strArray1)
                                                            {
                                                                if(!string.IsNullOrWhiteSpace(item))
                                                                pdfCB.ShowTextAligned(1, item, x + PX, Headerheight / 2, 90);
                                                                PX = PX + Convert.ToInt32(objtempdetails.fontsize);
                                                                PY = PY + 0.0f;
                                                            }
                                                        }
                                                        else if (!string.IsNullOrWhiteSpace(objtempdetails.LabelAlign) && Convert.ToInt16(objtempdetails.LabelAlign) == 1)
                                                        {

                                                            Form frmdtails = new Form();
                                                            Graphics grphdtails = frmdtails.CreateGraphics();
                                                            Font ftdata = new Font("Arial", fontsize, FontStyle.Bold);
                                                            SizeF size = grphdtails.MeasureString(desctemp11.ToString(), ftdata);
                                                            ftdata.Dispose();
                                                            grphdtails.Dispose();
                                                            frmdtails.Dispose();
                                                            var fm = size.ToSize();
                                                            float WR = fm.Width / 2;
                                                            WR = Headerheight / 2 - WR;
                                                            foreach (string item in strArray1)
                                                            {
                                                                if(!string.IsNullOrWhiteSpace(item))
                                                                pdfCB.ShowTextAligned(0, item, x + PX, WR, 90);
                                                                PX = PX + Convert.ToInt32(objtempdetails.fontsize);
                                                                PY = PY + 0.0f;
                                                            }
                                                        }
                                                    }
                                                    if (!string.IsNullOrWhiteSpace(objtempdetails.textAlign) && !string.IsNullOrWhiteSpace(objtempdetails.LabelAlign) && Convert.ToInt16(objtempdetails.LabelAlign) == 0 && Convert.ToInt16(objtempdetails.textAlign) == 1)
                                                    {
                                                        Form frmdtails = new Form();
                                                        Graphics grphdtails = frmdtails.CreateGraphics();
                                                        Font ftdata = new Font("Arial", fontsize, FontStyle.Bold);
                                                        SizeF size = grphdtails.MeasureString(desctemp11.ToString(), ftdata);
                                                        ftdata.Dispose();
                                                        grphdtails.Dispose();
                                                        frmdtails.Dispose();
                                                        var fm = size.ToSize();
                                                        float WR = fm.Width / 2;
                                                        WR = y + WR;
                                                        foreach (string item in strArray1)
                                                        {

                                                            if(!string.IsNullOrWhiteSpace(item))

                                                            pdfCB.ShowTextAligned(1, item, x + PX, WR, 90);
                                                            PX = PX + Convert.ToInt32(objtempdetails.fontsize);
                                                            PY = PY + 0.0f;

                                                        }
                                                    }
                                                    if (string.IsNullOrWhiteSpace(objtempdetails.textAlign) || (Convert.ToInt16(objtempdetails.textAlign) != 3 && (string.IsNullOrWhiteSpace(objtempdetails.LabelAlign) || Convert.ToInt16(objtempdetails.LabelAlign) != 1) && Convert.ToInt16(objtempdetails.textAlign) != 1))
                                                    {
                                                        foreach (string item in strArray1)
                                                        {
                                                            if (!string.IsNullOrWhiteSpace(item))
                                                                pdfCB.ShowTextAligned(!string.IsNullOrWhiteSpace(objtempdetails.textAlign) ? (Convert.ToInt16(objtempdetails.textAlign) != 3 ? Convert.ToInt16(objtempdetails.textAlign) : 0) : (Convert.ToInt16(0)), item, x + PX, y + PY, objtempdetails.orientation != "" ? Convert.ToSingle(objtempdetails.orientation) : 0);
                                                            PX = PX + Convert.ToInt32(objtempdetails.fontsize);
                                                            PY = PY + 0.0f;
                                                        }
                                                    }
                                                }
                                                else if (Convert.ToSingle(objtempdetails.orientation) == 180)
                                                {
                                                    PX = -2f;
                                                    PY = 0;
                                                    if (!string.IsNullOrWhiteSpace(objtempdetails.textAlign))
                                                    {
                                                        if (Convert.ToInt16(objtempdetails.textAlign) == 3)
                                                        {
                                                            foreach (string item in strArray1)
                                                            {
                                                                if(!string.IsNullOrWhiteSpace(item))
                                                               pdfCB.ShowTextAligned(1, item, HeaderWidth / 2, y - PY, 180);
                                                                PX = PX + 0.0f;
                                                                PY = PY + Convert.ToInt32(objtempdetails.fontsize);
                                                            }
                                                        }
                                                        else if (!string.IsNullOrWhiteSpace(objtempdetails.LabelAlign) && Convert.ToInt16(objtempdetails.LabelAlign) == 1)
                                                        {
                                                            Form frmdtails = new Form();
                                                            Graphics grphdtails = frmdtails.CreateGraphics();
                                                            Font ftdata = new Font("Arial", fontsize, FontStyle.Bold);
                                                            SizeF size = grphdtails.MeasureString(desctemp11.ToString(), ftdata);
                                                            ftdata.Dispose();
                                                            grphdtails.Dispose();
                                                            frmdtails.Dispose();
                                                            var fm = size.ToSize();
                                                            float WR = fm.Width / 2;
                                                            WR = HeaderWidth / 2 + WR;
                                                            foreach (string item in strArray1)
                                                            {
                                                                if (!string.IsNullOrWhiteSpace(item))
                                                                    pdfCB.ShowTextAligned(0, item,  WR, y - PY, 180);
                                                                PX = PX + 0.0f;
                                                                PY = PY + Convert.ToInt32(objtempdetails.fontsize);
                                                            }
                                                        }
                                                    }
                                                    // The reversed order applies only to the paths after
                                                    // this point, as in the wrap branch.
                                                    Array.Reverse(strArray1);
                                                    if (!string.IsNullOrWhiteSpace(objtempdetails.textAlign) && !string.IsNullOrWhiteSpace(objtempdetails.LabelAlign) && Convert.ToInt16(objtempdetails.LabelAlign) == 0 && Convert.ToInt16(objtempdetails.textAlign) == 1)
                                                    {
                                                        Form frmdtails = new Form();
                                                        Graphics grphdtails = frmdtails.CreateGraphics();
                                                        Font ftdata = new Font("Arial", fontsize, FontStyle.Bold);
                                                        SizeF size = grphdtails.MeasureString(desctemp11.ToString(), ftdata);
                                                        ftdata.Dispose();
                                                        grphdtails.Dispose();
                                                        frmdtails.Dispose();
                                                        var fm = size.ToSize();
                                                        float WR = fm.Width / 2;
                                                        WR = x - WR;
                                                        foreach (string item in strArray1)
                                                        {
                                                            if (!string.IsNullOrWhiteSpace(item))
                                                                pdfCB.ShowTextAligned(1, item, WR, y - PY, 180);
                                                            PX = PX + 0.0f;
                                                            PY = PY + Convert.ToInt32(objtempdetails.fontsize);
                                                        }
                                                    }
                                                    if (string.IsNullOrWhiteSpace(objtempdetails.textAlign) || (Convert.ToInt16(objtempdetails.textAlign) != 3 && (string.IsNullOrWhiteSpace(objtempdetails.LabelAlign) || Convert.ToInt16(objtempdetails.LabelAlign) != 1) && Convert.ToInt16(objtempdetails.textAlign) != 1))
                                                    {
                                                        foreach (string item in strArray1)
                                                        {
                                                            if (!string.IsNullOrWhiteSpace(item))
                                                                pdfCB.ShowTextAligned(!string.IsNullOrWhiteSpace(objtempdetails.textAlign) ? (Convert.ToInt16(objtempdetails.textAlign) != 3 ? Convert.ToInt16(objtempdetails.textAlign) : 0) : (Convert.ToInt16(0)), item, x + PX, y - PY, objtempdetails.orientation != "" ? Convert.ToSingle(objtempdetails.orientation) : 0);
                                                            PX = PX + 0.0f;
                                                            PY = PY + Convert.ToInt32(objtempdetails.fontsize);
                                                        }
                                                    }
                                                }
                                                else if (Convert.ToSingle(objtempdetails.orientation) == 270)
                                                {
                                                    PX = 18f;
                                                    PY = 0;
                                                    if (!string.IsNullOrWhiteSpace(objtempdetails.textAlign))
                                                    {
                                                        if (Convert.ToInt16(objtempdetails.textAlign) == 3)
                                                        {
                                                            foreach (string item in strArray1)
                                                            {
                                                                if(!string.IsNullOrWhiteSpace(item))
                                                               pdfCB.ShowTextAligned(1, item, x - PX, Headerheight / 2, 270);
                                                                PX = PX + Convert.ToInt32(objtempdetails.fontsize);
                                                                PY = PY + 0.0f;
                                                            }
                                                        }
                                                        else if (!string.IsNullOrWhiteSpace(objtempdetails.LabelAlign) && Convert.ToInt16(objtempdetails.LabelAlign) == 1)
                                                        {
                                                            Form frmdtails = new Form();
                                                            Graphics grphdtails = frmdtails.CreateGraphics();
                                                            Font ftdata = new Font("Arial", fontsize, FontStyle.Bold);
                                                            SizeF size = grphdtails.MeasureString(desctemp11.ToString(), ftdata);
                                                            ftdata.Dispose();
                                                            grphdtails.Dispose();
                                                            frmdtails.Dispose();
                                                            var fm = size.ToSize();
                                                            float WR = fm.Width / 2;
                                                            WR = Headerheight / 2 + WR;
                                                            foreach (string item in strArray1)
                                                            {
                                                                if (!string.IsNullOrWhiteSpace(item))
                                                                    pdfCB.ShowTextAligned(0, item,  x - PX, WR, 270);
                                                                PX = PX + Convert.ToInt32(objtempdetails.fontsize);
                                                                PY = PY + 0.0f;
                                                            }
                                                        }
                                                    }
                                                    if (!string.IsNullOrWhiteSpace(objtempdetails.textAlign) && !string.IsNullOrWhiteSpace(objtempdetails.LabelAlign) && Convert.ToInt16(objtempdetails.LabelAlign) == 0 && Convert.ToInt16(objtempdetails.textAlign) == 1)
                                                    {
                                                        Form frmdtails = new Form();
                                                        Graphics grphdtails = frmdtails.CreateGraphics();
                                                        Font ftdata = new Font("Arial", fontsize, FontStyle.Bold);
                                                        SizeF size = grphdtails.MeasureString(desctemp11.ToString(), ftdata);
                                                        ftdata.Dispose();
                                                        grphdtails.Dispose();
                                                        frmdtails.Dispose();
                                                        var fm = size.ToSize();
                                                        float WR = fm.Width / 2;
                                                        WR = y - WR;
                                                        foreach (string item in strArray1)
                                                        {
                                                            if (!string.IsNullOrWhiteSpace(item))
                                                                pdfCB.ShowTextAligned(1, item,  x - PX, WR, 270);
                                                            PX = PX + Convert.ToInt32(objtempdetails.fontsize);
                                                            PY = PY + 0.0f;
                                                        }
                                                    }
                                                    if (string.IsNullOrWhiteSpace(objtempdetails.textAlign) || (Convert.ToInt16(objtempdetails.textAlign) != 3 && (string.IsNullOrWhiteSpace(objtempdetails.LabelAlign) || Convert.ToInt16(objtempdetails.LabelAlign) != 1) && Convert.ToInt16(objtempdetails.textAlign) != 1))
                                                    {
                                                        foreach (string item in strArray1)
                                                        {

                                                            if (!string.IsNullOrWhiteSpace(item))
                                                                pdfCB.ShowTextAligned(!string.IsNullOrWhiteSpace(objtempdetails.textAlign) ? (Convert.ToInt16(objtempdetails.textAlign) != 3 ? Convert.ToInt16(objtempdetails.textAlign) : 0) : (Convert.ToInt16(0)), item, x - PX, y - PY, objtempdetails.orientation != "" ? Convert.ToSingle(objtempdetails.orientation) : 0);
                                                            PX = PX + Convert.ToInt32(objtempdetails.fontsize);
                                                            PY = PY + 0.0f;
                                                        }
                                                    }
                                                }
                                                else if (Convert.ToSingle(objtempdetails.orientation) == 45)
                                                {
                                                    PX = 0;
                                                    PY = 0;
                                                    foreach (string item in strArray1)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(item))
                                                            pdfCB.ShowTextAligned(!string.IsNullOrWhiteSpace(objtempdetails.textAlign) ? (Convert.ToInt16(objtempdetails.textAlign) != 3 ? Convert.ToInt16(objtempdetails.textAlign) : 0) : (Convert.ToInt16(0)), item, x + PX, y - PY, objtempdetails.orientation != "" ? Convert.ToSingle(objtempdetails.orientation) : 0);
                                                        PX = PX + 7.0f;
                                                        PY = PY + 7.0f;
                                                    }
                                                }
                                                else if (Convert.ToSingle(objtempdetails.orientation) == 360 || Convert.ToSingle(objtempdetails.orientation) == 0)
                                                {
                                                    // Only 360 can arrive in this case, since 0 fails
                                                    // the above-zero test and goes to the single-line
                                                    // path.
                                                    PX = 0;
                                                    PY = 0;

                                                    if (!string.IsNullOrWhiteSpace(objtempdetails.textAlign))
                                                    {
                                                        if (Convert.ToInt16(objtempdetails.textAlign) == 3)
                                                        {
                                                            foreach (string item in strArray1)
                                                            {
                                                                if (!string.IsNullOrWhiteSpace(item))
                                                                    pdfCB.ShowTextAligned(1, item, HeaderWidth / 2, y - PY, 0);
                                                                PX = PX + 0.0f;
                                                                PY = PY + Convert.ToInt32(objtempdetails.fontsize);
                                                            }
                                                        }
                                                        else if (!string.IsNullOrWhiteSpace(objtempdetails.LabelAlign) && Convert.ToInt16(objtempdetails.LabelAlign) == 1)
                                                        {
                                                            Form frmdtails = new Form();
                                                            Graphics grphdtails = frmdtails.CreateGraphics();
                                                            Font ftdata = new Font("Arial", fontsize, FontStyle.Bold);
                                                            SizeF size = grphdtails.MeasureString(desctemp11.ToString(), ftdata);
                                                            ftdata.Dispose();
                                                            grphdtails.Dispose();
                                                            frmdtails.Dispose();
                                                            var fm = size.ToSize();
                                                            float WR = fm.Width / 2;
                                                            WR = HeaderWidth / 2 - WR;
                                                            foreach (string item in strArray1)
                                                            {
                                                                if (!string.IsNullOrWhiteSpace(item))
                                                                    pdfCB.ShowTextAligned(0, item, WR, y - PY, 0);
                                                                PX = PX + 0.0f;
                                                                PY = PY + Convert.ToInt32(objtempdetails.fontsize);
                                                            }
                                                        }
                                                    }
                                                    if (!string.IsNullOrWhiteSpace(objtempdetails.textAlign) && !string.IsNullOrWhiteSpace(objtempdetails.LabelAlign) && Convert.ToInt16(objtempdetails.LabelAlign) == 0 && Convert.ToInt16(objtempdetails.textAlign) == 1)
                                                    {
                                                        Form frmdtails = new Form();
                                                        Graphics grphdtails = frmdtails.CreateGraphics();
                                                        Font ftdata = new Font("Arial", fontsize, FontStyle.Bold);
                                                        SizeF size = grphdtails.MeasureString(desctemp11.ToString(), ftdata);
                                                        ftdata.Dispose();
                                                        grphdtails.Dispose();
                                                        frmdtails.Dispose();
                                                        var fm = size.ToSize();
                                                        float WR = fm.Width / 2;
                                                        WR = x + WR;
                                                        foreach (string item in strArray1)
                                                        {
                                                            if (!string.IsNullOrWhiteSpace(item))
                                                                pdfCB.ShowTextAligned(1, item, WR, y - PY, 0);
                                                            PX = PX + 0.0f;
                                                            PY = PY + Convert.ToInt32(objtempdetails.fontsize);
                                                        }
                                                    }
                                                    if (string.IsNullOrWhiteSpace(objtempdetails.textAlign) || (Convert.ToInt16(objtempdetails.textAlign) != 3 && (string.IsNullOrWhiteSpace(objtempdetails.LabelAlign) || Convert.ToInt16(objtempdetails.LabelAlign) != 1) && Convert.ToInt16(objtempdetails.textAlign) != 1))
                                                    {
                                                        foreach (string item in strArray1)
                                                        {
                                                            if (!string.IsNullOrWhiteSpace(item))
                                                                pdfCB.ShowTextAligned(!string.IsNullOrWhiteSpace(objtempdetails.textAlign) ? (Convert.ToInt16(objtempdetails.textAlign) != 3 ? Convert.ToInt16(objtempdetails.textAlign) : 0) : (Convert.ToInt16(0)), item, x + PX, y - PY, objtempdetails.orientation != "" ? Convert.ToSingle(objtempdetails.orientation) : 0);
                                                            PX = PX + 0.0f;
                                                            PY = PY + Convert.ToInt32(objtempdetails.fontsize);
                                                        }
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // Single-line text is reached with orientation 0 or
                                                // below, or with a negative value that only the
                                                // general path at the end rotates.
                                                if (!string.IsNullOrWhiteSpace(objtempdetails.textAlign))
                                                {
                                                    // textAlign 3 centres on the page width at rotation
                                                    // 0, whatever the orientation.
                                                    if (Convert.ToInt16(objtempdetails.textAlign) == 3)
                                                        pdfCB.ShowTextAligned(1, testdataval.ToString(), HeaderWidth / 2, y, 0);
                                                    else if (!string.IsNullOrWhiteSpace(objtempdetails.LabelAlign) && Convert.ToInt16(objtempdetails.LabelAlign) == 1)
                                                    {
                                                        // A Form's Graphics is bound to the screen, so the
                                                        // measurement depends on the display's DPI setting.
                                                        Form frmdtails = new Form();
                                                        Graphics grphdtails = frmdtails.CreateGraphics();
                                                        Font ftdata = new Font("Arial", fontsize, FontStyle.Bold);
                                                        // Centring measures the template's testdata, so the
                                                        // printed value is placed where the sample would be
                                                        // centred. A fontsize of 0 makes new Font throw and
                                                        // ends the run.
                                                        SizeF size = grphdtails.MeasureString(objtempdetails.testdata.ToString(), ftdata);
                                                        ftdata.Dispose();
                                                        grphdtails.Dispose();
                                                        frmdtails.Dispose();
                                                        var fm = size.ToSize();
                                                        float WR = fm.Width / 2;
                                                        // Example: a 384-wide page and a measured width of
                                                        // 120 start the text at x 132, left-aligned.
                                                        WR = HeaderWidth / 2 - WR;
                                                        pdfCB.ShowTextAligned(0, testdataval.ToString(), WR, y, 0);
                                                    }
                                                }
                                                // A blank LabelAlign is read like a missing one, as 0.
                                                if (!string.IsNullOrWhiteSpace(objtempdetails.textAlign) && (string.IsNullOrWhiteSpace(objtempdetails.LabelAlign) || Convert.ToInt16(objtempdetails.LabelAlign) == 0) && Convert.ToInt16(objtempdetails.textAlign) == 1)
                                                {
                                                    Form frmdtails = new Form();
                                                    Graphics grphdtails = frmdtails.CreateGraphics();
                                                    Font ftdata = new Font("Arial", fontsize, FontStyle.Bold);
                                                    SizeF size = grphdtails.MeasureString(objtempdetails.testdata.ToString(), ftdata);
                                                    ftdata.Dispose();
                                                    grphdtails.Dispose();
                                                    frmdtails.Dispose();
                                                    var fm = size.ToSize();
                                                    float WR = fm.Width / 2;
                                                    WR = x + WR;
                                                    // Example: x 96 and a sample 120 wide centre the
                                                    // printed value on x 156, whatever the length of the
                                                    // value itself.
                                                    pdfCB.ShowTextAligned(1, testdataval.ToString(), WR, y, 0);
                                                }
                                                // The general single-line draw. A textAlign of 2
                                                // makes x the right edge of the text.
                                                if (string.IsNullOrWhiteSpace(objtempdetails.textAlign) || (Convert.ToInt16(objtempdetails.textAlign) != 3 && (string.IsNullOrWhiteSpace(objtempdetails.LabelAlign) || Convert.ToInt16(objtempdetails.LabelAlign) != 1) && Convert.ToInt16(objtempdetails.textAlign) != 1))
                                                    pdfCB.ShowTextAligned(!string.IsNullOrWhiteSpace(objtempdetails.textAlign) ? (Convert.ToInt16(objtempdetails.textAlign) != 3 ? Convert.ToInt16(objtempdetails.textAlign) : 0) : (Convert.ToInt16(0)), testdataval.ToString(), x, y, objtempdetails.orientation != "" ? Convert.ToSingle(objtempdetails.orientation) : 0);
                                                QBHelper.WriteLog("Step14: Print text value");
                                            }
                                        }
                                        // This closes the text block opened before value
                                        // resolution. Any exception between the two skips it, but
                                        // such an exception also ends the whole run.
                                        pdfCB.EndText();
                                    }
                                }

                                // Closing the document, the writer and the stream flushes the PDF
                                // and frees the path for the next line. This has to happen before
                                // ConvertPdfToPrintImage reads the same path. Moving the
                                // conversion above these calls would read an unfinished file.
                                doc.Close();
                                // When an exception leaves the loop before these calls, the
                                // FileStream is not closed here. Its handle is released only when
                                // the object is finalized, which the forced collection before the
                                // delete at the start of a later call brings about.
                                convertpdf.Close();
                                pdfStream.Close();
                                if (objtemplatedetailslist.Count > 0)
                                {
                                    // The same 96 scaling as the page size, so the conversion gets
                                    // the page's own dimensions.
                                    Headerx = Convert.ToSingle(templateheaderwidth) * 96;
                                    Headery = Convert.ToSingle(templateheaderheight) * 96;
                                    // Conversion must follow the closes above, because it works
                                    // from the PDF written for this line.
                                    ConvertPdfToPrintImage(Templatename, Headerx, Headery, printerName, "");
                                }
                                // This is the same TIFF path that was cleared at the start. The
                                // first helper prints it, the second every TIFF of its folder.
                                TempFilepath = System.Environment.ExpandEnvironmentVariables(@"%appdata%\QuickBooks Label Connector\PdfPrintImagesList\" + Templatename + "\\" + Templatename + ".Tiff");
                                // The MultiInvoiceMode setting must be exactly "M" to use the
                                // first helper. The line's quantity is passed to either helper.
                                if (objconfiglabel.GetLabelConfigSettings("MultiInvoiceMode").ToString() == "M")
                                {
                                    // The quantity is converted again here and gives the same
                                    // number as at the top of the line. Example: a quantity of 3
                                    // passes 3.
                                    PrintDateRangeUDFLabel(TempFilepath, Convert.ToInt32(objiv.InvoiceLineQuantity), printerName);
                                }
                                else
                                {
                                    // The folder passed here is the one holding the TIFF for this
                                    // line, because the conversion reuses one file name per
                                    // template.
                                    PrintMultipleInvoices(System.Environment.ExpandEnvironmentVariables(@"%appdata%\QuickBooks Label Connector\PdfPrintImagesList\" + Templatename), 1, 0, printerName, Convert.ToInt32(objiv.InvoiceLineQuantity));
                                }
                            }
                        }
                        // The print record is written once per call, after every invoice. It is
                        // written even when no line matched, with qa at 0, as long as Templatename
                        // is not empty.
                        if (Templatename != "")
                        {
                            // The record uses printerName, the same printer name each line was
                            // converted and printed with.
                            POrint = printerName;
                            PrintDocument printDoc1 = new PrintDocument();

                            PrintController printController = new StandardPrintController();
                            printDoc1.PrintController = printController;
                            // The size text multiplies the raw header values by 100. Example: "4"
                            // and "2" give "400 x 200".
                            string intnumb1 = (Convert.ToDouble(templateheaderwidth) * 100).ToString();
                            string intnumb2 = (Convert.ToDouble(templateheaderheight) * 100).ToString();
                            string intnumb = intnumb1 + @" x " + intnumb2;
                            // The printer model is looked up by the selected printer name and
                            // stored with the record.
                            string intmodel = GetPrinterModel(POrint);
                            // qa is the total quantity of all printed lines, not the number of
                            // labels sent in this call.
                            PrintUpdateforCustomers(qa, OutputFormat1, POrint, intnumb, intmodel);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The catch rethrows with throw;, which keeps the original stack trace. Any
                    // exception that escapes the field-level handlers therefore reaches the
                    // caller, and no value is returned.
                    throw;
                }
                // sReportName is never reassigned, so the method returns an empty string whenever
                // it completes normally.
                return sReportName;
            }
    }
}
