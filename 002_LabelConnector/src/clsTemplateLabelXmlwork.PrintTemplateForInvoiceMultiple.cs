/*
 * Renders one label as a single-page PDF and then calls ConvertPdfToPrintImage to turn it into a
 * print image. Template elements are handled in list order. Each element takes its value per row
 * of objdatasource from one of three places: reflection on the invoice line type, keywords such as
 * static, Static1, TimeStamp and DateStamp, or the custom field dictionary lobjDataExtension. It
 * then draws an image, one of five barcode kinds, or text at absolute positions on one shared
 * content byte. The method-level fieldText carries the latest resolved value between rows and
 * elements. Old files are deleted first, the document is closed after drawing, and any uncaught
 * failure is rethrown.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

namespace LabelConnector
{
    public partial class clsTemplateLabelXmlwork
    {
        /// <summary>
        /// Draws every template element onto one PDF page sized from the template header, fills
        /// element values from invoice lines, custom fields, stamps and typed entries, then
        /// converts the PDF into a print image. The PDF path depends only on the template name, so
        /// each call replaces the previous file. result is never assigned, so the method returns an
        /// empty string whether it succeeds or fails. An exception that escapes the per-element try
        /// blocks ends the run quietly, before the conversion step.
        /// </summary>
        public string PrintTemplateForInvoiceMultiple(string Templatename, string templateheaderwidth, string templateheaderheight, string TransType, int IdenticalCopyofLabel, List<clsTemplateLabelXmlwork> objtemplatedetailslist, ArrayList objdatasource, Dictionary<string, string> lobjDataExtension, string editDesc, string PrinterName = "", string pstrdecnumber = "", string pstrcarrier = "")
        {
            // These 48s are replaced from the header before they are first read. x and y are reset
            // at the start of every text layout branch before they are used.
            float xposition = 48;
            // yposition becomes the page height once the header is read. The centring code for 90
            // and 270 degree barcodes halves it to find the vertical middle of the label, and the
            // rotated text layouts use that same middle. xposition plays the matching role for the
            // horizontal middle at 0 and 180 degrees.
            float yposition = 48;
            float imgwidth;
            // This is close to one ninety-sixth, so dividing a template value by it multiplies by
            // about 96.006. Example: 0.5 becomes about 48.0 and 1.25 about 120.0. The header below
            // uses an exact factor of 96, so element positions and page size differ by less than
            // 0.01 percent.
            float dpi = 0.010416f;
            // xpos and ypos hold the current element's converted position and are recomputed only
            // at the top of each element. The line-break text layouts add a measured shift to them
            // inside the row loop, so with several rows that shift is applied once per row of the
            // same element.
            float xpos;
            float ypos;
            // fSize is the element's font size in page units and is used in several places. It
            // sets the PDF text size and the size and baseline of the printed barcode text. It is
            // also passed to WordWrap and LineBreakByChar, and it sizes the GDI+ Arial font used
            // to measure sample text.
            float fSize;
            // imgheight is the dpi-converted bar height. Every linear barcode (Code 128, UPC-A and
            // Code 39) is scaled to exactly this height after generation. The QR and Data Matrix
            // images keep the size their encoders produce and do not read this value.
            float imgheight;
            float imgnewwidth;
            string Pdfname = string.Empty;
            // fieldvalue is the text form of the element's value that the wrap and rotated text
            // layouts pass to WordWrap. The single-line and line-break layouts read fieldText
            // instead. The barcode blocks clear fieldvalue per row but build their codes from
            // fieldText.
            string fieldvalue = string.Empty;
            string result = string.Empty;
            // fieldText holds the resolved value of the current source. It is declared once for
            // the whole method and is not reset when a new element or row starts, so a branch that
            // does not assign it keeps whatever the previous source, row or element left there. It
            // is an object because property values keep their own type until ToString or
            // Convert.ToString turns them into text.
            object fieldText = null;
            double nValue;
            // val holds the parsed sales price between parsing and N2 formatting. It is reused by
            // every block that formats a salesprice value.
            double val;
            // constantPadding is the raw imgwidth plus 0.25 for the current QR element. It is
            // recomputed before each QR code is sized, so a value from an earlier QR element never
            // carries over.
            double constantPadding = 0;
            // barcodeImgWidth is recomputed from constantPadding before every QR encoder call, so
            // the size requested for one QR element does not leak into the next.
            int barcodeImgWidth = 0;
            // Tiffname is only checked and deleted here. ConvertPdfToPrintImage receives the
            // template name rather than this path, so the two must keep deriving the same folder
            // and file name from Templatename.
            string Tiffname;
            // ZPLcommandonly is set below to the same PDF path as Pdfname, and the PdfWriter's
            // FileStream is opened on it. Changing one path without the other would break the
            // delete-then-recreate order.
            string ZPLcommandonly = string.Empty;
            // filepath receives the multi-line text returned by WordWrap or LineBreakByChar. Each
            // text layout splits it on "\r\n" into the lines it draws.
            string filepath;
            // x and y are per-line offsets from the element position. Each angle branch sets a
            // starting offset and then steps them after every line. The step runs even when a
            // blank line is skipped, so blank lines still take up space.
            float x = 48;
            float y = 48;
            // lstdelimiter holds the source names split from datasource. It is rebuilt for every
            // row of every delimited element, so it never mixes names from two elements.
            List<string> lstdelimiter = null;
            // objcls supplies label settings by key. Settings are fetched again on every use
            // rather than cached once. SubItemOfBarcode, for example, is read for each source in
            // each row, and LineBreakEnable once per row of every text element.
            QBConfiguration objcls = new QBConfiguration();

            // The print image has one folder per template. This method only deletes the old image
            // there; it never creates the folder.
            Tiffname = Environment.ExpandEnvironmentVariables("%appdata%\\QuickBooks Label Connector\\PdfPrintImagesList\\" + Templatename + "\\" + Templatename + ".Tiff");
            // Same path as ZPLcommandonly below. Deleting the file here lets the new PDF be
            // written under the same name.
            Pdfname = Environment.ExpandEnvironmentVariables("%appdata%\\QuickBooks Label Connector\\ZPLPrint\\" + Templatename + ".pdf");

            // Everything, including the file cleanup, runs inside this try. Its catch only
            // rethrows, so an exception not caught by an inner block reaches the caller. On that
            // path the document close and the image conversion further down are skipped.
            try
            {
                if (File.Exists(Pdfname))
                {
                    // Running pending finalizers first lets an unreferenced object that still
                    // holds the file open release it, so File.Delete does not fail on a lingering
                    // handle. If the delete still fails, it throws into the outer catch and
                    // nothing is produced.
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                    File.Delete(Pdfname);
                }

                if (File.Exists(Tiffname))
                {
                    // Same collection as above, for the print image left by the previous run.
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                    // Once deleted, the previous run's image is not restored if a later step
                    // throws. The folder is left as it was.
                    File.Delete(Tiffname);
                }
                ALLALIO.clsInvoiceLine objInvoiceLine = null; Type objType;
                // Only the Type of this instance is used. Template field names are matched against
                // its public properties with GetProperty, which is case-sensitive. A name must
                // therefore match a property exactly, apart from the trimmed spaces and removed
                // line breaks.
                objInvoiceLine = new ALLALIO.clsInvoiceLine();
                objType = objInvoiceLine.GetType();

                ZPLcommandonly = Environment.ExpandEnvironmentVariables("%appdata%\\QuickBooks Label Connector\\ZPLPrint\\" + Templatename + ".pdf");
                // FileStream with FileMode.Create needs the folder to exist. Without this, a first
                // run throws DirectoryNotFoundException into the outer catch.
                if (!Directory.Exists(Environment.ExpandEnvironmentVariables("%appdata%\\QuickBooks Label Connector\\ZPLPrint")))
                {
                    // Directory.CreateDirectory also creates any missing parent folders. The
                    // application's folder under roaming app data therefore does not need to exist
                    // before the first run.
                    Directory.CreateDirectory(Environment.ExpandEnvironmentVariables("%appdata%\\QuickBooks Label Connector\\ZPLPrint"));
                }

                // Header values are multiplied by 96 to get page units. Example: width "4" and
                // height "2" give a 384 by 192 page. Convert.ToSingle uses the current culture, so
                // the decimal separator stored in the template must match it.
                xposition = Convert.ToSingle(templateheaderwidth) * 96f;
                yposition = Convert.ToSingle(templateheaderheight) * 96f;

                // Zero margins make the whole page drawable. All elements are placed at absolute
                // positions on the direct content, whose origin is the bottom-left corner with y
                // growing upward. A larger ypos therefore sits higher on the label.
                Document doc = new Document(new Rectangle(xposition, yposition), 0, 0, 0, 0);
                // The writer takes over this stream and closes it when the document is closed
                // below.
                PdfWriter writer = PdfWriter.GetInstance(doc, new FileStream(ZPLcommandonly, FileMode.Create));
                // Open must run before anything is drawn. It starts the single page that every
                // element below is placed on, and DirectContent is read from the writer only after
                // it.
                doc.Open();
                // cb is shared by every element. The text branch wraps only its own calls in
                // BeginText and EndText, so images and barcodes are added to cb outside any text
                // object.
                PdfContentByte cb = writer.DirectContent;
                Rectangle pageSize = new Rectangle(doc.PageSize);
                pageSize.Left += doc.LeftMargin;
                pageSize.Right -= doc.RightMargin;
                pageSize.Top -= doc.TopMargin;
                pageSize.Bottom += doc.BottomMargin;
                // With no elements, nothing is drawn and the image conversion further down is
                // skipped.
                if (objtemplatedetailslist.Count > 0)
                {
                    #region Code which creat pdf
                    // Logs the element count before drawing. WriteLog is also called per resolved
                    // value in the text branch, so a label with many rows and sources writes many
                    // log lines.
                    QBHelper.WriteLog("P10<==>LabelConnector:Time:-" + DateTime.Now.ToString() + "Before pdf creation loop start" + objtemplatedetailslist.Count.ToString());
                    // Elements are drawn in list order, so a later element paints over an earlier
                    // one where they overlap.
                    foreach (clsTemplateLabelXmlwork item in objtemplatedetailslist)
                    {
                        // Positions are converted with the same culture-dependent parsing as the
                        // header. Example: xposition "0.5" gives an xpos of about 48. A blank
                        // position throws FormatException outside any inner try, which ends the
                        // whole run.
                        xpos = Convert.ToSingle(item.xposition) / dpi;
                        ypos = Convert.ToSingle(item.yposition) / dpi;
                        // A blank font size becomes 0. The Code 128 and Code 39 blocks treat 0 as
                        // no printed text under the bars.
                        fSize = item.fontsize != "" ? Convert.ToSingle(item.fontsize) : 0;
                        // imgheight is the converted bar height for the linear barcodes. The image
                        // branch below reads the raw strings instead.
                        imgheight = (item.imgheight != "") ? Convert.ToSingle(item.imgheight) / dpi : 0;
                        imgwidth = (item.imgwidth != "") ? Convert.ToSingle(item.imgwidth) / dpi : 0;
                        imgnewwidth = (item.imgnewwidth != "") ? Convert.ToSingle(item.imgnewwidth) / dpi : 0;
                        // "line" elements are drawn exactly like images.
                        if (item.fieldtype.ToLower().Trim() == "image" || item.fieldtype.ToLower().Trim() == "line")
                        {
                            // A value of "0" or a blank value means the element has no data
                            // binding, so the picture comes from the template itself.
                            if (item.datasourcetext == "0" || string.IsNullOrWhiteSpace(item.datasourcetext))
                            {
                                // Embedded picture data takes priority over the default picture.
                                // An imagestring made only of white space counts as absent and
                                // selects the default.
                                if (!string.IsNullOrWhiteSpace(item.imagestring))
                                {
                                    // imagestring holds the picture bytes as Base64. Malformed
                                    // Base64 throws FormatException, which ends the whole run
                                    // through the outer catch.
                                    byte[] imageData = Convert.FromBase64String(item.imagestring);
                                    // Image.GetInstance detects the picture format from the bytes
                                    // themselves. Any format iTextSharp can read may therefore be
                                    // stored in imagestring without naming its type.
                                    iTextSharp.text.Image image = iTextSharp.text.Image.GetInstance(imageData);
                                    // ScaleAbsolute replaces the fit computed on the line before.
                                    // The image therefore ends up exactly half the raw template
                                    // width by half the raw template height and may be stretched.
                                    // Example: imgwidth "200" and imgheight "100" give a 100 by 50
                                    // image. These raw values are not divided by dpi.
                                    image.ScaleToFit((Convert.ToSingle(item.imgwidth) / 2), Convert.ToSingle(item.imgheight) / 2f);
                                    image.ScaleAbsolute((Convert.ToSingle(item.imgwidth) / 2), Convert.ToSingle(item.imgheight) / 2f);
                                    // SetAbsolutePosition places the image's lower-left corner at
                                    // xpos, ypos in page units from the bottom-left of the label.
                                    // Rotation is set afterwards.
                                    image.SetAbsolutePosition(xpos, ypos);
                                    // A blank orientation means no rotation; any other value must
                                    // parse as a number.
                                    image.RotationDegrees = item.orientation != "" ? Convert.ToSingle(item.orientation) : 0;
                                    // AddImage on the direct content needs the absolute position
                                    // set first. iTextSharp does not place a direct-content image
                                    // that has no position.
                                    cb.AddImage(image);
                                }
                                else
                                {
                                    // Used when an image element has neither a binding nor
                                    // embedded data. Unlike embedded and bound images, this one is
                                    // drawn at the full raw width and height, not half.
                                    iTextSharp.text.Image DefaultImage = iTextSharp.text.Image.GetInstance(Environment.ExpandEnvironmentVariables("%appdata%\\QuickBooks Label Connector\\Images\\default.png"));
                                    // If default.png is missing from the Images folder,
                                    // GetInstance on the line above throws. This branch has no
                                    // inner try, so the whole run ends through the outer catch.
                                    // The size here is the raw template width and height.
                                    DefaultImage.ScaleToFit((Convert.ToSingle(item.imgwidth)), Convert.ToSingle((item.imgheight)));
                                    DefaultImage.ScaleAbsolute((Convert.ToSingle(item.imgwidth)), Convert.ToSingle((item.imgheight)));
                                    DefaultImage.SetAbsolutePosition(xpos, ypos);
                                    DefaultImage.RotationDegrees = item.orientation != "" ? Convert.ToSingle(item.orientation) : 0;
                                    cb.AddImage(DefaultImage);
                                }
                            }
                            else
                            {
                                // The try turns a null datasource or dictionary into an empty file
                                // name, so the run continues instead of ending.
                                try
                                {
                                    // fvalue receives the dictionary value through TryGetValue.
                                    // Because ContainsKey is checked first, each TryGetValue below
                                    // finds its key, although the stored value itself may be null.
                                    string fvalue = string.Empty;
                                    // Bound images take their file name only from the custom field
                                    // dictionary, never from invoice line properties. Keys are
                                    // looked up trimmed and upper-cased, so the caller must store
                                    // them upper-cased unless the dictionary ignores case.
                                    // datasourcetext is tried first, then datasource.
                                    if (lobjDataExtension.ContainsKey(item.datasourcetext.Trim().ToUpper()))
                                    {
                                        lobjDataExtension.TryGetValue(item.datasourcetext.Trim().ToUpper(), out fvalue);
                                        // fieldText now holds the stored file name. It is
                                        // concatenated into the path below as text, and a null
                                        // value adds nothing.
                                        fieldText = fvalue;
                                    }
                                    else if (lobjDataExtension.ContainsKey(item.datasource.Trim().ToUpper()))
                                    {
                                        lobjDataExtension.TryGetValue(item.datasource.Trim().ToUpper(), out fvalue);
                                        fieldText = fvalue;
                                    }
                                    else { fieldText = string.Empty; }
                                }
                                catch (Exception)
                                {
                                    fieldText = string.Empty;
                                }
                                // The file name found above is joined to the configured image
                                // folder. An empty name yields the folder path itself, which
                                // File.Exists rejects, so nothing is drawn.
                                string ImagePath = objcls.GetLabelConfigSettings("SelectedCustomImageDirectoryPath").ToString();
                                string ImageExcelPath = ImagePath + "\\" + fieldText;
                                // A SOSyncExcelData value of "1" moves the image lookup to the
                                // folder of the file named by SelectedExcelDirectoryPath. Any
                                // other value keeps the folder from
                                // SelectedCustomImageDirectoryPath.
                                if (objcls.GetLabelConfigSettings("SOSyncExcelData").ToString() == "1")
                                {

                                    if (objcls.GetLabelConfigSettings("SelectedExcelDirectoryPath").ToString() != "" && objcls.GetLabelConfigSettings("SelectedExcelDirectoryPath").ToString() != "")
                                    {
                                        // This setting names a file, and GetDirectoryName keeps
                                        // only its folder, so images are looked up next to that
                                        // file. A folder path without a trailing separator would
                                        // resolve to its parent folder instead.
                                        ImagePath = objcls.GetLabelConfigSettings("SelectedExcelDirectoryPath").ToString();
                                        if (ImagePath != null && ImagePath != "")
                                        {
                                            string strpath = Path.GetDirectoryName(ImagePath);
                                            // The file name from the dictionary stays as it is.
                                            // Only the folder part differs between the two
                                            // settings, so the same key works with either folder.
                                            ImageExcelPath = strpath + "\\" + fieldText;
                                        }
                                    }
                                }
                                // A missing file draws nothing; this branch never falls back to
                                // the default picture.
                                if (File.Exists(ImageExcelPath))
                                {
                                    // ExpandEnvironmentVariables lets the configured folder or the
                                    // stored file name contain variables such as %appdata%. They
                                    // are expanded before the file is opened.
                                    iTextSharp.text.Image image = iTextSharp.text.Image.GetInstance(Environment.ExpandEnvironmentVariables(ImageExcelPath));
                                    image.ScaleToFit((Convert.ToSingle(item.imgwidth) / 2), Convert.ToSingle(item.imgheight) / 2f);
                                    // ScaleAbsolute after ScaleToFit decides the final size. As
                                    // for embedded images, that is half the raw template width by
                                    // half the raw template height, with no dpi conversion.
                                    image.ScaleAbsolute((Convert.ToSingle(item.imgwidth) / 2), Convert.ToSingle(item.imgheight) / 2f);
                                    image.SetAbsolutePosition(xpos, ypos);
                                    image.RotationDegrees = item.orientation != "" ? Convert.ToSingle(item.orientation) : 0;
                                    cb.AddImage(image);
                                }
                            }

                        }
                        else
                        {
                            // fieldtype is compared trimmed and lower-cased. Anything other than
                            // image, line or barcode falls to the text branch, including a blank
                            // fieldtype.
                            if (item.fieldtype.ToLower().Trim() == "barcode")
                            {

                                #region Barcode Code
                                // Barcode type names are compared in lower case. An unknown type
                                // draws nothing for the element.
                                if (item.barcodetype.ToString().ToLower() == "code128")
                                {
                                    // There is one barcode object per element, and Code is
                                    // overwritten for every row in objdatasource, so only the last
                                    // row's value is encoded. With no rows, Code is never set and
                                    // the empty-code check below skips the element.
                                    Barcode128 code128 = new Barcode128();
                                    // The row loop runs once per entry in objdatasource. Each pass
                                    // resolves the value afresh and overwrites code128.Code, and
                                    // the barcode image is built once after the loop ends.
                                    for (int i = 0; i < objdatasource.Count; i++)
                                    {
                                        fieldvalue = string.Empty;
                                        // This builder is created inside the row loop. In the
                                        // delimited path the joined value therefore holds only the
                                        // current row's sources, unlike the QR and Data Matrix
                                        // blocks, where one builder is shared by all rows.
                                        StringBuilder sb = new StringBuilder();
                                        // A delimiter means the element combines several sources.
                                        // datasource lists their names separated by the delimiter,
                                        // and their non-empty values are joined with that same
                                        // delimiter.
                                        if (!string.IsNullOrEmpty(item.delimiter))
                                        {
                                            lstdelimiter = new List<string>();
                                            // indexing counts the Static1 sources already used in
                                            // this row, so the nth Static1 source takes the nth
                                            // static entry.
                                            int indexing = 0;
                                            // dlimiter keeps the original delimiter text. The
                                            // joined value therefore uses the delimiter from the
                                            // template, not the '~' used for splitting.
                                            string dlimiter = item.delimiter;
                                            // The delimiter is swapped for '~' before splitting,
                                            // so it may be longer than one character. A source
                                            // name that contains '~' is split there as well.
                                            // Example: datasource "Rate|Qty" with delimiter "|"
                                            // gives "Rate" and "Qty".
                                            string input = item.datasource.Replace(item.delimiter, "~");
                                            lstdelimiter = input.Split('~').ToList<string>();
                                            // Sources are resolved in the order they appear in
                                            // datasource, and the joined value keeps that order.
                                            // Example: datasource "Qty|Rate" puts the quantity
                                            // before the rate.
                                            foreach (string s in lstdelimiter)
                                            {
                                                // prop is null for names that are not line
                                                // properties, such as keywords and custom fields.
                                                // The keyword checks below run first. For a custom
                                                // field, prop.GetValue throws NullReferenceException
                                                // and the catch performs the dictionary lookup, so
                                                // the catch is the normal path for custom fields.
                                                PropertyInfo prop = objType.GetProperty(s.ToString().Replace(Environment.NewLine, string.Empty).Trim());
                                                #region trycatch

                                                try
                                                {
                                                    // The keyword checks compare the untrimmed name,
                                                    // while the property lookup above trims it. A
                                                    // keyword written with surrounding spaces is
                                                    // therefore treated as a property or custom field
                                                    // name.
                                                    if (s.ToString().ToLower() == "static")
                                                    {
                                                        // static returns the element's testdata text. The
                                                        // value is the same for every row and does not
                                                        // depend on any line property.
                                                        fieldText = item.testdata.ToString();
                                                    }
                                                    else if (s.ToString().ToLower() == "Static1".ToLower())
                                                    {
                                                        // Static entries live in datasourcetext, split by
                                                        // the same delimiter. An entry counts only if it
                                                        // contains '∬', and its value is the text after the
                                                        // first '∬'. Example: datasource
                                                        // "Static1|Rate|Static1" with datasourcetext
                                                        // "Static1∬Lot|Rate|Static1∬Box" gives "Lot" for the
                                                        // first Static1 and "Box" for the second.
                                                        string input1 = item.datasourcetext.Replace(item.delimiter, "~");
                                                        List<string> sdata = input1.Split('~').ToList<string>();

                                                        // idx counts only entries that contain '∬'. Plain
                                                        // entries such as Rate in the Static1 example do not
                                                        // shift the numbering of static entries.
                                                        int idx = 0;
                                                        foreach (string sd in sdata)
                                                        {
                                                            string[] s3 = sd.Split('∬');
                                                            if (s3.Length > 1)
                                                            {
                                                                // indexing lives for one row. It grows across the
                                                                // sources of that row and restarts at 0 in the next
                                                                // row, so every row maps its Static1 sources to
                                                                // static entries the same way.
                                                                if (idx == indexing)
                                                                {
                                                                    fieldText = s3[1];
                                                                    indexing++;
                                                                    // The first matching entry ends the search. If
                                                                    // datasourcetext has fewer '∬' entries than there
                                                                    // are Static1 sources, no entry matches the later
                                                                    // ones and fieldText is left as it was.
                                                                    break;
                                                                }
                                                                idx++;
                                                            }
                                                        }
                                                    }
                                                    else if (s.ToString().ToLower() == "TimeStamp".ToLower())
                                                    {
                                                        // The format comes from ModGlobal.TimeStamp. An
                                                        // invalid format string throws FormatException, and
                                                        // the catch then tries the custom fields.
                                                        fieldText = DateTime.Now.ToString(ModGlobal.TimeStamp);
                                                    }
                                                    else if (s.ToString().ToLower() == "DateStamp".ToLower())
                                                    {
                                                        DateTime now1 = DateTime.Now;
                                                        // DateShift days are added before formatting, so a
                                                        // negative value prints an earlier date.
                                                        now1 = now1.AddDays(ModGlobal.DateShift);
                                                        // Unlike TimeStamp, this uses ModGlobal.DataStamp as
                                                        // the format. The date is shifted by DateShift days
                                                        // first, and the time of day is kept.
                                                        fieldText = now1.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                    }
                                                    else if (s.ToString().ToLower() == "Item Name/Number".ToLower() && objcls.GetLabelConfigSettings("SubItemOfBarcode") == "1" && !string.IsNullOrEmpty(((ALLALIO.clsInvoiceLine)objdatasource[i]).SubItemof))
                                                    {
                                                        // With SubItemOfBarcode set to "1", an item that has
                                                        // a SubItemof value is written as that value, a
                                                        // colon, and the full name. Example: "Tools" and
                                                        // "Hammer" give "Tools:Hammer". Without a SubItemof
                                                        // value, the name is resolved like any other source.
                                                        fieldText = ((ALLALIO.clsInvoiceLine)objdatasource[i]).SubItemof.ToString() + ":" + ((ALLALIO.clsInvoiceLine)objdatasource[i]).InvoiceLineItemRefFullName.ToString();
                                                    }
                                                    else
                                                    {
                                                        // The cast throws InvalidCastException if a row is
                                                        // not a clsInvoiceLine. Like a missing property,
                                                        // that leads to the custom field lookup.
                                                        fieldText = prop.GetValue((ALLALIO.clsInvoiceLine)objdatasource[i], null);
                                                    }
                                                }
                                                catch (Exception)
                                                {
                                                    // Cleared first, so a failed lookup leaves an empty
                                                    // value rather than the value of the previous
                                                    // source.
                                                    fieldText = string.Empty;
                                                    // The nested try guards the dictionary lookups. A
                                                    // null lobjDataExtension or a null datasource throws
                                                    // here, and the inner catch leaves the value empty,
                                                    // so one bad source does not stop the element.
                                                    try
                                                    {
                                                        string nvalue = string.Empty;
                                                        // The source's own name is tried as a key first,
                                                        // then the element's whole datasource string.
                                                        if (lobjDataExtension.ContainsKey(s.Trim().ToUpper()))
                                                        {
                                                            // The stored value may be null. Convert.ToString
                                                            // below then turns it into an empty string, so the
                                                            // source is skipped like an empty one.
                                                            lobjDataExtension.TryGetValue(s.Trim().ToUpper(), out nvalue);
                                                            fieldText = nvalue;
                                                        }
                                                        else if (lobjDataExtension.ContainsKey(item.datasource.Trim().ToUpper()))
                                                        {
                                                            // The fallback key is the element's whole datasource
                                                            // string, trimmed and upper-cased. Example: a key
                                                            // "RATE|QTY" gives the same value to every source in
                                                            // that list that has no value of its own.
                                                            lobjDataExtension.TryGetValue(item.datasource.Trim().ToUpper(), out nvalue);
                                                            fieldText = nvalue;
                                                        }
                                                    }
                                                    catch (Exception)
                                                    {
                                                        fieldText = string.Empty;
                                                    }
                                                }
                                                #endregion
                                                // Empty values are skipped, so no doubled delimiters
                                                // appear in the result.
                                                if (!string.IsNullOrEmpty(Convert.ToString(fieldText)))
                                                {
                                                    // Each kept value is followed by the delimiter, so a
                                                    // non-empty builder always ends with exactly one
                                                    // delimiter. The trim below relies on that.
                                                    sb.Append(fieldText); sb.Append(dlimiter);
                                                }
                                            }
                                            // If every source was empty, fieldText is not
                                            // reassigned here. It then holds the last source's
                                            // empty or null value, and the empty-code check after
                                            // the loop skips the barcode.
                                            if (sb.Length != 0)
                                            {
                                                // Drops the trailing delimiter. Example: "12" and
                                                // "Box" with "|" build "12|Box|", which becomes
                                                // "12|Box".
                                                fieldText = sb.ToString().Remove(sb.Length - item.delimiter.Length, item.delimiter.Length);
                                                // "∬∬" is removed and "--" becomes a space only
                                                // after joining, so these replacements apply across
                                                // source boundaries as well.
                                                fieldText = fieldText.ToString().Replace("∬∬", "");
                                                fieldText = fieldText.ToString().Replace("--", " ");
                                            }
                                        }
                                        else
                                        {
                                            // Single-source path: datasourcetext alone names the
                                            // source. The same keywords apply as above, except
                                            // Static1.
                                            PropertyInfo prop = objType.GetProperty(item.datasourcetext.ToString().Replace(Environment.NewLine, string.Empty).Trim());
                                            #region trycatch
                                            // The single-source path reads datasourcetext only.
                                            // datasource is used just as the second custom field
                                            // key in the catch.
                                            try
                                            {
                                                // Keywords are compared against the lower-cased
                                                // datasourcetext without trimming. The property
                                                // lookup above trims it and removes line breaks, so
                                                // " static" is looked up as a property or a custom
                                                // field instead.
                                                if (item.datasourcetext.ToString().ToLower() == "static")
                                                {
                                                    fieldText = item.testdata.ToString();
                                                }
                                                else if (item.datasourcetext.ToString().ToLower() == "TimeStamp".ToLower())
                                                {
                                                    fieldText = DateTime.Now.ToString(ModGlobal.TimeStamp);
                                                }
                                                else if (item.datasourcetext.ToString().ToLower() == "DateStamp".ToLower())
                                                {
                                                    DateTime now1 = DateTime.Now;
                                                    now1 = now1.AddDays(ModGlobal.DateShift);
                                                    fieldText = now1.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                }
                                                else if (item.datasourcetext.ToString().ToLower() == "salesprice")
                                                {
                                                    // Sales price gets two decimals and group separators
                                                    // in the current culture. Example: 1234.5 becomes
                                                    // "1,234.50" under an English culture. A value that
                                                    // does not parse is kept as text. A null value
                                                    // throws and falls through to the custom field
                                                    // lookup.
                                                    fieldText = prop.GetValue((ALLALIO.clsInvoiceLine)objdatasource[i], null);
                                                    bool iref = Double.TryParse(fieldText.ToString(), out nValue);
                                                    if (iref == true) { val = Convert.ToDouble(fieldText.ToString()); fieldText = val.ToString("N2"); } else { fieldText = fieldText.ToString(); }
                                                }
                                                else if (item.datasourcetext.ToString().ToLower() == "InvoiceLineItemRefFullName".ToLower() && objcls.GetLabelConfigSettings("SubItemOfBarcode") == "1" && !string.IsNullOrEmpty(((ALLALIO.clsInvoiceLine)objdatasource[i]).SubItemof))
                                                {
                                                    // In the single-source path the trigger is the
                                                    // property name InvoiceLineItemRefFullName, compared
                                                    // without regard to case, rather than the display
                                                    // name "Item Name/Number" that the delimited path
                                                    // uses.
                                                    fieldText = ((ALLALIO.clsInvoiceLine)objdatasource[i]).SubItemof.ToString() + ":" + ((ALLALIO.clsInvoiceLine)objdatasource[i]).InvoiceLineItemRefFullName.ToString();
                                                }
                                                else
                                                {
                                                    // prop is null when datasourcetext names no public
                                                    // property of the line type. GetValue then throws,
                                                    // and the catch tries the custom fields. An
                                                    // exception from the property getter itself is
                                                    // caught the same way.
                                                    fieldText = prop.GetValue((ALLALIO.clsInvoiceLine)objdatasource[i], null);
                                                }
                                            }
                                            catch (Exception)
                                            {
                                                fieldText = string.Empty;
                                                try
                                                {
                                                    string nvalue = string.Empty;
                                                    // datasourcetext is tried as a key first, then
                                                    // datasource. Both are trimmed and upper-cased, so
                                                    // the dictionary keys must be stored upper-cased
                                                    // unless the dictionary ignores case.
                                                    if (lobjDataExtension.ContainsKey(item.datasourcetext.Trim().ToUpper()))
                                                    {
                                                        lobjDataExtension.TryGetValue(item.datasourcetext.Trim().ToUpper(), out nvalue);
                                                        fieldText = nvalue;
                                                    }
                                                    else if (lobjDataExtension.ContainsKey(item.datasource.Trim().ToUpper()))
                                                    {
                                                        lobjDataExtension.TryGetValue(item.datasource.Trim().ToUpper(), out nvalue);
                                                        fieldText = nvalue;
                                                    }
                                                }
                                                catch (Exception)
                                                {
                                                    fieldText = string.Empty;
                                                }
                                            }
                                            #endregion


                                        }

                                        // Formatting a second time changes nothing. An "N2" string
                                        // parses back to the same number in the same culture.
                                        if (item.datasourcetext.ToLower().Trim() == "salesprice" & fieldText != null)
                                        {
                                            if (Double.TryParse(fieldText.ToString(), out nValue))
                                            { code128.Code = (Convert.ToDouble(fieldText.ToString())).ToString("N2"); }
                                            else
                                            { code128.Code = fieldText != null ? fieldText.ToString() : string.Empty; }
                                        }
                                        else
                                        { code128.Code = fieldText != null ? fieldText.ToString() : string.Empty; }
                                    }
                                    // These settings apply once after the row loop, to whatever
                                    // Code the last row left. They do not change which value is
                                    // encoded.
                                    code128.StartStopText = false;
                                    code128.CodeType = Barcode.EAN13;
                                    code128.ChecksumText = true;
                                    code128.GenerateChecksum = true;
                                    code128.Extended = true;
                                    // Any failure while building or placing the barcode skips only
                                    // this element. The other elements and the PDF continue.
                                    try
                                    {
                                        // An empty code draws nothing.
                                        if (code128.Code != null && code128.Code != string.Empty)
                                        {
                                            // The printed text under the bars is hidden when the
                                            // font size is 0 or barcharvisible is false.
                                            // barcharvisible must read "true" or "false" in any
                                            // letter case. Any other string, including an empty
                                            // one, throws FormatException, and the empty catch
                                            // then skips the whole barcode.
                                            if (fSize == 0 || !Convert.ToBoolean(item.barcharvisible))
                                            { code128.Font = null; }
                                            else
                                            {
                                                // DataCharView 0 gives a zero or negative baseline,
                                                // which iTextSharp uses to put the text above the
                                                // bars. Any other whole number puts it fSize below.
                                                // The upward distance uses integer division: fSize
                                                // 10 or 9 gives -2, and fSize 3 gives 0.
                                                // DataCharView must be a whole-number string.
                                                if (Convert.ToInt32(item.DataCharView) == 0)
                                                {
                                                    code128.Baseline = Convert.ToSingle((-(Convert.ToInt32(fSize) / 4)));
                                                }
                                                else
                                                { code128.Baseline = Convert.ToSingle(fSize); }
                                                // Values 0, 1 and 2 select left, centre and right
                                                // alignment. Any other whole number centres the
                                                // text.
                                                switch (Convert.ToInt32(item.DataCharAlign))
                                                {
                                                    // DataCharAlign must be whole-number text. A blank
                                                    // or decimal value throws, and the empty catch
                                                    // further down skips the whole barcode, not just the
                                                    // alignment.
                                                    case 0:
                                                        code128.TextAlignment = Element.ALIGN_LEFT;
                                                        break;
                                                    case 1:
                                                        code128.TextAlignment = Element.ALIGN_CENTER;
                                                        break;
                                                    case 2:
                                                        code128.TextAlignment = Element.ALIGN_RIGHT;
                                                        break;
                                                    default:
                                                        code128.TextAlignment = Element.ALIGN_CENTER;
                                                        break;
                                                }

                                                // Helvetica is a standard PDF font, so no font file
                                                // is needed. Only characters in the Windows Latin 1
                                                // code page can be shown.
                                                code128.Font = BaseFont.CreateFont(BaseFont.HELVETICA, BaseFont.CP1252, false);
                                                // Size sets the font size of the printed text to the
                                                // same fSize used for the baseline, so text size and
                                                // gap scale together.
                                                code128.Size = fSize;
                                            }
                                            // X is the width of the narrowest bar, taken from the
                                            // raw template width without dpi conversion. The total
                                            // image width therefore grows with the length of the
                                            // code.
                                            code128.X = Convert.ToSingle(item.imgwidth);
                                            // CreateImageWithBarcode draws the bars and text into
                                            // a template on cb and wraps it as an image. Passing
                                            // black for both colours makes bars and text black.
                                            iTextSharp.text.Image image = code128.CreateImageWithBarcode(cb, iTextSharp.text.BaseColor.BLACK, iTextSharp.text.BaseColor.BLACK);
                                            // Keeps the generated width and sets the height to the
                                            // converted imgheight. Example: imgheight "0.5" gives
                                            // bars about 48 high. A blank imgheight gives a height
                                            // of 0.
                                            image.ScaleAbsolute(image.Width, (float)imgheight);
                                            // LabelAlign "1" centres the barcode on the page.
                                            // Example: a 384-wide page and a 120-wide image give x
                                            // = 132. At 90 and 270 degrees the image runs
                                            // vertically, so its width is centred against the page
                                            // height instead. In this mode the orientation must
                                            // parse as a number; otherwise the empty catch skips
                                            // the barcode.
                                            if (item.LabelAlign == "1")
                                            {
                                                // orientation is compared as a number, so "90" and
                                                // "90.0" both match. In centred mode any value other
                                                // than 0, 90, 180 and 270 falls back to the template
                                                // position.
                                                if (Convert.ToSingle(item.orientation) == 0) //Horizontal
                                                {
                                                    image.SetAbsolutePosition((xposition / 2 - image.Width / 2), ypos);
                                                }
                                                else if (Convert.ToSingle(item.orientation) == 90) //90 Degree Print
                                                {
                                                    // At 90 degrees xpos is kept, and the start point is
                                                    // placed half the image width below the page's
                                                    // vertical middle. Example: a page 192 high and a
                                                    // 100-wide image give 46.
                                                    image.SetAbsolutePosition(xpos, (yposition / 2 - image.Width / 2));
                                                }
                                                else if (Convert.ToSingle(item.orientation) == 180) //Horizontal Upside Down
                                                {
                                                    // 180 is centred like 0, because the upside-down
                                                    // code still runs across the page. Only its rotation
                                                    // differs.
                                                    image.SetAbsolutePosition((xposition / 2 - image.Width / 2), ypos);
                                                }
                                                else if (Convert.ToSingle(item.orientation) == 270) //270 Degree Print
                                                {
                                                    image.SetAbsolutePosition(xpos, (yposition / 2 - image.Width / 2));
                                                }
                                                else
                                                {
                                                    // Centred mode with any other angle, for example 45,
                                                    // uses the template position unchanged.
                                                    image.SetAbsolutePosition(xpos, ypos);
                                                }
                                            }
                                            else
                                            {
                                                image.SetAbsolutePosition(xpos, ypos);
                                            }
                                            image.RotationDegrees = item.orientation != "" ? Convert.ToSingle(item.orientation) : 0;
                                            // Adding the image is the last step. A throw before
                                            // this point leaves nothing on the page for this
                                            // element and lets the other elements continue.
                                            cb.AddImage(image);
                                        }
                                    }
                                    catch (Exception)
                                    {

                                    }
                                }
                                #endregion


                                #region QRCode Code
                                else if (item.barcodetype.ToString().ToLower() == "qrcode")
                                {
                                    // strdataqrcode starts empty. If no row produces a value it
                                    // stays empty, and the whitespace check below skips the QR
                                    // code.
                                    string strdataqrcode = string.Empty;

                                    // Unlike the Code 128 and Code 39 blocks, this builder is
                                    // shared by all rows. In the delimited path the QR text
                                    // therefore holds every row's values, with rows joined by the
                                    // delimiter too. Example: two rows with "A","B" and "C","D"
                                    // and a "|" delimiter give "A|B|C|D". The single-source path
                                    // keeps only the last row.
                                    StringBuilder sb = new StringBuilder();
                                    // The row loop only gathers text. The QR image is built once
                                    // after the loop, from whatever strdataqrcode holds then.
                                    for (int i = 0; i < objdatasource.Count; i++)
                                    {

                                        if (!string.IsNullOrEmpty(item.delimiter))
                                        {
                                            lstdelimiter = new List<string>();
                                            // indexing restarts for each row, so Static1 entries
                                            // map the same way in every row even though the
                                            // builder keeps growing.
                                            int indexing = 0;
                                            string dlimiter = item.delimiter;
                                            string input = item.datasource.Replace(item.delimiter, "~");
                                            lstdelimiter = input.Split('~').ToList<string>();
                                            foreach (string s in lstdelimiter)
                                            {
                                                PropertyInfo prop = objType.GetProperty(s.ToString().Replace(Environment.NewLine, string.Empty).Trim());
                                                #region trycatch

                                                try
                                                {
                                                    if (s.ToString().ToLower() == "static")
                                                    {
                                                        fieldText = item.testdata.ToString();
                                                    }
                                                    else if (s.ToString().ToLower() == "Static1".ToLower())
                                                    {
                                                        string input1 = item.datasourcetext.Replace(item.delimiter, "~");
                                                        List<string> sdata = input1.Split('~').ToList<string>();

                                                        int idx = 0;
                                                        foreach (string sd in sdata)
                                                        {
                                                            string[] s3 = sd.Split('∬');
                                                            if (s3.Length > 1)
                                                            {
                                                                if (idx == indexing)
                                                                {
                                                                    fieldText = s3[1];
                                                                    indexing++;
                                                                    break;
                                                                }
                                                                idx++;
                                                            }
                                                        }
                                                    }
                                                    else if (s.ToString().ToLower() == "timestamp")
                                                    {
                                                        fieldText = DateTime.Now.ToString(ModGlobal.TimeStamp);
                                                    }
                                                    else if (s.ToString().ToLower() == "DateStamp".ToLower())
                                                    {
                                                        DateTime now1 = DateTime.Now;
                                                        now1 = now1.AddDays(ModGlobal.DateShift);
                                                        fieldText = now1.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                    }
                                                    else if (s.ToString().ToLower() == "Item Name/Number".ToLower() && objcls.GetLabelConfigSettings("SubItemOfBarcode") == "1" && !string.IsNullOrEmpty(((ALLALIO.clsInvoiceLine)objdatasource[i]).SubItemof))
                                                    {
                                                        fieldText = ((ALLALIO.clsInvoiceLine)objdatasource[i]).SubItemof.ToString() + ":" + ((ALLALIO.clsInvoiceLine)objdatasource[i]).InvoiceLineItemRefFullName.ToString();
                                                    }
                                                    else
                                                    {
                                                        // A missing property throws on this line, before the
                                                        // append below. The append is therefore skipped and
                                                        // control goes to the catch.
                                                        fieldText = prop.GetValue((ALLALIO.clsInvoiceLine)objdatasource[i], null);
                                                    }
                                                    // Here a value is appended inside the try, straight
                                                    // after it is resolved.
                                                    if (!string.IsNullOrEmpty(Convert.ToString(fieldText)))
                                                    {
                                                        sb.Append(fieldText); sb.Append(dlimiter);
                                                    }
                                                }
                                                catch (Exception)
                                                {
                                                    // Unlike the Code 128 block, only the source's own
                                                    // name is tried as a key here, and a missing key
                                                    // appends nothing.
                                                    try
                                                    {
                                                        string nvalue = string.Empty;
                                                        // The key is the trimmed, upper-cased source name.
                                                        // fieldText is not cleared on this path, so a
                                                        // missing key leaves it holding the previous value
                                                        // without appending anything.
                                                        if (lobjDataExtension.ContainsKey(s.ToString().Trim().ToUpper()))
                                                        {
                                                            lobjDataExtension.TryGetValue(s.ToString().Trim().ToUpper(), out nvalue);
                                                            fieldText = nvalue;
                                                            if (!string.IsNullOrEmpty(Convert.ToString(fieldText)))
                                                            {
                                                                sb.Append(fieldText); sb.Append(dlimiter);
                                                            }
                                                        }
                                                    }
                                                    catch (Exception)
                                                    {
                                                        fieldText = string.Empty;
                                                    }
                                                }
                                                #endregion
                                            }
                                            // Because sb is shared, this condition holds on every
                                            // row after the first value was added, and
                                            // strdataqrcode is rebuilt from the whole builder each
                                            // time. The last row's rebuild is the one that is
                                            // encoded.
                                            if (sb.Length != 0)
                                            {
                                                // Trims the last delimiter and removes "∬∬" as in
                                                // the Code 128 block.
                                                strdataqrcode = sb.ToString().Remove(sb.Length - dlimiter.Length, dlimiter.Length).Replace("∬∬", "");
                                                strdataqrcode = strdataqrcode.Replace("--", " ");
                                            }
                                        }
                                        else
                                        {
                                            PropertyInfo prop = objType.GetProperty(item.datasourcetext.ToString().Replace(Environment.NewLine, string.Empty).Trim());
                                            #region trycatch
                                            try
                                            {
                                                if (item.datasourcetext.ToString().ToLower() == "static")
                                                {
                                                    fieldText = item.testdata.ToString();
                                                }
                                                else if (item.datasourcetext.ToString().ToLower() == "TimeStamp".ToLower())
                                                {
                                                    fieldText = DateTime.Now.ToString(ModGlobal.TimeStamp);
                                                }
                                                else if (item.datasourcetext.ToString().ToLower() == "DateStamp".ToLower())
                                                {
                                                    DateTime now1 = DateTime.Now;
                                                    now1 = now1.AddDays(ModGlobal.DateShift);
                                                    fieldText = now1.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                }
                                                else if (item.datasourcetext.ToString().ToLower() == "salesprice")
                                                {
                                                    // Sales price gets the same N2 formatting as in the
                                                    // Code 128 block. This block has no second
                                                    // formatting step after the loop.
                                                    fieldText = prop.GetValue((ALLALIO.clsInvoiceLine)objdatasource[i], null);
                                                    bool iref = Double.TryParse(fieldText.ToString(), out nValue);
                                                    if (iref == true) { val = Convert.ToDouble(fieldText.ToString()); fieldText = val.ToString("N2"); } else { fieldText = fieldText.ToString(); }
                                                }
                                                else if (item.datasourcetext.ToString().ToLower() == "InvoiceLineItemRefFullName".ToLower() && objcls.GetLabelConfigSettings("SubItemOfBarcode") == "1" && !string.IsNullOrEmpty(((ALLALIO.clsInvoiceLine)objdatasource[i]).SubItemof))
                                                {
                                                    fieldText = ((ALLALIO.clsInvoiceLine)objdatasource[i]).SubItemof.ToString() + ":" + ((ALLALIO.clsInvoiceLine)objdatasource[i]).InvoiceLineItemRefFullName.ToString();
                                                }
                                                else
                                                {
                                                    fieldText = prop.GetValue((ALLALIO.clsInvoiceLine)objdatasource[i], null);
                                                }
                                            }
                                            catch (Exception)
                                            {
                                                fieldText = string.Empty;
                                                try
                                                {
                                                    string nvalue = string.Empty;
                                                    if (lobjDataExtension.ContainsKey(item.datasourcetext.Trim().ToUpper()))
                                                    {
                                                        lobjDataExtension.TryGetValue(item.datasourcetext.Trim().ToUpper(), out nvalue);
                                                        fieldText = nvalue;
                                                    }
                                                    else if (lobjDataExtension.ContainsKey(item.datasource.Trim().ToUpper()))
                                                    {
                                                        lobjDataExtension.TryGetValue(item.datasource.Trim().ToUpper(), out nvalue);
                                                        fieldText = nvalue;
                                                    }
                                                }
                                                catch (Exception)
                                                {
                                                    fieldText = string.Empty;
                                                }
                                            }
                                            #endregion

                                            // The single-source path keeps only the last row's
                                            // value.
                                            strdataqrcode = Convert.ToString(fieldText);

                                        }
                                    }
                                    try
                                    {
                                        // White space alone counts as empty here, a stricter test
                                        // than the Code 128 check, which only rejects null and
                                        // empty codes.
                                        if (!string.IsNullOrWhiteSpace(strdataqrcode))
                                        {
                                            // The requested size is the raw width plus 0.25,
                                            // converted with dpi and rounded. Example: imgwidth
                                            // "1" gives 1.25 / 0.010416 ≈ 120.01, so 120. Decimal
                                            // rounding goes to even, so an exact .5 rounds to the
                                            // even neighbour. The same value is passed for width
                                            // and height, so the request is square.
                                            constantPadding = Convert.ToDouble(item.imgwidth) + 0.25;
                                            double? dpixpos = (item.imgwidth != "") ? constantPadding / dpi : 0;
                                            barcodeImgWidth = Convert.ToInt32(Math.Round(Convert.ToDecimal(dpixpos)));
                                            // The single-source path arrives here without any
                                            // cleanup, so "∬∬" and "--" are handled again here for
                                            // both paths.
                                            strdataqrcode = strdataqrcode.Replace("∬∬", "");
                                            strdataqrcode = strdataqrcode.Replace("--", " ");
                                            // The last argument passes no encoding hints, so
                                            // iTextSharp's default QR settings apply to the text.
                                            BarcodeQRCode cbQRcode = new BarcodeQRCode(strdataqrcode, barcodeImgWidth, barcodeImgWidth, null);
                                            // The image is placed at its generated size and is not
                                            // scaled to the template height.
                                            iTextSharp.text.Image QrcodeImage = cbQRcode.GetImage();
                                            // Same centring rules as in the Code 128 block, using
                                            // the QR image width.
                                            if (item.LabelAlign == "1")
                                            {
                                                if (Convert.ToSingle(item.orientation) == 0) //Horizontal
                                                {
                                                    QrcodeImage.SetAbsolutePosition((xposition / 2 - QrcodeImage.Width / 2), ypos);
                                                }
                                                else if (Convert.ToSingle(item.orientation) == 90) //90 Degree Print
                                                {
                                                    QrcodeImage.SetAbsolutePosition(xpos, (yposition / 2 - QrcodeImage.Width / 2));
                                                }
                                                else if (Convert.ToSingle(item.orientation) == 180) //Horizontal Upside Down
                                                {
                                                    QrcodeImage.SetAbsolutePosition((xposition / 2 - QrcodeImage.Width / 2), ypos);
                                                }
                                                else if (Convert.ToSingle(item.orientation) == 270) //270 Degree Print
                                                {
                                                    QrcodeImage.SetAbsolutePosition(xpos, (yposition / 2 - QrcodeImage.Width / 2));
                                                }
                                                else
                                                {
                                                    QrcodeImage.SetAbsolutePosition(xpos, ypos);
                                                }
                                            }
                                            else
                                            {
                                                QrcodeImage.SetAbsolutePosition(xpos, ypos);
                                            }
                                            QrcodeImage.RotationDegrees = item.orientation != "" ? Convert.ToSingle(item.orientation) : 0;
                                            cb.AddImage(QrcodeImage);
                                        }
                                    }
                                    catch (Exception)
                                    {

                                    }
                                }
                                #endregion

                                #region Data Matrix Code
                                else if (item.barcodetype.ToString().ToLower() == "datamatrix")
                                {
                                    // strdama starts empty. It is filled per row and encoded once
                                    // after the loop, like strdataqrcode.
                                    string strdama = string.Empty;
                                    // As in the QR block, this builder collects the values of
                                    // every row in the delimited path.
                                    StringBuilder sb = new StringBuilder();
                                    // One pass per row. In the delimited path the shared builder
                                    // collects every row's values, and in the single-source path
                                    // only the last row's value survives.
                                    for (int i = 0; i < objdatasource.Count; i++)
                                    {

                                        if (!string.IsNullOrEmpty(item.delimiter))
                                        {
                                            lstdelimiter = new List<string>();
                                            int indexing = 0;
                                            string dlimiter = item.delimiter;
                                            string input = item.datasource.Replace(item.delimiter, "~");
                                            lstdelimiter = input.Split('~').ToList<string>();
                                            foreach (string s in lstdelimiter)
                                            {
                                                PropertyInfo prop = objType.GetProperty(s.ToString().Replace(Environment.NewLine, string.Empty).Trim());
                                                #region trycatch

                                                try
                                                {
                                                    if (s.ToString().ToLower() == "static")
                                                    {
                                                        fieldText = item.testdata.ToString();
                                                    }
                                                    else if (s.ToString().ToLower() == "Static1".ToLower())
                                                    {
                                                        string input1 = item.datasourcetext.Replace(item.delimiter, "~");
                                                        List<string> sdata = input1.Split('~').ToList<string>();

                                                        int idx = 0;
                                                        foreach (string sd in sdata)
                                                        {
                                                            string[] s3 = sd.Split('∬');
                                                            if (s3.Length > 1)
                                                            {
                                                                if (idx == indexing)
                                                                {
                                                                    fieldText = s3[1];
                                                                    indexing++;
                                                                    break;
                                                                }
                                                                idx++;
                                                            }
                                                        }
                                                    }
                                                    else if (s.ToString().ToLower() == "timestamp")
                                                    {
                                                        fieldText = DateTime.Now.ToString(ModGlobal.TimeStamp);
                                                    }
                                                    else if (s.ToString().ToLower() == "DateStamp".ToLower())
                                                    {
                                                        DateTime now1 = DateTime.Now;
                                                        now1 = now1.AddDays(ModGlobal.DateShift);
                                                        fieldText = now1.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                    }
                                                    else if (s.ToString().ToLower() == "Item Name/Number".ToLower() && objcls.GetLabelConfigSettings("SubItemOfBarcode") == "1" && !string.IsNullOrEmpty(((ALLALIO.clsInvoiceLine)objdatasource[i]).SubItemof))
                                                    {
                                                        fieldText = ((ALLALIO.clsInvoiceLine)objdatasource[i]).SubItemof.ToString() + ":" + ((ALLALIO.clsInvoiceLine)objdatasource[i]).InvoiceLineItemRefFullName.ToString();
                                                    }
                                                    else
                                                    {
                                                        fieldText = prop.GetValue((ALLALIO.clsInvoiceLine)objdatasource[i], null);
                                                    }
                                                    if (!string.IsNullOrEmpty(Convert.ToString(fieldText)))
                                                    {
                                                        sb.Append(fieldText); sb.Append(dlimiter);
                                                    }
                                                }
                                                catch (Exception)
                                                {
                                                    try
                                                    {
                                                        string nvalue = string.Empty;
                                                        // As in the QR block, only the source's own name is
                                                        // tried as a key. fieldText is not cleared, and a
                                                        // missing key appends nothing.
                                                        if (lobjDataExtension.ContainsKey(s.ToString().Trim().ToUpper()))
                                                        {
                                                            lobjDataExtension.TryGetValue(s.ToString().Trim().ToUpper(), out nvalue);
                                                            fieldText = nvalue;
                                                            if (!string.IsNullOrEmpty(Convert.ToString(fieldText)))
                                                            {
                                                                sb.Append(fieldText); sb.Append(dlimiter);
                                                            }
                                                        }
                                                    }
                                                    catch (Exception)
                                                    {
                                                        fieldText = string.Empty;
                                                    }
                                                }
                                                #endregion
                                            }
                                            // As with the QR builder, the builder is shared, so
                                            // after the first value this is true on every row, and
                                            // strdama is rebuilt from all rows so far.
                                            if (sb.Length != 0)
                                            {
                                                // dlimiter and item.delimiter hold the same text, so
                                                // trimming by either length removes the same
                                                // trailing delimiter.
                                                strdama = sb.ToString().Remove(sb.Length - dlimiter.Length, dlimiter.Length);
                                                strdama = strdama.Replace("∬∬", "");
                                                strdama = strdama.Replace("--", " ");
                                            }
                                        }
                                        else
                                        {
                                            PropertyInfo prop = objType.GetProperty(item.datasourcetext.ToString().Replace(Environment.NewLine, string.Empty).Trim());
                                            #region trycatch
                                            try
                                            {
                                                if (item.datasourcetext.ToString().ToLower() == "static")
                                                {
                                                    fieldText = item.testdata.ToString();
                                                }
                                                else if (item.datasourcetext.ToString().ToLower() == "TimeStamp".ToLower())
                                                {
                                                    fieldText = DateTime.Now.ToString(ModGlobal.TimeStamp);
                                                }
                                                else if (item.datasourcetext.ToString().ToLower() == "DateStamp".ToLower())
                                                {
                                                    DateTime now1 = DateTime.Now;
                                                    now1 = now1.AddDays(ModGlobal.DateShift);
                                                    fieldText = now1.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                }
                                                else if (item.datasourcetext.ToString().ToLower() == "salesprice")
                                                {
                                                    fieldText = prop.GetValue((ALLALIO.clsInvoiceLine)objdatasource[i], null);
                                                    bool iref = Double.TryParse(fieldText.ToString(), out nValue);
                                                    if (iref == true) { val = Convert.ToDouble(fieldText.ToString()); fieldText = val.ToString("N2"); } else { fieldText = fieldText.ToString(); }
                                                }
                                                else if (item.datasourcetext.ToString().ToLower() == "InvoiceLineItemRefFullName".ToLower() && objcls.GetLabelConfigSettings("SubItemOfBarcode") == "1" && !string.IsNullOrEmpty(((ALLALIO.clsInvoiceLine)objdatasource[i]).SubItemof))
                                                {
                                                    fieldText = ((ALLALIO.clsInvoiceLine)objdatasource[i]).SubItemof.ToString() + ":" + ((ALLALIO.clsInvoiceLine)objdatasource[i]).InvoiceLineItemRefFullName.ToString();
                                                }
                                                else
                                                {
                                                    fieldText = prop.GetValue((ALLALIO.clsInvoiceLine)objdatasource[i], null);
                                                }
                                            }
                                            catch (Exception)
                                            {
                                                fieldText = string.Empty;
                                                try
                                                {
                                                    string nvalue = string.Empty;
                                                    if (lobjDataExtension.ContainsKey(item.datasourcetext.Trim().ToUpper()))
                                                    {
                                                        lobjDataExtension.TryGetValue(item.datasourcetext.Trim().ToUpper(), out nvalue);
                                                        fieldText = nvalue;
                                                    }
                                                    else if (lobjDataExtension.ContainsKey(item.datasource.Trim().ToUpper()))
                                                    {
                                                        lobjDataExtension.TryGetValue(item.datasource.Trim().ToUpper(), out nvalue);
                                                        fieldText = nvalue;
                                                    }
                                                }
                                                catch (Exception)
                                                {
                                                    fieldText = string.Empty;
                                                }
                                            }
                                            #endregion
                                            // Convert.ToString turns a null fieldText into an
                                            // empty string, which the whitespace check below then
                                            // skips.
                                            strdama = Convert.ToString(fieldText);
                                        }
                                    }
                                    try
                                    {
                                        if (!string.IsNullOrWhiteSpace(strdama))
                                        {
                                            // Convert.ToInt32 on a string accepts whole numbers
                                            // only. "120" works, while "1.5" throws and the empty
                                            // catch skips the element. Height is also taken from
                                            // imgwidth, so the requested area is square. These raw
                                            // values go to the writer as pixel sizes, without dpi
                                            // conversion.
                                            int encoderWidth = Convert.ToInt32(item.imgwidth);
                                            int encoderHeight = Convert.ToInt32(item.imgwidth);
                                            // No quiet zone is added, so any white space around
                                            // the symbol must come from the layout.
                                            int margin = 0;
                                            // Width, Height and Margin are general encoding
                                            // options. The QR options type carries them to the
                                            // Data Matrix writer.
                                            ZXing.BarcodeWriterPixelData matrixWriter = new ZXing.BarcodeWriterPixelData
                                            {
                                                Format = ZXing.BarcodeFormat.DATA_MATRIX,
                                                Options = new ZXing.QrCode.QrCodeEncodingOptions
                                                {
                                                    Height = encoderHeight,
                                                    Width = encoderWidth,
                                                    Margin = margin,
                                                }
                                            };

                                            // Write encodes the text into pixel data at the
                                            // requested size. If the writer throws, for example
                                            // because the text does not fit any symbol size, the
                                            // empty catch skips the element.
                                            ZXing.Rendering.PixelData pixelData = matrixWriter.Write(strdama);
                                            // The bitmap is placed as generated and is not scaled
                                            // afterwards.
                                            iTextSharp.text.Image DataMatrixImage = iTextSharp.text.Image.GetInstance(pixelData.ToBitmap(), BaseColor.BLACK);
                                            if (DataMatrixImage != null)
                                            {
                                                if (item.LabelAlign == "1")
                                                {
                                                    if (Convert.ToSingle(item.orientation) == 0) //Horizontal
                                                    {
                                                        DataMatrixImage.SetAbsolutePosition((xposition / 2 - DataMatrixImage.Width / 2), ypos);
                                                    }
                                                    else if (Convert.ToSingle(item.orientation) == 90) //90 Degree Print
                                                    {
                                                        DataMatrixImage.SetAbsolutePosition(xpos, (yposition / 2 - DataMatrixImage.Width / 2));
                                                    }
                                                    else if (Convert.ToSingle(item.orientation) == 180) //Horizontal Upside Down
                                                    {
                                                        DataMatrixImage.SetAbsolutePosition((xposition / 2 - DataMatrixImage.Width / 2), ypos);
                                                    }
                                                    else if (Convert.ToSingle(item.orientation) == 270) //270 Degree Print
                                                    {
                                                        DataMatrixImage.SetAbsolutePosition(xpos, (yposition / 2 - DataMatrixImage.Width / 2));
                                                    }
                                                    else
                                                    {
                                                        DataMatrixImage.SetAbsolutePosition(xpos, ypos);
                                                    }
                                                }
                                                else
                                                {
                                                    DataMatrixImage.SetAbsolutePosition(xpos, ypos);
                                                }
                                                DataMatrixImage.RotationDegrees = item.orientation != "" ? Convert.ToSingle(item.orientation) : 0;
                                                // Like the QR code, the Data Matrix image keeps its
                                                // generated size. Only its position and rotation
                                                // come from the template.
                                                cb.AddImage(DataMatrixImage);
                                            }
                                        }
                                    }
                                    catch (Exception)
                                    {

                                    }
                                }
                                #endregion

                                #region Barcode UPC-A

                                else if (item.barcodetype.ToString().ToLower() == "upc-a")
                                {
                                    // Only a single source is read here, and the delimiter is
                                    // ignored. As in the Code 128 block, every row overwrites
                                    // Code, so the last row that passes the check below is
                                    // encoded.
                                    BarcodeEAN eanUPCA = new BarcodeEAN();
                                    for (int i = 0; i < objdatasource.Count; i++)
                                    {

                                        PropertyInfo prop = objType.GetProperty(item.datasourcetext.ToString().Replace(Environment.NewLine, string.Empty).Trim());
                                        #region trycatch
                                        try
                                        {
                                            // UPC-A recognises static, TimeStamp, DateStamp,
                                            // salesprice and the sub-item prefix, like the
                                            // single-source Code 128 path. There is no Static1
                                            // handling, because no delimiter is split here.
                                            if (item.datasourcetext.ToString().ToLower() == "static")
                                            {
                                                fieldText = item.testdata.ToString();
                                            }
                                            else if (item.datasourcetext.ToString().ToLower() == "TimeStamp".ToLower())
                                            {
                                                fieldText = DateTime.Now.ToString(ModGlobal.TimeStamp);
                                            }
                                            else if (item.datasourcetext.ToString().ToLower() == "DateStamp".ToLower())
                                            {
                                                DateTime now1 = DateTime.Now;
                                                now1 = now1.AddDays(ModGlobal.DateShift);
                                                fieldText = now1.ToString(Convert.ToString(ModGlobal.DataStamp));
                                            }
                                            else if (item.datasourcetext.ToString().ToLower() == "salesprice")
                                            {
                                                fieldText = prop.GetValue((ALLALIO.clsInvoiceLine)objdatasource[i], null);
                                                bool iref = Double.TryParse(fieldText.ToString(), out nValue);
                                                if (iref == true) { val = Convert.ToDouble(fieldText.ToString()); fieldText = val.ToString("N2"); } else { fieldText = fieldText.ToString(); }
                                            }
                                            else if (item.datasourcetext.ToString().ToLower() == "InvoiceLineItemRefFullName".ToLower() && objcls.GetLabelConfigSettings("SubItemOfBarcode") == "1" && !string.IsNullOrEmpty(((ALLALIO.clsInvoiceLine)objdatasource[i]).SubItemof))
                                            {
                                                // The sub-item prefix adds a colon and text to the
                                                // code. Such a value then has to pass the checksum
                                                // test, or the digit flag has to be set, before it
                                                // is used.
                                                fieldText = ((ALLALIO.clsInvoiceLine)objdatasource[i]).SubItemof.ToString() + ":" + ((ALLALIO.clsInvoiceLine)objdatasource[i]).InvoiceLineItemRefFullName.ToString();
                                            }
                                            else
                                            {
                                                fieldText = prop.GetValue((ALLALIO.clsInvoiceLine)objdatasource[i], null);
                                            }
                                        }
                                        catch (Exception)
                                        {
                                            fieldText = string.Empty;
                                            try
                                            {
                                                string nvalue = string.Empty;
                                                if (lobjDataExtension.ContainsKey(item.datasourcetext.Trim().ToUpper()))
                                                {
                                                    lobjDataExtension.TryGetValue(item.datasourcetext.Trim().ToUpper(), out nvalue);
                                                    fieldText = nvalue;
                                                }
                                                else if (lobjDataExtension.ContainsKey(item.datasource.Trim().ToUpper()))
                                                {
                                                    lobjDataExtension.TryGetValue(item.datasource.Trim().ToUpper(), out nvalue);
                                                    fieldText = nvalue;
                                                }
                                            }
                                            catch (Exception)
                                            {
                                                fieldText = string.Empty;
                                            }
                                        }
                                        #endregion
                                        // fieldText becomes a string here. Adding a string to an
                                        // object concatenates the object's text, and a null value
                                        // counts as empty. The text returned by GetUPCDigit goes
                                        // on the end before the check.
                                        fieldText += GetUPCDigit(Convert.ToString(fieldText), openWith);
                                        // A code that fails ValidateChecksumDigit is still used
                                        // when openWith["Digit"] is true. Otherwise this row
                                        // leaves Code unchanged, holding an earlier row's value or
                                        // nothing.
                                        if (ValidateChecksumDigit(Convert.ToString(fieldText)) || openWith["Digit"])
                                        {
                                            if (item.datasourcetext.ToLower().Trim() == "salesprice")
                                            {
                                                if (Double.TryParse(item.testdata.Trim(), out nValue))
                                                { eanUPCA.Code = (Convert.ToDouble(fieldText.ToString())).ToString("N2"); }
                                                else
                                                { eanUPCA.Code = fieldText != null ? fieldText.ToString() : string.Empty; }
                                            }
                                            else
                                            { eanUPCA.Code = fieldText != null ? fieldText.ToString() : string.Empty; }
                                        }
                                    }
                                    eanUPCA.StartStopText = false;
                                    // UPC-A codes are 12 digits.
                                    eanUPCA.CodeType = Barcode.UPCA;
                                    eanUPCA.Extended = true;
                                    try
                                    {
                                        // Code is still unset when no row passed the check below
                                        // GetUPCDigit and the digit flag was false. The element is
                                        // then skipped.
                                        if (eanUPCA.Code != null && eanUPCA.Code != string.Empty)
                                        {
                                            // Unlike Code 128 and Code 39, a font size of 0 does
                                            // not hide the digits here; only barcharvisible does.
                                            eanUPCA.Font = BaseFont.CreateFont(BaseFont.HELVETICA, BaseFont.CP1252, false);
                                            eanUPCA.Size = fSize;
                                            if (!Convert.ToBoolean(item.barcharvisible))
                                            { eanUPCA.Font = null; }
                                            else
                                            {
                                                if (Convert.ToInt32(item.DataCharView) == 0)
                                                { eanUPCA.Baseline = Convert.ToSingle((-(Convert.ToInt32(fSize) / 4))); }
                                                else
                                                { eanUPCA.Baseline = Convert.ToSingle(fSize); }
                                                switch (Convert.ToInt32(item.DataCharAlign))
                                                {
                                                    case 0:
                                                        eanUPCA.TextAlignment = Element.ALIGN_LEFT;
                                                        break;
                                                    case 1:
                                                        eanUPCA.TextAlignment = Element.ALIGN_CENTER;
                                                        break;
                                                    case 2:
                                                        eanUPCA.TextAlignment = Element.ALIGN_RIGHT;
                                                        break;
                                                    default:
                                                        eanUPCA.TextAlignment = Element.ALIGN_CENTER;
                                                        break;
                                                }
                                            }
                                            // X is the narrowest bar width, taken from the raw
                                            // imgwidth. A blank value throws, and the empty catch
                                            // skips the code.
                                            eanUPCA.X = Convert.ToSingle(item.imgwidth);
                                            iTextSharp.text.Image image = eanUPCA.CreateImageWithBarcode(cb, iTextSharp.text.BaseColor.BLACK, iTextSharp.text.BaseColor.BLACK);
                                            // The generated width is kept and the height becomes
                                            // the dpi-converted imgheight, the same scaling as in
                                            // Code 128 and Code 39.
                                            image.ScaleAbsolute(image.Width, (float)imgheight);
                                            if (item.LabelAlign == "1")
                                            {
                                                if (Convert.ToSingle(item.orientation) == 0) //Horizontal
                                                {
                                                    image.SetAbsolutePosition(xposition / 2 - image.Width / 2, ypos);
                                                }
                                                else if (Convert.ToSingle(item.orientation) == 90) //90 Degree Print
                                                {
                                                    image.SetAbsolutePosition(xpos, yposition / 2 - image.Width / 2);
                                                }
                                                else if (Convert.ToSingle(item.orientation) == 180) //Horizontal Upside Down
                                                {
                                                    image.SetAbsolutePosition((xposition / 2 - image.Width / 2), ypos);
                                                }
                                                else if (Convert.ToSingle(item.orientation) == 270) //270 Degree Print
                                                {
                                                    image.SetAbsolutePosition(xpos, (yposition / 2 - image.Width / 2));
                                                }
                                                else
                                                {
                                                    image.SetAbsolutePosition(xpos, ypos);
                                                }
                                            }
                                            else
                                            {
                                                image.SetAbsolutePosition(xpos, ypos);
                                            }
                                            image.RotationDegrees = item.orientation != "" ? Convert.ToSingle(item.orientation) : 0;
                                            cb.AddImage(image);
                                        }
                                    }
                                    catch (Exception)
                                    {

                                    }
                                }

                                #endregion

                                #region CODE39
                                else if (item.barcodetype.ToString().ToLower() == "code39")
                                {
                                    // Same structure as the Code 128 block: each row gets its own
                                    // builder, and Code holds the last row's value.
                                    Barcode39 code39 = new Barcode39();
                                    for (int i = 0; i < objdatasource.Count; i++)
                                    {
                                        fieldvalue = string.Empty;
                                        StringBuilder sb = new StringBuilder();
                                        if (!string.IsNullOrEmpty(item.delimiter))
                                        {
                                            lstdelimiter = new List<string>();
                                            int indexing = 0;
                                            string dlimiter = item.delimiter;
                                            string input = item.datasource.Replace(item.delimiter, "~");
                                            lstdelimiter = input.Split('~').ToList<string>();
                                            foreach (string s in lstdelimiter)
                                            {
                                                PropertyInfo prop = objType.GetProperty(s.ToString().Replace(Environment.NewLine, string.Empty).Trim());
                                                #region trycatch

                                                try
                                                {
                                                    if (s.ToString().ToLower() == "static")
                                                    {
                                                        fieldText = item.testdata.ToString();
                                                    }
                                                    else if (s.ToString().ToLower() == "Static1".ToLower())
                                                    {
                                                        string input1 = item.datasourcetext.Replace(item.delimiter, "~");
                                                        List<string> sdata = input1.Split('~').ToList<string>();

                                                        int idx = 0;
                                                        foreach (string sd in sdata)
                                                        {
                                                            string[] s3 = sd.Split('∬');
                                                            if (s3.Length > 1)
                                                            {
                                                                if (idx == indexing)
                                                                {
                                                                    fieldText = s3[1];
                                                                    indexing++;
                                                                    break;
                                                                }
                                                                idx++;
                                                            }
                                                        }
                                                    }
                                                    else if (s.ToString().ToLower() == "TimeStamp".ToLower())
                                                    {
                                                        fieldText = DateTime.Now.ToString(ModGlobal.TimeStamp);
                                                    }
                                                    else if (s.ToString().ToLower() == "DateStamp".ToLower())
                                                    {
                                                        DateTime now1 = DateTime.Now;
                                                        now1 = now1.AddDays(ModGlobal.DateShift);
                                                        fieldText = now1.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                    }
                                                    else if (s.ToString().ToLower() == "Item Name/Number".ToLower() && objcls.GetLabelConfigSettings("SubItemOfBarcode") == "1" && !string.IsNullOrEmpty(((ALLALIO.clsInvoiceLine)objdatasource[i]).SubItemof))
                                                    {
                                                        fieldText = ((ALLALIO.clsInvoiceLine)objdatasource[i]).SubItemof.ToString() + ":" + ((ALLALIO.clsInvoiceLine)objdatasource[i]).InvoiceLineItemRefFullName.ToString();
                                                    }
                                                    else
                                                    {
                                                        fieldText = prop.GetValue((ALLALIO.clsInvoiceLine)objdatasource[i], null);
                                                    }
                                                }
                                                catch (Exception)
                                                {
                                                    // Like the Code 128 block and unlike QR and Data
                                                    // Matrix, this catch clears the value and also tries
                                                    // the whole datasource string as a key.
                                                    fieldText = string.Empty;
                                                    try
                                                    {
                                                        string nvalue = string.Empty;
                                                        if (lobjDataExtension.ContainsKey(s.Trim().ToUpper()))
                                                        {
                                                            lobjDataExtension.TryGetValue(s.Trim().ToUpper(), out nvalue);
                                                            fieldText = nvalue;
                                                        }
                                                        else if (lobjDataExtension.ContainsKey(item.datasource.Trim().ToUpper()))
                                                        {
                                                            lobjDataExtension.TryGetValue(item.datasource.Trim().ToUpper(), out nvalue);
                                                            fieldText = nvalue;
                                                        }
                                                    }
                                                    catch (Exception)
                                                    {
                                                        fieldText = string.Empty;
                                                    }
                                                }
                                                #endregion
                                                if (!string.IsNullOrEmpty(Convert.ToString(fieldText)))
                                                {
                                                    sb.Append(fieldText); sb.Append(dlimiter);
                                                }
                                            }
                                            if (sb.Length != 0)
                                            {
                                                fieldText = sb.ToString().Remove(sb.Length - item.delimiter.Length, item.delimiter.Length);
                                                fieldText = fieldText.ToString().Replace("∬∬", "");
                                                fieldText = fieldText.ToString().Replace("--", " ");
                                            }
                                        }
                                        else
                                        {
                                            PropertyInfo prop = objType.GetProperty(item.datasourcetext.ToString().Replace(Environment.NewLine, string.Empty).Trim());
                                            #region trycatch
                                            try
                                            {
                                                if (item.datasourcetext.ToString().ToLower() == "static")
                                                {
                                                    fieldText = item.testdata.ToString();
                                                }
                                                else if (item.datasourcetext.ToString().ToLower() == "TimeStamp".ToLower())
                                                {
                                                    fieldText = DateTime.Now.ToString(ModGlobal.TimeStamp);
                                                }
                                                else if (item.datasourcetext.ToString().ToLower() == "DateStamp".ToLower())
                                                {
                                                    DateTime now1 = DateTime.Now;
                                                    now1 = now1.AddDays(ModGlobal.DateShift);
                                                    fieldText = now1.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                }
                                                else if (item.datasourcetext.ToString().ToLower() == "salesprice")
                                                {
                                                    fieldText = prop.GetValue((ALLALIO.clsInvoiceLine)objdatasource[i], null);
                                                    bool iref = Double.TryParse(fieldText.ToString(), out nValue);
                                                    if (iref == true) { val = Convert.ToDouble(fieldText.ToString()); fieldText = val.ToString("N2"); } else { fieldText = fieldText.ToString(); }
                                                }
                                                else if (item.datasourcetext.ToString().ToLower() == "InvoiceLineItemRefFullName".ToLower() && objcls.GetLabelConfigSettings("SubItemOfBarcode") == "1" && !string.IsNullOrEmpty(((ALLALIO.clsInvoiceLine)objdatasource[i]).SubItemof))
                                                {
                                                    fieldText = ((ALLALIO.clsInvoiceLine)objdatasource[i]).SubItemof.ToString() + ":" + ((ALLALIO.clsInvoiceLine)objdatasource[i]).InvoiceLineItemRefFullName.ToString();
                                                }
                                                else
                                                {
                                                    fieldText = prop.GetValue((ALLALIO.clsInvoiceLine)objdatasource[i], null);
                                                }
                                            }
                                            catch (Exception)
                                            {
                                                fieldText = string.Empty;
                                                try
                                                {
                                                    string nvalue = string.Empty;
                                                    if (lobjDataExtension.ContainsKey(item.datasourcetext.Trim().ToUpper()))
                                                    {
                                                        lobjDataExtension.TryGetValue(item.datasourcetext.Trim().ToUpper(), out nvalue);
                                                        fieldText = nvalue;
                                                    }
                                                    else if (lobjDataExtension.ContainsKey(item.datasource.Trim().ToUpper()))
                                                    {
                                                        lobjDataExtension.TryGetValue(item.datasource.Trim().ToUpper(), out nvalue);
                                                        fieldText = nvalue;
                                                    }
                                                }
                                                catch (Exception)
                                                {
                                                    fieldText = string.Empty;
                                                }
                                            }
                                            #endregion


                                        }

                                        // datasourcetext is lower-cased but not trimmed here. A "
                                        // salesprice" with spaces therefore skips this N2 step,
                                        // which the Code 128 block would apply.
                                        if (item.datasourcetext.ToLower() == "salesprice" & fieldText != null)
                                        {
                                            if (Double.TryParse(fieldText.ToString(), out nValue))
                                            { code39.Code = (Convert.ToDouble(fieldText.ToString())).ToString("N2"); }
                                            else
                                            { code39.Code = fieldText != null ? fieldText.ToString() : string.Empty; }
                                        }
                                        else
                                        { code39.Code = fieldText != null ? fieldText.ToString() : string.Empty; }
                                    }
                                    // The '*' start and stop characters are encoded but left out
                                    // of the printed text.
                                    code39.StartStopText = false;
                                    // Extended mode encodes characters outside the basic Code 39
                                    // set, such as lower-case letters, as character pairs.
                                    code39.Extended = true;
                                    try
                                    {
                                        if (code39.Code != null && code39.Code != string.Empty)
                                        {
                                            // The || stops at a zero font size, so barcharvisible
                                            // is parsed only when fSize is non-zero. With a size
                                            // of 0, even an invalid barcharvisible does not skip
                                            // the barcode.
                                            if (fSize == 0 || !Convert.ToBoolean(item.barcharvisible))
                                            { code39.Font = null; }
                                            else
                                            {
                                                if (Convert.ToInt32(item.DataCharView) == 0)
                                                {
                                                    code39.Baseline = Convert.ToSingle((-(Convert.ToInt32(fSize) / 4)));
                                                }
                                                else
                                                { code39.Baseline = Convert.ToSingle(fSize); }
                                                switch (Convert.ToInt32(item.DataCharAlign))
                                                {
                                                    case 0:
                                                        code39.TextAlignment = Element.ALIGN_LEFT;
                                                        break;
                                                    case 1:
                                                        code39.TextAlignment = Element.ALIGN_CENTER;
                                                        break;
                                                    case 2:
                                                        code39.TextAlignment = Element.ALIGN_RIGHT;
                                                        break;
                                                    default:
                                                        code39.TextAlignment = Element.ALIGN_CENTER;
                                                        break;
                                                }

                                                // The font is created only when the text is shown,
                                                // so a Code 39 element with hidden text needs no
                                                // font at all.
                                                code39.Font = BaseFont.CreateFont(BaseFont.HELVETICA, BaseFont.CP1252, false);
                                                code39.Size = fSize;
                                            }
                                            // As in the Code 128 block, X is the narrowest bar
                                            // width, taken from the raw template width.
                                            code39.X = Convert.ToSingle(item.imgwidth);
                                            // The image width follows from X, the length of the
                                            // code and the font. Only the height is replaced on
                                            // the next line.
                                            iTextSharp.text.Image image = code39.CreateImageWithBarcode(cb, iTextSharp.text.BaseColor.BLACK, iTextSharp.text.BaseColor.BLACK);
                                            image.ScaleAbsolute(image.Width, (float)imgheight);
                                            if (item.LabelAlign == "1")
                                            {
                                                if (Convert.ToSingle(item.orientation) == 0) //Horizontal
                                                {
                                                    image.SetAbsolutePosition(xposition / 2 - image.Width / 2, ypos);
                                                }
                                                else if (Convert.ToSingle(item.orientation) == 90) //90 Degree Print
                                                {
                                                    image.SetAbsolutePosition(xpos, yposition / 2 - image.Width / 2);
                                                }
                                                else if (Convert.ToSingle(item.orientation) == 180) //Horizontal Upside Down
                                                {
                                                    image.SetAbsolutePosition((xposition / 2 - image.Width / 2), ypos);
                                                }
                                                else if (Convert.ToSingle(item.orientation) == 270) //270 Degree Print
                                                {
                                                    image.SetAbsolutePosition(xpos, (yposition / 2 - image.Width / 2));
                                                }
                                                else
                                                {
                                                    image.SetAbsolutePosition(xpos, ypos);
                                                }
                                            }
                                            else
                                            {
                                                image.SetAbsolutePosition(xpos, ypos);
                                            }
                                            image.RotationDegrees = item.orientation != "" ? Convert.ToSingle(item.orientation) : 0;
                                            cb.AddImage(image);
                                        }
                                    }
                                    catch (Exception)
                                    {

                                    }
                                }
                                #endregion
                            }
                            #region  Normal Invoice Text Code
                            else
                            {
                                // Text elements. Everything from BeginText to EndText below writes
                                // into one text block.
                                bool lineitemdescfield = false;
                                // linebreakenable is set from the LineBreakEnable setting inside
                                // the row loop. Like lineitemdescfield, it is not cleared for the
                                // rest of this element and starts false for the next one.
                                bool linebreakenable = false;
                                // Helvetica stays in place when FontType is null, blank or outside
                                // the listed codes, because the switch has no default case.
                                string fontcode = "Helvetica";
                                // Black stays in place for a null, blank or unlisted FontColor,
                                // because that switch also has no default case.
                                BaseColor fontColorcode = BaseColor.BLACK;
                                // FontType "0" to "13" select standard PDF fonts, so no font files
                                // are needed. Any other value keeps Helvetica.
                                switch (item.FontType)
                                {
                                    // FontType values are matched as exact strings, so " 1" or
                                    // "01" fall through to Helvetica.
                                    case "0":
                                        fontcode = "Helvetica";
                                        break;
                                    case "1":
                                        fontcode = "Helvetica-Bold";
                                        break;
                                    case "2":
                                        fontcode = "Helvetica-BoldOblique";
                                        break;
                                    case "3":
                                        fontcode = "Helvetica-Oblique";
                                        break;
                                    case "4":
                                        fontcode = "Courier";
                                        break;
                                    case "5":
                                        fontcode = "Courier-Bold";
                                        break;
                                    case "6":
                                        fontcode = "Courier-BoldOblique";
                                        break;
                                    case "7":
                                        fontcode = "Courier-Oblique";
                                        break;
                                    case "8":
                                        fontcode = "Times-Roman";
                                        break;
                                    case "9":
                                        fontcode = "Times-Bold";
                                        break;
                                    case "10":
                                        fontcode = "Times-BoldItalic";
                                        break;
                                    case "11":
                                        fontcode = "Times-Italic";
                                        break;
                                    // Symbol and ZapfDingbats map characters to their own glyph
                                    // sets, so ordinary text prints as symbols with codes 12 and
                                    // 13.
                                    case "12":
                                        fontcode = "Symbol";
                                        break;
                                    case "13":
                                        fontcode = "ZapfDingbats";
                                        break;

                                }
                                // FontColor "0" to "12" pick a colour; any other value keeps
                                // black.
                                switch (item.FontColor)
                                {
                                    // FontColor is an exact string match too. "2" gives white
                                    // text, which is invisible on the blank page unless it is
                                    // drawn over a darker element added earlier.
                                    case "0":
                                        fontColorcode = BaseColor.BLACK;
                                        break;
                                    case "1":
                                        fontColorcode = BaseColor.GREEN;
                                        break;
                                    case "2":
                                        fontColorcode = BaseColor.WHITE;
                                        break;
                                    case "3":
                                        fontColorcode = BaseColor.MAGENTA;
                                        break;
                                    case "4":
                                        fontColorcode = BaseColor.PINK;
                                        break;
                                    case "5":
                                        fontColorcode = BaseColor.GRAY;
                                        break;
                                    case "6":
                                        fontColorcode = BaseColor.BLUE;
                                        break;
                                    case "7":
                                        fontColorcode = BaseColor.CYAN;
                                        break;
                                    case "8":
                                        fontColorcode = BaseColor.DARK_GRAY;
                                        break;
                                    case "9":
                                        fontColorcode = BaseColor.LIGHT_GRAY;
                                        break;
                                    case "10":
                                        fontColorcode = BaseColor.ORANGE;
                                        break;
                                    case "11":
                                        fontColorcode = BaseColor.RED;
                                        break;
                                    case "12":
                                        fontColorcode = BaseColor.YELLOW;
                                        break;
                                }

                                #region Normal Label Define
                                // Set before drawing, because text is painted with the fill
                                // colour.
                                cb.SetColorFill(fontColorcode);
                                cb.BeginText();
                                // FontFactory.GetFont builds the font by name, and its BaseFont
                                // supplies the glyph metrics. The same font and size apply to
                                // every ShowTextAligned call of this element, including the
                                // centred and rotated ones.
                                cb.SetFontAndSize(FontFactory.GetFont(fontcode).BaseFont, fSize);
                                // ShowTextAligned sets its own text matrix on each call, so the
                                // positions passed to it decide where each line lands.
                                cb.SetTextMatrix(xpos, ypos);
                                // Cleared once per element. The single-source path overwrites it
                                // on each row, while the delimited path sets it only after at
                                // least one value has been found.
                                fieldvalue = string.Empty;
                                // This builder is shared by all rows, so in the delimited path the
                                // text grows with each row. Drawing happens inside the row loop,
                                // so each row's text is drawn again at the same place. With two
                                // rows, the second pass draws both rows' values joined by the
                                // delimiter over the first.
                                StringBuilder sb = new StringBuilder();
                                // With no rows the loop body never runs, so a text element draws
                                // nothing, even one whose source is static.
                                for (int i = 0; i < objdatasource.Count; i++)
                                {
                                    if (!string.IsNullOrEmpty(item.delimiter))
                                    {
                                        lstdelimiter = new List<string>();
                                        // indexing restarts for each row, as in the barcode
                                        // blocks, so Static1 entries keep their order per row.
                                        int indexing = 0;
                                        string dlimiter = item.delimiter;
                                        string input = item.datasource.Replace(item.delimiter, "~");
                                        lstdelimiter = input.Split('~').ToList<string>();


                                        // The text path has keywords of its own: PrintLblQty,
                                        // entryone, entrytwo and the editDesc override. It has no
                                        // "Item Name/Number" sub-item prefix.
                                        foreach (string s in lstdelimiter)
                                        {
                                            // Same resolution order as for barcodes: keywords
                                            // first, then a line property, then the custom field
                                            // dictionary in the catch.
                                            PropertyInfo prop = objType.GetProperty(s.ToString().Replace(Environment.NewLine, string.Empty).Trim());
                                            #region trycatch

                                            try
                                            {
                                                if (s.ToString().ToLower() == "static")
                                                {
                                                    // static prints the template's testdata, the same
                                                    // sample text the centring code measures, so its
                                                    // centring matches exactly.
                                                    fieldText = item.testdata.ToString();
                                                }
                                                else if (s.ToString().ToLower() == "Static1".ToLower())
                                                {
                                                    string input1 = item.datasourcetext.Replace(item.delimiter, "~");
                                                    List<string> sdata = input1.Split('~').ToList<string>();

                                                    int idx = 0;
                                                    foreach (string sd in sdata)
                                                    {
                                                        string[] s3 = sd.Split('∬');
                                                        if (s3.Length > 1)
                                                        {
                                                            if (idx == indexing)
                                                            {
                                                                fieldText = s3[1];
                                                                indexing++;
                                                                break;
                                                            }
                                                            idx++;
                                                        }
                                                    }
                                                }
                                                else if (s.ToString().ToLower() == "TimeStamp".ToLower())
                                                {
                                                    fieldText = DateTime.Now.ToString(ModGlobal.TimeStamp);
                                                }
                                                else if (s.ToString().ToLower() == "DateStamp".ToLower())
                                                {
                                                    DateTime now1 = DateTime.Now;
                                                    now1 = now1.AddDays(ModGlobal.DateShift);
                                                    fieldText = now1.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                }
                                                else if (s.ToString() == "InvoiceLineDesc" && editDesc != null)
                                                {

                                                    // Reached only for the exact-case name
                                                    // InvoiceLineDesc with a non-null editDesc. In that
                                                    // case editDesc replaces the line's own description.
                                                    // Otherwise InvoiceLineDesc is read from the line
                                                    // like any other property.
                                                    if (item.trimTextValue != null && item.trimTextValue != "")
                                                    {
                                                        string trimtext = item.trimTextValue;
                                                        // A null second marker becomes an empty string, so
                                                        // the check further down skips the second split.
                                                        string trimtext1 = item.trimTextValue1 != null ? item.trimTextValue1 : "";
                                                        // trimSelection is compared case-sensitively with
                                                        // "trimafter" and "trimbefore". A null or other
                                                        // selection keeps the whole description when a
                                                        // marker is found.
                                                        string trimRadoselection = item.trimSelection;
                                                        // The description is cut at the first occurrence of
                                                        // trimTextValue. "trimafter" keeps only the text
                                                        // between the first and second occurrences, and
                                                        // "trimbefore" keeps the text before the first. Any
                                                        // other selection keeps the whole description.
                                                        // Example: "Red#Large#Cotton" with "#" gives "Large"
                                                        // for trimafter and "Red" for trimbefore.
                                                        string[] split = new string[] { trimtext };
                                                        // StringSplitOptions.None keeps empty parts.
                                                        // Example: "#Red" with "#" gives "" and "Red", so
                                                        // trimbefore yields an empty value, which is then
                                                        // skipped.
                                                        string[] results = editDesc.ToString().Split(split, StringSplitOptions.None);
                                                        // More than one part means the marker occurs at
                                                        // least once. A description without it has one part
                                                        // and moves on to the second marker.
                                                        if (results.Count() > 1)
                                                        {
                                                            if (trimRadoselection == "trimafter")
                                                                fieldText = results[1].ToString();
                                                            else if (trimRadoselection == "trimbefore")
                                                                fieldText = results[0].ToString();
                                                            else
                                                                fieldText = editDesc.ToString();
                                                        }
                                                        else if (trimtext1 != "")
                                                        {
                                                            // trimTextValue1 is tried only when the first marker
                                                            // is absent, and the same rules apply. The non-empty
                                                            // checks matter: String.Split with no non-empty
                                                            // separator splits on white space instead.
                                                            string[] split1 = new string[] { trimtext1 };
                                                            string[] results1 = editDesc.ToString().Split(split1, StringSplitOptions.None);
                                                            if (results1.Count() > 1)
                                                            {
                                                                if (trimRadoselection == "trimafter")
                                                                    fieldText = results1[1].ToString();
                                                                else if (trimRadoselection == "trimbefore")
                                                                    fieldText = results1[0].ToString();
                                                                else
                                                                    fieldText = editDesc.ToString();
                                                            }
                                                            else
                                                            {
                                                                // Neither marker was found, so the whole editDesc is
                                                                // printed.
                                                                fieldText = editDesc.ToString();
                                                            }
                                                        }
                                                        else
                                                        {
                                                            fieldText = editDesc.ToString();
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // With no first marker configured, trimTextValue1 is
                                                        // not read at all and editDesc prints whole.
                                                        fieldText = editDesc.ToString();
                                                    }
                                                }
                                                else if (s.ToString().ToLower() == "PrintLblQty".ToLower())
                                                {
                                                    // Prints the number of identical copies requested
                                                    // for this label.
                                                    fieldText = Convert.ToString(IdenticalCopyofLabel);
                                                }

                                                else if (s.ToString().ToLower() == "entryone")
                                                {
                                                    // Typed entries. A value of white space alone prints
                                                    // nothing.
                                                    fieldText = !string.IsNullOrWhiteSpace(pstrdecnumber) ? pstrdecnumber : "";
                                                }
                                                else if (s.ToString().ToLower() == "entrytwo")
                                                {
                                                    // pstrcarrier defaults to an empty string, so
                                                    // callers that omit it print nothing for entrytwo.
                                                    fieldText = !string.IsNullOrWhiteSpace(pstrcarrier) ? pstrcarrier : "";
                                                }
                                                else
                                                {
                                                    fieldText = prop.GetValue((ALLALIO.clsInvoiceLine)objdatasource[i], null);
                                                    // The log names the element's datasourcetext, not
                                                    // the current source s. fieldText.ToString() here
                                                    // throws when the property value is null, so a null
                                                    // property is treated like a missing one and goes to
                                                    // the custom field lookup.
                                                    QBHelper.WriteLog("Maping<==>LabelConnector:Time:-" + DateTime.Now.ToString() + "Property Field" + item.datasourcetext.ToString() + "==Property Value" + fieldText.ToString());
                                                }
                                            }
                                            catch (Exception)
                                            {
                                                fieldText = string.Empty;
                                                try
                                                {
                                                    string nvalue = string.Empty;
                                                    // Only the source's own name is tried as a key here;
                                                    // the whole datasource string is not.
                                                    if (lobjDataExtension.ContainsKey(s.Trim().ToUpper()))
                                                    {
                                                        lobjDataExtension.TryGetValue(s.Trim().ToUpper(), out nvalue);
                                                        fieldText = nvalue;
                                                        // A null dictionary value makes ToString throw in
                                                        // this log call, and the inner catch then leaves
                                                        // fieldText empty.
                                                        QBHelper.WriteLog("Custom field datasourcetext<==>LabelConnector:Time:-" + DateTime.Now.ToString() + "Custom Field datasourcetext" + fieldText.ToString());
                                                    }
                                                    else if (lobjDataExtension.ContainsKey(s.Trim().ToUpper()))
                                                    {
                                                        lobjDataExtension.TryGetValue(s.Trim().ToUpper(), out nvalue);
                                                        fieldText = nvalue;
                                                        QBHelper.WriteLog("Custom field datasource<==>LabelConnector:Time:-" + DateTime.Now.ToString() + "Custom Field datasource" + fieldText.ToString());
                                                    }
                                                    else
                                                    {
                                                        fieldText = string.Empty;
                                                    }
                                                }
                                                catch (Exception)
                                                {
                                                    fieldText = string.Empty;
                                                }
                                            }
                                            #endregion
                                            // Convert.ToString treats a null value as empty, so
                                            // null and empty values are both skipped and no
                                            // doubled delimiter appears.
                                            if (!string.IsNullOrEmpty(Convert.ToString(fieldText)))
                                            {
                                                sb.Append(fieldText); sb.Append(dlimiter);
                                            }
                                        }
                                        // Because sb is shared, this is true on every row after
                                        // the first value was found, and both fields are rebuilt
                                        // from all rows so far.
                                        if (sb.Length != 0)
                                        {
                                            // fieldvalue feeds the wrap and rotated paths, and
                                            // fieldText feeds the line-break and single-line
                                            // paths. Both get the same joined text.
                                            fieldvalue = sb.ToString().Remove(sb.Length - item.delimiter.Length, item.delimiter.Length);
                                            fieldvalue = fieldvalue.ToString().Replace("∬∬", "");
                                            fieldvalue = fieldvalue.ToString().Replace("--", " ");
                                            fieldText = sb.ToString().Remove(sb.Length - item.delimiter.Length, item.delimiter.Length);
                                            fieldText = fieldText.ToString().Replace("∬∬", "");
                                            fieldText = fieldText.ToString().Replace("--", " ");
                                        }
                                    }
                                    else
                                    {
                                        PropertyInfo prop = objType.GetProperty(item.datasourcetext.ToString().Replace(Environment.NewLine, string.Empty).Trim());
                                        #region trycatch
                                        try
                                        {
                                            if (item.datasourcetext.ToString().ToLower() == "static")
                                            {
                                                fieldText = item.testdata.ToString();
                                            }
                                            else if (item.datasourcetext.ToString().ToLower() == "TimeStamp".ToLower())
                                            {
                                                fieldText = DateTime.Now.ToString(ModGlobal.TimeStamp);
                                            }
                                            else if (item.datasourcetext.ToString().ToLower() == "DateStamp".ToLower())
                                            {
                                                DateTime now1 = DateTime.Now;
                                                now1 = now1.AddDays(ModGlobal.DateShift);
                                                fieldText = now1.ToString(Convert.ToString(ModGlobal.DataStamp));
                                            }
                                            else if (item.datasourcetext.ToString() == "InvoiceLineDesc" && editDesc != null)
                                            {
                                                if (item.trimTextValue != null && item.trimTextValue != "")
                                                {
                                                    string trimtext = item.trimTextValue;
                                                    string trimtext1 = item.trimTextValue1 != null ? item.trimTextValue1 : "";
                                                    string trimRadoselection = item.trimSelection;
                                                    string[] split = new string[] { trimtext };
                                                    string[] results = editDesc.ToString().Split(split, StringSplitOptions.None);
                                                    if (results.Count() > 1)
                                                    {
                                                        if (trimRadoselection == "trimafter")
                                                            fieldText = results[1].ToString();
                                                        else if (trimRadoselection == "trimbefore")
                                                            fieldText = results[0].ToString();
                                                        else
                                                            fieldText = editDesc.ToString();
                                                    }
                                                    else if (trimtext1 != "")
                                                    {
                                                        string[] split1 = new string[] { trimtext1 };
                                                        string[] results1 = editDesc.ToString().Split(split1, StringSplitOptions.None);
                                                        if (results1.Count() > 1)
                                                        {
                                                            if (trimRadoselection == "trimafter")
                                                                fieldText = results1[1].ToString();
                                                            else if (trimRadoselection == "trimbefore")
                                                                fieldText = results1[0].ToString();
                                                            else
                                                                fieldText = editDesc.ToString();
                                                        }
                                                        else
                                                        {
                                                            fieldText = editDesc.ToString();
                                                        }
                                                    }
                                                    else
                                                    {
                                                        fieldText = editDesc.ToString();
                                                    }
                                                }
                                                else
                                                {
                                                    fieldText = editDesc.ToString();
                                                }

                                            }
                                            else if (item.datasourcetext.ToString().ToLower() == "PrintLblQty".ToLower())
                                            {
                                                // Here the copy count stays a number; it is turned
                                                // into text when drawn.
                                                fieldText = Convert.ToInt32(IdenticalCopyofLabel);
                                            }
                                            else if (item.datasourcetext.ToString().ToLower() == "entryone")
                                            {
                                                // pstrdecnumber defaults to an empty string, so
                                                // callers that omit it print nothing for entryone.
                                                fieldText = !string.IsNullOrWhiteSpace(pstrdecnumber) ? pstrdecnumber : "";
                                            }
                                            else if (item.datasourcetext.ToString().ToLower() == "entrytwo")
                                            {
                                                fieldText = !string.IsNullOrWhiteSpace(pstrcarrier) ? pstrcarrier : "";
                                            }
                                            else if (item.datasourcetext.ToLower() == "salesprice")
                                            {
                                                // Sales price formatting exists only in the
                                                // single-source text path. A salesprice source
                                                // inside a delimited list prints the raw property
                                                // value.
                                                fieldText = prop.GetValue((ALLALIO.clsInvoiceLine)objdatasource[i], null);
                                                bool iref = Double.TryParse(fieldText.ToString(), out nValue);
                                                if (iref == true) { val = Convert.ToDouble(fieldText.ToString()); fieldText = val.ToString("N2"); } else { fieldText = fieldText.ToString(); }
                                            }
                                            else
                                            {
                                                // Unlike the barcode blocks, the text path has no
                                                // SubItemof prefix, so InvoiceLineItemRefFullName
                                                // prints as stored.
                                                fieldText = prop.GetValue((ALLALIO.clsInvoiceLine)objdatasource[i], null);
                                            }
                                        }
                                        catch (Exception)
                                        {
                                            fieldText = string.Empty;
                                            try
                                            {
                                                string nvalue = string.Empty;
                                                if (lobjDataExtension.ContainsKey(item.datasourcetext.Trim().ToUpper()))
                                                {
                                                    lobjDataExtension.TryGetValue(item.datasourcetext.Trim().ToUpper(), out nvalue);
                                                    fieldText = nvalue;
                                                    // As in the delimited path, a null value makes this
                                                    // log call throw, and the inner catch leaves
                                                    // fieldText empty.
                                                    QBHelper.WriteLog("Custom field datasourcetext<==>LabelConnector:Time:-" + DateTime.Now.ToString() + "Custom Field datasourcetext" + fieldText.ToString());
                                                }
                                                else if (lobjDataExtension.ContainsKey(item.datasource.Trim().ToUpper()))
                                                {
                                                    lobjDataExtension.TryGetValue(item.datasource.Trim().ToUpper(), out nvalue);
                                                    fieldText = nvalue;
                                                    QBHelper.WriteLog("Custom field datasource<==>LabelConnector:Time:-" + DateTime.Now.ToString() + "Custom Field datasource" + fieldText.ToString());
                                                }
                                                else
                                                {
                                                    fieldText = string.Empty;
                                                }
                                            }
                                            catch (Exception)
                                            {
                                                fieldText = string.Empty;
                                            }
                                        }
                                        #endregion

                                        try
                                        {
                                            // fieldvalue mirrors fieldText as text. A null
                                            // fieldText makes ToString throw, and the catch leaves
                                            // fieldvalue empty.
                                            fieldvalue = fieldText.ToString();
                                        }
                                        catch (Exception)
                                        {
                                            fieldvalue = string.Empty;
                                        }

                                    }
                                    // Any source whose name contains "desc", in any letter case,
                                    // counts as a description for line-break handling.
                                    if ((item.datasource.ToString().ToLower().Contains("desc")) || (item.datasourcetext.ToString().ToLower().Contains("desc")))
                                    {
                                        // The test looks at the whole datasource and
                                        // datasourcetext strings. A delimited list that contains
                                        // any description source marks the whole element as a
                                        // description.
                                        lineitemdescfield = true;
                                    }
                                    // The setting is read again for every row.
                                    if ((objcls.GetLabelConfigSettings("LineBreakEnable").ToString() == "1"))
                                    {
                                        // Only the exact value "1" enables line breaks. The flag
                                        // is needed, together with lineitemdescfield and a "\n" in
                                        // the value, to pick the line-break layout.
                                        linebreakenable = true;
                                    }
                                    // A null value becomes an empty string, so the ToString calls
                                    // in the layouts below cannot throw on it.
                                    if (fieldText == null)
                                    { fieldText = ""; }
                                    // Branch order matters. A positive wordwrap always wins. The
                                    // line-break path applies only to description fields, with
                                    // LineBreakEnable set to "1" and a "\n" in the value. A
                                    // positive orientation then selects the rotated path.
                                    // Everything else is drawn as a single line. wordwrap must be
                                    // a whole-number string; a blank or decimal value ends the
                                    // whole run through the outer catch. A blank orientation
                                    // counts as 0.
                                    if (Convert.ToInt32(item.wordwrap) > 0 && sb != null)
                                    {
                                        // Wraps the real value. The sample testdata is wrapped the
                                        // same way only so its width can be measured for centring.
                                        // Both results are split on "\r\n", so WordWrap must
                                        // separate lines that way.
                                        filepath = WordWrap(fieldvalue.ToString(), Convert.ToInt32(item.wordwrap), fSize);
                                        // testdatactrl is used only for measuring in the centring
                                        // layouts. The real value in filepath is what gets drawn.
                                        string testdatactrl = string.Empty;
                                        testdatactrl = WordWrap(item.testdata.ToString(), Convert.ToInt32(item.wordwrap), fSize);
                                        // Only "\r\n" separates lines. A lone "\n" left by
                                        // WordWrap would stay inside one drawn line.
                                        string[] seprator = new string[] { "\r\n" };
                                        // Splitting keeps empty entries, so blank lines still move
                                        // the offsets even though the draw calls skip them.
                                        string[] mylines = filepath.Split(seprator, StringSplitOptions.None);
                                        // Each angle has its own line step. At 30 degrees each
                                        // line moves 5 right and 8 down from the previous one.
                                        if (Convert.ToSingle(item.orientation) == 30) //30 Degree Print
                                        {
                                            // The first line starts exactly at the element
                                            // position. The offsets grow only after each line is
                                            // handled.
                                            x = 0;
                                            y = 0;
                                            foreach (string line in mylines)
                                            {
                                                // textAlign is passed as an Element alignment
                                                // constant: 0 left, 1 centre, 2 right. Elsewhere 3
                                                // means centring on the page, so here it falls back
                                                // to left, and a blank value also means left.
                                                if (!String.IsNullOrWhiteSpace(line))
                                                    cb.ShowTextAligned(!string.IsNullOrWhiteSpace(item.textAlign) ? ((Convert.ToInt16(item.textAlign) == 3) ? Element.ALIGN_LEFT : Convert.ToInt16(item.textAlign)) : Element.ALIGN_LEFT, line.ToString(), xpos + x, ypos - y, item.orientation != "" ? Convert.ToSingle(item.orientation) : 0);
                                                x = x + 5;
                                                y = y + 8;
                                            }
                                        }
                                        else if (Convert.ToSingle(item.orientation) == 60) //60 Degree Print
                                        {

                                            x = 0;
                                            y = 0;
                                            foreach (string line in mylines)
                                            {
                                                if (!String.IsNullOrWhiteSpace(line))
                                                    cb.ShowTextAligned(!string.IsNullOrWhiteSpace(item.textAlign) ? ((Convert.ToInt16(item.textAlign) == 3) ? Element.ALIGN_LEFT : Convert.ToInt16(item.textAlign)) : Element.ALIGN_LEFT, line.ToString(), xpos + x, ypos - y, item.orientation != "" ? Convert.ToSingle(item.orientation) : 0);
                                                // At 60 degrees each line moves 8 right and 6 down.
                                                x = x + 8;
                                                y = y + 6;
                                            }
                                        }
                                        else if (Convert.ToSingle(item.orientation) == 90) //90 Degree Print
                                        {
                                            // At 90 degrees the lines stack to the right. The
                                            // first starts one font size right of xpos, and each
                                            // next line a further font size. fontsize must be a
                                            // whole-number string here.
                                            x = Convert.ToInt16(item.fontsize); y = 0;
                                            // Without braces, the else-if belongs to the inner if,
                                            // so both arms need a non-blank textAlign. textAlign 3
                                            // centres each line on the page height.
                                            if (!string.IsNullOrWhiteSpace(item.textAlign))
                                                if (Convert.ToInt16(item.textAlign) == 3)
                                                {
                                                    // Each line is centred on the page height at xpos
                                                    // plus the growing offset. ypos is not used in this
                                                    // mode.
                                                    foreach (string line in mylines)
                                                    {
                                                        if (!String.IsNullOrWhiteSpace(line))
                                                            cb.ShowTextAligned(Element.ALIGN_CENTER, line, xpos + x, yposition / 2, (90));
                                                        x = x + Convert.ToInt32(item.fontsize); y = y + 0;
                                                    }
                                                }
                                                else if (!string.IsNullOrWhiteSpace(item.LabelAlign) && Convert.ToInt16(item.LabelAlign) == 1)
                                                {
                                                    // Centring measures the sample testdata, not the
                                                    // real value, with bold Arial at fSize in GDI+,
                                                    // giving a width in screen pixels. The text starts
                                                    // half that width before the page middle. Example: a
                                                    // page height of 384 and a sample 100 wide give 142.
                                                    Form dummy_form = new Form();
                                                    // CreateGraphics on a form that is never shown gives
                                                    // a screen device context. The measured width
                                                    // therefore follows the display's DPI and not the
                                                    // PDF page units.
                                                    System.Drawing.Graphics g = dummy_form.CreateGraphics();
                                                    System.Drawing.Font font1 = new System.Drawing.Font("Arial", fSize, System.Drawing.FontStyle.Bold);
                                                    System.Drawing.Size size1 = g.MeasureString(testdatactrl.ToString(), font1).ToSize();
                                                    font1.Dispose();
                                                    g.Dispose();
                                                    dummy_form.Dispose();
                                                    // Size.Width is an int, so the half width is
                                                    // integer-divided before it becomes a float.
                                                    // Example: a sample 101 wide gives 50.
                                                    float mysize = size1.Width / 2;
                                                    mysize = yposition / 2 - mysize;
                                                    foreach (string line in mylines)
                                                    {
                                                        if (!String.IsNullOrWhiteSpace(line))
                                                            cb.ShowTextAligned(Element.ALIGN_LEFT, line, xpos + x, mysize, (90));
                                                        x = x + Convert.ToInt32(item.fontsize); y = y + 0;
                                                    }
                                                }

                                            // LabelAlign 0 with textAlign 1 centres each line half
                                            // the sample width past ypos. Example: ypos 50 and a
                                            // sample 100 wide put the centre at 100.
                                            if (!string.IsNullOrWhiteSpace(item.textAlign) && !string.IsNullOrWhiteSpace(item.LabelAlign) && (Convert.ToInt16(item.LabelAlign) == 0 && Convert.ToInt16(item.textAlign) == 1))
                                            {
                                                Form dummy_form = new Form();
                                                System.Drawing.Graphics g = dummy_form.CreateGraphics();
                                                System.Drawing.Font font1 = new System.Drawing.Font("Arial", fSize, System.Drawing.FontStyle.Bold);
                                                System.Drawing.Size size1 = g.MeasureString(testdatactrl.ToString(), font1).ToSize();
                                                font1.Dispose();
                                                g.Dispose();
                                                dummy_form.Dispose();
                                                float mysize = size1.Width / 2;
                                                mysize = ypos + mysize;
                                                foreach (string line in mylines)
                                                {
                                                    if (!String.IsNullOrWhiteSpace(line))
                                                        cb.ShowTextAligned(Element.ALIGN_CENTER, line, xpos + x, mysize, (90));
                                                    x = x + Convert.ToInt32(item.fontsize); y = y + 0;
                                                }
                                            }

                                            // The remaining alignment combinations use the
                                            // template position directly, as does a blank textAlign.
                                            // A blank LabelAlign reads as 0.
                                            if (string.IsNullOrWhiteSpace(item.textAlign) || (Convert.ToInt16(item.textAlign) != 3 && (string.IsNullOrWhiteSpace(item.LabelAlign) || Convert.ToInt16(item.LabelAlign) != 1) && Convert.ToInt16(item.textAlign) != 1))
                                            {
                                                foreach (string line in mylines)
                                                {
                                                    if (!String.IsNullOrWhiteSpace(line))
                                                        cb.ShowTextAligned(!string.IsNullOrWhiteSpace(item.textAlign) ? ((Convert.ToInt16(item.textAlign) == 3) ? Element.ALIGN_LEFT : Convert.ToInt16(item.textAlign)) : Element.ALIGN_LEFT, line, xpos + x, ypos + y, item.orientation != "" ? Convert.ToSingle(item.orientation) : 0);
                                                    x = x + Convert.ToInt32(item.fontsize); y = y + 0;
                                                }
                                            }

                                        }
                                        else if (Convert.ToSingle(item.orientation) == 180) //180 Degree Print
                                        {
                                            // At 180 degrees each line steps one font size further
                                            // down the page. The fallback block below starts 2
                                            // units left of xpos.
                                            x = -2; y = 0;
                                            // textAlign 3 takes precedence over LabelAlign.
                                            // LabelAlign 1 applies only for other non-blank
                                            // textAlign values.
                                            if (!string.IsNullOrWhiteSpace(item.textAlign))
                                                if (Convert.ToInt16(item.textAlign) == 3)
                                                {
                                                    foreach (string line in mylines)
                                                    {
                                                        // textAlign 3 centres each line on the page width.
                                                        if (!String.IsNullOrWhiteSpace(line))
                                                            cb.ShowTextAligned(Element.ALIGN_CENTER, line, xposition / 2, ypos - y, (180));
                                                        x = x + 0; y = y + Convert.ToInt32(item.fontsize);
                                                    }
                                                }
                                                else if (!string.IsNullOrWhiteSpace(item.LabelAlign) && Convert.ToInt16(item.LabelAlign) == 1)
                                                {
                                                    Form dummy_form = new Form();
                                                    System.Drawing.Graphics g = dummy_form.CreateGraphics();
                                                    System.Drawing.Font font1 = new System.Drawing.Font("Arial", fSize, System.Drawing.FontStyle.Bold);
                                                    System.Drawing.Size size1 = g.MeasureString(testdatactrl.ToString(), font1).ToSize();
                                                    font1.Dispose();
                                                    g.Dispose();
                                                    dummy_form.Dispose();
                                                    float mysize = size1.Width / 2;
                                                    // Upside-down text runs leftward from its anchor, so
                                                    // the anchor sits half the sample width right of the
                                                    // page middle. Example: a page width of 384 and a
                                                    // sample 100 wide give 242.
                                                    mysize = xposition / 2 + mysize;
                                                    foreach (string line in mylines)
                                                    {
                                                        if (!String.IsNullOrWhiteSpace(line))
                                                            cb.ShowTextAligned(Element.ALIGN_LEFT, line, mysize, ypos - y, (180));
                                                        x = x + 0; y = y + Convert.ToInt32(item.fontsize);
                                                    }
                                                }

                                            // The reversal runs after the two blocks above and
                                            // before the two below. Stepping down the page, the
                                            // last line is then drawn highest, so when read upside
                                            // down the first line comes first. The blocks above
                                            // draw in the original order.
                                            Array.Reverse(mylines);
                                            if (!string.IsNullOrWhiteSpace(item.textAlign) && !string.IsNullOrWhiteSpace(item.LabelAlign) && (Convert.ToInt16(item.LabelAlign) == 0 && Convert.ToInt16(item.textAlign) == 1))
                                            {
                                                Form dummy_form = new Form();
                                                System.Drawing.Graphics g = dummy_form.CreateGraphics();
                                                System.Drawing.Font font1 = new System.Drawing.Font("Arial", fSize, System.Drawing.FontStyle.Bold);
                                                System.Drawing.Size size1 = g.MeasureString(testdatactrl.ToString(), font1).ToSize();
                                                font1.Dispose();
                                                g.Dispose();
                                                dummy_form.Dispose();
                                                float mysize = size1.Width / 2;
                                                // For upside-down text, the centre lies half the
                                                // sample width left of xpos.
                                                mysize = xpos - mysize;
                                                foreach (string line in mylines)
                                                {
                                                    if (!String.IsNullOrWhiteSpace(line))
                                                        cb.ShowTextAligned(Element.ALIGN_CENTER, line, mysize, ypos - y, (180));
                                                    x = x + 0; y = y + Convert.ToInt32(item.fontsize);
                                                }
                                            }

                                            if (string.IsNullOrWhiteSpace(item.textAlign) || (Convert.ToInt16(item.textAlign) != 3 && (string.IsNullOrWhiteSpace(item.LabelAlign) || Convert.ToInt16(item.LabelAlign) != 1) && Convert.ToInt16(item.textAlign) != 1))
                                            {
                                                foreach (string line in mylines)
                                                {
                                                    if (!String.IsNullOrWhiteSpace(line))
                                                        cb.ShowTextAligned(!string.IsNullOrWhiteSpace(item.textAlign) ? ((Convert.ToInt16(item.textAlign) == 3) ? Element.ALIGN_LEFT : Convert.ToInt16(item.textAlign)) : Element.ALIGN_LEFT, line, xpos + x, ypos - y, item.orientation != "" ? Convert.ToSingle(item.orientation) : 0);
                                                    x = x + 0; y = y + Convert.ToInt32(item.fontsize);
                                                }
                                            }

                                        }
                                        else if (Convert.ToSingle(item.orientation) == 270) //270 Degree Print
                                        {
                                            // At 270 degrees the lines stack to the left. The
                                            // first starts 18 units left of xpos, and each next
                                            // line a further font size.
                                            x = 18; y = 0;
                                            if (!string.IsNullOrWhiteSpace(item.textAlign))
                                                if (Convert.ToInt16(item.textAlign) == 3)
                                                {
                                                    // textAlign 3 centres each line on the page height,
                                                    // and each line sits one font size further left than
                                                    // the last.
                                                    foreach (string line in mylines)
                                                    {
                                                        if (!String.IsNullOrWhiteSpace(line))
                                                            cb.ShowTextAligned(Element.ALIGN_CENTER, line, xpos - x, yposition / 2, (270));
                                                        x = x + Convert.ToInt32(item.fontsize); y = y + 0;
                                                    }
                                                }
                                                else if (!string.IsNullOrWhiteSpace(item.LabelAlign) && Convert.ToInt16(item.LabelAlign) == 1)
                                                {
                                                    Form dummy_form = new Form();
                                                    System.Drawing.Graphics g = dummy_form.CreateGraphics();
                                                    System.Drawing.Font font1 = new System.Drawing.Font("Arial", fSize, System.Drawing.FontStyle.Bold);
                                                    System.Drawing.Size size1 = g.MeasureString(testdatactrl.ToString(), font1).ToSize();
                                                    font1.Dispose();
                                                    g.Dispose();
                                                    dummy_form.Dispose();
                                                    float mysize = size1.Width / 2;
                                                    // Text at 270 degrees runs downward, so the start
                                                    // sits half the sample width above the page middle.
                                                    // Example: a page height of 384 and a sample 100
                                                    // wide give 242.
                                                    mysize = yposition / 2 + mysize;
                                                    foreach (string line in mylines)
                                                    {
                                                        if (!String.IsNullOrWhiteSpace(line))
                                                            cb.ShowTextAligned(Element.ALIGN_LEFT, line, xpos - x, mysize, (270));
                                                        x = x + Convert.ToInt32(item.fontsize); y = y + 0;
                                                    }
                                                }

                                            if (!string.IsNullOrWhiteSpace(item.textAlign) && !string.IsNullOrWhiteSpace(item.LabelAlign) && (Convert.ToInt16(item.LabelAlign) == 0 && Convert.ToInt16(item.textAlign) == 1))
                                            {
                                                Form dummy_form = new Form();
                                                System.Drawing.Graphics g = dummy_form.CreateGraphics();
                                                System.Drawing.Font font1 = new System.Drawing.Font("Arial", fSize, System.Drawing.FontStyle.Bold);
                                                System.Drawing.Size size1 = g.MeasureString(testdatactrl.ToString(), font1).ToSize();
                                                font1.Dispose();
                                                g.Dispose();
                                                dummy_form.Dispose();
                                                float mysize = size1.Width / 2;
                                                // The centre lies half the sample width below ypos,
                                                // since the text runs downward.
                                                mysize = ypos - mysize;
                                                foreach (string line in mylines)
                                                {
                                                    if (!String.IsNullOrWhiteSpace(line))
                                                        cb.ShowTextAligned(Element.ALIGN_CENTER, line, xpos - x, mysize, (270));
                                                    x = x + Convert.ToInt32(item.fontsize); y = y + 0;
                                                }
                                            }

                                            if (string.IsNullOrWhiteSpace(item.textAlign) || (Convert.ToInt16(item.textAlign) != 3 && (string.IsNullOrWhiteSpace(item.LabelAlign) || Convert.ToInt16(item.LabelAlign) != 1) && Convert.ToInt16(item.textAlign) != 1))
                                            {
                                                foreach (string line in mylines)
                                                {
                                                    if (!String.IsNullOrWhiteSpace(line))
                                                        cb.ShowTextAligned(!string.IsNullOrWhiteSpace(item.textAlign) ? ((Convert.ToInt16(item.textAlign) == 3) ? Element.ALIGN_LEFT : Convert.ToInt16(item.textAlign)) : Element.ALIGN_LEFT, line, xpos - x, ypos - y, item.orientation != "" ? Convert.ToSingle(item.orientation) : 0);
                                                    x = x + Convert.ToInt32(item.fontsize); y = y + 0;
                                                }
                                            }

                                        }
                                        else if (Convert.ToSingle(item.orientation) == 45) //45 Degree Print
                                        {

                                            // At 45 degrees each line moves 7 right and 7 down.
                                            x = 0;
                                            y = 0;
                                            foreach (string line in mylines)
                                            {
                                                if (!String.IsNullOrWhiteSpace(line))
                                                    cb.ShowTextAligned(!string.IsNullOrWhiteSpace(item.textAlign) ? ((Convert.ToInt16(item.textAlign) == 3) ? Element.ALIGN_LEFT : Convert.ToInt16(item.textAlign)) : Element.ALIGN_LEFT, line.ToString(), xpos + x, ypos - y, item.orientation != "" ? Convert.ToSingle(item.orientation) : 0);
                                                x = x + 7;
                                                y = y + 7;
                                            }
                                        }
                                        else if ((Convert.ToSingle(item.orientation) == 360) || Convert.ToSingle(item.orientation) == 0) //Horizontal
                                        {
                                            // Horizontal text: each line sits one font size below
                                            // the previous one, starting at ypos.
                                            x = 0;
                                            y = 0;
                                            if (!string.IsNullOrWhiteSpace(item.textAlign))
                                                if (Convert.ToInt16(item.textAlign) == 3)
                                                {
                                                    // Each centred line sits one font size below the
                                                    // previous one, and the first sits at ypos.
                                                    foreach (string line in mylines)
                                                    {
                                                        if (!String.IsNullOrWhiteSpace(line))
                                                            cb.ShowTextAligned(Element.ALIGN_CENTER, line, xposition / 2, ypos - y, (0));
                                                        x = x + 0; y = y + Convert.ToInt32(item.fontsize);
                                                    }
                                                }
                                                else if (!string.IsNullOrWhiteSpace(item.LabelAlign) && Convert.ToInt16(item.LabelAlign) == 1)
                                                {
                                                    Form dummy_form = new Form();
                                                    System.Drawing.Graphics g = dummy_form.CreateGraphics();
                                                    System.Drawing.Font font1 = new System.Drawing.Font("Arial", fSize, System.Drawing.FontStyle.Bold);
                                                    System.Drawing.Size size1 = g.MeasureString(testdatactrl.ToString(), font1).ToSize();
                                                    font1.Dispose();
                                                    g.Dispose();
                                                    dummy_form.Dispose();
                                                    float mysize = size1.Width / 2;
                                                    // Example: a 384-wide page and a sample 100 wide
                                                    // start the text at 142.
                                                    float sub = xposition / 2 - mysize;
                                                    // All lines start at the same x, found from the
                                                    // sample width, so lines of different lengths share
                                                    // a left edge and are not centred one by one.
                                                    foreach (string line in mylines)
                                                    {
                                                        if (!String.IsNullOrWhiteSpace(line))
                                                            cb.ShowTextAligned(Element.ALIGN_LEFT, line, sub, ypos - y, (0));
                                                        x = x + 0; y = y + Convert.ToInt32(item.fontsize);
                                                    }
                                                }

                                            if (!string.IsNullOrWhiteSpace(item.textAlign) && !string.IsNullOrWhiteSpace(item.LabelAlign) && (Convert.ToInt16(item.LabelAlign) == 0 && Convert.ToInt16(item.textAlign) == 1))
                                            {
                                                Form dummy_form = new Form();
                                                System.Drawing.Graphics g = dummy_form.CreateGraphics();
                                                System.Drawing.Font font1 = new System.Drawing.Font("Arial", fSize, System.Drawing.FontStyle.Bold);
                                                System.Drawing.Size size1 = g.MeasureString(testdatactrl.ToString(), font1).ToSize();
                                                font1.Dispose();
                                                g.Dispose();
                                                dummy_form.Dispose();
                                                float mysize = size1.Width / 2;
                                                // The centre lies half the sample width right of
                                                // xpos. Example: xpos 50 and a sample 100 wide give
                                                // 100.
                                                mysize = xpos + mysize;
                                                // Each line is centred on the same point, unlike the
                                                // LabelAlign 1 case above, where the lines share a
                                                // left edge.
                                                foreach (string line in mylines)
                                                {
                                                    if (!String.IsNullOrWhiteSpace(line))
                                                        cb.ShowTextAligned(Element.ALIGN_CENTER, line, mysize, ypos - y, (0));
                                                    x = x + 0; y = y + Convert.ToInt32(item.fontsize);
                                                }
                                            }

                                            if (string.IsNullOrWhiteSpace(item.textAlign) || (Convert.ToInt16(item.textAlign) != 3 && (string.IsNullOrWhiteSpace(item.LabelAlign) || Convert.ToInt16(item.LabelAlign) != 1) && Convert.ToInt16(item.textAlign) != 1))
                                            {
                                                foreach (string line in mylines)
                                                {
                                                    if (!String.IsNullOrWhiteSpace(line))
                                                        cb.ShowTextAligned(!string.IsNullOrWhiteSpace(item.textAlign) ? ((Convert.ToInt16(item.textAlign) == 3) ? Element.ALIGN_LEFT : Convert.ToInt16(item.textAlign)) : Element.ALIGN_LEFT, line, xpos + x, ypos - y, item.orientation != "" ? Convert.ToSingle(item.orientation) : 0);
                                                    x = x + 0; y = y + Convert.ToInt32(item.fontsize);
                                                }
                                            }
                                        }
                                    }
                                    else if (lineitemdescfield == true && linebreakenable != false && fieldText != null && fieldText.ToString().Contains("\n"))
                                    {
                                        // Line-break path. LineBreakByChar receives the value with
                                        // "\n" as the separator, and its result is split on
                                        // "\r\n". This path does no page centring for textAlign 3;
                                        // those lines are drawn left-aligned.
                                        filepath = LineBreakByChar(Convert.ToString(fieldText), "\n", fSize);
                                        string[] seprator = new string[] { "\r\n" };
                                        // No sample text is wrapped in this path. Any centring
                                        // uses frmgetsize results taken from the real text.
                                        string[] mylines = filepath.Split(seprator, StringSplitOptions.None);
                                        // orientation must parse as a number here. A blank value
                                        // throws FormatException into the outer catch and ends the
                                        // run.
                                        if (Convert.ToSingle(item.orientation) == 30) //30 Degree Print
                                        {
                                            x = 0;
                                            y = 0;
                                            // This shift needs LabelAlign 1 together with
                                            // textAlign 3. The draw call below then uses left
                                            // alignment, because 3 maps to left.
                                            if (!string.IsNullOrWhiteSpace(item.textAlign) && !string.IsNullOrWhiteSpace(item.LabelAlign) && (Convert.ToInt16(item.LabelAlign) == 1 && Convert.ToInt16(item.textAlign) == 3) && mylines.Length > 0)
                                            {
                                                // Finds the index of the longest line. With equal
                                                // lengths the ordering is stable, so the last of
                                                // them wins.
                                                var maxIndex = mylines.Select((str, li) => new
                                                {
                                                    len = str.Length,
                                                    Index = li
                                                }).OrderBy(entry => entry.len).Last().Index;
                                                // valH is read after the form is shown and hidden,
                                                // and it must be whole-number text for
                                                // Convert.ToInt16. The shift is valH / 3.5, so a
                                                // valH of 70 moves the text 20 right. xpos is reset
                                                // only per element, so this shift is added again for
                                                // every row.
                                                frmgetsize frm1 = new frmgetsize(mylines[maxIndex].ToString(), item.fontsize);
                                                frm1.Show();
                                                frm1.Hide();
                                                xpos = xpos + Convert.ToInt16(frm1.valH) / 3.5f;
                                                frm1.Close();
                                            }
                                            foreach (string line in mylines)
                                            {
                                                if (!String.IsNullOrWhiteSpace(line))
                                                    cb.ShowTextAligned(!string.IsNullOrWhiteSpace(item.textAlign) ? ((Convert.ToInt16(item.textAlign) == 3) ? Element.ALIGN_LEFT : Convert.ToInt16(item.textAlign)) : Element.ALIGN_LEFT, line.ToString(), xpos + x, ypos - y, item.orientation != "" ? Convert.ToSingle(item.orientation) : 0);
                                                x = x + 5;
                                                y = y + 8;
                                            }
                                        }
                                        else if (Convert.ToSingle(item.orientation) == 60) //60 Degree Print
                                        {

                                            x = 0;
                                            y = 0;
                                            if (!string.IsNullOrWhiteSpace(item.textAlign) && !string.IsNullOrWhiteSpace(item.LabelAlign) && (Convert.ToInt16(item.LabelAlign) == 1 && Convert.ToInt16(item.textAlign) == 3) && mylines.Length > 0)
                                            {
                                                var maxIndex = mylines.Select((str, li) => new
                                                {
                                                    len = str.Length,
                                                    Index = li
                                                }).OrderBy(entry => entry.len).Last().Index;
                                                frmgetsize frm1 = new frmgetsize(mylines[maxIndex].ToString(), item.fontsize);
                                                frm1.Show();
                                                frm1.Hide();
                                                xpos = xpos + Convert.ToInt16(frm1.valH) / 3.5f;
                                                frm1.Close();
                                            }
                                            foreach (string line in mylines)
                                            {
                                                if (!String.IsNullOrWhiteSpace(line))
                                                    cb.ShowTextAligned(!string.IsNullOrWhiteSpace(item.textAlign) ? ((Convert.ToInt16(item.textAlign) == 3) ? Element.ALIGN_LEFT : Convert.ToInt16(item.textAlign)) : Element.ALIGN_LEFT, line.ToString(), xpos + x, ypos - y, item.orientation != "" ? Convert.ToSingle(item.orientation) : 0);
                                                x = x + 8;
                                                y = y + 6;
                                            }
                                        }
                                        else if (Convert.ToSingle(item.orientation) == 90) //90 Degree Print
                                        {
                                            x = Convert.ToInt16(item.fontsize); y = 0;
                                            if (!string.IsNullOrWhiteSpace(item.textAlign) && Convert.ToInt16(item.textAlign) == 3)
                                            {
                                                // Here frmgetsize receives the whole joined text
                                                // from LineBreakByChar, line separators included,
                                                // not only the longest line.
                                                frmgetsize frm1 = new frmgetsize(filepath.ToString(), item.fontsize);
                                                frm1.Show();
                                                frm1.Hide();
                                                string d = frm1.valH;
                                                // Moves the start up by a quarter of valH; a valH of
                                                // 40 moves it 10. With LabelAlign 1, the block below
                                                // adds a second shift based on the longest line.
                                                ypos = ypos + Convert.ToInt16(d) / 4f;
                                                frm1.Close();
                                                y = 0;
                                            }

                                            if (!string.IsNullOrWhiteSpace(item.textAlign) && !string.IsNullOrWhiteSpace(item.LabelAlign) && (Convert.ToInt16(item.LabelAlign) == 1 && Convert.ToInt16(item.textAlign) == 3) && mylines.Length > 0)
                                            {
                                                var maxIndex = mylines.Select((str, li) => new
                                                {
                                                    len = str.Length,
                                                    Index = li
                                                }).OrderBy(entry => entry.len).Last().Index;
                                                frmgetsize frm1 = new frmgetsize(mylines[maxIndex].ToString(), item.fontsize);
                                                frm1.Show();
                                                frm1.Hide();
                                                string d = frm1.valH;
                                                frm1.Close();
                                                ypos = ypos + Convert.ToInt16(d) / 4f;
                                            }

                                            // The lines step right by one font size each, the same
                                            // stacking as in the wrap layout at 90 degrees.
                                            foreach (string line in mylines)
                                            {
                                                if (!String.IsNullOrWhiteSpace(line))
                                                    cb.ShowTextAligned(!string.IsNullOrWhiteSpace(item.textAlign) ? ((Convert.ToInt16(item.textAlign) == 3) ? Element.ALIGN_LEFT : Convert.ToInt16(item.textAlign)) : Element.ALIGN_LEFT, line, xpos + x, ypos - y, item.orientation != "" ? Convert.ToSingle(item.orientation) : 0);
                                                x = x + Convert.ToInt32(item.fontsize);
                                                y = y + 0;
                                            }

                                        }
                                        else if (Convert.ToSingle(item.orientation) == 180) //180 Degree Print
                                        {
                                            x = -2; y = 0;
                                            if (!string.IsNullOrWhiteSpace(item.textAlign) && Convert.ToInt16(item.textAlign) == 3)
                                            {
                                                frmgetsize frm1 = new frmgetsize(filepath.ToString(), item.fontsize);
                                                frm1.Show();
                                                frm1.Hide();
                                                string d = frm1.valW;
                                                // Moves the start left by a quarter of valH.
                                                xpos = xpos - Convert.ToInt16(frm1.valH) / 4f;
                                                frm1.Close();
                                                y = 0;
                                            }

                                            // Reversed before drawing so the upside-down lines
                                            // read in order, as in the wrap path.
                                            Array.Reverse(mylines);
                                            if (!string.IsNullOrWhiteSpace(item.textAlign) && !string.IsNullOrWhiteSpace(item.LabelAlign) && (Convert.ToInt16(item.LabelAlign) == 1 && Convert.ToInt16(item.textAlign) == 3) && mylines.Length > 0)
                                            {
                                                var maxIndex = mylines.Select((str, li) => new
                                                {
                                                    len = str.Length,
                                                    Index = li
                                                }).OrderBy(entry => entry.len).Last().Index;
                                                frmgetsize frm1 = new frmgetsize(mylines[maxIndex].ToString(), item.fontsize);
                                                frm1.Show();
                                                frm1.Hide();
                                                string d = frm1.valH;
                                                frm1.Close();
                                                xpos = xpos - Convert.ToInt16(d) / 4f;
                                            }

                                            // All lines share xpos plus x, with x fixed at -2, and
                                            // each line steps one font size further down.
                                            foreach (string line in mylines)
                                            {
                                                if (!String.IsNullOrWhiteSpace(line))
                                                    cb.ShowTextAligned(!string.IsNullOrWhiteSpace(item.textAlign) ? ((Convert.ToInt16(item.textAlign) == 3) ? Element.ALIGN_LEFT : Convert.ToInt16(item.textAlign)) : Element.ALIGN_LEFT, line, xpos + x, ypos - y, item.orientation != "" ? Convert.ToSingle(item.orientation) : 0);
                                                x = x + 0; y = y + Convert.ToInt32(item.fontsize);
                                            }

                                        }
                                        else if (Convert.ToSingle(item.orientation) == 270) //270 Degree Print
                                        {
                                            x = 18; y = 0;
                                            if (!string.IsNullOrWhiteSpace(item.textAlign) && Convert.ToInt16(item.textAlign) == 3)
                                            {
                                                x = 18;
                                                frmgetsize frm1 = new frmgetsize(filepath.ToString(), item.fontsize);
                                                frm1.Show();
                                                frm1.Hide();
                                                string d = frm1.valH;
                                                // Moves the start down by a quarter of valH, and the
                                                // first line starts 5 below ypos.
                                                ypos = ypos - Convert.ToInt16(d) / 4f;
                                                frm1.Close();
                                                y = 5;
                                            }

                                            if (!string.IsNullOrWhiteSpace(item.textAlign) && !string.IsNullOrWhiteSpace(item.LabelAlign) && (Convert.ToInt16(item.LabelAlign) == 1 && Convert.ToInt16(item.textAlign) == 3) && mylines.Length > 0)
                                            {
                                                var maxIndex = mylines.Select((str, li) => new
                                                {
                                                    len = str.Length,
                                                    Index = li
                                                }).OrderBy(entry => entry.len).Last().Index;
                                                frmgetsize frm1 = new frmgetsize(mylines[maxIndex].ToString(), item.fontsize);
                                                frm1.Show();
                                                frm1.Hide();
                                                string d = frm1.valH;
                                                frm1.Close();
                                                ypos = ypos - Convert.ToInt16(d) / 4f;
                                            }

                                            foreach (string line in mylines)
                                            {
                                                if (!String.IsNullOrWhiteSpace(line))
                                                    cb.ShowTextAligned(!string.IsNullOrWhiteSpace(item.textAlign) ? ((Convert.ToInt16(item.textAlign) == 3) ? Element.ALIGN_LEFT : Convert.ToInt16(item.textAlign)) : Element.ALIGN_LEFT, line, xpos - x, ypos - y, item.orientation != "" ? Convert.ToSingle(item.orientation) : 0);
                                                x = x + Convert.ToInt32(item.fontsize); y = y + 0;
                                            }

                                        }
                                        else if (Convert.ToSingle(item.orientation) == 45) //45 Degree Print
                                        {

                                            x = 0;
                                            y = 0;
                                            if (!string.IsNullOrWhiteSpace(item.textAlign) && !string.IsNullOrWhiteSpace(item.LabelAlign) && (Convert.ToInt16(item.LabelAlign) == 1 && Convert.ToInt16(item.textAlign) == 3) && mylines.Length > 0)
                                            {
                                                var maxIndex = mylines.Select((str, li) => new
                                                {
                                                    len = str.Length,
                                                    Index = li
                                                }).OrderBy(entry => entry.len).Last().Index;
                                                frmgetsize frm1 = new frmgetsize(mylines[maxIndex].ToString(), item.fontsize);
                                                frm1.Show();
                                                frm1.Hide();
                                                xpos = xpos + Convert.ToInt16(frm1.valH) / 3.5f;
                                                frm1.Close();
                                            }
                                            foreach (string line in mylines)
                                            {
                                                if (!String.IsNullOrWhiteSpace(line))
                                                    cb.ShowTextAligned(!string.IsNullOrWhiteSpace(item.textAlign) ? ((Convert.ToInt16(item.textAlign) == 3) ? Element.ALIGN_LEFT : Convert.ToInt16(item.textAlign)) : Element.ALIGN_LEFT, line.ToString(), xpos + x, ypos - y, item.orientation != "" ? Convert.ToSingle(item.orientation) : 0);
                                                x = x + 7;
                                                y = y + 7;
                                            }
                                        }
                                        else if ((Convert.ToSingle(item.orientation) == 360) || Convert.ToSingle(item.orientation) == 0) //Horizontal
                                        {
                                            x = 0;
                                            y = 0;
                                            if (!string.IsNullOrWhiteSpace(item.textAlign) && Convert.ToInt16(item.textAlign) == 3)
                                            {
                                                frmgetsize frm1 = new frmgetsize(filepath.ToString(), item.fontsize);
                                                frm1.Show();
                                                frm1.Hide();
                                                string d = frm1.valW;
                                                // Moves the start right by valH / 3.5, and the first
                                                // line starts 3 above ypos.
                                                xpos = xpos + Convert.ToInt16(frm1.valH) / 3.5f;
                                                frm1.Close();
                                                y = -3;
                                            }

                                            if (!string.IsNullOrWhiteSpace(item.textAlign) && !string.IsNullOrWhiteSpace(item.LabelAlign) && (Convert.ToInt16(item.LabelAlign) == 1 && Convert.ToInt16(item.textAlign) == 3) && mylines.Length > 0)
                                            {
                                                var maxIndex = mylines.Select((str, li) => new
                                                {
                                                    len = str.Length,
                                                    Index = li
                                                }).OrderBy(entry => entry.len).Last().Index;
                                                frmgetsize frm1 = new frmgetsize(mylines[maxIndex].ToString(), item.fontsize);
                                                frm1.Show();
                                                frm1.Hide();
                                                xpos = xpos + Convert.ToInt16(frm1.valH) / 3.5f;
                                                frm1.Close();
                                            }

                                            foreach (string line in mylines)
                                            {
                                                if (!String.IsNullOrWhiteSpace(line))
                                                    cb.ShowTextAligned(!string.IsNullOrWhiteSpace(item.textAlign) ? ((Convert.ToInt16(item.textAlign) == 3) ? Element.ALIGN_LEFT : Convert.ToInt16(item.textAlign)) : Element.ALIGN_LEFT, line, xpos + x, ypos - y, item.orientation != "" ? Convert.ToSingle(item.orientation) : 0);
                                                x = x + 0; y = y + Convert.ToInt32(item.fontsize);
                                            }
                                        }
                                    }
                                    else if (!string.IsNullOrWhiteSpace(item.orientation) && Convert.ToSingle(item.orientation) > 0 && sb != null)
                                    {
                                        // Reached only with a wordwrap of 0 or less, which is
                                        // passed to WordWrap unchanged. The layout below matches
                                        // the wrap path.
                                        filepath = WordWrap(fieldvalue.ToString(), Convert.ToInt32(item.wordwrap), fSize);
                                        // The sample text is wrapped with the same width and size
                                        // as the value, so the measured width matches the wrapped
                                        // layout.
                                        string testdatactrl = string.Empty;
                                        testdatactrl = WordWrap(item.testdata.ToString(), Convert.ToInt32(item.wordwrap), fSize);
                                        string[] seprator = new string[] { "\r\n" };
                                        string[] mylines = filepath.Split(seprator, StringSplitOptions.None);
                                        // The horizontal arm at the end serves 360 only in this
                                        // path, because an orientation of 0 fails the test that
                                        // selected it.
                                        if (Convert.ToSingle(item.orientation) == 30) //30 Degree Print
                                        {
                                            x = 0;
                                            y = 0;
                                            foreach (string line in mylines)
                                            {
                                                if (!String.IsNullOrWhiteSpace(line))
                                                    cb.ShowTextAligned(!string.IsNullOrWhiteSpace(item.textAlign) ? ((Convert.ToInt16(item.textAlign) == 3) ? Element.ALIGN_LEFT : Convert.ToInt16(item.textAlign)) : Element.ALIGN_LEFT, line.ToString(), xpos + x, ypos - y, item.orientation != "" ? Convert.ToSingle(item.orientation) : 0);
                                                x = x + 5;
                                                y = y + 8;
                                            }
                                        }
                                        else if (Convert.ToSingle(item.orientation) == 60) //60 Degree Print
                                        {

                                            x = 0;
                                            y = 0;
                                            foreach (string line in mylines)
                                            {
                                                if (!String.IsNullOrWhiteSpace(line))
                                                    cb.ShowTextAligned(!string.IsNullOrWhiteSpace(item.textAlign) ? ((Convert.ToInt16(item.textAlign) == 3) ? Element.ALIGN_LEFT : Convert.ToInt16(item.textAlign)) : Element.ALIGN_LEFT, line.ToString(), xpos + x, ypos - y, item.orientation != "" ? Convert.ToSingle(item.orientation) : 0);
                                                x = x + 8;
                                                y = y + 6;
                                            }
                                        }
                                        else if (Convert.ToSingle(item.orientation) == 90) //90 Degree Print
                                        {
                                            x = Convert.ToInt16(item.fontsize); y = 0;
                                            if (!string.IsNullOrWhiteSpace(item.textAlign))
                                                if (Convert.ToInt16(item.textAlign) == 3)
                                                {
                                                    foreach (string line in mylines)
                                                    {
                                                        if (!String.IsNullOrWhiteSpace(line))
                                                            cb.ShowTextAligned(Element.ALIGN_CENTER, line, xpos + x, yposition / 2, (90));
                                                        x = x + Convert.ToInt32(item.fontsize); y = y + 0;
                                                    }
                                                }
                                                else if (!string.IsNullOrWhiteSpace(item.LabelAlign) && Convert.ToInt16(item.LabelAlign) == 1)
                                                {
                                                    Form dummy_form = new Form();
                                                    System.Drawing.Graphics g = dummy_form.CreateGraphics();
                                                    System.Drawing.Font font1 = new System.Drawing.Font("Arial", fSize, System.Drawing.FontStyle.Bold);
                                                    System.Drawing.Size size1 = g.MeasureString(testdatactrl.ToString(), font1).ToSize();
                                                    font1.Dispose();
                                                    g.Dispose();
                                                    dummy_form.Dispose();
                                                    float mysize = size1.Width / 2;
                                                    mysize = yposition / 2 - mysize;
                                                    foreach (string line in mylines)
                                                    {
                                                        if (!String.IsNullOrWhiteSpace(line))
                                                            cb.ShowTextAligned(Element.ALIGN_LEFT, line, xpos + x, mysize, (90));
                                                        x = x + Convert.ToInt32(item.fontsize); y = y + 0;
                                                    }
                                                }

                                            if (!string.IsNullOrWhiteSpace(item.textAlign) && !string.IsNullOrWhiteSpace(item.LabelAlign) && (Convert.ToInt16(item.LabelAlign) == 0 && Convert.ToInt16(item.textAlign) == 1))
                                            {
                                                Form dummy_form = new Form();
                                                System.Drawing.Graphics g = dummy_form.CreateGraphics();
                                                System.Drawing.Font font1 = new System.Drawing.Font("Arial", fSize, System.Drawing.FontStyle.Bold);
                                                System.Drawing.Size size1 = g.MeasureString(testdatactrl.ToString(), font1).ToSize();
                                                font1.Dispose();
                                                g.Dispose();
                                                dummy_form.Dispose();
                                                float mysize = size1.Width / 2;
                                                mysize = ypos + mysize;
                                                foreach (string line in mylines)
                                                {
                                                    if (!String.IsNullOrWhiteSpace(line))
                                                        cb.ShowTextAligned(Element.ALIGN_CENTER, line, xpos + x, mysize, (90));
                                                    x = x + Convert.ToInt32(item.fontsize); y = y + 0;
                                                }
                                            }

                                            if (string.IsNullOrWhiteSpace(item.textAlign) || (Convert.ToInt16(item.textAlign) != 3 && (string.IsNullOrWhiteSpace(item.LabelAlign) || Convert.ToInt16(item.LabelAlign) != 1) && Convert.ToInt16(item.textAlign) != 1))
                                            {
                                                foreach (string line in mylines)
                                                {
                                                    if (!String.IsNullOrWhiteSpace(line))
                                                        cb.ShowTextAligned(!string.IsNullOrWhiteSpace(item.textAlign) ? ((Convert.ToInt16(item.textAlign) == 3) ? Element.ALIGN_LEFT : Convert.ToInt16(item.textAlign)) : Element.ALIGN_LEFT, line, xpos + x, ypos + y, item.orientation != "" ? Convert.ToSingle(item.orientation) : 0);
                                                    x = x + Convert.ToInt32(item.fontsize); y = y + 0;
                                                }
                                            }

                                        }
                                        else if (Convert.ToSingle(item.orientation) == 180) //180 Degree Print
                                        {
                                            x = -2; y = 0;
                                            if (!string.IsNullOrWhiteSpace(item.textAlign))
                                                if (Convert.ToInt16(item.textAlign) == 3)
                                                {
                                                    foreach (string line in mylines)
                                                    {
                                                        if (!String.IsNullOrWhiteSpace(line))
                                                            cb.ShowTextAligned(Element.ALIGN_CENTER, line, xposition / 2, ypos - y, (180));
                                                        x = x + 0; y = y + Convert.ToInt32(item.fontsize);
                                                    }
                                                }
                                                else if (!string.IsNullOrWhiteSpace(item.LabelAlign) && Convert.ToInt16(item.LabelAlign) == 1)
                                                {
                                                    Form dummy_form = new Form();
                                                    System.Drawing.Graphics g = dummy_form.CreateGraphics();
                                                    System.Drawing.Font font1 = new System.Drawing.Font("Arial", fSize, System.Drawing.FontStyle.Bold);
                                                    System.Drawing.Size size1 = g.MeasureString(testdatactrl.ToString(), font1).ToSize();
                                                    font1.Dispose();
                                                    g.Dispose();
                                                    dummy_form.Dispose();
                                                    float mysize = size1.Width / 2;
                                                    mysize = xposition / 2 + mysize;
                                                    foreach (string line in mylines)
                                                    {
                                                        if (!String.IsNullOrWhiteSpace(line))
                                                            cb.ShowTextAligned(Element.ALIGN_LEFT, line, mysize, ypos - y, (180));
                                                        x = x + 0; y = y + Convert.ToInt32(item.fontsize);
                                                    }
                                                }

                                            Array.Reverse(mylines);
                                            if (!string.IsNullOrWhiteSpace(item.textAlign) && !string.IsNullOrWhiteSpace(item.LabelAlign) && (Convert.ToInt16(item.LabelAlign) == 0 && Convert.ToInt16(item.textAlign) == 1))
                                            {
                                                Form dummy_form = new Form();
                                                System.Drawing.Graphics g = dummy_form.CreateGraphics();
                                                System.Drawing.Font font1 = new System.Drawing.Font("Arial", fSize, System.Drawing.FontStyle.Bold);
                                                System.Drawing.Size size1 = g.MeasureString(testdatactrl.ToString(), font1).ToSize();
                                                font1.Dispose();
                                                g.Dispose();
                                                dummy_form.Dispose();
                                                float mysize = size1.Width / 2;
                                                mysize = xpos - mysize;
                                                foreach (string line in mylines)
                                                {
                                                    if (!String.IsNullOrWhiteSpace(line))
                                                        cb.ShowTextAligned(Element.ALIGN_CENTER, line, mysize, ypos - y, (180));
                                                    x = x + 0; y = y + Convert.ToInt32(item.fontsize);
                                                }
                                            }

                                            if (string.IsNullOrWhiteSpace(item.textAlign) || (Convert.ToInt16(item.textAlign) != 3 && (string.IsNullOrWhiteSpace(item.LabelAlign) || Convert.ToInt16(item.LabelAlign) != 1) && Convert.ToInt16(item.textAlign) != 1))
                                            {
                                                foreach (string line in mylines)
                                                {
                                                    if (!String.IsNullOrWhiteSpace(line))
                                                        cb.ShowTextAligned(!string.IsNullOrWhiteSpace(item.textAlign) ? ((Convert.ToInt16(item.textAlign) == 3) ? Element.ALIGN_LEFT : Convert.ToInt16(item.textAlign)) : Element.ALIGN_LEFT, line, xpos + x, ypos - y, item.orientation != "" ? Convert.ToSingle(item.orientation) : 0);
                                                    x = x + 0; y = y + Convert.ToInt32(item.fontsize);
                                                }
                                            }

                                        }
                                        else if (Convert.ToSingle(item.orientation) == 270) //270 Degree Print
                                        {
                                            x = 18; y = 0;
                                            if (!string.IsNullOrWhiteSpace(item.textAlign))
                                                if (Convert.ToInt16(item.textAlign) == 3)
                                                {
                                                    foreach (string line in mylines)
                                                    {
                                                        if (!String.IsNullOrWhiteSpace(line))
                                                            cb.ShowTextAligned(Element.ALIGN_CENTER, line, xpos - x, yposition / 2, (270));
                                                        x = x + Convert.ToInt32(item.fontsize); y = y + 0;
                                                    }
                                                }
                                                else if (!string.IsNullOrWhiteSpace(item.LabelAlign) && Convert.ToInt16(item.LabelAlign) == 1)
                                                {
                                                    Form dummy_form = new Form();
                                                    System.Drawing.Graphics g = dummy_form.CreateGraphics();
                                                    System.Drawing.Font font1 = new System.Drawing.Font("Arial", fSize, System.Drawing.FontStyle.Bold);
                                                    System.Drawing.Size size1 = g.MeasureString(testdatactrl.ToString(), font1).ToSize();
                                                    font1.Dispose();
                                                    g.Dispose();
                                                    dummy_form.Dispose();
                                                    float mysize = size1.Width / 2;
                                                    mysize = yposition / 2 + mysize;
                                                    foreach (string line in mylines)
                                                    {
                                                        if (!String.IsNullOrWhiteSpace(line))
                                                            cb.ShowTextAligned(Element.ALIGN_LEFT, line, xpos - x, mysize, (270));
                                                        x = x + Convert.ToInt32(item.fontsize); y = y + 0;
                                                    }
                                                }

                                            if (!string.IsNullOrWhiteSpace(item.textAlign) && !string.IsNullOrWhiteSpace(item.LabelAlign) && (Convert.ToInt16(item.LabelAlign) == 0 && Convert.ToInt16(item.textAlign) == 1))
                                            {
                                                Form dummy_form = new Form();
                                                System.Drawing.Graphics g = dummy_form.CreateGraphics();
                                                System.Drawing.Font font1 = new System.Drawing.Font("Arial", fSize, System.Drawing.FontStyle.Bold);
                                                System.Drawing.Size size1 = g.MeasureString(testdatactrl.ToString(), font1).ToSize();
                                                font1.Dispose();
                                                g.Dispose();
                                                dummy_form.Dispose();
                                                float mysize = size1.Width / 2;
                                                mysize = ypos - mysize;
                                                foreach (string line in mylines)
                                                {
                                                    if (!String.IsNullOrWhiteSpace(line))
                                                        cb.ShowTextAligned(Element.ALIGN_CENTER, line, xpos - x, mysize, (270));
                                                    x = x + Convert.ToInt32(item.fontsize); y = y + 0;
                                                }
                                            }

                                            if (string.IsNullOrWhiteSpace(item.textAlign) || (Convert.ToInt16(item.textAlign) != 3 && (string.IsNullOrWhiteSpace(item.LabelAlign) || Convert.ToInt16(item.LabelAlign) != 1) && Convert.ToInt16(item.textAlign) != 1))
                                            {
                                                foreach (string line in mylines)
                                                {
                                                    if (!String.IsNullOrWhiteSpace(line))
                                                        cb.ShowTextAligned(!string.IsNullOrWhiteSpace(item.textAlign) ? ((Convert.ToInt16(item.textAlign) == 3) ? Element.ALIGN_LEFT : Convert.ToInt16(item.textAlign)) : Element.ALIGN_LEFT, line, xpos - x, ypos - y, item.orientation != "" ? Convert.ToSingle(item.orientation) : 0);
                                                    x = x + Convert.ToInt32(item.fontsize); y = y + 0;
                                                }
                                            }

                                        }
                                        else if (Convert.ToSingle(item.orientation) == 45) //45 Degree Print
                                        {

                                            x = 0;
                                            y = 0;
                                            foreach (string line in mylines)
                                            {
                                                if (!String.IsNullOrWhiteSpace(line))
                                                    cb.ShowTextAligned(!string.IsNullOrWhiteSpace(item.textAlign) ? ((Convert.ToInt16(item.textAlign) == 3) ? Element.ALIGN_LEFT : Convert.ToInt16(item.textAlign)) : Element.ALIGN_LEFT, line.ToString(), xpos + x, ypos - y, item.orientation != "" ? Convert.ToSingle(item.orientation) : 0);
                                                x = x + 7;
                                                y = y + 7;
                                            }
                                        }
                                        else if ((Convert.ToSingle(item.orientation) == 360) || Convert.ToSingle(item.orientation) == 0) //Horizontal
                                        {
                                            x = 0;
                                            y = 0;
                                            if (!string.IsNullOrWhiteSpace(item.textAlign))
                                                if (Convert.ToInt16(item.textAlign) == 3)
                                                {
                                                    foreach (string line in mylines)
                                                    {
                                                        if (!String.IsNullOrWhiteSpace(line))
                                                            cb.ShowTextAligned(Element.ALIGN_CENTER, line, xposition / 2, ypos - y, (0));
                                                        x = x + 0; y = y + Convert.ToInt32(item.fontsize);
                                                    }
                                                }
                                                else if (!string.IsNullOrWhiteSpace(item.LabelAlign) && Convert.ToInt16(item.LabelAlign) == 1)
                                                {
                                                    Form dummy_form = new Form();
                                                    System.Drawing.Graphics g = dummy_form.CreateGraphics();
                                                    System.Drawing.Font font1 = new System.Drawing.Font("Arial", fSize, System.Drawing.FontStyle.Bold);
                                                    System.Drawing.Size size1 = g.MeasureString(testdatactrl.ToString(), font1).ToSize();
                                                    font1.Dispose();
                                                    g.Dispose();
                                                    dummy_form.Dispose();
                                                    float mysize = size1.Width / 2;
                                                    float sub = xposition / 2 - mysize;
                                                    foreach (string line in mylines)
                                                    {
                                                        if (!String.IsNullOrWhiteSpace(line))
                                                            cb.ShowTextAligned(Element.ALIGN_LEFT, line, sub, ypos - y, (0));
                                                        x = x + 0; y = y + Convert.ToInt32(item.fontsize);
                                                    }
                                                }

                                            if (!string.IsNullOrWhiteSpace(item.textAlign) && !string.IsNullOrWhiteSpace(item.LabelAlign) && (Convert.ToInt16(item.LabelAlign) == 0 && Convert.ToInt16(item.textAlign) == 1))
                                            {
                                                Form dummy_form = new Form();
                                                System.Drawing.Graphics g = dummy_form.CreateGraphics();
                                                System.Drawing.Font font1 = new System.Drawing.Font("Arial", fSize, System.Drawing.FontStyle.Bold);
                                                System.Drawing.Size size1 = g.MeasureString(testdatactrl.ToString(), font1).ToSize();
                                                font1.Dispose();
                                                g.Dispose();
                                                dummy_form.Dispose();
                                                float mysize = size1.Width / 2;
                                                mysize = xpos + mysize;
                                                foreach (string line in mylines)
                                                {
                                                    if (!String.IsNullOrWhiteSpace(line))
                                                        cb.ShowTextAligned(Element.ALIGN_CENTER, line, mysize, ypos - y, (0));
                                                    x = x + 0; y = y + Convert.ToInt32(item.fontsize);
                                                }
                                            }

                                            if (string.IsNullOrWhiteSpace(item.textAlign) || (Convert.ToInt16(item.textAlign) != 3 && (string.IsNullOrWhiteSpace(item.LabelAlign) || Convert.ToInt16(item.LabelAlign) != 1) && Convert.ToInt16(item.textAlign) != 1))
                                            {
                                                foreach (string line in mylines)
                                                {
                                                    if (!String.IsNullOrWhiteSpace(line))
                                                        cb.ShowTextAligned(!string.IsNullOrWhiteSpace(item.textAlign) ? ((Convert.ToInt16(item.textAlign) == 3) ? Element.ALIGN_LEFT : Convert.ToInt16(item.textAlign)) : Element.ALIGN_LEFT, line, xpos + x, ypos - y, item.orientation != "" ? Convert.ToSingle(item.orientation) : 0);
                                                    x = x + 0; y = y + Convert.ToInt32(item.fontsize);
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Single-line path. Only orientations of 0 or below reach
                                        // it. textAlign 3 centres on the page width and ignores
                                        // the orientation.
                                        if (!string.IsNullOrWhiteSpace(item.textAlign))
                                            if (Convert.ToInt16(item.textAlign) == 3)
                                            {
                                                cb.ShowTextAligned(Element.ALIGN_CENTER, fieldText.ToString(), xposition / 2, ypos, 0);
                                            }
                                            else if (!string.IsNullOrWhiteSpace(item.LabelAlign) && Convert.ToInt16(item.LabelAlign) == 1)
                                            {
                                                Form dummy_form = new Form();
                                                System.Drawing.Graphics g = dummy_form.CreateGraphics();
                                                System.Drawing.Font font1 = new System.Drawing.Font("Arial", fSize, System.Drawing.FontStyle.Bold);
                                                // The sample testdata is measured, not the value,
                                                // and the text starts half that width before the
                                                // page middle.
                                                System.Drawing.Size size1 = g.MeasureString(item.testdata.ToString(), font1).ToSize();
                                                font1.Dispose();
                                                g.Dispose();
                                                dummy_form.Dispose();
                                                float mysize = size1.Width / 2;
                                                float sub = xposition / 2 - mysize;
                                                cb.ShowTextAligned(Element.ALIGN_LEFT, fieldText.ToString(), sub, ypos, 0);
                                            }

                                        // A blank LabelAlign or textAlign counts as 0 here.
                                        if ((string.IsNullOrWhiteSpace(item.LabelAlign) || Convert.ToInt16(item.LabelAlign) == 0) && !string.IsNullOrWhiteSpace(item.textAlign) && Convert.ToInt16(item.textAlign) == 1)
                                        {
                                            // This block sits outside the textAlign 3 and
                                            // LabelAlign 1 chain, so it is checked for every
                                            // single-line element. It draws only for textAlign 1
                                            // with LabelAlign 0 or blank.
                                            Form dummy_form = new Form();
                                            System.Drawing.Graphics g = dummy_form.CreateGraphics();
                                            System.Drawing.Font font1 = new System.Drawing.Font("Arial", fSize, System.Drawing.FontStyle.Bold);
                                            System.Drawing.Size size1 = g.MeasureString(item.testdata.ToString(), font1).ToSize();
                                            font1.Dispose();
                                            g.Dispose();
                                            dummy_form.Dispose();
                                            float mysize = size1.Width / 2;
                                            // Example: xpos 50 and a sample 100 wide centre the
                                            // value at 100, and the text is drawn without
                                            // rotation.
                                            mysize = xpos + mysize;
                                            cb.ShowTextAligned(Element.ALIGN_CENTER, fieldText.ToString(), mysize, ypos, 0);
                                        }

                                        if (string.IsNullOrWhiteSpace(item.textAlign) || (Convert.ToInt16(item.textAlign) != 3 && (string.IsNullOrWhiteSpace(item.LabelAlign) || Convert.ToInt16(item.LabelAlign) != 1) && Convert.ToInt16(item.textAlign) != 1))
                                        {
                                            // Any other alignment draws at the template position,
                                            // rotated by the orientation. A negative orientation
                                            // turns the text clockwise.
                                            cb.ShowTextAligned(!string.IsNullOrWhiteSpace(item.textAlign) ? ((Convert.ToInt16(item.textAlign) == 3) ? Element.ALIGN_LEFT : Convert.ToInt16(item.textAlign)) : Element.ALIGN_LEFT, fieldText.ToString(), xpos, ypos, item.orientation != "" ? Convert.ToSingle(item.orientation) : 0);

                                        }
                                    }
                                }
                                // Closes the text block opened before the row loop. Every
                                // ShowTextAligned call above must stay between BeginText and this
                                // call.
                                cb.EndText();
                                #endregion
                            }
                            #endregion
                        }
                    }
                    #endregion
                }
                // This log line is written even when the template had no elements and nothing was
                // drawn.
                QBHelper.WriteLog("WRE<==>LabelConnector:Time:-" + DateTime.Now.ToString() + "PDF Writing Done");
                // The document must be closed before conversion so the PDF on disk is complete.
                // Closing it also closes the writer and its file stream.
                doc.Close();
                writer.Close();


                // Checked again after closing, because the document must be closed whether or not
                // any element was drawn.
                if (objtemplatedetailslist.Count > 0)
                {
                    #region Convert PDF to IMage

                    QBHelper.WriteLog("IMS<==>LabelConnector:Time:-" + DateTime.Now.ToString() + "Convert PDF to Image start");

                    // Same values as the page size computed above.
                    xposition = Convert.ToSingle(templateheaderwidth) * 96f;
                    // Recomputed from the same header strings, so the conversion receives the same
                    // 96-based size as the page.
                    yposition = Convert.ToSingle(templateheaderheight) * 96f;
                    // Converts the finished PDF for this template, passing the page size in the
                    // same units.
                    ConvertPdfToPrintImage(Templatename, xposition, yposition, PrinterName, "");

                    QBHelper.WriteLog("IME<==>LabelConnector:Time:-" + DateTime.Now.ToString() + "Convert PDF to Image End");

                    #endregion
                }
            }
            catch (Exception)
            {
                // throw without an argument keeps the original stack trace, so the caller sees
                // where the failure happened.
                throw;
            }
            // Always an empty string when it returns; a failure reaches the caller.
            return result;
        }
    }
}
