/*
 * Renders a build-assembly label template as a one-page PDF with iTextSharp, then passes the
 * template name and page size on to ConvertPdfToPrintImage. The method walks the template elements
 * in order and picks a branch from fieldtype: pictures for "image" and "line", a symbol chosen by
 * barcodetype for "barcode", and text for anything else. Each branch that reads data runs the same
 * lookup chain for every record. Special key names come first, then a clsBuildAssemblyLine
 * property read by reflection, then the upper-cased custom-field dictionary when that read throws.
 * The page size, the content writer cb and one shared value variable carry across all elements.
 * The document and writer are closed before the conversion call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using iTextSharp.text;
using System.Text;

using ALLALIO;

using static LabelConnector.ModGlobal;

namespace LabelConnector
{
    public partial class clsTemplateLabelXmlwork
    {   
            /// <summary>
            /// Draws one label page for the template and writes it to %appdata%\QuickBooks Label
            /// Connector\ZPLPrint\&lt;Templatename&gt;.pdf, then hands that file to
            /// ConvertPdfToPrintImage for PrinterName. The page size is templateheaderwidth and
            /// templateheaderheight times 96, in PDF points. Each element of objtemplatedetailslist
            /// is placed at its own position. Its content comes from one of four places: the
            /// objdatasource records (read by reflection as clsBuildAssemblyLine),
            /// lobjDataExtension, fixed template text, or BALinequantity for qtyonlabel. Every
            /// exception ends in a catch and never reaches the caller, so only the files on disk
            /// show whether a label was produced.
            /// </summary>
            public string PrintTemplateForBALineItems(string Templatename, string templateheaderwidth, string templateheaderheight, string TransType, int BALinequantity, List<clsTemplateLabelXmlwork> objtemplatedetailslist, ArrayList objdatasource , Dictionary<string,string> lobjDataExtension, string PrinterName)
            {
                // These starting values are replaced before they are read. The page size is set at
                // the Document setup, x and y for each element, and the margin offsets at the
                // start of each orientation branch.
                float PageWidth = 4 * 12;
                // PageHeight is read for vertical centring of barcodes and rotated text, so it
                // must hold the real page height before the element loop starts. The assignment
                // from templateheaderheight below does that.
                float PageHeight = 4 * 12;
                float lfPointsPerInch = 4 * 12;
                float lfPageWidth = 4 * 12;
                float lfPageHeight = 4 * 12;
                // lfPageMarginWidth and lfPageMarginHeight serve as per-line offsets in the text
                // layouts. Each orientation branch sets its own starting values.
                float lfPageMarginWidth = 4 * 12;
                float lfPageMarginHeight = 4 * 12;
                // Template positions and sizes are divided by this value. For example, 1.5 /
                // 0.010416 ≈ 144.0.
                float fLookupConstant = 0.010416f;
                // fontsize is recomputed from the template for each element. width receives the
                // start or centre coordinate that the centred text layouts compute from the page
                // size and the measured testdata text.
                float width, height, fontsize;
                // These are nullable floats, but each one is given a number for every element
                // below. The (float) casts on imgheight in the barcode code therefore never meet a
                // null.
                float? imgheight, imgwidth, imgnewwidth;
                // ncnt is the QR code side length in points. It is rounded to a whole number
                // because BarcodeQRCode takes integer width and height.
                int ncnt = 0;
                int intstatus = 0;
                // dblwidth holds the QR imgwidth plus its 0.25 allowance, still in template units
                // and not yet divided by fLookupConstant.
                double dblwidth = 0;
                string imagepath = string.Empty;
                string strPrintName = string.Empty;
                // Line receives the wrapped text of the current record, with its lines separated
                // by Environment.NewLine, for the multi-line text layouts.
                string Line = string.Empty;
                string SerialNo = string.Empty;
                string templatejsonstring = string.Empty;
                // dblimgwidth is dblwidth divided by fLookupConstant, which is the QR side length
                // in points before rounding.
                double? dblimgwidth;
                // x and y hold the current element's position in points. Every drawing call for
                // the element reads them, and the next element overwrites them.
                float x = 4 * 12;
                float y = 4 * 12;
                string itemSeparator = string.Empty;
                string EmbeddedPath = string.Empty;
                string TiffPaths = string.Empty;
                // sList is rebuilt for each record of a delimited element. It holds that element's
                // keys in the order they appear in datasource.
                List<string> sList = null;
                // objconfig is asked for settings inside the loops. The custom image folder, the
                // Excel flags and SubItemOfBarcode are therefore read again for each element or
                // key that needs them.
                QBConfiguration objconfig = new QBConfiguration();

                // Both the TIFF path and the PDF path are built only from Templatename. Every
                // label of the same template therefore reuses the same two files.
                TiffPaths = Environment.ExpandEnvironmentVariables("%appdata%\\QuickBooks Label Connector\\PdfPrintImagesList\\" + Templatename + "\\" + Templatename + ".Tiff");
                // ExpandEnvironmentVariables turns %appdata% into the current user's roaming
                // application data folder, so each Windows user has separate output files.
                EmbeddedPath = Environment.ExpandEnvironmentVariables("%appdata%\\QuickBooks Label Connector\\ZPLPrint\\" + Templatename + ".pdf");
                        // This try covers cleanup, drawing, closing and conversion. Its catch is
                        // at the very end of the method.
                        try
                        {
                            // The previous output is deleted first, so a failure later in this
                            // call can't leave an older label behind to be printed.
                            if (System.IO.File.Exists(EmbeddedPath))
                            {
                                // Collecting and running pending finalizers makes any unreferenced
                                // stream still holding this file release it. File.Delete then
                                // doesn't fail on a handle that is only waiting for finalization.
                                // A delete that still fails throws into the outer catch.
                                GC.Collect();
                                GC.WaitForPendingFinalizers();
                                System.IO.File.Delete(EmbeddedPath);
                            }
                            // The same applies to the TIFF in PdfPrintImagesList\<Templatename>.
                            if (System.IO.File.Exists(TiffPaths))
                            {
                                GC.Collect();
                                GC.WaitForPendingFinalizers();
                                System.IO.File.Delete(TiffPaths);
                            }
                            
                            // bald only supplies a Type object for the reflection lookups. None of
                            // its property values is ever read.
                            clsBuildAssemblyLine bald = null;
                            Type serialType;
                            // value is shared by every element and every record in this method and
                            // is never cleared between elements. A branch that assigns nothing,
                            // such as a surplus Static1 key, leaves the previous key's or
                            // element's value in place.
                            object value = null;
                            bald = new clsBuildAssemblyLine();
                            // All reflection lookups use clsBuildAssemblyLine's property names,
                            // whatever the runtime type of a record. A name that type lacks makes
                            // GetProperty return null, and the GetValue that follows then throws.
                            // That exception is the route by which custom fields in
                            // lobjDataExtension are reached.
                            serialType = bald.GetType();

                            // This is the same path as EmbeddedPath, so the PDF written below
                            // replaces the file just deleted.
                            imagepath = Environment.ExpandEnvironmentVariables("%appdata%\\QuickBooks Label Connector\\ZPLPrint\\" + Templatename + ".pdf");
                            clsBuildAssemblyLine rskd = new clsBuildAssemblyLine();
                            Type serialType1 = bald.GetType();

                            // The folder must exist before the FileStream below opens with
                            // FileMode.Create, which creates the file but not its directory.
                            if (!System.IO.Directory.Exists(Environment.ExpandEnvironmentVariables("%appdata%\\QuickBooks Label Connector\\ZPLPrint")))
                            {
                                // CreateDirectory also creates a missing QuickBooks Label
                                // Connector parent folder, so this one call is enough on a new
                                // user profile.
                                System.IO.Directory.CreateDirectory(Environment.ExpandEnvironmentVariables("%appdata%\\QuickBooks Label Connector\\ZPLPrint"));
                            }

                            // Template sizes are multiplied by 96 to get PDF points, so a width of
                            // "4" gives a 384-point page. Convert.ToSingle uses the current
                            // culture, so the decimal separator in the template must match it.
                            PageWidth = Convert.ToSingle(templateheaderwidth) * 96;
                            // A width of "4" and a height of "3" give a 384 by 288 point page, the
                            // size used in the worked examples further down.
                            PageHeight = Convert.ToSingle(templateheaderheight) * 96;
                            // With zero margins, element coordinates count from the page's
                            // lower-left corner.
                            Document doc = new Document(new Rectangle(PageWidth, PageHeight), 0.0f, 0.0f, 0, 0);
                            // The writer holds the only reference to this FileStream. Closing the
                            // document and writer at the end releases it.
                            iTextSharp.text.pdf.PdfWriter writer = iTextSharp.text.pdf.PdfWriter.GetInstance(doc, new System.IO.FileStream(imagepath, System.IO.FileMode.Create));
                            // Open must come before DirectContent is fetched and before anything
                            // is drawn, because iTextSharp refuses to hand out direct content for
                            // a document that isn't open.
                            doc.Open();
                            // DirectContent draws at absolute positions, outside any document
                            // flow.
                            iTextSharp.text.pdf.PdfContentByte cb = writer.DirectContent;
                            // With an empty element list nothing is drawn. The matching check
                            // after Close then also skips the conversion.
                            if (objtemplatedetailslist.Count > 0)
                            {
                                // Elements are drawn in list order. Where two overlap, the later
                                // one paints over the earlier one.
                                foreach (var item in objtemplatedetailslist)
                                {
                                    // Template positions are divided by fLookupConstant, so an
                                    // xposition of "1.5" gives x ≈ 144.0.
                                    x = Convert.ToSingle(item.xposition) / fLookupConstant;
                                    // A position that isn't a number throws FormatException here.
                                    // That exception reaches the outer catch, so it ends the whole
                                    // label instead of skipping only this element.
                                    y = Convert.ToSingle(item.yposition) / fLookupConstant;
                                    // A blank fontsize means 0. Null also gives 0, since
                                    // Convert.ToSingle returns 0 for a null string.
                                    fontsize = item.fontsize != "" ? Convert.ToSingle(item.fontsize) : 0;
                                    // imgheight is read only by the linear barcodes, as their bar
                                    // height. Image elements and the 2D codes use the raw item
                                    // strings instead.
                                    imgheight = item.imgheight != "" ? Convert.ToSingle(item.imgheight) / fLookupConstant : 0;
                                    // These conversions run for every element type, text included.
                                    // A non-numeric, non-blank imgwidth or imgheight therefore
                                    // fails the whole label even on a text element.
                                    imgwidth = item.imgwidth != "" ? Convert.ToSingle(item.imgwidth) / fLookupConstant : 0;

                                    // imgnewwidth follows the same rule: an empty string gives 0,
                                    // and any other text must parse as a number in the current
                                    // culture.
                                    imgnewwidth = item.imgnewwidth != "" ? Convert.ToSingle(item.imgnewwidth) / fLookupConstant : 0;

                                    // "image" and "line" elements are both drawn as pictures. The
                                    // comparison ignores case and outer spaces.
                                    if (item.fieldtype.ToLower().Trim() == "image" || item.fieldtype.ToLower().Trim() == "line")
                                    {
                                        // A datasourcetext of "0" or blank marks a fixed picture
                                        // stored in the template. Anything else names a field
                                        // whose value is an image file name.
                                        if (item.datasourcetext == "0" || string.IsNullOrWhiteSpace(item.datasourcetext))
                                        {
                                            // A whitespace-only imagestring counts as absent and
                                            // takes the default.png branch instead of failing in
                                            // FromBase64String.
                                            if (!string.IsNullOrWhiteSpace(item.imagestring))
                                            {
                                                // imagestring holds the picture as Base64. Invalid
                                                // Base64 throws a FormatException that no inner
                                                // catch handles.
                                                byte[] imgbyes = Convert.FromBase64String(item.imagestring);

                                                // iTextSharp detects the picture format from the
                                                // decoded bytes. Bytes it can't recognise make
                                                // GetInstance throw, and that exception also ends
                                                // the whole label through the outer catch.
                                                iTextSharp.text.Image image = iTextSharp.text.Image.GetInstance(imgbyes);
                                                // ScaleAbsolute overrides the fit, so the picture is
                                                // stretched to exactly half of imgwidth by half of
                                                // imgheight, as written in the template. "200" by
                                                // "100" gives 100 by 50 points, whatever the aspect
                                                // ratio.
                                                image.ScaleToFit((Convert.ToSingle(item.imgwidth) / 2), Convert.ToSingle(item.imgheight) / 2);
                                                image.ScaleAbsolute((Convert.ToSingle(item.imgwidth) / 2), Convert.ToSingle(item.imgheight) / 2);
                                                // SetAbsolutePosition puts the picture's lower-left
                                                // corner at x, y in page points.
                                                image.SetAbsolutePosition(x, y);
                                                // RotationDegrees turns the picture
                                                // counter-clockwise by orientation degrees. Blank
                                                // means no rotation, and other non-numeric text
                                                // throws.
                                                image.RotationDegrees = (item.orientation != "" ? Convert.ToSingle(item.orientation) : 0);
                                                // cb.AddImage needs the absolute position set above.
                                                // iTextSharp won't add an image to direct content
                                                // without one.
                                                cb.AddImage(image);
                                            }
                                            else
                                            {
                                                // With no stored picture, default.png from the
                                                // Images folder is drawn at the full imgwidth and
                                                // imgheight. It is not halved like a stored picture.
                                                iTextSharp.text.Image image = iTextSharp.text.Image.GetInstance(Environment.ExpandEnvironmentVariables("%appdata%\\QuickBooks Label Connector\\Images\\default.png"));
                                                // The default picture must exist in the Images
                                                // folder. If it is missing, GetInstance throws and
                                                // the whole label fails through the outer catch.
                                                image.ScaleToFit(Convert.ToSingle(item.imgwidth), Convert.ToSingle(item.imgheight));
                                                // Here imgwidth and imgheight must both be numbers.
                                                // Convert.ToSingle of an empty string throws, so a
                                                // blank size on a picture element with no stored
                                                // picture ends the label.
                                                image.ScaleAbsolute(Convert.ToSingle(item.imgwidth), Convert.ToSingle(item.imgheight));
                                                image.SetAbsolutePosition(x, y);
                                                image.RotationDegrees = (item.orientation != "" ? Convert.ToSingle(item.orientation) : 0);
                                                cb.AddImage(image);
                                            }
                                        }
                                        else
                                        {
                                            // The dictionary lookups sit in their own try, so a
                                            // null field name gives an empty value instead of
                                            // ending the label.
                                            try
                                            {
                                                string tMp = "";
                                                // Field names are upper-cased for the lookup, so
                                                // lobjDataExtension must hold upper-case keys.
                                                // datasourcetext is tried before datasource, and if
                                                // neither is present the value is empty.
                                                if (lobjDataExtension.ContainsKey(item.datasourcetext.Trim().ToUpper()))
                                                {
                                                    // tMp receives the stored text, and value then
                                                    // carries it into the file path built below.
                                                    lobjDataExtension.TryGetValue(item.datasourcetext.Trim().ToUpper(), out tMp);
                                                    value = tMp;
                                                }
                                                else if (lobjDataExtension.ContainsKey(item.datasource.Trim().ToUpper()))
                                                {
                                                    lobjDataExtension.TryGetValue(item.datasource.Trim().ToUpper(), out tMp);
                                                    value = tMp;
                                                }
                                                else value = string.Empty;
                                            }

                                            catch (Exception)
                                            {
                                                // A null datasourcetext or datasource throws inside
                                                // the try and is treated as an empty value.
                                                value = string.Empty;
                                            }
                                            // The field value is used as a file name inside the
                                            // custom image folder from the settings.
                                            string getpath = objconfig.GetLabelConfigSettings("SelectedCustomImageDirectoryPath").ToString();

                                            // With a folder setting of Img and a value of
                                            // bolt.png, the path is Img\bolt.png. The value is
                                            // joined as it stands, so a value that holds a
                                            // backslash reaches into a subfolder.
                                            string defaultpath = getpath + "\\" + value;
                                            #region Image File from Excel
                                            // Both Excel settings must agree. SOSyncExcelData must
                                            // be exactly "1" and SelectedExcelDirectoryPath
                                            // non-empty, otherwise the custom image folder stays
                                            // in use.
                                            if(objconfig.GetLabelConfigSettings("SOSyncExcelData").ToString() == "1" && objconfig.GetLabelConfigSettings("SelectedExcelDirectoryPath").ToString() != "")
                                            {
                                                getpath = objconfig.GetLabelConfigSettings("SelectedExcelDirectoryPath").ToString();
                                                if (getpath != null && getpath != "")
                                                {
                                                    // GetDirectoryName drops the last path segment. With
                                                    // Excel sync on, the image is taken from the folder
                                                    // that contains the configured Excel path.
                                                    string expath = System.IO.Path.GetDirectoryName(getpath);
                                                    // With SelectedExcelDirectoryPath set to
                                                    // Data\items.xlsx and a value of bolt.png, the
                                                    // picture is looked for at Data\bolt.png.
                                                    defaultpath = expath + "\\" + value;
                                                }
                                             }
                                            #endregion                                            
                                            // A missing file draws nothing for this element. So
                                            // does an empty value, which leaves only the folder
                                            // path.
                                            if (System.IO.File.Exists(defaultpath))
                                            {
                                                // The picture is sized at half of imgwidth and
                                                // imgheight, like the stored picture.
                                                iTextSharp.text.Image gif = iTextSharp.text.Image.GetInstance(Environment.ExpandEnvironmentVariables(defaultpath));
                                                // These sizes use Convert.ToSingle on the raw
                                                // strings, so a blank imgwidth or imgheight throws
                                                // here and ends the label, even though the file
                                                // exists.
                                                gif.ScaleToFit(Convert.ToSingle(item.imgwidth) / 2, Convert.ToSingle(item.imgheight) / 2);
                                                gif.ScaleAbsolute(Convert.ToSingle(item.imgwidth) / 2, Convert.ToSingle(item.imgheight) / 2);
                                                gif.SetAbsolutePosition(x, y);
                                                gif.RotationDegrees = (item.orientation != "" ? Convert.ToSingle(item.orientation) : 0);
                                                cb.AddImage(gif);
                                            }


                                        }
                                    }
                                    else
                                    {
                                        // barcodetype is compared in lower case. An unknown type
                                        // draws nothing for this element.
                                        if (item.fieldtype.ToLower().Trim() == "barcode")
                                        {
                                            // barcodetype must be non-null. A null one throws
                                            // here, outside the per-barcode try, and ends the
                                            // whole label.
                                            if (item.barcodetype.ToString().ToLower() == "code128")
                                            {
                                                // A new Barcode128 is made for each barcode element,
                                                // so font, size and alignment settings don't carry
                                                // from one element to the next. With no records the
                                                // loop below never sets Code, and nothing is drawn.
                                                iTextSharp.text.pdf.Barcode128 barcode128 = new iTextSharp.text.pdf.Barcode128();
                                                // barcode128 is built once per element, and Code is
                                                // assigned on each pass of this loop. Only the value
                                                // from the last record in objdatasource is encoded.
                                                // sbt is new for every record, so parts of earlier
                                                // records don't carry over.
                                                for (int release = 0; release < objdatasource.Count; release++)
                                                {
                                                    string GetKeyValue = string.Empty;
                                                    StringBuilder sbt = new StringBuilder();
                                                    // IsNullOrEmpty, not IsNullOrWhiteSpace, decides the
                                                    // path, so a delimiter of a single space still
                                                    // splits datasource into keys.
                                                    if (!string.IsNullOrEmpty(item.delimiter))
                                                    {
                                                        sList = new List<string>();
                                                        // checkIfStaticOnly is declared inside the record
                                                        // loop. The Static1 pieces are therefore handed out
                                                        // again from the first one for every record.
                                                        int checkIfStaticOnly = 0;
                                                        // delimited is appended after each part and also
                                                        // gives the length that is removed from the end once
                                                        // all keys are joined.
                                                        string delimited = item.delimiter;
                                                        //Fetching Number of Items exists in ItemTag
                                                        string tag1 = item.datasource.Replace(item.delimiter, "~");
                                                        // The delimiter is swapped for '~' before splitting,
                                                        // so a literal '~' inside datasource also separates
                                                        // keys. With delimiter "|",
                                                        // "ItemName|static|CurrentDate" gives three keys.
                                                        sList = tag1.Split('~').ToList();
                                                        // Keys are handled in order, so the parts of the
                                                        // encoded text follow their order in datasource.
                                                        foreach (string key in sList)
                                                        {
                                                            // GetProperty matches the exact, case-sensitive
                                                            // property name once newlines and outer spaces are
                                                            // removed. A miss returns null and the GetValue
                                                            // below throws into the catch. That is how a key
                                                            // naming a custom field gets its value.
                                                            PropertyInfo info = serialType.GetProperty(key.ToString().Replace(Environment.NewLine, string.Empty).Trim());
                                                            // Each key has its own try, so a key that fails only
                                                            // changes its own part and the remaining keys are
                                                            // still read.
                                                            try
                                                            {
                                                                // The checks run in this order. A key of "static"
                                                                // takes the fixed testdata. Otherwise a
                                                                // datasourcetext of "qtyonlabel" or "fullname"
                                                                // replaces every remaining key with BALinequantity
                                                                // or the record's AssemblyItemName. After that come
                                                                // Static1, CurrentDate, DateStamp, the "Assembly
                                                                // ItemName" sub-item case, and finally the property
                                                                // of the same name. The sub-item case reads the
                                                                // record's LineItemName. It applies only when the
                                                                // SubItemOfBarcode setting is "1" and that record's
                                                                // SubItemof is non-empty. A key spelled with the
                                                                // space matches no property, so when the sub-item
                                                                // case doesn't apply it goes to the custom-field
                                                                // lookup.
                                                                if (key.ToString().ToLower() == "static")
                                                                    value = item.testdata.ToString();
                                                                else
                                                                if (item.datasourcetext.ToString().ToLower() == "qtyonlabel")
                                                                    value = BALinequantity;
                                                                else if (item.datasourcetext.ToString().ToLower() == "fullname")
                                                                {
                                                                    // In this case the key itself is ignored. With
                                                                    // datasource "A|B", both parts become the same
                                                                    // AssemblyItemName, joined by the delimiter.
                                                                    info = serialType.GetProperty("AssemblyItemName");
                                                                    // GetValue with a null index list reads an ordinary
                                                                    // property of the record at position release in
                                                                    // objdatasource.
                                                                    value = info.GetValue((clsBuildAssemblyLine)objdatasource[release], null);
                                                                }
                                                                else
                                                                {
                                                                    // Static1 keys take fixed texts from datasourcetext,
                                                                    // split on the same delimiter. Only parts that
                                                                    // contain '∬' count, and the text after the first
                                                                    // '∬' is used. With delimiter "|" and datasourcetext
                                                                    // "A∬one|B|C∬two", the first Static1 key gets "one"
                                                                    // and the second gets "two".
                                                                    if (key.ToString().ToLower() == "Static1".ToLower())
                                                                    {
                                                                        // The Static1 texts are split with the same
                                                                        // delimiter as the keys, so datasourcetext and
                                                                        // datasource must use the same separator.
                                                                        string itemArray = item.datasourcetext.Replace(item.delimiter, "~");
                                                                        // Split keeps empty pieces. They contain no '∬' and
                                                                        // are passed over without being counted.
                                                                        List<string> testList = itemArray.Split('~').ToList();
                                                                        // arrayIndex counts only the pieces that contain
                                                                        // '∬', not every piece, so pieces without a marker
                                                                        // don't shift which text a Static1 key receives.
                                                                        int arrayIndex = 0;
                                                                        foreach (string str in testList)
                                                                        {
                                                                            // A piece with two markers, such as "A∬x∬y", splits
                                                                            // into three parts, and Arr1[1] is "x".
                                                                            String[] Arr1 = str.Split('∬');
                                                                            if (Arr1.Length > 1)
                                                                            {
                                                                                // checkIfStaticOnly counts the Static1 keys already
                                                                                // served in this record, so the nth Static1 key gets
                                                                                // the nth part that contains '∬'. If there are fewer
                                                                                // such parts than Static1 keys, nothing is assigned
                                                                                // and value keeps what the previous key set.
                                                                                if (arrayIndex == checkIfStaticOnly)
                                                                                {
                                                                                    value = Arr1[1];
                                                                                    checkIfStaticOnly++;
                                                                                    // break stops at the first matching piece, so one
                                                                                    // Static1 key takes exactly one piece.
                                                                                    break;
                                                                                }
                                                                                arrayIndex++;
                                                                            }
                                                                        }
                                                                    }
                                                                    else if (key.ToLower() == "CurrentDate".ToLower())
                                                                    {
                                                                        // CurrentDate and DateStamp both give the local date
                                                                        // and time moved by DateShift days and formatted
                                                                        // with DataStamp. With DateShift 2 the printed date
                                                                        // is two days ahead of the clock. If DataStamp
                                                                        // converts to an empty or null string,
                                                                        // DateTime.ToString falls back to the general "G"
                                                                        // pattern.
                                                                        DateTime now = DateTime.Now;
                                                                        // AddDays moves the date by DateShift days and keeps
                                                                        // the time of day.
                                                                        now = now.AddDays(DateShift);
                                                                        // DataStamp is used as a .NET date format string.
                                                                        // For example "yyyyMMdd" gives eight digits with no
                                                                        // separators, which suits symbols that accept digits
                                                                        // only.
                                                                        value = now.ToString(Convert.ToString(DataStamp));
                                                                    }
                                                                    else if (key.ToLower() == "DateStamp".ToLower())
                                                                    {
                                                                        // DateStamp works as another name for CurrentDate
                                                                        // and produces the same text.
                                                                        DateTime now = DateTime.Now;
                                                                        now = now.AddDays(DateShift);
                                                                        value = now.ToString(Convert.ToString(DataStamp));
                                                                    }
                                                                    else if (key.ToLower() == "Assembly ItemName".ToLower() && objconfig.GetLabelConfigSettings("SubItemOfBarcode") == "1" && !string.IsNullOrEmpty(((clsBuildAssemblyLine)objdatasource[release]).SubItemof))
																		 value = ((clsBuildAssemblyLine)objdatasource[release]).LineItemName.ToString();
																	else
                                                                        value = info.GetValue((clsBuildAssemblyLine)objdatasource[release], null);
                                                                }
                                                            }
                                                          
                                                            catch (Exception)
                                                            {
                                                                // This is the fallback for any failure above,
                                                                // including a missing property or a record of
                                                                // another type. Custom-field keys are looked up
                                                                // upper-cased, so lobjDataExtension must hold its
                                                                // keys in upper case. The key itself is tried first,
                                                                // then the whole datasource string. With no match
                                                                // value stays empty, and this key is dropped from
                                                                // the joined text.
                                                                value = string.Empty;
                                                                // A second try guards the lookups, so a null
                                                                // datasource here leaves value empty instead of
                                                                // ending the label.
                                                                try
                                                                {
                                                                    string tmp = string.Empty;
                                                                    // Trim runs before ToUpper, so a key written as "
                                                                    // lot " matches a dictionary key of "LOT".
                                                                    if (lobjDataExtension.ContainsKey(key.Trim().ToUpper()))
                                                                    {
                                                                        lobjDataExtension.TryGetValue(key.Trim().ToUpper(), out tmp);
                                                                        value = tmp;
                                                                    }
                                                                    else if (lobjDataExtension.ContainsKey(item.datasource.Trim().ToUpper()))
                                                                    {
                                                                        // The fallback uses the whole datasource string.
                                                                        // With delimiter "|" and datasource "Lot|Bin", the
                                                                        // lookup key is "LOT|BIN". If that key exists, every
                                                                        // failing key of the element gets the same text.
                                                                        lobjDataExtension.TryGetValue(item.datasource.Trim().ToUpper(), out tmp);
                                                                        value = tmp;
                                                                    }
                                                                    else value = string.Empty;
                                                                }
                                                               
                                                                catch (Exception)
                                                                {
                                                                    value = string.Empty;
                                                                }
                                                            }

                                                            // Only non-empty values are appended, each followed
                                                            // by the delimiter. A missing field therefore leaves
                                                            // no empty slot between its neighbours.
                                                            if (!string.IsNullOrEmpty(Convert.ToString(value)))
                                                            {
                                                                // Convert.ToString turns a number such as
                                                                // BALinequantity into text for the emptiness check.
                                                                // Append then writes the value's own text.
                                                                sbt.Append(value);
                                                                sbt.Append(delimited);
                                                            }
                                                        }
                                                        if (sbt.Length > 0)
                                                        {
                                                            // Removes the single trailing delimiter. Values "A",
                                                            // empty and "C" with delimiter " | " give "A | C |
                                                            // ", which becomes "A | C".
                                                            value = sbt.ToString() != string.Empty ? sbt.ToString().Remove(sbt.Length - item.delimiter.Length, item.delimiter.Length) : string.Empty;
                                                            // Every "∬∬" pair is removed from the joined text,
                                                            // and every "--" becomes one space. Both run after
                                                            // joining, so they also act where a value meets the
                                                            // delimiter.
                                                            value = value.ToString().Replace("∬∬", "");
                                                            // The order matters. "a-∬∬-b" first loses the marker
                                                            // pair to become "a--b" and then becomes "a b".
                                                            value = value.ToString().Replace("--", " ");

                                                        }
                                                    }
                                                    else
                                                    {
                                                        // Without a delimiter, datasourcetext alone names
                                                        // the field. The special names are checked before
                                                        // reflection. A miss goes to custom fields, first by
                                                        // datasourcetext, then by datasource.
                                                        PropertyInfo info = serialType.GetProperty(item.datasourcetext.ToString().Replace(Environment.NewLine, string.Empty).Trim());
                                                        // As in the delimited path, a failed property read
                                                        // or cast ends in the custom-field lookup in the
                                                        // catch below.
                                                        try
                                                        {
                                                            // Here "static" is read from datasourcetext. The
                                                            // text branch's single-field path reads it from
                                                            // datasource instead.
                                                            if (item.datasourcetext.ToString().ToLower() == "static")
                                                                value = item.testdata.ToString();
                                                            else
                                                            if (item.datasourcetext.ToString().ToLower() == "qtyonlabel")
                                                                value = BALinequantity;
                                                            else if (item.datasourcetext.ToString().ToLower() == "fullname")
                                                            {
                                                                // "fullname" names no property itself, so
                                                                // GetProperty is called again for AssemblyItemName.
                                                                info = serialType.GetProperty("AssemblyItemName");
                                                                value = info.GetValue((clsBuildAssemblyLine)objdatasource[release], null);
                                                            }
                                                            else if (item.datasourcetext.ToString().ToLower() == "CurrentDate".ToLower())
                                                            {
                                                                // Because the date names are tested before the final
                                                                // reflection read, they take precedence over any
                                                                // property with the same name.
                                                                DateTime now = DateTime.Now;
                                                                now = now.AddDays(DateShift);
                                                                value = now.ToString(Convert.ToString(DataStamp));
                                                            }
                                                            else if (item.datasourcetext.ToString().ToLower() == "DateStamp".ToLower())
                                                            {
                                                                DateTime now = DateTime.Now;
                                                                now = now.AddDays(DateShift);
                                                                value = now.ToString(Convert.ToString(DataStamp));
                                                            }
                                                            else if(item.datasourcetext.ToLower() == "FullName".ToLower() && objconfig.GetLabelConfigSettings("SubItemOfBarcode") == "1" && !string.IsNullOrEmpty(((clsBuildAssemblyLine)objdatasource[release]).SubItemof))
                                                                value = ((clsBuildAssemblyLine)objdatasource[release]).LineItemName.ToString();
                                                            else
                                                                value = info.GetValue((clsBuildAssemblyLine)objdatasource[release], null);
                                                        }
                                                       
                                                        catch (Exception)
                                                        {
                                                            // value is reset first, so a failed lookup can't
                                                            // leave the previous record's text in this barcode.
                                                            value = string.Empty;
                                                            try
                                                            {
                                                                string tmp = string.Empty;
                                                                if (lobjDataExtension.ContainsKey(item.datasourcetext.Trim().ToUpper()))
                                                                {
                                                                    lobjDataExtension.TryGetValue(item.datasourcetext.Trim().ToUpper(), out tmp);
                                                                    value = tmp;
                                                                }
                                                                else if (lobjDataExtension.ContainsKey(item.datasource.Trim().ToUpper()))
                                                                {
                                                                    lobjDataExtension.TryGetValue(item.datasource.Trim().ToUpper(), out tmp);
                                                                    value = tmp;
                                                                }
                                                                else value = string.Empty;
                                                            }
                                                          
                                                            catch (Exception)
                                                            {
                                                                value = string.Empty;
                                                            }
                                                        }
                                                    }

                                                    // A null value encodes as empty, which the check
                                                    // after the loop treats as "draw nothing".
                                                    barcode128.Code = value != null ? value.ToString() : string.Empty;
                                                }

                                                // These settings are applied once after the record
                                                // loop, so they act on whatever Code the last record
                                                // left.
                                                barcode128.StartStopText = false;
                                                barcode128.ChecksumText = true;
                                                barcode128.GenerateChecksum = true;
                                                barcode128.CodeType = iTextSharp.text.pdf.Barcode.EAN13;
                                                barcode128.Extended = true;
                                                // Any exception while building or placing this
                                                // barcode is swallowed here. A bad setting drops
                                                // only this element, and the rest of the label is
                                                // still drawn.
                                                try
                                                {
                                                    // An empty code means no barcode for this element,
                                                    // and nothing is drawn in its place.
                                                    if (barcode128.Code != null && barcode128.Code != string.Empty)
                                                    {
                                                        // Human-readable text is printed only when fontsize
                                                        // is non-zero and barcharvisible converts to true.
                                                        // Convert.ToBoolean accepts "True" or "False" in any
                                                        // case and returns false for null. Any other text
                                                        // throws, and the catch below then drops the whole
                                                        // barcode.
                                                        if (fontsize != 0 && Convert.ToBoolean(item.barcharvisible))
                                                        {
                                                            // In iTextSharp a negative Baseline puts the text
                                                            // above the bars and a positive one puts it below.
                                                            // DataCharView 0 puts it above. fontsize 10 gives 10
                                                            // / 4 = 2 with integer division, so Baseline is -2.
                                                            // fontsize 7 gives -1.
                                                            if (Convert.ToInt32(item.DataCharView) == 0)
                                                                barcode128.Baseline = (Convert.ToSingle(-(Convert.ToInt32(fontsize) / 4)));
                                                            else
                                                                barcode128.Baseline = Convert.ToSingle(fontsize);

                                                            // DataCharAlign 0, 1 and 2 select left, centre and
                                                            // right, and any other number centres. Null reads as
                                                            // 0. Blank or non-integer text throws and drops the
                                                            // barcode.
                                                            switch (Convert.ToInt32(item.DataCharAlign))
                                                            {
                                                                case 0:
                                                                    barcode128.TextAlignment = iTextSharp.text.Element.ALIGN_LEFT;
                                                                    break;
                                                                case 1:
                                                                    barcode128.TextAlignment = iTextSharp.text.Element.ALIGN_CENTER;
                                                                    break;
                                                                case 2:
                                                                    barcode128.TextAlignment = iTextSharp.text.Element.ALIGN_RIGHT;

                                                                    break;
                                                                default:
                                                                    barcode128.TextAlignment = iTextSharp.text.Element.ALIGN_CENTER;
                                                                    break;
                                                            }

                                                            // The built-in Helvetica is used in CP1252 without
                                                            // embedding, so characters outside that code page
                                                            // can't appear under the bars.
                                                            barcode128.Font = iTextSharp.text.pdf.BaseFont.CreateFont(iTextSharp.text.pdf.BaseFont.HELVETICA, iTextSharp.text.pdf.BaseFont.CP1252, false);
                                                            // Size is the text height in points. It is the same
                                                            // fontsize the Baseline above was computed from.
                                                            barcode128.Size = fontsize;
                                                        }
                                                        else
                                                        {
                                                            // A null Font makes the barcode draw bars only.
                                                            barcode128.Font = null;
                                                        }
                                                        // X is the width of the narrowest bar, taken from
                                                        // imgwidth as written. It skips the fLookupConstant
                                                        // scaling used for positions. The overall barcode
                                                        // width then grows with the length of the code.
                                                        barcode128.X = (Convert.ToSingle(item.imgwidth));

                                                        // CreateImageWithBarcode takes separate bar and text
                                                        // colours, and both are black here. The image's
                                                        // width grows with X and with the number of encoded
                                                        // characters.
                                                        iTextSharp.text.Image image128 = barcode128.CreateImageWithBarcode(cb, iTextSharp.text.BaseColor.BLACK, iTextSharp.text.BaseColor.BLACK);
                                                        // The generated width is kept and only the height is
                                                        // forced. imgheight was divided by fLookupConstant,
                                                        // so "0.5" gives about 48 points of bar height.
                                                        image128.ScaleAbsolute(image128.Width, (float)imgheight);
                                                        // LabelAlign is compared as text here, so only
                                                        // exactly "1" centres. " 1" or "01" leave the
                                                        // barcode at x, y, while the text path converts
                                                        // LabelAlign to a number.
                                                        if (item.LabelAlign == "1")
                                                        {
                                                            // With LabelAlign "1" the barcode is centred on the
                                                            // page, and the template coordinate on that axis is
                                                            // ignored. orientation is converted here without the
                                                            // blank check used for RotationDegrees, so it must
                                                            // hold a number. A blank value throws, and the
                                                            // barcode is skipped.
                                                            if (Convert.ToSingle(item.orientation) == 0)
                                                            {
                                                                // At 0 and 180 degrees the centring is horizontal. A
                                                                // 384-point page and a 100-point image give x = 142.
                                                                image128.SetAbsolutePosition((PageWidth / 2) - image128.Width / 2, y);
                                                            }
                                                            else if (Convert.ToSingle(item.orientation) == 90)
                                                            {
                                                                // At 90 and 270 degrees the image stands on its
                                                                // side. Its Width is then the vertical extent and is
                                                                // used to centre it on the page height.
                                                                image128.SetAbsolutePosition(x, (PageHeight / 2) - image128.Width / 2);
                                                            }
                                                            else if (Convert.ToSingle(item.orientation) == 180)
                                                            {
                                                                image128.SetAbsolutePosition((PageWidth / 2) - image128.Width / 2, y);
                                                            }
                                                            else if (Convert.ToSingle(item.orientation) == 270)
                                                            {
                                                                image128.SetAbsolutePosition(x, (PageHeight / 2) - image128.Width / 2);
                                                            }
                                                            else
                                                            {
                                                                // Other angles are placed at the template position
                                                                // even when centring is requested.
                                                                image128.SetAbsolutePosition(x, y);
                                                            }

                                                        }
                                                        else
                                                        {
                                                            // Without centring, the image's lower-left corner
                                                            // goes to the template position x, y.
                                                            image128.SetAbsolutePosition(x, y);
                                                        }

                                                        // An empty orientation means no rotation.
                                                        image128.RotationDegrees = (item.orientation != "" ? Convert.ToSingle(item.orientation) : 0);
                                                        cb.AddImage(image128);

                                                    }
                                                }
                                                catch (Exception)
                                                {

                                                }
                                            }
                                            else if (item.barcodetype.ToString().ToLower() == "qrcode")
                                            {
                                                string valueas = string.Empty;
                                                // dispplayqr holds the text to encode. It stays
                                                // empty, and nothing is drawn, when no record yields
                                                // any content.
                                                string dispplayqr = string.Empty;
                                                // sbt is created outside the record loop, unlike in
                                                // the Code 128 and Code 39 blocks. With several
                                                // records the parts of every record keep piling up.
                                                // The QR content then holds all of them, joined by
                                                // the delimiter.
                                                StringBuilder sbt = new StringBuilder();
                                                // With no records the loop doesn't run, dispplayqr
                                                // stays empty and no QR code is drawn.
                                                for (int release = 0; release < objdatasource.Count; release++)
                                                {
                                                    // Delimited keys follow the Code 128 rules with two
                                                    // differences. The append happens inside the try,
                                                    // and the catch looks up only the key itself,
                                                    // without the whole-datasource fallback.
                                                    if (!string.IsNullOrEmpty(item.delimiter))
                                                    {
                                                        sList = new List<string>();

                                                        // checkIfStaticOnly restarts at 0 for every record,
                                                        // while sbt keeps growing across records. Each
                                                        // record therefore hands out the Static1 texts from
                                                        // the first one again.
                                                        int checkIfStaticOnly = 0;
                                                        string delimited = item.delimiter;
                                                        //Fetching Number of Items exists in ItemTag
                                                        string tag1 = item.datasource.Replace(item.delimiter, "~");
                                                        // Splitting works as for Code 128: the delimiter
                                                        // becomes '~' and the pieces are the keys.
                                                        sList = tag1.Split('~').ToList();
                                                        foreach (string key in sList)
                                                        {
                                                            PropertyInfo info = serialType.GetProperty(key.ToString().Replace(Environment.NewLine, string.Empty).Trim());
                                                            try
                                                            {

                                                                // A "static" key takes the element's testdata text
                                                                // unchanged.
                                                                if (key.ToString().ToLower() == "static")
                                                                    value = item.testdata.ToString();
                                                                else
                                                                if (item.datasourcetext.ToString().ToLower() == "qtyonlabel")
                                                                    value = BALinequantity;
                                                                else if (item.datasourcetext.ToString().ToLower() == "fullname")
                                                                {
                                                                    info = serialType.GetProperty("AssemblyItemName");
                                                                    // With datasourcetext "fullname", the same
                                                                    // AssemblyItemName is appended once for each key of
                                                                    // the record.
                                                                    value = info.GetValue((clsBuildAssemblyLine)objdatasource[release], null);
                                                                }
                                                                else
                                                                {
                                                                    if (key.ToString().ToLower() == "Static1".ToLower())
                                                                    {
                                                                        string itemArray = item.datasourcetext.Replace(item.delimiter, "~");
                                                                        List<string> testList = itemArray.Split('~').ToList();
                                                                        int arrayIndex = 0;
                                                                        foreach (string str in testList)
                                                                        {
                                                                            String[] Arr1 = str.Split('∬');
                                                                            if (Arr1.Length > 1)
                                                                            {
                                                                                if (arrayIndex == checkIfStaticOnly)
                                                                                {
                                                                                    value = Arr1[1];
                                                                                    checkIfStaticOnly++;
                                                                                    break;
                                                                                }
                                                                                arrayIndex++;
                                                                            }
                                                                        }
                                                                    }
                                                                    else if (key.ToLower() == "CurrentDate".ToLower())
                                                                    {
                                                                        DateTime now = DateTime.Now;
                                                                        now = now.AddDays(DateShift);
                                                                        value = now.ToString(Convert.ToString(DataStamp));
                                                                    }
                                                                    else if (key.ToLower() == "DateStamp".ToLower())
                                                                    {
                                                                        DateTime now = DateTime.Now;
                                                                        now = now.AddDays(DateShift);
                                                                        value = now.ToString(Convert.ToString(DataStamp));
                                                                    }
                                                                    else if (key.ToLower() == "Assembly ItemName".ToLower() && objconfig.GetLabelConfigSettings("SubItemOfBarcode") == "1" && !string.IsNullOrEmpty(((clsBuildAssemblyLine)objdatasource[release]).SubItemof))
                                                                        value = ((clsBuildAssemblyLine)objdatasource[release]).LineItemName.ToString();
                                                                    else
                                                                        value = info.GetValue((clsBuildAssemblyLine)objdatasource[release], null);

                                                                }
                                                                // Because the append is inside the try, a key whose
                                                                // lookup throws is added only through the catch
                                                                // below, and only when lobjDataExtension holds it.
                                                                if (!string.IsNullOrEmpty(Convert.ToString(value)))
                                                                {
                                                                    // Because sbt is shared by all records, each
                                                                    // record's parts follow the previous record's,
                                                                    // separated by the delimiter.
                                                                    sbt.Append(value);
                                                                    sbt.Append(delimited);
                                                                }

                                                            }
                                                         
                                                            catch (Exception)
                                                            {
                                                                // value is not cleared in this catch. When the key
                                                                // isn't a custom field nothing is appended, but
                                                                // value still holds whatever was set before the
                                                                // exception.
                                                                try
                                                                {
                                                                    string tmp = string.Empty;
                                                                    if (lobjDataExtension.ContainsKey(key.ToString().Trim().ToUpper()))
                                                                    {
                                                                        lobjDataExtension.TryGetValue(key.ToString().Trim().ToUpper(), out tmp);
                                                                        value = tmp;
                                                                        // An empty custom value adds nothing, so a blank
                                                                        // field leaves no empty slot in the QR text.
                                                                        if (!string.IsNullOrEmpty(Convert.ToString(value)))
                                                                        {
                                                                            sbt.Append(value);
                                                                            sbt.Append(delimited);
                                                                        }
                                                                    }
                                                                    
                                                                }
                                                               
                                                                catch (Exception)
                                                                {
                                                                    // An exception in the lookup itself clears value and
                                                                    // adds nothing for this key.
                                                                    value = string.Empty;
                                                                }
                                                            }
                                                        }
                                                        if (sbt.Length > 0)
                                                        {
                                                            // dispplayqr is rebuilt from the whole accumulated
                                                            // sbt on every record. After the loop it holds every
                                                            // record's parts.
                                                            dispplayqr = sbt.ToString().Remove(sbt.Length - delimited.Length, delimited.Length);
                                                            // With two records giving "A|B" and "C|D", the text
                                                            // after the second record is "A|B|C|D".
                                                            dispplayqr = dispplayqr.Replace("∬∬", "");
                                                            dispplayqr = dispplayqr.Replace("--", " ");
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // Without a delimiter, datasourcetext names one
                                                        // field, read again for each record.
                                                        PropertyInfo info = serialType.GetProperty(item.datasourcetext.ToString().Replace(Environment.NewLine, string.Empty).Trim());
                                                        try
                                                        {
                                                            if (item.datasourcetext.ToString().ToLower() == "static")
                                                                value = item.testdata.ToString();
                                                            else
                                                            if (item.datasourcetext.ToString().ToLower() == "qtyonlabel")
                                                                value = BALinequantity;
                                                            else if (item.datasourcetext.ToString().ToLower() == "fullname")
                                                            {
                                                                info = serialType.GetProperty("AssemblyItemName");
                                                                value = info.GetValue((clsBuildAssemblyLine)objdatasource[release], null);
                                                            }
                                                            else if (item.datasourcetext.ToString().ToLower() == "CurrentDate".ToLower())
                                                            {
                                                                DateTime now = DateTime.Now;
                                                                now = now.AddDays(DateShift);
                                                                value = now.ToString(Convert.ToString(DataStamp));
                                                            }
                                                            else if (item.datasourcetext.ToString().ToLower() == "DateStamp".ToLower())
                                                            {
                                                                DateTime now = DateTime.Now;
                                                                now = now.AddDays(DateShift);
                                                                value = now.ToString(Convert.ToString(DataStamp));
                                                            }
                                                            else if (item.datasourcetext.ToLower() == "FullName".ToLower() && objconfig.GetLabelConfigSettings("SubItemOfBarcode") == "1" && !string.IsNullOrEmpty(((clsBuildAssemblyLine)objdatasource[release]).SubItemof))
                                                                value = ((clsBuildAssemblyLine)objdatasource[release]).LineItemName.ToString();
                                                            else
                                                                value = info.GetValue((clsBuildAssemblyLine)objdatasource[release], null);


                                                        }
                                                       
                                                        catch (Exception)
                                                        {
                                                            value = string.Empty;
                                                            try
                                                            {
                                                                string tmp = string.Empty;
                                                                if (lobjDataExtension.ContainsKey(item.datasourcetext.Trim().ToUpper()))
                                                                {
                                                                    lobjDataExtension.TryGetValue(item.datasourcetext.Trim().ToUpper(), out tmp);
                                                                    value = tmp;
                                                                }
                                                                else if (lobjDataExtension.ContainsKey(item.datasource.Trim().ToUpper()))
                                                                {
                                                                    lobjDataExtension.TryGetValue(item.datasource.Trim().ToUpper(), out tmp);
                                                                    value = tmp;
                                                                }
                                                                else value = string.Empty;
                                                            }
                                                           
                                                            catch (Exception)
                                                            {
                                                                value = string.Empty;
                                                            }
                                                        }
                                                        // Without a delimiter each record replaces
                                                        // dispplayqr, so the last record's value is the one
                                                        // encoded.
                                                        dispplayqr = Convert.ToString(value);
                                                    }
                                                }
                                                // This try also covers the size conversions. A
                                                // non-numeric imgwidth therefore drops only the QR
                                                // code and not the rest of the label.
                                                try
                                                {
                                                    // Blank content draws nothing for this element.
                                                    if (!string.IsNullOrWhiteSpace(dispplayqr))
                                                    {
                                                        // The QR side length in points is imgwidth plus
                                                        // 0.25, scaled by fLookupConstant and rounded. "1"
                                                        // gives 1.25 / 0.010416 ≈ 120.0, so ncnt is 120.
                                                        dblwidth = Convert.ToDouble(item.imgwidth) + 0.25;
                                                        dblimgwidth = item.imgwidth != "" ? (dblwidth / fLookupConstant) : 0;
                                                        // Math.Round on a decimal rounds halves to even, so
                                                        // 120.5 gives 120 and 121.5 gives 122.
                                                        ncnt = ((int)Math.Round(Convert.ToDecimal(dblimgwidth)));

                                                        // The delimited path has already applied these
                                                        // replacements. For a single non-delimited value
                                                        // this is the only place they happen.
                                                        dispplayqr = dispplayqr.Replace("∬∬", "");
                                                        dispplayqr = dispplayqr.Replace("--", " ");
                                                        // Width and height are both ncnt, so the code is
                                                        // square. Null hints leave the encoding options to
                                                        // iTextSharp's defaults.
                                                        iTextSharp.text.pdf.BarcodeQRCode code = new iTextSharp.text.pdf.BarcodeQRCode(dispplayqr, ncnt, ncnt, null);

                                                        // GetImage turns the encoded module grid into an
                                                        // iTextSharp image. Its Width is read below for
                                                        // centring.
                                                        iTextSharp.text.Image img2 = code.GetImage();
                                                        // Centring works as for Code 128. The QR image is
                                                        // square, so its Width is also its height.
                                                        if (item.LabelAlign == "1")
                                                        {
                                                            // With LabelAlign "1", a blank orientation throws in
                                                            // this comparison and the catch drops the QR code. A
                                                            // QR code that isn't centred only needs orientation
                                                            // to be blank or numeric.
                                                            if (Convert.ToSingle(item.orientation) == 0)
                                                            {
                                                                // A 384-point page and a 120-point code give x = 192
                                                                // - 60 = 132.
                                                                img2.SetAbsolutePosition((PageWidth / 2) - img2.Width / 2, y);
                                                            }
                                                            else if (Convert.ToSingle(item.orientation) == 90)
                                                            {
                                                                // A 288-point page and a 120-point code give y = 144
                                                                // - 60 = 84.
                                                                img2.SetAbsolutePosition(x, (PageHeight / 2) - img2.Width / 2);
                                                            }
                                                            else if (Convert.ToSingle(item.orientation) == 180)
                                                            {
                                                                img2.SetAbsolutePosition((PageWidth / 2) - img2.Width / 2, y);
                                                            }
                                                            else if (Convert.ToSingle(item.orientation) == 270)
                                                            {
                                                                img2.SetAbsolutePosition(x, (PageHeight / 2) - img2.Width / 2);
                                                            }
                                                            else
                                                            {
                                                                img2.SetAbsolutePosition(x, y);
                                                            }
                                                        }
                                                        else
                                                        {
                                                            img2.SetAbsolutePosition(x, y);
                                                        }

                                                        // The orientation is applied after the position, in
                                                        // degrees counter-clockwise. Blank means no
                                                        // rotation.
                                                        img2.RotationDegrees = (item.orientation != "" ? Convert.ToSingle(item.orientation) : 0);
                                                        cb.AddImage(img2);
                                                    }

                                                }
                                                catch (Exception)
                                                {

                                                }
                                            }
                                            else if (item.barcodetype.ToString().ToLower() == "datamatrix")
                                            {
                                                string valueas = string.Empty;
                                                // dispplayqr is reused here as the name for the Data
                                                // Matrix content. It starts empty for each element.
                                                string dispplayqr = string.Empty;
                                                // As in the QR block, sbt lives outside the record
                                                // loop. With several records the matrix encodes the
                                                // parts of all of them joined together.
                                                StringBuilder sbt = new StringBuilder();
                                                // With no records the content stays empty and no
                                                // matrix is drawn.
                                                for (int release = 0; release < objdatasource.Count; release++)
                                                {
                                                    // Delimited keys behave as in the QR block,
                                                    // including the shared sbt and the key-only
                                                    // custom-field fallback.
                                                    if (!string.IsNullOrEmpty(item.delimiter))
                                                    {
                                                        sList = new List<string>();
                                                        // As in the QR block, checkIfStaticOnly restarts for
                                                        // each record while sbt keeps the parts of every
                                                        // earlier record.
                                                        int checkIfStaticOnly = 0;

                                                        string delimited = item.delimiter;
                                                        //Fetching Number of Items exists in ItemTag
                                                        string tag1 = item.datasource.Replace(item.delimiter, "~");
                                                        sList = tag1.Split('~').ToList();
                                                        foreach (string key in sList)
                                                        {
                                                            PropertyInfo info = serialType.GetProperty(key.ToString().Replace(Environment.NewLine, string.Empty).Trim());
                                                            try
                                                            {

                                                                if (key.ToString().ToLower() == "static")
                                                                    value = item.testdata.ToString();
                                                                else
                                                                if (item.datasourcetext.ToString().ToLower() == "qtyonlabel")
                                                                    value = BALinequantity;
                                                                else if (item.datasourcetext.ToString().ToLower() == "fullname")
                                                                {
                                                                    info = serialType.GetProperty("AssemblyItemName");
                                                                    value = info.GetValue((clsBuildAssemblyLine)objdatasource[release], null);
                                                                }
                                                                else
                                                                {
                                                                    if (key.ToString().ToLower() == "Static1".ToLower())
                                                                    {
                                                                        string itemArray = item.datasourcetext.Replace(item.delimiter, "~");
                                                                        List<string> testList = itemArray.Split('~').ToList();
                                                                        int arrayIndex = 0;
                                                                        foreach (string str in testList)
                                                                        {
                                                                            String[] Arr1 = str.Split('∬');
                                                                            if (Arr1.Length > 1)
                                                                            {
                                                                                if (arrayIndex == checkIfStaticOnly)
                                                                                {
                                                                                    value = Arr1[1];
                                                                                    checkIfStaticOnly++;
                                                                                    break;
                                                                                }
                                                                                arrayIndex++;
                                                                            }
                                                                        }
                                                                    }
                                                                    else if (key.ToLower() == "CurrentDate".ToLower())
                                                                    {
                                                                        DateTime now = DateTime.Now;
                                                                        now = now.AddDays(DateShift);
                                                                        value = now.ToString(Convert.ToString(DataStamp));
                                                                    }
                                                                    else if (key.ToLower() == "DateStamp".ToLower())
                                                                    {
                                                                        DateTime now = DateTime.Now;
                                                                        now = now.AddDays(DateShift);
                                                                        value = now.ToString(Convert.ToString(DataStamp));
                                                                    }
                                                                    else if (key.ToLower() == "Assembly ItemName".ToLower() && objconfig.GetLabelConfigSettings("SubItemOfBarcode") == "1" && !string.IsNullOrEmpty(((clsBuildAssemblyLine)objdatasource[release]).SubItemof))
                                                                        value = ((clsBuildAssemblyLine)objdatasource[release]).LineItemName.ToString();
                                                                    else
                                                                        value = info.GetValue((clsBuildAssemblyLine)objdatasource[release], null);
                                                                }
                                                                // Successful keys are appended inside the try, so a
                                                                // key whose lookup throws is added only through the
                                                                // catch, and only when lobjDataExtension holds it.
                                                                if (!string.IsNullOrEmpty(Convert.ToString(value)))
                                                                {
                                                                    sbt.Append(value);
                                                                    sbt.Append(delimited);
                                                                }
                                                            }
                                                          
                                                            catch (Exception)
                                                            {
                                                                try
                                                                {
                                                                    string tmp = string.Empty;
                                                                    if (lobjDataExtension.ContainsKey(key.ToString().Trim().ToUpper()))
                                                                    {
                                                                        lobjDataExtension.TryGetValue(key.ToString().Trim().ToUpper(), out tmp);
                                                                        value = tmp;
                                                                        // Only a non-empty custom value is appended, which
                                                                        // keeps empty fields out of the joined text.
                                                                        if (!string.IsNullOrEmpty(Convert.ToString(value)))
                                                                        {
                                                                            sbt.Append(value);
                                                                            sbt.Append(delimited);
                                                                        }
                                                                    }
                                                                  
                                                                }
                                                                catch (Exception)
                                                                {
                                                                    value = string.Empty;
                                                                }
                                                            }

                                                        }
                                                        if (sbt.Length > 0)
                                                        {
                                                            // With one record giving "A|B", this yields "A|B".
                                                            // Each further record extends the text with its own
                                                            // parts.
                                                            dispplayqr = sbt.ToString().Remove(sbt.Length - delimited.Length, delimited.Length);
                                                            dispplayqr = dispplayqr.Replace("∬∬", "");
                                                            dispplayqr = dispplayqr.Replace("--", " ");
                                                        }
                                                    }
                                                    else
                                                    {
                                                        PropertyInfo info = serialType.GetProperty(item.datasourcetext.ToString().Replace(Environment.NewLine, string.Empty).Trim());
                                                        try
                                                        {
                                                            if (item.datasourcetext.ToString().ToLower() == "static")
                                                                value = item.testdata.ToString();
                                                            else
                                                            if (item.datasourcetext.ToString().ToLower() == "qtyonlabel")
                                                                value = BALinequantity;
                                                            else if (item.datasourcetext.ToString().ToLower() == "fullname")
                                                            {
                                                                info = serialType.GetProperty("AssemblyItemName");
                                                                value = info.GetValue((clsBuildAssemblyLine)objdatasource[release], null);
                                                            }
                                                            else if (item.datasourcetext.ToString().ToLower() == "CurrentDate".ToLower())
                                                            {
                                                                DateTime now = DateTime.Now;
                                                                now = now.AddDays(DateShift);
                                                                value = now.ToString(Convert.ToString(DataStamp));
                                                            }
                                                            else if (item.datasourcetext.ToString().ToLower() == "DateStamp".ToLower())
                                                            {
                                                                DateTime now = DateTime.Now;
                                                                now = now.AddDays(DateShift);
                                                                value = now.ToString(Convert.ToString(DataStamp));
                                                            }
                                                            else if (item.datasourcetext.ToLower() == "FullName".ToLower() && objconfig.GetLabelConfigSettings("SubItemOfBarcode") == "1" && !string.IsNullOrEmpty(((clsBuildAssemblyLine)objdatasource[release]).SubItemof))
                                                                value = ((clsBuildAssemblyLine)objdatasource[release]).LineItemName.ToString();
                                                            else
                                                                value = info.GetValue((clsBuildAssemblyLine)objdatasource[release], null);


                                                        }
                                                       
                                                        catch (Exception)
                                                        {
                                                            value = string.Empty;
                                                            try
                                                            {
                                                                string tmp = string.Empty;
                                                                if (lobjDataExtension.ContainsKey(item.datasourcetext.Trim().ToUpper()))
                                                                {
                                                                    lobjDataExtension.TryGetValue(item.datasourcetext.Trim().ToUpper(), out tmp);
                                                                    value = tmp;
                                                                }
                                                                else if (lobjDataExtension.ContainsKey(item.datasource.Trim().ToUpper()))
                                                                {
                                                                    lobjDataExtension.TryGetValue(item.datasource.Trim().ToUpper(), out tmp);
                                                                    value = tmp;
                                                                }
                                                                else value = string.Empty;
                                                            }
                                                          
                                                            catch (Exception)
                                                            {

                                                                value = string.Empty;
                                                            }

                                                        }
                                                        // Without a delimiter each record replaces the
                                                        // content, so the last record's value is the one
                                                        // encoded.
                                                        dispplayqr = Convert.ToString(value);
                                                    }
                                                }
                                                // This try also covers the integer conversions of
                                                // imgwidth and the encoding, so a bad size or
                                                // unencodable text drops only the matrix.
                                                try
                                                {
                                                    if (!string.IsNullOrWhiteSpace(dispplayqr))
                                                    {
                                                        // imgwidth goes to ZXing as a whole number of
                                                        // pixels, unscaled. Convert.ToInt32 on a string
                                                        // accepts only integer text, so "1.5" throws and the
                                                        // catch below drops the matrix.
                                                        int width1 = Convert.ToInt32(item.imgwidth);
                                                        // Height also comes from imgwidth, so the requested
                                                        // size is always square.
                                                        int height1 = Convert.ToInt32(item.imgwidth);
                                                        int margin = 0;
                                                        // Only the general Width, Height and Margin options
                                                        // are set. Margin 0 asks for no quiet zone around
                                                        // the symbol.
                                                        var barcodeWriter = new ZXing.BarcodeWriterPixelData
                                                        {
                                                            Format = ZXing.BarcodeFormat.DATA_MATRIX,
                                                            Options = new ZXing.QrCode.QrCodeEncodingOptions
                                                            {
                                                                Height = height1,
                                                                Width = width1,
                                                                Margin = margin
                                                            }
                                                        };
                                                        // Write encodes dispplayqr and returns its pixels.
                                                        // ToBitmap turns them into a System.Drawing bitmap
                                                        // on the next line.
                                                        var pixelData = barcodeWriter.Write(dispplayqr);

                                                        // iTextSharp converts the bitmap into a PDF image.
                                                        // The colour argument is what it uses for
                                                        // transparent pixels of the bitmap.
                                                        iTextSharp.text.Image img2 = iTextSharp.text.Image.GetInstance(pixelData.ToBitmap(), iTextSharp.text.BaseColor.BLACK);


                                                        // Centring and rotation follow the same rules as the
                                                        // QR code.
                                                        if (img2 != null)
                                                        {
                                                            // As for the QR code, the string "1" is required for
                                                            // centring, and orientation must then be numeric.
                                                            if (item.LabelAlign == "1")
                                                            {
                                                                if (Convert.ToSingle(item.orientation) == 0)
                                                                {
                                                                    img2.SetAbsolutePosition((PageWidth / 2) - img2.Width / 2, y);
                                                                }
                                                                else if (Convert.ToSingle(item.orientation) == 90)
                                                                {
                                                                    img2.SetAbsolutePosition(x, (PageHeight / 2) - img2.Width / 2);
                                                                }
                                                                else if (Convert.ToSingle(item.orientation) == 180)
                                                                {
                                                                    img2.SetAbsolutePosition((PageWidth / 2) - img2.Width / 2, y);
                                                                }
                                                                else if (Convert.ToSingle(item.orientation) == 270)
                                                                {
                                                                    img2.SetAbsolutePosition(x, (PageHeight / 2) - img2.Width / 2);
                                                                }
                                                                else
                                                                {
                                                                    img2.SetAbsolutePosition(x, y);
                                                                }

                                                            }
                                                            else
                                                            {
                                                                img2.SetAbsolutePosition(x, y);
                                                            }

                                                            img2.RotationDegrees = (item.orientation != "" ? Convert.ToSingle(item.orientation) : 0);
                                                            cb.AddImage(img2);

                                                        }
                                                    }

                                                }
                                                catch (Exception)
                                                {

                                                }

                                            }

                                            else if (item.barcodetype.ToString().ToLower() == "upc-a")
                                            {
                                                // BarcodeEAN draws the EAN and UPC family of
                                                // symbols. The CodeType set after the loop selects
                                                // UPC-A.
                                                iTextSharp.text.pdf.BarcodeEAN ean = new iTextSharp.text.pdf.BarcodeEAN();
                                                // UPC-A has no delimiter handling. Each record is
                                                // read from datasourcetext alone, with the same
                                                // special names and custom-field fallback as the
                                                // single-field path of the other codes.
                                                for (int release = 0; release < objdatasource.Count; release++)
                                                {
                                                    // The property name comes from datasourcetext even
                                                    // when one of the special names below applies. A
                                                    // special name simply finds no property and isn't
                                                    // read.
                                                    PropertyInfo info = serialType.GetProperty(item.datasourcetext.ToString().Replace(Environment.NewLine, string.Empty).Trim());
                                                    try
                                                    {
                                                        if (item.datasourcetext.ToString().ToLower() == "static")
                                                            value = item.testdata.ToString();
                                                        else if (item.datasourcetext.ToString().ToLower() == "qtyonlabel")
                                                            value = BALinequantity;
                                                        else if (item.datasourcetext.ToString().ToLower() == "fullname")
                                                        {
                                                            info = serialType.GetProperty("AssemblyItemName");
                                                            value = info.GetValue((clsBuildAssemblyLine)objdatasource[release], null);
                                                        }
                                                        else if (item.datasourcetext.ToString().ToLower() == "CurrentDate".ToLower())
                                                        {
                                                            DateTime now = DateTime.Now;
                                                            now = now.AddDays(DateShift);
                                                            value = now.ToString(Convert.ToString(DataStamp));
                                                        }
                                                        else if (item.datasourcetext.ToString().ToLower() == "DateStamp".ToLower())
                                                        {
                                                            DateTime now = DateTime.Now;
                                                            now = now.AddDays(DateShift);
                                                            value = now.ToString(Convert.ToString(DataStamp));
                                                        }
                                                        else if (item.datasourcetext.ToLower() == "FullName".ToLower() && objconfig.GetLabelConfigSettings("SubItemOfBarcode") == "1" && !string.IsNullOrEmpty(((clsBuildAssemblyLine)objdatasource[release]).SubItemof))
                                                            value = ((clsBuildAssemblyLine)objdatasource[release]).LineItemName.ToString();
                                                        else
                                                            value = info.GetValue((clsBuildAssemblyLine)objdatasource[release], null);


                                                    }
                                                    catch (Exception)
                                                    {
                                                        // value is cleared before the custom-field lookup,
                                                        // so a failing record starts from empty text rather
                                                        // than from the previous record's value.
                                                        value = string.Empty;
                                                        try
                                                        {
                                                            string tmp = string.Empty;
                                                            if (lobjDataExtension.ContainsKey(item.datasourcetext.Trim().ToUpper()))
                                                            {
                                                                lobjDataExtension.TryGetValue(item.datasourcetext.Trim().ToUpper(), out tmp);
                                                                value = tmp;
                                                            }
                                                            else if (lobjDataExtension.ContainsKey(item.datasource.Trim().ToUpper()))
                                                            {
                                                                lobjDataExtension.TryGetValue(item.datasource.Trim().ToUpper(), out tmp);
                                                                value = tmp;
                                                            }
                                                            else value = string.Empty;
                                                        }
                                                        catch (Exception)
                                                        {
                                                            value = string.Empty;
                                                        }
                                                    }
                                                    // The result of GetUPCDigit is appended to the text
                                                    // of value, so value becomes a string here even when
                                                    // the source was a number. A null value adds no
                                                    // text.
                                                    value = value + GetUPCDigit(Convert.ToString(value), openWith);
                                                    // Code is set only when the result passes
                                                    // ValidateChecksumDigit or openWith["Digit"] is
                                                    // true. A record that fails leaves the Code set by
                                                    // an earlier record, or none at all.
                                                    if (ValidateChecksumDigit(Convert.ToString(value)) || openWith["Digit"] == true)
                                                       ean.Code = value != null ? value.ToString() : string.Empty;
                                                }

                                                // These settings are applied after the loop, to
                                                // whatever Code the records left.
                                                ean.StartStopText = false;
                                                // A UPC-A symbol encodes 12 digits, the last of
                                                // which is the check digit.
                                                ean.CodeType = iTextSharp.text.pdf.Barcode.UPCA;
                                                ean.Extended = true;
                                                try
                                                {
                                                    // If no record produced an accepted Code, nothing is
                                                    // drawn for this element.
                                                    if (ean.Code != null && ean.Code != string.Empty)
                                                    {
                                                        // Unlike Code 128 and Code 39, a fontsize of 0
                                                        // doesn't hide the text here. Only barcharvisible
                                                        // decides.
                                                        ean.Font = iTextSharp.text.pdf.BaseFont.CreateFont(iTextSharp.text.pdf.BaseFont.HELVETICA, iTextSharp.text.pdf.BaseFont.CP1252, false);
                                                        ean.Size = fontsize;
                                                        // A null barcharvisible converts to false and hides
                                                        // the text. Non-boolean text throws, and the catch
                                                        // below drops the barcode.
                                                        if (!Convert.ToBoolean(item.barcharvisible))
                                                        {
                                                            ean.Font = null;
                                                        }
                                                        else
                                                        {
                                                            if (Convert.ToInt32(item.DataCharView) == 0)
                                                                ean.Baseline = (Convert.ToSingle(-(Convert.ToInt32(fontsize) / 4)));
                                                            else
                                                                ean.Baseline = Convert.ToSingle(fontsize);

                                                            switch (Convert.ToInt32(item.DataCharAlign))
                                                            {
                                                                case 0:
                                                                    ean.TextAlignment = iTextSharp.text.Element.ALIGN_LEFT;
                                                                    break;
                                                                case 1:
                                                                    ean.TextAlignment = iTextSharp.text.Element.ALIGN_CENTER;
                                                                    break;
                                                                case 2:
                                                                    ean.TextAlignment = iTextSharp.text.Element.ALIGN_RIGHT;

                                                                    break;
                                                                default:
                                                                    ean.TextAlignment = iTextSharp.text.Element.ALIGN_CENTER;
                                                                    break;
                                                            }
                                                        }
                                                        // As for Code 128, X is the narrowest-bar width,
                                                        // taken from imgwidth as written.
                                                        ean.X = (Convert.ToSingle(item.imgwidth));

                                                        // The UPC-A image is built with black bars and black
                                                        // text, like the other linear codes.
                                                        iTextSharp.text.Image ean13 = ean.CreateImageWithBarcode(cb, iTextSharp.text.BaseColor.BLACK, iTextSharp.text.BaseColor.BLACK);
                                                        // ean13 is only a name. The CodeType set above makes
                                                        // this a UPC-A symbol, and its height is forced to
                                                        // imgheight like the other linear codes.
                                                        ean13.ScaleAbsolute(ean13.Width, (float)imgheight);
                                                        // Centring follows the Code 128 rules: LabelAlign
                                                        // must be exactly "1" and orientation a number.
                                                        if (item.LabelAlign == "1")
                                                        {
                                                            if (Convert.ToSingle(item.orientation) == 0)
                                                            {
                                                                ean13.SetAbsolutePosition((PageWidth / 2) - ean13.Width / 2, y);
                                                            }
                                                            else if (Convert.ToSingle(item.orientation) == 90)
                                                            {
                                                                ean13.SetAbsolutePosition(x, (PageHeight / 2) - ean13.Width / 2);
                                                            }
                                                            else if (Convert.ToSingle(item.orientation) == 180)
                                                            {
                                                                ean13.SetAbsolutePosition((PageWidth / 2) - ean13.Width / 2, y);
                                                            }
                                                            else if (Convert.ToSingle(item.orientation) == 270)
                                                            {
                                                                ean13.SetAbsolutePosition(x, (PageHeight / 2) - ean13.Width / 2);
                                                            }
                                                            else
                                                            {
                                                                ean13.SetAbsolutePosition(x, y);
                                                            }

                                                        }
                                                        else
                                                        {
                                                            ean13.SetAbsolutePosition(x, y);
                                                        }

                                                        ean13.RotationDegrees = (item.orientation != "" ? Convert.ToSingle(item.orientation) : 0);
                                                        cb.AddImage(ean13);
                                                    }
                                                }
                                                catch (Exception)
                                                {

                                                }
                                            }
                                            else if (item.barcodetype.ToString().ToLower() == "code39")
                                            {
                                                // Barcode39 is created for each element, like the
                                                // Code 128 object, so no setting carries over from
                                                // another element.
                                                iTextSharp.text.pdf.Barcode39 Barcode39 = new iTextSharp.text.pdf.Barcode39();
                                                // The record and key rules are those of the Code 128
                                                // block. sbt is new for each record, and only the
                                                // last record's value ends up in Code.
                                                for (int release = 0; release < objdatasource.Count; release++)
                                                {
                                                    string GetKeyValue = string.Empty;
                                                    StringBuilder sbt = new StringBuilder();
                                                    if (!string.IsNullOrEmpty(item.delimiter))
                                                    {
                                                        sList = new List<string>();
                                                        int checkIfStaticOnly = 0;

                                                        string delimited = item.delimiter;
                                                        //Fetching Number of Items exists in ItemTag
                                                        string tag1 = item.datasource.Replace(item.delimiter, "~");
                                                        sList = tag1.Split('~').ToList();
                                                        foreach (string key in sList)
                                                        {
                                                            PropertyInfo info = serialType.GetProperty(key.ToString().Replace(Environment.NewLine, string.Empty).Trim());
                                                            try
                                                            {
                                                                if (key.ToString().ToLower() == "static")
                                                                    value = item.testdata.ToString();
                                                                else
                                                                if (item.datasourcetext.ToString().ToLower() == "qtyonlabel")
                                                                    value = BALinequantity;
                                                                else if (item.datasourcetext.ToString().ToLower() == "fullname")
                                                                {
                                                                    info = serialType.GetProperty("AssemblyItemName");
                                                                    value = info.GetValue((clsBuildAssemblyLine)objdatasource[release], null);
                                                                }
                                                                else
                                                                {
                                                                    if (key.ToString().ToLower() == "Static1".ToLower())
                                                                    {
                                                                        string itemArray = item.datasourcetext.Replace(item.delimiter, "~");
                                                                        List<string> testList = itemArray.Split('~').ToList();
                                                                        int arrayIndex = 0;
                                                                        foreach (string str in testList)
                                                                        {
                                                                            String[] Arr1 = str.Split('∬');
                                                                            if (Arr1.Length > 1)
                                                                            {
                                                                                if (arrayIndex == checkIfStaticOnly)
                                                                                {
                                                                                    value = Arr1[1];
                                                                                    checkIfStaticOnly++;
                                                                                    break;
                                                                                }
                                                                                arrayIndex++;
                                                                            }
                                                                        }
                                                                    }
                                                                    else if (key.ToLower() == "CurrentDate".ToLower())
                                                                    {
                                                                        DateTime now = DateTime.Now;
                                                                        now = now.AddDays(DateShift);
                                                                        value = now.ToString(Convert.ToString(DataStamp));
                                                                    }
                                                                    else if (key.ToLower() == "DateStamp".ToLower())
                                                                    {
                                                                        DateTime now = DateTime.Now;
                                                                        now = now.AddDays(DateShift);
                                                                        value = now.ToString(Convert.ToString(DataStamp));
                                                                    }
                                                                    else if (key.ToLower() == "Assembly ItemName".ToLower() && objconfig.GetLabelConfigSettings("SubItemOfBarcode") == "1" && !string.IsNullOrEmpty(((clsBuildAssemblyLine)objdatasource[release]).SubItemof))
                                                                        value = ((clsBuildAssemblyLine)objdatasource[release]).LineItemName.ToString();
                                                                    else
                                                                        value = info.GetValue((clsBuildAssemblyLine)objdatasource[release], null);
                                                                }
                                                            }
                                                          
                                                            catch (Exception)
                                                            {
                                                                value = string.Empty;
                                                                try
                                                                {
                                                                    string tmp = string.Empty;
                                                                    if (lobjDataExtension.ContainsKey(key.Trim().ToUpper()))
                                                                    {
                                                                        lobjDataExtension.TryGetValue(key.Trim().ToUpper(), out tmp);
                                                                        value = tmp;
                                                                    }
                                                                    else if (lobjDataExtension.ContainsKey(item.datasource.Trim().ToUpper()))
                                                                    {
                                                                        lobjDataExtension.TryGetValue(item.datasource.Trim().ToUpper(), out tmp);
                                                                        value = tmp;
                                                                    }
                                                                    else value = string.Empty;
                                                                }
                                                               
                                                                catch (Exception)
                                                                {
                                                                    value = string.Empty;
                                                                }
                                                            }
                                                            if (!string.IsNullOrEmpty(Convert.ToString(value)))
                                                            {
                                                                sbt.Append(value);
                                                                sbt.Append(delimited);
                                                            }
                                                        }
                                                        if (sbt.Length > 0)
                                                        {
                                                            // The trailing delimiter is removed by its length,
                                                            // so delimiters of several characters such as " | "
                                                            // are removed whole.
                                                            value = sbt.ToString().Remove(sbt.Length - item.delimiter.Length, item.delimiter.Length);
                                                            value = value.ToString().Replace("∬∬", "");
                                                            value = value.ToString().Replace("--", " ");

                                                        }
                                                    }
                                                    else
                                                    {
                                                        PropertyInfo info = serialType.GetProperty(item.datasourcetext.ToString().Replace(Environment.NewLine, string.Empty).Trim());
                                                        try
                                                        {
                                                            if (item.datasourcetext.ToString().ToLower() == "static")
                                                                value = item.testdata.ToString();
                                                            else
                                                            if (item.datasourcetext.ToString().ToLower() == "qtyonlabel")
                                                                value = BALinequantity;
                                                            else if (item.datasourcetext.ToString().ToLower() == "fullname")
                                                            {
                                                                info = serialType.GetProperty("AssemblyItemName");
                                                                value = info.GetValue((clsBuildAssemblyLine)objdatasource[release], null);
                                                            }
                                                            else if (item.datasourcetext.ToString().ToLower() == "CurrentDate".ToLower())
                                                            {
                                                                DateTime now = DateTime.Now;
                                                                now = now.AddDays(DateShift);
                                                                value = now.ToString(Convert.ToString(DataStamp));
                                                            }
                                                            else if (item.datasourcetext.ToString().ToLower() == "DateStamp".ToLower())
                                                            {
                                                                DateTime now = DateTime.Now;
                                                                now = now.AddDays(DateShift);
                                                                value = now.ToString(Convert.ToString(DataStamp));
                                                            }
                                                            else if (item.datasourcetext.ToLower() == "FullName".ToLower() && objconfig.GetLabelConfigSettings("SubItemOfBarcode") == "1" && !string.IsNullOrEmpty(((clsBuildAssemblyLine)objdatasource[release]).SubItemof))
                                                                value = ((clsBuildAssemblyLine)objdatasource[release]).LineItemName.ToString();
                                                            else
                                                                value = info.GetValue((clsBuildAssemblyLine)objdatasource[release], null);


                                                        }
                                                        
                                                        catch (Exception)
                                                        {
                                                            value = string.Empty;
                                                            try
                                                            {
                                                                string tmp = string.Empty;
                                                                if (lobjDataExtension.ContainsKey(item.datasourcetext.Trim().ToUpper()))
                                                                {
                                                                    lobjDataExtension.TryGetValue(item.datasourcetext.Trim().ToUpper(), out tmp);
                                                                    value = tmp;
                                                                }
                                                                else if (lobjDataExtension.ContainsKey(item.datasource.Trim().ToUpper()))
                                                                {
                                                                    lobjDataExtension.TryGetValue(item.datasource.Trim().ToUpper(), out tmp);
                                                                    value = tmp;
                                                                }
                                                                else value = string.Empty;
                                                            }
                                                           
                                                            catch (Exception)
                                                            {
                                                                value = string.Empty;
                                                            }
                                                        }
                                                    }
                                                    // As with Code 128, each record overwrites Code.
                                                    Barcode39.Code = value != null ? value.ToString() : string.Empty;
                                                }

                                                // StartStopText false keeps the '*' start and stop
                                                // characters out of the printed text. Extended lets
                                                // characters outside the basic Code 39 set, such as
                                                // lower-case letters, be encoded.
                                                Barcode39.StartStopText = false;
                                                Barcode39.Extended = true;
                                                try
                                                {
                                                    if (Barcode39.Code != null && Barcode39.Code != string.Empty)
                                                    {
                                                        // Text is hidden when fontsize is 0 or
                                                        // barcharvisible converts to false. DataCharView and
                                                        // DataCharAlign follow the Code 128 rules.
                                                        if (fontsize == 0 || !Convert.ToBoolean(item.barcharvisible))
                                                        {
                                                            Barcode39.Font = null;
                                                        }
                                                        else
                                                        {
                                                            if (Convert.ToInt32(item.DataCharView) == 0)
                                                                Barcode39.Baseline = (Convert.ToSingle(-(Convert.ToInt32(fontsize) / 4)));
                                                            else
                                                                Barcode39.Baseline = Convert.ToSingle(fontsize);

                                                            switch (Convert.ToInt32(item.DataCharAlign))
                                                            {
                                                                case 0:
                                                                    Barcode39.TextAlignment = iTextSharp.text.Element.ALIGN_LEFT;
                                                                    break;
                                                                case 1:
                                                                    Barcode39.TextAlignment = iTextSharp.text.Element.ALIGN_CENTER;
                                                                    break;
                                                                case 2:
                                                                    Barcode39.TextAlignment = iTextSharp.text.Element.ALIGN_RIGHT;

                                                                    break;
                                                                default:
                                                                    Barcode39.TextAlignment = iTextSharp.text.Element.ALIGN_CENTER;
                                                                    break;
                                                            }

                                                            // The text font is created only when text is shown.
                                                            // Otherwise Font stays null and only bars are drawn.
                                                            Barcode39.Font = iTextSharp.text.pdf.BaseFont.CreateFont(iTextSharp.text.pdf.BaseFont.HELVETICA, iTextSharp.text.pdf.BaseFont.CP1252, false);
                                                            Barcode39.Size = fontsize;
                                                        }

                                                        // As for Code 128, the narrowest-bar width is
                                                        // imgwidth as written, unscaled.
                                                        Barcode39.X = (Convert.ToSingle(item.imgwidth));
                                                        // The generated width depends on X and on the length
                                                        // of Code.
                                                        iTextSharp.text.Image image39 = Barcode39.CreateImageWithBarcode(cb, iTextSharp.text.BaseColor.BLACK, iTextSharp.text.BaseColor.BLACK);
                                                        // Only the height is forced, as for the other linear
                                                        // codes.
                                                        image39.ScaleAbsolute(image39.Width, (float)imgheight);
                                                        if (item.LabelAlign == "1")
                                                        {
                                                            if (Convert.ToSingle(item.orientation) == 0)
                                                            {
                                                                image39.SetAbsolutePosition((PageWidth / 2) - image39.Width / 2, y);
                                                            }
                                                            else if (Convert.ToSingle(item.orientation) == 90)
                                                            {
                                                                image39.SetAbsolutePosition(x, (PageHeight / 2) - image39.Width / 2);
                                                            }
                                                            else if (Convert.ToSingle(item.orientation) == 180)
                                                            {
                                                                image39.SetAbsolutePosition((PageWidth / 2) - image39.Width / 2, y);
                                                            }
                                                            else if (Convert.ToSingle(item.orientation) == 270)
                                                            {
                                                                image39.SetAbsolutePosition(x, (PageHeight / 2) - image39.Width / 2);
                                                            }
                                                            else
                                                            {
                                                                image39.SetAbsolutePosition(x, y);
                                                            }

                                                        }
                                                        else
                                                        {
                                                            image39.SetAbsolutePosition(x, y);
                                                        }

                                                        image39.RotationDegrees = (item.orientation != "" ? Convert.ToSingle(item.orientation) : 0);
                                                        cb.AddImage(image39);
                                                    }
                                                }
                                                catch (Exception)
                                                {

                                                }
                                            }


                                        }
                                        else
                                        {
                                            // FontType and FontColor are stored in the template as
                                            // index strings. Null counts as "0", and an unknown
                                            // index falls back to Helvetica and black. Saved
                                            // templates depend on these numbers, so reordering the
                                            // cases changes how existing labels print.
                                            string fonttype = "Helvetica";
                                            // The index must match a case exactly as a string, so
                                            // "01" or " 1" fall to the default.
                                            string FontTypeIdx = item.FontType == null ? "0" : item.FontType;
                                            iTextSharp.text.BaseColor fontcolor = iTextSharp.text.BaseColor.BLACK;
                                            string FontColorIdx = item.FontColor == null ? "0" : item.FontColor;

                                            switch (FontTypeIdx)
                                            {
                                                case "0": fonttype = iTextSharp.text.pdf.BaseFont.HELVETICA; break;
                                                case "1": fonttype = iTextSharp.text.pdf.BaseFont.HELVETICA_BOLD; break;
                                                case "2": fonttype = iTextSharp.text.pdf.BaseFont.HELVETICA_BOLDOBLIQUE; break;
                                                case "3": fonttype = iTextSharp.text.pdf.BaseFont.HELVETICA_OBLIQUE; break;
                                                case "4": fonttype = iTextSharp.text.pdf.BaseFont.COURIER; break;
                                                case "5": fonttype = iTextSharp.text.pdf.BaseFont.COURIER_BOLD; break;
                                                case "6": fonttype = iTextSharp.text.pdf.BaseFont.COURIER_BOLDOBLIQUE; break;
                                                case "7": fonttype = iTextSharp.text.pdf.BaseFont.COURIER_OBLIQUE; break;
                                                case "8": fonttype = iTextSharp.text.pdf.BaseFont.TIMES_ROMAN; break;
                                                case "9": fonttype = iTextSharp.text.pdf.BaseFont.TIMES_BOLD; break;
                                                case "10": fonttype = iTextSharp.text.pdf.BaseFont.TIMES_BOLDITALIC; break;
                                                case "11": fonttype = iTextSharp.text.pdf.BaseFont.TIMES_ITALIC; break;
                                                // Symbol and ZapfDingbats use their own glyph sets,
                                                // so ordinary letters print as symbols with these
                                                // two indexes.
                                                case "12": fonttype = iTextSharp.text.pdf.BaseFont.SYMBOL; break;
                                                case "13": fonttype = iTextSharp.text.pdf.BaseFont.ZAPFDINGBATS; break;
                                                default: fonttype = iTextSharp.text.pdf.BaseFont.HELVETICA; break;
                                            }
                                            // Colour indexes run from 0 to 12 in this order, and
                                            // anything else prints black.
                                            switch (FontColorIdx)
                                            {
                                                case "0": fontcolor = iTextSharp.text.BaseColor.BLACK; break;
                                                case "1": fontcolor = iTextSharp.text.BaseColor.GREEN; break;
                                                case "2": fontcolor = iTextSharp.text.BaseColor.WHITE; break;
                                                case "3": fontcolor = iTextSharp.text.BaseColor.MAGENTA; break;
                                                case "4": fontcolor = iTextSharp.text.BaseColor.PINK; break;
                                                case "5": fontcolor = iTextSharp.text.BaseColor.GRAY; break;
                                                case "6": fontcolor = iTextSharp.text.BaseColor.BLUE; break;
                                                case "7": fontcolor = iTextSharp.text.BaseColor.CYAN; break;
                                                case "8": fontcolor = iTextSharp.text.BaseColor.DARK_GRAY; break;
                                                case "9": fontcolor = iTextSharp.text.BaseColor.LIGHT_GRAY; break;
                                                case "10": fontcolor = iTextSharp.text.BaseColor.ORANGE; break;
                                                case "11": fontcolor = iTextSharp.text.BaseColor.RED; break;
                                                case "12": fontcolor = iTextSharp.text.BaseColor.YELLOW; break;
                                                default: fontcolor = iTextSharp.text.BaseColor.BLACK; break;
                                            }

                                            // The fill colour belongs to the content's graphics
                                            // state and stays set after EndText. Every text
                                            // element sets its own colour first, so one text
                                            // element's colour doesn't carry into the next.
                                            cb.SetColorFill(fontcolor);
                                            // ShowTextAligned must run between BeginText and
                                            // EndText. Every draw for this element, over all
                                            // records, therefore sits inside this one text object.
                                            cb.BeginText();
                                            // FontFactory.GetFont gives one of the built-in PDF
                                            // fonts, unembedded, in its default CP1252 encoding. A
                                            // fontsize of 0 draws text at zero size.
                                            cb.SetFontAndSize(iTextSharp.text.FontFactory.GetFont(fonttype).BaseFont, fontsize);
                                            // ShowTextAligned sets its own text position for each
                                            // call, so this starting matrix is replaced by the
                                            // first draw.
                                            cb.SetTextMatrix(x, y);


                                            // Each record's text is drawn at the same template
                                            // coordinates. With more than one record the texts
                                            // print over each other.
                                            for (int release = 0; release < objdatasource.Count; release++)
                                            {
                                                string GetKeyValue = string.Empty;
                                                StringBuilder sbt = new StringBuilder();
                                                // A delimited element joins several keys into one
                                                // text. Otherwise one field is read from
                                                // datasourcetext.
                                                if (!string.IsNullOrEmpty(item.delimiter))
                                                {
                                                    sList = new List<string>();
                                                    int checkIfStaticOnly = 0;
                                                    string delimited = item.delimiter;
                                                    //Fetching Number of Items exists in ItemTag
                                                    string tag1 = item.datasource.Replace(item.delimiter, "~");
                                                    sList = tag1.Split('~').ToList();
                                                    foreach (string key in sList)
                                                    {
                                                        PropertyInfo info = serialType.GetProperty(key.ToString().Replace(Environment.NewLine, string.Empty).Trim());
                                                        try
                                                        {
                                                            // Text keys have no qtyonlabel or fullname cases, so
                                                            // keys with those names are read by reflection or
                                                            // from the custom fields. The two description keys
                                                            // get the optional trimming below.
                                                            if (key.ToString().ToLower() == "static")
                                                                value = item.testdata.ToString();
                                                            else
                                                            {
                                                                // Static1 texts are handed out in order, as in the
                                                                // barcode paths.
                                                                if (key.ToString().ToLower() == "Static1".ToLower())
                                                                {
                                                                    string itemArray = item.datasourcetext.Replace(item.delimiter, "~");
                                                                    List<string> testList = itemArray.Split('~').ToList();
                                                                    int arrayIndex = 0;
                                                                    foreach (string str in testList)
                                                                    {
                                                                        String[] Arr1 = str.Split('∬');
                                                                        if (Arr1.Length > 1)
                                                                        {
                                                                            if (arrayIndex == checkIfStaticOnly)
                                                                            {
                                                                                value = Arr1[1];
                                                                                checkIfStaticOnly++;
                                                                                break;
                                                                            }
                                                                            arrayIndex++;
                                                                        }
                                                                    }
                                                                }
                                                                else if (key.ToLower() == "CurrentDate".ToLower())
                                                                {
                                                                    DateTime now = DateTime.Now;
                                                                    now = now.AddDays(DateShift);
                                                                    value = now.ToString(Convert.ToString(DataStamp));
                                                                }
                                                                else if (key.ToLower() == "DateStamp".ToLower())
                                                                {
                                                                    DateTime now = DateTime.Now;
                                                                    now = now.AddDays(DateShift);
                                                                    value = now.ToString(Convert.ToString(DataStamp));
                                                                }
                                                                else if (key.ToLower() == "AssemblyDesc".ToLower())
                                                                {
                                                                    // If GetValue throws, the key goes to the
                                                                    // custom-field lookup in the catch.
                                                                    var obt = info.GetValue((clsBuildAssemblyLine)objdatasource[release], null);
                                                                    // Trimming applies only when trimTextValue is set;
                                                                    // otherwise the whole description is used. In that
                                                                    // case a null description throws on ToString, and
                                                                    // the key is looked up as a custom field.
                                                                    if (item.trimTextValue != null && item.trimTextValue != "")
                                                                    {
                                                                        // trimTextValue is the first marker searched for in
                                                                        // the description.
                                                                        string trimTextValue = item.trimTextValue;
                                                                        // trimTextValue1 is the second marker. A null one is
                                                                        // treated as empty and is then never tried.
                                                                        string trimTextValue1 = item.trimTextValue1 != null ? item.trimTextValue1 : "";
                                                                        // trimSelection picks the side. Only the exact
                                                                        // lower-case words "trimafter" and "trimbefore" have
                                                                        // an effect, so "TrimAfter" keeps the full text.
                                                                        string trimText = item.trimSelection;
                                                                        string[] delimiter = { trimTextValue };
                                                                        // An empty description gives an empty value, which
                                                                        // leaves no part for this key in the joined text.
                                                                        if (obt != null && obt != "")
                                                                        {
                                                                            // Split breaks at every occurrence, so "trimafter"
                                                                            // takes only the piece between the first and second
                                                                            // marker. "Red - Large - Box" with " - " gives
                                                                            // "Large", and "trimbefore" gives "Red".
                                                                            string[] strsplt = obt.ToString().Split(delimiter, StringSplitOptions.None);
                                                                            // More than one piece means the marker occurs at
                                                                            // least once in the description.
                                                                            if (strsplt.Count() > 1)
                                                                            {

                                                                                if (trimText == "trimafter")
                                                                                {
                                                                                    value = strsplt[1].ToString();
                                                                                }
                                                                                else if (trimText == "trimbefore")
                                                                                {
                                                                                    value = strsplt[0].ToString();
                                                                                }
                                                                                else
                                                                                {
                                                                                    // Any other trimSelection keeps the full text.
                                                                                    value = obt.ToString();
                                                                                }
                                                                            }
                                                                            else
                                                                            {
                                                                                // trimTextValue1 is tried only when the first marker
                                                                                // isn't found at all, with the same before and after
                                                                                // rules.
                                                                                if (trimTextValue1 != "")
                                                                                {
                                                                                    // With a first marker of " - " and a second of "/",
                                                                                    // "Red/Large" gives "Large" under trimafter, because
                                                                                    // the first marker is absent.
                                                                                    string[] delimiter1 = { trimTextValue1 };
                                                                                    string[] strsplt1 = obt.ToString().Split(delimiter1, StringSplitOptions.None);
                                                                                    if (strsplt1.Count() > 1)
                                                                                    {
                                                                                        if (trimText == "trimafter")
                                                                                        {
                                                                                            value = strsplt1[1].ToString();
                                                                                        }
                                                                                        else if (trimText == "trimbefore")
                                                                                        {
                                                                                            value = strsplt1[0].ToString();
                                                                                        }
                                                                                        else
                                                                                        {
                                                                                            value = obt.ToString();
                                                                                        }

                                                                                    }
                                                                                    else
                                                                                        value = obt.ToString();
                                                                                }
                                                                                else
                                                                                    value = obt.ToString();
                                                                            }
                                                                        }
                                                                        else
                                                                            value = "";

                                                                    }
                                                                    else
                                                                        value = obt.ToString();
                                                                }
                                                                else if (key.ToLower() == "LineItemDesc".ToLower())
                                                                {
                                                                    // LineItemDesc uses the same trimming as
                                                                    // AssemblyDesc, applied to the line item's
                                                                    // description.
                                                                    var obt = info.GetValue((clsBuildAssemblyLine)objdatasource[release], null);
                                                                    if (item.trimTextValue != null && item.trimTextValue != "")
                                                                    {
                                                                        string trimTextValue = item.trimTextValue;
                                                                        string trimTextValue1 = item.trimTextValue1 != null ? item.trimTextValue1 : "";
                                                                        string trimText = item.trimSelection;
                                                                        string[] delimiter = { trimTextValue };
                                                                        if (obt != null && obt != "")
                                                                        {
                                                                            string[] strsplt = obt.ToString().Split(delimiter, StringSplitOptions.None);
                                                                            if (strsplt.Count() > 1)
                                                                            {

                                                                                if (trimText == "trimafter")
                                                                                {
                                                                                    value = strsplt[1].ToString();
                                                                                }
                                                                                else if (trimText == "trimbefore")
                                                                                {
                                                                                    value = strsplt[0].ToString();
                                                                                }
                                                                                else
                                                                                {
                                                                                    value = obt.ToString();
                                                                                }
                                                                            }
                                                                            else
                                                                            {
                                                                                if (trimTextValue1 != "")
                                                                                {
                                                                                    string[] delimiter1 = { trimTextValue1 };
                                                                                    string[] strsplt1 = obt.ToString().Split(delimiter1, StringSplitOptions.None);
                                                                                    if (strsplt1.Count() > 1)
                                                                                    {
                                                                                        if (trimText == "trimafter")
                                                                                        {
                                                                                            value = strsplt1[1].ToString();
                                                                                        }
                                                                                        else if (trimText == "trimbefore")
                                                                                        {
                                                                                            value = strsplt1[0].ToString();
                                                                                        }
                                                                                        else
                                                                                        {
                                                                                            value = obt.ToString();
                                                                                        }

                                                                                    }
                                                                                    else
                                                                                        value = obt.ToString();
                                                                                }
                                                                                else
                                                                                    value = obt.ToString();
                                                                            }
                                                                        }
                                                                        else
                                                                            value = "";

                                                                    }
                                                                    else
                                                                        value = obt.ToString();
                                                                }
                                                                else
                                                                {
                                                                    value = info.GetValue((clsBuildAssemblyLine)objdatasource[release], null);
                                                                }
                                                            }
                                                        }
                                                       
                                                        catch (Exception)
                                                        {
                                                            // The text catch tries only the key itself as a
                                                            // custom field, with no whole-datasource fallback.
                                                            value = string.Empty;
                                                            try
                                                            {
                                                                string tmp = string.Empty;
                                                                if (lobjDataExtension.ContainsKey(key.Trim().ToUpper()))
                                                                {
                                                                    lobjDataExtension.TryGetValue(key.Trim().ToUpper(), out tmp);
                                                                    value = tmp;
                                                                }
                                                                else value = string.Empty;
                                                            }
                                                           
                                                            catch (Exception)
                                                            {
                                                                value = string.Empty;
                                                            }
                                                        }
                                                        if (!string.IsNullOrEmpty(Convert.ToString(value)))
                                                        {
                                                            sbt.Append(value);
                                                            sbt.Append(delimited);
                                                        }

                                                    }
                                                    if (sbt.Length > 0)
                                                    {
                                                        value = sbt.ToString().Remove(sbt.Length - item.delimiter.Length, item.delimiter.Length);
                                                        value = value.ToString().Replace("∬∬", "");
                                                        value = value.ToString().Replace("--", " ");

                                                    }
                                                }
                                                else
                                                {
                                                    // Without a delimiter the two fields have separate
                                                    // roles. datasource decides static, CurrentDate,
                                                    // DateStamp and the two description cases.
                                                    // datasourcetext decides qtyonlabel, fullname and
                                                    // which property is read.
                                                    PropertyInfo info = serialType.GetProperty(item.datasourcetext.ToString().Replace(Environment.NewLine, string.Empty).Trim());
                                                    try
                                                    {
                                                        // A null datasource throws here. The catch can still
                                                        // find datasourcetext as a custom field, and
                                                        // otherwise it leaves value empty.
                                                        if (item.datasource.ToString().ToLower() == "static")
                                                            value = item.testdata.ToString();
                                                        else if (item.datasourcetext.ToString().ToLower() == "qtyonlabel")
                                                            value = BALinequantity;
                                                        else if (item.datasourcetext.ToString().ToLower() == "fullname")
                                                        {
                                                            info = serialType.GetProperty("AssemblyItemName");
                                                            value = info.GetValue((clsBuildAssemblyLine)objdatasource[release], null);
                                                        }
                                                        else if (item.datasource.ToString().ToLower() == "CurrentDate".ToLower())
                                                        {
                                                            DateTime now = DateTime.Now;
                                                            now = now.AddDays(DateShift);
                                                            value = now.ToString(Convert.ToString(DataStamp));
                                                        }
                                                        else if (item.datasource.ToString().ToLower() == "DateStamp".ToLower())
                                                        {
                                                            DateTime now = DateTime.Now;
                                                            now = now.AddDays(DateShift);
                                                            value = now.ToString(Convert.ToString(DataStamp));
                                                        }
                                                        else if (item.datasource.ToString().ToLower() == "AssemblyDesc".ToLower())
                                                        {
                                                            // The trimming rules are the same as for a delimited
                                                            // description key.
                                                            var obt = info.GetValue((clsBuildAssemblyLine)objdatasource[release], null);
                                                            if (item.trimTextValue != null && item.trimTextValue != "")
                                                            {
                                                                string trimTextValue = item.trimTextValue;
                                                                string trimTextValue1 = item.trimTextValue1 != null ? item.trimTextValue1 : "";
                                                                string trimText = item.trimSelection;
                                                                string[] delimiter = { trimTextValue };
                                                                if (obt != null && obt != "")
                                                                {
                                                                    string[] strsplt = obt.ToString().Split(delimiter, StringSplitOptions.None);
                                                                    if (strsplt.Count() > 1)
                                                                    {

                                                                        if (trimText == "trimafter")
                                                                        {
                                                                            value = strsplt[1].ToString();
                                                                        }
                                                                        else if (trimText == "trimbefore")
                                                                        {
                                                                            value = strsplt[0].ToString();
                                                                        }
                                                                        else
                                                                        {
                                                                            value = obt.ToString();
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        if (trimTextValue1 != "")
                                                                        {
                                                                            string[] delimiter1 = { trimTextValue1 };
                                                                            string[] strsplt1 = obt.ToString().Split(delimiter1, StringSplitOptions.None);
                                                                            if (strsplt1.Count() > 1)
                                                                            {
                                                                                if (trimText == "trimafter")
                                                                                {
                                                                                    value = strsplt1[1].ToString();
                                                                                }
                                                                                else if (trimText == "trimbefore")
                                                                                {
                                                                                    value = strsplt1[0].ToString();
                                                                                }
                                                                                else
                                                                                {
                                                                                    value = obt.ToString();
                                                                                }

                                                                            }
                                                                            else
                                                                                value = obt.ToString();
                                                                        }
                                                                        else
                                                                            value = obt.ToString();
                                                                    }
                                                                }
                                                                else
                                                                    value = "";
                                                            }
                                                            else
                                                                value = obt.ToString();
                                                        }
                                                        else if (item.datasource.ToString().ToLower() == "LineItemDesc".ToLower())
                                                        {
                                                            // The property read is still the one named by
                                                            // datasourcetext. datasource only selects this
                                                            // trimming case.
                                                            var obt = info.GetValue((clsBuildAssemblyLine)objdatasource[release], null);
                                                            if (item.trimTextValue != null && item.trimTextValue != "")
                                                            {
                                                                string trimTextValue = item.trimTextValue;
                                                                string trimTextValue1 = item.trimTextValue1 != null ? item.trimTextValue1 : "";
                                                                string trimText = item.trimSelection;
                                                                string[] delimiter = { trimTextValue };
                                                                if (obt != null && obt != "")
                                                                {
                                                                    string[] strsplt = obt.ToString().Split(delimiter, StringSplitOptions.None);
                                                                    if (strsplt.Count() > 1)
                                                                    {

                                                                        if (trimText == "trimafter")
                                                                        {
                                                                            value = strsplt[1].ToString();
                                                                        }
                                                                        else if (trimText == "trimbefore")
                                                                        {
                                                                            value = strsplt[0].ToString();
                                                                        }
                                                                        else
                                                                        {
                                                                            value = obt.ToString();
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        if (trimTextValue1 != "")
                                                                        {
                                                                            string[] delimiter1 = { trimTextValue1 };
                                                                            string[] strsplt1 = obt.ToString().Split(delimiter1, StringSplitOptions.None);
                                                                            if (strsplt1.Count() > 1)
                                                                            {
                                                                                if (trimText == "trimafter")
                                                                                {
                                                                                    value = strsplt1[1].ToString();
                                                                                }
                                                                                else if (trimText == "trimbefore")
                                                                                {
                                                                                    value = strsplt1[0].ToString();
                                                                                }
                                                                                else
                                                                                {
                                                                                    value = obt.ToString();
                                                                                }

                                                                            }
                                                                            else
                                                                                value = obt.ToString();
                                                                        }
                                                                        else
                                                                            value = obt.ToString();
                                                                    }
                                                                }
                                                                else
                                                                    value = "";
                                                            }
                                                            else
                                                                value = obt.ToString();
                                                        }
                                                        else
                                                            value = info.GetValue((clsBuildAssemblyLine)objdatasource[release], null);
                                                    }
                                                    
                                                    catch (Exception)
                                                    {
                                                        // A failure falls back to custom fields, first by
                                                        // datasourcetext, then by datasource, both
                                                        // upper-cased.
                                                        value = string.Empty;
                                                        try
                                                        {
                                                            string tmp = string.Empty;
                                                            if (lobjDataExtension.ContainsKey(item.datasourcetext.Trim().ToUpper()))
                                                            {
                                                                lobjDataExtension.TryGetValue(item.datasourcetext.Trim().ToUpper(), out tmp);
                                                                value = tmp;
                                                            }
                                                            else if (lobjDataExtension.ContainsKey(item.datasource.Trim().ToUpper()))
                                                            {
                                                                lobjDataExtension.TryGetValue(item.datasource.Trim().ToUpper(), out tmp);
                                                                value = tmp;
                                                            }
                                                            else value = string.Empty;
                                                        }
                                                       
                                                        catch (Exception)
                                                        {
                                                            value = string.Empty;
                                                        }
                                                    }
                                                }

                                                // GetValue can return null for an unset property.
                                                // Turning it into "" lets the ToString calls below
                                                // run.
                                                if(value == null)
                                                { 
                                                    value = "";
                                                }

                                                // The multi-line, rotated layout is used when
                                                // wordwrap or orientation is above zero; otherwise
                                                // the value is drawn as one line. Both go through
                                                // Convert.ToInt32, so they must hold whole numbers, but
                                                // a blank orientation counts as 0. A blank wordwrap or
                                                // "90.0" throws, and with no catch inside
                                                // this branch the exception reaches the outer catch.
                                                if (Convert.ToInt32(item.wordwrap) > 0 || (!string.IsNullOrWhiteSpace(item.orientation) && Convert.ToInt32(item.orientation) > 0))
                                                {
                                                    if (value != null)
                                                    {
                                                        // WordWrap's result is split on Environment.NewLine
                                                        // below, and each piece is printed as one line.
                                                        @Line = WordWrap((value.ToString()), Convert.ToInt32(item.wordwrap), fontsize);
                                                        // A null testdata throws on ToString in the next
                                                        // step and ends the label through the outer catch.
                                                        string testdata = string.Empty;
                                                        // testdata is wrapped the same way because the
                                                        // centring code measures testdata, not the real
                                                        // value, to get the text width.
                                                        testdata = WordWrap((item.testdata.ToString()), Convert.ToInt32(item.wordwrap), fontsize);
                                                        // Environment.NewLine is CR LF on Windows, so only
                                                        // that pair starts a new printed line.
                                                        string[] Linesplit = @Line.Split(new string[] { Environment.NewLine }, StringSplitOptions.None);
                                                        // Only 30, 45, 60, 90, 180, 270, 0 and 360 degrees
                                                        // have a layout here. Any other angle draws nothing
                                                        // for this element.
                                                        if (Convert.ToSingle(item.orientation) == 30)
                                                        {
                                                            // At 30 degrees each line starts 5 points further
                                                            // right and 8 lower than the one before. Blank lines
                                                            // aren't drawn but still advance the offsets, so the
                                                            // third line starts at x + 10, y - 16.
                                                            lfPageMarginWidth = 0; lfPageMarginHeight = 0;
                                                            foreach (string var in Linesplit)
                                                            {
                                                                if (!string.IsNullOrWhiteSpace(var))
                                                                {
                                                                    // ShowTextAligned supports only left, centre and
                                                                    // right. ALIGN_JUSTIFIED (3) is therefore mapped to
                                                                    // left, and a blank textAlign also means left.
                                                                    cb.ShowTextAligned((!string.IsNullOrWhiteSpace(item.textAlign) ? (Convert.ToInt16(item.textAlign) == iTextSharp.text.Element.ALIGN_JUSTIFIED ? iTextSharp.text.Element.ALIGN_LEFT : Convert.ToInt16(item.textAlign)) : iTextSharp.text.Element.ALIGN_LEFT), var, x + lfPageMarginWidth, (y - lfPageMarginHeight), (item.orientation != "" ? Convert.ToSingle(item.orientation) : 0));
                                                                }
                                                                lfPageMarginWidth = lfPageMarginWidth + 5;
                                                                lfPageMarginHeight = lfPageMarginHeight + 8;
                                                            }
                                                        }
                                                        else if (Convert.ToSingle(item.orientation) == 60)
                                                        {
                                                            // At 60 degrees the step is 8 points right and 6
                                                            // down per line.
                                                            lfPageMarginWidth = 0; lfPageMarginHeight = 0;
                                                            foreach (string var in Linesplit)
                                                            {
                                                                if (!string.IsNullOrWhiteSpace(var))
                                                                {
                                                                    cb.ShowTextAligned((!string.IsNullOrWhiteSpace(item.textAlign) ? (Convert.ToInt16(item.textAlign) == iTextSharp.text.Element.ALIGN_JUSTIFIED ? iTextSharp.text.Element.ALIGN_LEFT : Convert.ToInt16(item.textAlign)) : iTextSharp.text.Element.ALIGN_LEFT), var, x + lfPageMarginWidth, (y - lfPageMarginHeight), (item.orientation != "" ? Convert.ToSingle(item.orientation) : 0));
                                                                }
                                                                // At 60 degrees the third line starts at x + 16, y -
                                                                // 12.
                                                                lfPageMarginWidth = lfPageMarginWidth + 8;
                                                                lfPageMarginHeight = lfPageMarginHeight + 6;
                                                            }
                                                        }
                                                        else if (Convert.ToSingle(item.orientation) == 90)
                                                        {
                                                            // At 90 degrees lines are stacked left to right. The
                                                            // first is offset by fontsize and each next one by
                                                            // another fontsize, so "10" puts the lines at x +
                                                            // 10, x + 20 and so on. Convert.ToInt16 and
                                                            // Convert.ToInt32 need item.fontsize to be
                                                            // whole-number text here.
                                                            lfPageMarginWidth = Convert.ToInt16(item.fontsize); lfPageMarginHeight = 0;

                                                            // A blank textAlign skips both page-centred layouts
                                                            // and the measured-centre layout and goes straight
                                                            // to the plain draw.
                                                            if (!string.IsNullOrWhiteSpace(item.textAlign))
                                                            {
                                                                // textAlign 3 (ALIGN_JUSTIFIED) means "centre on the
                                                                // page". The lines are centred on half the page
                                                                // height, and y is ignored.
                                                                if (Convert.ToInt16(item.textAlign) == iTextSharp.text.Element.ALIGN_JUSTIFIED)
                                                                {
                                                                    foreach (string var in Linesplit)
                                                                    {
                                                                        if (!string.IsNullOrWhiteSpace(var))
                                                                        {
                                                                            // Each line is centred on its own length around half
                                                                            // the page height, one fontsize further right than
                                                                            // the line before.
                                                                            cb.ShowTextAligned(iTextSharp.text.Element.ALIGN_CENTER, var, x + lfPageMarginWidth, (PageHeight / 2), 90);
                                                                        }
                                                                        lfPageMarginWidth = lfPageMarginWidth + Convert.ToInt32(item.fontsize);
                                                                        lfPageMarginHeight = lfPageMarginHeight + 0;
                                                                    }
                                                                }
                                                                else if (!string.IsNullOrWhiteSpace(item.LabelAlign) && Convert.ToInt16(item.LabelAlign) == iTextSharp.text.Element.ALIGN_CENTER)
                                                                {
                                                                    // LabelAlign 1 centres the block on the page height.
                                                                    // It uses the width of the wrapped testdata as GDI
                                                                    // measures it in Arial Bold at fontsize, in screen
                                                                    // pixels, whatever PDF font is chosen. A value of
                                                                    // another length won't sit exactly in the middle.
                                                                    // With PageHeight 288 and a measured width of 100,
                                                                    // the upward-running text starts at 94.
                                                                    System.Windows.Forms.Form frm = new System.Windows.Forms.Form();
                                                                    // A hidden Form is made only to get a Graphics for
                                                                    // measuring. All three objects are disposed straight
                                                                    // after.
                                                                    System.Drawing.Graphics graphic = frm.CreateGraphics();
                                                                    // The font size is taken in points, while
                                                                    // MeasureString answers in pixels. At 96 DPI a width
                                                                    // measured this way is about 4/3 of the same width
                                                                    // in points.
                                                                    System.Drawing.Font font = new System.Drawing.Font("Arial", fontsize, System.Drawing.FontStyle.Bold);
                                                                    // ToSize truncates the measured SizeF, so 100.9
                                                                    // becomes 100.
                                                                    System.Drawing.Size size = graphic.MeasureString(testdata.ToString(), font).ToSize();
                                                                    font.Dispose();
                                                                    graphic.Dispose();
                                                                    frm.Dispose();
                                                                    // size.Width is an int, so the halving is integer
                                                                    // division: 101 gives 50 before the conversion to
                                                                    // float.
                                                                    float width2 = size.Width / 2;
                                                                    width = PageHeight / 2;
                                                                    width = width - width2;

                                                                    foreach (string var in Linesplit)
                                                                    {
                                                                        if (!string.IsNullOrWhiteSpace(var))
                                                                        {
                                                                            // Left alignment from the computed start keeps the
                                                                            // block's centre at half the page height.
                                                                            cb.ShowTextAligned(iTextSharp.text.Element.ALIGN_LEFT, var, x + lfPageMarginWidth, width, 90);
                                                                        }
                                                                        lfPageMarginWidth = lfPageMarginWidth + Convert.ToInt32(item.fontsize);
                                                                        lfPageMarginHeight = lfPageMarginHeight + 0;
                                                                    }
                                                                }
                                                            }
                                                            // LabelAlign 0 with textAlign 1 puts the centre
                                                            // point at y plus half the measured testdata width.
                                                            // y thus stays the start of a box as wide as the
                                                            // sample text.
                                                            if (!string.IsNullOrWhiteSpace(item.textAlign) && !string.IsNullOrWhiteSpace(item.LabelAlign) && Convert.ToInt16(item.LabelAlign) == 0 && (Convert.ToInt16(item.textAlign) == iTextSharp.text.Element.ALIGN_CENTER))
                                                            {
                                                                System.Windows.Forms.Form frm = new System.Windows.Forms.Form();
                                                                System.Drawing.Graphics graphic = frm.CreateGraphics();
                                                                System.Drawing.Font font = new System.Drawing.Font("Arial", fontsize, System.Drawing.FontStyle.Bold);
                                                                System.Drawing.Size size = graphic.MeasureString(testdata.ToString(), font).ToSize();
                                                                font.Dispose();
                                                                graphic.Dispose();
                                                                frm.Dispose();


                                                                float width2 = size.Width / 2;
                                                                // With y 100 and a measured width of 80, the centre
                                                                // point is 140.
                                                                width = y + width2;
                                                                foreach (string var in Linesplit)
                                                                {
                                                                    if (!string.IsNullOrWhiteSpace(var))
                                                                    {
                                                                        cb.ShowTextAligned(iTextSharp.text.Element.ALIGN_CENTER, var, x + lfPageMarginWidth, width, 90);
                                                                    }
                                                                    lfPageMarginWidth = lfPageMarginWidth + Convert.ToInt32(item.fontsize);
                                                                    lfPageMarginHeight = lfPageMarginHeight + 0;
                                                                }

                                                            }
                                                            else
                                                            {
                                                                // The layouts above and this plain one exclude each
                                                                // other. The plain draw is skipped whenever
                                                                // textAlign is 3 or 1 or LabelAlign is 1, so no
                                                                // offsets are shared between layouts.
                                                                // A blank textAlign takes the plain draw, and a blank
                                                                // LabelAlign is read like a missing one.
                                                                if (!string.IsNullOrWhiteSpace(item.textAlign) && (Convert.ToInt16(item.textAlign) == iTextSharp.text.Element.ALIGN_JUSTIFIED || (!string.IsNullOrWhiteSpace(item.LabelAlign) && Convert.ToInt16(item.LabelAlign) == 1) || Convert.ToInt16(item.textAlign) == iTextSharp.text.Element.ALIGN_CENTER))
                                                                {

                                                                }
                                                                else
                                                                {
                                                                    // This plain draw is reached when textAlign is
                                                                    // blank, or when it is any value but 1 and 3 and
                                                                    // LabelAlign isn't 1.
                                                                    foreach (string var in Linesplit)
                                                                    {
                                                                        if (!string.IsNullOrWhiteSpace(var))
                                                                        {
                                                                            // y + lfPageMarginHeight stays y, since the height
                                                                            // offset never grows at 90 degrees.
                                                                            cb.ShowTextAligned((!string.IsNullOrWhiteSpace(item.textAlign) ? (Convert.ToInt16(item.textAlign) == iTextSharp.text.Element.ALIGN_JUSTIFIED ? iTextSharp.text.Element.ALIGN_LEFT : Convert.ToInt16(item.textAlign)) : iTextSharp.text.Element.ALIGN_LEFT), var, x + lfPageMarginWidth, y + lfPageMarginHeight, (item.orientation != "" ? Convert.ToSingle(item.orientation) : 0));
                                                                        }
                                                                        lfPageMarginWidth = lfPageMarginWidth + Convert.ToInt32(item.fontsize);
                                                                        lfPageMarginHeight = lfPageMarginHeight + 0;
                                                                    }
                                                                }
                                                            }


                                                        }
                                                        else if (Convert.ToSingle(item.orientation) == 180)
                                                        {
                                                            // At 180 degrees lines stack downward by fontsize.
                                                            // The -2 starts the plain layout 2 points left of x.
                                                            lfPageMarginWidth = -2; lfPageMarginHeight = 0;
                                                            if (!string.IsNullOrWhiteSpace(item.textAlign))
                                                            {
                                                                if (Convert.ToInt16(item.textAlign) == iTextSharp.text.Element.ALIGN_JUSTIFIED)
                                                                {
                                                                    foreach (string var in Linesplit)
                                                                    {
                                                                        if (!string.IsNullOrWhiteSpace(var))
                                                                        {
                                                                            // textAlign 3 centres each upside-down line on half
                                                                            // the page width, and x is ignored.
                                                                            cb.ShowTextAligned(iTextSharp.text.Element.ALIGN_CENTER, var, (PageWidth / 2), y - lfPageMarginHeight, 180);
                                                                        }
                                                                        lfPageMarginWidth = lfPageMarginWidth + 0;
                                                                        lfPageMarginHeight = lfPageMarginHeight + Convert.ToInt32(item.fontsize);
                                                                    }
                                                                }
                                                                else if (!string.IsNullOrWhiteSpace(item.LabelAlign) && Convert.ToInt16(item.LabelAlign) == iTextSharp.text.Element.ALIGN_CENTER)
                                                                {
                                                                    System.Windows.Forms.Form frm = new System.Windows.Forms.Form();
                                                                    System.Drawing.Graphics graphic = frm.CreateGraphics();
                                                                    System.Drawing.Font font = new System.Drawing.Font("Arial", fontsize, System.Drawing.FontStyle.Bold);
                                                                    System.Drawing.Size size = graphic.MeasureString(testdata.ToString(), font).ToSize();
                                                                    font.Dispose();
                                                                    graphic.Dispose();
                                                                    frm.Dispose();

                                                                    // Upside-down, left-aligned text runs toward smaller
                                                                    // x. Starting half the measured width right of the
                                                                    // page centre therefore centres it: PageWidth 384
                                                                    // and width 100 give a start at 242.
                                                                    float width2 = size.Width / 2;
                                                                    width = PageWidth / 2;
                                                                    width = width + width2;

                                                                    foreach (string var in Linesplit)
                                                                    {
                                                                        if (!string.IsNullOrWhiteSpace(var))
                                                                        {
                                                                            cb.ShowTextAligned(iTextSharp.text.Element.ALIGN_LEFT, var, width, y - lfPageMarginHeight, 180);
                                                                        }
                                                                        lfPageMarginWidth = lfPageMarginWidth + 0;
                                                                        lfPageMarginHeight = lfPageMarginHeight + Convert.ToInt32(item.fontsize);
                                                                    }
                                                                }
                                                            }
                                                            // The layouts after this point draw the lines
                                                            // last-first, while the two layouts above drew them
                                                            // in their original order. Linesplit is reversed in
                                                            // place, so any code added below sees the reversed
                                                            // order.
                                                            Array.Reverse(Linesplit);
                                                            if (!string.IsNullOrWhiteSpace(item.textAlign) && !string.IsNullOrWhiteSpace(item.LabelAlign) && Convert.ToInt16(item.LabelAlign) == 0 && (Convert.ToInt16(item.textAlign) == iTextSharp.text.Element.ALIGN_CENTER))
                                                            {
                                                                System.Windows.Forms.Form frm = new System.Windows.Forms.Form();
                                                                System.Drawing.Graphics graphic = frm.CreateGraphics();
                                                                System.Drawing.Font font = new System.Drawing.Font("Arial", fontsize, System.Drawing.FontStyle.Bold);
                                                                System.Drawing.Size size = graphic.MeasureString(testdata.ToString(), font).ToSize();
                                                                font.Dispose();
                                                                graphic.Dispose();
                                                                frm.Dispose();

                                                                float width2 = size.Width / 2;
                                                                // The centre point is x minus half the measured
                                                                // width, mirroring the 0-degree case for text that
                                                                // runs right to left.
                                                                width = x - width2;

                                                                foreach (string var in Linesplit)
                                                                {
                                                                    if (!string.IsNullOrWhiteSpace(var))
                                                                    {
                                                                        cb.ShowTextAligned(iTextSharp.text.Element.ALIGN_CENTER, var, width, y - lfPageMarginHeight, 180);
                                                                    }
                                                                    lfPageMarginWidth = lfPageMarginWidth + 0;
                                                                    lfPageMarginHeight = lfPageMarginHeight + Convert.ToInt32(item.fontsize);
                                                                }
                                                            }
                                                            if (!string.IsNullOrWhiteSpace(item.textAlign) && (Convert.ToInt16(item.textAlign) == iTextSharp.text.Element.ALIGN_JUSTIFIED || (!string.IsNullOrWhiteSpace(item.LabelAlign) && Convert.ToInt16(item.LabelAlign) == 1) || Convert.ToInt16(item.textAlign) == iTextSharp.text.Element.ALIGN_CENTER))
                                                            {

                                                            }
                                                            else
                                                            {

                                                                // The reversed lines are drawn going down from y,
                                                                // each one fontsize lower, all starting 2 points
                                                                // left of x.
                                                                foreach (string var in Linesplit)
                                                                {
                                                                    if (!string.IsNullOrWhiteSpace(var))
                                                                    {
                                                                        cb.ShowTextAligned((!string.IsNullOrWhiteSpace(item.textAlign) ? (Convert.ToInt16(item.textAlign) == iTextSharp.text.Element.ALIGN_JUSTIFIED ? iTextSharp.text.Element.ALIGN_LEFT : Convert.ToInt16(item.textAlign)) : iTextSharp.text.Element.ALIGN_LEFT), var, x + lfPageMarginWidth, y - lfPageMarginHeight, (item.orientation != "" ? Convert.ToSingle(item.orientation) : 0));
                                                                    }
                                                                    lfPageMarginWidth = lfPageMarginWidth + 0;
                                                                    lfPageMarginHeight = lfPageMarginHeight + Convert.ToInt32(item.fontsize);
                                                                }
                                                            }


                                                        }
                                                        else if (Convert.ToSingle(item.orientation) == 270)
                                                        {
                                                            // At 270 degrees lines stack right to left. The
                                                            // first sits 18 points left of x, and each next one
                                                            // another fontsize further left.
                                                            lfPageMarginWidth = 18; lfPageMarginHeight = 0;

                                                            if (!string.IsNullOrWhiteSpace(item.textAlign))
                                                            {
                                                                if (Convert.ToInt16(item.textAlign) == iTextSharp.text.Element.ALIGN_JUSTIFIED)
                                                                {
                                                                    foreach (string var in Linesplit)
                                                                    {
                                                                        if (!string.IsNullOrWhiteSpace(var))
                                                                        {
                                                                            // textAlign 3 centres each line on half the page
                                                                            // height, and y is ignored.
                                                                            cb.ShowTextAligned(iTextSharp.text.Element.ALIGN_CENTER, var, x - lfPageMarginWidth, (PageHeight / 2), 270);
                                                                        }
                                                                        lfPageMarginWidth = lfPageMarginWidth + Convert.ToInt32(item.fontsize);
                                                                        lfPageMarginHeight = lfPageMarginHeight + 0;
                                                                    }
                                                                }
                                                                else if (!string.IsNullOrWhiteSpace(item.LabelAlign) && Convert.ToInt16(item.LabelAlign) == iTextSharp.text.Element.ALIGN_CENTER)
                                                                {
                                                                    System.Windows.Forms.Form frm = new System.Windows.Forms.Form();
                                                                    System.Drawing.Graphics graphic = frm.CreateGraphics();
                                                                    System.Drawing.Font font = new System.Drawing.Font("Arial", fontsize, System.Drawing.FontStyle.Bold);
                                                                    System.Drawing.Size size = graphic.MeasureString(testdata.ToString(), font).ToSize();
                                                                    font.Dispose();
                                                                    graphic.Dispose();
                                                                    frm.Dispose();

                                                                    float width2 = size.Width / 2;
                                                                    width = PageHeight / 2;
                                                                    // Text at 270 degrees runs downward, so it starts
                                                                    // half the measured width above the page centre.
                                                                    // PageHeight 288 and width 100 give 194.
                                                                    width = width + width2;

                                                                    foreach (string var in Linesplit)
                                                                    {
                                                                        if (!string.IsNullOrWhiteSpace(var))
                                                                        {
                                                                            cb.ShowTextAligned(iTextSharp.text.Element.ALIGN_LEFT, var, x - lfPageMarginWidth, width, 270);
                                                                        }
                                                                        lfPageMarginWidth = lfPageMarginWidth + Convert.ToInt32(item.fontsize);
                                                                        lfPageMarginHeight = lfPageMarginHeight + 0;
                                                                    }
                                                                }
                                                            }

                                                            if (!string.IsNullOrWhiteSpace(item.textAlign) && !string.IsNullOrWhiteSpace(item.LabelAlign) && Convert.ToInt16(item.LabelAlign) == 0 && (Convert.ToInt16(item.textAlign) == iTextSharp.text.Element.ALIGN_CENTER))
                                                            {
                                                                System.Windows.Forms.Form frm = new System.Windows.Forms.Form();
                                                                System.Drawing.Graphics graphic = frm.CreateGraphics();
                                                                System.Drawing.Font font = new System.Drawing.Font("Arial", fontsize, System.Drawing.FontStyle.Bold);
                                                                System.Drawing.Size size = graphic.MeasureString(testdata.ToString(), font).ToSize();
                                                                font.Dispose();
                                                                graphic.Dispose();
                                                                frm.Dispose();

                                                                float width2 = size.Width / 2;
                                                                // The centre point is y minus half the measured
                                                                // width, the downward counterpart of the 90-degree
                                                                // case.
                                                                width = y - width2;

                                                                foreach (string var in Linesplit)
                                                                {
                                                                    if (!string.IsNullOrWhiteSpace(var))
                                                                    {
                                                                        cb.ShowTextAligned(iTextSharp.text.Element.ALIGN_CENTER, var, x - lfPageMarginWidth, width, 270);
                                                                    }
                                                                    lfPageMarginWidth = lfPageMarginWidth + Convert.ToInt32(item.fontsize);
                                                                    lfPageMarginHeight = lfPageMarginHeight + 0;
                                                                }

                                                            }
                                                            if (!string.IsNullOrWhiteSpace(item.textAlign) && (Convert.ToInt16(item.textAlign) == iTextSharp.text.Element.ALIGN_JUSTIFIED || (!string.IsNullOrWhiteSpace(item.LabelAlign) && Convert.ToInt16(item.LabelAlign) == 1) || Convert.ToInt16(item.textAlign) == iTextSharp.text.Element.ALIGN_CENTER))
                                                            {

                                                            }
                                                            else
                                                            {
                                                                // Lines start 18 points left of x and step left by
                                                                // fontsize each, all at y.
                                                                foreach (string var in Linesplit)
                                                                {
                                                                    if (!string.IsNullOrWhiteSpace(var))
                                                                    {
                                                                        cb.ShowTextAligned((!string.IsNullOrWhiteSpace(item.textAlign) ? (Convert.ToInt16(item.textAlign) == iTextSharp.text.Element.ALIGN_JUSTIFIED ? iTextSharp.text.Element.ALIGN_LEFT : Convert.ToInt16(item.textAlign)) : iTextSharp.text.Element.ALIGN_LEFT), var, x - lfPageMarginWidth, y - lfPageMarginHeight, (item.orientation != "" ? Convert.ToSingle(item.orientation) : 0));
                                                                    }
                                                                    lfPageMarginWidth = lfPageMarginWidth + Convert.ToInt32(item.fontsize);
                                                                    lfPageMarginHeight = lfPageMarginHeight + 0;
                                                                }
                                                            }

                                                        }
                                                        else if (Convert.ToSingle(item.orientation) == 45)
                                                        {
                                                            // At 45 degrees each line steps 7 points right and 7
                                                            // down. Unsplit is the same split as Linesplit.
                                                            lfPageMarginWidth = 0; lfPageMarginHeight = 0;
                                                            string[] Unsplit = @Line.Split(new string[] { Environment.NewLine }, StringSplitOptions.None);
                                                            foreach (string var in Unsplit)
                                                            {
                                                                if (!string.IsNullOrWhiteSpace(var))
                                                                {
                                                                    cb.ShowTextAligned((!string.IsNullOrWhiteSpace(item.textAlign) ? (Convert.ToInt16(item.textAlign) == iTextSharp.text.Element.ALIGN_JUSTIFIED ? iTextSharp.text.Element.ALIGN_LEFT : Convert.ToInt16(item.textAlign)) : iTextSharp.text.Element.ALIGN_LEFT), var, x + lfPageMarginWidth, (y - lfPageMarginHeight), (item.orientation != "" ? Convert.ToSingle(item.orientation) : 0));
                                                                }
                                                                // At 45 degrees the third line starts at x + 14, y -
                                                                // 14.
                                                                lfPageMarginWidth = lfPageMarginWidth + 7;
                                                                lfPageMarginHeight = lfPageMarginHeight + 7;
                                                            }

                                                        }
                                                        else if ((Convert.ToSingle(item.orientation) == 360) || (Convert.ToSingle(item.orientation) == 00))
                                                        {
                                                            // At 0 and 360 degrees, reached here only with
                                                            // wordwrap set, lines go down by fontsize from y.
                                                            lfPageMarginWidth = 0; lfPageMarginHeight = 0;
                                                            if (!string.IsNullOrWhiteSpace(item.textAlign))
                                                            {
                                                                if (Convert.ToInt16(item.textAlign) == iTextSharp.text.Element.ALIGN_JUSTIFIED)
                                                                {
                                                                    foreach (string var in Linesplit)
                                                                    {
                                                                        if (!string.IsNullOrWhiteSpace(var))
                                                                        {
                                                                            // textAlign 3 centres each line on half the page
                                                                            // width, ignoring x, one fontsize lower each time.
                                                                            cb.ShowTextAligned(iTextSharp.text.Element.ALIGN_CENTER, var, (PageWidth / 2), y - lfPageMarginHeight, 0);
                                                                        }
                                                                        lfPageMarginWidth = lfPageMarginWidth + 0;
                                                                        lfPageMarginHeight = lfPageMarginHeight + Convert.ToInt32(item.fontsize);
                                                                    }
                                                                }
                                                                else if (!string.IsNullOrWhiteSpace(item.LabelAlign) && Convert.ToInt16(item.LabelAlign) == iTextSharp.text.Element.ALIGN_CENTER)
                                                                {
                                                                    System.Windows.Forms.Form frm = new System.Windows.Forms.Form();
                                                                    System.Drawing.Graphics graphic = frm.CreateGraphics();
                                                                    System.Drawing.Font font = new System.Drawing.Font("Arial", fontsize, System.Drawing.FontStyle.Bold);
                                                                    System.Drawing.Size size = graphic.MeasureString(testdata.ToString(), font).ToSize();
                                                                    font.Dispose();
                                                                    graphic.Dispose();
                                                                    frm.Dispose();

                                                                    float width2 = size.Width / 2;
                                                                    // Lines are left-aligned from half the measured
                                                                    // width left of the page centre. PageWidth 384 and
                                                                    // width 100 start at 142.
                                                                    float width1 = PageWidth / 2 - width2;
                                                                    foreach (string var in Linesplit)
                                                                    {
                                                                        if (!string.IsNullOrWhiteSpace(var))
                                                                        {
                                                                            cb.ShowTextAligned(iTextSharp.text.Element.ALIGN_LEFT, var, width1, y - lfPageMarginHeight, 0);
                                                                        }
                                                                        lfPageMarginWidth = lfPageMarginWidth + 0;
                                                                        lfPageMarginHeight = lfPageMarginHeight + Convert.ToInt32(item.fontsize);
                                                                    }
                                                                }
                                                            }
                                                            if (!string.IsNullOrWhiteSpace(item.textAlign) && !string.IsNullOrWhiteSpace(item.LabelAlign) && Convert.ToInt16(item.LabelAlign) == 0 && (Convert.ToInt16(item.textAlign) == iTextSharp.text.Element.ALIGN_CENTER))
                                                            {
                                                                System.Windows.Forms.Form frm = new System.Windows.Forms.Form();
                                                                System.Drawing.Graphics graphic = frm.CreateGraphics();
                                                                System.Drawing.Font font = new System.Drawing.Font("Arial", fontsize, System.Drawing.FontStyle.Bold);
                                                                System.Drawing.Size size = graphic.MeasureString(testdata.ToString(), font).ToSize();
                                                                font.Dispose();
                                                                graphic.Dispose();
                                                                frm.Dispose();
                                                                float width2 = size.Width / 2;

                                                                // x plus half the measured width becomes the centre,
                                                                // so x stays the left edge of a box as wide as the
                                                                // sample text. x 50 and width 100 centre at 100.
                                                                width2 = x + width2;
                                                                foreach (string var in Linesplit)
                                                                {
                                                                    if (!string.IsNullOrWhiteSpace(var))
                                                                    {
                                                                        cb.ShowTextAligned(iTextSharp.text.Element.ALIGN_CENTER, var, width2, y - lfPageMarginHeight, 0);
                                                                    }
                                                                    lfPageMarginWidth = lfPageMarginWidth + 0;
                                                                    lfPageMarginHeight = lfPageMarginHeight + Convert.ToInt32(item.fontsize);
                                                                }
                                                            }
                                                            if (!string.IsNullOrWhiteSpace(item.textAlign) && (Convert.ToInt16(item.textAlign) == iTextSharp.text.Element.ALIGN_JUSTIFIED || (!string.IsNullOrWhiteSpace(item.LabelAlign) && Convert.ToInt16(item.LabelAlign) == 1) || Convert.ToInt16(item.textAlign) == iTextSharp.text.Element.ALIGN_CENTER))
                                                            {

                                                            }
                                                            else
                                                            {
                                                                // Lines go down from y by fontsize each, all
                                                                // starting at x.
                                                                foreach (string var in Linesplit)
                                                                {
                                                                    if (!string.IsNullOrWhiteSpace(var))
                                                                    {
                                                                        cb.ShowTextAligned((!string.IsNullOrWhiteSpace(item.textAlign) ? (Convert.ToInt16(item.textAlign) == iTextSharp.text.Element.ALIGN_JUSTIFIED ? iTextSharp.text.Element.ALIGN_LEFT : Convert.ToInt16(item.textAlign)) : iTextSharp.text.Element.ALIGN_LEFT), var, x + lfPageMarginWidth, y - lfPageMarginHeight, (item.orientation != "" ? Convert.ToSingle(item.orientation) : 0));
                                                                    }
                                                                    lfPageMarginWidth = lfPageMarginWidth + 0;
                                                                    lfPageMarginHeight = lfPageMarginHeight + Convert.ToInt32(item.fontsize);
                                                                }
                                                            }


                                                        }
                                                    }
                                                }
                                                else
                                                { 
                                                    // This single-line layout is used when wordwrap is 0
                                                    // and orientation isn't above 0. textAlign 3 centres
                                                    // on the page width and ignores x.
                                                    if (!string.IsNullOrWhiteSpace(item.textAlign))
                                                    {
                                                        // textAlign must be whole-number text. A value like
                                                        // "1.0" throws here and ends the label through the
                                                        // outer catch.
                                                        if (Convert.ToInt16(item.textAlign) == iTextSharp.text.Element.ALIGN_JUSTIFIED)
                                                        {
                                                            // value can't be null here, because a null was
                                                            // replaced by an empty string above.
                                                            cb.ShowTextAligned(iTextSharp.text.Element.ALIGN_CENTER, value.ToString(), PageWidth / 2, y, 0);
                                                        }
                                                        else if (!string.IsNullOrWhiteSpace(item.LabelAlign) && Convert.ToInt16(item.LabelAlign) == iTextSharp.text.Element.ALIGN_CENTER)
                                                        {
                                                            System.Windows.Forms.Form frm = new System.Windows.Forms.Form();
                                                            System.Drawing.Graphics graphic = frm.CreateGraphics();
                                                            System.Drawing.Font font = new System.Drawing.Font("Arial", fontsize, System.Drawing.FontStyle.Bold);
                                                            // Measures item.testdata directly, since no wrapping
                                                            // was done on this path.
                                                            System.Drawing.Size size = graphic.MeasureString(item.testdata.ToString(), font).ToSize();
                                                            font.Dispose();
                                                            graphic.Dispose();
                                                            frm.Dispose();

                                                            float cal1 = size.Width / 2;
                                                            // PageWidth 384 and a measured width of 100 start
                                                            // the text at 142. The text is therefore centred
                                                            // only when the value is as wide as testdata.
                                                            float cal2 = PageWidth / 2 - cal1;
                                                            cb.ShowTextAligned(iTextSharp.text.Element.ALIGN_LEFT, value.ToString(), cal2, y, 0);
                                                        }
                                                    }
                                                    // A blank LabelAlign is read like a missing one, as 0,
                                                    // here and in the checks around it.
                                                    if (!string.IsNullOrWhiteSpace(item.textAlign) && (string.IsNullOrWhiteSpace(item.LabelAlign) || Convert.ToInt16(item.LabelAlign) == iTextSharp.text.Element.ALIGN_LEFT) && Convert.ToInt16(item.textAlign) == iTextSharp.text.Element.ALIGN_CENTER)
                                                    {
                                                        System.Windows.Forms.Form frm = new System.Windows.Forms.Form();
                                                        System.Drawing.Graphics graphic = frm.CreateGraphics();
                                                        System.Drawing.Font font = new System.Drawing.Font("Arial", fontsize, System.Drawing.FontStyle.Bold);
                                                        System.Drawing.Size size = graphic.MeasureString(item.testdata.ToString(), font).ToSize();
                                                        font.Dispose();
                                                        graphic.Dispose();
                                                        frm.Dispose();

                                                        float width2 = size.Width / 2;
                                                        // x 20 and a measured width of 61 give 30 by integer
                                                        // division, so the centre is at 50.
                                                        width2 = x + width2;

                                                        cb.ShowTextAligned(iTextSharp.text.Element.ALIGN_CENTER, value.ToString(), width2, y, 0);
                                                    }
                                                    // The plain draw at x, y with the stored rotation is
                                                    // skipped for the centred cases above, so the text
                                                    // isn't drawn twice.
                                                    if (!string.IsNullOrWhiteSpace(item.textAlign) && (Convert.ToInt16(item.textAlign) == iTextSharp.text.Element.ALIGN_JUSTIFIED || (!string.IsNullOrWhiteSpace(item.LabelAlign) && Convert.ToInt16(item.LabelAlign) == 1) || Convert.ToInt16(item.textAlign) == iTextSharp.text.Element.ALIGN_CENTER))
                                                    {

                                                    }
                                                    else
                                                    {
                                                        // ShowTextAligned treats 1 as centre and 2 as right,
                                                        // and any other number aligns left. The text is
                                                        // turned counter-clockwise by orientation degrees.
                                                        cb.ShowTextAligned((!string.IsNullOrWhiteSpace(item.textAlign) ? (Convert.ToInt16(item.textAlign) == iTextSharp.text.Element.ALIGN_JUSTIFIED ? iTextSharp.text.Element.ALIGN_LEFT : Convert.ToInt16(item.textAlign)) : iTextSharp.text.Element.ALIGN_LEFT), value.ToString(), x, y, (item.orientation != "" ? Convert.ToSingle(item.orientation) : 0));
                                                    }
                                                }
                                            }

                                            // Closes the text object opened before the record
                                            // loop.
                                            cb.EndText();
                                        }
                                    }
                                }
                            }
                            // Closing the document finishes the page and writes the PDF to the
                            // FileStream.
                            doc.Close();
                            writer.Close();

                            // Conversion runs only when the template had elements.
                            if (objtemplatedetailslist.Count > 0)
                            {
                                // The page size is recomputed from the same strings, so it equals
                                // the size used for the PDF.
                                PageWidth = Convert.ToSingle(templateheaderwidth) * 96;
                                PageHeight = Convert.ToSingle(templateheaderheight) * 96;
                                // ConvertPdfToPrintImage receives the template name, not the PDF
                                // path, together with the page size in points, the printer name
                                // and the "BA" tag.
                                ConvertPdfToPrintImage(Templatename, PageWidth, PageHeight, PrinterName,"BA");
                            }
                        }
                        catch (Exception ex)
                        {
                            // The bare throw hands the caught exception on to the caller with its
                            // original stack trace.
                            throw;
                        }

                // strPrintName keeps its initial empty value on every path here. Whether a label
                // was made has to be read from the files on disk, not from this string.
                return strPrintName;

            }

    }
}
