/*
 * Turns one purchase-order label template into a single-page PDF in the ZPLPrint folder under
 * %appdata%, then passes it to ConvertPdfToPrintImage with the page size and printer name.
 * PrintTemplateForPOMultiple first deletes the template's old PDF and TIFF and sizes the page from
 * the header strings. It then draws each entry of objtemplatedetailslist, in list order, onto one
 * shared PdfContentByte. Pictures, five barcode types and text resolve their values row by row
 * from objdatasource: by reflection on clsPurchaseOrderLine, by fixed markers such as static,
 * TimeStamp and DateStamp, or by keys in lobjDataExtension. Text is laid out by wrap, line-break
 * or angle rules before the document closes.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;
using System;
using System.Collections.Generic;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ZXing;
using ZXing.QrCode;
using ZXing.Rendering;
using Image = iTextSharp.text.Image;
using System.Text;

namespace LabelConnector
{
    public partial class clsTemplateLabelXmlwork
    {
     
        /// <summary>
        /// Builds one PDF page for a template from the given rows and passes it on for printing.
        /// Fields are drawn in list order, so a later field paints over an earlier one where they
        /// overlap. Each element of objdatasource is treated as a ALLALIO.clsPurchaseOrderLine.
        /// lobjDataExtension supplies values for names that are not properties of that class. An
        /// exception that reaches the outer catch ends the method before ConvertPdfToPrintImage is
        /// called.
        /// </summary>
        public string PrintTemplateForPOMultiple(string Templatename, string templateheaderwidth, string templateheaderheight, string TransType, int IdenticalCopyofLabel, List<clsTemplateLabelXmlwork> objtemplatedetailslist, ArrayList objdatasource, Dictionary<String, String> lobjDataExtension, String EditDesc,String PrinterName)
        {
            // The 48 by 48 defaults never reach a page. Both values are replaced from the header
            // strings before the Document is created. A header that fails to parse throws on the
            // way to the outer catch, which rethrows before anything is drawn, so no label is ever
            // built at the default size.
            float docWidth = 48;
            float docHeight = 48;

            // Template positions and sizes are divided by this factor. 1 / 0.010416 is about
            // 96.006, so a stored 1.5 becomes about 144.01 page units. That is close to, but not
            // exactly, the ×96 applied to the page width and height.
            float incrementvalue = 0.010416f;


            // newX and newY are recomputed from each field's stored position at the top of the
            // field loop, so the shifts that the line-break layout writes into them last only
            // until the next field begins. printFontSize is the stored fontsize as it is, never
            // divided by the position factor. A fontsize of 10 therefore gives 10-unit text and,
            // in the stacked layouts, 10-unit steps between lines.
            float newX, newY, printFontSize;
            // Each of these gets a number for every field, 0 when its source string is empty, so
            // the (float) cast applied to printImgHeight when a barcode's height is forced never
            // meets a null. A non-empty value that does not parse throws instead. That happens at
            // the top of the field loop, outside any inner try, and ends the whole label.
            float? printImgHeight, printImgwidth, printImgNewWidth;
            // printQrSize is the QR symbol's side in page units before rounding. It is reached
            // only after imgwidth has already been converted for tempVar, so an empty imgwidth
            // throws inside the QR try and the field is skipped. The 0 alternative in its own
            // assignment therefore never produces a size-0 symbol.
            double? printQrSize;


            // count carries the rounded QR side from the size calculation into the BarcodeQRCode
            // constructor, where it serves as both width and height. It is reassigned before every
            // use, so a value left by one QR field never sizes another.
            int count = 0;
            // tempVar holds imgwidth plus 0.25 as a double, in template units. printQrSize divides
            // it by the position factor: 0.75 gives 1.0 and then about 96.0.
            double tempVar = 0;
            string tempFileName = string.Empty;
            string tempspecfileFinal = string.Empty;

            double resultdouble;

            bool resultBool;

            // xp and yp are the running offsets of the current text line from the field's anchor.
            // Depending on the angle they are added to or subtracted from newX and newY. Each
            // angle's layout assigns them before its first line, so offsets left by an earlier
            // field or row never shift the next one.
            float xp = 48;
            float yp = 48;

            // to holds the tokens of a delimited datasource. It is rebuilt from datasource for
            // every row of every delimited field, so tokens are never shared between fields, and
            // it stays null while no delimited field has been reached.
            List<string> to = null;
            // A single QBConfiguration serves every settings read in the method.
            // GetLabelConfigSettings is called afresh at each point of use, including once per row
            // inside the barcode and text loops, so each read asks for the setting again and
            // nothing is cached at the start.
            QBConfiguration objQbConfiguration = new QBConfiguration();

            // The TIFF for this template lives in its own folder under PdfPrintImagesList. It is
            // deleted at the start of every run, so nothing from an earlier run remains at that
            // path.
            string Filename = System.Environment.ExpandEnvironmentVariables(@"%appdata%\QuickBooks Label Connector\PdfPrintImagesList\" + Templatename + "\\" + Templatename + ".Tiff");

            // outpath and tempFileName name the same PDF in the ZPLPrint folder under %appdata%;
            // the template name is used as the file name unchanged.
            string outpath = System.Environment.ExpandEnvironmentVariables(@"%appdata%\QuickBooks Label Connector\ZPLPrint\" + Templatename + ".pdf");
            // Everything from the file deletions to the conversion sits in this try. Its catch
            // only rethrows, so an exception that reaches this level always goes back to the
            // caller. The method returns normally only when every unguarded step has succeeded.
            try
            {
                // Deleting first means a run that fails before the new PDF is written leaves no
                // older PDF at this path.
                if (System.IO.File.Exists(outpath))
                {
                    // Collecting and waiting for finalizers lets any undisposed object still
                    // holding this file release it before Delete. If Delete still fails, the
                    // exception reaches the outer catch and the run ends.
                    System.GC.Collect();
                    // WaitForPendingFinalizers blocks until the finalizers queued by the
                    // collection above have run. That is the step that lets an abandoned
                    // FileStream release its handle; Collect alone only finds such objects and
                    // queues their finalizers.
                    System.GC.WaitForPendingFinalizers();
                    // The PDF path is cleared before the TIFF path. If this Delete throws, the
                    // TIFF from the earlier run is still in place when the exception leaves the
                    // method.
                    System.IO.File.Delete(outpath);
                }
                // The TIFF is removed the same way. A later failure therefore cannot leave an
                // image from a previous run in place of this one.
                if (System.IO.File.Exists(Filename))
                {
                    System.GC.Collect();
                    System.GC.WaitForPendingFinalizers();
                    // A TIFF that cannot be removed stops the run here. At that point the old PDF
                    // is already gone, the old TIFF remains, and no new PDF has been started,
                    // because PdfWriter is created only after both deletions.
                    System.IO.File.Delete(Filename);
                }
                ALLALIO.clsPurchaseOrderLine objItem = null;
                // objType drives every GetProperty call below. GetProperty matches names
                // case-sensitively against public properties, so a datasource entry must spell a
                // clsPurchaseOrderLine property exactly to read it from a row. Any other spelling
                // throws at GetValue and is resolved through lobjDataExtension instead.
                Type objType;

                // item is shared by every field, every token and every row. Most branches assign
                // it before it is read. A path that assigns nothing, such as a Static1 token with
                // no matching marked entry, leaves the value from the previous token, row or field
                // in place, and that value is then used as if it belonged to this token.
                object item = null;
                // objItem exists only to give objType for reflection. Its own values are never
                // drawn; values come from the rows in objdatasource.
                objItem = new ALLALIO.clsPurchaseOrderLine();
                // The type is taken once, outside the field loop. Reflection therefore always
                // resolves names against clsPurchaseOrderLine itself, not against each row's
                // runtime type, and every row is read through the same property list.
                objType = objItem.GetType();
                // tempFileName is built with the same expression as outpath, so the file deleted
                // above is exactly the one PdfWriter recreates below, and the file later converted
                // is the one just written.
                tempFileName = System.Environment.ExpandEnvironmentVariables(@"%appdata%\QuickBooks Label Connector\ZPLPrint\" + Templatename + ".pdf");
                // The ZPLPrint folder is created only after the delete checks. If the folder does
                // not yet exist, File.Exists is simply false for both paths.
                if (!System.IO.Directory.Exists(System.Environment.ExpandEnvironmentVariables(@"%appdata%\QuickBooks Label Connector\ZPLPrint")))
                {
                    // CreateDirectory builds every missing folder along the path. A first run on a
                    // machine that has no application folder under %appdata% yet therefore still
                    // gets a place to write the PDF.
                    System.IO.Directory.CreateDirectory(System.Environment.ExpandEnvironmentVariables(@"%appdata%\QuickBooks Label Connector\ZPLPrint"));
                }

                // Width and height are multiplied by exactly 96 to give iTextSharp page units; a
                // header width of 4 gives a 384-unit page. Convert.ToSingle uses the current
                // culture, so the header strings must use its decimal separator.
                docWidth = Convert.ToSingle(templateheaderwidth) * 96;
                // A header height of 3 gives a 288-unit page. The vertical centring at 90° and
                // 270° below uses half of this, 144, as the middle of the page.
                docHeight = Convert.ToSingle(templateheaderheight) * 96;

                // The page is exactly the header size, with zero margins on every side, so field
                // positions count from the page edges.
                var rectLtrsize = new iTextSharp.text.Rectangle(docWidth, docHeight);

                // Nothing is ever added through document.Add in this method. The Document only
                // fixes the page size and opens and closes the page; every mark on the label goes
                // through the content byte taken from the writer.
                Document document = new Document(rectLtrsize, 0, 0, 0, 0);
                // FileMode.Create truncates any file still at this path. The stream is closed when
                // the document is closed.
                PdfWriter pdfWriteItem = PdfWriter.GetInstance(document, new FileStream(tempFileName, FileMode.Create));//document structure
                // DirectContent is read only after Open, once the writer has started the page that
                // all fields share.
                document.Open(); //Open Document to write

                // DirectContent draws at absolute positions without page flow, so fields never
                // push one another around.
                PdfContentByte cb = pdfWriteItem.DirectContent;//contains graphics and text content of a page.

                // With no template fields, nothing is drawn on the page and the conversion step at
                // the end is skipped.
                if (objtemplatedetailslist.Count > 0)
                {

                    // Each template field is finished completely, including the value lookup for
                    // every row, before the next field starts. A failure in an unguarded step,
                    // such as a position or size that does not parse, ends the whole label through
                    // the outer catch, and the fields after it are never drawn.
                    foreach (clsTemplateLabelXmlwork objTemplateInfo in objtemplatedetailslist)
                    {

                        // iTextSharp measures y from the bottom edge of the page. A larger newY
                        // therefore places the field higher on the label, and each further text
                        // line is drawn at newY minus a growing offset.
                        newX = Convert.ToSingle(objTemplateInfo.xposition) / incrementvalue;
                        // An xposition of 0.5 gives about 48.0 and a yposition of 2 gives about
                        // 192.0. On a 288-unit-high page the field therefore sits 48 units from
                        // the left edge and 96 units below the top edge.
                        newY = Convert.ToSingle(objTemplateInfo.yposition) / incrementvalue;
                        // An empty fontsize gives 0. For Code 128 and Code 39, a size of 0 also
                        // hides the human-readable text.
                        printFontSize = objTemplateInfo.fontsize != "" ? Convert.ToSingle(objTemplateInfo.fontsize) : 0;
                        // For barcodes this becomes the forced bar height. An imgheight of 0.5
                        // gives about 48.0 units.
                        printImgHeight = objTemplateInfo.imgheight != "" ? Convert.ToSingle(objTemplateInfo.imgheight) / incrementvalue : 0;
                        printImgwidth = objTemplateInfo.imgwidth != "" ? Convert.ToSingle(objTemplateInfo.imgwidth) / incrementvalue : 0;
                        printImgNewWidth = objTemplateInfo.imgnewwidth != "" ? Convert.ToSingle(objTemplateInfo.imgnewwidth) / incrementvalue : 0;


                        //Image
                        if (objTemplateInfo.fieldtype.ToLower().Trim() == "image" || objTemplateInfo.fieldtype.ToLower().Trim() == "line")
                        {

                            // A field with no data source, either blank or "0", draws a picture
                            // stored in the template. Any other field draws a picture file named
                            // by a custom value.
                            if (objTemplateInfo.datasourcetext == "0" || string.IsNullOrWhiteSpace(objTemplateInfo.datasourcetext))
                            {
                                // A "line" field takes this same path and is drawn as a picture.
                                if (!string.IsNullOrWhiteSpace(objTemplateInfo.imagestring))
                                {
                                    // Malformed Base64 throws here. Nothing inside this branch
                                    // catches it, so the whole label ends in the outer catch.
                                    byte[] byteArray = Convert.FromBase64String(objTemplateInfo.imagestring);
                                    // Image.GetInstance works out the picture format from the
                                    // decoded bytes themselves, so the embedded string may hold
                                    // any format iTextSharp can read. Bytes it cannot recognise
                                    // throw here and end the label, just as malformed Base64 does
                                    // in the step before.
                                    iTextSharp.text.Image defaultImg = iTextSharp.text.Image.GetInstance(byteArray);
                                    // Both imgwidth and imgheight must parse in the current
                                    // culture here. An empty value throws outside any inner try
                                    // and ends the label, even though the top of the field loop
                                    // turned empty image sizes into 0 without complaint.
                                    defaultImg.ScaleToFit(Convert.ToSingle(objTemplateInfo.imgwidth) / 2, Convert.ToSingle(objTemplateInfo.imgheight) / 2);
                                    // ScaleAbsolute sets the final size to half of imgwidth by
                                    // half of imgheight, ignoring the picture's own proportions:
                                    // 200 × 100 becomes 100 × 50. imgwidth and imgheight are used
                                    // here as stored, not divided by the position factor.
                                    defaultImg.ScaleAbsolute(Convert.ToSingle(objTemplateInfo.imgwidth) / 2, Convert.ToSingle(objTemplateInfo.imgheight) / 2);
                                    // SetAbsolutePosition places the picture's lower-left corner.
                                    // newY therefore marks its bottom edge and the picture extends
                                    // upward by its scaled height: with imgheight 100, the top
                                    // edge lands 50 units above newY.
                                    defaultImg.SetAbsolutePosition(newX, newY);
                                    // An empty orientation draws the picture unrotated. Any other
                                    // value must parse as a number, or the exception ends the
                                    // label.
                                    defaultImg.RotationDegrees = objTemplateInfo.orientation != "" ? Convert.ToSingle(objTemplateInfo.orientation) : 0;

                                    cb.AddImage(defaultImg);
                                }
                                else
                                {
                                    // Without an embedded picture, default.png from the Images
                                    // folder under %appdata% is used. If that file is absent,
                                    // GetInstance throws and the label ends.
                                    iTextSharp.text.Image defaultImg = iTextSharp.text.Image.GetInstance(System.Environment.ExpandEnvironmentVariables(@"%appdata%\QuickBooks Label Connector\Images\default.png"));
                                    // With imgwidth 200 and imgheight 100, the default picture is
                                    // drawn 200 by 100. That is twice the size an embedded or file
                                    // picture gets from the same values, and default.png's own
                                    // proportions are ignored in the same way.
                                    defaultImg.ScaleToFit(Convert.ToSingle(objTemplateInfo.imgwidth), Convert.ToSingle(objTemplateInfo.imgheight));
                                    // The default picture is sized at the full imgwidth by
                                    // imgheight, not at half like the embedded and file pictures.
                                    defaultImg.ScaleAbsolute(Convert.ToSingle(objTemplateInfo.imgwidth), Convert.ToSingle(objTemplateInfo.imgheight));
                                    // The default picture uses the same lower-left anchor at the
                                    // field position. Replacing an embedded picture with the
                                    // default therefore changes the drawn size but not where the
                                    // bottom-left corner sits.
                                    defaultImg.SetAbsolutePosition(newX, newY);
                                    defaultImg.RotationDegrees = objTemplateInfo.orientation != "" ? Convert.ToSingle(objTemplateInfo.orientation) : 0;

                                    cb.AddImage(defaultImg);
                                }
                            }
                            else
                            {
                                // This inner try guards only the key lookup. A failing lookup
                                // leaves an empty name and an empty field instead of ending the
                                // label. The path building and drawing that follow are outside
                                // this protection, so a failure there still ends the label.
                                try
                                {
                                    // imgdatavalue receives the dictionary entry. TryGetValue
                                    // overwrites it, so its empty starting value never reaches the
                                    // path when a key is found.
                                    string imgdatavalue = string.Empty;


                                    // A picture file name comes only from lobjDataExtension,
                                    // looked up first under datasourcetext and then under
                                    // datasource, both trimmed and upper-cased. Row properties are
                                    // never read for pictures.
                                    if (lobjDataExtension.ContainsKey(objTemplateInfo.datasourcetext.Trim().ToUpper()))
                                    {
                                        // TryGetValue after ContainsKey reads the same key, so
                                        // imgdatavalue becomes exactly the stored string. A null
                                        // stored value makes the path end at the separator, which
                                        // File.Exists treats like the missing-name case, so
                                        // nothing is drawn.
                                        lobjDataExtension.TryGetValue(objTemplateInfo.datasourcetext.Trim().ToUpper(), out imgdatavalue);
                                        item = imgdatavalue;
                                    }
                                    else if (lobjDataExtension.ContainsKey(objTemplateInfo.datasource.Trim().ToUpper()))
                                    {
                                        // datasource is tried only when datasourcetext is not a
                                        // key. A null datasource throws inside Trim, and the catch
                                        // below then empties the name, so the field stays blank
                                        // instead of stopping the label.
                                        lobjDataExtension.TryGetValue(objTemplateInfo.datasource.Trim().ToUpper(), out imgdatavalue);
                                        item = imgdatavalue;
                                    }
                                    else
                                    {
                                        // With neither key present the name is empty, so fullpath
                                        // names the folder itself. File.Exists returns false for a
                                        // folder, and nothing is drawn.
                                        item = string.Empty;
                                    }

                                }
                                catch (Exception ex)
                                {
                                    // A lookup failure is treated like a missing key. The name is
                                    // emptied, nothing is drawn for this field, and the remaining
                                    // fields still print.
                                    item = string.Empty;
                                }
                                // The picture folder comes from the
                                // SelectedCustomImageDirectoryPath setting, and the file name is
                                // appended after a backslash.
                                string path = objQbConfiguration.GetLabelConfigSettings("SelectedCustomImageDirectoryPath").ToString();
                                // A folder setting of C:\Pics and a looked-up name of W1.png give
                                // C:\Pics\W1.png. The name is used exactly as stored, extension
                                // included, so a name without an extension finds only a file
                                // without one.
                                string fullpath = path + "\\" + item;

                                // When SOSyncExcelData is "1" and an Excel path is set, pictures
                                // are looked up beside that workbook instead of in the custom
                                // image folder.
                                if (objQbConfiguration.GetLabelConfigSettings("SOSyncExcelData").ToString() == "1" && objQbConfiguration.GetLabelConfigSettings("SelectedExcelDirectoryPath").ToString() != "")
                                {
                                    // Only the folder changes in this branch. The looked-up name
                                    // is still appended unchanged, so the same name is searched
                                    // for beside the workbook instead of in the custom image
                                    // folder.
                                    path = objQbConfiguration.GetLabelConfigSettings("SelectedExcelDirectoryPath").ToString();
                                    if (path != null && path != "")
                                    {
                                        // Path.GetDirectoryName drops the file name from the
                                        // stored workbook path and keeps its folder:
                                        // "C:\Data\items.xlsx" gives "C:\Data".
                                        string directoryPath = Path.GetDirectoryName(path);
                                        // Because the looked-up name is appended unchanged, any
                                        // subfolder in it stays relative to the workbook's folder:
                                        // a name of img\W1.png beside C:\Data\items.xlsx gives
                                        // C:\Data\img\W1.png.
                                        fullpath = directoryPath + "\\" + item;
                                    }
                                }

                                // A file that does not exist leaves the field blank and raises no
                                // error.
                                if (File.Exists(fullpath))
                                {
                                    // The file picture is sized, placed and rotated like the
                                    // embedded one: half of imgwidth by half of imgheight,
                                    // lower-left corner at the field position, and rotated only
                                    // when orientation is not empty.
                                    iTextSharp.text.Image img = iTextSharp.text.Image.GetInstance(System.Environment.ExpandEnvironmentVariables( fullpath));
                                    img.ScaleToFit(Convert.ToSingle(objTemplateInfo.imgwidth) / 2, Convert.ToSingle(objTemplateInfo.imgheight) / 2);
                                    img.ScaleAbsolute(Convert.ToSingle(objTemplateInfo.imgwidth) / 2, Convert.ToSingle(objTemplateInfo.imgheight) / 2);
                                    img.SetAbsolutePosition(newX, newY);
                                    img.RotationDegrees = objTemplateInfo.orientation != "" ? Convert.ToSingle(objTemplateInfo.orientation) : 0;
                                    cb.AddImage(img);
                                }
                            }
                        }

                        else
                        {
                            // Barcode types are tested with separate ifs rather than else-if.
                            // barcodetype holds a single value, so at most one of the five blocks
                            // runs.
                            if (objTemplateInfo.fieldtype.ToLower().Trim() == "barcode")
                            {
                                // The type match ignores case but not surrounding spaces.
                                if (objTemplateInfo.barcodetype.ToString().ToLower() == "code128")
                                {
                                    // A new Barcode128 is built for every Code 128 field. Code,
                                    // font and alignment settings therefore never carry over from
                                    // an earlier barcode on the same label.
                                    Barcode128 code128 = new Barcode128();

                                    // code128.Code is reassigned for every row, so with several
                                    // rows only the last row's value reaches the barcode. The
                                    // StringBuilder is created inside the loop, so no text carries
                                    // over from one row to the next.
                                    for (int i = 0; i < objdatasource.Count; i++)
                                    {
                                        string item1 = String.Empty;
                                        StringBuilder result = new StringBuilder();
                                        // With a delimiter, datasource lists several names joined
                                        // into one code. Without one, datasourcetext holds a
                                        // single name.
                                        if (!string.IsNullOrEmpty(objTemplateInfo.delimiter))
                                        {
                                            to = new List<string>();
                                            // count1 is declared inside the row loop, so each row
                                            // hands out Static1 entries starting from the first
                                            // marked one again. With the "A∬Lot|B∬Box" example,
                                            // every row gives "Lot" to its first Static1 token.
                                            int count1 = 0;
                                            // delimitervalue keeps the template's own delimiter
                                            // for joining, and "~" is used only for splitting.
                                            // With delimiter "|", the tokens split from "Name|Qty"
                                            // are joined back with "|", never with "~".
                                            string delimitervalue = objTemplateInfo.delimiter;
                                            // The delimiter is swapped for "~" before splitting,
                                            // so a "~" already present in datasource also
                                            // separates tokens. Two delimiters in a row give an
                                            // empty token. An empty token matches no property and
                                            // goes through the lookup fallback.
                                            string datasourceValue = objTemplateInfo.datasource.Replace(objTemplateInfo.delimiter, "~");

                                            // Split keeps empty entries. A datasource ending in
                                            // the delimiter yields a trailing empty token, and a
                                            // datasource without the delimiter yields one token
                                            // holding the whole string, which is then treated as a
                                            // single name.
                                            to = datasourceValue.Split('~').ToList();

                                            // Tokens are resolved and appended in the order they
                                            // appear in datasource. That order is the order of the
                                            // parts inside the encoded value, so swapping two
                                            // names in the template swaps the two parts in the
                                            // barcode.
                                            foreach (string firstloop in to)
                                            {

                                                // The property lookup is case-sensitive and uses the
                                                // token with newlines removed and spaces trimmed.
                                                // The "static", "Static1", "TimeStamp" and
                                                // "DateStamp" tests below compare the raw token,
                                                // lower-cased only. A token with surrounding spaces
                                                // can therefore still match a property but never one
                                                // of those markers.
                                                PropertyInfo datatypeeee = objType.GetProperty(firstloop.ToString().Replace(System.Environment.NewLine, string.Empty).Trim());
                                                // This try covers the marker handling and the
                                                // property read. Any exception inside it, including
                                                // one raised while a marker formats its own value,
                                                // sends the token to the lookup fallback instead of
                                                // dropping the field.
                                                try
                                                {
                                                    // A "static" token prints the template's testdata
                                                    // text as it is.
                                                    if (firstloop.ToString().ToLower() == "static")
                                                    {
                                                        // testdata is the same for every row, so a static
                                                        // token puts identical text into each row's value. A
                                                        // null testdata throws at ToString, and the token
                                                        // then goes to the fallback.
                                                        item = objTemplateInfo.testdata.ToString();
                                                    }
                                                    else if(firstloop.ToString().ToLower()== "Static1".ToLower())
                                                    {
                                                        // Static1 tokens take their text from
                                                        // datasourcetext, which is split with the same
                                                        // delimiter. Only entries containing '∬' are
                                                        // counted, and the text after the first '∬' is used.
                                                        // count1 counts the Static1 tokens already served in
                                                        // this row. With delimiter "|" and datasourcetext
                                                        // "A∬Lot|B∬Box", the first Static1 gets "Lot" and
                                                        // the second gets "Box".
                                                        string datasourceValueText = objTemplateInfo.datasourcetext.Replace(objTemplateInfo.delimiter, "~");

                                                        List<string> datasourceListText = datasourceValueText.Split('~').ToList();

                                                        int countT = 0;
                                                        // For each Static1 token the scan starts again from
                                                        // the first entry and counts only marked entries
                                                        // until it reaches the count1-th one. Entries are
                                                        // therefore matched to Static1 tokens by their order
                                                        // among marked entries, not by their position among
                                                        // all entries.
                                                        foreach (var tv in datasourceListText)
                                                        {
                                                            // Splitting on '∬' keeps only the text between the
                                                            // first and second marks: "A∬B∬C" gives "B". An
                                                            // entry ending in '∬' gives an empty string, which
                                                            // the join below then skips together with its
                                                            // delimiter.
                                                            string[] parts = tv.Split('∬');

                                                            // Entries without '∬' are skipped and not counted,
                                                            // so only marked entries line up with Static1
                                                            // tokens.
                                                            if (parts.Length > 1)
                                                            {
                                                                // countT counts the marked entries already passed
                                                                // over. When it equals count1, this entry belongs to
                                                                // the current Static1 token.
                                                                if (countT == count1)
                                                                {
                                                                    item = parts[1];
                                                                    count1++;
                                                                    // break stops at the first match, so the later
                                                                    // marked entries stay for the next Static1 token in
                                                                    // this row.
                                                                    break;
                                                                }
                                                                else
                                                                {
                                                                    countT++;
                                                                }
                                                            }
                                                        }
                                                    }
                                                    else if (firstloop.ToString().ToLower() == "TimeStamp".ToLower())
                                                    {
                                                       // The clock is read when this field is drawn. Two
                                                       // stamp fields on one label can therefore differ if
                                                       // a minute or a day passes between them.
                                                       var date = DateTime.Now;
                                                        // The format string comes from ModGlobal.TimeStamp
                                                        // and is applied with the current culture. A format
                                                        // that DateTime.ToString rejects throws, and the
                                                        // token then goes to the lookup fallback under
                                                        // "TIMESTAMP".
                                                        item = date.ToString(ModGlobal.TimeStamp);
                                                    }
                                                    else if (firstloop.ToString().ToLower() == "DateStamp".ToLower())
                                                    {
                                                        // DateTime.Now is local time, so the printed date
                                                        // follows the machine's time zone and changes at
                                                        // local midnight.
                                                        var date = DateTime.Now;
                                                        // DateShift days are added before formatting. A
                                                        // shift of 30 prints the date thirty days from now,
                                                        // and a negative shift prints a past date.
                                                        date = date.AddDays(ModGlobal.DateShift);
                                                        // The format is passed through Convert.ToString
                                                        // first. A null or empty format makes
                                                        // DateTime.ToString use the current culture's
                                                        // general date and time pattern, so the stamp still
                                                        // prints, just in a longer form.
                                                        item = date.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                    }
                                                    else if (firstloop.ToString().ToLower() == "Item Name/Number".ToLower() && objQbConfiguration.GetLabelConfigSettings("SubItemOfBarcode") == "1" && !String.IsNullOrEmpty(((ALLALIO.clsPurchaseOrderLine)objdatasource[i]).SubItemOf))
                                                    {

                                                        // With the SubItemOfBarcode setting on and a
                                                        // SubItemOf on the current row, the token "Item
                                                        // Name/Number" takes that row's
                                                        // purchaseordercombineItem. The token
                                                        // is not a property name, so without that setting it
                                                        // is resolved through lobjDataExtension.
                                                        item = ((ALLALIO.clsPurchaseOrderLine)objdatasource[i]).purchaseordercombineItem.ToString();

                                                    }
                                                    else
                                                    {
                                                        // When the token names no public property of
                                                        // clsPurchaseOrderLine, GetProperty returns null and
                                                        // this GetValue throws. The catch below then becomes
                                                        // the route by which custom values from
                                                        // lobjDataExtension reach the barcode. A row that
                                                        // fails the cast to clsPurchaseOrderLine ends up on
                                                        // the same route.
                                                        item = datatypeeee.GetValue((ALLALIO.clsPurchaseOrderLine)objdatasource[i], null);
                                                    }
                                                }
                                                catch (Exception ex)
                                                {
                                                    // The fallback tries the token first and then the
                                                    // whole datasource string, both trimmed and
                                                    // upper-cased. A custom key is found only under that
                                                    // upper-cased form, unless the dictionary uses a
                                                    // case-insensitive comparer.
                                                    item = string.Empty;
                                                    // The nested try keeps a failing lookup from
                                                    // escaping the catch. Whatever goes wrong, item ends
                                                    // as a string, and an empty one is skipped in the
                                                    // join.
                                                    try
                                                    {
                                                        string value = string.Empty;
                                                        // Both keys are upper-cased with the current
                                                        // culture's ToUpper, so a stored key must match that
                                                        // form exactly. A token "batch no" finds only an
                                                        // entry stored as "BATCH NO".
                                                        if (lobjDataExtension.ContainsKey(firstloop.Trim().ToUpper()))
                                                        {
                                                            // The second key is the whole datasource string,
                                                            // delimiters included. It matches only an entry
                                                            // stored under that complete upper-cased string: for
                                                            // "Name|Qty" the key is "NAME|QTY".
                                                            lobjDataExtension.TryGetValue(firstloop.Trim().ToUpper(), out value);
                                                            item = value;
                                                        }
                                                        else if (lobjDataExtension.ContainsKey(objTemplateInfo.datasource.Trim().ToUpper()))
                                                        {
                                                            lobjDataExtension.TryGetValue(objTemplateInfo.datasource.Trim().ToUpper(), out value);
                                                            item = value;
                                                        }
                                                        else
                                                        {
                                                            // When no key is found, the empty value makes the
                                                            // join below skip this token along with its
                                                            // delimiter.
                                                            item = string.Empty;
                                                        }
                                                    }
                                                    catch (Exception ex1)
                                                    {
                                                        // A failure in the lookup itself leaves an empty
                                                        // value, which is skipped when joining.
                                                        item = string.Empty;
                                                    }
                                                }

                                                // Empty values are skipped together with their
                                                // delimiter. Values "A", "" and "C" with delimiter
                                                // "-" give "A-C-" here, not "A--C-".
                                                if (!String.IsNullOrEmpty(Convert.ToString(item)))
                                                {
                                                    // Values that are not strings, such as numbers or
                                                    // dates, are appended through their own ToString in
                                                    // the current culture. A quantity of 2.5 therefore
                                                    // appears as "2,5" under a culture that uses a
                                                    // comma.
                                                    result.Append(item);
                                                    result.Append(delimitervalue);
                                                }
                                            }
                                            if (result.Length != 0)
                                            {
                                                // After at least one value, result always ends with
                                                // exactly one delimiter, and Remove strips it:
                                                // "A-C-" becomes "A-C". The length check above
                                                // guarantees result is at least one delimiter long.
                                                item = result.ToString() != string.Empty ? result.ToString().Remove(result.Length - objTemplateInfo.delimiter.Length, objTemplateInfo.delimiter.Length) : string.Empty;

                                                // These replacements run on the joined text. A value
                                                // ending in "-" followed by the "-" delimiter also
                                                // forms "--" and becomes a space: "X-" and "Y" give
                                                // "X--Y", then "X Y".
                                                item = item.ToString().Replace("∬∬", "");
                                                // "∬∬" is removed before "--" is replaced, so "-∬∬-"
                                                // first becomes "--" and then a single space.
                                                item = item.ToString().Replace("--", " ");
                                            }
                                        }
                                        else
                                        {


                                            // Without a delimiter, the name in datasourcetext is
                                            // used. datasource serves only as the second lookup
                                            // key in the fallback.
                                            PropertyInfo datatypeeee = objType.GetProperty(objTemplateInfo.datasourcetext.ToString().Replace(System.Environment.NewLine, string.Empty).Trim());
                                            try
                                            {
                                                // The undelimited marker tests compare the untrimmed
                                                // datasourcetext, while the property lookup uses it
                                                // trimmed. " static" with a leading space is
                                                // therefore neither the marker nor a property, and
                                                // goes to the fallback as a key.
                                                if (objTemplateInfo.datasourcetext.ToString().ToLower() == "static")
                                                {
                                                    item = objTemplateInfo.testdata.ToString();
                                                }
                                                else if (objTemplateInfo.datasourcetext.ToString().ToLower() == "TimeStamp".ToLower())
                                                {
                                                    var date = DateTime.Now;
                                                    // The time stamp is taken when this row is
                                                    // processed. With many rows the stamps can differ,
                                                    // and the last row's is the one that reaches Code.
                                                    item = date.ToString(ModGlobal.TimeStamp);
                                                }
                                                else if (objTemplateInfo.datasourcetext.ToString().ToLower() == "DateStamp".ToLower())
                                                {
                                                    var date = DateTime.Now;
                                                    date = date.AddDays(ModGlobal.DateShift);
                                                    // DateShift is added before formatting, so a shift
                                                    // of -1 prints yesterday's date in the DataStamp
                                                    // format, and a shift of 0 prints today's.
                                                    item = date.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                }
                                                else if (objTemplateInfo.datasourcetext.ToLower() == "salesprice")
                                                {
                                                    // GetValue needs datatypeeee from the exactly cased
                                                    // property name. With any other casing it is null,
                                                    // the call throws, and the fallback looks for the
                                                    // name as a key instead.
                                                    item = datatypeeee.GetValue((ALLALIO.clsPurchaseOrderLine)objdatasource[i], null);
                                                    // A null price throws at ToString and goes to the
                                                    // fallback. Any other value's text is parsed with
                                                    // the current culture's number rules.
                                                    resultBool = double.TryParse(item.ToString(), out resultdouble);
                                                    if (resultBool)
                                                    {
                                                        // "N2" formats with the current culture and two
                                                        // decimals: 1234.5 becomes "1,234.50" under en-US. A
                                                        // value that does not parse is kept as text.
                                                        item = Convert.ToDouble(item.ToString()).ToString("N2");
                                                    }
                                                    else
                                                    {
                                                        item = item.ToString();
                                                    }
                                                }
                                                else if (objTemplateInfo.datasourcetext.ToString().ToLower() == "PurchaseOrderLineItemRefFullName".ToLower() && objQbConfiguration.GetLabelConfigSettings("SubItemOfBarcode") == "1" && !String.IsNullOrEmpty(((ALLALIO.clsPurchaseOrderLine)objdatasource[i]).SubItemOf))
                                                {

                                                    // Here the full property name
                                                    // PurchaseOrderLineItemRefFullName triggers the
                                                    // sub-item substitution; the delimited form uses the
                                                    // token "Item Name/Number" instead.
                                                    item = ((ALLALIO.clsPurchaseOrderLine)objdatasource[i]).purchaseordercombineItem.ToString();
                                                }
                                                else
                                                {
                                                    // This is the ordinary path. Any property of
                                                    // clsPurchaseOrderLine named exactly by
                                                    // datasourcetext is read from the current row. Its
                                                    // value may be of any type; it is turned into text
                                                    // only when Code is set below.
                                                    item = datatypeeee.GetValue((ALLALIO.clsPurchaseOrderLine)objdatasource[i], null);
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                // Same fallback order: datasourcetext first, then
                                                // datasource, both trimmed and upper-cased.
                                                item = string.Empty;
                                                try
                                                {
                                                    string itemname = string.Empty;
                                                    // The undelimited fallback tries datasourcetext
                                                    // first, the same name the property lookup used, and
                                                    // only then datasource.
                                                    if (lobjDataExtension.ContainsKey(objTemplateInfo.datasourcetext.Trim().ToUpper()))
                                                    {
                                                        lobjDataExtension.TryGetValue(objTemplateInfo.datasourcetext.Trim().ToUpper(), out itemname);
                                                        item = itemname;
                                                    }
                                                    else if (lobjDataExtension.ContainsKey(objTemplateInfo.datasource.Trim().ToUpper()))
                                                    {
                                                        lobjDataExtension.TryGetValue(objTemplateInfo.datasource.Trim().ToUpper(), out itemname);
                                                        item = itemname;
                                                    }
                                                    else
                                                    {
                                                        item = string.Empty;
                                                    }
                                                }
                                                catch (Exception ex1)
                                                {
                                                    // A failure inside the lookup still yields an empty
                                                    // value, and an empty Code draws no barcode.
                                                    item = string.Empty;
                                                }
                                            }
                                        }
                                        // The sales price is parsed again with the same culture.
                                        // TryParse accepts its group separators, so "1,234.50"
                                        // formats back to "1,234.50".
                                        if (objTemplateInfo.datasourcetext.ToLower().Trim() == "salesprice" && item != null)
                                        {
                                            // In the delimited path this test still looks at
                                            // datasourcetext. A delimited field's joined value is
                                            // therefore formatted only when datasourcetext itself
                                            // is "salesprice" and the joined text parses as one
                                            // number.
                                            resultBool = double.TryParse(item.ToString(), out resultdouble);
                                            if (resultBool)
                                            {
                                                code128.Code = Convert.ToDouble(item.ToString()).ToString("N2");
                                            }
                                            else
                                            {
                                                code128.Code = item != null ? item.ToString() : string.Empty;
                                            }
                                        }
                                        else
                                        {
                                            // A null value gives an empty Code, which the check
                                            // below treats as nothing to draw.
                                            code128.Code = item != null ? item.ToString() : string.Empty;
                                        }
                                    }
                                    // These settings are applied after the row loop, when Code
                                    // already holds its final value. StartStopText false keeps
                                    // start and stop characters out of the printed text line.
                                    code128.StartStopText = false;
                                    // ChecksumText true asks for the checksum character to appear
                                    // in the text line, and GenerateChecksum true asks iTextSharp
                                    // to compute that character from Code.
                                    code128.ChecksumText = true;
                                    code128.GenerateChecksum = true;
                                    code128.CodeType = Barcode.EAN13;
                                    code128.Extended = true;
                                    // Any failure while building this barcode drops only this
                                    // field, and the rest of the label is still drawn. Examples
                                    // are a barcharvisible that is not "True" or "False", or an
                                    // orientation that is not a number.
                                    try
                                    {
                                        // Only the last row's value counts. If that row produced
                                        // nothing, no Code 128 barcode is drawn, even when earlier
                                        // rows had values.
                                        if (code128.Code != null && code128.Code != string.Empty)
                                        {
                                            // A font size of 0, or barcharvisible "False", removes
                                            // the human-readable text. Convert.ToBoolean accepts
                                            // only "True" or "False", in any case.
                                            if (printFontSize == 0 || !Convert.ToBoolean(objTemplateInfo.barcharvisible))
                                                code128.Font = null;
                                            else
                                            {
                                                // A null DataCharView converts to 0 and puts the
                                                // text above the bars. A value that is not an
                                                // integer string throws, and the catch below drops
                                                // this barcode.
                                                if (Convert.ToInt32(objTemplateInfo.DataCharView) == 0)
                                                {
                                                    // In iTextSharp, a baseline of zero or below puts
                                                    // the text above the bars. The size is rounded by
                                                    // Convert.ToInt32, then divided as integers: 10
                                                    // gives -2, 9.6 rounds to 10 and also gives -2, and
                                                    // 3 gives 0.
                                                    code128.Baseline = Convert.ToSingle(-(Convert.ToInt32(printFontSize) / 4));
                                                }
                                                else
                                                {
                                                    // Any DataCharView other than 0 puts the text below
                                                    // the bars, one font size away.
                                                    code128.Baseline = Convert.ToSingle(printFontSize);
                                                }
                                                // DataCharAlign 0, 1 and 2 map to left, centre and
                                                // right, and any other number centres. A value that
                                                // is not a number throws and drops the barcode.
                                                switch (Convert.ToInt32(objTemplateInfo.DataCharAlign))
                                                {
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
                                                // The human-readable text always uses Helvetica,
                                                // whatever FontType the template holds.
                                                code128.Font = BaseFont.CreateFont(BaseFont.HELVETICA, BaseFont.CP1252, false);

                                                // Size takes printFontSize unrounded. A size of 9.5
                                                // therefore gives 9.5-unit text, even though the
                                                // baseline above was computed from the rounded 10.
                                                code128.Size = printFontSize;

                                            }
                                            // X is the narrowest bar width. imgwidth is used here
                                            // unscaled, so the printed width follows from the
                                            // code's length and this value, not from a fixed field
                                            // width.
                                            code128.X = Convert.ToSingle(objTemplateInfo.imgwidth);
                                            // BLACK is passed for both colours, so the bars and
                                            // the text line print in black whatever FontColor the
                                            // template holds. FontColor is read only for text
                                            // fields.
                                            iTextSharp.text.Image img1 = code128.CreateImageWithBarcode(cb, iTextSharp.text.BaseColor.BLACK, iTextSharp.text.BaseColor.BLACK);

                                            // Only the height is forced, to printImgHeight; the
                                            // width iTextSharp produced is kept.
                                            img1.ScaleAbsolute(img1.Width, (float)printImgHeight);
                                            // LabelAlign "1" centres the barcode on the page. At
                                            // 0° and 180° it is centred across the width: on a
                                            // 384-wide page, a 100-wide image starts at x 142.
                                            // Other angles outside 0, 90, 180 and 270 keep the
                                            // stored position.
                                            if (objTemplateInfo.LabelAlign == "1")
                                            {
                                                // Here orientation must parse. With LabelAlign "1",
                                                // an empty orientation throws in this test and the
                                                // catch drops the barcode. Without centring, an
                                                // empty orientation simply draws it unrotated.
                                                if (Convert.ToSingle(objTemplateInfo.orientation) == 0)
                                                {
                                                    // newY is kept, so centring moves the barcode only
                                                    // sideways. On a 384-wide page a 120-wide barcode
                                                    // starts at x 132 and ends at x 252.
                                                    img1.SetAbsolutePosition(docWidth / 2 - (img1.Width / 2), newY);
                                                }
                                                else if (Convert.ToSingle(objTemplateInfo.orientation) == 90)
                                                {
                                                    // After a 90° or 270° turn, the image width lies
                                                    // along the page height, so docHeight is halved
                                                    // instead of docWidth.
                                                    img1.SetAbsolutePosition(newX, docHeight / 2 - (img1.Width / 2));
                                                }
                                                else if (Convert.ToSingle(objTemplateInfo.orientation) == 180)
                                                {
                                                    // 180° is centred with the same horizontal formula
                                                    // as 0°. The rotation set afterwards is applied to
                                                    // an image that has already been placed.
                                                    img1.SetAbsolutePosition(docWidth / 2 - (img1.Width / 2), newY);
                                                }
                                                else if (Convert.ToSingle(objTemplateInfo.orientation) == 270)
                                                {

                                                    // 270° uses the same start as 90°. On a 288-high
                                                    // page a 100-wide barcode starts at y 94.
                                                    img1.SetAbsolutePosition(newX, docHeight / 2 - (img1.Width / 2));
                                                }
                                                else
                                                {
                                                    // Angles such as 45 keep the stored position even
                                                    // with LabelAlign "1", because no centring formula
                                                    // is given for them.
                                                    img1.SetAbsolutePosition(newX, newY);
                                                }
                                            }
                                            else
                                            {
                                                // Without centring, the barcode's lower-left corner
                                                // sits at the field position, before rotation.
                                                img1.SetAbsolutePosition(newX, newY);
                                            }

                                            // Rotation is applied after placing; an empty
                                            // orientation draws the barcode unrotated.
                                            img1.RotationDegrees = objTemplateInfo.orientation != "" ? Convert.ToSingle(objTemplateInfo.orientation) : 0;
                                            // The barcode is added only after its size, position
                                            // and rotation are all set. An exception in any of
                                            // those steps therefore leaves nothing of this field
                                            // on the page.
                                            cb.AddImage(img1);
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                    }
                                }
                                // The barcode type tests lower-case barcodetype but do not trim
                                // it. " qrcode" with a leading space matches none of the five
                                // types, and the field draws nothing.
                                if (objTemplateInfo.barcodetype.ToString().ToLower() == "qrcode")
                                {
                                    string item1 = string.Empty;
                                    // item2 holds the text that is finally encoded. It starts
                                    // empty for each QR field, so a field whose rows all yield
                                    // nothing draws no symbol.
                                    string item2 = string.Empty;
                                    // result is created once for the whole QR field, outside the
                                    // row loop. With several rows, the values of every row build
                                    // up in one string, and each row's values stay separated by
                                    // the delimiter. Without a delimiter, item2 holds only the
                                    // last row's value.
                                    StringBuilder result = new StringBuilder();

                                    for (int i = 0; i < objdatasource.Count; i++)
                                    {

                                        if (!string.IsNullOrEmpty(objTemplateInfo.delimiter))
                                        {
                                            to = new List<string>();

                                            // count1 starts again at zero for each row, so each
                                            // row hands out Static1 entries from the first marked
                                            // one.
                                            int count1 = 0;
                                            // Because result is shared across rows, the original
                                            // delimiter separates values inside a row and also
                                            // separates one row's last value from the next row's
                                            // first.
                                            string delimitervalue = objTemplateInfo.delimiter;
                                            PropertyInfo datatypeeee;
                                            // The token rules match Code 128: "~" also separates
                                            // tokens, and the raw token is compared with the
                                            // markers while the trimmed one is used for the
                                            // property.
                                            string datasourceValue = objTemplateInfo.datasource.Replace(objTemplateInfo.delimiter, "~");

                                            // An empty datasource yields one empty token. It names
                                            // no property, so it goes to the key lookup like any
                                            // unknown name.
                                            to = datasourceValue.Split('~').ToList();


                                            foreach (string firstloop in to)
                                            {
                                                // GetProperty runs for each token of each row. The
                                                // result depends only on the token, so every row
                                                // resolves the same names to the same properties.
                                                datatypeeee = objType.GetProperty(firstloop.ToString().Replace(System.Environment.NewLine, string.Empty).Trim());
                                                try
                                                {
                                                    if (firstloop.ToString().ToLower() == "static")
                                                    {
                                                        item = objTemplateInfo.testdata.ToString();
                                                    }

                                                    else if (firstloop.ToString().ToLower() == "Static1".ToLower())
                                                    {
                                                        string datasourceValueText = objTemplateInfo.datasourcetext.Replace(objTemplateInfo.delimiter, "~");

                                                        List<string> datasourceListText = datasourceValueText.Split('~').ToList();

                                                        int countT = 0;
                                                        foreach (var tv in datasourceListText)
                                                        {
                                                            string[] parts = tv.Split('∬');

                                                            if (parts.Length > 1)
                                                            {
                                                                if (countT == count1)
                                                                {
                                                                    item = parts[1];
                                                                    count1++;
                                                                    break;
                                                                }
                                                                else
                                                                {
                                                                    countT++;
                                                                }
                                                            }
                                                        }
                                                    }
                                                    else if (firstloop.ToString().ToLower() == "TimeStamp".ToLower())
                                                    {
                                                        var date = DateTime.Now;
                                                        // As in Code 128, the stamp is read per row. Every
                                                        // row's stamp is joined into the shared text, so a
                                                        // field on three rows carries three stamps.
                                                        item = date.ToString(ModGlobal.TimeStamp);
                                                    }
                                                    else if (firstloop.ToString().ToLower() == "DateStamp".ToLower())
                                                    {
                                                        var date = DateTime.Now;
                                                        date = date.AddDays(ModGlobal.DateShift);
                                                        item = date.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                    }
                                                    else if (firstloop.ToString().ToLower() == "Item Name/Number".ToLower() && objQbConfiguration.GetLabelConfigSettings("SubItemOfBarcode") == "1" && !String.IsNullOrEmpty(((ALLALIO.clsPurchaseOrderLine)objdatasource[i]).SubItemOf))
                                                    {

                                                        // The sub-item substitution applies row by row. A
                                                        // row with SubItemOf set contributes its combined
                                                        // item text. A row without one falls to the key
                                                        // lookup, since "Item Name/Number" is not a property
                                                        // name.
                                                        item = ((ALLALIO.clsPurchaseOrderLine)objdatasource[i]).purchaseordercombineItem.ToString();
                                                    }
                                                    else
                                                    {
                                                        // For an ordinary property name each row's value is
                                                        // read and appended. With three rows the QR text
                                                        // holds three values, separated by the delimiter.
                                                        item = datatypeeee.GetValue((ALLALIO.clsPurchaseOrderLine)objdatasource[i], null);
                                                    }

                                                    // Here the append sits inside the try. A value is
                                                    // joined only when its property or marker resolved
                                                    // without an exception, or through the key lookup in
                                                    // the catch.
                                                    if (!String.IsNullOrEmpty(Convert.ToString(item)))
                                                    {
                                                        result.Append(item);
                                                        result.Append(delimitervalue);
                                                    }
                                                }
                                                catch (Exception ex)
                                                {
                                                    // The QR fallback looks up only the token itself,
                                                    // never the whole datasource string. Nothing is
                                                    // appended when that key is absent.
                                                    try
                                                    {
                                                        string value = string.Empty;
                                                        // If the key is absent, nothing is appended and item
                                                        // keeps whatever the failed try left. In this
                                                        // delimited path item is not what gets encoded, so
                                                        // that leftover value does not reach the symbol.
                                                        if (lobjDataExtension.ContainsKey(firstloop.ToString().Trim().ToUpper()))
                                                        {
                                                            lobjDataExtension.TryGetValue(firstloop.ToString().Trim().ToUpper(), out value);
                                                            item = value;
                                                            if (!String.IsNullOrEmpty(Convert.ToString(item)))
                                                            {
                                                                result.Append(item);
                                                                result.Append(delimitervalue);
                                                            }
                                                        }
                                                    }
                                                    catch (Exception ex1)
                                                    {
                                                        item = string.Empty;
                                                    }
                                                }
                                            }

                                            if (result.Length != 0)
                                            {
                                                // Only the delimiter after the last value is
                                                // removed, so with several rows the delimiters
                                                // between rows remain.
                                                item2 = result.ToString().Remove(result.Length - delimitervalue.Length, delimitervalue.Length);
                                                // With delimiter "|" and rows giving "A|B|" and then
                                                // "C|D|", result becomes "A|B|C|D|" and item2
                                                // becomes "A|B|C|D". item2 is rebuilt from the whole
                                                // builder after every row.
                                                item2 = item2.Replace("∬∬", "");
                                                item2 = item2.Replace("--", " ");
                                            }
                                        }
                                        else
                                        {
                                            PropertyInfo datatypeeee = objType.GetProperty(objTemplateInfo.datasourcetext.ToString().Replace(System.Environment.NewLine, string.Empty).Trim());
                                            // The undelimited lookup follows the Code 128 rules,
                                            // including the sales-price formatting and the
                                            // PurchaseOrderLineItemRefFullName sub-item case.
                                            try
                                            {
                                                if (objTemplateInfo.datasourcetext.ToString().ToLower() == "static")
                                                {
                                                    item = objTemplateInfo.testdata.ToString();
                                                }
                                                else if (objTemplateInfo.datasourcetext.ToString().ToLower() == "TimeStamp".ToLower())
                                                {
                                                    var date = DateTime.Now;
                                                    item = date.ToString(ModGlobal.TimeStamp);
                                                }
                                                else if (objTemplateInfo.datasourcetext.ToString().ToLower() == "DateStamp".ToLower())
                                                {
                                                    var date = DateTime.Now;
                                                    date = date.AddDays(ModGlobal.DateShift);
                                                    item = date.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                }
                                                else if (objTemplateInfo.datasourcetext.ToLower() == "salesprice")
                                                {
                                                    item = datatypeeee.GetValue((ALLALIO.clsPurchaseOrderLine)objdatasource[i], null);
                                                    resultBool = double.TryParse(item.ToString(), out resultdouble);
                                                    if (resultBool)
                                                    {
                                                        item = Convert.ToDouble(item.ToString()).ToString("N2");
                                                    }
                                                    else
                                                    {
                                                        item = item.ToString();
                                                    }
                                                }
                                                else if (objTemplateInfo.datasourcetext.ToString().ToLower() == "PurchaseOrderLineItemRefFullName".ToLower() && objQbConfiguration.GetLabelConfigSettings("SubItemOfBarcode") == "1" && !String.IsNullOrEmpty(((ALLALIO.clsPurchaseOrderLine)objdatasource[i]).SubItemOf))
                                                {
                                                    item = ((ALLALIO.clsPurchaseOrderLine)objdatasource[i]).purchaseordercombineItem.ToString();
                                                }
                                                else
                                                {
                                                    item = datatypeeee.GetValue((ALLALIO.clsPurchaseOrderLine)objdatasource[i], null);
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                item = string.Empty;
                                                try
                                                {
                                                    string itemname = string.Empty;
                                                    if (lobjDataExtension.ContainsKey(objTemplateInfo.datasourcetext.Trim().ToUpper()))
                                                    {
                                                        lobjDataExtension.TryGetValue(objTemplateInfo.datasourcetext.Trim().ToUpper(), out itemname);
                                                        item = itemname;
                                                    }
                                                    else if (lobjDataExtension.ContainsKey(objTemplateInfo.datasource.Trim().ToUpper()))
                                                    {
                                                        lobjDataExtension.TryGetValue(objTemplateInfo.datasource.Trim().ToUpper(), out itemname);
                                                        item = itemname;
                                                    }
                                                    else
                                                    {
                                                        item = string.Empty;
                                                    }
                                                }
                                                catch (Exception ex1)
                                                {
                                                    item = string.Empty;
                                                }
                                            }


                                            // Convert.ToString turns a null into an empty string.
                                            // A missing value therefore leaves item2 blank, and
                                            // the blank check below skips the symbol.
                                            item2 = Convert.ToString(item);
                                        }
                                    }

                                    // The try covers sizing, encoding, placing and drawing. A
                                    // failure in any of them drops only the QR field, and the rest
                                    // of the label is still drawn.
                                    try
                                    {
                                        // Blank or whitespace-only text draws no QR code.
                                        if (!string.IsNullOrWhiteSpace(item2))
                                        {
                                            // imgwidth must parse as a double. An empty or
                                            // non-numeric value throws here, and the catch drops
                                            // the symbol.
                                            tempVar = Convert.ToDouble(objTemplateInfo.imgwidth) + 0.25;

                                            // 0.25 is added before scaling. An imgwidth of "1"
                                            // gives 1.25 / 0.010416, about 120.01, so count is
                                            // 120. Math.Round on a decimal rounds halves to even,
                                            // so 120.5 would also give 120.
                                            printQrSize = objTemplateInfo.imgwidth != "" ? tempVar / incrementvalue : 0;
                                            count = (int)Math.Round(Convert.ToDecimal(printQrSize));
                                            // The marker clean-up is repeated here so that
                                            // undelimited text gets the same replacements as
                                            // delimited text.
                                            item2 = item2.Replace("∬∬", "");
                                            item2 = item2.Replace("--", " ");

                                            // count is passed as both width and height, asking for
                                            // a square symbol. The null leaves iTextSharp's
                                            // encoding hints at their defaults.
                                            BarcodeQRCode barcodeQRCode = new BarcodeQRCode(item2, count, count, null);
                                            // No ScaleAbsolute follows, so the image is placed at
                                            // the size GetImage returns.
                                            iTextSharp.text.Image barcodeImg = barcodeQRCode.GetImage();
                                            // LabelAlign "1" centres the symbol as for Code 128,
                                            // using the page height at 90° and 270°.
                                            if (objTemplateInfo.LabelAlign == "1")
                                            {
                                                // With LabelAlign "1" the orientation must parse. An
                                                // empty one throws here and the QR field is dropped;
                                                // without centring, an empty orientation simply
                                                // draws the symbol upright.
                                                if (Convert.ToSingle(objTemplateInfo.orientation) == 0)
                                                {
                                                    // A QR image 120 wide on a 384-wide page starts at x
                                                    // 132. newY is kept, so only the horizontal position
                                                    // changes.
                                                    barcodeImg.SetAbsolutePosition(docWidth / 2 - (barcodeImg.Width / 2), newY);
                                                }
                                                else if (Convert.ToSingle(objTemplateInfo.orientation) == 90)
                                                {
                                                    // At 90° the image width is measured against the
                                                    // page height: a 120-wide image on a 288-high page
                                                    // starts at y 84.
                                                    barcodeImg.SetAbsolutePosition(newX, docHeight / 2 - (barcodeImg.Width / 2));
                                                }
                                                else if (Convert.ToSingle(objTemplateInfo.orientation) == 180)
                                                {
                                                    barcodeImg.SetAbsolutePosition(docWidth / 2 - (barcodeImg.Width / 2), newY);
                                                }
                                                else if (Convert.ToSingle(objTemplateInfo.orientation) == 270)
                                                {

                                                    barcodeImg.SetAbsolutePosition(newX, docHeight / 2 - (barcodeImg.Width / 2));
                                                }
                                                else
                                                {
                                                    // Angles other than 0, 90, 180 and 270 keep the
                                                    // stored position even when centring is requested.
                                                    barcodeImg.SetAbsolutePosition(newX, newY);
                                                }
                                            }
                                            else
                                            {
                                                barcodeImg.SetAbsolutePosition(newX, newY);
                                            }
                                            // Rotation follows placing; an empty orientation
                                            // leaves the symbol upright.
                                            barcodeImg.RotationDegrees = objTemplateInfo.orientation != "" ? Convert.ToSingle(objTemplateInfo.orientation) : 0;
                                            // The QR image is added only after its position and
                                            // rotation are final.
                                            cb.AddImage(barcodeImg);
                                        }

                                    }
                                    catch (Exception ex)
                                    {

                                    }
                                }
                                // Data Matrix resolves values exactly as QR does, including the
                                // builder shared across rows. It differs only in how the symbol is
                                // rendered and sized.
                                if (objTemplateInfo.barcodetype.ToString().ToLower() == "datamatrix")
                                {
                                    string item1 = string.Empty;

                                    // item2 starts empty for each Data Matrix field, so nothing is
                                    // drawn unless some row yields text.
                                    string item2 = string.Empty;
                                    // As for QR, result is shared by all rows, so their values are
                                    // joined into one text.
                                    StringBuilder result = new StringBuilder();

                                    for (int i = 0; i < objdatasource.Count; i++)
                                    {
                                        if (!string.IsNullOrEmpty(objTemplateInfo.delimiter))
                                        {
                                            
                                            to = new List<string>();

                                            // count1 restarts for each row, so Static1 entries are
                                            // matched from the first marked entry on every row.
                                            var count1 = 0;
                                            string delimitervalue = objTemplateInfo.delimiter;
                                            // The delimiter is swapped for "~" before splitting,
                                            // so "~" inside datasource also separates tokens.
                                            string datasourceValue = objTemplateInfo.datasource.Replace(objTemplateInfo.delimiter, "~");
                                            
                                            to = datasourceValue.Split('~').ToList();

                                            foreach (string firstloop in to)
                                            {

                                                // The property is looked up by the trimmed token.
                                                // The marker tests use the raw token.
                                                PropertyInfo datatypeeee = objType.GetProperty(firstloop.ToString().Replace(System.Environment.NewLine, string.Empty).Trim());
                                                try
                                                {
                                                    if (firstloop.ToString().ToLower() == "static")
                                                    {
                                                        item = objTemplateInfo.testdata.ToString();
                                                    }
                                                    else if (firstloop.ToString().ToLower() == "Static1".ToLower())
                                                    {
                                                        string datasourceValueText = objTemplateInfo.datasourcetext.Replace(objTemplateInfo.delimiter, "~");

                                                        List<string> datasourceListText = datasourceValueText.Split('~').ToList();

                                                        int countT = 0;
                                                        foreach (var tv in datasourceListText)
                                                        {
                                                            string[] parts = tv.Split('∬');

                                                            if (parts.Length > 1)
                                                            {
                                                                if (countT == count1)
                                                                {
                                                                    item = parts[1];
                                                                    count1++;
                                                                    break;
                                                                }
                                                                else
                                                                {
                                                                    countT++;
                                                                }
                                                            }
                                                        }
                                                    }
                                                    else if (firstloop.ToString().ToLower() == "TimeStamp".ToLower())
                                                    {
                                                        var date = DateTime.Now;
                                                        item = date.ToString(ModGlobal.TimeStamp);
                                                    }
                                                    else if (firstloop.ToString().ToLower() == "DateStamp".ToLower())
                                                    {
                                                        var date = DateTime.Now;
                                                        date = date.AddDays(ModGlobal.DateShift);
                                                        item = date.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                    }
                                                    else if (firstloop.ToString().ToLower() == "Item Name/Number".ToLower() && objQbConfiguration.GetLabelConfigSettings("SubItemOfBarcode") == "1" && !String.IsNullOrEmpty(((ALLALIO.clsPurchaseOrderLine)objdatasource[i]).SubItemOf))
                                                    {

                                                        item = ((ALLALIO.clsPurchaseOrderLine)objdatasource[i]).purchaseordercombineItem.ToString();
                                                    }
                                                    else
                                                    {
                                                        // Each row's property value is read and, through the
                                                        // shared builder, joined after the values of the
                                                        // rows before it.
                                                        item = datatypeeee.GetValue((ALLALIO.clsPurchaseOrderLine)objdatasource[i], null);
                                                    }

                                                    // Only values resolved without an exception are
                                                    // joined here.
                                                    if (!String.IsNullOrEmpty(Convert.ToString(item)))
                                                    {
                                                        result.Append(item);
                                                        result.Append(delimitervalue);
                                                    }
                                                }
                                                catch (Exception ex)
                                                {
                                                    // Only the token's own upper-cased name is tried;
                                                    // the whole datasource string is not tried here.
                                                    try
                                                    {
                                                        string value = string.Empty;
                                                        // An absent key appends nothing. The token leaves no
                                                        // trace in the joined text, not even an empty slot
                                                        // between delimiters.
                                                        if (lobjDataExtension.ContainsKey(firstloop.ToString().Trim().ToUpper()))
                                                        {
                                                            lobjDataExtension.TryGetValue(firstloop.ToString().Trim().ToUpper(), out value);
                                                            item = value;
                                                            if (!String.IsNullOrEmpty(Convert.ToString(item)))
                                                            {
                                                                result.Append(item);
                                                                result.Append(delimitervalue);
                                                            }
                                                        }
                                                    }
                                                    catch (Exception ex1)
                                                    {
                                                        item = string.Empty;
                                                    }
                                                }
                                            }
                                            if (result.Length != 0)
                                            {
                                                // The last value's delimiter is removed, then the
                                                // marker clean-up runs.
                                                item2 = result.ToString().Remove(result.Length - delimitervalue.Length, delimitervalue.Length);
                                                // Values "Lot∬∬" and "7" joined with "/" give
                                                // "Lot∬∬/7", which becomes "Lot/7" after this
                                                // clean-up.
                                                item2 = item2.Replace("∬∬", "");
                                                item2 = item2.Replace("--", " ");
                                            }
                                        }
                                        else
                                        {
                                            // Without a delimiter, the undelimited rules of QR
                                            // apply here too, and the last row's value is the one
                                            // encoded.
                                            PropertyInfo datatypeeee = objType.GetProperty(objTemplateInfo.datasourcetext.ToString().Replace(System.Environment.NewLine, string.Empty).Trim());
                                            try
                                            {
                                                if (objTemplateInfo.datasourcetext.ToString().ToLower() == "static")
                                                {
                                                    item = objTemplateInfo.testdata.ToString();
                                                }
                                                else if (objTemplateInfo.datasourcetext.ToString().ToLower() == "TimeStamp".ToLower())
                                                {
                                                    var date = DateTime.Now;
                                                    item = date.ToString(ModGlobal.TimeStamp);
                                                }
                                                else if (objTemplateInfo.datasourcetext.ToString().ToLower() == "DateStamp".ToLower())
                                                {
                                                    var date = DateTime.Now;
                                                    date = date.AddDays(ModGlobal.DateShift);
                                                    item = date.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                }
                                                else if (objTemplateInfo.datasourcetext.ToLower() == "salesprice")
                                                {
                                                    item = datatypeeee.GetValue((ALLALIO.clsPurchaseOrderLine)objdatasource[i], null);
                                                    resultBool = double.TryParse(item.ToString(), out resultdouble);
                                                    if (resultBool)
                                                    {
                                                        item = Convert.ToDouble(item.ToString()).ToString("N2");
                                                    }
                                                    else
                                                    {
                                                        item = item.ToString();
                                                    }
                                                }
                                                else if (objTemplateInfo.datasourcetext.ToString().ToLower() == "PurchaseOrderLineItemRefFullName".ToLower() && objQbConfiguration.GetLabelConfigSettings("SubItemOfBarcode") == "1" && !String.IsNullOrEmpty(((ALLALIO.clsPurchaseOrderLine)objdatasource[i]).SubItemOf))
                                                {
                                                    item = ((ALLALIO.clsPurchaseOrderLine)objdatasource[i]).purchaseordercombineItem.ToString();
                                                }
                                                else
                                                {
                                                    item = datatypeeee.GetValue((ALLALIO.clsPurchaseOrderLine)objdatasource[i], null);
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                item = string.Empty;
                                                try
                                                {
                                                    string itemname = string.Empty;
                                                    if (lobjDataExtension.ContainsKey(objTemplateInfo.datasourcetext.Trim().ToUpper()))
                                                    {
                                                        lobjDataExtension.TryGetValue(objTemplateInfo.datasourcetext.Trim().ToUpper(), out itemname);
                                                        item = itemname;
                                                    }
                                                    else if (lobjDataExtension.ContainsKey(objTemplateInfo.datasource.Trim().ToUpper()))
                                                    {
                                                        lobjDataExtension.TryGetValue(objTemplateInfo.datasource.Trim().ToUpper(), out itemname);
                                                        item = itemname;
                                                    }
                                                    else
                                                    {
                                                        item = string.Empty;
                                                    }
                                                }
                                                catch (Exception ex1)
                                                {
                                                    item = string.Empty;
                                                }
                                            }


                                            // Without a delimiter, item2 keeps only the last row's
                                            // value.
                                            item2 = Convert.ToString(item);
                                        }
                                    }

                                    // Everything from the size conversion to the drawing sits in
                                    // this try. A bad size, or text ZXing cannot encode, drops
                                    // only this field.
                                    try
                                    {
                                        // Blank text draws no Data Matrix symbol.
                                        if (!string.IsNullOrWhiteSpace(item2))
                                        {
                                            // Both sides come from imgwidth, so the symbol is
                                            // requested square and imgheight is not used.
                                            // Convert.ToInt32 rejects a decimal such as "1.5", and
                                            // the exception skips only this field. The value is
                                            // used in pixels, not divided by the position factor.
                                            int jobWidth = Convert.ToInt32(objTemplateInfo.imgwidth);
                                            // jobWidth 100 requests a 100 by 100 pixel symbol.
                                            // imgwidth is not divided by the position factor, so
                                            // it is taken directly as a pixel count.
                                            int jobHeight = Convert.ToInt32(objTemplateInfo.imgwidth);
                                            // A margin of 0 asks ZXing for no quiet zone around
                                            // the symbol.
                                            int margin = 0;
                                            // Height, Width and Margin are ZXing's general
                                            // encoding options, so they also apply to the Data
                                            // Matrix format chosen here.
                                            var barcodeWriter = new BarcodeWriterPixelData
                                            {
                                                Format = BarcodeFormat.DATA_MATRIX,
                                                Options = new QrCodeEncodingOptions
                                                {
                                                    Height = jobHeight,
                                                    Width = jobWidth,
                                                    Margin = margin,
                                                }
                                            };
                                            // ZXing returns raw pixel data. ToBitmap turns it into
                                            // a System.Drawing bitmap that iTextSharp can embed.
                                            var pixelData = barcodeWriter.Write(item2);
                                            iTextSharp.text.Image barcodeImg = iTextSharp.text.Image.GetInstance(pixelData.ToBitmap(), BaseColor.BLACK);
                                            // The symbol is placed at the pixel size ZXing
                                            // produced, with no further scaling.
                                            if (barcodeImg != null)
                                            {

                                                // LabelAlign "1" centres the symbol exactly as for
                                                // the other barcodes.
                                                if (objTemplateInfo.LabelAlign == "1")
                                                {
                                                    // As for the other barcodes, centring with
                                                    // LabelAlign "1" needs an orientation that parses.
                                                    // An empty one drops the symbol through the catch.
                                                    if (Convert.ToSingle(objTemplateInfo.orientation) == 0)
                                                    {
                                                        // An 80-wide symbol on a 384-wide page starts at x
                                                        // 152. newY is kept.
                                                        barcodeImg.SetAbsolutePosition(docWidth / 2 - (barcodeImg.Width / 2), newY);
                                                    }
                                                    else if (Convert.ToSingle(objTemplateInfo.orientation) == 90)
                                                    {
                                                        // At 90° the vertical start uses docHeight: an
                                                        // 80-wide symbol on a 288-high page starts at y 104.
                                                        barcodeImg.SetAbsolutePosition(newX, docHeight / 2 - (barcodeImg.Width / 2));
                                                    }
                                                    else if (Convert.ToSingle(objTemplateInfo.orientation) == 180)
                                                    {
                                                        barcodeImg.SetAbsolutePosition(docWidth / 2 - (barcodeImg.Width / 2), newY);
                                                    }
                                                    else if (Convert.ToSingle(objTemplateInfo.orientation) == 270)
                                                    {

                                                        barcodeImg.SetAbsolutePosition(newX, docHeight / 2 - (barcodeImg.Width / 2));
                                                    }
                                                    else
                                                    {
                                                        barcodeImg.SetAbsolutePosition(newX, newY);
                                                    }
                                                }
                                                else
                                                {
                                                    barcodeImg.SetAbsolutePosition(newX, newY);
                                                }


                                                // Rotation follows placing; an empty orientation
                                                // leaves the symbol upright.
                                                barcodeImg.RotationDegrees = objTemplateInfo.orientation != "" ? Convert.ToSingle(objTemplateInfo.orientation) : 0;
                                                cb.AddImage(barcodeImg);
                                            }
                                        }

                                    }
                                    catch (Exception ex)
                                    {

                                    }
                                }
                                // UPC-A reads only datasourcetext and has no delimiter handling.
                                // As with Code 128, Code ends up with the last accepted row's
                                // value.
                                if (objTemplateInfo.barcodetype.ToString().ToLower() == "upc-a")
                                {
                                    // A new BarcodeEAN is made for each field. Code therefore
                                    // starts unset for every UPC-A field, and stays unset if no
                                    // row is accepted.
                                    BarcodeEAN barcodeUPCA = new BarcodeEAN();


                                    // Every row is checked in turn. A row that fails the
                                    // acceptance test leaves Code as the previous accepted row set
                                    // it.
                                    for (int i = 0; i < objdatasource.Count; i++)
                                    {
                                        // Only datasourcetext is used as the property name.
                                        // datasource is read only as the second fallback key.
                                        PropertyInfo datatypeeee = objType.GetProperty(objTemplateInfo.datasourcetext.ToString().Replace(System.Environment.NewLine, string.Empty).Trim());
                                        // The chain matches the undelimited Code 128 one: static,
                                        // TimeStamp, DateStamp, salesprice, the sub-item case,
                                        // then a plain property read.
                                        try
                                        {
                                            // "static" prints testdata, which then also gets the
                                            // GetUPCDigit text appended.
                                            if (objTemplateInfo.datasourcetext.ToString().ToLower() == "static")
                                            {
                                                item = objTemplateInfo.testdata.ToString();
                                            }
                                            else if (objTemplateInfo.datasourcetext.ToString().ToLower() == "TimeStamp".ToLower())
                                            {
                                                var date = DateTime.Now;
                                                item = date.ToString(ModGlobal.TimeStamp);
                                            }
                                            else if (objTemplateInfo.datasourcetext.ToString().ToLower() == "DateStamp".ToLower())
                                            {
                                                var date = DateTime.Now;
                                                date = date.AddDays(ModGlobal.DateShift);
                                                item = date.ToString(Convert.ToString(ModGlobal.DataStamp));
                                            }
                                            else if (objTemplateInfo.datasourcetext.ToLower() == "salesprice")
                                            {
                                                item = datatypeeee.GetValue((ALLALIO.clsPurchaseOrderLine)objdatasource[i], null);
                                                resultBool = double.TryParse(item.ToString(), out resultdouble);
                                                if (resultBool)
                                                {
                                                    item = Convert.ToDouble(item.ToString()).ToString("N2");
                                                }
                                                else
                                                {
                                                    item = item.ToString();
                                                }
                                            }
                                            else if (objTemplateInfo.datasourcetext.ToString().ToLower() == "PurchaseOrderLineItemRefFullName".ToLower() && objQbConfiguration.GetLabelConfigSettings("SubItemOfBarcode") == "1" && !String.IsNullOrEmpty(((ALLALIO.clsPurchaseOrderLine)objdatasource[i]).SubItemOf))
                                            {

                                                item = ((ALLALIO.clsPurchaseOrderLine)objdatasource[i]).purchaseordercombineItem.ToString();
                                            }
                                            else
                                            {
                                                // The property value is taken as it is. It becomes
                                                // text only when it is combined with the GetUPCDigit
                                                // result below.
                                                item = datatypeeee.GetValue((ALLALIO.clsPurchaseOrderLine)objdatasource[i], null);
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            // The fallback order is datasourcetext, then
                                            // datasource, both trimmed and upper-cased.
                                            item = string.Empty;
                                            // The fallback tries datasourcetext and then
                                            // datasource as keys, so a custom value can supply the
                                            // digits when no property matches.
                                            try
                                            {
                                                string itemname = string.Empty;
                                                if (lobjDataExtension.ContainsKey(objTemplateInfo.datasourcetext.Trim().ToUpper()))
                                                {
                                                    lobjDataExtension.TryGetValue(objTemplateInfo.datasourcetext.Trim().ToUpper(), out itemname);
                                                    item = itemname;
                                                }
                                                else if (lobjDataExtension.ContainsKey(objTemplateInfo.datasource.Trim().ToUpper()))
                                                {
                                                    lobjDataExtension.TryGetValue(objTemplateInfo.datasource.Trim().ToUpper(), out itemname);
                                                    item = itemname;
                                                }
                                                else
                                                {
                                                    item = string.Empty;
                                                }
                                            }
                                            catch (Exception ex1)
                                            {
                                                item = string.Empty;
                                            }
                                        }


                                        // The text returned by GetUPCDigit for this value and
                                        // openWith is appended to it. A null value contributes
                                        // nothing before that text.
                                        item = (item != null ? item.ToString() : null) + GetUPCDigit(Convert.ToString(item), openWith);

                                        // The combined text is accepted when ValidateChecksumDigit
                                        // approves it or when openWith["Digit"] is true. Otherwise
                                        // Code is not changed for this row.
                                        if (ValidateChecksumDigit(Convert.ToString(item)) || openWith["Digit"])
                                        {
                                            if (objTemplateInfo.datasourcetext.ToLower().Trim() == "salesprice")
                                            {
                                                resultBool = double.TryParse(objTemplateInfo.testdata.Trim(), out resultdouble);
                                                if (resultBool)
                                                {
                                                    barcodeUPCA.Code = Convert.ToDouble(item.ToString()).ToString("N2"); ;
                                                }
                                                else
                                                {
                                                    barcodeUPCA.Code = item != null ? item.ToString() : string.Empty;
                                                }
                                            }
                                            else
                                            {


                                                // Each accepted row overwrites Code, so the last
                                                // accepted row decides what is printed.
                                                barcodeUPCA.Code = item != null ? item.ToString() : string.Empty;
                                            }
                                        }
                                    }
                                    // StartStopText has no effect on digits shown without guard
                                    // characters. CodeType UPCA selects the UPC-A layout of
                                    // BarcodeEAN.
                                    barcodeUPCA.StartStopText = false;
                                    barcodeUPCA.CodeType = BarcodeEAN.UPCA;
                                    barcodeUPCA.Extended = true;
                                    // Everything that builds and places the UPC-A image is inside
                                    // this try, so a bad setting drops only this barcode.
                                    try
                                    {
                                        // If no row was accepted, Code may be null or empty, and
                                        // no barcode is drawn.
                                        if (barcodeUPCA.Code != null && barcodeUPCA.Code != string.Empty)
                                        {
                                            // Unlike Code 128 and Code 39, a font size of 0 does
                                            // not hide the digits here; only barcharvisible does.
                                            barcodeUPCA.Font = BaseFont.CreateFont(BaseFont.HELVETICA, BaseFont.CP1252, false);

                                            // The size is set before the visibility test. Setting
                                            // Font to null afterwards is what removes the digits.
                                            barcodeUPCA.Size = (float)printFontSize;
                                            // Convert.ToBoolean accepts only "True" or "False", in
                                            // any case. Anything else throws, and the catch drops
                                            // the UPC-A barcode, as it does for Code 128.
                                            if (!Convert.ToBoolean(objTemplateInfo.barcharvisible))
                                                barcodeUPCA.Font = null;
                                            else
                                            {
                                                // A null DataCharView converts to 0 and places the
                                                // digits above the bars. A string that is not an
                                                // integer throws and drops the barcode.
                                                if (Convert.ToInt32(objTemplateInfo.DataCharView) == 0)
                                                {
                                                    // The baseline rules match Code 128: zero or below
                                                    // puts the digits above the bars.
                                                    barcodeUPCA.Baseline = Convert.ToSingle(-(Convert.ToInt32(printFontSize) / 4));
                                                }
                                                else
                                                {
                                                    barcodeUPCA.Baseline = Convert.ToSingle(printFontSize);
                                                }
                                                // DataCharAlign maps to alignment as for Code 128,
                                                // with centre for any other number.
                                                switch (Convert.ToInt32(objTemplateInfo.DataCharAlign))
                                                {
                                                    case 0:
                                                        barcodeUPCA.TextAlignment = Element.ALIGN_LEFT;

                                                        break;
                                                    case 1:
                                                        barcodeUPCA.TextAlignment = Element.ALIGN_CENTER;

                                                        break;
                                                    case 2:
                                                        barcodeUPCA.TextAlignment = Element.ALIGN_RIGHT;

                                                        break;
                                                    default:
                                                        barcodeUPCA.TextAlignment = Element.ALIGN_CENTER;

                                                        break;
                                                }

                                            }
                                            // imgwidth sets the narrowest bar width unscaled.
                                            barcodeUPCA.X = Convert.ToSingle(objTemplateInfo.imgwidth);
                                            // The bars and the digits are both drawn in black;
                                            // FontColor plays no part in any barcode.
                                            iTextSharp.text.Image img1UPCA = barcodeUPCA.CreateImageWithBarcode(cb, iTextSharp.text.BaseColor.BLACK, iTextSharp.text.BaseColor.BLACK);

                                            // The height is forced to printImgHeight, and the
                                            // library's width is kept.
                                            img1UPCA.ScaleAbsolute(img1UPCA.Width, (float)printImgHeight);
                                            // LabelAlign "1" centres on the page, using docHeight
                                            // at 90° and 270°.
                                            if (objTemplateInfo.LabelAlign == "1")
                                            {
                                                // Centring with LabelAlign "1" needs an orientation
                                                // that parses. An empty one throws and drops the
                                                // barcode.
                                                if (Convert.ToSingle(objTemplateInfo.orientation) == 0)
                                                {
                                                    // A 190-wide UPC-A image on a 384-wide page starts
                                                    // at x 97. newY is kept.
                                                    img1UPCA.SetAbsolutePosition(docWidth / 2 - (img1UPCA.Width / 2), newY);
                                                }
                                                else if (Convert.ToSingle(objTemplateInfo.orientation) == 90)
                                                {
                                                    // At 90° and 270° the start is measured along the
                                                    // page height, using the image's unrotated width.
                                                    img1UPCA.SetAbsolutePosition(newX, docHeight / 2 - (img1UPCA.Width / 2));
                                                }
                                                else if (Convert.ToSingle(objTemplateInfo.orientation) == 180)
                                                {
                                                    img1UPCA.SetAbsolutePosition(docWidth / 2 - (img1UPCA.Width / 2), newY);
                                                }
                                                else if (Convert.ToSingle(objTemplateInfo.orientation) == 270)
                                                {

                                                    img1UPCA.SetAbsolutePosition(newX, docHeight / 2 - (img1UPCA.Width / 2));
                                                }
                                                else
                                                {
                                                    img1UPCA.SetAbsolutePosition(newX, newY);
                                                }
                                            }
                                            else
                                            {
                                                // Without centring, the lower-left corner sits at
                                                // the field position.
                                                img1UPCA.SetAbsolutePosition(newX, newY);
                                            }
                                            // An empty orientation leaves the barcode upright. Any
                                            // other value must parse as a number, or the catch
                                            // drops the barcode.
                                            img1UPCA.RotationDegrees = objTemplateInfo.orientation != "" ? Convert.ToSingle(objTemplateInfo.orientation) : 0;
                                            cb.AddImage(img1UPCA);
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                    }
                                }

                                // Code 39 follows the Code 128 value rules. The one difference is
                                // that the undelimited branch has no sales-price case; the N2
                                // formatting happens once, below.
                                if (objTemplateInfo.barcodetype.ToString().ToLower() == "code39")
                                {
                                    // A new Barcode39 is made for each field, so Extended and the
                                    // text settings are set fresh for every Code 39 field.
                                    Barcode39 code39 = new Barcode39();


                                    for (int i = 0; i < objdatasource.Count; i++)
                                    {
                                        string item1 = String.Empty;
                                        // A new StringBuilder for each row, so rows never mix;
                                        // Code keeps only the last row.
                                        StringBuilder result = new StringBuilder();
                                        // A non-empty delimiter selects token mode. Whitespace
                                        // counts as a delimiter here, since only a null or empty
                                        // delimiter is skipped.
                                        if (!string.IsNullOrEmpty(objTemplateInfo.delimiter))
                                        {
                                            
                                            to = new List<string>();
                                            // count1 restarts for each row, so Static1 entries are
                                            // handed out from the first marked one again.
                                            var count1 = 0;
                                            string delimitervalue = objTemplateInfo.delimiter;
                                            // The delimiter is swapped for "~" before splitting,
                                            // so "~" also separates tokens.
                                            string datasourceValue = objTemplateInfo.datasource.Replace(objTemplateInfo.delimiter, "~");

                                            to = datasourceValue.Split('~').ToList();

                                            foreach (string firstloop in to)
                                            {

                                                // The property is looked up by the trimmed token.
                                                // The marker tests use the raw token.
                                                PropertyInfo datatypeeee = objType.GetProperty(firstloop.ToString().Replace(System.Environment.NewLine, string.Empty).Trim());
                                                try
                                                {
                                                    // static and Static1 are told apart by the whole
                                                    // lower-cased token, so "STATIC" is the testdata
                                                    // marker and "static1" the indexed one.
                                                    if (firstloop.ToString().ToLower() == "static")
                                                    {
                                                        item = objTemplateInfo.testdata.ToString();
                                                    }
                                                    else if (firstloop.ToString().ToLower() == "Static1".ToLower())
                                                    {
                                                        string datasourceValueText = objTemplateInfo.datasourcetext.Replace(objTemplateInfo.delimiter, "~");

                                                        List<string> datasourceListText = datasourceValueText.Split('~').ToList();

                                                        int countT = 0;
                                                        foreach (var tv in datasourceListText)
                                                        {
                                                            string[] parts = tv.Split('∬');

                                                            if (parts.Length > 1)
                                                            {
                                                                if (countT == count1)
                                                                {
                                                                    item = parts[1];
                                                                    count1++;
                                                                    break;
                                                                }
                                                                else
                                                                {
                                                                    countT++;
                                                                }
                                                            }
                                                        }
                                                    }
                                                    else if (firstloop.ToString().ToLower() == "TimeStamp".ToLower())
                                                    {
                                                        var date = DateTime.Now;
                                                        item = date.ToString(ModGlobal.TimeStamp);
                                                    }
                                                    else if (firstloop.ToString().ToLower() == "DateStamp".ToLower())
                                                    {
                                                        var date = DateTime.Now;
                                                        date = date.AddDays(ModGlobal.DateShift);
                                                        item = date.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                    }
                                                    else if (firstloop.ToString().ToLower() == "Item Name/Number".ToLower() && objQbConfiguration.GetLabelConfigSettings("SubItemOfBarcode") == "1" && !String.IsNullOrEmpty(((ALLALIO.clsPurchaseOrderLine)objdatasource[i]).SubItemOf))
                                                    {

                                                        item = ((ALLALIO.clsPurchaseOrderLine)objdatasource[i]).purchaseordercombineItem.ToString();
                                                    }
                                                    else
                                                    {
                                                        // A token naming a property exactly reads it from
                                                        // the current row. Any other token throws here and
                                                        // is resolved as a key instead.
                                                        item = datatypeeee.GetValue((ALLALIO.clsPurchaseOrderLine)objdatasource[i], null);
                                                    }
                                                }
                                                catch (Exception ex)
                                                {
                                                    // The fallback tries the token first and then the
                                                    // whole datasource string.
                                                    item = string.Empty;
                                                    try
                                                    {
                                                        string itemname = string.Empty;
                                                        // The token is trimmed before the key lookup, so "
                                                        // Lot " finds an entry stored under "LOT".
                                                        if (lobjDataExtension.ContainsKey(firstloop.Trim().ToUpper()))
                                                        {
                                                            lobjDataExtension.TryGetValue(firstloop.Trim().ToUpper(), out itemname);
                                                            item = itemname;
                                                        }
                                                        else if (lobjDataExtension.ContainsKey(objTemplateInfo.datasource.Trim().ToUpper()))
                                                        {
                                                            lobjDataExtension.TryGetValue(objTemplateInfo.datasource.Trim().ToUpper(), out itemname);
                                                            item = itemname;
                                                        }
                                                        else
                                                        {
                                                            item = string.Empty;
                                                        }
                                                    }
                                                    catch (Exception ex1)
                                                    {
                                                        item = string.Empty;
                                                    }

                                                }

                                                // Empty values are skipped together with their
                                                // delimiter.
                                                if (!String.IsNullOrEmpty(Convert.ToString(item)))
                                                {
                                                    // item and the delimiter are appended together, so
                                                    // exactly one delimiter follows each value. The
                                                    // trailing-delimiter removal relies on that.
                                                    result.Append(item);
                                                    result.Append(delimitervalue);
                                                }
                                            }
                                            if (result.Length != 0)
                                            {
                                                // The trailing delimiter is removed, then "∬∬" is
                                                // dropped and "--" becomes a space.
                                                item = result.ToString() != string.Empty ? result.ToString().Remove(result.Length - objTemplateInfo.delimiter.Length, objTemplateInfo.delimiter.Length) : string.Empty;

                                                // "∬∬" is removed first, so the "--" replacement
                                                // also catches dashes that only that pair kept
                                                // apart.
                                                item = item.ToString().Replace("∬∬", "");
                                                item = item.ToString().Replace("--", " ");
                                            }

                                        }
                                        else
                                        {
                                            // Without a delimiter, datasourcetext names the single
                                            // value. Static1 is not handled here, because it needs
                                            // the delimiter to split datasourcetext into entries.
                                            PropertyInfo datatypeeee = objType.GetProperty(objTemplateInfo.datasourcetext.ToString().Replace(System.Environment.NewLine, string.Empty).Trim());
                                            try
                                            {
                                                // A static field encodes testdata for every row, so
                                                // Code ends up as testdata.
                                                if (objTemplateInfo.datasourcetext.ToString().ToLower() == "static")
                                                {
                                                    item = objTemplateInfo.testdata.ToString();
                                                }
                                                else if (objTemplateInfo.datasourcetext.ToString().ToLower() == "TimeStamp".ToLower())
                                                {
                                                    var date = DateTime.Now;
                                                    item = date.ToString(ModGlobal.TimeStamp);
                                                }
                                                else if (objTemplateInfo.datasourcetext.ToString().ToLower() == "DateStamp".ToLower())
                                                {
                                                    var date = DateTime.Now;
                                                    date = date.AddDays(ModGlobal.DateShift);
                                                    item = date.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                }
                                                else if (objTemplateInfo.datasourcetext.ToString().ToLower() == "PurchaseOrderLineItemRefFullName".ToLower() && objQbConfiguration.GetLabelConfigSettings("SubItemOfBarcode") == "1" && !String.IsNullOrEmpty(((ALLALIO.clsPurchaseOrderLine)objdatasource[i]).SubItemOf))
                                                {

                                                    // Only the full property name
                                                    // PurchaseOrderLineItemRefFullName triggers the
                                                    // sub-item substitution here.
                                                    item = ((ALLALIO.clsPurchaseOrderLine)objdatasource[i]).purchaseordercombineItem.ToString();
                                                }
                                                else
                                                {
                                                    // Any exactly named property is read from the
                                                    // current row. A null value becomes an empty Code
                                                    // and draws nothing.
                                                    item = datatypeeee.GetValue((ALLALIO.clsPurchaseOrderLine)objdatasource[i], null);
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                // The fallback order is datasourcetext, then
                                                // datasource, both upper-cased.
                                                item = string.Empty;
                                                try
                                                {
                                                    string itemname = string.Empty;
                                                    if (lobjDataExtension.ContainsKey(objTemplateInfo.datasourcetext.Trim().ToUpper()))
                                                    {
                                                        lobjDataExtension.TryGetValue(objTemplateInfo.datasourcetext.Trim().ToUpper(), out itemname);
                                                        item = itemname;
                                                    }
                                                    else if (lobjDataExtension.ContainsKey(objTemplateInfo.datasource.Trim().ToUpper()))
                                                    {
                                                        lobjDataExtension.TryGetValue(objTemplateInfo.datasource.Trim().ToUpper(), out itemname);
                                                        item = itemname;
                                                    }
                                                    else
                                                    {
                                                        item = string.Empty;
                                                    }
                                                }
                                                catch (Exception ex1)
                                                {
                                                    item = string.Empty;
                                                }
                                            }
                                        }


                                        // A sales price that parses is printed with two decimals
                                        // in the current culture: 1234.5 gives "1,234.50".
                                        if (objTemplateInfo.datasourcetext.ToLower() == "salesprice" && item != null)
                                        {
                                            // TryParse decides the format. A value such as "12
                                            // pcs" fails to parse and is encoded as it is.
                                            resultBool = double.TryParse(item.ToString(), out resultdouble);
                                            if (resultBool)
                                            {
                                                code39.Code = Convert.ToDouble(item.ToString()).ToString("N2"); ;
                                            }
                                            else
                                            {
                                                code39.Code = item != null ? item.ToString() : string.Empty;
                                            }
                                        }
                                        else
                                        {
                                            // Any other value is encoded as its text, and a null
                                            // value becomes an empty Code.
                                            code39.Code = item != null ? item.ToString() : string.Empty;
                                        }
                                    }
                                    // StartStopText false keeps the '*' start and stop characters
                                    // out of the printed text.
                                    code39.StartStopText = false;
                                    // Extended lets Barcode39 encode full ASCII, lower-case
                                    // letters included, by using pairs of Code 39 characters.
                                    code39.Extended = true;
                                    // The try covers the font, the alignment, image creation and
                                    // placement, so one bad setting drops only this Code 39 field.
                                    try
                                    {
                                        // An empty Code draws nothing for this field.
                                        if (code39.Code != null && code39.Code != string.Empty)
                                        {
                                            // A font size of 0, or barcharvisible "False", hides
                                            // the printed text.
                                            if (printFontSize == 0 || !Convert.ToBoolean(objTemplateInfo.barcharvisible))
                                                code39.Font = null;
                                            else
                                            {
                                                // A DataCharView of 0 or null selects the above-bar
                                                // baseline. Any other integer puts the text one font
                                                // size below the bars.
                                                if (Convert.ToInt32(objTemplateInfo.DataCharView) == 0)
                                                {
                                                    // The rounded font size is divided as integers: 10
                                                    // gives a baseline of -2, which puts the text above
                                                    // the bars.
                                                    code39.Baseline = Convert.ToSingle(-(Convert.ToInt32(printFontSize) / 4));
                                                }
                                                else
                                                {
                                                    // A size of 8 gives a baseline of 8, one font size
                                                    // below the bars.
                                                    code39.Baseline = Convert.ToSingle(printFontSize);
                                                }
                                                // DataCharAlign 0, 1 and 2 map to left, centre and
                                                // right; any other number centres.
                                                switch (Convert.ToInt32(objTemplateInfo.DataCharAlign))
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
                                                // The text line uses standard Helvetica with the
                                                // CP1252 encoding, not embedded. Characters outside
                                                // that code page cannot be encoded for this text
                                                // line.
                                                code39.Font = BaseFont.CreateFont(BaseFont.HELVETICA, BaseFont.CP1252, false);

                                                code39.Size = printFontSize;

                                            }
                                            // imgwidth is the narrowest bar width, unscaled, so a
                                            // longer code gives a wider image.
                                            code39.X = Convert.ToSingle(objTemplateInfo.imgwidth);
                                            // Bars and text are black. The image is built against
                                            // cb so that it can be placed on the same page.
                                            iTextSharp.text.Image img1 = code39.CreateImageWithBarcode(cb, iTextSharp.text.BaseColor.BLACK, iTextSharp.text.BaseColor.BLACK);

                                            // Only the height is forced.
                                            img1.ScaleAbsolute(img1.Width, (float)printImgHeight);
                                            // LabelAlign "1" centres as for Code 128.
                                            if (objTemplateInfo.LabelAlign == "1")
                                            {
                                                // Centring with LabelAlign "1" needs an orientation
                                                // that parses; otherwise the barcode is dropped.
                                                if (Convert.ToSingle(objTemplateInfo.orientation) == 0)
                                                {
                                                    // Code 39 grows wider with every character, so the
                                                    // centred start moves left as the value gets longer:
                                                    // a 200-wide image on a 384-wide page starts at x
                                                    // 92.
                                                    img1.SetAbsolutePosition(docWidth / 2 - (img1.Width / 2), newY);
                                                }
                                                else if (Convert.ToSingle(objTemplateInfo.orientation) == 90)
                                                {
                                                    img1.SetAbsolutePosition(newX, docHeight / 2 - (img1.Width / 2));
                                                }
                                                else if (Convert.ToSingle(objTemplateInfo.orientation) == 180)
                                                {
                                                    img1.SetAbsolutePosition(docWidth / 2 - (img1.Width / 2), newY);
                                                }
                                                else if (Convert.ToSingle(objTemplateInfo.orientation) == 270)
                                                {

                                                    img1.SetAbsolutePosition(newX, docHeight / 2 - (img1.Width / 2));
                                                }
                                                else
                                                {
                                                    img1.SetAbsolutePosition(newX, newY);
                                                }
                                            }
                                            else
                                            {
                                                img1.SetAbsolutePosition(newX, newY);
                                            }

                                            // Rotation is applied after placing, as for the other
                                            // barcodes.
                                            img1.RotationDegrees = objTemplateInfo.orientation != "" ? Convert.ToSingle(objTemplateInfo.orientation) : 0;
                                            cb.AddImage(img1);
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                    }
                                }
                            }
                            else
                            {
                                //Text
                                bool isclkdata = false;
                                // The two flags are set inside the row loop and never cleared.
                                // They depend only on this field and the settings, so every row
                                // sees the same values.
                                bool isDesccontains = false;

                                // The flags and the font variables are declared inside the field's
                                // branch, so every text field starts from false flags, Helvetica
                                // and black.
                                string fonttype = "Helvetica";



                                // FontType is a string code. Only the exact strings "0" to "13"
                                // select a face.
                                string fonttypemap = objTemplateInfo.FontType;
                                // A template without a FontType falls back to "0", which is
                                // Helvetica. A number outside 0 to 13 also gives Helvetica.
                                if (fonttypemap == null)
                                {
                                    fonttypemap = "0";
                                }


                                BaseColor fontcolor = BaseColor.BLACK; ;
                                // FontColor is matched as an exact string, so "01" or " 1" falls
                                // to black.
                                string fontcolormap = objTemplateInfo.FontColor;
                                // A template without a FontColor falls back to "0", which is
                                // black. A number outside 0 to 12 also gives black.
                                if (fontcolormap == null)
                                {
                                    fontcolormap = "0";
                                }

                                // These are the standard PDF Type 1 font names, which FontFactory
                                // resolves without any font files.
                                switch (fonttypemap)
                                {

                                    // Matching is by exact string: "01" or "1 " is not "1" and
                                    // gives plain Helvetica.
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
                                        // Symbol and ZapfDingbats carry their own glyph sets, so
                                        // ordinary letters come out as symbols in these two faces.
                                        fonttype = "Symbol";
                                        break;
                                    case "13":
                                        fonttype = "ZapfDingbats";

                                        break;

                                    default:
                                        fonttype = "Helvetica";
                                        break;
                                }

                                // Colours map by number. Any unlisted value, an empty string
                                // included, gives black.
                                switch (fontcolormap)
                                {

                                    case "0":
                                        fontcolor = BaseColor.BLACK;
                                        break;
                                    case "1":
                                        fontcolor = BaseColor.GREEN;
                                        break;
                                    case "2":
                                        // White text shows only where an earlier field has drawn
                                        // something dark beneath it, since nothing in this method
                                        // paints a label background.
                                        fontcolor = BaseColor.WHITE;
                                        break;
                                    case "3":
                                        fontcolor = BaseColor.MAGENTA;
                                        break;
                                    case "4":
                                        fontcolor = BaseColor.PINK;
                                        break;
                                    case "5":
                                        fontcolor = BaseColor.GRAY;
                                        break;
                                    case "6":
                                        fontcolor = BaseColor.BLUE;
                                        break;
                                    case "7":
                                        fontcolor = BaseColor.CYAN;
                                        break;
                                    case "8":
                                        fontcolor = BaseColor.DARK_GRAY;
                                        break;
                                    case "9":
                                        fontcolor = BaseColor.LIGHT_GRAY;
                                        break;
                                    case "10":
                                        fontcolor = BaseColor.ORANGE;
                                        break;
                                    case "11":
                                        fontcolor = BaseColor.RED;
                                        break;
                                    case "12":
                                        fontcolor = BaseColor.YELLOW;

                                        break;

                                    default:
                                        fontcolor = BaseColor.BLACK;
                                        break;
                                }

                                // The fill colour stays set on cb after EndText. Each text field
                                // sets its own colour before drawing, and barcodes pass explicit
                                // colours.
                                cb.SetColorFill(fontcolor);

                                // Everything until EndText must be a text operation. A PDF text
                                // object cannot contain image drawing, which is why images and
                                // barcodes are drawn in the other branches and never inside this
                                // block.
                                cb.BeginText();//To start writing the text

                                // printFontSize comes from fontsize and may be a decimal such as
                                // 9.5 here.
                                cb.SetFontAndSize(FontFactory.GetFont(fonttype).BaseFont, printFontSize);
                                // The text matrix starts at the field position. Each
                                // ShowTextAligned call below sets its own position and angle for
                                // the line it draws.
                                cb.SetTextMatrix(newX, newY);//overloaded method, that takes two parameters.  


                                // All rows are written inside this one text block. Apart from the
                                // line-break shifts below, every row is drawn at the same stored
                                // position.
                                for (int i = 0; i < objdatasource.Count; i++)
                                {
                                    string item1 = String.Empty;
                                    // A new builder for each row means each row's delimited value
                                    // is built from scratch and drawn before the next row's.
                                    StringBuilder result = new StringBuilder();
                                    // Delimited text follows the barcode token rules. Text fields
                                    // also know PurchaseOrderLineDesc, SalesDesc and PrintLblQty,
                                    // but have no sales-price or sub-item cases.
                                    if (!string.IsNullOrEmpty(objTemplateInfo.delimiter))
                                    {
                                       
                                        to = new List<string>();
                                        // count1 restarts for each row, as in the barcode
                                        // branches.
                                        var count1 = 0;
                                        string delimitervalue = objTemplateInfo.delimiter;
                                        // "~" inside datasource also separates tokens.
                                        string datasourceValue = objTemplateInfo.datasource.Replace(objTemplateInfo.delimiter, "~");

                                        to = datasourceValue.Split('~').ToList();



                                        // Each token adds at most one value to the row's text, in
                                        // datasource order.
                                        foreach (string firstloop in to)
                                        {

                                            // The trimmed token is used for the property and the
                                            // raw token for the marker tests.
                                            PropertyInfo datatypeeee = objType.GetProperty(firstloop.ToString().Replace(System.Environment.NewLine, string.Empty).Trim());
                                            // This try covers every marker and property read, the
                                            // description trimming included, so any failure there
                                            // sends the token to the key lookup.
                                            try
                                            {
                                                // testdata is used unchanged for every row.
                                                if (firstloop.ToString().ToLower() == "static")
                                                {
                                                    item = objTemplateInfo.testdata.ToString();
                                                }
                                                else if (firstloop.ToString().ToLower() == "Static1".ToLower())
                                                {
                                                    string datasourceValueText = objTemplateInfo.datasourcetext.Replace(objTemplateInfo.delimiter, "~");

                                                    List<string> datasourceListText = datasourceValueText.Split('~').ToList();

                                                    int countT = 0;
                                                    foreach (var tv in datasourceListText)
                                                    {
                                                        string[] parts = tv.Split('∬');

                                                        if (parts.Length > 1)
                                                        {
                                                            if (countT == count1)
                                                            {
                                                                item = parts[1];
                                                                count1++;
                                                                break;
                                                            }
                                                            else
                                                            {
                                                                countT++;
                                                            }
                                                        }
                                                    }
                                                }
                                                else if (firstloop.ToString() == "PurchaseOrderLineDesc" && EditDesc != null)
                                                {
                                                    // EditDesc, when given, replaces the row's
                                                    // description. The token must be exactly
                                                    // "PurchaseOrderLineDesc" for that; any other casing
                                                    // falls to the next branch, which reads the row
                                                    // property instead.
                                                    if (objTemplateInfo.trimTextValue != null && objTemplateInfo.trimTextValue != "")
                                                    {
                                                        // strInput is the first marker, and the test above
                                                        // has already ensured it is not empty.
                                                        var strInput = objTemplateInfo.trimTextValue;
                                                        // A null second marker becomes an empty string,
                                                        // which the later test treats as no second marker.
                                                        var strInput1 = objTemplateInfo.trimTextValue1 != null ? objTemplateInfo.trimTextValue1 : "";
                                                        // printOption is compared case-sensitively, so
                                                        // "TrimAfter" selects neither trim and prints the
                                                        // whole text.
                                                        var printOption = objTemplateInfo.trimSelection;
                                                        string[] isTrimContentas = { strInput};
                                                        // The text is split on the whole marker. "Blue
                                                        // Widget | Size L" split on " | " gives "Size L" for
                                                        // trimafter and "Blue Widget" for trimbefore. With
                                                        // the marker present twice, "A | B | C" gives only
                                                        // "B" for trimafter.
                                                        string[] arrSplits = EditDesc.ToString().Split(isTrimContentas, StringSplitOptions.None);
                                                        // More than one part means the first marker occurs
                                                        // at least once. A marker at the very start gives an
                                                        // empty first part, so trimbefore then prints
                                                        // nothing.
                                                        if (arrSplits.Count() > 1)
                                                        {
                                                            // Any trimSelection other than "trimafter" or
                                                            // "trimbefore", null included, prints the whole
                                                            // description. The match is case-sensitive.
                                                            if (printOption == "trimafter")
                                                            {
                                                                // A marker at the very end gives an empty second
                                                                // part: "Widget | " split on " | " yields "" for
                                                                // trimafter, which the join then skips.
                                                                item = arrSplits[1].ToString();
                                                            }
                                                            else if (printOption == "trimbefore")
                                                            {
                                                                // trimbefore keeps everything before the first
                                                                // occurrence: "A | B | C" gives "A".
                                                                item = arrSplits[0].ToString();
                                                            }
                                                            else
                                                            {
                                                                item = EditDesc.ToString();
                                                            }
                                                        }
                                                        else if(strInput1 != "")
                                                        {
                                                            // The second marker is tried only when the first
                                                            // does not occur at all. If neither occurs, the
                                                            // whole text prints.
                                                            string[] isTrimContentas1 = { strInput1 };
                                                            // The second marker is applied to the whole text,
                                                            // not to any part left by the first.
                                                            string[] arrSplits1 = EditDesc.ToString().Split(isTrimContentas1, StringSplitOptions.None);
                                                            if (arrSplits1.Count() > 1)
                                                            {
                                                                if (printOption == "trimafter")
                                                                {
                                                                    item = arrSplits1[1].ToString();
                                                                }
                                                                else if (printOption == "trimbefore")
                                                                {
                                                                    item = arrSplits1[0].ToString();
                                                                }
                                                                else
                                                                {
                                                                    item = EditDesc.ToString();
                                                                }
                                                            }
                                                            else
                                                            {
                                                                item = EditDesc.ToString();
                                                            }
                                                        }

                                                        else
                                                        {
                                                            item = EditDesc.ToString();
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // Without a first marker set, trimTextValue1 is
                                                        // never consulted.
                                                        item = EditDesc.ToString();
                                                    }
                                                }
                                                else if (firstloop.ToString().ToLower() == "PurchaseOrderLineDesc".ToLower())
                                                {
                                                    
                                                    // Without EditDesc, the row's own description is
                                                    // read and trimmed by the same rules. When a marker
                                                    // is set, a null or empty description prints
                                                    // nothing.
                                                    var poDesc = datatypeeee.GetValue((ALLALIO.clsPurchaseOrderLine)objdatasource[i], null);
                                                    // Whether a marker is set is checked before the
                                                    // description is used. With no marker, a null
                                                    // description throws at ToString and the token is
                                                    // looked up as a key.
                                                    if (objTemplateInfo.trimTextValue != null && objTemplateInfo.trimTextValue != "")
                                                    {
                                                        var strInput = objTemplateInfo.trimTextValue;
                                                        var strInput1 = objTemplateInfo.trimTextValue1 != null ? objTemplateInfo.trimTextValue1 : "";
                                                        var printOption = objTemplateInfo.trimSelection;
                                                        string[] isTrimContentas = { strInput };

                                                        if (poDesc != null && poDesc != "")
                                                        {
                                                            // The description is split as EditDesc is: by the
                                                            // whole marker, keeping empty parts.
                                                            string[] arrSplits = poDesc.ToString().Split(isTrimContentas, StringSplitOptions.None);
                                                            if (arrSplits.Count() > 1)
                                                            {
                                                                if (printOption == "trimafter")
                                                                {
                                                                    item = arrSplits[1].ToString();
                                                                }
                                                                else if (printOption == "trimbefore")
                                                                {
                                                                    item = arrSplits[0].ToString();
                                                                }
                                                                else
                                                                {
                                                                    item = poDesc.ToString();
                                                                }
                                                            }
                                                            else if (strInput1 != "")
                                                            {
                                                                string[] isTrimContentas1 = { strInput1 };
                                                               
                                                                string[] arrSplits1 = poDesc.ToString().Split(isTrimContentas1, StringSplitOptions.None);
                                                                if (arrSplits1.Count() > 1)
                                                                {
                                                                    if (printOption == "trimafter")
                                                                    {
                                                                        item = arrSplits1[1].ToString();
                                                                    }
                                                                    else if (printOption == "trimbefore")
                                                                    {
                                                                        item = arrSplits1[0].ToString();
                                                                    }
                                                                    else
                                                                    {
                                                                        item = poDesc.ToString();
                                                                    }
                                                                }
                                                                
                                                                else
                                                                {
                                                                    item = poDesc.ToString();
                                                                }
                                                            }

                                                            else
                                                            {
                                                                item = poDesc.ToString();
                                                            }
                                                        }
                                                        else
                                                        {
                                                            // An empty value is then skipped by the join along
                                                            // with its delimiter.
                                                            item = "";
                                                        }
                                                    }
                                                    else
                                                    {
                                                        item = poDesc.ToString();
                                                    }
                                                }
                                                else if (firstloop.ToString().ToLower() == "SalesDesc".ToLower())
                                                {
                                                    // SalesDesc is trimmed exactly like the order-line
                                                    // description, from the row's value.
                                                    var salesDesc = datatypeeee.GetValue((ALLALIO.clsPurchaseOrderLine)objdatasource[i], null);
                                                    // SalesDesc uses the same order as the order-line
                                                    // description: first marker, then second marker,
                                                    // then the whole text.
                                                    if (objTemplateInfo.trimTextValue != null && objTemplateInfo.trimTextValue != "")
                                                    {
                                                        var strInput = objTemplateInfo.trimTextValue;
                                                        var strInput1 = objTemplateInfo.trimTextValue1 != null ? objTemplateInfo.trimTextValue1 : "";
                                                        var printOption = objTemplateInfo.trimSelection;
                                                        string[] isTrimContentas = { strInput };

                                                        if (salesDesc != null && salesDesc != "")
                                                        {
                                                            string[] arrSplits = salesDesc.ToString().Split(isTrimContentas, StringSplitOptions.None);
                                                            if (arrSplits.Count() > 1)
                                                            {
                                                                if (printOption == "trimafter")
                                                                {
                                                                    item = arrSplits[1].ToString();
                                                                }
                                                                else if (printOption == "trimbefore")
                                                                {
                                                                    item = arrSplits[0].ToString();
                                                                }
                                                                else
                                                                {
                                                                    item = salesDesc.ToString();
                                                                }
                                                            }
                                                            else if (strInput1 != "")
                                                            {
                                                                string[] isTrimContentas1 = { strInput1 };

                                                                string[] arrSplits1 = salesDesc.ToString().Split(isTrimContentas1, StringSplitOptions.None);
                                                                if (arrSplits1.Count() > 1)
                                                                {
                                                                    if (printOption == "trimafter")
                                                                    {
                                                                        item = arrSplits1[1].ToString();
                                                                    }
                                                                    else if (printOption == "trimbefore")
                                                                    {
                                                                        item = arrSplits1[0].ToString();
                                                                    }
                                                                    else
                                                                    {
                                                                        item = salesDesc.ToString();
                                                                    }
                                                                }
                                                              
                                                                else
                                                                {
                                                                    item = salesDesc.ToString();
                                                                }
                                                            }

                                                            else
                                                            {
                                                                item = salesDesc.ToString();
                                                            }

                                                            
                                                        }
                                                        else
                                                        {
                                                            item = "";
                                                        }
                                                    }
                                                    else
                                                    {
                                                        item = salesDesc.ToString();
                                                    }
                                                }
                                                else if (firstloop.ToString().ToLower() == "PrintLblQty".ToLower())
                                                {
                                                    // PrintLblQty prints the number of identical copies
                                                    // passed in, not a row value.
                                                    item = Convert.ToInt32(IdenticalCopyofLabel);
                                                }
                                                else if (firstloop.ToString().ToLower() == "TimeStamp".ToLower())
                                                {

                                                    var date = DateTime.Now;
                                                    // Each row reads the clock on its own, so rows drawn
                                                    // a moment apart can show different stamps.
                                                    item = date.ToString(ModGlobal.TimeStamp);
                                                }
                                                else if (firstloop.ToString().ToLower() == "DateStamp".ToLower())
                                                {

                                                    var date = DateTime.Now;
                                                    date = date.AddDays(ModGlobal.DateShift);
                                                    item = date.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                }
                                                else
                                                {
                                                    // A token naming a property exactly is read from the
                                                    // current row. Its value becomes text only when it
                                                    // is appended.
                                                    item = datatypeeee.GetValue((ALLALIO.clsPurchaseOrderLine)objdatasource[i], null);
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                // Text fields fall back only to the token's own
                                                // upper-cased name, never to the whole datasource
                                                // string.
                                                item = string.Empty;
                                                try
                                                {
                                                    string itemname = string.Empty;
                                                    // The token is trimmed and upper-cased for the key,
                                                    // so " Bin " finds an entry stored under "BIN".
                                                    if (lobjDataExtension.ContainsKey(firstloop.Trim().ToUpper()))
                                                    {
                                                        lobjDataExtension.TryGetValue(firstloop.Trim().ToUpper(), out itemname);
                                                        item = itemname;
                                                    }
                                                    else if (lobjDataExtension.ContainsKey(firstloop.Trim().ToUpper()))
                                                    {
                                                        lobjDataExtension.TryGetValue(firstloop.Trim().ToUpper(), out itemname);
                                                        item = itemname;
                                                    }
                                                    else
                                                    {
                                                        item = string.Empty;
                                                    }
                                                }
                                                catch (Exception ex1)
                                                {
                                                    item = string.Empty;
                                                }
                                            }

                                            // Empty values are skipped together with their
                                            // delimiter.
                                            if (!String.IsNullOrEmpty(Convert.ToString(item)))
                                            {
                                                result.Append(item);
                                                result.Append(delimitervalue);
                                            }
                                        }
                                        if (result.Length != 0)
                                        {
                                            // The length check guarantees the trailing delimiter
                                            // is there to remove.
                                            item = result.ToString().Remove(result.Length - objTemplateInfo.delimiter.Length, objTemplateInfo.delimiter.Length);

                                            // "∬∬" is dropped and "--" becomes a space, across the
                                            // joined text.
                                            item = item.ToString().Replace("∬∬", "");
                                            item = item.ToString().Replace("--", " ");
                                        }

                                    }
                                    else
                                    {
                                        // Without a delimiter, datasourcetext names a single
                                        // value.
                                        PropertyInfo datatypeeee = objType.GetProperty(objTemplateInfo.datasourcetext.ToString().Replace(System.Environment.NewLine, string.Empty).Trim());
                                        // The undelimited chain checks static, the EditDesc case,
                                        // the two descriptions, PrintLblQty, the two stamps and
                                        // salesprice, and then reads a property.
                                        try
                                        {
                                            // "static" prints testdata unchanged.
                                            if (objTemplateInfo.datasourcetext.ToString().ToLower() == "static")
                                            {
                                                item = objTemplateInfo.testdata.ToString();
                                            }
                                            else if (objTemplateInfo.datasourcetext.ToString() == "PurchaseOrderLineDesc" && EditDesc != null)
                                            {
                                                // This follows the same EditDesc rules as the
                                                // delimited form: exact name, first marker, then
                                                // second marker, then the whole text.
                                                if (objTemplateInfo.trimTextValue != null && objTemplateInfo.trimTextValue != "")
                                                {
                                                    // The EditDesc trimming rules here match the
                                                    // delimited form, and strInput is known to be
                                                    // non-empty at this point.
                                                    var strInput = objTemplateInfo.trimTextValue;
                                                    var strInput1 = objTemplateInfo.trimTextValue1 != null ? objTemplateInfo.trimTextValue1 : "";
                                                    var printOption = objTemplateInfo.trimSelection;
                                                    string[] isTrimContentas = { strInput };
                                                    string[] arrSplits = EditDesc.ToString().Split(isTrimContentas, StringSplitOptions.None);
                                                    if (arrSplits.Count() > 1)
                                                    {
                                                        if (printOption == "trimafter")
                                                        {
                                                            item = arrSplits[1].ToString();
                                                        }
                                                        else if (printOption == "trimbefore")
                                                        {
                                                            item = arrSplits[0].ToString();
                                                        }
                                                        else
                                                        {
                                                            item = EditDesc.ToString();
                                                        }
                                                    }

                                                    else if (strInput1 != "")
                                                    {
                                                        string[] isTrimContentas1 = { strInput1 };

                                                        string[] arrSplits1 = EditDesc.ToString().Split(isTrimContentas1, StringSplitOptions.None);
                                                        if (arrSplits1.Count() > 1)
                                                        {
                                                            if (printOption == "trimafter")
                                                            {
                                                                item = arrSplits1[1].ToString();
                                                            }
                                                            else if (printOption == "trimbefore")
                                                            {
                                                                item = arrSplits1[0].ToString();
                                                            }
                                                            else
                                                            {
                                                                item = EditDesc.ToString();
                                                            }
                                                        }
                                                      
                                                        else
                                                        {
                                                            item = EditDesc.ToString();
                                                        }
                                                    }
                                                    else
                                                    {
                                                        item = EditDesc.ToString();
                                                    }

                                                }
                                                else
                                                {
                                                    item = EditDesc.ToString();
                                                }
                                            }
                                            else if (objTemplateInfo.datasourcetext.ToString().ToLower() == "PurchaseOrderLineDesc".ToLower())
                                            {
                                                // The row's description is trimmed when a marker is
                                                // set, and nothing prints for a null or empty value.
                                                var poDesc = datatypeeee.GetValue((ALLALIO.clsPurchaseOrderLine)objdatasource[i], null);
                                                // With a marker set, a null or empty description
                                                // prints nothing. Without one, a null description
                                                // throws at ToString and goes to the fallback.
                                                if (objTemplateInfo.trimTextValue != null && objTemplateInfo.trimTextValue != "")
                                                {
                                                    var strInput = objTemplateInfo.trimTextValue;
                                                    var strInput1 = objTemplateInfo.trimTextValue1 != null ? objTemplateInfo.trimTextValue1 : "";
                                                    var printOption = objTemplateInfo.trimSelection;
                                                    string[] isTrimContentas = { strInput };

                                                    if (poDesc != null && poDesc != "")
                                                    {
                                                        string[] arrSplits = poDesc.ToString().Split(isTrimContentas, StringSplitOptions.None);
                                                        if (arrSplits.Count() > 1)
                                                        {
                                                            if (printOption == "trimafter")
                                                            {
                                                                item = arrSplits[1].ToString();
                                                            }
                                                            else if (printOption == "trimbefore")
                                                            {
                                                                item = arrSplits[0].ToString();
                                                            }
                                                            else
                                                            {
                                                                item = poDesc.ToString();
                                                            }
                                                        }

                                                        else if (strInput1 != "")
                                                        {
                                                            string[] isTrimContentas1 = { strInput1 };

                                                            string[] arrSplits1 = poDesc.ToString().Split(isTrimContentas1, StringSplitOptions.None);
                                                            if (arrSplits1.Count() > 1)
                                                            {
                                                                if (printOption == "trimafter")
                                                                {
                                                                    item = arrSplits1[1].ToString();
                                                                }
                                                                else if (printOption == "trimbefore")
                                                                {
                                                                    item = arrSplits1[0].ToString();
                                                                }
                                                                else
                                                                {
                                                                    item = poDesc.ToString();
                                                                }
                                                            }
                                                          
                                                            else
                                                            {
                                                                item = poDesc.ToString();
                                                            }
                                                        }
                                                        else
                                                        {
                                                            item = poDesc.ToString();
                                                        }
                                                    }
                                                    else
                                                    {
                                                        item = "";
                                                    }
                                                }
                                                else
                                                {
                                                    item = poDesc.ToString();
                                                }

                                            }
                                            else if (objTemplateInfo.datasourcetext.ToString().ToLower() == "SalesDesc".ToLower())
                                            {
                                                // SalesDesc is trimmed in the same way.
                                                var salesDesc = datatypeeee.GetValue((ALLALIO.clsPurchaseOrderLine)objdatasource[i], null);
                                                // SalesDesc follows the same marker order as the
                                                // order-line description.
                                                if (objTemplateInfo.trimTextValue != null && objTemplateInfo.trimTextValue != "")
                                                {
                                                    var strInput = objTemplateInfo.trimTextValue;
                                                    var strInput1 = objTemplateInfo.trimTextValue1 != null ? objTemplateInfo.trimTextValue1 : "";
                                                    var printOption = objTemplateInfo.trimSelection;
                                                    string[] isTrimContentas = { strInput };

                                                    if (salesDesc != null && salesDesc != "")
                                                    {
                                                        string[] arrSplits = salesDesc.ToString().Split(isTrimContentas, StringSplitOptions.None);
                                                        if (arrSplits.Count() > 1)
                                                        {
                                                            if (printOption == "trimafter")
                                                            {
                                                                item = arrSplits[1].ToString();
                                                            }
                                                            else if (printOption == "trimbefore")
                                                            {
                                                                item = arrSplits[0].ToString();
                                                            }
                                                            else
                                                            {
                                                                item = salesDesc.ToString();
                                                            }
                                                        }

                                                        else if (strInput1 != "")
                                                        {
                                                            string[] isTrimContentas1 = { strInput1 };

                                                            string[] arrSplits1 = salesDesc.ToString().Split(isTrimContentas1, StringSplitOptions.None);
                                                            if (arrSplits1.Count() > 1)
                                                            {
                                                                if (printOption == "trimafter")
                                                                {
                                                                    item = arrSplits1[1].ToString();
                                                                }
                                                                else if (printOption == "trimbefore")
                                                                {
                                                                    item = arrSplits1[0].ToString();
                                                                }
                                                                else
                                                                {
                                                                    item = salesDesc.ToString();
                                                                }
                                                            }

                                                            else
                                                            {
                                                                item = salesDesc.ToString();
                                                            }
                                                        }
                                                        else
                                                        {
                                                            item = salesDesc.ToString();
                                                        }
                                                    }
                                                    else
                                                    {
                                                        item = "";
                                                    }
                                                }
                                                else
                                                {
                                                    item = salesDesc.ToString();
                                                }
                                            }
                                            else if (objTemplateInfo.datasourcetext.ToString().ToLower() == "PrintLblQty".ToLower())
                                            {
                                                // PrintLblQty prints IdenticalCopyofLabel.
                                                item = Convert.ToInt32(IdenticalCopyofLabel);
                                            }
                                            else if (objTemplateInfo.datasourcetext.ToString().ToLower() == "TimeStamp".ToLower())
                                            {

                                                // The clock is read for each row, as in the barcode
                                                // branches.
                                                var date = DateTime.Now;
                                                item = date.ToString(ModGlobal.TimeStamp);
                                            }
                                            else if (objTemplateInfo.datasourcetext.ToString().ToLower() == "DateStamp".ToLower())
                                            {

                                                var date = DateTime.Now;
                                                date = date.AddDays(ModGlobal.DateShift);
                                                item = date.ToString(Convert.ToString(ModGlobal.DataStamp));
                                            }
                                            else if (objTemplateInfo.datasourcetext.ToLower() == "salesprice")
                                            {
                                                // A sales price that parses becomes two decimals in
                                                // the current culture.
                                                item = datatypeeee.GetValue((ALLALIO.clsPurchaseOrderLine)objdatasource[i], null);
                                                // A null price throws at ToString and goes to the
                                                // fallback. Any other value is parsed with the
                                                // current culture's number rules.
                                                resultBool = double.TryParse(item.ToString(), out resultdouble);
                                                if (resultBool)
                                                {
                                                    // A parsed 1234.5 prints as "1,234.50" under en-US;
                                                    // other cultures use their own separators.
                                                    item = Convert.ToDouble(item.ToString()).ToString("N2");
                                                }
                                                else
                                                {
                                                    item = item.ToString();
                                                }
                                            }
                                            else
                                            {
                                                item = datatypeeee.GetValue((ALLALIO.clsPurchaseOrderLine)objdatasource[i], null);
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            // The fallback order is datasourcetext, then
                                            // datasource, both trimmed and upper-cased.
                                            item = string.Empty;
                                            try
                                            {
                                                string itemname = string.Empty;
                                                if (lobjDataExtension.ContainsKey(objTemplateInfo.datasourcetext.Trim().ToUpper()))
                                                {
                                                    lobjDataExtension.TryGetValue(objTemplateInfo.datasourcetext.Trim().ToUpper(), out itemname);
                                                    item = itemname;
                                                }
                                                else if (lobjDataExtension.ContainsKey(objTemplateInfo.datasource.Trim().ToUpper()))
                                                {
                                                    lobjDataExtension.TryGetValue(objTemplateInfo.datasource.Trim().ToUpper(), out itemname);
                                                    item = itemname;
                                                }
                                                else
                                                {
                                                    item = string.Empty;
                                                }
                                            }
                                            catch (Exception ex1)
                                            {
                                                item = string.Empty;
                                            }
                                        }
                                    }

                                  

                                    // A datasource or datasourcetext containing "desc" in any
                                    // case, such as PurchaseOrderLineDesc or SalesDesc, counts as
                                    // a description for the line-break path.
                                    if (objTemplateInfo.datasource.ToString().ToLower().Contains("desc") || objTemplateInfo.datasourcetext.ToString().ToLower().Contains("desc"))
                                    {
                                        isDesccontains = true;
                                    }

                                    // LineBreakEnable "1" allows the line-break path. The setting
                                    // is read again for each row.
                                    if (objQbConfiguration.GetLabelConfigSettings("LineBreakEnable").ToString() == "1")
                                    {
                                        isclkdata = true;
                                    }


                                    // From here on, item is never null.
                                    if (item == null)
                                    {
                                        // Replacing null with an empty string lets every layout
                                        // below call ToString on item without a check. An empty
                                        // value then draws nothing visible.
                                        item = "";
                                    }

                                    // The layout is chosen in this order. A positive wordwrap
                                    // wraps the text. Otherwise, a description containing "\n"
                                    // with line breaks enabled is split at its own breaks.
                                    // Otherwise, a positive orientation goes through the wrap
                                    // layout. Otherwise, one line is drawn. There is no try around
                                    // this drawing, so a wordwrap that does not parse as an
                                    // integer ends the whole label.
                                    if (Convert.ToInt32(objTemplateInfo.wordwrap) > 0 && item != null)
                                    {
                                        // testdata is wrapped the same way only so it can be
                                        // measured for centring; the printed lines come from item.
                                        string vargetdata = WordWrap(item.ToString(), Convert.ToInt32(objTemplateInfo.wordwrap), printFontSize);
                                        string vargettestdata1 = string.Empty;
                                        // testdata must be non-null for every wrapped field. A
                                        // null throws at ToString here, outside any try, and ends
                                        // the label.
                                        vargettestdata1 = WordWrap(objTemplateInfo.testdata.ToString(), Convert.ToInt32(objTemplateInfo.wordwrap), printFontSize);
                                        // Lines are taken as separated by "\r\n", so a bare "\n"
                                        // stays inside a line.
                                        string[] chkReplacedDataLength = vargetdata.Split(new[] { "\r\n" }, StringSplitOptions.None);
                                        // Only 0, 30, 45, 60, 90, 180, 270 and 360 degrees are
                                        // handled; any other angle draws nothing for this field.
                                        if (Convert.ToSingle(objTemplateInfo.orientation) == 30)
                                        {
                                            xp = 0; yp = 0;
                                            foreach (string tmpwrapresult in chkReplacedDataLength)
                                            {
                                                if (!string.IsNullOrWhiteSpace(tmpwrapresult))
                                                {
                                                    // textAlign 0, 1 and 2 go straight to
                                                    // ShowTextAligned as left, centre and right. Blank
                                                    // or 3 becomes left.
                                                    cb.ShowTextAligned(
                                                    !string.IsNullOrWhiteSpace(objTemplateInfo.textAlign) ? Convert.ToInt16(objTemplateInfo.textAlign) != 3 ? Convert.ToInt16(objTemplateInfo.textAlign) : PdfContentByte.ALIGN_LEFT : PdfContentByte.ALIGN_LEFT, tmpwrapresult,
                                                    newX + xp, newY - yp, objTemplateInfo.orientation != "" ? Convert.ToSingle(objTemplateInfo.orientation) : 0);
                                                }
                                                // The offsets grow even for blank lines, so an empty
                                                // line still leaves a gap. At 30°, three lines from
                                                // (100, 200) start at (100, 200), (105, 192) and
                                                // (110, 184); the steps do not depend on font size.
                                                xp += 5; yp += 8;
                                            }
                                        }
                                        else if (Convert.ToSingle(objTemplateInfo.orientation) == 60)
                                        {
                                            // At 60°, a first line at (100, 200) is followed by a
                                            // second line at (108, 194).
                                            xp = 0; yp = 0;
                                            foreach (string tmpwrapresult in chkReplacedDataLength)
                                            {
                                                if (!string.IsNullOrWhiteSpace(tmpwrapresult))
                                                {
                                                    cb.ShowTextAligned(
                                                  !string.IsNullOrWhiteSpace(objTemplateInfo.textAlign) ? Convert.ToInt16(objTemplateInfo.textAlign) != 3 ? Convert.ToInt16(objTemplateInfo.textAlign) : PdfContentByte.ALIGN_LEFT : PdfContentByte.ALIGN_LEFT,
                                                      tmpwrapresult, newX + xp, newY - yp, objTemplateInfo.orientation != "" ? Convert.ToSingle(objTemplateInfo.orientation) : 0);
                                                }

                                                // At 60° each line moves 8 right and 6 down,
                                                // whatever the font size.
                                                xp += 8; yp += 6;
                                            }
                                        }
                                        else if (Convert.ToSingle(objTemplateInfo.orientation) == 90)
                                        {
                                            // At 90° the lines run upward and stack to the right.
                                            // The first starts one font size right of newX, and
                                            // each further line adds another font size. fontsize
                                            // must be an integer string here, since
                                            // Convert.ToInt16 rejects "10.5".
                                            xp = Convert.ToInt16(objTemplateInfo.fontsize); yp = 0;
                                            // A blank textAlign skips the centring blocks and
                                            // falls to the last block, which draws left-aligned at
                                            // the anchor.
                                            if (!string.IsNullOrWhiteSpace(objTemplateInfo.textAlign))
                                            {
                                                // textAlign must parse as a 16-bit integer here. A
                                                // value such as "center" throws outside any try and
                                                // ends the label.
                                                if (Convert.ToInt16(objTemplateInfo.textAlign) == 3)
                                                {
                                                    // textAlign 3 centres each line on the page height
                                                    // and ignores newY.
                                                    foreach (string tmpwrapresult in chkReplacedDataLength)
                                                    {
                                                        // Each line is centred on the page height. On a
                                                        // 288-high page the middle of every rotated line is
                                                        // at y 144.
                                                        if (!string.IsNullOrWhiteSpace(tmpwrapresult))
                                                        {
                                                            { cb.ShowTextAligned(1, tmpwrapresult, newX + xp, docHeight / 2, 90); }
                                                        }
                                                        xp += Convert.ToInt32(objTemplateInfo.fontsize); yp += 0;
                                                    }
                                                }
                                                else if (!string.IsNullOrWhiteSpace(objTemplateInfo.LabelAlign) && Convert.ToInt16(objTemplateInfo.LabelAlign) == 1)
                                                {
                                                    // LabelAlign 1 centres the block by a measured
                                                    // width. The testdata text is measured, not the
                                                    // value being printed. It is measured with GDI+
                                                    // Arial Bold at the print size on a new Form,
                                                    // whatever PDF font was chosen, so the centring
                                                    // matches the printed text only as far as their
                                                    // widths agree.
                                                    Form newform = new Form();
                                                    // CreateGraphics on the form, which is never shown,
                                                    // gives a screen Graphics. MeasureString therefore
                                                    // reports the width in screen pixels, and the code
                                                    // treats that number as page units.
                                                    Graphics graphics = newform.CreateGraphics();
                                                    System.Drawing.Font font = new System.Drawing.Font("Arial", printFontSize, System.Drawing.FontStyle.Bold);
                                                    // MeasureString lays the wrapped testdata out as a
                                                    // block. With several lines, the width is that of
                                                    // the widest line.
                                                    Size size = graphics.MeasureString(vargettestdata1.ToString(), font).ToSize();
                                                    // The font, graphics and form are disposed straight
                                                    // after measuring, so each measurement releases its
                                                    // GDI handles before drawing goes on.
                                                    font.Dispose();
                                                    graphics.Dispose();
                                                    newform.Dispose();
                                                    // ToSize truncates, and Width / 2 is integer
                                                    // division, so a measured width of 121.7 gives 121
                                                    // and then 60. On a page 288 units high the rotated
                                                    // lines then start at y 84.
                                                    float half = size.Width / 2;
                                                    // The start is half the measured width below the
                                                    // page's vertical centre, because text at 90° runs
                                                    // upward from there.
                                                    half = docHeight / 2 - half;
                                                    // Every line uses the same computed start y, so with
                                                    // centring all lines of the block start at the same
                                                    // height and stack only sideways.
                                                    foreach (string tmpwrapresult in chkReplacedDataLength)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(tmpwrapresult))
                                                        {
                                                            { cb.ShowTextAligned(0, tmpwrapresult, newX + xp, half, 90); }
                                                        }
                                                        xp += Convert.ToInt32(objTemplateInfo.fontsize); yp += 0;
                                                    }
                                                }
                                            }
                                            // LabelAlign 0 with textAlign 1 centres around the
                                            // stored point. newY is taken as the start, and half
                                            // the measured width of testdata is added: newY 50
                                            // with a width of 80 gives a centre at 90.
                                            if (!string.IsNullOrWhiteSpace(objTemplateInfo.textAlign) && !string.IsNullOrWhiteSpace(objTemplateInfo.LabelAlign) && Convert.ToInt16(objTemplateInfo.LabelAlign) == 0 && Convert.ToInt16(objTemplateInfo.textAlign) == 1)
                                            {
                                                // Both LabelAlign and textAlign must parse as 16-bit
                                                // integers for this test. A value that does not
                                                // parse ends the label.
                                                Form newform = new Form();
                                                Graphics graphics = newform.CreateGraphics();
                                                System.Drawing.Font font = new System.Drawing.Font("Arial", printFontSize, System.Drawing.FontStyle.Bold);
                                                Size size = graphics.MeasureString(vargettestdata1.ToString(), font).ToSize();
                                                font.Dispose();
                                                graphics.Dispose();
                                                newform.Dispose();
                                                // Integer division halves the truncated width: a
                                                // measured 80.9 becomes 80 and then 40.
                                                float half = size.Width / 2;
                                                half = newY + half;
                                                // Centred alignment at newY plus half the width
                                                // keeps the middle of each line at the same height.
                                                foreach (string tmpwrapresult in chkReplacedDataLength)
                                                {
                                                    if (!string.IsNullOrWhiteSpace(tmpwrapresult))
                                                    {
                                                        { cb.ShowTextAligned(1, tmpwrapresult, newX + xp, half, 90); }
                                                    }
                                                    xp += Convert.ToInt32(objTemplateInfo.fontsize); yp += 0;
                                                }
                                            }
                                            // Exactly one of the three blocks draws the lines for
                                            // a given textAlign and LabelAlign. The first covers
                                            // textAlign 3 or LabelAlign 1. The second covers
                                            // LabelAlign 0 with textAlign 1. This one covers
                                            // everything else, so xp carrying over between blocks
                                            // never matters.
                                            if (string.IsNullOrWhiteSpace(objTemplateInfo.textAlign) || (Convert.ToInt16(objTemplateInfo.textAlign) != 3 && ((string.IsNullOrWhiteSpace(objTemplateInfo.LabelAlign) || Convert.ToInt16(objTemplateInfo.LabelAlign) != 1) && Convert.ToInt16(objTemplateInfo.textAlign) != 1)))
                                            {
                                                // Here textAlign 0 or 2 is passed straight through
                                                // as left or right alignment about the anchor.
                                                foreach (string tmpwrapresult in chkReplacedDataLength)
                                                {
                                                    if (!string.IsNullOrWhiteSpace(tmpwrapresult))
                                                    {
                                                        // yp stays 0 at 90°, so every line shares newY and
                                                        // only x steps.
                                                        cb.ShowTextAligned(
                                                        !string.IsNullOrWhiteSpace(objTemplateInfo.textAlign) ? Convert.ToInt16(objTemplateInfo.textAlign) != 3 ? Convert.ToInt16(objTemplateInfo.textAlign) : PdfContentByte.ALIGN_LEFT : PdfContentByte.ALIGN_LEFT,
                                                      tmpwrapresult, newX + xp, newY + yp, objTemplateInfo.orientation != "" ? Convert.ToSingle(objTemplateInfo.orientation) : 0);
                                                    }
                                                    xp += Convert.ToInt32(objTemplateInfo.fontsize); yp += 0;
                                                }
                                            }
                                        }
                                        else if (Convert.ToSingle(objTemplateInfo.orientation) == 180)
                                        {
                                            // At 180° the text is upside down. xp -2 moves the
                                            // lines 2 units left, and each line moves one font
                                            // size down.
                                            xp = -2; yp = 0;
                                            if (!string.IsNullOrWhiteSpace(objTemplateInfo.textAlign))
                                            {
                                                if (Convert.ToInt16(objTemplateInfo.textAlign) == 3)
                                                {


                                                    // textAlign 3 centres each line on the page width
                                                    // and ignores newX.
                                                    foreach (string tmpwrapresult in chkReplacedDataLength)
                                                    {
                                                        // Each upside-down line is centred on the page
                                                        // width, while y still steps down one font size per
                                                        // line.
                                                        if (!string.IsNullOrWhiteSpace(tmpwrapresult))
                                                        {
                                                            { cb.ShowTextAligned(1, tmpwrapresult, docWidth / 2, newY - yp, 180); }
                                                        }
                                                        xp += 0; yp += Convert.ToInt32(objTemplateInfo.fontsize);
                                                    }
                                                }
                                                else if (!string.IsNullOrWhiteSpace(objTemplateInfo.LabelAlign) && Convert.ToInt16(objTemplateInfo.LabelAlign) == 1)
                                                {
                                                    Form newform = new Form();
                                                    Graphics graphics = newform.CreateGraphics();
                                                    System.Drawing.Font font = new System.Drawing.Font("Arial", printFontSize, System.Drawing.FontStyle.Bold);
                                                    Size size = graphics.MeasureString(vargettestdata1.ToString(), font).ToSize();
                                                    font.Dispose();
                                                    graphics.Dispose();
                                                    newform.Dispose();
                                                    float half = size.Width / 2;
                                                    // Left-aligned text at 180° runs leftwards, so the
                                                    // start is half the measured width right of the page
                                                    // centre.
                                                    half = docWidth / 2 + half;
                                                    // With size 10, the lines sit at newY, newY - 10 and
                                                    // newY - 20, all starting at the same x.
                                                    foreach (string tmpwrapresult in chkReplacedDataLength)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(tmpwrapresult))
                                                        {
                                                            { cb.ShowTextAligned(0, tmpwrapresult, half, newY - yp, 180); }
                                                        }
                                                        xp += 0; yp += Convert.ToInt32(objTemplateInfo.fontsize);
                                                    }
                                                }
                                            }

                                            // Only the blocks after this point see the lines
                                            // reversed. The first line is then drawn lowest on the
                                            // page, which puts it first when the upside-down label
                                            // is turned over.
                                            Array.Reverse(chkReplacedDataLength);
                                            if (!string.IsNullOrWhiteSpace(objTemplateInfo.textAlign) && !string.IsNullOrWhiteSpace(objTemplateInfo.LabelAlign) && Convert.ToInt16(objTemplateInfo.LabelAlign) == 0 && Convert.ToInt16(objTemplateInfo.textAlign) == 1)
                                            {
                                                Form newform = new Form();
                                                Graphics graphics = newform.CreateGraphics();
                                                System.Drawing.Font font = new System.Drawing.Font("Arial", printFontSize, System.Drawing.FontStyle.Bold);
                                                Size size = graphics.MeasureString(vargettestdata1.ToString(), font).ToSize();
                                                font.Dispose();
                                                graphics.Dispose();
                                                newform.Dispose();
                                                float half = size.Width / 2;
                                                // The centre lies half the measured width left of
                                                // newX, the start of upside-down text.
                                                half = newX - half;
                                                foreach (string tmpwrapresult in chkReplacedDataLength)
                                                {
                                                    if (!string.IsNullOrWhiteSpace(tmpwrapresult))
                                                    {
                                                        { cb.ShowTextAligned(1, tmpwrapresult, half, newY - yp, 180); }
                                                    }
                                                    xp += 0; yp += Convert.ToInt32(objTemplateInfo.fontsize);
                                                }
                                            }
                                            // This draws the remaining combinations at the stored
                                            // point, from the reversed lines.
                                            if (string.IsNullOrWhiteSpace(objTemplateInfo.textAlign) || (Convert.ToInt16(objTemplateInfo.textAlign) != 3 && ((string.IsNullOrWhiteSpace(objTemplateInfo.LabelAlign) || Convert.ToInt16(objTemplateInfo.LabelAlign) != 1) && Convert.ToInt16(objTemplateInfo.textAlign) != 1)))
                                            {
                                                foreach (string tmpwrapresult in chkReplacedDataLength)
                                                {
                                                    if (!string.IsNullOrWhiteSpace(tmpwrapresult))
                                                    {
                                                        cb.ShowTextAligned(
                                                      !string.IsNullOrWhiteSpace(objTemplateInfo.textAlign) ? Convert.ToInt16(objTemplateInfo.textAlign) != 3 ? Convert.ToInt16(objTemplateInfo.textAlign) : PdfContentByte.ALIGN_LEFT : PdfContentByte.ALIGN_LEFT,
                                                      tmpwrapresult, newX + xp, newY - yp, objTemplateInfo.orientation != "" ? Convert.ToSingle(objTemplateInfo.orientation) : 0);
                                                    }
                                                    xp += 0; yp += Convert.ToInt32(objTemplateInfo.fontsize);
                                                }
                                            }
                                        }
                                        else if (Convert.ToSingle(objTemplateInfo.orientation) == 270)
                                        {
                                            // At 270° the first line starts 18 units left of newX,
                                            // and each further line steps one font size further
                                            // left.
                                            xp = 18; yp = 0;
                                            // A blank textAlign skips both centring blocks here,
                                            // as at the other angles.
                                            if (!string.IsNullOrWhiteSpace(objTemplateInfo.textAlign))
                                            {
                                                // textAlign 3 centres each line on the page height.
                                                if (Convert.ToInt16(objTemplateInfo.textAlign) == 3)
                                                {
                                                    // Lines start 18 units left of newX and step one
                                                    // font size further left, each centred on the page's
                                                    // vertical middle.
                                                    foreach (string tmpwrapresult in chkReplacedDataLength)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(tmpwrapresult))
                                                        {
                                                            { cb.ShowTextAligned(1, tmpwrapresult, newX - xp, docHeight / 2, 270); }
                                                        }
                                                        xp += Convert.ToInt32(objTemplateInfo.fontsize);
                                                        yp += 0;

                                                    }
                                                }
                                                else if (!string.IsNullOrWhiteSpace(objTemplateInfo.LabelAlign) && Convert.ToInt16(objTemplateInfo.LabelAlign) == 1)
                                                {
                                                    Form newform = new Form();
                                                    Graphics graphics = newform.CreateGraphics();
                                                    System.Drawing.Font font = new System.Drawing.Font("Arial", printFontSize, System.Drawing.FontStyle.Bold);
                                                    Size size = graphics.MeasureString(vargettestdata1.ToString(), font).ToSize();
                                                    font.Dispose();
                                                    graphics.Dispose();
                                                    newform.Dispose();
                                                    float half = size.Width / 2;
                                                    // Text at 270° runs downward, so the start is half
                                                    // the measured width above the page's vertical
                                                    // centre.
                                                    half = docHeight / 2 + half;
                                                    // With size 10 the lines sit at newX - 18, newX - 28
                                                    // and newX - 38, all starting at the same height.
                                                    foreach (string tmpwrapresult in chkReplacedDataLength)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(tmpwrapresult))
                                                        {
                                                            { cb.ShowTextAligned(0, tmpwrapresult, newX - xp, half, 270); }
                                                        }
                                                        xp += Convert.ToInt32(objTemplateInfo.fontsize);
                                                        yp += 0;
                                                    }
                                                }

                                            }
                                            if (!string.IsNullOrWhiteSpace(objTemplateInfo.textAlign) && !string.IsNullOrWhiteSpace(objTemplateInfo.LabelAlign) && Convert.ToInt16(objTemplateInfo.LabelAlign) == 0 && Convert.ToInt16(objTemplateInfo.textAlign) == 1)
                                            {
                                                Form newform = new Form();
                                                Graphics graphics = newform.CreateGraphics();
                                                System.Drawing.Font font = new System.Drawing.Font("Arial", printFontSize, System.Drawing.FontStyle.Bold);
                                                Size size = graphics.MeasureString(vargettestdata1.ToString(), font).ToSize();
                                                font.Dispose();
                                                graphics.Dispose();
                                                newform.Dispose();
                                                float half = size.Width / 2;
                                                // The centre lies half the measured width below
                                                // newY, the start of the downward text.
                                                half = newY - half;
                                                foreach (string tmpwrapresult in chkReplacedDataLength)
                                                {
                                                    if (!string.IsNullOrWhiteSpace(tmpwrapresult))
                                                    {
                                                        { cb.ShowTextAligned(1, tmpwrapresult, newX - xp, half, 270); }
                                                    }
                                                    xp += Convert.ToInt32(objTemplateInfo.fontsize); yp += 0;
                                                }
                                            }

                                            if (string.IsNullOrWhiteSpace(objTemplateInfo.textAlign) || (Convert.ToInt16(objTemplateInfo.textAlign) != 3 && ((string.IsNullOrWhiteSpace(objTemplateInfo.LabelAlign) || Convert.ToInt16(objTemplateInfo.LabelAlign) != 1) && Convert.ToInt16(objTemplateInfo.textAlign) != 1)))
                                            {
                                                // The remaining combinations draw at newX - xp and
                                                // newY, with textAlign as the alignment.
                                                foreach (string tmpwrapresult in chkReplacedDataLength)
                                                {
                                                    if (!string.IsNullOrWhiteSpace(tmpwrapresult))
                                                    {
                                                        cb.ShowTextAligned(
                                                       !string.IsNullOrWhiteSpace(objTemplateInfo.textAlign) ? Convert.ToInt16(objTemplateInfo.textAlign) != 3 ? Convert.ToInt16(objTemplateInfo.textAlign) : PdfContentByte.ALIGN_LEFT : PdfContentByte.ALIGN_LEFT,
                                                     tmpwrapresult, newX - xp, newY - yp, objTemplateInfo.orientation != "" ? Convert.ToSingle(objTemplateInfo.orientation) : 0);
                                                    }
                                                    xp += Convert.ToInt32(objTemplateInfo.fontsize); yp += 0;
                                                }
                                            }
                                        }
                                        else if (Convert.ToSingle(objTemplateInfo.orientation) == 45)
                                        {
                                            // At 45° each line moves 7 right and 7 down.
                                            xp = 0; yp = 0;
                                            // A first line at (100, 200) is followed by a second
                                            // line at (107, 193).
                                            foreach (string tmpwrapresult in chkReplacedDataLength)
                                            {
                                                if (!string.IsNullOrWhiteSpace(tmpwrapresult))
                                                {
                                                    cb.ShowTextAligned(
                                                    !string.IsNullOrWhiteSpace(objTemplateInfo.textAlign) ? Convert.ToInt16(objTemplateInfo.textAlign) != 3 ? Convert.ToInt16(objTemplateInfo.textAlign) : PdfContentByte.ALIGN_LEFT : PdfContentByte.ALIGN_LEFT,
                                                    tmpwrapresult, newX + xp, newY - yp, objTemplateInfo.orientation != "" ? Convert.ToSingle(objTemplateInfo.orientation) : 0);
                                                }
                                                xp += 7; yp += 7;
                                            }
                                        }
                                        else if (Convert.ToSingle(objTemplateInfo.orientation) == 360 || Convert.ToSingle(objTemplateInfo.orientation) == 0)
                                        {
                                            // At 0° or 360° each line moves one font size down
                                            // while x stays fixed: with size 10, lines sit at
                                            // newY, newY - 10 and newY - 20.
                                            xp = 0; yp = 0;
                                            if (!string.IsNullOrWhiteSpace(objTemplateInfo.textAlign))
                                            {
                                                if (Convert.ToInt16(objTemplateInfo.textAlign) == 3)
                                                {
                                                    foreach (string tmpwrapresult in chkReplacedDataLength)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(tmpwrapresult))
                                                        {
                                                            // textAlign 3 centres on the page width and ignores
                                                            // newX.
                                                            cb.ShowTextAligned(1, tmpwrapresult, docWidth / 2, newY - yp, 0);
                                                        }
                                                        xp += 0;
                                                        // The step uses the integer font size. A fontsize of
                                                        // "9.5" fails Convert.ToInt32 and ends the label.
                                                        yp += Convert.ToInt32(objTemplateInfo.fontsize);
                                                    }
                                                }
                                                else if (!string.IsNullOrWhiteSpace(objTemplateInfo.LabelAlign) && Convert.ToInt16(objTemplateInfo.LabelAlign) == 1)
                                                {
                                                    Form newform = new Form();
                                                    Graphics graphics = newform.CreateGraphics();
                                                    System.Drawing.Font font = new System.Drawing.Font("Arial", printFontSize, System.Drawing.FontStyle.Bold);
                                                    Size size = graphics.MeasureString(vargettestdata1.ToString(), font).ToSize();
                                                    font.Dispose();
                                                    graphics.Dispose();
                                                    newform.Dispose();
                                                    float half = (size.Width / 2);
                                                    // The left edge sits half the measured width left of
                                                    // the page centre. On a 384-wide page with a
                                                    // measured 121, half is 60 and the text starts at x
                                                    // 132.
                                                    float half1 = docWidth / 2 - half;

                                                    // All lines start at the same left edge, so the
                                                    // centring uses testdata's width for the whole
                                                    // block.
                                                    foreach (string tmpwrapresult in chkReplacedDataLength)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(tmpwrapresult))
                                                        {
                                                            cb.ShowTextAligned(0, tmpwrapresult, half1, newY - yp, 0);
                                                        }
                                                        xp += 0;
                                                        yp += Convert.ToInt32(objTemplateInfo.fontsize);
                                                    }
                                                }
                                            }

                                            if (!string.IsNullOrWhiteSpace(objTemplateInfo.textAlign) && !string.IsNullOrWhiteSpace(objTemplateInfo.LabelAlign) && Convert.ToInt16(objTemplateInfo.LabelAlign) == 0 && Convert.ToInt16(objTemplateInfo.textAlign) == 1)
                                            {
                                                Form newform = new Form();
                                                Graphics graphics = newform.CreateGraphics();
                                                System.Drawing.Font font = new System.Drawing.Font("Arial", printFontSize, System.Drawing.FontStyle.Bold);
                                                Size size = graphics.MeasureString(vargettestdata1.ToString(), font).ToSize();
                                                font.Dispose();
                                                graphics.Dispose();
                                                newform.Dispose();
                                                float half = size.Width / 2;
                                                // The centre is half the measured width right of
                                                // newX, the stored start of the text.
                                                half = newX + half;
                                                foreach (string tmpwrapresult in chkReplacedDataLength)
                                                {
                                                    if (!string.IsNullOrWhiteSpace(tmpwrapresult))
                                                    {
                                                        { cb.ShowTextAligned(1, tmpwrapresult, half, newY - yp, 0); }
                                                    }
                                                    xp += 0; yp += Convert.ToInt32(objTemplateInfo.fontsize);
                                                }
                                            }
                                            // All other combinations draw at newX with the
                                            // alignment taken from textAlign.
                                            if (string.IsNullOrWhiteSpace(objTemplateInfo.textAlign) || (Convert.ToInt16(objTemplateInfo.textAlign) != 3 && ((string.IsNullOrWhiteSpace(objTemplateInfo.LabelAlign) || Convert.ToInt16(objTemplateInfo.LabelAlign) != 1) && Convert.ToInt16(objTemplateInfo.textAlign) != 1)))
                                            {
                                                // This block covers a blank textAlign, textAlign 0
                                                // or 2 without LabelAlign 1, and any other number
                                                // except 1 and 3.
                                                foreach (string tmpwrapresult in chkReplacedDataLength)
                                                {
                                                    if (!string.IsNullOrWhiteSpace(tmpwrapresult))
                                                    {
                                                        cb.ShowTextAligned(
                                                           !string.IsNullOrWhiteSpace(objTemplateInfo.textAlign) ? Convert.ToInt16(objTemplateInfo.textAlign) != 3 ? Convert.ToInt16(objTemplateInfo.textAlign) : PdfContentByte.ALIGN_LEFT : PdfContentByte.ALIGN_LEFT,
                                                           tmpwrapresult, newX + xp, newY - yp, objTemplateInfo.orientation != "" ? Convert.ToSingle(objTemplateInfo.orientation) : 0);
                                                    }
                                                    xp += 0; yp += Convert.ToInt32(objTemplateInfo.fontsize);
                                                }
                                            }
                                        }
                                    }
                                    else if (isDesccontains && isclkdata != false && item != null && item.ToString().Contains("\n"))
                                    {
                                        // LineBreakByChar gets the text and "\n". Its result is
                                        // split at "\r\n" like wrapped text.
                                        string vargetdatalb = LineBreakByChar(Convert.ToString(item), "\n", printFontSize);

                                        // If the returned text contains no "\r\n", the whole value
                                        // becomes one line and is drawn once.
                                        string[] chkReplacedDataLength = vargetdatalb.Split(new[] { "\r\n" }, StringSplitOptions.None);
                                        // The line-break layout handles the same angles as the
                                        // wrap layout: 0, 30, 45, 60, 90, 180, 270 and 360. Any
                                        // other angle draws nothing for this row.
                                        if (Convert.ToSingle(objTemplateInfo.orientation) == 30)
                                        {
                                            xp = 0; yp = 0;

                                            // LabelAlign 1 with textAlign 3 centres by moving
                                            // newX, because ShowTextAligned is given left
                                            // alignment for textAlign 3.
                                            if (!string.IsNullOrWhiteSpace(objTemplateInfo.textAlign) && !string.IsNullOrWhiteSpace(objTemplateInfo.LabelAlign) && Convert.ToInt16(objTemplateInfo.LabelAlign) == 1 && Convert.ToInt16(objTemplateInfo.textAlign) == 3)
                                            {
                                                // This finds the index of the longest line. OrderBy
                                                // is stable, so among lines of equal length the last
                                                // one wins: lengths 5, 9, 9 give index 2. Split
                                                // always returns at least one element, so Last
                                                // always has something to return.
                                                int index1 = chkReplacedDataLength.Select((x, li) => new { Index = li, Length = x.Length }).OrderBy(x => x.Length).Last().Index;
                                                // The longest line is the one frmgetsize measures
                                                // for the shift.
                                                var tmpwrapresult = chkReplacedDataLength[index1].ToString();

                                                // frmgetsize receives the longest line and the raw
                                                // fontsize string, and only its valH is read
                                                // afterwards.
                                                var frmgetsize = new frmgetsize(tmpwrapresult, objTemplateInfo.fontsize);
                                                // frmgetsize is shown and hidden before valH is
                                                // read. valH must parse as a 16-bit integer.
                                                frmgetsize.Show();
                                                // Hide follows Show at once, so the form does not
                                                // stay on screen. valH is read only after both
                                                // calls.
                                                frmgetsize.Hide();
                                                // The shift is valH divided by 3.5: a valH of 70
                                                // moves newX 20 units right. The new value is
                                                // written back into newX, which is recomputed only
                                                // when the next template field starts.
                                                newX = newX + (Convert.ToInt16(frmgetsize.valH) / 3.5f);
                                            }
                                            // After the shift, textAlign 3 is drawn left-aligned,
                                            // because the alignment expression maps 3 to left.
                                            foreach (string tmpwrapresult in chkReplacedDataLength)
                                            {
                                                if (!string.IsNullOrWhiteSpace(tmpwrapresult))
                                                {
                                                    cb.ShowTextAligned(
                                                    !string.IsNullOrWhiteSpace(objTemplateInfo.textAlign) ? Convert.ToInt16(objTemplateInfo.textAlign) != 3 ? Convert.ToInt16(objTemplateInfo.textAlign) : PdfContentByte.ALIGN_LEFT : PdfContentByte.ALIGN_LEFT,
                                                    tmpwrapresult, newX + xp, newY - yp, objTemplateInfo.orientation != "" ? Convert.ToSingle(objTemplateInfo.orientation) : 0);
                                                }
                                                // The 30° steps match the wrap layout: 5 right and 8
                                                // down per line.
                                                xp += 5; yp += 8;
                                            }
                                        }
                                        else if (Convert.ToSingle(objTemplateInfo.orientation) == 60)
                                        {
                                            xp = 0; yp = 0;

                                            if (!string.IsNullOrWhiteSpace(objTemplateInfo.textAlign) && !string.IsNullOrWhiteSpace(objTemplateInfo.LabelAlign) && Convert.ToInt16(objTemplateInfo.LabelAlign) == 1 && Convert.ToInt16(objTemplateInfo.textAlign) == 3)
                                            {
                                                // Lines of equal length go to the last of them, as
                                                // at 30°.
                                                int index1 = chkReplacedDataLength.Select((x, li) => new { Index = li, Length = x.Length }).OrderBy(x => x.Length).Last().Index;
                                                var tmpwrapresult = chkReplacedDataLength[index1].ToString();
                                                var frmgetsize = new frmgetsize(tmpwrapresult, objTemplateInfo.fontsize);
                                                frmgetsize.Show();
                                                frmgetsize.Hide();
                                                // The same shift of valH / 3.5 is applied at 60°.
                                                newX = newX + (Convert.ToInt16(frmgetsize.valH) / 3.5f);
                                            }
                                            foreach (string tmpwrapresult in chkReplacedDataLength)
                                            {
                                                if (!string.IsNullOrWhiteSpace(tmpwrapresult))
                                                {
                                                    cb.ShowTextAligned(
                                                  !string.IsNullOrWhiteSpace(objTemplateInfo.textAlign) ? Convert.ToInt16(objTemplateInfo.textAlign) != 3 ? Convert.ToInt16(objTemplateInfo.textAlign) : PdfContentByte.ALIGN_LEFT : PdfContentByte.ALIGN_LEFT,
                                                      tmpwrapresult, newX + xp, newY - yp, objTemplateInfo.orientation != "" ? Convert.ToSingle(objTemplateInfo.orientation) : 0);
                                                }

                                                // At 60°, lines step 8 right and 6 down.
                                                xp += 8; yp += 6;
                                            }
                                        }
                                        else if (Convert.ToSingle(objTemplateInfo.orientation) == 90)
                                        {
                                            // At 90°, lines stack one font size apart to the
                                            // right, all sharing the same y.
                                            xp = Convert.ToInt16(objTemplateInfo.fontsize); yp = 0;

                                            // textAlign 3 alone moves newY up by a quarter of
                                            // valH, measured on the whole text: a valH of 80 moves
                                            // it 20 up.
                                            if (!string.IsNullOrWhiteSpace(objTemplateInfo.textAlign) && Convert.ToInt16(objTemplateInfo.textAlign) == 3)
                                            {
                                                // Here the whole broken text is measured, not just
                                                // its longest line.
                                                var frmgetsize = new frmgetsize(vargetdatalb, objTemplateInfo.fontsize);
                                                frmgetsize.Show();
                                                frmgetsize.Hide();
                                                string valW = frmgetsize.valH;
                                                // A valH of 80 moves newY up 20. With LabelAlign 1,
                                                // the shift below adds a further quarter of the
                                                // longest line's valH.
                                                newY = newY + Convert.ToInt16(valW) / 4f;
                                                // Close disposes the form once valH has been read.
                                                frmgetsize.Close();
                                                yp = 0;
                                            }




                                            // With LabelAlign 1 as well, a second quarter of valH,
                                            // measured on the longest line, is added on top of the
                                            // first shift.
                                            if (!string.IsNullOrWhiteSpace(objTemplateInfo.textAlign) && !string.IsNullOrWhiteSpace(objTemplateInfo.LabelAlign) && Convert.ToInt16(objTemplateInfo.LabelAlign) == 1 && Convert.ToInt16(objTemplateInfo.textAlign) == 3)
                                            {

                                                int index1 = chkReplacedDataLength.Select((x, li) => new { Index = li, Length = x.Length }).OrderBy(x => x.Length).Last().Index;
                                                var tmpwrapresult = chkReplacedDataLength[index1].ToString();

                                                var frmgetsize = new frmgetsize(tmpwrapresult, objTemplateInfo.fontsize);
                                                frmgetsize.Show();
                                                frmgetsize.Hide();
                                                string valW = frmgetsize.valH;
                                                // A valH of 80 for the whole text and 60 for the
                                                // longest line move newY up 20 and then 15, 35 in
                                                // all.
                                                newY = newY + Convert.ToInt16(valW) / 4f;
                                            }
                                            foreach (string tmpwrapresult in chkReplacedDataLength)
                                            {
                                                if (!string.IsNullOrWhiteSpace(tmpwrapresult))
                                                {
                                                    cb.ShowTextAligned(
                                                    !string.IsNullOrWhiteSpace(objTemplateInfo.textAlign) ? Convert.ToInt16(objTemplateInfo.textAlign) != 3 ? Convert.ToInt16(objTemplateInfo.textAlign) : PdfContentByte.ALIGN_LEFT : PdfContentByte.ALIGN_LEFT,
                                                    tmpwrapresult, newX + xp, newY - yp, objTemplateInfo.orientation != "" ? Convert.ToSingle(objTemplateInfo.orientation) : 0);
                                                }
                                                xp += Convert.ToInt32(objTemplateInfo.fontsize); yp += 0;
                                            }
                                        }
                                        else if (Convert.ToSingle(objTemplateInfo.orientation) == 180)
                                        {
                                            // At 180°, xp -2 moves the lines 2 left, and yp steps
                                            // down one font size per line.
                                            xp = -2; yp = 0;

                                            // textAlign 3 moves newX left by a quarter of valH,
                                            // measured on the whole text.
                                            if (!string.IsNullOrWhiteSpace(objTemplateInfo.textAlign) && Convert.ToInt16(objTemplateInfo.textAlign) == 3)
                                            {
                                                var frmgetsize = new frmgetsize(vargetdatalb, objTemplateInfo.fontsize);
                                                frmgetsize.Show();
                                                frmgetsize.Hide();
                                                string valW = frmgetsize.valW;
                                                // A valH of 80 moves newX 20 units left.
                                                newX = newX - (Convert.ToInt16(frmgetsize.valH) / 4f);
                                                frmgetsize.Close();
                                                yp = 0;
                                            }




                                            // Here every line is drawn from the reversed array, so
                                            // the first line ends up lowest on the page.
                                            Array.Reverse(chkReplacedDataLength);
                                            // This measurement runs on the reversed array. Among
                                            // lines of equal length it therefore picks the one
                                            // that came first in the original order.
                                            if (!string.IsNullOrWhiteSpace(objTemplateInfo.textAlign) && !string.IsNullOrWhiteSpace(objTemplateInfo.LabelAlign) && Convert.ToInt16(objTemplateInfo.LabelAlign) == 1 && Convert.ToInt16(objTemplateInfo.textAlign) == 3)
                                            {
                                                int index1 = chkReplacedDataLength.Select((x, li) => new { Index = li, Length = x.Length }).OrderBy(x => x.Length).Last().Index;
                                                var tmpwrapresult = chkReplacedDataLength[index1].ToString();

                                                var frmgetsize = new frmgetsize(tmpwrapresult, objTemplateInfo.fontsize);
                                                frmgetsize.Show();
                                                frmgetsize.Hide();
                                                // With LabelAlign 1, a further quarter of the
                                                // longest line's valH moves newX left.
                                                newX = newX - (Convert.ToInt16(frmgetsize.valH) / 4f);
                                            }
                                            foreach (string tmpwrapresult in chkReplacedDataLength)
                                            {
                                                if (!string.IsNullOrWhiteSpace(tmpwrapresult))
                                                {
                                                    cb.ShowTextAligned(
                                                    !string.IsNullOrWhiteSpace(objTemplateInfo.textAlign) ? Convert.ToInt16(objTemplateInfo.textAlign) != 3 ? Convert.ToInt16(objTemplateInfo.textAlign) : PdfContentByte.ALIGN_LEFT : PdfContentByte.ALIGN_LEFT,
                                                    tmpwrapresult, newX + xp, newY - yp, objTemplateInfo.orientation != "" ? Convert.ToSingle(objTemplateInfo.orientation) : 0);
                                                }
                                                xp += 0; yp += Convert.ToInt32(objTemplateInfo.fontsize);
                                            }
                                        }
                                        else if (Convert.ToSingle(objTemplateInfo.orientation) == 270)
                                        {
                                            xp = 18; yp = 0;

                                            // textAlign 3 moves newY down by a quarter of valH,
                                            // and yp 5 starts the lines 5 units lower.
                                            if (!string.IsNullOrWhiteSpace(objTemplateInfo.textAlign) && Convert.ToInt16(objTemplateInfo.textAlign) == 3)
                                            {
                                                xp = 18;
                                                var frmgetsize = new frmgetsize(vargetdatalb, objTemplateInfo.fontsize);
                                                frmgetsize.Show();
                                                frmgetsize.Hide();
                                                string valH = frmgetsize.valH;
                                                newY = newY - Convert.ToInt16(valH) / 4f;
                                                frmgetsize.Close();
                                                yp = 5;
                                            }
                                            // With LabelAlign 1, newY moves down again by a
                                            // quarter of the longest line's valH.
                                            if (!string.IsNullOrWhiteSpace(objTemplateInfo.textAlign) && !string.IsNullOrWhiteSpace(objTemplateInfo.LabelAlign) && Convert.ToInt16(objTemplateInfo.LabelAlign) == 1 && Convert.ToInt16(objTemplateInfo.textAlign) == 3)
                                            {

                                                int index1 = chkReplacedDataLength.Select((x, li) => new { Index = li, Length = x.Length }).OrderBy(x => x.Length).Last().Index;
                                                var tmpwrapresult = chkReplacedDataLength[index1].ToString();

                                                var frmgetsize = new frmgetsize(tmpwrapresult, objTemplateInfo.fontsize);
                                                frmgetsize.Show();
                                                frmgetsize.Hide();
                                                string valW = frmgetsize.valH;
                                                newY = newY - (Convert.ToInt16(valW) / 4f);
                                            }
                                            // Lines start 18 units left of newX and step one font
                                            // size further left, all at the shifted height.
                                            foreach (string tmpwrapresult in chkReplacedDataLength)
                                            {
                                                if (!string.IsNullOrWhiteSpace(tmpwrapresult))
                                                {
                                                    cb.ShowTextAligned(
                                                    !string.IsNullOrWhiteSpace(objTemplateInfo.textAlign) ? Convert.ToInt16(objTemplateInfo.textAlign) != 3 ? Convert.ToInt16(objTemplateInfo.textAlign) : PdfContentByte.ALIGN_LEFT : PdfContentByte.ALIGN_LEFT,
                                                    tmpwrapresult, newX - xp, newY - yp, objTemplateInfo.orientation != "" ? Convert.ToSingle(objTemplateInfo.orientation) : 0);
                                                }
                                                // At 270°, each line steps one font size further
                                                // left of newX.
                                                xp += Convert.ToInt32(objTemplateInfo.fontsize);
                                                yp += 0;
                                            }
                                        }
                                        else if (Convert.ToSingle(objTemplateInfo.orientation) == 45)
                                        {
                                            // At 45°, lines step 7 right and 7 down, after the
                                            // optional newX shift.
                                            xp = 0; yp = 0;
                                            if (!string.IsNullOrWhiteSpace(objTemplateInfo.textAlign) && !string.IsNullOrWhiteSpace(objTemplateInfo.LabelAlign) && Convert.ToInt16(objTemplateInfo.LabelAlign) == 1 && Convert.ToInt16(objTemplateInfo.textAlign) == 3)
                                            {

                                                int index1 = chkReplacedDataLength.Select((x, li) => new { Index = li, Length = x.Length }).OrderBy(x => x.Length).Last().Index;
                                                var tmpwrapresult = chkReplacedDataLength[index1].ToString();
                                                var frmgetsize = new frmgetsize(tmpwrapresult, objTemplateInfo.fontsize);
                                                frmgetsize.Show();
                                                frmgetsize.Hide();
                                                // The 45° shift uses the same valH / 3.5 as 0°, 30°
                                                // and 60°: a valH of 35 moves newX 10 right.
                                                newX = newX + (Convert.ToInt16(frmgetsize.valH) / 3.5f);

                                            }
                                            foreach (string tmpwrapresult in chkReplacedDataLength)
                                            {
                                                if (!string.IsNullOrWhiteSpace(tmpwrapresult))
                                                {
                                                    cb.ShowTextAligned(
                                                    !string.IsNullOrWhiteSpace(objTemplateInfo.textAlign) ? Convert.ToInt16(objTemplateInfo.textAlign) != 3 ? Convert.ToInt16(objTemplateInfo.textAlign) : PdfContentByte.ALIGN_LEFT : PdfContentByte.ALIGN_LEFT,
                                                    tmpwrapresult, newX + xp, newY - yp, objTemplateInfo.orientation != "" ? Convert.ToSingle(objTemplateInfo.orientation) : 0);
                                                }
                                                xp += 7; yp += 7;
                                            }
                                        }
                                        else if (Convert.ToSingle(objTemplateInfo.orientation) == 360 || Convert.ToSingle(objTemplateInfo.orientation) == 0)
                                        {
                                            xp = 0; yp = 0;
                                            // textAlign 3 moves newX right by valH / 3.5, measured
                                            // on the whole text. yp -3 lifts the first line 3
                                            // units above newY.
                                            if (!string.IsNullOrWhiteSpace(objTemplateInfo.textAlign) && Convert.ToInt16(objTemplateInfo.textAlign) == 3)
                                            {
                                                var frmgetsize = new frmgetsize(vargetdatalb, objTemplateInfo.fontsize);
                                                frmgetsize.Show();
                                                frmgetsize.Hide();
                                                string valW = frmgetsize.valW;
                                                // A valH of 70 moves newX 20 units right.
                                                newX = newX + (Convert.ToInt16(frmgetsize.valH) / 3.5f);
                                                frmgetsize.Close();
                                                yp = -3;
                                            }

                                            // With LabelAlign 1 as well, a second shift of valH /
                                            // 3.5 from the longest line follows.
                                            if (!string.IsNullOrWhiteSpace(objTemplateInfo.textAlign) && !string.IsNullOrWhiteSpace(objTemplateInfo.LabelAlign) && Convert.ToInt16(objTemplateInfo.LabelAlign) == 1 && Convert.ToInt16(objTemplateInfo.textAlign) == 3)
                                            {

                                                int index1 = chkReplacedDataLength.Select((x, li) => new { Index = li, Length = x.Length }).OrderBy(x => x.Length).Last().Index;
                                                var tmpwrapresult = chkReplacedDataLength[index1].ToString();

                                                var frmgetsize = new frmgetsize(tmpwrapresult, objTemplateInfo.fontsize);
                                                frmgetsize.Show();
                                                frmgetsize.Hide();
                                                // With both shifts, a valH of 70 for the whole text
                                                // and 35 for the longest line move newX 20 and then
                                                // 10 units right.
                                                newX = newX + (Convert.ToInt16(frmgetsize.valH) / 3.5f);
                                            }
                                            foreach (string tmpwrapresult in chkReplacedDataLength)
                                            {
                                                if (!string.IsNullOrWhiteSpace(tmpwrapresult))
                                                {
                                                    cb.ShowTextAligned(
                                                  !string.IsNullOrWhiteSpace(objTemplateInfo.textAlign) ? Convert.ToInt16(objTemplateInfo.textAlign) != 3 ? Convert.ToInt16(objTemplateInfo.textAlign) : PdfContentByte.ALIGN_LEFT : PdfContentByte.ALIGN_LEFT,
                                                  tmpwrapresult, newX + xp, newY - yp, objTemplateInfo.orientation != "" ? Convert.ToSingle(objTemplateInfo.orientation) : 0);
                                                }
                                                // Lines step down one font size each.
                                                xp += 0; yp += Convert.ToInt32(objTemplateInfo.fontsize);
                                            }
                                        }
                                    }
                                    else if (!string.IsNullOrWhiteSpace(objTemplateInfo.orientation) && Convert.ToInt32(objTemplateInfo.orientation) > 0 && item != null)
                                    {
                                        // This path is reached with a wordwrap of 0 or less, and
                                        // that value is still passed to WordWrap. The layout below
                                        // mirrors the wrap layout angle by angle.
                                        string vargetdata = WordWrap(item.ToString(), Convert.ToInt32(objTemplateInfo.wordwrap), printFontSize);
                                        string vargettestdata1 = string.Empty;
                                        // testdata must be non-null here too, because it is
                                        // wrapped so it can be measured.
                                        vargettestdata1 = WordWrap(objTemplateInfo.testdata.ToString(), Convert.ToInt32(objTemplateInfo.wordwrap), printFontSize);
                                        string[] chkReplacedDataLength = vargetdata.Split(new[] { "\r\n" }, StringSplitOptions.None);
                                        // Only the listed angles are drawn; others leave the field
                                        // empty.
                                        if (Convert.ToSingle(objTemplateInfo.orientation) == 30)
                                        {
                                            // From here on the layout repeats the wrap layout's
                                            // steps and offsets, angle by angle.
                                            xp = 0; yp = 0;
                                            foreach (string tmpwrapresult in chkReplacedDataLength)
                                            {
                                                if (!string.IsNullOrWhiteSpace(tmpwrapresult))
                                                {
                                                    cb.ShowTextAligned(
                                                    !string.IsNullOrWhiteSpace(objTemplateInfo.textAlign) ? Convert.ToInt16(objTemplateInfo.textAlign) != 3 ? Convert.ToInt16(objTemplateInfo.textAlign) : PdfContentByte.ALIGN_LEFT : PdfContentByte.ALIGN_LEFT, tmpwrapresult,
                                                    newX + xp, newY - yp, objTemplateInfo.orientation != "" ? Convert.ToSingle(objTemplateInfo.orientation) : 0);
                                                }
                                                xp += 5; yp += 8;
                                            }
                                        }
                                        else if (Convert.ToSingle(objTemplateInfo.orientation) == 60)
                                        {
                                            xp = 0; yp = 0;
                                            foreach (string tmpwrapresult in chkReplacedDataLength)
                                            {
                                                if (!string.IsNullOrWhiteSpace(tmpwrapresult))
                                                {
                                                    cb.ShowTextAligned(
                                                    !string.IsNullOrWhiteSpace(objTemplateInfo.textAlign) ? Convert.ToInt16(objTemplateInfo.textAlign) != 3 ? Convert.ToInt16(objTemplateInfo.textAlign) : PdfContentByte.ALIGN_LEFT : PdfContentByte.ALIGN_LEFT,
                                                    tmpwrapresult, newX + xp, newY - yp, objTemplateInfo.orientation != "" ? Convert.ToSingle(objTemplateInfo.orientation) : 0);
                                                }

                                                xp += 8; yp += 6;
                                            }
                                        }
                                        else if (Convert.ToSingle(objTemplateInfo.orientation) == 90)
                                        {

                                            // The first line starts one font size right of newX,
                                            // and each further line adds another.
                                            xp = Convert.ToInt16(objTemplateInfo.fontsize); yp = 0;
                                            // A blank textAlign skips both centring blocks, and
                                            // the last block draws left-aligned.
                                            if (!string.IsNullOrWhiteSpace(objTemplateInfo.textAlign))
                                            {
                                                if (Convert.ToInt16(objTemplateInfo.textAlign) == 3)
                                                {
                                                    // Each line is centred on the page height, as in the
                                                    // wrap layout.
                                                    foreach (string tmpwrapresult in chkReplacedDataLength)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(tmpwrapresult))
                                                        {
                                                            { cb.ShowTextAligned(1, tmpwrapresult, newX + xp, docHeight / 2, 90); }
                                                        }
                                                        xp += Convert.ToInt32(objTemplateInfo.fontsize); yp += 0;
                                                    }


                                                }
                                                else if (!string.IsNullOrWhiteSpace(objTemplateInfo.LabelAlign) && Convert.ToInt16(objTemplateInfo.LabelAlign) == 1)
                                                {
                                                    // testdata is measured in Arial Bold, so the
                                                    // centring follows testdata's width rather than the
                                                    // printed value's.
                                                    Form newform = new Form();
                                                    Graphics graphics = newform.CreateGraphics();
                                                    System.Drawing.Font font = new System.Drawing.Font("Arial", printFontSize, System.Drawing.FontStyle.Bold);
                                                    Size size = graphics.MeasureString(vargettestdata1.ToString(), font).ToSize();
                                                    font.Dispose();
                                                    graphics.Dispose();
                                                    newform.Dispose();
                                                    float half = size.Width / 2;
                                                    // On a 288-high page, a measured width of 100 gives
                                                    // a start at y 94, so the upward text centres on y
                                                    // 144.
                                                    half = docHeight / 2 - half;

                                                    foreach (string tmpwrapresult in chkReplacedDataLength)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(tmpwrapresult))
                                                        {
                                                            { cb.ShowTextAligned(0, tmpwrapresult, newX + xp, half, 90); }
                                                        }
                                                        xp += Convert.ToInt32(objTemplateInfo.fontsize); yp += 0;
                                                    }
                                                }
                                            }

                                            if (!string.IsNullOrWhiteSpace(objTemplateInfo.textAlign) && !string.IsNullOrWhiteSpace(objTemplateInfo.LabelAlign) && Convert.ToInt16(objTemplateInfo.LabelAlign) == 0 && Convert.ToInt16(objTemplateInfo.textAlign) == 1)
                                            {
                                                Form newform = new Form();
                                                Graphics graphics = newform.CreateGraphics();
                                                System.Drawing.Font font = new System.Drawing.Font("Arial", printFontSize, System.Drawing.FontStyle.Bold);
                                                Size size = graphics.MeasureString(vargettestdata1.ToString(), font).ToSize();
                                                font.Dispose();
                                                graphics.Dispose();
                                                newform.Dispose();
                                                float half = size.Width / 2;
                                                // The stored newY is the start; the centre is half
                                                // the measured width above it.
                                                half = newY + half;
                                                foreach (string tmpwrapresult in chkReplacedDataLength)
                                                {
                                                    if (!string.IsNullOrWhiteSpace(tmpwrapresult))
                                                    {
                                                        { cb.ShowTextAligned(1, tmpwrapresult, newX + xp, half, 90); }
                                                    }
                                                    xp += Convert.ToInt32(objTemplateInfo.fontsize); yp += 0;
                                                }
                                            }
                                            if (string.IsNullOrWhiteSpace(objTemplateInfo.textAlign) || (Convert.ToInt16(objTemplateInfo.textAlign) != 3 && ((string.IsNullOrWhiteSpace(objTemplateInfo.LabelAlign) || Convert.ToInt16(objTemplateInfo.LabelAlign) != 1) && Convert.ToInt16(objTemplateInfo.textAlign) != 1)))
                                            {
                                                foreach (string tmpwrapresult in chkReplacedDataLength)
                                                {
                                                    if (!string.IsNullOrWhiteSpace(tmpwrapresult))
                                                    {
                                                        cb.ShowTextAligned(
                                                        !string.IsNullOrWhiteSpace(objTemplateInfo.textAlign) ? Convert.ToInt16(objTemplateInfo.textAlign) != 3 ? Convert.ToInt16(objTemplateInfo.textAlign) : PdfContentByte.ALIGN_LEFT : PdfContentByte.ALIGN_LEFT,
                                                        tmpwrapresult, newX + xp, newY + yp, objTemplateInfo.orientation != "" ? Convert.ToSingle(objTemplateInfo.orientation) : 0);
                                                    }

                                                    xp += Convert.ToInt32(objTemplateInfo.fontsize); yp += 0;
                                                }
                                            }
                                        }
                                        else if (Convert.ToSingle(objTemplateInfo.orientation) == 180)
                                        {

                                            // Upside-down lines move 2 left and step down one font
                                            // size each.
                                            xp = -2; yp = 0;
                                            if (!string.IsNullOrWhiteSpace(objTemplateInfo.textAlign))
                                            {
                                                if (Convert.ToInt16(objTemplateInfo.textAlign) == 3)
                                                {


                                                    foreach (string tmpwrapresult in chkReplacedDataLength)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(tmpwrapresult))
                                                        {
                                                            { cb.ShowTextAligned(1, tmpwrapresult, docWidth / 2, newY - yp, 180); }
                                                        }
                                                        xp += 0; yp += Convert.ToInt32(objTemplateInfo.fontsize);
                                                    }
                                                }
                                                else if (!string.IsNullOrWhiteSpace(objTemplateInfo.LabelAlign) && Convert.ToInt16(objTemplateInfo.LabelAlign) == 1)
                                                {
                                                    Form newform = new Form();
                                                    Graphics graphics = newform.CreateGraphics();
                                                    System.Drawing.Font font = new System.Drawing.Font("Arial", printFontSize, System.Drawing.FontStyle.Bold);
                                                    Size size = graphics.MeasureString(vargettestdata1.ToString(), font).ToSize();
                                                    font.Dispose();
                                                    graphics.Dispose();
                                                    newform.Dispose();
                                                    float half = size.Width / 2;
                                                    // The start is half the measured width right of the
                                                    // page centre, because the text runs leftwards.
                                                    half = docWidth / 2 + half;
                                                    // With size 10, the upside-down lines sit at newY,
                                                    // newY - 10 and newY - 20, each starting half the
                                                    // measured width right of the page centre.
                                                    foreach (string tmpwrapresult in chkReplacedDataLength)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(tmpwrapresult))
                                                        {
                                                            { cb.ShowTextAligned(0, tmpwrapresult, half, newY - yp, 180); }
                                                        }
                                                        xp += 0; yp += Convert.ToInt32(objTemplateInfo.fontsize);
                                                    }
                                                }
                                            }

                                            // Later blocks draw the lines in reverse order.
                                            Array.Reverse(chkReplacedDataLength);


                                            // The reversal above applies only to this block and
                                            // the next.
                                            if (!string.IsNullOrWhiteSpace(objTemplateInfo.textAlign) && !string.IsNullOrWhiteSpace(objTemplateInfo.LabelAlign) && Convert.ToInt16(objTemplateInfo.LabelAlign) == 0 && Convert.ToInt16(objTemplateInfo.textAlign) == 1)
                                            {
                                                Form newform = new Form();
                                                Graphics graphics = newform.CreateGraphics();
                                                System.Drawing.Font font = new System.Drawing.Font("Arial", printFontSize, System.Drawing.FontStyle.Bold);
                                                Size size = graphics.MeasureString(vargettestdata1.ToString(), font).ToSize();
                                                font.Dispose();
                                                graphics.Dispose();
                                                newform.Dispose();
                                                float half = size.Width / 2;
                                                // The centre is half the measured width left of
                                                // newX.
                                                half = newX - half;
                                                foreach (string tmpwrapresult in chkReplacedDataLength)
                                                {
                                                    if (!string.IsNullOrWhiteSpace(tmpwrapresult))
                                                    {
                                                        { cb.ShowTextAligned(1, tmpwrapresult, half, newY - yp, 180); }
                                                    }
                                                    xp += 0; yp += Convert.ToInt32(objTemplateInfo.fontsize);
                                                }
                                            }
                                            if (string.IsNullOrWhiteSpace(objTemplateInfo.textAlign) || (Convert.ToInt16(objTemplateInfo.textAlign) != 3 && ((string.IsNullOrWhiteSpace(objTemplateInfo.LabelAlign) || Convert.ToInt16(objTemplateInfo.LabelAlign) != 1) && Convert.ToInt16(objTemplateInfo.textAlign) != 1)))
                                            {
                                                foreach (string tmpwrapresult in chkReplacedDataLength)
                                                {
                                                    if (!string.IsNullOrWhiteSpace(tmpwrapresult))
                                                    {
                                                        cb.ShowTextAligned(
                                                      !string.IsNullOrWhiteSpace(objTemplateInfo.textAlign) ? Convert.ToInt16(objTemplateInfo.textAlign) != 3 ? Convert.ToInt16(objTemplateInfo.textAlign) : PdfContentByte.ALIGN_LEFT : PdfContentByte.ALIGN_LEFT,
                                                      tmpwrapresult, newX + xp, newY - yp, objTemplateInfo.orientation != "" ? Convert.ToSingle(objTemplateInfo.orientation) : 0);
                                                    }

                                                    xp += 0; yp += Convert.ToInt32(objTemplateInfo.fontsize);
                                                }
                                            }
                                        }
                                        else if (Convert.ToSingle(objTemplateInfo.orientation) == 270)
                                        {
                                            // At 270° the lines start 18 left of newX and step one
                                            // font size further left.
                                            xp = 18; yp = 0;
                                            if (!string.IsNullOrWhiteSpace(objTemplateInfo.textAlign))
                                            {
                                                if (Convert.ToInt16(objTemplateInfo.textAlign) == 3)
                                                {
                                                    foreach (string tmpwrapresult in chkReplacedDataLength)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(tmpwrapresult))
                                                        {
                                                            { cb.ShowTextAligned(1, tmpwrapresult, newX - xp, docHeight / 2, 270); }
                                                        }
                                                        xp += Convert.ToInt32(objTemplateInfo.fontsize);
                                                        yp += 0;
                                                    }
                                                }
                                                else if (!string.IsNullOrWhiteSpace(objTemplateInfo.LabelAlign) && Convert.ToInt16(objTemplateInfo.LabelAlign) == 1)
                                                {
                                                    Form newform = new Form();
                                                    Graphics graphics = newform.CreateGraphics();
                                                    System.Drawing.Font font = new System.Drawing.Font("Arial", printFontSize, System.Drawing.FontStyle.Bold);
                                                    Size size = graphics.MeasureString(vargettestdata1.ToString(), font).ToSize();
                                                    font.Dispose();
                                                    graphics.Dispose();
                                                    newform.Dispose();
                                                    float half = size.Width / 2;
                                                    // The start is half the measured width above the
                                                    // page's vertical centre, because the text runs
                                                    // downward.
                                                    half = docHeight / 2 + half;
                                                    // Each line starts half the measured width above the
                                                    // page's vertical centre, one font size further left
                                                    // than the line before.
                                                    foreach (string tmpwrapresult in chkReplacedDataLength)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(tmpwrapresult))
                                                        {
                                                            { cb.ShowTextAligned(0, tmpwrapresult, newX - xp, half, 270); }
                                                        }
                                                        xp += Convert.ToInt32(objTemplateInfo.fontsize);
                                                        yp += 0;
                                                    }


                                                }

                                            }

                                            if (!string.IsNullOrWhiteSpace(objTemplateInfo.textAlign) && !string.IsNullOrWhiteSpace(objTemplateInfo.LabelAlign) && Convert.ToInt16(objTemplateInfo.LabelAlign) == 0 && Convert.ToInt16(objTemplateInfo.textAlign) == 1)
                                            {
                                                Form newform = new Form();
                                                Graphics graphics = newform.CreateGraphics();
                                                System.Drawing.Font font = new System.Drawing.Font("Arial", printFontSize, System.Drawing.FontStyle.Bold);
                                                Size size = graphics.MeasureString(vargettestdata1.ToString(), font).ToSize();
                                                font.Dispose();
                                                graphics.Dispose();
                                                newform.Dispose();
                                                float half = size.Width / 2;
                                                // The centre is half the measured width below newY.
                                                half = newY - half;
                                                foreach (string tmpwrapresult in chkReplacedDataLength)
                                                {
                                                    if (!string.IsNullOrWhiteSpace(tmpwrapresult))
                                                    {
                                                        { cb.ShowTextAligned(1, tmpwrapresult, newX - xp, half, 270); }
                                                    }
                                                    xp += Convert.ToInt32(objTemplateInfo.fontsize); yp += 0;
                                                }
                                            }
                                            if (string.IsNullOrWhiteSpace(objTemplateInfo.textAlign) || (Convert.ToInt16(objTemplateInfo.textAlign) != 3 && ((string.IsNullOrWhiteSpace(objTemplateInfo.LabelAlign) || Convert.ToInt16(objTemplateInfo.LabelAlign) != 1) && Convert.ToInt16(objTemplateInfo.textAlign) != 1)))
                                            {
                                                foreach (string tmpwrapresult in chkReplacedDataLength)
                                                {
                                                    if (!string.IsNullOrWhiteSpace(tmpwrapresult))
                                                    {
                                                        cb.ShowTextAligned(
                                                        !string.IsNullOrWhiteSpace(objTemplateInfo.textAlign) ? Convert.ToInt16(objTemplateInfo.textAlign) != 3 ? Convert.ToInt16(objTemplateInfo.textAlign) : PdfContentByte.ALIGN_LEFT : PdfContentByte.ALIGN_LEFT,
                                                        tmpwrapresult, newX - xp, newY - yp, objTemplateInfo.orientation != "" ? Convert.ToSingle(objTemplateInfo.orientation) : 0);
                                                    }
                                                    xp += Convert.ToInt32(objTemplateInfo.fontsize); yp += 0;
                                                }
                                            }
                                        }
                                        else if (Convert.ToSingle(objTemplateInfo.orientation) == 45)
                                        {
                                            // Starting from (100, 200), the lines begin at (100,
                                            // 200), (107, 193) and (114, 186).
                                            xp = 0; yp = 0;
                                            foreach (string tmpwrapresult in chkReplacedDataLength)
                                            {
                                                if (!string.IsNullOrWhiteSpace(tmpwrapresult))
                                                {
                                                    cb.ShowTextAligned(
                                                   !string.IsNullOrWhiteSpace(objTemplateInfo.textAlign) ? Convert.ToInt16(objTemplateInfo.textAlign) != 3 ? Convert.ToInt16(objTemplateInfo.textAlign) : PdfContentByte.ALIGN_LEFT : PdfContentByte.ALIGN_LEFT,
                                                   tmpwrapresult, newX + xp, newY - yp, objTemplateInfo.orientation != "" ? Convert.ToSingle(objTemplateInfo.orientation) : 0);
                                                }
                                                xp += 7; yp += 7;
                                            }
                                        }
                                        else if (Convert.ToSingle(objTemplateInfo.orientation) == 360 || Convert.ToSingle(objTemplateInfo.orientation) == 0)
                                        {
                                            // Lines step down one font size each, at a fixed x.
                                            xp = 0; yp = 0;
                                            // A blank textAlign skips both centring blocks and
                                            // falls to the final one.
                                            if (!string.IsNullOrWhiteSpace(objTemplateInfo.textAlign))
                                            {
                                                if (Convert.ToInt16(objTemplateInfo.textAlign) == 3)
                                                {
                                                    foreach (string tmpwrapresult in chkReplacedDataLength)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(tmpwrapresult))
                                                        {
                                                            // Each line is centred on the page width while y
                                                            // steps down one font size.
                                                            cb.ShowTextAligned(1, tmpwrapresult, docWidth / 2, newY - yp, 0);
                                                        }
                                                        xp += 0;
                                                        yp += Convert.ToInt32(objTemplateInfo.fontsize);
                                                    }
                                                }
                                                else if (!string.IsNullOrWhiteSpace(objTemplateInfo.LabelAlign) && Convert.ToInt16(objTemplateInfo.LabelAlign) == 1)
                                                {
                                                    Form newform = new Form();
                                                    Graphics graphics = newform.CreateGraphics();
                                                    System.Drawing.Font font = new System.Drawing.Font("Arial", printFontSize, System.Drawing.FontStyle.Bold);
                                                    Size size = graphics.MeasureString(vargettestdata1.ToString(), font).ToSize();
                                                    font.Dispose();
                                                    graphics.Dispose();
                                                    newform.Dispose();
                                                    float half = (size.Width / 2);
                                                    // The left edge sits half the measured width left of
                                                    // the page centre.
                                                    float half1 = docWidth / 2 - half;

                                                    // All lines share the computed left edge.
                                                    foreach (string tmpwrapresult in chkReplacedDataLength)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(tmpwrapresult))
                                                        {
                                                            cb.ShowTextAligned(0, tmpwrapresult, half1, newY - yp, 0);
                                                        }
                                                        xp += 0;
                                                        yp += Convert.ToInt32(objTemplateInfo.fontsize);
                                                    }


                                                }
                                            }

                                            if (!string.IsNullOrWhiteSpace(objTemplateInfo.textAlign) && !string.IsNullOrWhiteSpace(objTemplateInfo.LabelAlign) && Convert.ToInt16(objTemplateInfo.LabelAlign) == 0 && Convert.ToInt16(objTemplateInfo.textAlign) == 1)
                                            {
                                                Form newform = new Form();
                                                Graphics graphics = newform.CreateGraphics();
                                                System.Drawing.Font font = new System.Drawing.Font("Arial", printFontSize, System.Drawing.FontStyle.Bold);
                                                Size size = graphics.MeasureString(vargettestdata1.ToString(), font).ToSize();
                                                font.Dispose();
                                                graphics.Dispose();
                                                newform.Dispose();
                                                float half = size.Width / 2;
                                                // The centre is half the measured width right of
                                                // newX.
                                                half = newX + half;
                                                foreach (string tmpwrapresult in chkReplacedDataLength)
                                                {
                                                    if (!string.IsNullOrWhiteSpace(tmpwrapresult))
                                                    {
                                                        { cb.ShowTextAligned(1, tmpwrapresult, half, newY - yp, 0); }
                                                    }
                                                    xp += 0; yp += Convert.ToInt32(objTemplateInfo.fontsize);
                                                }
                                            }
                                            if (string.IsNullOrWhiteSpace(objTemplateInfo.textAlign) || (Convert.ToInt16(objTemplateInfo.textAlign) != 3 && ((string.IsNullOrWhiteSpace(objTemplateInfo.LabelAlign) || Convert.ToInt16(objTemplateInfo.LabelAlign) != 1) && Convert.ToInt16(objTemplateInfo.textAlign) != 1)))
                                            {
                                                foreach (string tmpwrapresult in chkReplacedDataLength)
                                                {
                                                    if (!string.IsNullOrWhiteSpace(tmpwrapresult))
                                                    {
                                                        cb.ShowTextAligned(
                                                           !string.IsNullOrWhiteSpace(objTemplateInfo.textAlign) ? Convert.ToInt16(objTemplateInfo.textAlign) != 3 ? Convert.ToInt16(objTemplateInfo.textAlign) : PdfContentByte.ALIGN_LEFT : PdfContentByte.ALIGN_LEFT,
                                                           tmpwrapresult, newX + xp, newY - yp, objTemplateInfo.orientation != "" ? Convert.ToSingle(objTemplateInfo.orientation) : 0);
                                                    }
                                                    xp += 0; yp += Convert.ToInt32(objTemplateInfo.fontsize);
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // This draws a single line, for an orientation of 0 or
                                        // below; only the last block below applies rotation.
                                        if (!string.IsNullOrWhiteSpace(objTemplateInfo.textAlign))
                                        {
                                            // textAlign must parse as a 16-bit integer. A value
                                            // that does not parse ends the label.
                                            if (Convert.ToInt16(objTemplateInfo.textAlign) == 3)
                                            {
                                                // textAlign 3 centres the value on the page width,
                                                // unrotated, and ignores newX.
                                                cb.ShowTextAligned(1, item.ToString(), docWidth / 2, newY, 0);
                                            }
                                            else if (!string.IsNullOrWhiteSpace(objTemplateInfo.LabelAlign) && Convert.ToInt16(objTemplateInfo.LabelAlign) == 1)
                                            {

                                                // The measuring form is created and disposed for
                                                // this single value.
                                                Form newform = new Form();
                                                Graphics graphics = newform.CreateGraphics();
                                                System.Drawing.Font font = new System.Drawing.Font("Arial", printFontSize, System.Drawing.FontStyle.Bold);
                                                // testdata is measured, not the printed value, so
                                                // the centring matches the printed text only as far
                                                // as their widths agree.
                                                Size size = graphics.MeasureString((objTemplateInfo.testdata).ToString(), font).ToSize();
                                                font.Dispose();
                                                graphics.Dispose();
                                                newform.Dispose();
                                                float half = size.Width / 2;
                                                // The value starts half the measured width left of
                                                // the page centre: 384 wide and 121 measured give x
                                                // 132.
                                                float half1 = docWidth / 2 - half;

                                                // The value is drawn unrotated and left-aligned from
                                                // the computed edge, so orientation plays no part in
                                                // this case.
                                                cb.ShowTextAligned(PdfContentByte.ALIGN_LEFT, item.ToString(), half1, newY, 0);
                                            }
                                        }

                                        // LabelAlign 0 with textAlign 1 centres the value around
                                        // newX plus half the width of testdata.
                                        if (!string.IsNullOrWhiteSpace(objTemplateInfo.textAlign) && (string.IsNullOrWhiteSpace(objTemplateInfo.LabelAlign) || Convert.ToInt16(objTemplateInfo.LabelAlign) == 0) && Convert.ToInt16(objTemplateInfo.textAlign) == 1)
                                        {

                                            // Unlike the wrapped layouts, this test also accepts a
                                            // blank LabelAlign. With textAlign 1 and no
                                            // LabelAlign, the value is centred on newX plus half
                                            // the width of testdata.
                                            Form newform = new Form();
                                            Graphics graphics = newform.CreateGraphics();
                                            System.Drawing.Font font = new System.Drawing.Font("Arial", printFontSize, System.Drawing.FontStyle.Bold);
                                            Size size = graphics.MeasureString((objTemplateInfo.testdata).ToString(), font).ToSize();
                                            font.Dispose();
                                            graphics.Dispose();
                                            newform.Dispose();
                                            float half = size.Width / 2;
                                            half = newX + half;
                                            // A newX of 40 and a measured width of 120 put the
                                            // centre of the value at x 100, and the text is drawn
                                            // unrotated.
                                            cb.ShowTextAligned(1, item.ToString(), half, newY, 0);


                                        }


                                        // The remaining combinations draw at the stored point. A
                                        // negative orientation rotates the text clockwise.
                                        if (string.IsNullOrWhiteSpace(objTemplateInfo.textAlign) || (Convert.ToInt16(objTemplateInfo.textAlign) != 3 && ((string.IsNullOrWhiteSpace(objTemplateInfo.LabelAlign) || Convert.ToInt16(objTemplateInfo.LabelAlign) != 1) && Convert.ToInt16(objTemplateInfo.textAlign) != 1)))
                                        {
                                            // textAlign 0 or 2 aligns the value left or right at
                                            // newX, so a right-aligned value ends at the stored
                                            // point. A blank orientation gives 0°.
                                            cb.ShowTextAligned(
                                                !string.IsNullOrWhiteSpace(objTemplateInfo.textAlign) ? Convert.ToInt16(objTemplateInfo.textAlign) != 3 ? Convert.ToInt16(objTemplateInfo.textAlign) : PdfContentByte.ALIGN_LEFT : PdfContentByte.ALIGN_LEFT, item.ToString(),
                                                newX, newY, objTemplateInfo.orientation != "" ? Convert.ToSingle(objTemplateInfo.orientation) : 0);
                                        }
                                    }
                                }

                                // Closes the text block opened for this field. Image and barcode
                                // fields that follow draw outside it.
                                cb.EndText(); //To END Writing the Text.

                            }
                        }
                    }
                }

                // Closing the document writes the page and closes the file stream. If no field
                // drew anything, iTextSharp refuses to close a document with no pages, and the
                // outer catch ends the method before the conversion.
                document.Close();//Close Document

                // We close the writer
                pdfWriteItem.Close();

                // The page size is recomputed from the header strings in the same way. The
                // finished PDF is then handed to ConvertPdfToPrintImage together with the printer
                // name and "PO".
                if (objtemplatedetailslist.Count > 0)
                {
                    // The header strings are parsed again, so the size handed on always matches
                    // the page just written.
                    docWidth = Convert.ToSingle(templateheaderwidth) * 96;
                    docHeight = Convert.ToSingle(templateheaderheight) * 96;

                    // ConvertPdfToPrintImage is called only after the document and the writer are
                    // closed, so it works on a finished PDF. The fixed text "PO" is passed along
                    // with the template name, the page size and the printer name.
                    ConvertPdfToPrintImage(Templatename,docWidth,docHeight, PrinterName,"PO");
                }

            }
            catch (Exception objError)
            {
                // A bare throw rethrows the same exception object with its original stack trace,
                // so callers see where the failure actually happened.
                throw;
            }
            return tempspecfileFinal;
        }
    }
}
