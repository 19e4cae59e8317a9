/*
 * Prints labels for one sales receipt. For each element of objdatasource whose RefNumber matches,
 * it works out a copy count and picks that line's extension dictionary. It then draws every
 * template field onto a one-page PDF through iTextSharp's direct content, as a picture, a barcode
 * or text. Values come from clsSalesReceiptLineItems properties found by reflection, from keywords
 * such as static or DateStamp, or from the extension dictionary when no property fits.
 * ConvertPdfToPrintImage converts the closed PDF and PrintDateRangeUDFLabel prints it before the
 * next line reuses the same file names. One print record follows the loop.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Text;
using ZXing;
using ZXing.QrCode;
using System.Windows.Forms;
using Font = System.Drawing.Font;
using FontStyle = System.Drawing.FontStyle;

namespace LabelConnector
{
    public partial class clsTemplateLabelXmlwork
    {
        /// <summary>
        /// Draws one label PDF for each line of objdatasource whose RefNumber matches Invsearchno,
        /// turns it into an image and prints it, then records the run. objdatasource must hold only
        /// clsSalesReceiptLineItems, since the foreach casts every element. Errors while drawing a
        /// field are mostly swallowed; those that end the run reach the caller.
        /// </summary>
        public string GetSalesReceiptUDFFilterOrders(string Invsearchno, string Templatename, string templateheaderwidth, string templateheaderheight, string TransType, List<clsTemplateLabelXmlwork> objtemplatedetailslist, ArrayList objdatasource, string pstrprintername, List<Dictionary<string, string>> lobjDataExtension1, string PrinterName)
        {
            // Copy count for the line being printed. It is passed to PrintDateRangeUDFLabel for
            // each printed line, shown by PrintLblQty text fields, and sent to
            // PrintUpdateforCustomers once at the end. If objdatasource is empty the loop never
            // runs, so the record written after it carries 0 as the count.
            int rcounter = 0;
            // sReturn keeps the template name for the print record written after the loop. The
            // method itself returns strvalue, not this value, so callers never see it.
            string sReturn = Templatename;
            // width and height are replaced by the template size in points before the first field
            // is drawn, so 48 here is only a starting value. Every centring sum below, such as
            // width / 2 minus half an image width, reads them only after that point. A template 2
            // wide therefore centres on x 96.
            float width = 48;
            float height = 48;
            // Size handed to ConvertPdfToPrintImage. It is recomputed from the template header
            // with the same factor of 96 as the page, so the image and the PDF page have equal
            // dimensions; a 2 by 1.25 template gives 192 by 120 for both.
            float Printlblwidth = 48;
            float Printlblheight = 48;
            // Running offsets for multi-line text. Each orientation branch sets them before
            // drawing its first line, then adds a fixed step or the font size after each line, so
            // the 48 here is replaced before it reaches a drawing call. They are shared by all
            // fields and reset per field by the branch that draws it.
            float textwidth = 48;
            float textheight = 48;

            // Height every linear barcode image is stretched to. It is assigned for every field
            // from imgheight before any barcode code reads it, and it is cast to float when the
            // image is scaled. An empty imgheight makes it 0.
            float? barcodeheight;
            // Dividing by 0.010416 multiplies by about 96.006, so a template value of 0.5 becomes
            // about 48.0 on the page.
            float textalignment = (float)0.010416;

            // Image path handed to PrintDateRangeUDFLabel for each printed line. It is rebuilt
            // after each line is drawn and always names the same file as templatepath.
            string finalstring = string.Empty;
            // Per-field position and font size in points. Positions come from the template
            // coordinates divided by textalignment, while Fontsize is used as it stands, so a
            // template value of 10 draws 10-point text. All three are set again at the top of the
            // field loop.
            float Lableposx, Lableposy, Fontsize;
            // Image path cleared before each matching line is drawn. It names a file inside a
            // folder named after the template, under the user's application data folder, so two
            // templates never share an image file.
            string templatepath = string.Empty;
            float? labelwidth, barcodenewwidth;
            // PDF path cleared before each line. The writer below creates the PDF at this same
            // path.
            string tempPath = string.Empty;
            // Side length handed to BarcodeQRCode. It is computed for each QR field just before
            // that code is built, so a value from an earlier QR field never reaches a later one.
            int QRwidth = 0;
            // Return value of the method. Nothing in this method assigns it after this point, so a
            // normal return gives an empty string, and failures reach the caller as exceptions
            // instead.
            string strvalue = string.Empty;
            // Text after WordWrap or LineBreakByChar for the current text field. It is split on
            // "\r\n" to draw one line at a time, and in the newline-breaking path it is also
            // passed whole to frmgetsize for measuring when textAlign is 3.
            string data = string.Empty;
            // Field names split from a delimited datasource. The list is rebuilt for every
            // delimited field, so names from one field never leak into another.
            List<string> datasource = null;
            string templateoutputpath = string.Empty;
            // Every setting below is read through GetLabelConfigSettings at the point of use
            // rather than once up front. MultiSRMode is read once per element, and
            // SubItemOfBarcode, LineBreakEnable and the image folder settings once per field or
            // part that needs them.
            QBConfiguration qbconfig = new QBConfiguration();

            // Both paths depend only on the template name, so every matching line overwrites the
            // same PDF and the same Tiff.
            templatepath = System.Environment.ExpandEnvironmentVariables("%appdata%\\QuickBooks Label Connector\\PdfPrintImagesList\\" + Templatename + "\\" + Templatename + ".Tiff");
            // tempPath and templateoutputpath name the same PDF file. Clearing tempPath therefore
            // clears the file the writer is about to recreate for this line.
            tempPath = System.Environment.ExpandEnvironmentVariables("%appdata%\\QuickBooks Label Connector\\ZPLPrint\\" + Templatename + ".pdf");

            // Every element is visited, including lines of other receipts, and the order of
            // objdatasource is the print order. An element that is not a clsSalesReceiptLineItems
            // stops the method with an InvalidCastException when it is reached, after any earlier
            // matching lines have already been printed.
            foreach (clsSalesReceiptLineItems objrsSalesOrders in objdatasource)
            {
                // rcounter is reset for every element before the match check. After the loop it
                // therefore holds the value computed for the last element of objdatasource,
                // matched or not, and the print record at the end uses that value.
                rcounter = 0;
                // The discard reads the quantity without using it. The quantity is read again
                // where it matters, in the copy count just below and in QtyOnLabel text fields.
                _ = objrsSalesOrders.SalesReceiptQty;

                // Read once per element, whether or not the element matches the receipt being
                // printed.
                string MultiSRVal = qbconfig.GetLabelConfigSettings("MultiSRMode");

                // MultiSRMode "S" gives one label per line. Any other value gives one label per
                // unit of quantity; a quantity of 3 gives rcounter 3.
                if (MultiSRVal == "S")
                {
                    // With one copy per line, a label can still show the real line quantity
                    // through a QtyOnLabel text field, while PrintLblQty shows 1.
                    rcounter = 1;
                }
                else
                {
                    // A quantity that Convert.ToInt32 cannot convert throws out of this method,
                    // because no try surrounds this step.
                    int loopqty2 = System.Convert.ToInt32(objrsSalesOrders.SalesReceiptQty);
                    // rcounter was reset to 0 just above, so the sum is the line quantity itself.
                    // A quantity of 0 gives this line a copy count of 0 when
                    // PrintDateRangeUDFLabel is called for it.
                    rcounter += loopqty2;
                }

                // A fresh one-element list is built for every element, matched or not. For a
                // matched line it holds only that line, and every value lookup below reads through
                // it at index i.
                List<clsSalesReceiptLineItems> objdatasource1 = new List<clsSalesReceiptLineItems>();

                // Only lines of the requested receipt are drawn and printed. Trimming both sides
                // lets padded numbers match.
                if (objrsSalesOrders.RefNumber.Trim() == Invsearchno.Trim())
                {
                    // The PDF left by the previous matching line is removed before the new one is
                    // written to the same path.
                    if (File.Exists(tempPath))
                    {
                        // Collecting and waiting for finalizers lets any unreachable stream or
                        // image from the previous label release its handle, so the delete does not
                        // fail on a file still held open.
                        GC.Collect();
                        GC.WaitForPendingFinalizers();
                        // If the file is still locked after the collection, File.Delete throws
                        // IOException. That happens outside every try, so it ends the method
                        // before this line is drawn.
                        File.Delete(tempPath);
                    }

                    // Deleting the old image first means this path no longer holds the previous
                    // line's picture if no new one is written below.
                    if (File.Exists(templatepath))
                    {
                        GC.Collect();
                        GC.WaitForPendingFinalizers();
                        // As with the PDF, a lock on the image makes File.Delete throw before
                        // anything for this line is drawn, and the method ends there.
                        File.Delete(templatepath);
                    }

                    // _obj exists only so its runtime type can be read for the property lookups
                    // below.
                    clsSalesReceiptLineItems _obj = null;

                    // retstr carries the resolved value of whichever field or part is being
                    // handled. It is declared once per matching line and shared by all of that
                    // line's fields and parts, and it is converted to text only when appended or
                    // drawn.
                    object retstr = null;
                    // Any exception that escapes the drawing code, including those the inner try
                    // rethrows, is rethrown from here. PrintDateRangeUDFLabel is then skipped for
                    // this line, and the remaining elements of objdatasource are not processed.
                    try
                    {
                        // objdatasource1 holds only the current line, so every "for i <
                        // objdatasource1.Count" loop below runs exactly once, with i = 0.
                        objdatasource1.Add(objrsSalesOrders);

                        // Set below to clsSalesReceiptLineItems. Every property name in the
                        // template is looked up against this type.
                        Type type;

                        // Starts empty for each matching line, so one line's extension values
                        // never carry over to the next line.
                        Dictionary<string, string> Extendet = new Dictionary<string, string>();

                        // Each extension dictionary must carry a lower-case "refnumber" key shaped
                        // "RefNumber&TxnLineID". Single throws when the key is missing, and
                        // refsplit[1] throws when there is no '&'; either one is rethrown to the
                        // caller and nothing is printed for this line. When several dictionaries
                        // match, the last one wins. When none match, Extendet stays empty and every
                        // extension lookup below yields an empty value.
                        foreach (Dictionary<string, string> Table2 in lobjDataExtension1)
                        {
                            // The receipt number and line ID are compared exactly here, without
                            // trimming, unlike the RefNumber test that selected this line. A
                            // padded receipt number can therefore select a line and still find no
                            // extension data for it.
                            KeyValuePair<string, string> myKVP = Table2.Single(x => x.Key == "refnumber");
                            string value = myKVP.Value;
                            string[] refsplit = value.Split('&');
                            // A value with more than one '&' still matches on its first two
                            // pieces; "R1&L1&x" compares "R1" and "L1" and ignores the rest.
                            if (Convert.ToString(refsplit[0]) == objrsSalesOrders.RefNumber && Convert.ToString(refsplit[1]) == objrsSalesOrders.SalesReceiptLineTxnLineID)
                            {
                                Extendet = Table2;
                            }
                        }

                        // A new empty instance is created only to read its type. Field values come
                        // from the current line in objdatasource1, or from objrsSalesOrders for
                        // QtyOnLabel, and never from this instance.
                        _obj = new clsSalesReceiptLineItems();
                        type = _obj.GetType();
                        #region Pdf Code
                        // This inner try only rethrows, so it changes nothing about which
                        // exceptions leave the method; the outer try does the same.
                        try
                        {
                            clsSalesReceiptLineItems _objSalesReceipts = null;
                            _objSalesReceipts = new clsSalesReceiptLineItems();
                            // type is set again to the same class, clsSalesReceiptLineItems, so
                            // the lookups below behave as they would with the earlier assignment.
                            type = _objSalesReceipts.GetType();

                            // The output folder is created on first use. This PDF path is the same
                            // as tempPath, cleared above.
                            templateoutputpath = System.Environment.ExpandEnvironmentVariables("%appdata%\\QuickBooks Label Connector\\ZPLPrint\\" + Templatename + ".pdf");
                            // CreateDirectory also creates any missing parent folders, so a
                            // profile without the application's folder still gets the whole path
                            // before the writer opens its file.
                            if (!Directory.Exists(System.Environment.ExpandEnvironmentVariables("%appdata%\\QuickBooks Label Connector\\ZPLPrint")))
                            {
                                Directory.CreateDirectory(System.Environment.ExpandEnvironmentVariables("%appdata%\\QuickBooks Label Connector\\ZPLPrint"));
                            }

                            // The page size is the template size times 96 on both axes; 2 by 1.25
                            // gives a 192 by 120 point page. Convert.ToSingle parses with the
                            // current culture.
                            width = Convert.ToSingle(templateheaderwidth) * 96;
                            height = Convert.ToSingle(templateheaderheight) * 96;

                            // All four margins are zero, so the page is the whole label and every
                            // position below is absolute.
                            Document pdfDoc = new Document(new iTextSharp.text.Rectangle(width, height), 0, 0, 0, 0);

                            // FileMode.Create truncates the PDF left by the previous line.
                            // writer.Close at the end of the try also closes this stream.
                            PdfWriter writer = PdfWriter.GetInstance(pdfDoc, new FileStream(templateoutputpath, FileMode.Create));
                            // The document must be open before anything is drawn through
                            // DirectContent.
                            pdfDoc.Open();
                            // All drawing goes straight to this page canvas at absolute positions.
                            // Nothing is added to the document flow, so margins and page breaks
                            // play no part, and anything placed past the page edge is simply cut
                            // off.
                            PdfContentByte cb = writer.DirectContent;

                            // With the four margins at zero, the adjustments below leave area
                            // equal to the page rectangle.
                            Rectangle area = new Rectangle(pdfDoc.PageSize);
                            area.Left += pdfDoc.LeftMargin;
                            area.Right -= pdfDoc.RightMargin;
                            area.Top -= pdfDoc.TopMargin;
                            area.Bottom += pdfDoc.BottomMargin;

                            /// This parameter will Design the barcode and add it into the doc
                            if (objtemplatedetailslist.Count > 0)
                            {
                                // An exception thrown while drawing a field, and not caught closer
                                // in, ends this try. The remaining fields, the PDF close and the
                                // image conversion are then skipped for this line, and the
                                // exception is rethrown, so nothing is printed for it.
                                foreach (clsTemplateLabelXmlwork nq in objtemplatedetailslist)
                                {
                                    // Template coordinates are scaled by about 96; an xposition of
                                    // 0.5 lands at about 48.0. The PDF origin is the bottom-left
                                    // corner, so yposition counts up from the bottom edge.
                                    Lableposx = Convert.ToSingle(nq.xposition) / textalignment;
                                    Lableposy = Convert.ToSingle(nq.yposition) / textalignment;
                                    // Fontsize feeds both text fields and the human-readable text
                                    // of linear barcodes. A non-numeric fontsize throws here,
                                    // before the field type is checked, and so ends drawing for
                                    // the whole line, whatever kind of field it is.
                                    Fontsize = nq.fontsize != "" ? Convert.ToSingle(nq.fontsize) : 0;
                                    // Empty sizes become 0 rather than throwing. barcodeheight is
                                    // the height every linear barcode is stretched to; an
                                    // imgheight of 0.5 gives about 48.
                                    barcodeheight = nq.imgheight != "" ? Convert.ToSingle(nq.imgheight) / textalignment : 0;
                                    // labelwidth and barcodenewwidth are scaled the same way as
                                    // barcodeheight. An empty value gives 0 rather than throwing;
                                    // a non-numeric one throws and ends drawing for the line.
                                    labelwidth = nq.imgwidth != "" ? Convert.ToSingle(nq.imgwidth) / textalignment : 0;
                                    barcodenewwidth = nq.imgnewwidth != "" ? Convert.ToSingle(nq.imgnewwidth) / textalignment : 0;

                                    // Fields of type image and line are both placed as pictures.
                                    // Every other type that is not barcode is drawn as text.
                                    if (nq.fieldtype.ToLower().Trim() == "image" || nq.fieldtype.ToLower().Trim() == "line")
                                    {
                                        // A datasourcetext of "0" or blank means a fixed picture
                                        // stored in the template. Anything else names a field
                                        // whose value is a file name in the image directory.
                                        if (nq.datasourcetext == "0" || string.IsNullOrWhiteSpace(nq.datasourcetext))
                                        {
                                            // A stored picture takes priority. Only a blank
                                            // imagestring falls back to the default picture file.
                                            if (!string.IsNullOrWhiteSpace(nq.imagestring))
                                            {
                                                // A malformed imagestring throws here and, with no
                                                // catch closer in, ends drawing for this line.
                                                Byte[] bytes = Convert.FromBase64String(nq.imagestring);
                                                // GetInstance works out the image format from the
                                                // decoded bytes, so the stored picture may be any
                                                // format iTextSharp can read.
                                                iTextSharp.text.Image Logo_jpg = iTextSharp.text.Image.GetInstance(bytes);

                                                // ScaleAbsolute overrides ScaleToFit, so the logo is
                                                // forced to exactly half the template width and
                                                // height and its aspect ratio is not kept. For
                                                // example, 200 by 80 becomes 100 by 40.
                                                Logo_jpg.ScaleToFit(Convert.ToSingle(nq.imgwidth) / 2, Convert.ToSingle(nq.imgheight) / 2);
                                                Logo_jpg.ScaleAbsolute(Convert.ToSingle(nq.imgwidth) / 2, Convert.ToSingle(nq.imgheight) / 2);
                                                // SetAbsolutePosition places the lower-left corner
                                                // of the picture at the field's position, measured
                                                // from the bottom-left of the page.
                                                Logo_jpg.SetAbsolutePosition(Lableposx, Lableposy);
                                                // An empty orientation means no rotation. Any other
                                                // text must parse as a number, or the throw ends
                                                // drawing for this line.
                                                Logo_jpg.RotationDegrees = nq.orientation != "" ? Convert.ToSingle(nq.orientation) : 0;
                                                cb.AddImage(Logo_jpg);
                                            }
                                            else
                                            {
                                                // The default picture is drawn at the full template
                                                // size, not halved like the stored picture.
                                                iTextSharp.text.Image Logo_jpg = iTextSharp.text.Image.GetInstance(System.Environment.ExpandEnvironmentVariables("%appdata%\\QuickBooks Label Connector\\Images\\default.png"));
                                                // Unlike the stored picture, the default picture is
                                                // not halved; imgwidth 100 and imgheight 40 draw it
                                                // 100 by 40. A missing default.png makes GetInstance
                                                // throw and ends drawing for this line.
                                                Logo_jpg.ScaleToFit(Convert.ToSingle(nq.imgwidth), Convert.ToSingle(nq.imgheight));
                                                Logo_jpg.ScaleAbsolute(Convert.ToSingle(nq.imgwidth), Convert.ToSingle(nq.imgheight));
                                                Logo_jpg.SetAbsolutePosition(Lableposx, Lableposy);
                                                Logo_jpg.RotationDegrees = nq.orientation != "" ? Convert.ToSingle(nq.orientation) : 0;
                                                cb.AddImage(Logo_jpg);
                                            }
                                        }
                                        else
                                        {
                                            #region Product image 
                                            try
                                            {
                                                string strproductrefnumber = string.Empty;
                                                // Extension keys are stored upper-case.
                                                // datasourcetext is tried first, then datasource; a
                                                // missing key leaves an empty file name.
                                                if (Extendet.ContainsKey(nq.datasourcetext.Trim().ToUpper()))
                                                {
                                                    // ContainsKey is checked first, so TryGetValue
                                                    // always finds the key here. strproductrefnumber is
                                                    // the stored value even when that value is an empty
                                                    // string.
                                                    Extendet.TryGetValue(nq.datasourcetext.Trim().ToUpper(), out strproductrefnumber);
                                                    retstr = strproductrefnumber;
                                                }
                                                else if (Extendet.ContainsKey(nq.datasource.Trim().ToUpper()))
                                                {
                                                    Extendet.TryGetValue(nq.datasource.Trim().ToUpper(), out strproductrefnumber);
                                                    retstr = strproductrefnumber;
                                                }
                                                else
                                                {
                                                    retstr = string.Empty;
                                                }

                                            }
                                            catch (Exception ex)
                                            {
                                                // A null datasourcetext or datasource makes Trim
                                                // throw inside the try. The catch turns that into an
                                                // empty file name, so the field is skipped rather
                                                // than ending the line.
                                                retstr = string.Empty;
                                            }
                                            // The configured folder is read for every
                                            // product-image field. With an empty retstr the path
                                            // ends in the separator and names the folder itself,
                                            // so File.Exists below is false and nothing is drawn.
                                            string lstrphotoname = qbconfig.GetLabelConfigSettings("SelectedCustomImageDirectoryPath").ToString();
                                            // The picture is looked up as image directory + "\" +
                                            // value; a value of a.png in directory d gives
                                            // d\a.png.
                                            string lstrphotonamevalue = (lstrphotoname + "\\" + (retstr?.ToString()));


                                            // With SOSyncExcelData "1" and an Excel path set, the
                                            // picture is looked for next to the Excel file
                                            // instead. GetDirectoryName drops the file name from
                                            // that path.
                                            if (qbconfig.GetLabelConfigSettings("SOSyncExcelData").ToString() == "1" && qbconfig.GetLabelConfigSettings("SelectedExcelDirectoryPath").ToString() != "")
                                            {
                                                lstrphotoname = qbconfig.GetLabelConfigSettings("SelectedExcelDirectoryPath").ToString();
                                                // The Excel setting was already tested for an empty
                                                // string above. This repeated test only guards the
                                                // value just read.
                                                if (lstrphotoname != null && lstrphotoname != "")
                                                {
                                                    string directoryName = Path.GetDirectoryName(lstrphotoname);
                                                    // The picture file sits beside the Excel file: a
                                                    // path of d\items.xlsx with value a.png gives
                                                    // d\a.png.
                                                    lstrphotonamevalue = (directoryName + "\\" + (retstr?.ToString()));
                                                }
                                            }

                                            // A missing picture leaves the area blank; no
                                            // placeholder is drawn.
                                            if (File.Exists(lstrphotonamevalue))
                                            {
                                                iTextSharp.text.Image Logo_jpg = null;
                                                // ExpandEnvironmentVariables lets a configured
                                                // folder contain variables such as %appdata%. A path
                                                // without them passes through unchanged.
                                                Logo_jpg = iTextSharp.text.Image.GetInstance(System.Environment.ExpandEnvironmentVariables(lstrphotonamevalue));
                                                // Product pictures are forced to half the template
                                                // width and height, as stored pictures are; 120 by
                                                // 60 gives 60 by 30 whatever the file's own shape.
                                                Logo_jpg.ScaleToFit(Convert.ToSingle(nq.imgwidth) / 2, Convert.ToSingle(nq.imgheight) / 2);
                                                Logo_jpg.ScaleAbsolute(Convert.ToSingle(nq.imgwidth) / 2, Convert.ToSingle(nq.imgheight) / 2);
                                                Logo_jpg.SetAbsolutePosition(Lableposx, Lableposy);
                                                Logo_jpg.RotationDegrees = nq.orientation != "" ? Convert.ToSingle(nq.orientation) : 0;
                                                cb.AddImage(Logo_jpg);
                                            }
                                            #endregion
                                        }
                                    }
                                    else
                                    {
                                        #region Barcode
                                        // Only the type "barcode", ignoring case and outer spaces,
                                        // reaches the barcode branches. Any other type, including
                                        // a misspelling, falls through to the text drawing below.
                                        if (nq.fieldtype.ToLower().Trim() == "barcode")
                                        {
                                            // Barcode types are matched lower-cased. A type not
                                            // listed here draws nothing.
                                            if (nq.barcodetype.ToString().ToLower() == "code128")
                                            {
                                                // A new barcode object is made per field, so no code
                                                // or setting from an earlier field carries into this
                                                // one.
                                                Barcode128 code128 = new Barcode128();
                                                // The human-readable text, when shown, is centred
                                                // under the bars.
                                                code128.TextAlignment = Element.ALIGN_CENTER;



                                                // Value resolution runs inside this loop, once per
                                                // element of objdatasource1, which holds only the
                                                // current line.
                                                for (int i = 0; i < objdatasource1.Count; i++)
                                                {
                                                    string finalval = string.Empty;
                                                    StringBuilder strbuild = new StringBuilder();

                                                    // With a delimiter, datasource lists several field
                                                    // names joined by it. Each name is resolved and the
                                                    // non-empty values are joined back with the same
                                                    // delimiter; names A,B with values X and Y give
                                                    // "X,Y". The delimiter is swapped for '~' before
                                                    // splitting, so a literal '~' in the list also
                                                    // splits it.
                                                    if (!string.IsNullOrEmpty(nq.delimiter))
                                                    {
                                                        datasource = new List<string>();
                                                        int incrementid = 0;
                                                        string deliem = nq.delimiter;
                                                        // With delimiter ",", "A, B" becomes "A~ B" and
                                                        // splits into "A" and " B". The space stays for the
                                                        // keyword tests, while the property lookup below
                                                        // trims it.
                                                        string query = nq.datasource.Replace(nq.delimiter, "~");
                                                        datasource = query.Split('~').ToList();
                                                        foreach (string dr in datasource)
                                                        {
                                                            // propertyinfo is null for any name that is not a
                                                            // property of clsSalesReceiptLineItems. The GetValue
                                                            // call then throws, and that exception is what sends
                                                            // the name to the extension-data lookup in the
                                                            // catch. Keyword names such as "static" never reach
                                                            // GetValue, so the null does not matter for them.
                                                            System.Reflection.PropertyInfo propertyinfo = type.GetProperty(dr.ToString().Replace(Environment.NewLine, string.Empty).Trim());
                                                            try
                                                            {
                                                                // Keyword tests use the untrimmed name, while the
                                                                // property lookup above trims it. A keyword with
                                                                // surrounding spaces is therefore treated as a
                                                                // property name.
                                                                if (dr.ToString().ToLower() == "static")
                                                                {
                                                                    // A "static" part takes the template's testdata as
                                                                    // its text, so the sample text set in the template
                                                                    // is printed as it is. A null testdata makes
                                                                    // ToString throw, and the catch then looks up
                                                                    // "STATIC" in the extension data.
                                                                    retstr = nq.testdata.ToString();
                                                                }
                                                                else
                                                                {
                                                                    // Static1 takes the second half of a "name∬value"
                                                                    // entry in datasourcetext. incrementid counts
                                                                    // Static1 uses within this field: the first Static1
                                                                    // takes the first such entry, the second Static1 the
                                                                    // second. For example, "a∬X,b∬Y" with two Static1
                                                                    // names gives X then Y.
                                                                    if (dr.ToString().ToLower() == "Static1".ToLower())
                                                                    {
                                                                        string query1 = nq.datasourcetext.Replace(nq.delimiter, "~");
                                                                        List<string> datasource1 = query1.Split('~').ToList();
                                                                        int count = 0;
                                                                        foreach (string dr1 in datasource1)
                                                                        {
                                                                            // Entries without ∬ are skipped and do not count
                                                                            // toward incrementid, so "a∬X,plain,b∬Y" still gives
                                                                            // X then Y for two Static1 parts.
                                                                            string[] expressionvalue = dr1.Split('∬');
                                                                            if (expressionvalue.Length > 1)
                                                                            {
                                                                                if (count == incrementid)
                                                                                {
                                                                                    retstr = expressionvalue[1];
                                                                                    // Advancing incrementid here makes the next Static1
                                                                                    // part in the same field take the next entry. A
                                                                                    // Static1 part with no entry left for it does not
                                                                                    // assign retstr here.
                                                                                    incrementid = incrementid + 1;
                                                                                    break;
                                                                                }
                                                                                count = count + 1;
                                                                            }

                                                                        }
                                                                    }
                                                                    else if (dr.ToString().ToLower() == "TimeStamp".ToLower())
                                                                    {
                                                                        DateTime dt = DateTime.Now;
                                                                        // Time and date stamps use the formats held in
                                                                        // ModGlobal. The date is moved by
                                                                        // ModGlobal.DateShift days; a shift of 30 prints the
                                                                        // date 30 days ahead.
                                                                        retstr = dt.ToString(ModGlobal.TimeStamp);
                                                                    }
                                                                    else if (dr.ToString().ToLower() == "DateStamp".ToLower())
                                                                    {
                                                                        DateTime dt = DateTime.Now;
                                                                        dt = dt.AddDays(ModGlobal.DateShift);
                                                                        // Convert.ToString turns a null ModGlobal.DataStamp
                                                                        // into an empty string, and an empty format makes
                                                                        // DateTime.ToString use the general date and time
                                                                        // pattern of the current culture.
                                                                        retstr = dt.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                                    }
                                                                    else if (dr.ToString().ToLower() == "Item Name/Number".ToLower() && qbconfig.GetLabelConfigSettings("SubItemOfBarcode") == "1" && !string.IsNullOrEmpty(((clsSalesReceiptLineItems)objdatasource1[i]).SubItemof))
                                                                    {
                                                                        // With SubItemOfBarcode "1" and a non-empty
                                                                        // SubItemof, the part "Item Name/Number" prints
                                                                        // SalesReceiptItemName. Otherwise that name matches
                                                                        // no property, so GetValue throws and the catch
                                                                        // looks up "ITEM NAME/NUMBER" in the extension data.
                                                                        retstr = ((clsSalesReceiptLineItems)objdatasource1[i]).SalesReceiptItemName.ToString();
                                                                    }
                                                                    else
                                                                    {
                                                                        // GetValue returns the property value boxed as an
                                                                        // object. A null property value leaves retstr null,
                                                                        // and the empty test after the catch then drops the
                                                                        // part along with its delimiter.
                                                                        retstr = propertyinfo.GetValue(objdatasource1[i], null);
                                                                    }
                                                                }
                                                            }
                                                            catch (Exception ex)
                                                            {
                                                                // This is the fallback for names that are not
                                                                // properties. The extension data for this line is
                                                                // searched by the upper-cased part name, then by the
                                                                // whole datasource string; anything else yields an
                                                                // empty value.
                                                                retstr = string.Empty;
                                                                // Only the extension lookup is guarded here. A
                                                                // failure inside it, such as a null datasource,
                                                                // leaves the part empty instead of ending the line.
                                                                try
                                                                {
                                                                    string strproductrefnumber = string.Empty;
                                                                    // The part is trimmed and upper-cased to match the
                                                                    // stored keys, so a part " qty" looks up "QTY".
                                                                    if (Extendet.ContainsKey(dr.Trim().ToUpper()))
                                                                    {
                                                                        Extendet.TryGetValue(dr.Trim().ToUpper(), out strproductrefnumber);
                                                                        retstr = strproductrefnumber;
                                                                    }
                                                                    else if (Extendet.ContainsKey(nq.datasource.Trim().ToUpper()))
                                                                    {
                                                                        // The whole datasource, delimiters included, is
                                                                        // tried second; a datasource "A,B" looks up the key
                                                                        // "A,B".
                                                                        Extendet.TryGetValue(nq.datasource.Trim().ToUpper(), out strproductrefnumber);
                                                                        retstr = strproductrefnumber;
                                                                    }
                                                                    else
                                                                    {
                                                                        retstr = string.Empty;
                                                                    }

                                                                }
                                                                catch (Exception ex1)
                                                                {
                                                                    retstr = string.Empty;
                                                                }
                                                            }
                                                            // Empty values are dropped together with their
                                                            // delimiter, so missing fields leave no doubled
                                                            // separators.
                                                            if (!string.IsNullOrEmpty(Convert.ToString(retstr)))
                                                            {
                                                                // StringBuilder.Append uses the value's ToString, so
                                                                // numbers and other property types appear in the
                                                                // current culture's default form.
                                                                strbuild.Append(retstr);
                                                                strbuild.Append(deliem);
                                                            }
                                                        }
                                                        // strbuild is non-empty only when at least one part
                                                        // produced text.
                                                        if (strbuild.Length != 0)
                                                        {
                                                            // Strips the trailing delimiter, then removes "∬∬"
                                                            // and turns "--" into a space; "A--B,C," becomes "A
                                                            // B,C".
                                                            retstr = strbuild.ToString().Remove(strbuild.Length - nq.delimiter.Length, nq.delimiter.Length);
                                                            retstr = retstr.ToString().Replace("∬∬", "");
                                                            retstr = retstr.ToString().Replace("--", " ");
                                                        }
                                                        else
                                                        {
                                                            // When every part is empty, retstr still holds the
                                                            // last empty part. The code set below is then empty
                                                            // and no barcode is drawn.
                                                            finalval = "";
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // Without a delimiter, datasourcetext names a single
                                                        // field.
                                                        System.Reflection.PropertyInfo propertyinfo = type.GetProperty(nq.datasourcetext.ToString().Replace(Environment.NewLine, string.Empty).Trim());
                                                        try
                                                        {
                                                            // The keyword tests here compare the untrimmed
                                                            // datasourcetext, so " static" is not a keyword. It
                                                            // is looked up as a property, which fails, and then
                                                            // as the extension key "STATIC".
                                                            if (nq.datasourcetext.ToString().ToLower() == "static")
                                                            {
                                                                retstr = nq.testdata.ToString();
                                                            }
                                                            else if (nq.datasourcetext.ToString().ToLower() == "TimeStamp".ToLower())
                                                            {
                                                                DateTime dt = DateTime.Now;
                                                                retstr = dt.ToString(ModGlobal.TimeStamp);
                                                            }
                                                            else if (nq.datasourcetext.ToString().ToLower() == "DateStamp".ToLower())
                                                            {
                                                                DateTime dt = DateTime.Now;
                                                                dt = dt.AddDays(ModGlobal.DateShift);
                                                                retstr = dt.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                            }
                                                            else if (nq.datasourcetext.ToLower() == "salesprice")
                                                            {
                                                                // For this barcode the sales price is encoded as the
                                                                // raw property value, without the two-decimal
                                                                // formatting that the UPC-A and Code 39 branches
                                                                // apply.
                                                                retstr = propertyinfo.GetValue(objdatasource1[i], null);
                                                            }
                                                            else if (nq.datasourcetext.ToLower() == "SalesReceiptLineItemRefFullName".ToLower() && qbconfig.GetLabelConfigSettings("SubItemOfBarcode") == "1" && !string.IsNullOrEmpty(((clsSalesReceiptLineItems)objdatasource1[i]).SubItemof))
                                                            {
                                                                // In single-field mode the sub-item swap is keyed on
                                                                // SalesReceiptLineItemRefFullName rather than on
                                                                // "Item Name/Number".
                                                                retstr = ((clsSalesReceiptLineItems)objdatasource1[i]).SalesReceiptItemName.ToString();
                                                            }
                                                            else
                                                            {
                                                                retstr = propertyinfo.GetValue(objdatasource1[i], null);
                                                            }
                                                        }
                                                        catch (Exception ex)
                                                        {
                                                            // retstr is cleared first, so a failed lookup does
                                                            // not keep an earlier value. datasourcetext is then
                                                            // tried as an upper-cased extension key, then
                                                            // datasource.
                                                            retstr = string.Empty;
                                                            try
                                                            {
                                                                string strproductrefnumber = string.Empty;
                                                                if (Extendet.ContainsKey(nq.datasourcetext.Trim().ToUpper()))
                                                                {
                                                                    Extendet.TryGetValue(nq.datasourcetext.Trim().ToUpper(), out strproductrefnumber);
                                                                    retstr = strproductrefnumber;
                                                                }
                                                                else if (Extendet.ContainsKey(nq.datasource.Trim().ToUpper()))
                                                                {
                                                                    Extendet.TryGetValue(nq.datasource.Trim().ToUpper(), out strproductrefnumber);
                                                                    retstr = strproductrefnumber;
                                                                }
                                                                else
                                                                {
                                                                    retstr = string.Empty;
                                                                }

                                                            }
                                                            catch (Exception ex1)
                                                            {
                                                                retstr = string.Empty;
                                                            }
                                                        }
                                                    }
                                                    // Only the value from the last pass is kept; with
                                                    // one line in objdatasource1, that is the only pass.
                                                    code128.Code = retstr != null ? retstr.ToString() : string.Empty;



                                                }
                                                // These settings are applied after Code and take
                                                // effect when CreateImageWithBarcode builds the
                                                // image below.
                                                code128.StartStopText = false;
                                                code128.CodeType = Barcode.EAN13;
                                                code128.ChecksumText = true;
                                                code128.GenerateChecksum = true;
                                                code128.Extended = true;

                                                try
                                                {
                                                    // An empty value draws nothing. Any error while
                                                    // building or placing the barcode is swallowed, so
                                                    // the field is simply missing from the label.
                                                    if (code128.Code != null && code128.Code != string.Empty)
                                                    {

                                                        // The human-readable text is hidden when the font
                                                        // size is 0 or barcharvisible is "False".
                                                        // barcharvisible must parse as a Boolean; any other
                                                        // text throws into the empty catch below and drops
                                                        // the barcode.
                                                        if (Fontsize == 0 || Convert.ToBoolean(nq.barcharvisible) == false)
                                                        {
                                                            // A null Font draws bars only, so the label gets no
                                                            // text line under the barcode.
                                                            code128.Font = null;
                                                        }
                                                        else
                                                        {
                                                            // Helvetica with the CP1252 encoding, not embedded
                                                            // in the PDF.
                                                            code128.Font = BaseFont.CreateFont(BaseFont.HELVETICA, BaseFont.CP1252, false);
                                                            code128.Size = Fontsize;
                                                            // A positive Baseline puts the text that far below
                                                            // the bars.
                                                            code128.Baseline = Fontsize;
                                                        }
                                                        // X is the narrow bar width in points. It is taken
                                                        // from imgwidth as it is, not scaled by 96 like the
                                                        // positions.
                                                        code128.X = Convert.ToSingle(nq.imgwidth);

                                                        // Bars and text are both drawn in black. The image
                                                        // size follows from Code, X and the font settings,
                                                        // and is read below for centring.
                                                        iTextSharp.text.Image img1 = code128.CreateImageWithBarcode(cb, BaseColor.BLACK, BaseColor.BLACK);

                                                        // The width stays as generated; only the height is
                                                        // forced to barcodeheight, so the bars stretch
                                                        // vertically.
                                                        img1.ScaleAbsolute(img1.Width, (float)barcodeheight);
                                                        // LabelAlign "1" centres the barcode on the page:
                                                        // horizontally at 0 and 180 degrees, vertically at
                                                        // 90 and 270, where the unrotated width runs along
                                                        // the page height. A 100-wide image on a 192-wide
                                                        // page starts at x 46.
                                                        if (nq.LabelAlign == "1")
                                                        {
                                                            // orientation is parsed again for each comparison.
                                                            // With LabelAlign "1" an empty orientation makes
                                                            // Convert.ToSingle throw, and the empty catch below
                                                            // drops this barcode; without it, an empty
                                                            // orientation simply means no rotation.
                                                            if (Convert.ToSingle(nq.orientation) == 0)
                                                            {
                                                                img1.SetAbsolutePosition(width / 2 - img1.Width / 2, Lableposy);
                                                            }
                                                            else if (Convert.ToSingle(nq.orientation) == 90)
                                                            {
                                                                // At 90 degrees the vertical position is centred
                                                                // using the unrotated width; a 100-wide image on a
                                                                // 120-high page starts at y 10.
                                                                img1.SetAbsolutePosition(Lableposx, height / 2 - img1.Width / 2);
                                                            }
                                                            else if (Convert.ToSingle(nq.orientation) == 180)
                                                            {
                                                                img1.SetAbsolutePosition(width / 2 - img1.Width / 2, Lableposy);
                                                            }
                                                            else if (Convert.ToSingle(nq.orientation) == 270)
                                                            {
                                                                img1.SetAbsolutePosition(Lableposx, height / 2 - img1.Width / 2);
                                                            }
                                                            else
                                                            {
                                                                // Angles other than 0, 90, 180 and 270 ignore
                                                                // LabelAlign and use the template position.
                                                                img1.SetAbsolutePosition(Lableposx, Lableposy);
                                                            }

                                                        }
                                                        else
                                                        {
                                                            img1.SetAbsolutePosition(Lableposx, Lableposy);
                                                        }



                                                        img1.RotationDegrees = nq.orientation != "" ? Convert.ToSingle(nq.orientation) : 0;
                                                        cb.AddImage(img1);
                                                    }
                                                }
                                                catch (Exception exb)
                                                {
                                                }
                                            }
                                            else if (nq.barcodetype.ToString().ToLower() == "qrcode")
                                            {
                                                // QR text for this field. The delimiter and
                                                // single-field paths both end with the result in
                                                // supc, while retstr is left holding the last
                                                // resolved part.
                                                string supc = string.Empty;
                                                string code = string.Empty;
                                                // Declared outside the item loop, so parts would
                                                // build up across passes if objdatasource1 held more
                                                // than one line; with the single-line list there is
                                                // only one pass.
                                                StringBuilder strbuild = new StringBuilder();

                                                // One pass, because objdatasource1 holds only the
                                                // current line.
                                                for (int i = 0; i < objdatasource1.Count; i++)
                                                {
                                                    if (!string.IsNullOrEmpty(nq.delimiter))
                                                    {
                                                        datasource = new List<string>();
                                                        int incrementid = 0;
                                                        string deliem = nq.delimiter;
                                                        // Splitting matches the Code 128 branch: "A;B" with
                                                        // delimiter ";" gives "A" and "B".
                                                        string query = (nq.datasource.Replace(nq.delimiter, "~"));
                                                        datasource = query.Split('~').ToList();
                                                        foreach (string dr in datasource)
                                                        {
                                                            System.Reflection.PropertyInfo propertyinfo = type.GetProperty(dr.ToString().Replace(Environment.NewLine, string.Empty).Trim());
                                                            try
                                                            {
                                                                // The parts are tested in this order: static,
                                                                // Static1, timestamp, DateStamp, the sub-item name
                                                                // swap, then a reflected property. Anything that
                                                                // throws goes to the extension lookup in the catch.
                                                                if (dr.ToString().ToLower() == "static")
                                                                {
                                                                    retstr = nq.testdata.ToString();
                                                                }
                                                                else
                                                                {
                                                                    if (dr.ToString().ToLower() == "Static1".ToLower())
                                                                    {
                                                                        string query1 = nq.datasourcetext.Replace(nq.delimiter, "~");
                                                                        List<string> datasource1 = query1.Split('~').ToList();
                                                                        int count = 0;
                                                                        foreach (string dr1 in datasource1)
                                                                        {
                                                                            string[] expressionvalue = dr1.Split('∬');
                                                                            if (expressionvalue.Length > 1)
                                                                            {
                                                                                if (count == incrementid)
                                                                                {
                                                                                    retstr = expressionvalue[1];
                                                                                    incrementid = incrementid + 1;
                                                                                    break;
                                                                                }
                                                                                count = count + 1;
                                                                            }

                                                                        }
                                                                    }
                                                                    else if (dr.ToString().ToLower() == "timestamp")
                                                                    {
                                                                        DateTime dt = DateTime.Now;
                                                                        retstr = dt.ToString(ModGlobal.TimeStamp);
                                                                    }
                                                                    else if (dr.ToString().ToLower() == "DateStamp".ToLower())
                                                                    {
                                                                        DateTime dt = DateTime.Now;
                                                                        dt = dt.AddDays(ModGlobal.DateShift);
                                                                        retstr = dt.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                                    }
                                                                    else if (dr.ToString().ToLower() == "Item Name/Number".ToLower() && qbconfig.GetLabelConfigSettings("SubItemOfBarcode") == "1" && !string.IsNullOrEmpty(((clsSalesReceiptLineItems)objdatasource1[i]).SubItemof))
                                                                    {
                                                                        retstr = ((clsSalesReceiptLineItems)objdatasource1[i]).SalesReceiptItemName.ToString();
                                                                    }
                                                                    else
                                                                    {
                                                                        retstr = propertyinfo.GetValue(objdatasource1[i], null);
                                                                    }
                                                                }
                                                            }
                                                            catch (Exception ex)
                                                            {
                                                                // A failed part is cleared first, so the extension
                                                                // lookups below decide its final value or leave it
                                                                // empty.
                                                                retstr = string.Empty;
                                                                try
                                                                {
                                                                    string strproductrefnumber = string.Empty;
                                                                    if (Extendet.ContainsKey(dr.Trim().ToUpper()))
                                                                    {
                                                                        Extendet.TryGetValue(dr.Trim().ToUpper(), out strproductrefnumber);
                                                                        retstr = strproductrefnumber;
                                                                    }
                                                                    else if (Extendet.ContainsKey(nq.datasource.Trim().ToUpper()))
                                                                    {
                                                                        Extendet.TryGetValue(nq.datasource.Trim().ToUpper(), out strproductrefnumber);
                                                                        retstr = strproductrefnumber;
                                                                    }
                                                                    else
                                                                    {
                                                                        retstr = string.Empty;
                                                                    }

                                                                }
                                                                catch (Exception ex1)
                                                                {
                                                                    retstr = string.Empty;
                                                                }
                                                            }
                                                            // As in the Code 128 branch, the append follows the
                                                            // catch, so a part resolved through the extension-data
                                                            // fallback is added to the QR text too.
                                                            if (!string.IsNullOrEmpty(Convert.ToString(retstr)))
                                                            {
                                                                strbuild.Append(retstr);
                                                                strbuild.Append(deliem);
                                                            }
                                                        }
                                                        if (strbuild.Length != 0)
                                                        {
                                                            // deliem holds the same delimiter as nq.delimiter,
                                                            // so one trailing delimiter is stripped; "X;Y;"
                                                            // becomes "X;Y" before the markers are cleaned.
                                                            supc = strbuild.ToString().Remove(strbuild.Length - deliem.Length, deliem.Length);
                                                            supc = supc.Replace("∬∬", "");
                                                            supc = supc.Replace("--", " ");
                                                        }
                                                        else
                                                        {
                                                            // With every part empty supc is empty, and the
                                                            // whitespace test below skips the QR code for this
                                                            // field.
                                                            supc = "";
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // Single-field mode reads datasourcetext, as the
                                                        // Code 128 branch does, and has no Static1 handling.
                                                        System.Reflection.PropertyInfo propertyinfo = type.GetProperty(nq.datasourcetext.ToString().Replace(Environment.NewLine, string.Empty).Trim());
                                                        try
                                                        {
                                                            if (nq.datasourcetext.ToString().ToLower() == "static")
                                                            {
                                                                retstr = nq.testdata.ToString();
                                                            }
                                                            else if (nq.datasourcetext.ToString().ToLower() == "TimeStamp".ToLower())
                                                            {
                                                                DateTime dt = DateTime.Now;
                                                                retstr = dt.ToString(ModGlobal.TimeStamp);
                                                            }
                                                            else if (nq.datasourcetext.ToString().ToLower() == "DateStamp".ToLower())
                                                            {
                                                                DateTime dt = DateTime.Now;
                                                                dt = dt.AddDays(ModGlobal.DateShift);
                                                                retstr = dt.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                            }
                                                            else if (nq.datasourcetext.ToLower() == "salesprice")
                                                            {
                                                                retstr = propertyinfo.GetValue(objdatasource1[i], null);
                                                            }
                                                            else if (nq.datasourcetext.ToLower() == "SalesReceiptLineItemRefFullName".ToLower() && qbconfig.GetLabelConfigSettings("SubItemOfBarcode") == "1" && !string.IsNullOrEmpty(((clsSalesReceiptLineItems)objdatasource1[i]).SubItemof))
                                                            {
                                                                retstr = ((clsSalesReceiptLineItems)objdatasource1[i]).SalesReceiptItemName.ToString();
                                                            }
                                                            else
                                                            {
                                                                retstr = propertyinfo.GetValue(objdatasource1[i], null);
                                                            }
                                                        }
                                                        catch (Exception ex)
                                                        {
                                                            retstr = string.Empty;
                                                            try
                                                            {
                                                                string strproductrefnumber = string.Empty;
                                                                if (Extendet.ContainsKey(nq.datasourcetext.Trim().ToUpper()))
                                                                {
                                                                    Extendet.TryGetValue(nq.datasourcetext.Trim().ToUpper(), out strproductrefnumber);
                                                                    retstr = strproductrefnumber;
                                                                }
                                                                else if (Extendet.ContainsKey(nq.datasource.Trim().ToUpper()))
                                                                {
                                                                    Extendet.TryGetValue(nq.datasource.Trim().ToUpper(), out strproductrefnumber);
                                                                    retstr = strproductrefnumber;
                                                                }
                                                                else
                                                                {
                                                                    retstr = string.Empty;
                                                                }

                                                            }
                                                            catch (Exception ex1)
                                                            {
                                                                retstr = string.Empty;
                                                            }
                                                        }
                                                        // Convert.ToString turns a null value into "" and a
                                                        // number into current-culture text before it becomes
                                                        // the QR content.
                                                        supc = Convert.ToString(retstr);
                                                    }

                                                }
                                                try
                                                {
                                                    // Whitespace-only text is skipped here, while the
                                                    // linear barcodes only skip null or empty codes.
                                                    if (!string.IsNullOrWhiteSpace(supc))
                                                    {
                                                        // The QR side is imgwidth plus 0.25, scaled and
                                                        // rounded; an imgwidth of 0.75 gives 1.0 / 0.010416
                                                        // ≈ 96.006, so 96.
                                                        double intWidth = Convert.ToDouble(nq.imgwidth) + 0.25;
                                                        double? labelnewWidth = nq.imgwidth != "" ? intWidth / textalignment : 0;
                                                        // Math.Round on a decimal rounds halves to even, so
                                                        // 96.5 gives 96 and 97.5 gives 98.
                                                        QRwidth = (int)Math.Round(Convert.ToDecimal(labelnewWidth));
                                                        // In single-field mode this is the only place the
                                                        // "∬∬" and "--" markers are cleaned. In delimiter
                                                        // mode they were already cleaned above.
                                                        supc = supc.Replace("∬∬", "");
                                                        supc = supc.Replace("--", " ");

                                                        // Width and height are both QRwidth, so the code is
                                                        // square. Null hints leave error correction and
                                                        // character set at the library defaults.
                                                        var barcodeWriter = new BarcodeQRCode(supc, QRwidth, QRwidth, null);
                                                        // GetImage returns the QR code as an iTextSharp
                                                        // image, which is positioned and rotated like the
                                                        // linear barcodes.
                                                        iTextSharp.text.Image QrImage = barcodeWriter.GetImage();

                                                        // Centring uses QrImage.Width, the width of the
                                                        // generated image, not the requested QRwidth.
                                                        if (nq.LabelAlign == "1")
                                                        {

                                                            if (Convert.ToSingle(nq.orientation) == 0)
                                                            {
                                                                QrImage.SetAbsolutePosition(width / 2 - QrImage.Width / 2, Lableposy);
                                                            }
                                                            else if (Convert.ToSingle(nq.orientation) == 90)
                                                            {
                                                                QrImage.SetAbsolutePosition(Lableposx, height / 2 - QrImage.Width / 2);
                                                            }
                                                            else if (Convert.ToSingle(nq.orientation) == 180)
                                                            {
                                                                QrImage.SetAbsolutePosition(width / 2 - QrImage.Width / 2, Lableposy);
                                                            }
                                                            else if (Convert.ToSingle(nq.orientation) == 270)
                                                            {
                                                                QrImage.SetAbsolutePosition(Lableposx, height / 2 - QrImage.Width / 2);
                                                            }
                                                            else
                                                            {
                                                                QrImage.SetAbsolutePosition(Lableposx, Lableposy);
                                                            }

                                                        }
                                                        else
                                                        {
                                                            QrImage.SetAbsolutePosition(Lableposx, Lableposy);
                                                        }

                                                        QrImage.RotationDegrees = nq.orientation != "" ? Convert.ToSingle(nq.orientation) : 0;
                                                        cb.AddImage(QrImage);
                                                    }
                                                }
                                                catch (Exception exb)
                                                {
                                                }
                                            }
                                            else if (nq.barcodetype.ToString().ToLower() == "datamatrix")
                                            {
                                                // Data Matrix text for this field. It is built the
                                                // same way as the QR text but kept in code.
                                                string supc = string.Empty;
                                                string code = string.Empty;
                                                StringBuilder strbuild = new StringBuilder();

                                                for (int i = 0; i < objdatasource1.Count; i++)
                                                {
                                                    if (!string.IsNullOrEmpty(nq.delimiter))
                                                    {
                                                        datasource = new List<string>();
                                                        int incrementid = 0;
                                                        string deliem = nq.delimiter;
                                                        string query = (nq.datasource.Replace(nq.delimiter, "~"));
                                                        datasource = query.Split('~').ToList();
                                                        foreach (string dr in datasource)
                                                        {
                                                            System.Reflection.PropertyInfo propertyinfo = type.GetProperty(dr.ToString().Replace(Environment.NewLine, string.Empty).Trim());
                                                            try
                                                            {
                                                                if (dr.ToString().ToLower() == "static")
                                                                {
                                                                    retstr = nq.testdata.ToString();
                                                                }
                                                                else
                                                                {
                                                                    if (dr.ToString().ToLower() == "Static1".ToLower())
                                                                    {
                                                                        string query1 = nq.datasourcetext.Replace(nq.delimiter, "~");
                                                                        List<string> datasource1 = query1.Split('~').ToList();
                                                                        int count = 0;
                                                                        foreach (string dr1 in datasource1)
                                                                        {
                                                                            string[] expressionvalue = dr1.Split('∬');
                                                                            if (expressionvalue.Length > 1)
                                                                            {
                                                                                if (count == incrementid)
                                                                                {
                                                                                    retstr = expressionvalue[1];
                                                                                    incrementid = incrementid + 1;
                                                                                    break;
                                                                                }
                                                                                count = count + 1;
                                                                            }

                                                                        }
                                                                    }
                                                                    else if (dr.ToString().ToLower() == "timestamp")
                                                                    {
                                                                        DateTime dt = DateTime.Now;
                                                                        retstr = dt.ToString(ModGlobal.TimeStamp);
                                                                    }
                                                                    else if (dr.ToString().ToLower() == "DateStamp".ToLower())
                                                                    {
                                                                        DateTime dt = DateTime.Now;
                                                                        dt = dt.AddDays(ModGlobal.DateShift);
                                                                        retstr = dt.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                                    }
                                                                    else if (dr.ToString().ToLower() == "Item Name/Number".ToLower() && qbconfig.GetLabelConfigSettings("SubItemOfBarcode") == "1" && !string.IsNullOrEmpty(((clsSalesReceiptLineItems)objdatasource1[i]).SubItemof))
                                                                    {
                                                                        retstr = ((clsSalesReceiptLineItems)objdatasource1[i]).SalesReceiptItemName.ToString();
                                                                    }
                                                                    else
                                                                    {
                                                                        retstr = propertyinfo.GetValue(objdatasource1[i], null);
                                                                    }
                                                                }
                                                            }
                                                            catch (Exception ex)
                                                            {
                                                                retstr = string.Empty;
                                                                try
                                                                {
                                                                    string strproductrefnumber = string.Empty;
                                                                    if (Extendet.ContainsKey(dr.Trim().ToUpper()))
                                                                    {
                                                                        Extendet.TryGetValue(dr.Trim().ToUpper(), out strproductrefnumber);
                                                                        retstr = strproductrefnumber;
                                                                    }
                                                                    else if (Extendet.ContainsKey(nq.datasource.Trim().ToUpper()))
                                                                    {
                                                                        Extendet.TryGetValue(nq.datasource.Trim().ToUpper(), out strproductrefnumber);
                                                                        retstr = strproductrefnumber;
                                                                    }
                                                                    else
                                                                    {
                                                                        retstr = string.Empty;
                                                                    }

                                                                }
                                                                catch (Exception ex1)
                                                                {
                                                                    retstr = string.Empty;
                                                                }
                                                            }
                                                            // As in the QR branch, the append follows the catch,
                                                            // so values found through the extension-data fallback
                                                            // are added too.
                                                            if (!string.IsNullOrEmpty(Convert.ToString(retstr)))
                                                            {
                                                                strbuild.Append(retstr);
                                                                strbuild.Append(deliem);
                                                            }
                                                        }
                                                        if (strbuild.Length != 0)
                                                        {
                                                            // One trailing delimiter is stripped, then "∬∬" is
                                                            // removed and "--" becomes a space, as for QR.
                                                            code = strbuild.ToString().Remove(strbuild.Length - deliem.Length, deliem.Length);
                                                            code = code.Replace("∬∬", "");
                                                            code = code.Replace("--", " ");
                                                        }
                                                        else
                                                        {
                                                            // With no non-empty part, code is empty and the
                                                            // whitespace test below draws nothing.
                                                            code = "";
                                                        }
                                                    }
                                                    else
                                                    {
                                                        System.Reflection.PropertyInfo propertyinfo = type.GetProperty(nq.datasourcetext.ToString().Replace(Environment.NewLine, string.Empty).Trim());
                                                        try
                                                        {
                                                            if (nq.datasourcetext.ToString().ToLower() == "static")
                                                            {
                                                                retstr = nq.testdata.ToString();
                                                            }
                                                            else if (nq.datasourcetext.ToString().ToLower() == "TimeStamp".ToLower())
                                                            {
                                                                DateTime dt = DateTime.Now;
                                                                retstr = dt.ToString(ModGlobal.TimeStamp);
                                                            }
                                                            else if (nq.datasourcetext.ToString().ToLower() == "DateStamp".ToLower())
                                                            {
                                                                DateTime dt = DateTime.Now;
                                                                dt = dt.AddDays(ModGlobal.DateShift);
                                                                retstr = dt.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                            }
                                                            else if (nq.datasourcetext.ToLower() == "salesprice")
                                                            {
                                                                retstr = propertyinfo.GetValue(objdatasource1[i], null);
                                                            }
                                                            else if (nq.datasourcetext.ToLower() == "SalesReceiptLineItemRefFullName".ToLower() && qbconfig.GetLabelConfigSettings("SubItemOfBarcode") == "1" && !string.IsNullOrEmpty(((clsSalesReceiptLineItems)objdatasource1[i]).SubItemof))
                                                            {
                                                                retstr = ((clsSalesReceiptLineItems)objdatasource1[i]).SalesReceiptItemName.ToString();
                                                            }
                                                            else
                                                            {
                                                                retstr = propertyinfo.GetValue(objdatasource1[i], null);
                                                            }
                                                        }
                                                        catch (Exception ex)
                                                        {
                                                            retstr = string.Empty;
                                                            try
                                                            {
                                                                string strproductrefnumber = string.Empty;
                                                                if (Extendet.ContainsKey(nq.datasourcetext.Trim().ToUpper()))
                                                                {
                                                                    Extendet.TryGetValue(nq.datasourcetext.Trim().ToUpper(), out strproductrefnumber);
                                                                    retstr = strproductrefnumber;
                                                                }
                                                                else if (Extendet.ContainsKey(nq.datasource.Trim().ToUpper()))
                                                                {
                                                                    Extendet.TryGetValue(nq.datasource.Trim().ToUpper(), out strproductrefnumber);
                                                                    retstr = strproductrefnumber;
                                                                }
                                                                else
                                                                {
                                                                    retstr = string.Empty;
                                                                }

                                                            }
                                                            catch (Exception ex1)
                                                            {
                                                                retstr = string.Empty;
                                                            }
                                                        }
                                                        // Convert.ToString gives "" for a null value, so the
                                                        // whitespace test below skips the matrix.
                                                        code = Convert.ToString(retstr);
                                                    }
                                                }
                                                try
                                                {
                                                    if (!string.IsNullOrWhiteSpace(code))
                                                    {
                                                        // Both sides come from imgwidth, so the matrix is
                                                        // square. Convert.ToInt32 on a string accepts only
                                                        // whole numbers, so an imgwidth such as 1.5 throws
                                                        // into the empty catch and no matrix is drawn.
                                                        int matrixwidth = Convert.ToInt32(nq.imgwidth);
                                                        int matrixheight = Convert.ToInt32(nq.imgwidth);
                                                        // With margin 0 the symbol is drawn with no white
                                                        // border of its own.
                                                        int margin = 0;

                                                        // QrCodeEncodingOptions supplies only Width, Height
                                                        // and Margin here, which ZXing's writers share; the
                                                        // symbol format is set to DATA_MATRIX.
                                                        var qrCodeWriter = new ZXing.BarcodeWriterPixelData
                                                        {
                                                            Format = ZXing.BarcodeFormat.DATA_MATRIX,
                                                            Options = new QrCodeEncodingOptions
                                                            {
                                                                Height = matrixheight,
                                                                Width = matrixwidth,
                                                                Margin = margin
                                                            }
                                                        };

                                                        // Write renders the symbol to raw pixel data at the
                                                        // requested size.
                                                        var pixelData = qrCodeWriter.Write(code);


                                                        // The pixel data is turned into a bitmap for
                                                        // iTextSharp. The BaseColor argument is the colour
                                                        // iTextSharp puts in place of transparent pixels.
                                                        iTextSharp.text.Image logo = iTextSharp.text.Image.GetInstance(pixelData.ToBitmap(), BaseColor.BLACK);

                                                        if (logo != null)
                                                        {
                                                            // Centring and rotation follow the same rules as the
                                                            // other barcodes, using the matrix image width.
                                                            if (nq.LabelAlign == "1")
                                                            {
                                                                if (Convert.ToSingle(nq.orientation) == 0)
                                                                {
                                                                    logo.SetAbsolutePosition(width / 2 - logo.Width / 2, Lableposy);
                                                                }
                                                                else if (Convert.ToSingle(nq.orientation) == 90)
                                                                {
                                                                    logo.SetAbsolutePosition(Lableposx, height / 2 - logo.Width / 2);
                                                                }
                                                                else if (Convert.ToSingle(nq.orientation) == 180)
                                                                {
                                                                    logo.SetAbsolutePosition(width / 2 - logo.Width / 2, Lableposy);
                                                                }
                                                                else if (Convert.ToSingle(nq.orientation) == 270)
                                                                {
                                                                    logo.SetAbsolutePosition(Lableposx, height / 2 - logo.Width / 2);
                                                                }
                                                                else
                                                                {
                                                                    logo.SetAbsolutePosition(Lableposx, Lableposy);
                                                                }

                                                            }
                                                            else
                                                            {
                                                                logo.SetAbsolutePosition(Lableposx, Lableposy);
                                                            }
                                                            logo.RotationDegrees = nq.orientation != "" ? Convert.ToSingle(nq.orientation) : 0;
                                                            cb.AddImage(logo);
                                                        }

                                                    }
                                                }
                                                catch (Exception exb)
                                                {
                                                }
                                            }
                                            else if (nq.barcodetype.ToString().ToLower() == "upc-a")
                                            {
                                                // UPC-A takes a single field only; a delimiter on
                                                // this field is ignored.
                                                iTextSharp.text.pdf.BarcodeEAN UPC_A = new iTextSharp.text.pdf.BarcodeEAN();
                                                // One pass over the single-line list. Values follow
                                                // the single-field rules, with sales price
                                                // formatting added.
                                                for (int i = 0; i < objdatasource1.Count; i++)
                                                {
                                                    System.Reflection.PropertyInfo propertyinfo = type.GetProperty(nq.datasourcetext.ToString().Replace(Environment.NewLine, string.Empty).Trim());
                                                    try
                                                    {
                                                        if (nq.datasourcetext.ToString().ToLower() == "static")
                                                        {
                                                            retstr = nq.testdata.ToString();
                                                        }
                                                        else if (nq.datasourcetext.ToString().ToLower() == "TimeStamp".ToLower())
                                                        {
                                                            DateTime dt = DateTime.Now;
                                                            retstr = dt.ToString(ModGlobal.TimeStamp);
                                                        }
                                                        else if (nq.datasourcetext.ToString().ToLower() == "DateStamp".ToLower())
                                                        {
                                                            DateTime dt = DateTime.Now;
                                                            dt = dt.AddDays(ModGlobal.DateShift);
                                                            retstr = dt.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                        }
                                                        else if (nq.datasourcetext.ToLower() == "salesprice")
                                                        {
                                                            // A numeric sales price is shown with two decimals
                                                            // and group separators in the current culture;
                                                            // 1234.5 becomes "1,234.50" under an en-US culture.
                                                            retstr = propertyinfo.GetValue(objdatasource1[i], null);
                                                            bool _valueTest = false;
                                                            double _int;
                                                            // TryParse uses the current culture, so "12.5"
                                                            // parses under a culture with a period decimal
                                                            // separator and is then formatted as "12.50".
                                                            _valueTest = double.TryParse(retstr.ToString(), out _int);
                                                            if (_valueTest == true)
                                                            {
                                                                retstr = Convert.ToDouble(retstr.ToString()).ToString("N2");
                                                            }
                                                            else
                                                            {
                                                                retstr = retstr.ToString();
                                                            }
                                                        }
                                                        else if (nq.datasourcetext.ToLower() == "SalesReceiptLineItemRefFullName".ToLower() && qbconfig.GetLabelConfigSettings("SubItemOfBarcode") == "1" && !string.IsNullOrEmpty(((clsSalesReceiptLineItems)objdatasource1[i]).SubItemof))
                                                        {
                                                            retstr = ((clsSalesReceiptLineItems)objdatasource1[i]).SalesReceiptItemName.ToString();
                                                        }
                                                        else
                                                        {
                                                            retstr = propertyinfo.GetValue(objdatasource1[i], null);
                                                        }
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        // A failed lookup falls back to datasourcetext and
                                                        // then datasource as upper-cased extension keys.
                                                        retstr = string.Empty;
                                                        try
                                                        {
                                                            string strproductrefnumber = string.Empty;
                                                            if (Extendet.ContainsKey(nq.datasourcetext.Trim().ToUpper()))
                                                            {
                                                                Extendet.TryGetValue(nq.datasourcetext.Trim().ToUpper(), out strproductrefnumber);
                                                                retstr = strproductrefnumber;
                                                            }
                                                            else if (Extendet.ContainsKey(nq.datasource.Trim().ToUpper()))
                                                            {
                                                                Extendet.TryGetValue(nq.datasource.Trim().ToUpper(), out strproductrefnumber);
                                                                retstr = strproductrefnumber;
                                                            }
                                                            else
                                                            {
                                                                retstr = string.Empty;
                                                            }

                                                        }
                                                        catch (Exception ex1)
                                                        {
                                                            retstr = string.Empty;
                                                        }
                                                    }

                                                    // The digit from GetUPCDigit is appended before
                                                    // validation. Code is only set when
                                                    // ValidateChecksumDigit accepts the result or
                                                    // openWith["Digit"] is true. Otherwise Code is left
                                                    // unset, and the empty check below skips the
                                                    // barcode.
                                                    retstr = retstr?.ToString() + GetUPCDigit(Convert.ToString(retstr), openWith);
                                                    // When the check fails and openWith["Digit"] is
                                                    // false, UPC_A.Code is left unassigned for this
                                                    // field.
                                                    if (ValidateChecksumDigit(Convert.ToString(retstr)) || openWith["Digit"] == true)
                                                    {
                                                        // For salesprice the value, now with the appended
                                                        // digit, is parsed once more. If it is numeric it
                                                        // becomes the code in two-decimal form; any other
                                                        // name takes the value as it is.
                                                        if (nq.datasourcetext.ToLower().Trim() == "salesprice")
                                                        {
                                                            bool _valueTest = false;
                                                            double _int;
                                                            _valueTest = double.TryParse(retstr.ToString().Trim(), out _int);
                                                            if (_valueTest == true)
                                                            {
                                                                UPC_A.Code = Convert.ToDouble(retstr.ToString()).ToString("N2");
                                                            }
                                                            else
                                                            {
                                                                UPC_A.Code = retstr != null ? retstr.ToString() : string.Empty;
                                                            }
                                                        }
                                                        else
                                                        {
                                                            UPC_A.Code = retstr != null ? retstr.ToString() : string.Empty;
                                                        }
                                                    }
                                                }
                                                // CodeType UPCA makes BarcodeEAN build a UPC-A
                                                // symbol from Code when the image is created below.
                                                UPC_A.StartStopText = false;
                                                UPC_A.CodeType = Barcode.UPCA;
                                                UPC_A.Extended = true;

                                                try
                                                {
                                                    if (UPC_A.Code != null && UPC_A.Code != string.Empty)
                                                    {

                                                        // The font is created first so that Size applies,
                                                        // then cleared when barcharvisible is "False".
                                                        // Unlike Code 128, a font size of 0 does not hide
                                                        // the text here.
                                                        UPC_A.Font = BaseFont.CreateFont(BaseFont.HELVETICA, BaseFont.CP1252, false);
                                                        UPC_A.Size = Fontsize;
                                                        // Hiding the text only clears the font; the Size
                                                        // just set stays.
                                                        if (Convert.ToBoolean(nq.barcharvisible) == false)
                                                        {
                                                            UPC_A.Font = null;
                                                        }
                                                        else
                                                        {
                                                            // DataCharView is read with Convert.ToInt32; a value
                                                            // it cannot read throws into the empty catch below
                                                            // and this barcode is dropped.
                                                            if (Convert.ToInt32(nq.DataCharView) == 0)
                                                            {
                                                                // DataCharView 0 puts the digits above the bars by a
                                                                // quarter of the font size, using integer division.
                                                                // Fontsize 10 gives 10 / 4 = 2, so Baseline is -2.
                                                                // Any other value puts them Fontsize below the bars.
                                                                UPC_A.Baseline = Convert.ToSingle(-(Convert.ToInt32(Fontsize) / 4));
                                                            }
                                                            else
                                                            {
                                                                UPC_A.Baseline = Convert.ToSingle(Fontsize);
                                                            }
                                                            // DataCharAlign 0, 1 and 2 mean left, centre and
                                                            // right; anything else centres.
                                                            switch (Convert.ToInt32(nq.DataCharAlign))
                                                            {
                                                                case 0:
                                                                    UPC_A.TextAlignment = Element.ALIGN_LEFT;
                                                                    break;
                                                                case 1:
                                                                    UPC_A.TextAlignment = Element.ALIGN_CENTER;
                                                                    break;
                                                                case 2:
                                                                    UPC_A.TextAlignment = Element.ALIGN_RIGHT;
                                                                    break;
                                                                default:
                                                                    UPC_A.TextAlignment = Element.ALIGN_CENTER;
                                                                    break;
                                                            }
                                                        }
                                                        // imgwidth 0.8 gives 0.8-point narrow bars, since
                                                        // the value is not scaled.
                                                        UPC_A.X = Convert.ToSingle(nq.imgwidth);

                                                        iTextSharp.text.Image img1 = UPC_A.CreateImageWithBarcode(cb, BaseColor.BLACK, BaseColor.BLACK);

                                                        // Only the height is forced; the width stays as
                                                        // BarcodeEAN generated it from X.
                                                        img1.ScaleAbsolute(img1.Width, (float)barcodeheight);
                                                        // LabelAlign "1" centres the barcode as in the other
                                                        // barcode branches.
                                                        if (nq.LabelAlign == "1")
                                                        {
                                                            if (Convert.ToSingle(nq.orientation) == 0)
                                                            {
                                                                img1.SetAbsolutePosition(width / 2 - img1.Width / 2, Lableposy);
                                                            }
                                                            else if (Convert.ToSingle(nq.orientation) == 90)
                                                            {
                                                                img1.SetAbsolutePosition(Lableposx, height / 2 - img1.Width / 2);
                                                            }
                                                            else if (Convert.ToSingle(nq.orientation) == 180)
                                                            {
                                                                img1.SetAbsolutePosition(width / 2 - img1.Width / 2, Lableposy);
                                                            }
                                                            else if (Convert.ToSingle(nq.orientation) == 270)
                                                            {
                                                                img1.SetAbsolutePosition(Lableposx, height / 2 - img1.Width / 2);
                                                            }
                                                            else
                                                            {
                                                                img1.SetAbsolutePosition(Lableposx, Lableposy);
                                                            }

                                                        }
                                                        else
                                                        {
                                                            img1.SetAbsolutePosition(Lableposx, Lableposy);
                                                        }


                                                        img1.RotationDegrees = nq.orientation != "" ? Convert.ToSingle(nq.orientation) : 0;
                                                        cb.AddImage(img1);
                                                    }
                                                }
                                                catch (Exception exb)
                                                {
                                                }
                                            }
                                            else if (nq.barcodetype.ToString().ToLower() == "code39")
                                            {
                                                // A new Code 39 object per field, with its text
                                                // centred under the bars.
                                                Barcode39 code39 = new Barcode39();
                                                code39.TextAlignment = Element.ALIGN_CENTER;
                                                // One pass. Values are resolved with the same
                                                // delimiter and single-field rules as Code 128, plus
                                                // sales price formatting.
                                                for (int i = 0; i < objdatasource1.Count; i++)
                                                {

                                                    string finalval = string.Empty;
                                                    StringBuilder strbuild = new StringBuilder();

                                                    if (!string.IsNullOrEmpty(nq.delimiter))
                                                    {
                                                        datasource = new List<string>();
                                                        int incrementid = 0;
                                                        string deliem = nq.delimiter;
                                                        // Splitting as in the other branches: "A|B" with
                                                        // delimiter "|" gives "A" and "B".
                                                        string query = (nq.datasource.Replace(nq.delimiter, "~"));
                                                        datasource = query.Split('~').ToList();
                                                        foreach (string dr in datasource)
                                                        {
                                                            System.Reflection.PropertyInfo propertyinfo = type.GetProperty(dr.ToString().Replace(Environment.NewLine, string.Empty).Trim());
                                                            try
                                                            {
                                                                if (dr.ToString().ToLower() == "static")
                                                                {
                                                                    retstr = nq.testdata.ToString();
                                                                }
                                                                else
                                                                {
                                                                    if (dr.ToString().ToLower() == "Static1".ToLower())
                                                                    {
                                                                        string query1 = nq.datasourcetext.Replace(nq.delimiter, "~");
                                                                        List<string> datasource1 = query1.Split('~').ToList();
                                                                        int count = 0;
                                                                        foreach (string dr1 in datasource1)
                                                                        {
                                                                            string[] expressionvalue = dr1.Split('∬');
                                                                            if (expressionvalue.Length > 1)
                                                                            {
                                                                                if (count == incrementid)
                                                                                {
                                                                                    retstr = expressionvalue[1];
                                                                                    incrementid = incrementid + 1;
                                                                                    break;
                                                                                }
                                                                                count = count + 1;
                                                                            }
                                                                        }
                                                                    }
                                                                    else if (dr.ToString().ToLower() == "TimeStamp".ToLower())
                                                                    {
                                                                        DateTime dt = DateTime.Now;
                                                                        retstr = dt.ToString(ModGlobal.TimeStamp);
                                                                    }
                                                                    else if (dr.ToString().ToLower() == "DateStamp".ToLower())
                                                                    {
                                                                        DateTime dt = DateTime.Now;
                                                                        dt = dt.AddDays(ModGlobal.DateShift);
                                                                        retstr = dt.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                                    }
                                                                    else if (dr.ToString().ToLower() == "Item Name/Number".ToLower() && qbconfig.GetLabelConfigSettings("SubItemOfBarcode") == "1" && !string.IsNullOrEmpty(((clsSalesReceiptLineItems)objdatasource1[i]).SubItemof))
                                                                    {
                                                                        retstr = ((clsSalesReceiptLineItems)objdatasource1[i]).SalesReceiptItemName.ToString();
                                                                    }
                                                                    else
                                                                    {
                                                                        retstr = propertyinfo.GetValue(objdatasource1[i], null);
                                                                    }
                                                                }
                                                            }
                                                            catch (Exception ex)
                                                            {
                                                                retstr = string.Empty;
                                                                try
                                                                {
                                                                    string strproductrefnumber = string.Empty;
                                                                    if (Extendet.ContainsKey(dr.Trim().ToUpper()))
                                                                    {
                                                                        Extendet.TryGetValue(dr.Trim().ToUpper(), out strproductrefnumber);
                                                                        retstr = strproductrefnumber;
                                                                    }
                                                                    else if (Extendet.ContainsKey(nq.datasource.Trim().ToUpper()))
                                                                    {
                                                                        Extendet.TryGetValue(nq.datasource.Trim().ToUpper(), out strproductrefnumber);
                                                                        retstr = strproductrefnumber;
                                                                    }
                                                                    else
                                                                    {
                                                                        retstr = string.Empty;
                                                                    }

                                                                }
                                                                catch (Exception ex1)
                                                                {
                                                                    retstr = string.Empty;
                                                                }
                                                            }
                                                            if (!string.IsNullOrEmpty(Convert.ToString(retstr)))
                                                            {
                                                                strbuild.Append(retstr);
                                                                strbuild.Append(deliem);
                                                            }
                                                        }
                                                        if (strbuild.Length != 0)
                                                        {
                                                            // Removes one trailing delimiter of nq.delimiter's
                                                            // length; with delimiter " - ", "X - Y - " becomes
                                                            // "X - Y".
                                                            retstr = strbuild.ToString().Remove(strbuild.Length - nq.delimiter.Length, nq.delimiter.Length);
                                                            retstr = retstr.ToString().Replace("∬∬", "");
                                                            retstr = retstr.ToString().Replace("--", " ");
                                                        }
                                                        else
                                                        {
                                                            finalval = "";
                                                        }

                                                    }
                                                    else
                                                    {

                                                        System.Reflection.PropertyInfo propertyinfo = type.GetProperty(nq.datasourcetext.ToString().Replace(Environment.NewLine, string.Empty).Trim());
                                                        try
                                                        {
                                                            if (nq.datasourcetext.ToString().ToLower() == "static")
                                                            {
                                                                retstr = nq.testdata.ToString();
                                                            }
                                                            else if (nq.datasourcetext.ToString().ToLower() == "TimeStamp".ToLower())
                                                            {
                                                                DateTime dt = DateTime.Now;
                                                                retstr = dt.ToString(ModGlobal.TimeStamp);
                                                            }
                                                            else if (nq.datasourcetext.ToString().ToLower() == "DateStamp".ToLower())
                                                            {
                                                                DateTime dt = DateTime.Now;
                                                                dt = dt.AddDays(ModGlobal.DateShift);
                                                                retstr = dt.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                            }
                                                            else if (nq.datasourcetext.ToLower() == "salesprice")
                                                            {
                                                                retstr = propertyinfo.GetValue(objdatasource1[i], null);
                                                                bool _valueTest = false;
                                                                double _int;
                                                                _valueTest = double.TryParse(retstr.ToString(), out _int);
                                                                if (_valueTest == true)
                                                                {
                                                                    retstr = Convert.ToDouble(retstr.ToString()).ToString("N2");
                                                                }
                                                                else
                                                                {
                                                                    retstr = retstr.ToString();
                                                                }
                                                            }
                                                            else if (nq.datasourcetext.ToLower() == "SalesReceiptLineItemRefFullName".ToLower() && qbconfig.GetLabelConfigSettings("SubItemOfBarcode") == "1" && !string.IsNullOrEmpty(((clsSalesReceiptLineItems)objdatasource1[i]).SubItemof))
                                                            {
                                                                retstr = ((clsSalesReceiptLineItems)objdatasource1[i]).SalesReceiptItemName.ToString();
                                                            }
                                                            else
                                                            {
                                                                retstr = propertyinfo.GetValue(objdatasource1[i], null);
                                                            }
                                                        }
                                                        catch (Exception ex)
                                                        {
                                                            retstr = string.Empty;
                                                            try
                                                            {
                                                                string strproductrefnumber = string.Empty;
                                                                if (Extendet.ContainsKey(nq.datasourcetext.Trim().ToUpper()))
                                                                {
                                                                    Extendet.TryGetValue(nq.datasourcetext.Trim().ToUpper(), out strproductrefnumber);
                                                                    retstr = strproductrefnumber;
                                                                }
                                                                else if (Extendet.ContainsKey(nq.datasource.Trim().ToUpper()))
                                                                {
                                                                    Extendet.TryGetValue(nq.datasource.Trim().ToUpper(), out strproductrefnumber);
                                                                    retstr = strproductrefnumber;
                                                                }
                                                                else
                                                                {
                                                                    retstr = string.Empty;
                                                                }

                                                            }
                                                            catch (Exception ex1)
                                                            {
                                                                retstr = string.Empty;
                                                            }
                                                        }
                                                    }
                                                    // A numeric sales price is formatted with two
                                                    // decimals once more. An already formatted value
                                                    // such as "12.50" parses back and stays "12.50".
                                                    if (nq.datasourcetext.ToLower() == "salesprice" && retstr != null)
                                                    {
                                                        bool _valueTest = false;
                                                        double _int;
                                                        _valueTest = double.TryParse(retstr.ToString(), out _int);
                                                        if (_valueTest == true)
                                                        {
                                                            code39.Code = Convert.ToDouble(retstr.ToString()).ToString("N2");
                                                        }
                                                        else
                                                        {
                                                            code39.Code = retstr != null ? retstr.ToString() : string.Empty;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // Any other value becomes the code as text. A null
                                                        // value gives an empty code, and then no barcode is
                                                        // drawn.
                                                        code39.Code = retstr != null ? retstr.ToString() : string.Empty;
                                                    }
                                                }
                                                // StartStopText false keeps the '*' start and stop
                                                // characters out of the printed text.
                                                code39.StartStopText = false;
                                                // Extended mode encodes the full ASCII set, such as
                                                // lower-case letters, which the basic Code 39 set
                                                // rejects.
                                                code39.Extended = true;

                                                try
                                                {
                                                    if (code39.Code != null && code39.Code != string.Empty)
                                                    {
                                                        // Text is hidden for a font size of 0 or a
                                                        // barcharvisible of "False". Otherwise Helvetica is
                                                        // used at Fontsize, with its baseline Fontsize below
                                                        // the bars.
                                                        if (Fontsize == 0 || Convert.ToBoolean(nq.barcharvisible) == false)
                                                        {
                                                            code39.Font = null;
                                                        }
                                                        else
                                                        {
                                                            code39.Font = BaseFont.CreateFont(BaseFont.HELVETICA, BaseFont.CP1252, false);
                                                            code39.Size = Fontsize;
                                                            code39.Baseline = Fontsize;
                                                        }
                                                        // The unscaled imgwidth is the narrow bar width, so
                                                        // 1 gives 1-point bars.
                                                        code39.X = Convert.ToSingle(nq.imgwidth);

                                                        // The image width follows from the code length and
                                                        // X, and is read below for centring.
                                                        iTextSharp.text.Image img1 = code39.CreateImageWithBarcode(cb, BaseColor.BLACK, BaseColor.BLACK);

                                                        // The height is stretched to barcodeheight while the
                                                        // generated width is kept.
                                                        img1.ScaleAbsolute(img1.Width, (float)barcodeheight);

                                                        if (nq.LabelAlign == "1")
                                                        {
                                                            if (Convert.ToSingle(nq.orientation) == 0)
                                                            {
                                                                img1.SetAbsolutePosition(width / 2 - img1.Width / 2, Lableposy);
                                                            }
                                                            else if (Convert.ToSingle(nq.orientation) == 90)
                                                            {
                                                                img1.SetAbsolutePosition(Lableposx, height / 2 - img1.Width / 2);
                                                            }
                                                            else if (Convert.ToSingle(nq.orientation) == 180)
                                                            {
                                                                img1.SetAbsolutePosition(width / 2 - img1.Width / 2, Lableposy);
                                                            }
                                                            else if (Convert.ToSingle(nq.orientation) == 270)
                                                            {
                                                                img1.SetAbsolutePosition(Lableposx, height / 2 - img1.Width / 2);
                                                            }
                                                            else
                                                            {
                                                                img1.SetAbsolutePosition(Lableposx, Lableposy);
                                                            }

                                                        }
                                                        else
                                                        {
                                                            img1.SetAbsolutePosition(Lableposx, Lableposy);
                                                        }


                                                        img1.RotationDegrees = nq.orientation != "" ? Convert.ToSingle(nq.orientation) : 0;
                                                        cb.AddImage(img1);
                                                    }
                                                }
                                                catch (Exception exb)
                                                {
                                                }
                                            }
                                        }
                                        #endregion
                                        #region Text
                                        else
                                        {
                                            // isWrapText and printDescMultiline are set inside the
                                            // value loop below and decide whether newline breaking
                                            // is used. They start false for every text field.
                                            bool isWrapText = false;
                                            bool printDescMultiline = false;  //6-6 declaring variable

                                            // FontType picks one of the 14 standard PDF fonts by
                                            // index 0 to 13. A missing or unknown index falls back
                                            // to Helvetica.
                                            string fonttype = "Helvetica";
                                            // A null FontType counts as "0"; an empty or unknown
                                            // value reaches the default case. Both end up as
                                            // Helvetica.
                                            string fonttypevalue = nq.FontType;
                                            if (fonttypevalue == null)
                                            {
                                                fonttypevalue = "0";
                                            }
                                            // FontColor picks a BaseColor by index 0 to 12. A
                                            // missing or unknown index gives black.
                                            iTextSharp.text.BaseColor basecolor = iTextSharp.text.BaseColor.BLACK;
                                            // FontColor is handled the same way: null counts as
                                            // "0", and unknown text reaches the default, both
                                            // giving black.
                                            string basecolorvalue = nq.FontColor;
                                            if (basecolorvalue == null)
                                            {
                                                basecolorvalue = "0";
                                            }
                                            switch (fonttypevalue)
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
                                                    fonttype = "Symbol";
                                                    break;
                                                case "13":
                                                    fonttype = "ZapfDingbats";
                                                    break;
                                                default:
                                                    fonttype = "Helvetica";
                                                    break;
                                            }
                                            switch (basecolorvalue)
                                            {
                                                case "0":
                                                    basecolor = iTextSharp.text.BaseColor.BLACK;
                                                    break;
                                                case "1":
                                                    basecolor = iTextSharp.text.BaseColor.GREEN;
                                                    break;
                                                case "2":
                                                    basecolor = iTextSharp.text.BaseColor.WHITE;
                                                    break;
                                                case "3":
                                                    basecolor = iTextSharp.text.BaseColor.MAGENTA;
                                                    break;
                                                case "4":
                                                    basecolor = iTextSharp.text.BaseColor.PINK;
                                                    break;
                                                case "5":
                                                    basecolor = iTextSharp.text.BaseColor.GRAY;
                                                    break;
                                                case "6":
                                                    basecolor = iTextSharp.text.BaseColor.BLUE;
                                                    break;
                                                case "7":
                                                    basecolor = iTextSharp.text.BaseColor.CYAN;
                                                    break;
                                                case "8":
                                                    basecolor = iTextSharp.text.BaseColor.DARK_GRAY;
                                                    break;
                                                case "9":
                                                    basecolor = iTextSharp.text.BaseColor.LIGHT_GRAY;
                                                    break;
                                                case "10":
                                                    basecolor = iTextSharp.text.BaseColor.ORANGE;
                                                    break;
                                                case "11":
                                                    basecolor = iTextSharp.text.BaseColor.RED;
                                                    break;
                                                case "12":
                                                    basecolor = iTextSharp.text.BaseColor.YELLOW;
                                                    break;

                                                default:
                                                    basecolor = iTextSharp.text.BaseColor.BLACK;
                                                    break;
                                            }
                                            // The fill colour is set outside the text block and
                                            // stays in effect on cb until the next text field sets
                                            // its own.
                                            cb.SetColorFill(basecolor);
                                            // Every ShowTextAligned call below must sit between
                                            // this BeginText and the EndText after the loop.
                                            cb.BeginText();
                                            // The font is looked up by the standard name chosen
                                            // above. An empty fontsize gives Fontsize 0 and
                                            // therefore zero-size text.
                                            cb.SetFontAndSize(iTextSharp.text.FontFactory.GetFont(fonttype).BaseFont, Fontsize);

                                            // ShowTextAligned sets its own text matrix for every
                                            // piece it draws, so the positions below do not depend
                                            // on this starting point.
                                            cb.SetTextMatrix(Lableposx, Lableposy);

                                            // A single pass resolves the value, chooses a drawing
                                            // path and draws it.
                                            for (int i = 0; i < objdatasource1.Count; i++)
                                            {
                                                string finalval = string.Empty;
                                                StringBuilder strbuild = new StringBuilder();

                                                // With a delimiter, the parts are resolved one by
                                                // one and joined as in the barcode branches. Text
                                                // fields add description trimming and the two
                                                // quantity keywords, and have no sub-item swap.
                                                if (!string.IsNullOrEmpty(nq.delimiter))
                                                {
                                                    datasource = new List<string>();
                                                    int incrementid = 0;
                                                    string deliem = nq.delimiter;
                                                    string query = (nq.datasource.Replace(nq.delimiter, "~"));
                                                    datasource = query.Split('~').ToList();
                                                    foreach (string dr in datasource)
                                                    {
                                                        System.Reflection.PropertyInfo propertyinfo = type.GetProperty(dr.ToString().Replace(Environment.NewLine, string.Empty).Trim());
                                                        try
                                                        {
                                                            if (dr.ToString().ToLower() == "static")
                                                            {
                                                                retstr = nq.testdata.ToString();
                                                            }
                                                            else
                                                            {
                                                                if (dr.ToString().ToLower() == "Static1".ToLower())
                                                                {
                                                                    string query1 = nq.datasourcetext.Replace(nq.delimiter, "~");
                                                                    List<string> datasource1 = query1.Split('~').ToList();
                                                                    int count = 0;
                                                                    foreach (string dr1 in datasource1)
                                                                    {
                                                                        string[] expressionvalue = dr1.Split('∬');
                                                                        if (expressionvalue.Length > 1)
                                                                        {
                                                                            if (count == incrementid)
                                                                            {
                                                                                retstr = expressionvalue[1];
                                                                                incrementid = incrementid + 1;
                                                                                break;
                                                                            }
                                                                            count = count + 1;
                                                                        }

                                                                    }
                                                                }
                                                                else if (dr.ToString().ToLower() == "TimeStamp".ToLower())
                                                                {
                                                                    DateTime dt = DateTime.Now;
                                                                    retstr = dt.ToString(ModGlobal.TimeStamp);
                                                                }
                                                                else if (dr.ToString().ToLower() == "DateStamp".ToLower())
                                                                {
                                                                    DateTime dt = DateTime.Now;
                                                                    dt = dt.AddDays(ModGlobal.DateShift);
                                                                    retstr = dt.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                                }
                                                                else if (dr.ToString().ToLower() == "SalesReceiptLineDesc".ToLower())
                                                                {
                                                                    // strvar is the raw description. If it is null and
                                                                    // no trim marker is set, strvar.ToString() below
                                                                    // throws, and the catch looks the part up in the
                                                                    // extension data instead.
                                                                    object strvar = propertyinfo.GetValue(objdatasource1[i], null);
                                                                    // Trimming applies only when trimTextValue is set;
                                                                    // otherwise the whole description is used.
                                                                    if ((!string.IsNullOrEmpty(nq.trimTextValue) && nq.trimTextValue != ""))
                                                                    {
                                                                        string trimtextvalue = nq.trimTextValue;
                                                                        // A null second marker counts as empty, which turns
                                                                        // off the fallback split.
                                                                        string trimtextvalue1 = nq.trimTextValue1 != null ? nq.trimTextValue1 : "";
                                                                        string trimsel = nq.trimSelection;
                                                                        string[] trimtextvaluelist = new string[] { trimtextvalue };
                                                                        if (strvar != null && strvar != "")
                                                                        {
                                                                            // The description is split on trimTextValue.
                                                                            // trimafter keeps the piece after the first marker,
                                                                            // up to the next one; trimbefore keeps the piece
                                                                            // before it. "Red - Large - XL" split on " - " gives
                                                                            // "Large" or "Red". If the marker is absent,
                                                                            // trimTextValue1 is tried the same way, and if both
                                                                            // are absent the full text is kept.
                                                                            string[] trimedtextvalue = strvar.ToString().Split(trimtextvaluelist, StringSplitOptions.None);
                                                                            if (trimedtextvalue.Count() > 1)
                                                                            {
                                                                                if (trimsel == "trimafter")
                                                                                {
                                                                                    retstr = trimedtextvalue[1].ToString();
                                                                                }
                                                                                else if (trimsel == "trimbefore")
                                                                                {
                                                                                    retstr = trimedtextvalue[0].ToString();
                                                                                }
                                                                                else
                                                                                {
                                                                                    // With a selection other than trimafter or
                                                                                    // trimbefore, the full description is kept even when
                                                                                    // the marker is found.
                                                                                    retstr = strvar.ToString();
                                                                                }
                                                                            }
                                                                            else if (trimtextvalue1 != "")
                                                                            {
                                                                                string[] trimtextvaluelist1 = new string[] { trimtextvalue1 };
                                                                                string[] trimedtextvalue1 = strvar.ToString().Split(trimtextvaluelist1, StringSplitOptions.None);
                                                                                if (trimedtextvalue1.Count() > 1)
                                                                                {
                                                                                    if (trimsel == "trimafter")
                                                                                    {
                                                                                        retstr = trimedtextvalue1[1].ToString();
                                                                                    }
                                                                                    else if (trimsel == "trimbefore")
                                                                                    {
                                                                                        retstr = trimedtextvalue1[0].ToString();
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        retstr = strvar.ToString();
                                                                                    }
                                                                                }
                                                                                else
                                                                                {
                                                                                    retstr = strvar.ToString();
                                                                                }
                                                                            }
                                                                            else
                                                                            {
                                                                                retstr = strvar.ToString();
                                                                            }
                                                                        }
                                                                        else
                                                                        {
                                                                            // A null description gives an empty part, which the
                                                                            // empty test after the catch drops.
                                                                            retstr = "";
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        retstr = strvar.ToString();
                                                                    }
                                                                }
                                                                else if (dr.ToString().ToLower() == "PrintLblQty".ToLower())
                                                                {
                                                                    // PrintLblQty shows the number of copies for this
                                                                    // line and QtyOnLabel shows the line quantity. With
                                                                    // MultiSRMode "S" and a quantity of 5, they print 1
                                                                    // and 5.
                                                                    retstr = Convert.ToInt32(rcounter);
                                                                }
                                                                else if (dr.ToString().ToLower() == "QtyOnLabel".ToLower())
                                                                {
                                                                    // The line quantity is converted to a whole number.
                                                                    // A value Convert.ToInt32 cannot read throws into
                                                                    // the catch, which looks up "QTYONLABEL" in the
                                                                    // extension data.
                                                                    retstr = Convert.ToInt32(objrsSalesOrders.SalesReceiptQty);
                                                                }
                                                                else
                                                                {
                                                                    retstr = propertyinfo.GetValue(objdatasource1[i], null);
                                                                }
                                                            }
                                                        }
                                                        catch (Exception ex)
                                                        {
                                                            retstr = string.Empty;
                                                            try
                                                            {
                                                                string strproductrefnumber = string.Empty;
                                                                if (Extendet.ContainsKey(dr.Trim().ToUpper()))
                                                                {
                                                                    Extendet.TryGetValue(dr.Trim().ToUpper(), out strproductrefnumber);
                                                                    retstr = strproductrefnumber;
                                                                }
                                                                else if (Extendet.ContainsKey(nq.datasource.Trim().ToUpper()))
                                                                {
                                                                    Extendet.TryGetValue(nq.datasource.Trim().ToUpper(), out strproductrefnumber);
                                                                    retstr = strproductrefnumber;
                                                                }
                                                                else
                                                                {
                                                                    retstr = string.Empty;
                                                                }

                                                            }
                                                            catch (Exception ex1)
                                                            {
                                                                retstr = string.Empty;
                                                            }
                                                        }
                                                        if (!string.IsNullOrEmpty(Convert.ToString(retstr)))
                                                        {
                                                            strbuild.Append(retstr);
                                                            strbuild.Append(deliem);
                                                        }
                                                    }
                                                    if (strbuild.Length != 0)
                                                    {
                                                        // One trailing delimiter is stripped and the markers
                                                        // are cleaned, giving the text to draw.
                                                        retstr = strbuild.ToString().Remove(strbuild.Length - nq.delimiter.Length, nq.delimiter.Length);
                                                        retstr = retstr.ToString().Replace("∬∬", "");
                                                        retstr = retstr.ToString().Replace("--", " ");
                                                    }
                                                    else
                                                    {
                                                        finalval = "";
                                                    }
                                                }
                                                else
                                                {
                                                    // Single-field text: datasourcetext names a property
                                                    // or keyword. Description trimming and the quantity
                                                    // keywords apply here too, but Static1 does not.
                                                    System.Reflection.PropertyInfo propertyinfo = type.GetProperty(nq.datasourcetext.ToString().Replace(Environment.NewLine, string.Empty).Trim());
                                                    try
                                                    {
                                                        if (nq.datasourcetext.ToString().ToLower() == "static")
                                                        {
                                                            retstr = nq.testdata.ToString();
                                                        }
                                                        else if (nq.datasourcetext.ToString().ToLower() == "TimeStamp".ToLower())
                                                        {
                                                            DateTime dt = DateTime.Now;
                                                            retstr = dt.ToString(ModGlobal.TimeStamp);
                                                        }
                                                        else if (nq.datasourcetext.ToString().ToLower() == "DateStamp".ToLower())
                                                        {
                                                            DateTime dt = DateTime.Now;
                                                            dt = dt.AddDays(ModGlobal.DateShift);
                                                            retstr = dt.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                        }
                                                        else if (nq.datasourcetext.ToLower() == "salesprice")
                                                        {
                                                            // In text fields the price is drawn as the raw
                                                            // property value, without number formatting.
                                                            retstr = propertyinfo.GetValue(objdatasource1[i], null);
                                                        }
                                                        else if (nq.datasourcetext.ToLower() == "SalesReceiptLineDesc".ToLower())
                                                        {
                                                            object strvar = propertyinfo.GetValue(objdatasource1[i], null);
                                                            if ((!string.IsNullOrEmpty(nq.trimTextValue) && nq.trimTextValue != ""))
                                                            {
                                                                string trimtextvalue = nq.trimTextValue;
                                                                string trimtextvalue1 = nq.trimTextValue1 != null ? nq.trimTextValue1 : "";
                                                                string trimsel = nq.trimSelection;
                                                                string[] trimtextvaluelist = new string[] { trimtextvalue };
                                                                if (strvar != null && strvar != "")
                                                                {
                                                                    // Same trimming rules as in the delimiter path
                                                                    // above.
                                                                    string[] trimedtextvalue = strvar.ToString().Split(trimtextvaluelist, StringSplitOptions.None);
                                                                    if (trimedtextvalue.Count() > 1)
                                                                    {
                                                                        if (trimsel == "trimafter")
                                                                        {
                                                                            retstr = trimedtextvalue[1].ToString();
                                                                        }
                                                                        else if (trimsel == "trimbefore")
                                                                        {
                                                                            retstr = trimedtextvalue[0].ToString();
                                                                        }
                                                                        else
                                                                        {
                                                                            retstr = strvar.ToString();
                                                                        }
                                                                    }
                                                                    else if (trimtextvalue1 != "")
                                                                    {
                                                                        string[] trimtextvaluelist1 = new string[] { trimtextvalue1 };
                                                                        string[] trimedtextvalue1 = strvar.ToString().Split(trimtextvaluelist1, StringSplitOptions.None);
                                                                        if (trimedtextvalue1.Count() > 1)
                                                                        {
                                                                            if (trimsel == "trimafter")
                                                                            {
                                                                                retstr = trimedtextvalue1[1].ToString();
                                                                            }
                                                                            else if (trimsel == "trimbefore")
                                                                            {
                                                                                retstr = trimedtextvalue1[0].ToString();
                                                                            }
                                                                            else
                                                                            {
                                                                                retstr = strvar.ToString();
                                                                            }
                                                                        }
                                                                        else
                                                                        {
                                                                            retstr = strvar.ToString();
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        retstr = strvar.ToString();
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    retstr = "";
                                                                }
                                                            }
                                                            else
                                                            {
                                                                retstr = strvar.ToString();
                                                            }
                                                        }
                                                        else if (nq.datasourcetext.ToLower() == "PrintLblQty".ToLower())
                                                        {
                                                            // The copy count for this line as worked out before
                                                            // drawing: 1 with MultiSRMode "S", otherwise the
                                                            // quantity.
                                                            retstr = Convert.ToInt32(rcounter);
                                                        }
                                                        else if (nq.datasourcetext.ToLower() == "QtyOnLabel".ToLower())
                                                        {
                                                            retstr = Convert.ToInt32(objrsSalesOrders.SalesReceiptQty);
                                                        }
                                                        else
                                                        {
                                                            retstr = propertyinfo.GetValue(objdatasource1[i], null);
                                                        }
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        retstr = string.Empty;
                                                        try
                                                        {
                                                            string strproductrefnumber = string.Empty;
                                                            if (Extendet.ContainsKey(nq.datasourcetext.Trim().ToUpper()))
                                                            {
                                                                Extendet.TryGetValue(nq.datasourcetext.Trim().ToUpper(), out strproductrefnumber);
                                                                retstr = strproductrefnumber;
                                                            }
                                                            else if (Extendet.ContainsKey(nq.datasource.Trim().ToUpper()))
                                                            {
                                                                Extendet.TryGetValue(nq.datasource.Trim().ToUpper(), out strproductrefnumber);
                                                                retstr = strproductrefnumber;
                                                            }
                                                            else
                                                            {
                                                                retstr = string.Empty;
                                                            }

                                                        }
                                                        catch (Exception ex1)
                                                        {
                                                            retstr = string.Empty;
                                                        }
                                                    }
                                                }


                                                // A field whose datasource or datasourcetext
                                                // contains "desc", in any case, may be broken at
                                                // newlines when LineBreakEnable is also "1".
                                                if (nq.datasource.ToString().ToLower().Contains("desc") || nq.datasourcetext.ToString().ToLower().Contains("desc"))
                                                {
                                                    // printDescMultiline is set from the names alone,
                                                    // before the value is looked at, so any name
                                                    // containing "desc", such as "LineDesc", qualifies.
                                                    printDescMultiline = true;
                                                }

                                                //6-6 checking LineBreakEnable is equailed to 1 (Multiline is enabled true)
                                                if (qbconfig.GetLabelConfigSettings("LineBreakEnable").ToString() == "1")
                                                {
                                                    // Read once per text field. Both this flag and
                                                    // printDescMultiline must be set for newline
                                                    // breaking.
                                                    isWrapText = true;
                                                }

                                                // A null value becomes empty so that the ToString
                                                // calls below cannot fail on it.
                                                if (retstr == null) { retstr = ""; }
                                                // Word wrap takes priority over newline breaking.
                                                // With nq.wordwrap above 0 the value is wrapped to
                                                // that width, and the newline branch below is not
                                                // reached.
                                                if (Convert.ToInt32(nq.wordwrap) > 0 && retstr != null)
                                                {
                                                    // The wrapped text is split on "\r\n" only, so a
                                                    // line break of any other form stays inside one
                                                    // printed line.
                                                    data = WordWrap((retstr?.ToString()), Convert.ToInt32(nq.wordwrap), (float)Fontsize);

                                                    string data1 = string.Empty;
                                                    // data1 wraps the template's sample text, not the
                                                    // value. The centring offsets below are measured
                                                    // from it, so they follow the sample's length rather
                                                    // than the length of the text actually printed.
                                                    data1 = WordWrap(nq.testdata.ToString(), Convert.ToInt32(nq.wordwrap), (float)Fontsize);

                                                    string[] datattt = new[] { "\r\n" };
                                                    string[] wordsplit = data.Split(datattt, StringSplitOptions.None);

                                                    // Angles 30, 45 and 60 step each line diagonally by
                                                    // fixed amounts: 5 right and 8 down at 30, 7 and 7
                                                    // at 45, 8 and 6 at 60. At 30 degrees the third line
                                                    // starts 10 right and 16 down.
                                                    if (Convert.ToSingle(nq.orientation) == 30)
                                                    {
                                                        // At 30 degrees lines start at the field position
                                                        // with no offset.
                                                        textwidth = 00;
                                                        textheight = 00;

                                                        foreach (string wordspstring in wordsplit)
                                                        {

                                                            if (!string.IsNullOrWhiteSpace(wordspstring))
                                                            {
                                                                // Alignments 0, 1 and 2 pass through; 3 and blank
                                                                // give 0. A non-numeric textAlign makes
                                                                // Convert.ToInt16 throw, which ends drawing for this
                                                                // line and leaves the method.
                                                                cb.ShowTextAligned(!string.IsNullOrWhiteSpace(nq.textAlign) ? (Convert.ToInt16(nq.textAlign) != 3 ? Convert.ToInt16(nq.textAlign) : 0) : 0, wordspstring, Lableposx + textwidth, Lableposy - textheight, nq.orientation != "" ? Convert.ToSingle(nq.orientation) : 0);
                                                            }
                                                            // The step is taken even for blank lines, so an
                                                            // empty line still leaves a gap.
                                                            textwidth = textwidth + 5;
                                                            textheight = textheight + 8;
                                                        }

                                                    }
                                                    else if (Convert.ToSingle(nq.orientation) == 60)
                                                    {
                                                        textwidth = 00;
                                                        textheight = 00;

                                                        foreach (string wordspstring in wordsplit)
                                                        {
                                                            if (!string.IsNullOrWhiteSpace(wordspstring))
                                                            {
                                                                cb.ShowTextAligned(!string.IsNullOrWhiteSpace(nq.textAlign) ? (Convert.ToInt16(nq.textAlign) != 3 ? Convert.ToInt16(nq.textAlign) : 0) : 0, wordspstring, Lableposx + textwidth, Lableposy - textheight, nq.orientation != "" ? Convert.ToSingle(nq.orientation) : 0);
                                                            }
                                                            // At 60 degrees the third line starts 16 right and
                                                            // 12 down.
                                                            textwidth = textwidth + 8;
                                                            textheight = textheight + 6;

                                                        }
                                                    }
                                                    else if (Convert.ToSingle(nq.orientation) == 90)
                                                    {
                                                        // At 90 degrees each line moves right by the font
                                                        // size, starting one step in; with fontsize 10 the
                                                        // lines sit at x + 10, x + 20 and so on.
                                                        // Convert.ToInt16 here needs a whole-number
                                                        // fontsize. A value such as 10.5 throws and ends
                                                        // drawing for this line.
                                                        textwidth = Convert.ToInt16(nq.fontsize);
                                                        textheight = 00;
                                                        if (!string.IsNullOrWhiteSpace(nq.textAlign))
                                                        {
                                                            // textAlign 3 centres each line on the page's
                                                            // vertical middle.
                                                            if (Convert.ToInt16(nq.textAlign) == 3)
                                                            {
                                                                // This branch is taken before LabelAlign is looked
                                                                // at, so LabelAlign has no effect with textAlign 3.
                                                                foreach (string wordspstring in wordsplit)
                                                                {

                                                                    if (!string.IsNullOrWhiteSpace(wordspstring))
                                                                    {
                                                                        cb.ShowTextAligned(1, wordspstring, Lableposx + textwidth, height / 2, 90);
                                                                    }
                                                                    textwidth = textwidth + Convert.ToInt32(nq.fontsize);
                                                                    textheight = textheight + 0;
                                                                }
                                                            }
                                                            else if (!string.IsNullOrWhiteSpace(nq.LabelAlign) && Convert.ToInt16(nq.LabelAlign) == 1)
                                                            {
                                                                // Half the sample text's width, measured in Arial
                                                                // Bold through GDI, is used to centre the block. The
                                                                // PDF font actually drawn can differ, so the
                                                                // centring is approximate.
                                                                Form strform = new Form();
                                                                var graphics = strform.CreateGraphics();
                                                                var font = new System.Drawing.Font("Arial", Fontsize, FontStyle.Bold);
                                                                var sizes = graphics.MeasureString(data1.ToString(), font).ToSize();
                                                                font.Dispose();
                                                                graphics.Dispose();
                                                                strform.Dispose();
                                                                float value2 = sizes.Width / 2;
                                                                // With a page height of 120 and a measured width of
                                                                // 60, value2 is 60 - 30 = 30, so each rotated line
                                                                // starts at y 30 and runs upward.
                                                                value2 = height / 2 - value2;
                                                                foreach (string wordspstring in wordsplit)
                                                                {

                                                                    if (!string.IsNullOrWhiteSpace(wordspstring))
                                                                    {
                                                                        cb.ShowTextAligned(0, wordspstring, Lableposx + textwidth, value2, 90);
                                                                    }
                                                                    textwidth = textwidth + Convert.ToInt32(nq.fontsize);
                                                                    textheight = textheight + 0;
                                                                }
                                                            }
                                                        }
                                                        // LabelAlign 0 with textAlign 1 centres each line on
                                                        // a point half the measured sample width beyond
                                                        // Lableposy.
                                                        if (!string.IsNullOrWhiteSpace(nq.textAlign) && !string.IsNullOrWhiteSpace(nq.LabelAlign) && Convert.ToInt16(nq.LabelAlign) == 0 && Convert.ToInt16(nq.textAlign) == 1)
                                                        {
                                                            Form strform = new Form();
                                                            var graphics = strform.CreateGraphics();
                                                            var font = new System.Drawing.Font("Arial", Fontsize, FontStyle.Bold);
                                                            var sizes = graphics.MeasureString(data1.ToString(), font).ToSize();
                                                            font.Dispose();
                                                            graphics.Dispose();
                                                            strform.Dispose();
                                                            float value2 = sizes.Width / 2;
                                                            // A measured width of 40 and a Lableposy of 20
                                                            // centre each line on y 40.
                                                            value2 = Lableposy + value2;
                                                            foreach (string wordspstring in wordsplit)
                                                            {

                                                                if (!string.IsNullOrWhiteSpace(wordspstring))
                                                                {
                                                                    cb.ShowTextAligned(1, wordspstring, Lableposx + textwidth, value2, 90);
                                                                }
                                                                textwidth = textwidth + Convert.ToInt32(nq.fontsize);
                                                                textheight = textheight + 0;
                                                            }

                                                        }
                                                        // Any other combination passes textAlign straight
                                                        // through as the alignment (0 left, 1 centre, 2
                                                        // right), with 3 mapped to left.
                                                        if (string.IsNullOrWhiteSpace(nq.textAlign) || (Convert.ToInt16(nq.textAlign) != 3 && (string.IsNullOrWhiteSpace(nq.LabelAlign) || Convert.ToInt16(nq.LabelAlign) != 1) && Convert.ToInt16(nq.textAlign) != 1))
                                                        {
                                                            foreach (string wordspstring in wordsplit)
                                                            {
                                                                if (!string.IsNullOrWhiteSpace(wordspstring))
                                                                {
                                                                    // Lines here move right by the font size at the same
                                                                    // height; the vertical offset stays 0 at 90 degrees.
                                                                    cb.ShowTextAligned((!string.IsNullOrWhiteSpace(nq.textAlign) ? (Convert.ToInt16(nq.textAlign) != 3 ? Convert.ToInt16(nq.textAlign) : 0) : 0), wordspstring, Lableposx + textwidth, Lableposy + textheight, nq.orientation != "" ? Convert.ToSingle(nq.orientation) : 0);
                                                                }
                                                                textwidth = textwidth + Convert.ToInt32(nq.fontsize);
                                                                textheight = textheight + 0;
                                                            }
                                                        }

                                                    }
                                                    else if (Convert.ToSingle(nq.orientation) == 180)
                                                    {
                                                        // At 180 degrees each line starts 2 left of
                                                        // Lableposx and steps down by the font size.
                                                        textwidth = -2;
                                                        textheight = 0;
                                                        if (!string.IsNullOrWhiteSpace(nq.textAlign))
                                                        {
                                                            if (Convert.ToInt16(nq.textAlign) == 3)
                                                            {
                                                                foreach (string wordspstring in wordsplit)
                                                                {
                                                                    if (!string.IsNullOrWhiteSpace(wordspstring))
                                                                    {
                                                                        // textAlign 3 centres each line on the page width.
                                                                        cb.ShowTextAligned(1, wordspstring, width / 2, (Lableposy - textheight), 180);
                                                                    }
                                                                    textwidth = textwidth + 0;
                                                                    textheight = textheight + Convert.ToInt32(nq.fontsize);
                                                                }
                                                            }
                                                            else if (!string.IsNullOrWhiteSpace(nq.LabelAlign) && Convert.ToInt16(nq.LabelAlign) == 1)
                                                            {
                                                                Form strform = new Form();
                                                                var graphics = strform.CreateGraphics();
                                                                var font = new System.Drawing.Font("Arial", Fontsize, FontStyle.Bold);
                                                                var sizes = graphics.MeasureString(data1.ToString(), font).ToSize();
                                                                font.Dispose();
                                                                graphics.Dispose();
                                                                strform.Dispose();
                                                                float value2 = sizes.Width / 2;
                                                                // Text at 180 degrees runs leftward, so the start
                                                                // point is right of centre: a page width of 192 and
                                                                // a measured width of 60 give x 96 + 30 = 126.
                                                                value2 = width / 2 + value2;
                                                                foreach (string wordspstring in wordsplit)
                                                                {
                                                                    if (!string.IsNullOrWhiteSpace(wordspstring))
                                                                    {
                                                                        cb.ShowTextAligned(0, wordspstring, value2, (Lableposy - textheight), 180);
                                                                    }
                                                                    textwidth = textwidth + 0;
                                                                    textheight = textheight + Convert.ToInt32(nq.fontsize);
                                                                }
                                                            }
                                                        }
                                                        // Only the two blocks after this reversal see the
                                                        // lines last-first. The centring blocks above draw
                                                        // them in their original order.
                                                        System.Array.Reverse(wordsplit);
                                                        if (!string.IsNullOrWhiteSpace(nq.textAlign) && !string.IsNullOrWhiteSpace(nq.LabelAlign) && Convert.ToInt16(nq.LabelAlign) == 0 && Convert.ToInt16(nq.textAlign) == 1)
                                                        {
                                                            Form strform = new Form();
                                                            var graphics = strform.CreateGraphics();
                                                            var font = new System.Drawing.Font("Arial", Fontsize, FontStyle.Bold);
                                                            var sizes = graphics.MeasureString(data1.ToString(), font).ToSize();
                                                            font.Dispose();
                                                            graphics.Dispose();
                                                            strform.Dispose();
                                                            float value2 = sizes.Width / 2;
                                                            // The centre point moves half the sample width left
                                                            // of Lableposx, since text at 180 degrees runs
                                                            // leftward.
                                                            value2 = Lableposx - value2;
                                                            foreach (string wordspstring in wordsplit)
                                                            {
                                                                if (!string.IsNullOrWhiteSpace(wordspstring))
                                                                {
                                                                    cb.ShowTextAligned(1, wordspstring, value2, (Lableposy - textheight), 180);
                                                                }
                                                                textwidth = textwidth + 0;
                                                                textheight = textheight + Convert.ToInt32(nq.fontsize);
                                                            }

                                                        }
                                                        // Fallback at 180 degrees: the reversed lines step
                                                        // down from Lableposy by the font size each.
                                                        if (string.IsNullOrWhiteSpace(nq.textAlign) || (Convert.ToInt16(nq.textAlign) != 3 && (string.IsNullOrWhiteSpace(nq.LabelAlign) || Convert.ToInt16(nq.LabelAlign) != 1) && Convert.ToInt16(nq.textAlign) != 1))
                                                        {
                                                            foreach (string wordspstring in wordsplit)
                                                            {

                                                                if (!string.IsNullOrWhiteSpace(wordspstring))
                                                                {
                                                                    cb.ShowTextAligned((!string.IsNullOrWhiteSpace(nq.textAlign) ? (Convert.ToInt16(nq.textAlign) != 3 ? Convert.ToInt16(nq.textAlign) : 0) : 0), wordspstring, Lableposx + textwidth, Lableposy - textheight, nq.orientation != "" ? Convert.ToSingle(nq.orientation) : 0);
                                                                }
                                                                textwidth = textwidth + 0;
                                                                textheight = textheight + Convert.ToInt32(nq.fontsize);
                                                            }
                                                        }
                                                    }
                                                    else if (Convert.ToSingle(nq.orientation) == 270)
                                                    {
                                                        // At 270 degrees the first line sits 18 left of
                                                        // Lableposx, and each next line one font size
                                                        // further left.
                                                        textwidth = 18;
                                                        textheight = 00;
                                                        if (!string.IsNullOrWhiteSpace(nq.textAlign))
                                                        {
                                                            if (Convert.ToInt16(nq.textAlign) == 3)
                                                            {
                                                                foreach (string wordspstring in wordsplit)
                                                                {

                                                                    if (!string.IsNullOrWhiteSpace(wordspstring))
                                                                    {
                                                                        // textAlign 3 at 270 degrees centres each line on
                                                                        // the page's vertical middle, each next line one
                                                                        // font size further left.
                                                                        cb.ShowTextAligned(1, wordspstring, Lableposx - textwidth, height / 2, 270);
                                                                    }
                                                                    textwidth = textwidth + Convert.ToInt32(nq.fontsize);
                                                                    textheight = textheight + 0;
                                                                }
                                                            }
                                                            else if (!string.IsNullOrWhiteSpace(nq.LabelAlign) && Convert.ToInt16(nq.LabelAlign) == 1)
                                                            {
                                                                Form strform = new Form();
                                                                var graphics = strform.CreateGraphics();
                                                                var font = new System.Drawing.Font("Arial", Fontsize, FontStyle.Bold);
                                                                var sizes = graphics.MeasureString(data1.ToString(), font).ToSize();
                                                                font.Dispose();
                                                                graphics.Dispose();
                                                                strform.Dispose();
                                                                float value2 = sizes.Width / 2;
                                                                // Text at 270 degrees runs downward, so the start
                                                                // sits above the middle: a page height of 120 and a
                                                                // measured width of 60 give y 60 + 30 = 90.
                                                                value2 = height / 2 + value2;
                                                                foreach (string wordspstring in wordsplit)
                                                                {

                                                                    if (!string.IsNullOrWhiteSpace(wordspstring))
                                                                    {
                                                                        cb.ShowTextAligned(0, wordspstring, Lableposx - textwidth, value2, 270);
                                                                    }
                                                                    textwidth = textwidth + Convert.ToInt32(nq.fontsize);
                                                                    textheight = textheight + 0;
                                                                }
                                                            }
                                                        }
                                                        if (!string.IsNullOrWhiteSpace(nq.textAlign) && !string.IsNullOrWhiteSpace(nq.LabelAlign) && Convert.ToInt16(nq.LabelAlign) == 0 && Convert.ToInt16(nq.textAlign) == 1)
                                                        {
                                                            Form strform = new Form();
                                                            var graphics = strform.CreateGraphics();
                                                            var font = new System.Drawing.Font("Arial", Fontsize, FontStyle.Bold);
                                                            var sizes = graphics.MeasureString(data1.ToString(), font).ToSize();
                                                            font.Dispose();
                                                            graphics.Dispose();
                                                            strform.Dispose();
                                                            float value2 = sizes.Width / 2;
                                                            // The centre point is half the sample width below
                                                            // Lableposy; a Lableposy of 80 and a width of 40
                                                            // centre on y 60.
                                                            value2 = Lableposy - value2;
                                                            foreach (string wordspstring in wordsplit)
                                                            {

                                                                if (!string.IsNullOrWhiteSpace(wordspstring))
                                                                {
                                                                    cb.ShowTextAligned(1, wordspstring, Lableposx - textwidth, value2, 270);
                                                                }
                                                                textwidth = textwidth + Convert.ToInt32(nq.fontsize);
                                                                textheight = textheight + 0;
                                                            }
                                                        }

                                                        if (string.IsNullOrWhiteSpace(nq.textAlign) || (Convert.ToInt16(nq.textAlign) != 3 && (string.IsNullOrWhiteSpace(nq.LabelAlign) || Convert.ToInt16(nq.LabelAlign) != 1) && Convert.ToInt16(nq.textAlign) != 1))
                                                        {
                                                            foreach (string wordspstring in wordsplit)
                                                            {

                                                                if (!string.IsNullOrWhiteSpace(wordspstring))
                                                                {
                                                                    cb.ShowTextAligned((!string.IsNullOrWhiteSpace(nq.textAlign) ? (Convert.ToInt16(nq.textAlign) != 3 ? Convert.ToInt16(nq.textAlign) : 0) : 0), wordspstring, Lableposx - textwidth, Lableposy - textheight, nq.orientation != "" ? Convert.ToSingle(nq.orientation) : 0);
                                                                }
                                                                textwidth = textwidth + Convert.ToInt32(nq.fontsize);
                                                                textheight = textheight + 0;
                                                            }
                                                        }
                                                    }
                                                    else if (Convert.ToSingle(nq.orientation) == 45)
                                                    {
                                                        // At 45 degrees the second line starts 7 right and 7
                                                        // down.
                                                        textwidth = 00;
                                                        textheight = 00;

                                                        foreach (string wordspstring in wordsplit)
                                                        {
                                                            if (!string.IsNullOrWhiteSpace(wordspstring))
                                                            {
                                                                cb.ShowTextAligned(!string.IsNullOrWhiteSpace(nq.textAlign) ? (Convert.ToInt16(nq.textAlign) != 3 ? Convert.ToInt16(nq.textAlign) : 0) : 0, wordspstring, Lableposx + textwidth, Lableposy - textheight, nq.orientation != "" ? Convert.ToSingle(nq.orientation) : 0);
                                                            }
                                                            textwidth = textwidth + 7;
                                                            textheight = textheight + 7;
                                                        }

                                                    }
                                                    else if (Convert.ToSingle(nq.orientation) == 360 || Convert.ToSingle(nq.orientation) == 0)
                                                    {
                                                        // At 0 or 360 degrees each line drops by the font
                                                        // size; with fontsize 10 the lines sit at y, y - 10
                                                        // and y - 20.
                                                        textwidth = 0;
                                                        textheight = 0;
                                                        if (!string.IsNullOrWhiteSpace(nq.textAlign))
                                                        {
                                                            if (Convert.ToInt16(nq.textAlign) == 3)
                                                            {
                                                                foreach (string wordspstring in wordsplit)
                                                                {

                                                                    if (!string.IsNullOrWhiteSpace(wordspstring))
                                                                    {
                                                                        // textAlign 3 centres every line on the page width.
                                                                        cb.ShowTextAligned(1, wordspstring, width / 2, Lableposy - textheight, 0);
                                                                    }
                                                                    textwidth = textwidth + 0;
                                                                    textheight = textheight + Convert.ToInt32(nq.fontsize);
                                                                }
                                                            }
                                                            else if (!string.IsNullOrWhiteSpace(nq.LabelAlign) && Convert.ToInt16(nq.LabelAlign) == 1)
                                                            {
                                                                Form strform = new Form();
                                                                var graphics = strform.CreateGraphics();
                                                                var font = new System.Drawing.Font("Arial", Fontsize, FontStyle.Bold);
                                                                var sizes = graphics.MeasureString(data1.ToString(), font).ToSize();
                                                                font.Dispose();
                                                                graphics.Dispose();
                                                                strform.Dispose();
                                                                float value2 = sizes.Width / 2;
                                                                // A page width of 192 and a measured width of 80
                                                                // start each line at x 56.
                                                                value2 = width / 2 - value2;
                                                                foreach (string wordspstring in wordsplit)
                                                                {

                                                                    if (!string.IsNullOrWhiteSpace(wordspstring))
                                                                    {
                                                                        cb.ShowTextAligned(0, wordspstring, value2, Lableposy - textheight, 0);
                                                                    }
                                                                    textwidth = textwidth + 0;
                                                                    textheight = textheight + Convert.ToInt32(nq.fontsize);
                                                                }
                                                            }
                                                        }
                                                        if (!string.IsNullOrWhiteSpace(nq.textAlign) && !string.IsNullOrWhiteSpace(nq.LabelAlign) && Convert.ToInt16(nq.LabelAlign) == 0 && Convert.ToInt16(nq.textAlign) == 1)
                                                        {
                                                            Form strform = new Form();
                                                            var graphics = strform.CreateGraphics();
                                                            var font = new System.Drawing.Font("Arial", Fontsize, FontStyle.Bold);
                                                            var sizes = graphics.MeasureString(data1.ToString(), font).ToSize();
                                                            font.Dispose();
                                                            graphics.Dispose();
                                                            strform.Dispose();
                                                            float value2 = sizes.Width / 2;

                                                            // A Lableposx of 20 and a measured width of 60
                                                            // centre each line on x 50.
                                                            value2 = Lableposx + value2;
                                                            foreach (string wordspstring in wordsplit)
                                                            {

                                                                if (!string.IsNullOrWhiteSpace(wordspstring))
                                                                {
                                                                    cb.ShowTextAligned(1, wordspstring, value2, Lableposy - textheight, 0);
                                                                }
                                                                textwidth = textwidth + 0;
                                                                textheight = textheight + Convert.ToInt32(nq.fontsize);
                                                            }

                                                        }
                                                        if (string.IsNullOrWhiteSpace(nq.textAlign) || (Convert.ToInt16(nq.textAlign) != 3 && (string.IsNullOrWhiteSpace(nq.LabelAlign) || Convert.ToInt16(nq.LabelAlign) != 1) && Convert.ToInt16(nq.textAlign) != 1))
                                                        {
                                                            foreach (string wordspstring in wordsplit)
                                                            {

                                                                if (!string.IsNullOrWhiteSpace(wordspstring))
                                                                {
                                                                    // Fallback at 0 or 360 degrees: each line is
                                                                    // anchored at Lableposx with the template alignment,
                                                                    // stepping down by the font size.
                                                                    cb.ShowTextAligned((!string.IsNullOrWhiteSpace(nq.textAlign) ? (Convert.ToInt16(nq.textAlign) != 3 ? Convert.ToInt16(nq.textAlign) : 0) : 0), wordspstring, Lableposx + textwidth, Lableposy - textheight, nq.orientation != "" ? Convert.ToSingle(nq.orientation) : 0);
                                                                }
                                                                textwidth = textwidth + 0;
                                                                textheight = textheight + Convert.ToInt32(nq.fontsize);
                                                            }
                                                        }
                                                    }
                                                }
                                                //6-6 added condition printDescMultiline != false
                                                else if (printDescMultiline &&
                                                    isWrapText != false && retstr != null &&
                                                    retstr.ToString().Contains('\n'))
                                                {
                                                    //added the logic if any /n character is present in data then it will consider /n as a word
                                                    data = LineBreakByChar(Convert.ToString(retstr), "\n", (float)Fontsize);

                                                    // The broken text is split on "\r\n". Blank pieces
                                                    // are skipped but still advance the offset.
                                                    string[] wordssep = new[] { "\r\n" };
                                                    string[] wordsplit = data.Split(wordssep, StringSplitOptions.None);

                                                    // The angles on this path are the same as in the
                                                    // word-wrap path, but centring moves the anchor by
                                                    // frmgetsize measurements instead of using the GDI
                                                    // sample width.
                                                    if (Convert.ToSingle(nq.orientation) == 30)
                                                    {
                                                        textwidth = 00;
                                                        textheight = 00;
                                                        // With LabelAlign 1 and textAlign 3, the longest
                                                        // line is measured through frmgetsize and Lableposx
                                                        // moves right by valH / 3.5; a valH of "70" moves it
                                                        // 20. Lableposx is reset from the template for the
                                                        // next field, so the shift applies to this field
                                                        // only.
                                                        if (!string.IsNullOrWhiteSpace(nq.textAlign) && !string.IsNullOrWhiteSpace(nq.LabelAlign) && Convert.ToInt16(nq.LabelAlign) == 1 && Convert.ToInt16(nq.textAlign) == 3 && wordsplit.Length > 0)
                                                        {
                                                            // OrderBy is stable, so among lines of equal length
                                                            // the last one is the one measured.
                                                            var longitem = wordsplit.Select((x, li) => new { Item = x, Length = x.Length, Index = li }).OrderBy(x => x.Length).Last().Index;
                                                            // The longest line is measured through frmgetsize at
                                                            // the template font size, and its valH drives the
                                                            // shift below.
                                                            frmgetsize frm = new frmgetsize(wordsplit[longitem].ToString(), nq.fontsize);
                                                            frm.Show();
                                                            frm.Hide();
                                                            // Convert.ToInt16 on valH needs a whole-number
                                                            // string.
                                                            Lableposx = Lableposx + (Convert.ToInt16(frm.valH) / (float)3.5);
                                                            frm.Close();
                                                        }

                                                        foreach (string wordspstring in wordsplit)
                                                        {
                                                            if (!string.IsNullOrWhiteSpace(wordspstring))
                                                            {
                                                                cb.ShowTextAligned((!string.IsNullOrWhiteSpace(nq.textAlign) ? (Convert.ToInt16(nq.textAlign) != 3 ? Convert.ToInt16(nq.textAlign) : 0) : 0), wordspstring, Lableposx + textwidth, Lableposy - textheight, nq.orientation != "" ? Convert.ToSingle(nq.orientation) : 0);
                                                            }
                                                            textwidth = textwidth + 5;
                                                            textheight = textheight + 8;
                                                        }
                                                    }
                                                    else if (Convert.ToSingle(nq.orientation) == 60)
                                                    {
                                                        textwidth = 00;
                                                        textheight = 00;
                                                        if (!string.IsNullOrWhiteSpace(nq.textAlign) && !string.IsNullOrWhiteSpace(nq.LabelAlign) && Convert.ToInt16(nq.LabelAlign) == 1 && Convert.ToInt16(nq.textAlign) == 3 && wordsplit.Length > 0)
                                                        {
                                                            var longitem = wordsplit.Select((x, li) => new { Item = x, Length = x.Length, Index = li }).OrderBy(x => x.Length).Last().Index;
                                                            frmgetsize frm = new frmgetsize(wordsplit[longitem].ToString(), nq.fontsize);
                                                            frm.Show();
                                                            frm.Hide();
                                                            // At 60 degrees the shift is valH / 3.5, as at 30; a
                                                            // valH of "35" moves Lableposx 10.
                                                            Lableposx = Lableposx + (Convert.ToInt16(frm.valH) / (float)3.5);
                                                            frm.Close();
                                                        }
                                                        foreach (string wordspstring in wordsplit)
                                                        {
                                                            if (!string.IsNullOrWhiteSpace(wordspstring))
                                                            {
                                                                cb.ShowTextAligned((!string.IsNullOrWhiteSpace(nq.textAlign) ? (Convert.ToInt16(nq.textAlign) != 3 ? Convert.ToInt16(nq.textAlign) : 0) : 0), wordspstring, Lableposx + textwidth, Lableposy - textheight, nq.orientation != "" ? Convert.ToSingle(nq.orientation) : 0);
                                                            }
                                                            textwidth = textwidth + 8;
                                                            textheight = textheight + 6;

                                                        }
                                                    }
                                                    else if (Convert.ToSingle(nq.orientation) == 90)
                                                    {
                                                        // Lines start one font size right of Lableposx, as
                                                        // in the word-wrap path.
                                                        textwidth = Convert.ToInt16(nq.fontsize);
                                                        textheight = 00;
                                                        if (!string.IsNullOrWhiteSpace(nq.textAlign))
                                                        {
                                                            if (Convert.ToInt16(nq.textAlign) == 3)
                                                            {
                                                                // textAlign 3 measures the whole text and moves
                                                                // Lableposy up by a quarter of valH; a valH of "40"
                                                                // moves it 10.
                                                                frmgetsize frm = new frmgetsize(data, nq.fontsize);
                                                                frm.Show();
                                                                frm.Hide();
                                                                string width1 = frm.valH;
                                                                Lableposy = Lableposy + (Convert.ToInt16(width1) / (float)4.0);
                                                                textheight = 00;
                                                                frm.Close();
                                                            }
                                                        }
                                                        // With LabelAlign 1 this second shift adds to the
                                                        // one above, and it is measured on the longest line
                                                        // rather than on the whole text.
                                                        if (!string.IsNullOrWhiteSpace(nq.textAlign) && !string.IsNullOrWhiteSpace(nq.LabelAlign) && Convert.ToInt16(nq.LabelAlign) == 1 && Convert.ToInt16(nq.textAlign) == 3 && wordsplit.Length > 0)
                                                        {
                                                            var longitem = wordsplit.Select((x, li) => new { Item = x, Length = x.Length, Index = li }).OrderBy(x => x.Length).Last().Index;
                                                            frmgetsize frm = new frmgetsize(wordsplit[longitem].ToString(), nq.fontsize);
                                                            frm.Show();
                                                            frm.Hide();
                                                            string width1 = frm.valH;
                                                            frm.Close();
                                                            Lableposy = Lableposy + (Convert.ToInt16(width1) / (float)4);
                                                        }

                                                        foreach (string wordspstring in wordsplit)
                                                        {

                                                            if (!string.IsNullOrWhiteSpace(wordspstring))
                                                            {
                                                                // The anchor is Lableposx plus the running offset,
                                                                // and Lableposy, which the shifts above may have
                                                                // raised.
                                                                cb.ShowTextAligned((!string.IsNullOrWhiteSpace(nq.textAlign) ? (Convert.ToInt16(nq.textAlign) != 3 ? Convert.ToInt16(nq.textAlign) : 0) : 0), wordspstring, Lableposx + textwidth, Lableposy - textheight, nq.orientation != "" ? Convert.ToSingle(nq.orientation) : 0);
                                                            }
                                                            textwidth = textwidth + Convert.ToInt32(nq.fontsize);
                                                            textheight = textheight + 00;
                                                        }
                                                    }
                                                    else if (Convert.ToSingle(nq.orientation) == 180)
                                                    {
                                                        textwidth = -2;
                                                        textheight = 0;

                                                        if (!string.IsNullOrWhiteSpace(nq.textAlign))
                                                        {
                                                            if (Convert.ToInt16(nq.textAlign) == 3)
                                                            {
                                                                frmgetsize frm = new frmgetsize(data, nq.fontsize);
                                                                frm.Show();
                                                                frm.Hide();
                                                                string width1 = frm.valW;
                                                                // At 180 degrees, textAlign 3 moves Lableposx left
                                                                // by a quarter of valH.
                                                                Lableposx = Lableposx - (Convert.ToInt16(frm.valH) / (float)4);
                                                                frm.Close();
                                                                textheight = 00;
                                                            }
                                                        }
                                                        // Here the reversal comes after the textAlign 3
                                                        // shift, so every block that follows draws the lines
                                                        // last-first.
                                                        System.Array.Reverse(wordsplit);
                                                        if (!string.IsNullOrWhiteSpace(nq.textAlign) && !string.IsNullOrWhiteSpace(nq.LabelAlign) && Convert.ToInt16(nq.LabelAlign) == 1 && Convert.ToInt16(nq.textAlign) == 3 && wordsplit.Length > 0)
                                                        {
                                                            var longitem = wordsplit.Select((x, li) => new { Item = x, Length = x.Length, Index = li }).OrderBy(x => x.Length).Last().Index;
                                                            frmgetsize frm = new frmgetsize(wordsplit[longitem].ToString(), nq.fontsize);
                                                            frm.Show();
                                                            frm.Hide();
                                                            string width1 = frm.valH;
                                                            frm.Close();
                                                            // A second leftward shift, measured on the longest
                                                            // reversed line: a valH of "20" moves Lableposx 5
                                                            // further left.
                                                            Lableposx = Lableposx - (Convert.ToInt16(width1) / (float)4);
                                                        }
                                                        foreach (string wordspstring in wordsplit)
                                                        {
                                                            if (!string.IsNullOrWhiteSpace(wordspstring))
                                                            {
                                                                // The lines are drawn last-first, each one font size
                                                                // lower than the one before.
                                                                cb.ShowTextAligned((!string.IsNullOrWhiteSpace(nq.textAlign) ? (Convert.ToInt16(nq.textAlign) != 3 ? Convert.ToInt16(nq.textAlign) : 0) : 0), wordspstring, Lableposx + textwidth, Lableposy - textheight, nq.orientation != "" ? Convert.ToSingle(nq.orientation) : 0);

                                                            }
                                                            textwidth = textwidth + 0;
                                                            textheight = textheight + Convert.ToInt32(nq.fontsize);
                                                        }
                                                    }
                                                    else if (Convert.ToSingle(nq.orientation) == 270)
                                                    {
                                                        // Lines start 18 left of Lableposx, as in the
                                                        // word-wrap path.
                                                        textwidth = 18;
                                                        textheight = 00;
                                                        if (!string.IsNullOrWhiteSpace(nq.textAlign))
                                                        {
                                                            if (Convert.ToInt16(nq.textAlign) == 3)
                                                            {
                                                                textwidth = 18;
                                                                frmgetsize frm = new frmgetsize(data, nq.fontsize);
                                                                frm.Show();
                                                                frm.Hide();
                                                                string width1 = frm.valH;
                                                                // At 270 degrees, textAlign 3 moves Lableposy down
                                                                // by a quarter of valH and starts the lines 5 lower.
                                                                Lableposy = Lableposy - (Convert.ToInt16(width1) / (float)4);
                                                                frm.Close();
                                                                textheight = 5;
                                                            }
                                                        }
                                                        if (!string.IsNullOrWhiteSpace(nq.textAlign) && !string.IsNullOrWhiteSpace(nq.LabelAlign) && Convert.ToInt16(nq.LabelAlign) == 1 && Convert.ToInt16(nq.textAlign) == 3 && wordsplit.Length > 0)
                                                        {
                                                            var longitem1 = wordsplit.Select((x, li) => new { Item = x, Length = x.Length, Index = li }).OrderBy(x => x.Length).Last().Index;
                                                            frmgetsize frm = new frmgetsize(wordsplit[longitem1].ToString(), nq.fontsize);
                                                            frm.Show();
                                                            frm.Hide();
                                                            string width1 = frm.valH;
                                                            frm.Close();
                                                            // With LabelAlign 1 a second downward shift follows,
                                                            // measured on the longest line; a valH of "40"
                                                            // lowers Lableposy another 10.
                                                            Lableposy = Lableposy - (Convert.ToInt16(width1) / (float)4);
                                                        }
                                                        foreach (string wordspstring in wordsplit)
                                                        {

                                                            if (!string.IsNullOrWhiteSpace(wordspstring))
                                                            {
                                                                // Each next line sits one font size further left;
                                                                // the vertical offset stays fixed.
                                                                cb.ShowTextAligned((!string.IsNullOrWhiteSpace(nq.textAlign) ? (Convert.ToInt16(nq.textAlign) != 3 ? Convert.ToInt16(nq.textAlign) : 0) : 0), wordspstring, Lableposx - textwidth, Lableposy - textheight, nq.orientation != "" ? Convert.ToSingle(nq.orientation) : 0);
                                                            }
                                                            textwidth = textwidth + Convert.ToInt32(nq.fontsize);
                                                            textheight = textheight + 00;
                                                        }
                                                    }
                                                    else if (Convert.ToSingle(nq.orientation) == 45)
                                                    {
                                                        textwidth = 00;
                                                        textheight = 00;
                                                        if (!string.IsNullOrWhiteSpace(nq.textAlign) && !string.IsNullOrWhiteSpace(nq.LabelAlign) && Convert.ToInt16(nq.LabelAlign) == 1 && Convert.ToInt16(nq.textAlign) == 3 && wordsplit.Length > 0)
                                                        {
                                                            var longitem1 = wordsplit.Select((x, li) => new { Item = x, Length = x.Length, Index = li }).OrderBy(x => x.Length).Last().Index;
                                                            frmgetsize frm = new frmgetsize(wordsplit[longitem1].ToString(), nq.fontsize);
                                                            frm.Show();
                                                            frm.Hide();
                                                            // At 45 degrees the same right shift applies as at
                                                            // 30 and 60.
                                                            Lableposx = Lableposx + (Convert.ToInt16(frm.valH) / (float)3.5);
                                                            frm.Close();
                                                        }

                                                        foreach (string wordspstring in wordsplit)
                                                        {
                                                            if (!string.IsNullOrWhiteSpace(wordspstring))
                                                            {
                                                                cb.ShowTextAligned((!string.IsNullOrWhiteSpace(nq.textAlign) ? (Convert.ToInt16(nq.textAlign) != 3 ? Convert.ToInt16(nq.textAlign) : 0) : 0), wordspstring, Lableposx + textwidth, Lableposy - textheight, nq.orientation != "" ? Convert.ToSingle(nq.orientation) : 0);
                                                            }
                                                            textwidth = textwidth + 7;
                                                            textheight = textheight + 7;
                                                        }
                                                    }
                                                    else if (Convert.ToSingle(nq.orientation) == 360 || Convert.ToSingle(nq.orientation) == 0)
                                                    {
                                                        textwidth = 0;
                                                        textheight = 0;
                                                        if (!string.IsNullOrWhiteSpace(nq.textAlign) && Convert.ToInt16(nq.textAlign) == 3)
                                                        {

                                                            frmgetsize frm = new frmgetsize(data, nq.fontsize);
                                                            frm.Show();
                                                            frm.Hide();
                                                            string width1 = frm.valW;
                                                            // At 0 or 360 degrees, textAlign 3 moves Lableposx
                                                            // right by valH / 3.5 and starts the first line 3
                                                            // above Lableposy.
                                                            Lableposx = Lableposx + (Convert.ToInt16(frm.valH) / (float)3.5);
                                                            frm.Close();
                                                            textheight = -3;
                                                        }
                                                        if (!string.IsNullOrWhiteSpace(nq.textAlign) && !string.IsNullOrWhiteSpace(nq.LabelAlign) && Convert.ToInt16(nq.LabelAlign) == 1 && Convert.ToInt16(nq.textAlign) == 3 && wordsplit.Length > 0)
                                                        {
                                                            var longitem = wordsplit.Select((x, li) => new { Item = x, Length = x.Length, Index = li }).OrderBy(x => x.Length).Last().Index;
                                                            frmgetsize frm = new frmgetsize(wordsplit[longitem].ToString(), nq.fontsize);
                                                            frm.Show();
                                                            frm.Hide();
                                                            // LabelAlign 1 adds a second right shift measured on
                                                            // the longest line; a valH of "70" adds 20 more.
                                                            Lableposx = Lableposx + (Convert.ToInt16(frm.valH) / (float)3.5);
                                                            frm.Close();
                                                        }

                                                        foreach (string wordspstring in wordsplit)
                                                        {

                                                            if (!string.IsNullOrWhiteSpace(wordspstring))
                                                            {
                                                                cb.ShowTextAligned((!string.IsNullOrWhiteSpace(nq.textAlign) ? (Convert.ToInt16(nq.textAlign) != 3 ? Convert.ToInt16(nq.textAlign) : 0) : 0), wordspstring, Lableposx + textwidth, Lableposy - textheight, nq.orientation != "" ? Convert.ToSingle(nq.orientation) : 0);
                                                            }
                                                            textwidth = textwidth + 0;
                                                            textheight = textheight + Convert.ToInt32(nq.fontsize);
                                                        }
                                                    }
                                                }
                                                else if (!string.IsNullOrWhiteSpace(nq.orientation) && Convert.ToInt32(nq.orientation) > 0 && retstr != null)
                                                {
                                                    data = WordWrap((retstr?.ToString()), Convert.ToInt32(nq.wordwrap), (float)Fontsize);

                                                    string data1 = string.Empty;
                                                    // data1 wraps the sample text the same way, for the
                                                    // GDI measurements used in centring.
                                                    data1 = WordWrap(nq.testdata.ToString(), Convert.ToInt32(nq.wordwrap), (float)Fontsize);

                                                    string[] datattt = new[] { "\r\n" };
                                                    string[] wordsplit = data.Split(datattt, StringSplitOptions.None);

                                                    // On this path only 30, 45, 60, 90, 180, 270 and 360
                                                    // are drawn; any other angle draws nothing for this
                                                    // field.
                                                    if (Convert.ToSingle(nq.orientation) == 30)
                                                    {
                                                        textwidth = 00;
                                                        textheight = 00;


                                                        foreach (string wordspstring in wordsplit)
                                                        {

                                                            if (!string.IsNullOrWhiteSpace(wordspstring))
                                                            {
                                                                cb.ShowTextAligned((!string.IsNullOrWhiteSpace(nq.textAlign) ? (Convert.ToInt16(nq.textAlign) != 3 ? Convert.ToInt16(nq.textAlign) : 0) : 0), wordspstring, Lableposx + textwidth, Lableposy - textheight, nq.orientation != "" ? Convert.ToSingle(nq.orientation) : 0);
                                                            }
                                                            textwidth = textwidth + 5;
                                                            textheight = textheight + 8;
                                                        }
                                                    }
                                                    else if (Convert.ToSingle(nq.orientation) == 60)
                                                    {
                                                        textwidth = 00;
                                                        textheight = 00;

                                                        foreach (string wordspstring in wordsplit)
                                                        {
                                                            if (!string.IsNullOrWhiteSpace(wordspstring))
                                                            {
                                                                cb.ShowTextAligned((!string.IsNullOrWhiteSpace(nq.textAlign) ? (Convert.ToInt16(nq.textAlign) != 3 ? Convert.ToInt16(nq.textAlign) : 0) : 0), wordspstring, Lableposx + textwidth, Lableposy - textheight, nq.orientation != "" ? Convert.ToSingle(nq.orientation) : 0);
                                                            }
                                                            textwidth = textwidth + 8;
                                                            textheight = textheight + 6;

                                                        }
                                                    }
                                                    else if (Convert.ToSingle(nq.orientation) == 90)
                                                    {
                                                        textwidth = Convert.ToInt16(nq.fontsize);
                                                        textheight = 00;
                                                        if (!string.IsNullOrWhiteSpace(nq.textAlign))
                                                        {
                                                            if (Convert.ToInt16(nq.textAlign) == 3)
                                                            {
                                                                foreach (string wordspstring in wordsplit)
                                                                {

                                                                    if (!string.IsNullOrWhiteSpace(wordspstring))
                                                                    {
                                                                        // Each line is centred on the page's vertical
                                                                        // middle, one font size further right than the last.
                                                                        cb.ShowTextAligned(1, wordspstring, Lableposx + textwidth, height / 2, 90);
                                                                    }
                                                                    textwidth = textwidth + Convert.ToInt32(nq.fontsize);
                                                                    textheight = textheight + 0;
                                                                }
                                                            }
                                                            else if (!string.IsNullOrWhiteSpace(nq.LabelAlign) && Convert.ToInt16(nq.LabelAlign) == 1)
                                                            {

                                                                Form strform = new Form();
                                                                var graphics = strform.CreateGraphics();
                                                                var font = new System.Drawing.Font("Arial", Fontsize, FontStyle.Bold);
                                                                var sizes = graphics.MeasureString(data1.ToString(), font).ToSize();
                                                                font.Dispose();
                                                                graphics.Dispose();
                                                                strform.Dispose();
                                                                float value2 = sizes.Width / 2;
                                                                // A page height of 200 and a measured width of 80
                                                                // start each line at y 60.
                                                                value2 = (height / 2 - value2);
                                                                foreach (string wordspstring in wordsplit)
                                                                {

                                                                    if (!string.IsNullOrWhiteSpace(wordspstring))
                                                                    {
                                                                        cb.ShowTextAligned(0, wordspstring, Lableposx + textwidth, value2, 90);
                                                                    }
                                                                    textwidth = textwidth + Convert.ToInt32(nq.fontsize);
                                                                    textheight = textheight + 0;
                                                                }
                                                            }
                                                        }
                                                        if (!string.IsNullOrWhiteSpace(nq.textAlign) && !string.IsNullOrWhiteSpace(nq.LabelAlign) && Convert.ToInt16(nq.LabelAlign) == 0 && Convert.ToInt16(nq.textAlign) == 1)
                                                        {
                                                            Form strform = new Form();
                                                            var graphics = strform.CreateGraphics();
                                                            var font = new System.Drawing.Font("Arial", Fontsize, FontStyle.Bold);
                                                            var sizes = graphics.MeasureString(data1.ToString(), font).ToSize();
                                                            font.Dispose();
                                                            graphics.Dispose();
                                                            strform.Dispose();
                                                            float value2 = sizes.Width / 2;
                                                            value2 = Lableposy + value2;
                                                            foreach (string wordspstring in wordsplit)
                                                            {

                                                                if (!string.IsNullOrWhiteSpace(wordspstring))
                                                                {
                                                                    cb.ShowTextAligned(1, wordspstring, Lableposx + textwidth, value2, 90);
                                                                }
                                                                textwidth = textwidth + Convert.ToInt32(nq.fontsize);
                                                                textheight = textheight + 0;
                                                            }

                                                        }
                                                        if (string.IsNullOrWhiteSpace(nq.textAlign) || (Convert.ToInt16(nq.textAlign) != 3 && (string.IsNullOrWhiteSpace(nq.LabelAlign) || Convert.ToInt16(nq.LabelAlign) != 1) && Convert.ToInt16(nq.textAlign) != 1))
                                                        {
                                                            foreach (string wordspstring in wordsplit)
                                                            {
                                                                if (!string.IsNullOrWhiteSpace(wordspstring))
                                                                {
                                                                    cb.ShowTextAligned((!string.IsNullOrWhiteSpace(nq.textAlign) ? (Convert.ToInt16(nq.textAlign) != 3 ? Convert.ToInt16(nq.textAlign) : 0) : 0), wordspstring, Lableposx + textwidth, Lableposy + textheight, nq.orientation != "" ? Convert.ToSingle(nq.orientation) : 0);
                                                                }
                                                                textwidth = textwidth + Convert.ToInt32(nq.fontsize);
                                                                textheight = textheight + 0;
                                                            }
                                                        }

                                                    }
                                                    else if (Convert.ToSingle(nq.orientation) == 180)
                                                    {
                                                        // On this path the 180-degree offsets match the
                                                        // word-wrap path: 2 left, stepping down by the font
                                                        // size.
                                                        textwidth = -2;
                                                        textheight = 0;
                                                        if (!string.IsNullOrWhiteSpace(nq.textAlign))
                                                        {
                                                            if (Convert.ToInt16(nq.textAlign) == 3)
                                                            {
                                                                foreach (string wordspstring in wordsplit)
                                                                {
                                                                    if (!string.IsNullOrWhiteSpace(wordspstring))
                                                                    {
                                                                        cb.ShowTextAligned(1, wordspstring, width / 2, (Lableposy - textheight), 180);
                                                                    }
                                                                    textwidth = textwidth + 0;
                                                                    textheight = textheight + Convert.ToInt32(nq.fontsize);
                                                                }
                                                            }
                                                            else if (!string.IsNullOrWhiteSpace(nq.LabelAlign) && Convert.ToInt16(nq.LabelAlign) == 1)
                                                            {
                                                                Form strform = new Form();
                                                                var graphics = strform.CreateGraphics();
                                                                var font = new System.Drawing.Font("Arial", Fontsize, FontStyle.Bold);
                                                                var sizes = graphics.MeasureString(data1.ToString(), font).ToSize();
                                                                font.Dispose();
                                                                graphics.Dispose();
                                                                strform.Dispose();
                                                                float value2 = sizes.Width / 2;
                                                                value2 = width / 2 + value2;
                                                                foreach (string wordspstring in wordsplit)
                                                                {
                                                                    if (!string.IsNullOrWhiteSpace(wordspstring))
                                                                    {
                                                                        cb.ShowTextAligned(0, wordspstring, value2, (Lableposy - textheight), 180);
                                                                    }
                                                                    textwidth = textwidth + 0;
                                                                    textheight = textheight + Convert.ToInt32(nq.fontsize);
                                                                }
                                                            }
                                                        }
                                                        // The lines are reversed after the centring blocks,
                                                        // as in the word-wrap path.
                                                        System.Array.Reverse(wordsplit);
                                                        if (!string.IsNullOrWhiteSpace(nq.textAlign) && !string.IsNullOrWhiteSpace(nq.LabelAlign) && Convert.ToInt16(nq.LabelAlign) == 0 && Convert.ToInt16(nq.textAlign) == 1)
                                                        {
                                                            Form strform = new Form();
                                                            var graphics = strform.CreateGraphics();
                                                            var font = new System.Drawing.Font("Arial", Fontsize, FontStyle.Bold);
                                                            var sizes = graphics.MeasureString(data1.ToString(), font).ToSize();
                                                            font.Dispose();
                                                            graphics.Dispose();
                                                            strform.Dispose();
                                                            float value2 = sizes.Width / 2;
                                                            value2 = Lableposx - value2;
                                                            foreach (string wordspstring in wordsplit)
                                                            {
                                                                if (!string.IsNullOrWhiteSpace(wordspstring))
                                                                {
                                                                    cb.ShowTextAligned(1, wordspstring, value2, (Lableposy - textheight), 180);
                                                                }
                                                                textwidth = textwidth + 0;
                                                                textheight = textheight + Convert.ToInt32(nq.fontsize);
                                                            }

                                                        }
                                                        if (string.IsNullOrWhiteSpace(nq.textAlign) || (Convert.ToInt16(nq.textAlign) != 3 && (string.IsNullOrWhiteSpace(nq.LabelAlign) || Convert.ToInt16(nq.LabelAlign) != 1) && Convert.ToInt16(nq.textAlign) != 1))
                                                        {
                                                            foreach (string wordspstring in wordsplit)
                                                            {

                                                                if (!string.IsNullOrWhiteSpace(wordspstring))
                                                                {
                                                                    cb.ShowTextAligned((!string.IsNullOrWhiteSpace(nq.textAlign) ? (Convert.ToInt16(nq.textAlign) != 3 ? Convert.ToInt16(nq.textAlign) : 0) : 0), wordspstring, Lableposx + textwidth, Lableposy - textheight, nq.orientation != "" ? Convert.ToSingle(nq.orientation) : 0);
                                                                }
                                                                textwidth = textwidth + 0;
                                                                textheight = textheight + Convert.ToInt32(nq.fontsize);
                                                            }
                                                        }
                                                    }
                                                    else if (Convert.ToSingle(nq.orientation) == 270)
                                                    {
                                                        textwidth = 18;
                                                        textheight = 00;
                                                        if (!string.IsNullOrWhiteSpace(nq.textAlign))
                                                        {
                                                            if (Convert.ToInt16(nq.textAlign) == 3)
                                                            {
                                                                foreach (string wordspstring in wordsplit)
                                                                {

                                                                    if (!string.IsNullOrWhiteSpace(wordspstring))
                                                                    {
                                                                        cb.ShowTextAligned(1, wordspstring, Lableposx - textwidth, height / 2, 270);
                                                                    }
                                                                    textwidth = textwidth + Convert.ToInt32(nq.fontsize);
                                                                    textheight = textheight + 0;
                                                                }
                                                            }
                                                            else if (!string.IsNullOrWhiteSpace(nq.LabelAlign) && Convert.ToInt16(nq.LabelAlign) == 1)
                                                            {
                                                                Form strform = new Form();
                                                                var graphics = strform.CreateGraphics();
                                                                var font = new System.Drawing.Font("Arial", Fontsize, FontStyle.Bold);
                                                                var sizes = graphics.MeasureString(data1.ToString(), font).ToSize();
                                                                font.Dispose();
                                                                graphics.Dispose();
                                                                strform.Dispose();
                                                                float value2 = sizes.Width / 2;
                                                                value2 = height / 2 + value2;
                                                                foreach (string wordspstring in wordsplit)
                                                                {

                                                                    if (!string.IsNullOrWhiteSpace(wordspstring))
                                                                    {
                                                                        cb.ShowTextAligned(0, wordspstring, Lableposx - textwidth, value2, 270);
                                                                    }
                                                                    textwidth = textwidth + Convert.ToInt32(nq.fontsize);
                                                                    textheight = textheight + 0;
                                                                }
                                                            }
                                                        }
                                                        if (!string.IsNullOrWhiteSpace(nq.textAlign) && !string.IsNullOrWhiteSpace(nq.LabelAlign) && Convert.ToInt16(nq.LabelAlign) == 0 && Convert.ToInt16(nq.textAlign) == 1)
                                                        {
                                                            Form strform = new Form();
                                                            var graphics = strform.CreateGraphics();
                                                            var font = new System.Drawing.Font("Arial", Fontsize, FontStyle.Bold);
                                                            var sizes = graphics.MeasureString(data1.ToString(), font).ToSize();
                                                            font.Dispose();
                                                            graphics.Dispose();
                                                            strform.Dispose();
                                                            float value2 = sizes.Width / 2;
                                                            value2 = Lableposy - value2;
                                                            foreach (string wordspstring in wordsplit)
                                                            {

                                                                if (!string.IsNullOrWhiteSpace(wordspstring))
                                                                {
                                                                    cb.ShowTextAligned(1, wordspstring, Lableposx - textwidth, value2, 270);
                                                                }
                                                                textwidth = textwidth + Convert.ToInt32(nq.fontsize);
                                                                textheight = textheight + 0;
                                                            }

                                                        }
                                                        if (string.IsNullOrWhiteSpace(nq.textAlign) || (Convert.ToInt16(nq.textAlign) != 3 && (string.IsNullOrWhiteSpace(nq.LabelAlign) || Convert.ToInt16(nq.LabelAlign) != 1) && Convert.ToInt16(nq.textAlign) != 1))
                                                        {
                                                            foreach (string wordspstring in wordsplit)
                                                            {

                                                                if (!string.IsNullOrWhiteSpace(wordspstring))
                                                                {
                                                                    cb.ShowTextAligned((!string.IsNullOrWhiteSpace(nq.textAlign) ? (Convert.ToInt16(nq.textAlign) != 3 ? Convert.ToInt16(nq.textAlign) : 0) : 0), wordspstring, Lableposx - textwidth, Lableposy - textheight, nq.orientation != "" ? Convert.ToSingle(nq.orientation) : 0);
                                                                }
                                                                textwidth = textwidth + Convert.ToInt32(nq.fontsize);
                                                                textheight = textheight + 0;
                                                            }
                                                        }
                                                    }
                                                    else if (Convert.ToSingle(nq.orientation) == 45)
                                                    {
                                                        textwidth = 00;
                                                        textheight = 00;

                                                        foreach (string wordspstring in wordsplit)
                                                        {
                                                            if (!string.IsNullOrWhiteSpace(wordspstring))
                                                            {
                                                                cb.ShowTextAligned((!string.IsNullOrWhiteSpace(nq.textAlign) ? (Convert.ToInt16(nq.textAlign) != 3 ? Convert.ToInt16(nq.textAlign) : 0) : 0), wordspstring, Lableposx + textwidth, Lableposy - textheight, nq.orientation != "" ? Convert.ToSingle(nq.orientation) : 0);
                                                            }
                                                            textwidth = textwidth + 7;
                                                            textheight = textheight + 7;
                                                        }

                                                    }
                                                    else if (Convert.ToSingle(nq.orientation) == 360 || Convert.ToSingle(nq.orientation) == 0)
                                                    {
                                                        // On this path only 360 reaches this block, because
                                                        // an orientation of 0 fails the positive test above
                                                        // and goes to single-line drawing.
                                                        textwidth = 0;
                                                        textheight = 0;
                                                        if (!string.IsNullOrWhiteSpace(nq.textAlign))
                                                        {
                                                            if (Convert.ToInt16(nq.textAlign) == 3)
                                                            {
                                                                foreach (string wordspstring in wordsplit)
                                                                {

                                                                    if (!string.IsNullOrWhiteSpace(wordspstring))
                                                                    {
                                                                        cb.ShowTextAligned(1, wordspstring, width / 2, Lableposy - textheight, 0);
                                                                    }
                                                                    textwidth = textwidth + 0;
                                                                    textheight = textheight + Convert.ToInt32(nq.fontsize);
                                                                }
                                                            }
                                                            else if (!string.IsNullOrWhiteSpace(nq.LabelAlign) && Convert.ToInt16(nq.LabelAlign) == 1)
                                                            {
                                                                Form strform = new Form();
                                                                var graphics = strform.CreateGraphics();
                                                                var font = new System.Drawing.Font("Arial", Fontsize, FontStyle.Bold);
                                                                var sizes = graphics.MeasureString(data1.ToString(), font).ToSize();
                                                                font.Dispose();
                                                                graphics.Dispose();
                                                                strform.Dispose();
                                                                float value2 = sizes.Width / 2;
                                                                // A page width of 192 and a measured width of 100
                                                                // start each line at x 46.
                                                                value2 = width / 2 - value2;
                                                                foreach (string wordspstring in wordsplit)
                                                                {

                                                                    if (!string.IsNullOrWhiteSpace(wordspstring))
                                                                    {
                                                                        cb.ShowTextAligned(0, wordspstring, value2, Lableposy - textheight, 0);
                                                                    }
                                                                    textwidth = textwidth + 0;
                                                                    textheight = textheight + Convert.ToInt32(nq.fontsize);
                                                                }
                                                            }
                                                        }
                                                        if (!string.IsNullOrWhiteSpace(nq.textAlign) && !string.IsNullOrWhiteSpace(nq.LabelAlign) && Convert.ToInt16(nq.LabelAlign) == 0 && Convert.ToInt16(nq.textAlign) == 1)
                                                        {
                                                            Form strform = new Form();
                                                            var graphics = strform.CreateGraphics();
                                                            var font = new System.Drawing.Font("Arial", Fontsize, FontStyle.Bold);
                                                            var sizes = graphics.MeasureString(data1.ToString(), font).ToSize();
                                                            font.Dispose();
                                                            graphics.Dispose();
                                                            strform.Dispose();
                                                            float value2 = sizes.Width / 2;
                                                            value2 = Lableposx + value2;
                                                            foreach (string wordspstring in wordsplit)
                                                            {

                                                                if (!string.IsNullOrWhiteSpace(wordspstring))
                                                                {
                                                                    cb.ShowTextAligned(1, wordspstring, value2, Lableposy - textheight, 0);
                                                                }
                                                                textwidth = textwidth + 0;
                                                                textheight = textheight + Convert.ToInt32(nq.fontsize);
                                                            }

                                                        }
                                                        if (string.IsNullOrWhiteSpace(nq.textAlign) || (Convert.ToInt16(nq.textAlign) != 3 && (string.IsNullOrWhiteSpace(nq.LabelAlign) || Convert.ToInt16(nq.LabelAlign) != 1) && Convert.ToInt16(nq.textAlign) != 1))
                                                        {
                                                            foreach (string wordspstring in wordsplit)
                                                            {

                                                                if (!string.IsNullOrWhiteSpace(wordspstring))
                                                                {
                                                                    cb.ShowTextAligned((!string.IsNullOrWhiteSpace(nq.textAlign) ? (Convert.ToInt16(nq.textAlign) != 3 ? Convert.ToInt16(nq.textAlign) : 0) : 0), wordspstring, Lableposx + textwidth, Lableposy - textheight, nq.orientation != "" ? Convert.ToSingle(nq.orientation) : 0);
                                                                }
                                                                textwidth = textwidth + 0;
                                                                textheight = textheight + Convert.ToInt32(nq.fontsize);
                                                            }
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    // Single-line drawing for orientation 0 or below
                                                    // without wrapping. textAlign 3 centres on the page
                                                    // width; LabelAlign 1 offsets from the page middle
                                                    // by half the measured sample width.
                                                    if (!string.IsNullOrWhiteSpace(nq.textAlign))
                                                    {
                                                        if (Convert.ToInt16(nq.textAlign) == 3)
                                                        {
                                                            // The text is centred on the page width at Lableposy
                                                            // and drawn unrotated.
                                                            cb.ShowTextAligned(1, retstr?.ToString(), width / 2, Lableposy, 0);
                                                        }
                                                        else if (!string.IsNullOrWhiteSpace(nq.LabelAlign) && Convert.ToInt16(nq.LabelAlign) == 1)
                                                        {
                                                            Form strform = new Form();
                                                            var graphics = strform.CreateGraphics();
                                                            var font = new System.Drawing.Font("Arial", Fontsize, FontStyle.Bold);
                                                            // The measurement uses testdata, not the value, so
                                                            // the offset follows the sample's length.
                                                            var sizes = graphics.MeasureString(nq.testdata.ToString(), font).ToSize();
                                                            font.Dispose();
                                                            graphics.Dispose();
                                                            strform.Dispose();
                                                            float value2 = sizes.Width / 2;
                                                            // A page width of 144 and a sample 60 wide start the
                                                            // text at x 42.
                                                            value2 = width / 2 - value2;
                                                            cb.ShowTextAligned(0, retstr?.ToString(), value2, Lableposy, 0);
                                                        }
                                                    }
                                                    // This test sits outside the blank check above, so
                                                    // it makes its own.
                                                    if (!string.IsNullOrWhiteSpace(nq.textAlign) && (string.IsNullOrWhiteSpace(nq.LabelAlign) || Convert.ToInt16(nq.LabelAlign) == 0) && Convert.ToInt16(nq.textAlign) == 1)
                                                    {
                                                        Form strform = new Form();
                                                        var graphics = strform.CreateGraphics();
                                                        var font = new System.Drawing.Font("Arial", Fontsize, FontStyle.Bold);
                                                        var sizes = graphics.MeasureString(nq.testdata.ToString(), font).ToSize();
                                                        font.Dispose();
                                                        graphics.Dispose();
                                                        strform.Dispose();
                                                        float value2 = sizes.Width / 2;
                                                        // A Lableposx of 30 and a sample 60 wide centre the
                                                        // text on x 60.
                                                        value2 = Lableposx + value2;
                                                        cb.ShowTextAligned(1, retstr?.ToString(), value2, Lableposy, 0);
                                                    }
                                                    // Fallback placement: the text is anchored at
                                                    // Lableposx, with textAlign as the alignment and the
                                                    // template angle as the rotation.
                                                    if (string.IsNullOrWhiteSpace(nq.textAlign) || (Convert.ToInt16(nq.textAlign) != 3 && (string.IsNullOrWhiteSpace(nq.LabelAlign) || Convert.ToInt16(nq.LabelAlign) != 1) && Convert.ToInt16(nq.textAlign) != 1))
                                                    {
                                                        // A negative orientation reaches this path and
                                                        // rotates the text by that angle; an empty
                                                        // orientation draws it unrotated.
                                                        cb.ShowTextAligned((!string.IsNullOrWhiteSpace(nq.textAlign) ? (Convert.ToInt16(nq.textAlign) != 3 ? Convert.ToInt16(nq.textAlign) : 0) : 0), retstr?.ToString(), Lableposx, Lableposy, nq.orientation != "" ? Convert.ToSingle(nq.orientation) : 0);

                                                    }


                                                }

                                            }
                                            // Closes the text block opened before the value loop;
                                            // it runs once per text field.
                                            cb.EndText();
                                        }

                                        #endregion
                                    }
                                }
                            }


                            // The document is closed before the writer, so the page and file
                            // trailer are written and the file is released before the conversion
                            // below.
                            pdfDoc.Close();
                            writer.Close();

                            // A template with no fields writes an empty page and skips conversion,
                            // so no new image is made at the path cleared above.
                            if (objtemplatedetailslist.Count > 0)
                            {
                                Printlblwidth = Convert.ToSingle(templateheaderwidth) * 96;
                                Printlblheight = Convert.ToSingle(templateheaderheight) * 96;

                                // The image is rendered at the same 96-times size as the PDF page.
                                ConvertPdfToPrintImage(Templatename, Printlblwidth, Printlblheight, PrinterName, "");
                            }
                        }
                        catch (Exception ex)
                        {
                            // throw; keeps the original stack trace, so the caller sees where
                            // drawing or conversion failed.
                            throw;
                        }
                        #endregion
                    }
                    catch (Exception ex)
                    {
                        throw;
                    }
                    // finalstring is the same path as templatepath, the image cleared at the start
                    // of this line.
                    finalstring = System.Environment.ExpandEnvironmentVariables("%appdata%\\QuickBooks Label Connector\\PdfPrintImagesList\\" + Templatename + "\\" + Templatename + ".Tiff");
                    // A failure in drawing or conversion above is rethrown, so this call only
                    // runs for a line that was drawn. rcounter is passed along as the copy count.
                    PrintDateRangeUDFLabel(finalstring, Convert.ToInt32(rcounter), pstrprintername);
                }
            }

            try
            {
                // The print run is recorded once, after all lines, using the rcounter of the last
                // element of objdatasource.
                if (Templatename != "")
                {
                    PrintDocument pd = new PrintDocument();
                    PrintController printController = new StandardPrintController();
                    pd.PrintController = printController;
                    // The size is recorded in hundredths; 2 by 1.25 gives "200 x 125". The number
                    // format follows the current culture.
                    string sizewidth = (Convert.ToDouble(templateheaderwidth) * 100).ToString();
                    string sizeheight = (Convert.ToDouble(templateheaderheight) * 100).ToString();
                    string size = sizewidth + " x " + sizeheight;
                    // The model lookup and the record use PrinterName, while the labels above were
                    // sent to pstrprintername.
                    string printerModel = GetPrinterModel(PrinterName);
                    PrintUpdateforCustomers(rcounter, sReturn, PrinterName, size, printerModel);
                }
            }
            catch (Exception ex)
            {
                throw;
            }
            // This is reached only when every matching line and the record succeeded.
            return strvalue;
        }
    }
}
