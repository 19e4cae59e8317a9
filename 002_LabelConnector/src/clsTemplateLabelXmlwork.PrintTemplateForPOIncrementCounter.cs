/*
 * Builds a purchase-order label PDF with iTextSharp and then hands it to
 * ConvertPdfToPrintMultipleImageCopies for printing. Every template field is drawn on each label
 * copy, and each copy gets its own page. A field is an image, a barcode chosen by barcodetype
 * (code128, qrcode, datamatrix, upc-a, code39) or text. Its value is resolved for each
 * clsPurchaseOrderLine in objdatasource from keyword tokens or from reflection on that class. When
 * reflection throws, the value comes from the uppercased keys of lobjDataExtension. Positions are
 * scaled by about 96 onto a lower-left-origin page, and the shared stringValue and page counter i
 * carry values into the drawing code; stale files are deleted before the document is opened, drawn
 * and closed, and only then is printing started.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Reflection;
using System.Drawing.Imaging;
using System.Text;
using iTextSharp.text;
using ALLALIO;
using System.Windows.Forms;
using NReco.PdfRenderer;
using System.Xml.Linq;
using ZXing.QrCode;
using ZXing.QrCode.Internal;
using ZXing;
using iTextSharp.text.pdf;
using ZXing.Datamatrix;
using ZXing.Datamatrix.Encoder;
using ZXing.Common;


namespace LabelConnector
{
    public partial class clsTemplateLabelXmlwork
    {

        /// <summary>
        /// Returns lblValue, which nothing reassigns, so the useful results are the PDF named after
        /// Templatename and the print call. templateheaderwidth and templateheaderheight must parse
        /// as numbers. poqty sets how many pages are drawn. objdatasource must hold
        /// clsPurchaseOrderLine items, because every reflection read casts to that type. editDesc,
        /// when not null, replaces the description of text fields whose token is exactly
        /// PurchaseOrderLineDesc. Exceptions not handled by the inner catches reach the outer catch
        /// and are rethrown, so an unparsable page size, position or wrap width aborts the whole
        /// run.
        /// </summary>
        public string PrintTemplateForPOIncrementCounter(string Templatename, string templateheaderwidth, string templateheaderheight, string TransType, int poqty, int purchaseorderquantity, List<clsTemplateLabelXmlwork> objtemplatedetailslist, ArrayList objdatasource, Dictionary<string, string> lobjDataExtension, string editDesc, string PrinterName)
        {
            // These start values are placeholders only. The two TemplatePage sizes are replaced as
            // soon as the header size is parsed. CurrPagewidth and CurrPageheight are the per-line
            // offsets of multi-line text, and each orientation block resets them before it reads
            // them, so the 48 is never used for drawing.
            float TemplatePageWidth = 48.0f;
            float TemplatePageheight = 48.0f;
            float CurrPagewidth = 48.0f;
            float CurrPageheight = 48.0f;
            // Dividing by this factor is close to multiplying by 96 (1 / 0.010416 ≈ 96.006), the
            // same scale the page size uses, so template positions and the page share one unit.
            // For example an xposition of "0.5" gives 0.5 / 0.010416 ≈ 48.0, which on a page of
            // width "2" (192 units) is a quarter of the way across.
            float multiplewithDpi = 0.010416f;
            // The per-field geometry is recomputed at the top of every field. Inside the text
            // branch, the newline layout can shift Xcoordinate or YTextCoordinate themselves, and
            // that shift is only undone when the next field starts. YTextCoordinate counts up from
            // the bottom edge, because iText's direct content has its origin in the lower-left
            // corner.
            float Xcoordinate;
            float YTextCoordinate;
            float Ybarcoordinate;
            float ImgHeight;
            float Imgwidth;
            float Imgewwidth;
            // This instance exists only so that its runtime Type can drive reflection. Any field
            // token that is not a keyword is looked up as a property name of clsPurchaseOrderLine,
            // and the value is then read from the order line in objdatasource, never from this
            // empty object.
            ALLALIO.clsPurchaseOrderLine objPurchaseOrderLine = new ALLALIO.clsPurchaseOrderLine();
            Type objtype = objPurchaseOrderLine.GetType();
            // stringValue is shared by every field, order line and page, and it is not cleared
            // between fields. A branch that assigns nothing leaves the previous value in place; a
            // Static1 token with no matching piece is one example. Keep assignments explicit when
            // adding token types.
            object stringValue = null;
            // Settings are read from objconfigXml by key at the point of use: SubItemOfBarcode,
            // LineBreakEnable, SOSyncExcelData and the image folder paths. Each lookup therefore
            // runs once per field and order line that reaches it, not once per call.
            QBConfiguration objconfigXml = new QBConfiguration();
            // This first value names a .Tiff file under PdfPrintImagesList in a folder named after
            // the template. It is used only to delete a stale copy, and afterwards the variable is
            // pointed at the PDF instead. ExpandEnvironmentVariables turns %appdata% into the
            // current user's roaming application-data folder.
            string pdfOutputPath = Environment.ExpandEnvironmentVariables("%appdata%\\QuickBooks Label Connector\\PdfPrintImagesList\\" + Templatename + "\\" + Templatename + ".Tiff");
            // The PDF that this method writes and that printing later works from. It is deleted
            // first so the writer always starts from an empty file of that name.
            string PdfPrintPath = Environment.ExpandEnvironmentVariables("%appdata%\\QuickBooks Label Connector\\ZPLPrint\\" + Templatename + ".pdf");
            // Returned at the end; no statement in the method assigns it again.
            string lblValue = "";
            string multiline;
            double dVal;
            // Side length handed to the QR generator, recomputed for each QR field from imgwidth.
            int newwidth = 0;
            // Token list for delimited data sources, rebuilt for every field and every order line
            // that uses a delimiter.
            List<string> output = null;
            try
            {
                // A forced collection followed by WaitForPendingFinalizers lets finalizers of
                // unreachable objects run, which can release a handle still open on the old file
                // before File.Delete tries to remove it. If the file is still locked, Delete
                // throws and the outer catch passes the error to the caller.
                if (File.Exists(PdfPrintPath))
                {
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                    System.IO.File.Delete(PdfPrintPath);
                }

                // The same clean-up for the .Tiff path built above, with the same collection step
                // before deleting.
                if (File.Exists(pdfOutputPath))
                {
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                    System.IO.File.Delete(pdfOutputPath);
                }

                // From here on pdfOutputPath names the same PDF as PdfPrintPath, the file that the
                // writer creates below.
                pdfOutputPath = Environment.ExpandEnvironmentVariables("%appdata%\\QuickBooks Label Connector\\ZPLPrint\\" + Templatename + ".pdf");
                // FileStream does not create missing folders, so the ZPLPrint folder has to exist
                // before the writer opens its stream; the first run on a machine creates it here.
                if (!Directory.Exists(Environment.ExpandEnvironmentVariables("%appdata%\\QuickBooks Label Connector\\ZPLPrint")))
                {
                    Directory.CreateDirectory(Environment.ExpandEnvironmentVariables("%appdata%\\QuickBooks Label Connector\\ZPLPrint"));
                }
                // The header sizes are scaled by 96 into page units. A width of "2" and a height
                // of "1" give a 192 × 96 page. A value that does not parse throws here and aborts
                // the call before any file is opened.
                TemplatePageWidth = Convert.ToSingle(templateheaderwidth) * 96.0f;
                TemplatePageheight = Convert.ToSingle(templateheaderheight) * 96.0f;

                // All four margins are zero, so field coordinates are absolute page positions with
                // no offset added. The page size is the same for every copy.
                Document doc = new Document(new iTextSharp.text.Rectangle(TemplatePageWidth, TemplatePageheight), 0f, 0f, 0f, 0f);

                // FileMode.Create overwrites any file of that name. The writer takes over this
                // stream, and iText closes it when the document is closed.
                PdfWriter writer = PdfWriter.GetInstance(doc, new System.IO.FileStream(pdfOutputPath, System.IO.FileMode.Create));
                // The document must be open before anything can be drawn on its direct content,
                // and it stays open until every copy is drawn.
                doc.Open();
                // Every field is drawn on this direct content layer with absolute coordinates; no
                // text or image goes through iText's flowing layout, so nothing moves another
                // element.
                PdfContentByte cb = writer.DirectContent;

                // 1-based label counter. It is the value of the itemincrement token and grows by
                // one after each page, so the third copy prints 3.
                int i = 1;
                // With no template fields, nothing is drawn and the print call at the end is
                // skipped as well.
                if (objtemplatedetailslist.Count > 0)
                {
                    // One pass per label copy: poqty 3 draws pages for i = 1, 2 and 3, and a poqty
                    // of 0 or less draws nothing.
                    while (i <= poqty)
                    {
                        // Fields are drawn in list order, so a later field paints over an earlier
                        // one where they overlap.
                        foreach (clsTemplateLabelXmlwork objdetailscollections in objtemplatedetailslist)
                        {
                            // Both positions are divided by the scale factor, so an xposition of
                            // "1" lands at about 96. Convert.ToSingle throws on an empty or
                            // non-numeric position, and because this is outside every inner catch
                            // the whole call ends.
                            Xcoordinate = Convert.ToSingle(objdetailscollections.xposition) / multiplewithDpi;
                            YTextCoordinate = Convert.ToSingle(objdetailscollections.yposition) / multiplewithDpi;
                            // A blank fontsize becomes 0. The code128 and code39 branches read
                            // that as hiding the human-readable text, and the text branch passes
                            // it on unchanged.
                            float fontSize = objdetailscollections.fontsize != "" ? Convert.ToSingle(objdetailscollections.fontsize) : 0f;
                            Ybarcoordinate = Convert.ToSingle(objdetailscollections.yposition) / multiplewithDpi;
                            // ImgHeight is the scaled bar height applied to linear barcodes; a
                            // blank imgheight gives 0. The picture branches below use the raw
                            // imgwidth and imgheight strings instead of these scaled values.
                            ImgHeight = objdetailscollections.imgheight != "" ? (Convert.ToSingle(objdetailscollections.imgheight)) / multiplewithDpi : 0f;
                            Imgwidth = objdetailscollections.imgwidth != "" ? Convert.ToSingle(objdetailscollections.imgwidth) / multiplewithDpi : 0f;
                            Imgewwidth = objdetailscollections.imgnewwidth != "" ? Convert.ToSingle(objdetailscollections.imgnewwidth) / multiplewithDpi : 0f;
                            // The field type picks the branch: "image" and "line" share the
                            // picture code, "barcode" selects by barcodetype, and every other type
                            // is drawn as text. Comparison ignores case and surrounding spaces.
                            if ((objdetailscollections.fieldtype.ToLower().Trim() == "image") || (objdetailscollections.fieldtype.ToLower().Trim() == "line"))
                            {
                                // A datasourcetext of "0" or blank means the picture is fixed in
                                // the template. Anything else names a key whose value in
                                // lobjDataExtension is an image file name.
                                if ((objdetailscollections.datasourcetext == "0" || string.IsNullOrWhiteSpace(objdetailscollections.datasourcetext)))
                                {
                                    // A template-embedded picture arrives as base64 text. An
                                    // invalid string makes FromBase64String throw, which is not
                                    // caught locally and aborts the call.
                                    if (!string.IsNullOrWhiteSpace(objdetailscollections.imagestring))
                                    {
                                        var imageBytes = Convert.FromBase64String(objdetailscollections.imagestring);
                                        iTextSharp.text.Image gif = iTextSharp.text.Image.GetInstance(imageBytes);
                                        // ScaleAbsolute runs after ScaleToFit, so the final size
                                        // is exactly half of the raw imgwidth and imgheight,
                                        // without the 96 scaling used for positions. For example
                                        // imgwidth "100" and imgheight "50" give a 50 × 25 image.
                                        gif.ScaleToFit(Convert.ToSingle(objdetailscollections.imgwidth) / 2, Convert.ToSingle(objdetailscollections.imgheight) / 2);
                                        gif.ScaleAbsolute(Convert.ToSingle(objdetailscollections.imgwidth) / 2, Convert.ToSingle(objdetailscollections.imgheight) / 2);
                                        // The image's lower-left corner goes to the field
                                        // position. A blank orientation means no rotation; any
                                        // other value must parse as a number.
                                        gif.SetAbsolutePosition(Xcoordinate, YTextCoordinate);
                                        gif.RotationDegrees = objdetailscollections.orientation != "" ? Convert.ToSingle(objdetailscollections.orientation) : 0f;
                                        cb.AddImage(gif);
                                    }
                                    else
                                    {
                                        // Without embedded data the default.png from the
                                        // application's Images folder is drawn. If that file is
                                        // missing, GetInstance throws and the call aborts.
                                        iTextSharp.text.Image gif = iTextSharp.text.Image.GetInstance(Environment.ExpandEnvironmentVariables("%appdata%\\QuickBooks Label Connector\\Images\\default.png"));
                                        // Unlike the embedded and data-driven pictures, this
                                        // fallback is sized to the full raw imgwidth and
                                        // imgheight, not half: "100" and "50" give 100 × 50.
                                        gif.ScaleToFit(Convert.ToSingle(objdetailscollections.imgwidth), Convert.ToSingle(objdetailscollections.imgheight));
                                        gif.ScaleAbsolute(Convert.ToSingle(objdetailscollections.imgwidth), Convert.ToSingle(objdetailscollections.imgheight));
                                        gif.SetAbsolutePosition(Xcoordinate, YTextCoordinate);
                                        gif.RotationDegrees = objdetailscollections.orientation != "" ? Convert.ToSingle(objdetailscollections.orientation) : 0f;
                                        cb.AddImage(gif);
                                    }
                                }
                                else
                                {
                                    try
                                    {
                                        // The image file name is looked up first under
                                        // datasourcetext, then under datasource, both trimmed and
                                        // uppercased. With neither key present the name is empty.
                                        string glabelprintimage_path = string.Empty;
                                        if (lobjDataExtension.ContainsKey(objdetailscollections.datasourcetext.Trim().ToUpper()))
                                        {
                                            lobjDataExtension.TryGetValue(objdetailscollections.datasourcetext.Trim().ToUpper(), out glabelprintimage_path);
                                            stringValue = glabelprintimage_path;
                                        }
                                        else if (lobjDataExtension.ContainsKey(objdetailscollections.datasource.Trim().ToUpper()))
                                        {
                                            lobjDataExtension.TryGetValue(objdetailscollections.datasource.Trim().ToUpper(), out glabelprintimage_path);
                                            stringValue = glabelprintimage_path;
                                        }
                                        else
                                        {
                                            stringValue = string.Empty;
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // Any exception in the lookup also leaves an empty name.
                                        // The path then ends in a backslash and names a folder,
                                        // for which File.Exists is false, so no picture is drawn.
                                        stringValue = string.Empty;
                                    }

                                    // The picture folder defaults to the
                                    // SelectedCustomImageDirectoryPath setting, and the file name
                                    // found above is appended after a backslash.
                                    String destFile = objconfigXml.GetLabelConfigSettings("SelectedCustomImageDirectoryPath").ToString();
                                    String insertedimagepath = destFile + "\\" + stringValue;
                                    // When SOSyncExcelData is "1" and an Excel path is configured,
                                    // the folder is taken from that path instead. Picture files
                                    // are then expected in the same folder as that file.
                                    if (objconfigXml.GetLabelConfigSettings("SOSyncExcelData").ToString() == "1" && objconfigXml.GetLabelConfigSettings("SelectedExcelDirectoryPath").ToString() != "")
                                    {
                                        destFile = objconfigXml.GetLabelConfigSettings("SelectedExcelDirectoryPath").ToString();
                                        if (destFile != null && destFile != "")
                                        {
                                            // SelectedExcelDirectoryPath is treated as a file
                                            // path: GetDirectoryName drops its last segment, so
                                            // …\folder\sheet.xlsx gives …\folder.
                                            string folderPath = System.IO.Path.GetDirectoryName(destFile);
                                            insertedimagepath = folderPath + "\\" + stringValue;
                                        }
                                    }

                                    // A missing picture file is skipped without any message, and
                                    // the rest of the label is drawn as usual.
                                    if (File.Exists(insertedimagepath))
                                    {
                                        iTextSharp.text.Image gif = iTextSharp.text.Image.GetInstance((System.Environment.ExpandEnvironmentVariables(insertedimagepath)));
                                        // Data-driven pictures use the same half-size rule as
                                        // embedded ones: raw imgwidth and imgheight are each
                                        // halved.
                                        gif.ScaleToFit(Convert.ToSingle(objdetailscollections.imgwidth) / 2, Convert.ToSingle(objdetailscollections.imgheight) / 2);
                                        gif.ScaleAbsolute(Convert.ToSingle(objdetailscollections.imgwidth) / 2, Convert.ToSingle(objdetailscollections.imgheight) / 2);
                                        gif.SetAbsolutePosition(Xcoordinate, YTextCoordinate);
                                        gif.RotationDegrees = objdetailscollections.orientation != "" ? Convert.ToSingle(objdetailscollections.orientation) : 0f;
                                        cb.AddImage(gif);
                                    }
                                }
                            }
                            else if (objdetailscollections.fieldtype.ToLower().Trim() == "barcode")
                            {
                                // Linear barcode built from one value or several delimited tokens.
                                // The bar object is filled on each order-line pass and drawn once,
                                // after the loop ends.
                                if (objdetailscollections.barcodetype.ToString().ToLower() == "code128")
                                {
                                    // One bar object per field. Its Code is reassigned on every
                                    // order-line pass, so the value drawn comes from the last line
                                    // in objdatasource.
                                    iTextSharp.text.pdf.Barcode128 barCode = new iTextSharp.text.pdf.Barcode128();
                                    // An empty objdatasource leaves Code unset, and the empty-code
                                    // check below then draws nothing for this field.
                                    for (int j = 0; j < objdatasource.Count; j++)
                                    {
                                        // A fresh builder per order line, so in this branch the
                                        // values of different lines are never joined together.
                                        StringBuilder lsbdatasource = new StringBuilder();
                                        // A non-empty delimiter means datasource lists several
                                        // tokens, whose values are joined with that same
                                        // delimiter.
                                        if (!string.IsNullOrEmpty(objdetailscollections.delimiter))
                                        {
                                            output = new System.Collections.Generic.List<string>();
                                            // ival counts the Static1 tokens already used on this
                                            // order line, so the n-th Static1 token takes the n-th
                                            // labelled piece of datasourcetext.
                                            int ival = 0;
                                            string delimiter1 = objdetailscollections.delimiter;
                                            // The delimiter is first replaced by "~" and the text
                                            // is then split on "~", so a "~" already present in
                                            // datasource also separates tokens. For example
                                            // "ItemName,static,TimeStamp" with delimiter "," gives
                                            // three tokens.
                                            string querydatasource = objdetailscollections.datasource.Replace(objdetailscollections.delimiter, "~");

                                            output = querydatasource.Split(new char[] { '~' }).ToList();
                                            foreach (var item in output)
                                            {
                                                // GetProperty returns null when the token is not a
                                                // property name. The later GetValue call then
                                                // throws, and that exception is what sends the token
                                                // to the lobjDataExtension lookup in the catch
                                                // block.
                                                PropertyInfo propertyname = objtype.GetProperty(item.ToString().Replace(Environment.NewLine, string.Empty).Trim());
                                                try
                                                {
                                                    // Keywords are compared in lower case but without
                                                    // trimming, so a token with spaces around it is not
                                                    // taken as a keyword. "static" prints the template's
                                                    // testdata text.
                                                    if (item.ToString().ToLower() == "static")
                                                    {
                                                        stringValue = objdetailscollections.testdata.ToString();
                                                    }
                                                    else if (item.ToString().ToLower() == "Static1".ToLower())
                                                    {
                                                        // Static1 reads datasourcetext, split at the same
                                                        // delimiter. Each piece holding '∬' is counted, and
                                                        // the ival-th one supplies its text after the first
                                                        // '∬'. With tokens "Static1,Static1" and
                                                        // datasourcetext "a∬X,b∬Y", the first token gives X
                                                        // and the second gives Y. Pieces without '∬' are
                                                        // skipped and not counted.
                                                        string multidelimiter1 = objdetailscollections.datasourcetext.Replace(objdetailscollections.delimiter, "~");
                                                        List<string> output1 = multidelimiter1.Split(new char[] { '~' }).ToList();
                                                        int icheck = 0;
                                                        foreach (string inneritem in output1)
                                                        {
                                                            string[] Splitvalue = inneritem.Split('∬');
                                                            if (Splitvalue.Length > 1)
                                                            {
                                                                if (icheck == ival)
                                                                {
                                                                    // Taking a piece advances ival, so the next Static1
                                                                    // token moves on to the following piece. If no piece
                                                                    // matches, stringValue keeps whatever the previous
                                                                    // token left.
                                                                    stringValue = Splitvalue[1];
                                                                    ival++;
                                                                    break;
                                                                }
                                                                else
                                                                {
                                                                    icheck++;
                                                                }
                                                            }
                                                        }
                                                    }
                                                    else if (item.ToString().ToLower() == "TimeStamp".ToLower())
                                                    {
                                                        // TimeStamp formats the current local time with the
                                                        // pattern held in ModGlobal.TimeStamp.
                                                        DateTime dtnow = DateTime.Now;
                                                        stringValue = dtnow.ToString(ModGlobal.TimeStamp);
                                                    }
                                                    else if (item.ToString().ToLower() == "DateStamp".ToLower())
                                                    {
                                                        // DateStamp moves today by ModGlobal.DateShift days
                                                        // before formatting with ModGlobal.DataStamp. A
                                                        // shift of 2 prints the date two days ahead, and a
                                                        // negative shift goes back.
                                                        DateTime dtnow = DateTime.Now;
                                                        dtnow = dtnow.AddDays(ModGlobal.DateShift);
                                                        stringValue = dtnow.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                    }
                                                    else if (item.ToString().ToLower() == "itemincrement")
                                                    {
                                                        // The page counter as text: on the second copy this
                                                        // token prints "2".
                                                        stringValue = i.ToString();
                                                    }
                                                    else if (item.ToString().ToLower() == "Item Name/Number".ToLower() && objconfigXml.GetLabelConfigSettings("SubItemOfBarcode") == "1" && !string.IsNullOrEmpty(((clsPurchaseOrderLine)objdatasource[j]).SubItemOf))
                                                    {
                                                        // With SubItemOfBarcode "1" and a parent item set on
                                                        // order line j, this token prints that line's
                                                        // purchaseordercombineItem.
                                                        stringValue = ((clsPurchaseOrderLine)objdatasource[j]).purchaseordercombineItem.ToString();
                                                    }
                                                    else
                                                    {
                                                        // Any other token is read by reflection from order
                                                        // line j. A null result converts to an empty string
                                                        // later and is left out of the joined value.
                                                        stringValue = propertyname.GetValue(((clsPurchaseOrderLine)objdatasource[j]), null);
                                                    }
                                                }

                                                catch (Exception ex)
                                                {
                                                    // Reached when reflection or a keyword step throws.
                                                    // The value is cleared and then looked up in
                                                    // lobjDataExtension, first under this token and then
                                                    // under the whole datasource string.
                                                    stringValue = string.Empty;
                                                    try
                                                    {
                                                        string glabeldatasource_path = string.Empty;
                                                        // Keys are matched after Trim and ToUpper, so the
                                                        // dictionary needs uppercase keys unless its own
                                                        // comparer ignores case.
                                                        if (lobjDataExtension.ContainsKey(item.Trim().ToUpper()))
                                                        {
                                                            lobjDataExtension.TryGetValue(item.Trim().ToUpper(), out glabeldatasource_path);
                                                            stringValue = glabeldatasource_path;
                                                        }
                                                        else if (lobjDataExtension.ContainsKey(objdetailscollections.datasource.Trim().ToUpper()))
                                                        {
                                                            lobjDataExtension.TryGetValue(objdetailscollections.datasource.Trim().ToUpper(), out glabeldatasource_path);
                                                            stringValue = glabeldatasource_path;
                                                        }
                                                        else
                                                        {
                                                            stringValue = string.Empty;
                                                        }
                                                    }
                                                    catch (Exception ex1)
                                                    {
                                                        stringValue = string.Empty;
                                                    }

                                                }
                                                // Only non-empty values are kept, each followed by
                                                // the delimiter, so an empty token leaves no doubled
                                                // delimiter behind.
                                                if (!string.IsNullOrEmpty(Convert.ToString(stringValue)))
                                                {
                                                    lsbdatasource.Append(stringValue);
                                                    lsbdatasource.Append(delimiter1);
                                                }

                                            }
                                            // The trailing delimiter is cut off: values "A" and
                                            // "B" with delimiter "-" build "A-B-" and become
                                            // "A-B". If every value was empty the builder stays
                                            // empty, and stringValue keeps the last token's empty
                                            // result.
                                            if (lsbdatasource.Length != 0)
                                            {
                                                stringValue = lsbdatasource.ToString().Remove(lsbdatasource.Length - (objdetailscollections.delimiter.Length), (objdetailscollections.delimiter.Length));
                                                // After joining, every "∬∬" is deleted and every
                                                // "--" becomes one space, including pairs inside the
                                                // values themselves.
                                                stringValue = stringValue.ToString().Replace("∬∬", "");
                                                stringValue = stringValue.ToString().Replace("--", " ");
                                            }
                                        }
                                        else
                                        {
                                            // Without a delimiter, the single token is
                                            // datasourcetext itself. It is resolved with the same
                                            // keywords plus salesprice and the sub-item rule for
                                            // PurchaseOrderLineItemRefFullName.
                                            PropertyInfo propertyname = objtype.GetProperty(objdetailscollections.datasourcetext.ToString().Replace(Environment.NewLine, string.Empty).Trim());
                                            try
                                            {
                                                // "static" prints the template's testdata.
                                                if (objdetailscollections.datasourcetext.ToString().ToLower() == "static")
                                                {
                                                    stringValue = objdetailscollections.testdata.ToString();
                                                }
                                                else if (objdetailscollections.datasourcetext.ToString().ToLower() == "TimeStamp".ToLower())
                                                {
                                                    DateTime dtnow = DateTime.Now;
                                                    stringValue = dtnow.ToString(ModGlobal.TimeStamp);
                                                }
                                                else if (objdetailscollections.datasourcetext.ToString().ToLower() == "DateStamp".ToLower())
                                                {
                                                    DateTime dtnow = DateTime.Now;
                                                    dtnow = dtnow.AddDays(ModGlobal.DateShift);
                                                    stringValue = dtnow.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                }
                                                else if (objdetailscollections.datasourcetext.ToString().ToLower() == "itemincrement")
                                                {
                                                    stringValue = i.ToString();
                                                }
                                                else if (objdetailscollections.datasourcetext.ToLower() == "salesprice")
                                                {
                                                    // salesprice is formatted with "N2" in the current
                                                    // culture, so 12.5 becomes "12.50" and 1234.5
                                                    // becomes "1,234.50" where the comma is the group
                                                    // separator. A null property value makes ToString
                                                    // throw, which moves the token to the lookup in the
                                                    // catch.
                                                    stringValue = propertyname.GetValue(((clsPurchaseOrderLine)objdatasource[j]), null);
                                                    bool isNumeric = Double.TryParse(stringValue.ToString(), out dVal);
                                                    if (isNumeric)
                                                    {
                                                        stringValue = Convert.ToDouble(stringValue.ToString()).ToString("N2");

                                                    }
                                                    else
                                                    {
                                                        stringValue = stringValue.ToString();
                                                    }

                                                }
                                                else if (objdetailscollections.datasourcetext.ToString().ToLower() == "PurchaseOrderLineItemRefFullName".ToLower() && objconfigXml.GetLabelConfigSettings("SubItemOfBarcode") == "1" && !string.IsNullOrEmpty(((clsPurchaseOrderLine)objdatasource[j]).SubItemOf))
                                                {
                                                    // As with "Item Name/Number", this token reads the
                                                    // combined item from order line j when
                                                    // SubItemOfBarcode is "1" and line j has a parent
                                                    // item.
                                                    stringValue = ((clsPurchaseOrderLine)objdatasource[j]).purchaseordercombineItem.ToString();
                                                }
                                                else
                                                {
                                                    // Any other property name is read by reflection from
                                                    // order line j. An unknown name throws and falls
                                                    // through to lobjDataExtension.
                                                    stringValue = propertyname.GetValue(((clsPurchaseOrderLine)objdatasource[j]), null);
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                // Same fallback order as the delimited path:
                                                // datasourcetext key first, then the datasource key,
                                                // otherwise an empty value.
                                                stringValue = string.Empty;
                                                try
                                                {
                                                    string glabeldatasource_path = string.Empty;
                                                    if (lobjDataExtension.ContainsKey(objdetailscollections.datasourcetext.Trim().ToUpper()))
                                                    {
                                                        lobjDataExtension.TryGetValue(objdetailscollections.datasourcetext.Trim().ToUpper(), out glabeldatasource_path);
                                                        stringValue = glabeldatasource_path;
                                                    }
                                                    else if (lobjDataExtension.ContainsKey(objdetailscollections.datasource.Trim().ToUpper()))
                                                    {
                                                        lobjDataExtension.TryGetValue(objdetailscollections.datasource.Trim().ToUpper(), out glabeldatasource_path);
                                                        stringValue = glabeldatasource_path;
                                                    }
                                                    else
                                                    {
                                                        stringValue = string.Empty;
                                                    }
                                                }
                                                catch (Exception ex1)
                                                {
                                                    stringValue = string.Empty;
                                                }
                                            }
                                        }
                                    }
                                    // salesprice is checked again after resolution, so a price
                                    // that came from lobjDataExtension is also shown with two
                                    // decimals. Text that does not parse as a number passes
                                    // through unchanged.
                                    if (objdetailscollections.datasourcetext.ToLower().Trim() == "salesprice" && stringValue != null)
                                    {
                                        bool isNumeric = Double.TryParse(stringValue.ToString(), out dVal);
                                        if (isNumeric)
                                        {
                                            barCode.Code = Convert.ToDouble(stringValue.ToString()).ToString("N2");
                                        }
                                        else
                                        {
                                            barCode.Code = stringValue != null ? stringValue.ToString() : string.Empty;
                                        }
                                    }
                                    else
                                    {
                                        // A null value becomes an empty Code, which makes the
                                        // drawing step below skip this field.
                                        barCode.Code = stringValue != null ? stringValue.ToString() : string.Empty;
                                    }
                                    // Text and checksum settings are applied to the bar object
                                    // once, after the order-line loop, so they are the same
                                    // whichever line supplied the value.
                                    barCode.StartStopText = false;
                                    barCode.ChecksumText = true;
                                    barCode.GenerateChecksum = true;
                                    barCode.CodeType = iTextSharp.text.pdf.Barcode.EAN13;
                                    barCode.Extended = true;

                                    // Any failure while building or placing the barcode is caught
                                    // and ignored, so the field is simply left off the page.
                                    try
                                    {
                                        // An empty value draws nothing for this field.
                                        if (barCode.Code != null && barCode.Code != string.Empty)
                                        {

                                            // The human-readable text is removed when fontsize is
                                            // blank or 0, or when barcharvisible is false.
                                            // barcharvisible must read "True" or "False" in any
                                            // case; other text makes Convert.ToBoolean throw, and
                                            // the barcode is skipped.
                                            if ((fontSize == 0) || !Convert.ToBoolean(objdetailscollections.barcharvisible))
                                            {
                                                barCode.Font = null;
                                            }
                                            else
                                            {
                                                // DataCharView 0 puts the text above the bars,
                                                // because iText treats a zero or negative Baseline
                                                // as a distance above them. The division is done on
                                                // integers, so fontSize 10 gives -2 and fontSize 7
                                                // gives -1.
                                                if (Convert.ToInt32(objdetailscollections.DataCharView) == 0)//Up
                                                {
                                                    barCode.Baseline = Convert.ToSingle((Convert.ToInt32(fontSize) / 4) * -1);
                                                }
                                                else//down
                                                {
                                                    // Any other DataCharView puts the text below the
                                                    // bars, at a distance equal to the font size.
                                                    barCode.Baseline = Convert.ToSingle(fontSize);
                                                }

                                                // DataCharAlign 0, 1 and 2 map to left, centre and
                                                // right, and any other number centres the text.
                                                // Non-numeric text throws, and the barcode is
                                                // skipped.
                                                switch (Convert.ToInt32(objdetailscollections.DataCharAlign))
                                                {
                                                    case 0:
                                                        barCode.TextAlignment = Element.ALIGN_LEFT;
                                                        break;
                                                    case 1:
                                                        barCode.TextAlignment = Element.ALIGN_CENTER;
                                                        break;
                                                    case 2:
                                                        barCode.TextAlignment = Element.ALIGN_RIGHT;
                                                        break;
                                                    default:
                                                        barCode.TextAlignment = Element.ALIGN_CENTER;
                                                        break;
                                                }

                                                // Helvetica is one of the standard PDF fonts, so it
                                                // is used without embedding. The text size follows
                                                // the template's fontsize.
                                                barCode.Font = BaseFont.CreateFont("Helvetica", "Cp1252", false);
                                                barCode.Size = fontSize;

                                            }


                                            // X is iText's narrowest bar width, taken from the raw
                                            // imgwidth without the 96 scaling, so the total width
                                            // grows with the length of the data.
                                            barCode.X = Convert.ToSingle(objdetailscollections.imgwidth);
                                            // Bars and text are both black. The image keeps its
                                            // natural width, and only its height is changed next.
                                            iTextSharp.text.Image NewImg = barCode.CreateImageWithBarcode(cb, BaseColor.BLACK, BaseColor.BLACK);

                                            // The bar height is stretched to ImgHeight, the scaled
                                            // imgheight; a blank imgheight gives a height of 0.
                                            NewImg.ScaleAbsolute(NewImg.Width, (float)ImgHeight);
                                            // LabelAlign "1" centres the symbol on the page. At 0°
                                            // and 180° x becomes half the page width minus half
                                            // the image width, so a 100-wide image on a 192-wide
                                            // page starts at 46. At 90° and 270° the same centring
                                            // is applied to y, using the image width because the
                                            // image is turned on its side. An empty orientation
                                            // throws in Convert.ToSingle, and the barcode is
                                            // skipped.
                                            if (objdetailscollections.LabelAlign == "1")
                                            {
                                                if (Convert.ToSingle(objdetailscollections.orientation) == 0f)
                                                {
                                                    NewImg.SetAbsolutePosition((TemplatePageWidth / 2 - NewImg.Width / 2), (YTextCoordinate));
                                                }
                                                else if (Convert.ToSingle(objdetailscollections.orientation) == 90f)
                                                {
                                                    NewImg.SetAbsolutePosition(Xcoordinate, (TemplatePageheight / 2 - NewImg.Width / 2));
                                                }
                                                else if (Convert.ToSingle(objdetailscollections.orientation) == 180f)
                                                {
                                                    NewImg.SetAbsolutePosition((TemplatePageWidth / 2 - NewImg.Width / 2), (YTextCoordinate));
                                                }
                                                else if (Convert.ToSingle(objdetailscollections.orientation) == 270f)
                                                {
                                                    NewImg.SetAbsolutePosition(Xcoordinate, (TemplatePageheight / 2 - NewImg.Width / 2));
                                                }
                                                else
                                                {
                                                    // Any other angle keeps the template position even
                                                    // when centring is requested.
                                                    NewImg.SetAbsolutePosition(Xcoordinate, YTextCoordinate);
                                                }
                                            }
                                            else
                                            {
                                                // Without centring, the template position is used as
                                                // it stands.
                                                NewImg.SetAbsolutePosition(Xcoordinate, (YTextCoordinate));
                                            }



                                            // Rotation is set after positioning; a blank
                                            // orientation means 0°.
                                            NewImg.RotationDegrees = objdetailscollections.orientation != "" ? Convert.ToSingle(objdetailscollections.orientation) : 0f;
                                            cb.AddImage(NewImg);
                                        }
                                    }
                                    catch (Exception ex)
                                    {

                                    }
                                }
                                else if (objdetailscollections.barcodetype.ToString().ToLower() == "qrcode")
                                {
                                    // QR text from one or several tokens. This builder is created
                                    // once, outside the order-line loop, so values from all lines
                                    // accumulate. With two lines whose items are "A" and "B" and
                                    // delimiter ",", the final text is "A,B".
                                    string qrtext = string.Empty;
                                    StringBuilder lsbdatasource = new StringBuilder();

                                    // Each pass re-trims the whole builder, so qrtext always
                                    // covers every line read so far, not only the current one.
                                    for (int j = 0; j < objdatasource.Count; j++)
                                    {
                                        // Unlike the code128 branch this test uses
                                        // IsNullOrWhiteSpace, so here a delimiter made only of
                                        // spaces counts as no delimiter.
                                        if (!string.IsNullOrWhiteSpace(objdetailscollections.delimiter))
                                        {
                                            output = new System.Collections.Generic.List<string>();
                                            int ival = 0;
                                            string delimiter1 = objdetailscollections.delimiter;
                                            string querydatasource = objdetailscollections.datasource.Replace(objdetailscollections.delimiter, "~");

                                            // Same token split as for the linear barcodes: the
                                            // delimiter becomes "~", and the text is split there.
                                            output = querydatasource.Split(new char[] { '~' }).ToList();
                                            foreach (var item in output)
                                            {
                                                // A token that is not a property leaves propertyname
                                                // null. The GetValue call then throws into the
                                                // catch, which tries lobjDataExtension.
                                                PropertyInfo propertyname = objtype.GetProperty(item.ToString().Replace(Environment.NewLine, string.Empty).Trim());
                                                try
                                                {
                                                    // "static" prints the template's testdata.
                                                    if (item.ToString().ToLower() == ("static"))
                                                    {
                                                        stringValue = objdetailscollections.testdata.ToString();
                                                    }
                                                    else if (item.ToString().ToLower() == "Static1".ToLower())
                                                    {
                                                        // Static1 picks the ival-th '∬'-labelled piece of
                                                        // datasourcetext, as in the code128 branch. ival
                                                        // restarts at 0 for each order line.
                                                        string multidelimiter1 = objdetailscollections.datasourcetext.Replace(objdetailscollections.delimiter, "~");
                                                        List<string> output1 = multidelimiter1.Split(new char[] { '~' }).ToList();
                                                        int icheck = 0;
                                                        foreach (string inneritem in output1)
                                                        {
                                                            string[] Splitvalue = inneritem.Split('∬');
                                                            if (Splitvalue.Length > 1)
                                                            {
                                                                if (icheck == ival)
                                                                {
                                                                    stringValue = Splitvalue[1];
                                                                    ival++;
                                                                    break;
                                                                }
                                                                else
                                                                {
                                                                    icheck++;
                                                                }
                                                            }
                                                        }
                                                    }
                                                    else if (item.ToString().ToLower() == "timestamp")
                                                    {
                                                        // Current local time in the ModGlobal.TimeStamp
                                                        // format.
                                                        DateTime dtnow = DateTime.Now;
                                                        stringValue = dtnow.ToString(ModGlobal.TimeStamp);
                                                    }
                                                    else if (item.ToString().ToLower() == "DateStamp".ToLower())
                                                    {
                                                        // Today shifted by ModGlobal.DateShift days, in the
                                                        // ModGlobal.DataStamp format.
                                                        DateTime dtnow = DateTime.Now;
                                                        dtnow = dtnow.AddDays(ModGlobal.DateShift);
                                                        stringValue = dtnow.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                    }
                                                    else if (item.ToString().ToLower() == "itemincrement")
                                                    {
                                                        // Number of the current copy, counting from 1.
                                                        stringValue = i.ToString();
                                                    }
                                                    else if (item.ToString().ToLower() == "Item Name/Number".ToLower() && objconfigXml.GetLabelConfigSettings("SubItemOfBarcode") == "1" && !string.IsNullOrEmpty(((clsPurchaseOrderLine)objdatasource[j]).SubItemOf))
                                                    {
                                                        // With SubItemOfBarcode "1" and a parent item on
                                                        // line j, the combined item text of that line is
                                                        // used instead of the plain item name.
                                                        stringValue = ((clsPurchaseOrderLine)objdatasource[j]).purchaseordercombineItem.ToString();
                                                    }
                                                    else
                                                    {
                                                        // Other tokens are read by reflection from line j.
                                                        stringValue = propertyname.GetValue(((clsPurchaseOrderLine)objdatasource[j]), null);
                                                    }

                                                    // The append sits inside the try. A token that
                                                    // throws is appended only by the catch below, and
                                                    // only when lobjDataExtension holds its key.
                                                    if (!string.IsNullOrEmpty(Convert.ToString(stringValue)))
                                                    {
                                                        lsbdatasource.Append(stringValue);
                                                        lsbdatasource.Append(delimiter1);
                                                    }
                                                }
                                                catch (Exception ex)
                                                {
                                                    // Here the fallback tries only the token itself, not
                                                    // the whole datasource string, and a missing key
                                                    // appends nothing.
                                                    try
                                                    {
                                                        string glabeldatasource_path = string.Empty;
                                                        if (lobjDataExtension.ContainsKey(item.ToString().Trim().ToUpper()))
                                                        {
                                                            lobjDataExtension.TryGetValue(item.ToString().Trim().ToUpper(), out glabeldatasource_path);
                                                            stringValue = glabeldatasource_path;
                                                            if (!string.IsNullOrEmpty(Convert.ToString(stringValue)))
                                                            {
                                                                lsbdatasource.Append(stringValue);
                                                                lsbdatasource.Append(delimiter1);
                                                            }
                                                        }
                                                    }
                                                    catch (Exception ex1)
                                                    {
                                                        stringValue = string.Empty;
                                                    }
                                                }
                                            }
                                            if (lsbdatasource.Length != 0)
                                            {
                                                // The trailing delimiter is removed and the "∬∬" and
                                                // "--" replacements are applied; "A,B," with
                                                // delimiter "," gives "A,B".
                                                qrtext = lsbdatasource.ToString().Remove(lsbdatasource.Length - (objdetailscollections.delimiter.Length), (objdetailscollections.delimiter.Length));
                                                qrtext = qrtext.Replace("∬∬", "");
                                                qrtext = qrtext.Replace("--", " ");
                                            }
                                        }
                                        else
                                        {
                                            // Single-token QR source taken from datasourcetext.
                                            // Each order line overwrites the value, so only the
                                            // last line's value is encoded.
                                            PropertyInfo propertyname = objtype.GetProperty(objdetailscollections.datasourcetext.ToString().Replace(Environment.NewLine, string.Empty).Trim());
                                            try
                                            {
                                                if (objdetailscollections.datasourcetext.ToString().ToLower() == "static")
                                                {
                                                    stringValue = objdetailscollections.testdata.ToString();
                                                }
                                                else if (objdetailscollections.datasourcetext.ToString().ToLower() == "TimeStamp".ToLower())
                                                {
                                                    DateTime dtnow = DateTime.Now;
                                                    stringValue = dtnow.ToString(ModGlobal.TimeStamp);
                                                }
                                                else if (objdetailscollections.datasourcetext.ToString().ToLower() == "DateStamp".ToLower())
                                                {
                                                    DateTime dtnow = DateTime.Now;
                                                    dtnow = dtnow.AddDays(ModGlobal.DateShift);
                                                    stringValue = dtnow.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                }
                                                else if (objdetailscollections.datasourcetext.ToString().ToLower() == "itemincrement")
                                                {
                                                    stringValue = i.ToString();
                                                }
                                                else if (objdetailscollections.datasourcetext.ToLower() == "salesprice")
                                                {
                                                    // salesprice gets two decimals in the current
                                                    // culture. A null property value throws and falls
                                                    // through to the lookup.
                                                    stringValue = propertyname.GetValue(((clsPurchaseOrderLine)objdatasource[j]), null);
                                                    bool isNumeric = Double.TryParse(stringValue.ToString(), out dVal);
                                                    if (isNumeric)
                                                    {
                                                        stringValue = Convert.ToDouble(stringValue.ToString()).ToString("N2");

                                                    }
                                                    else
                                                    {
                                                        stringValue = stringValue.ToString();
                                                    }

                                                }
                                                else if (objdetailscollections.datasourcetext.ToString().ToLower() == "PurchaseOrderLineItemRefFullName".ToLower() && objconfigXml.GetLabelConfigSettings("SubItemOfBarcode") == "1" && !string.IsNullOrEmpty(((clsPurchaseOrderLine)objdatasource[j]).SubItemOf))
                                                {
                                                    // Sub-item rule for
                                                    // PurchaseOrderLineItemRefFullName: the combined
                                                    // item of line j is used when SubItemOfBarcode is
                                                    // "1" and the line has a parent.
                                                    stringValue = ((clsPurchaseOrderLine)objdatasource[j]).purchaseordercombineItem.ToString();
                                                }
                                                else
                                                {
                                                    stringValue = propertyname.GetValue(((clsPurchaseOrderLine)objdatasource[j]), null);
                                                }
                                            }

                                            catch (Exception ex)
                                            {
                                                // Lookup order on failure: the datasourcetext key,
                                                // then the datasource key, else an empty value.
                                                stringValue = string.Empty;
                                                try
                                                {
                                                    string glabeldatasource_path = string.Empty;
                                                    if (lobjDataExtension.ContainsKey(objdetailscollections.datasourcetext.Trim().ToUpper()))
                                                    {
                                                        lobjDataExtension.TryGetValue(objdetailscollections.datasourcetext.Trim().ToUpper(), out glabeldatasource_path);
                                                        stringValue = glabeldatasource_path;
                                                    }
                                                    else if (lobjDataExtension.ContainsKey(objdetailscollections.datasource.Trim().ToUpper()))
                                                    {
                                                        lobjDataExtension.TryGetValue(objdetailscollections.datasource.Trim().ToUpper(), out glabeldatasource_path);
                                                        stringValue = glabeldatasource_path;
                                                    }
                                                    else
                                                    {
                                                        stringValue = string.Empty;
                                                    }
                                                }
                                                catch (Exception ex1)
                                                {
                                                    stringValue = string.Empty;
                                                }
                                            }
                                            // The resolved value becomes the QR text for this pass
                                            // and replaces any earlier line's text.
                                            qrtext = Convert.ToString(stringValue);
                                        }
                                    }
                                    // Any failure in encoding or placement is swallowed, and the
                                    // QR code is left off the page.
                                    try
                                    {
                                        // Blank text, for example when every token came out empty,
                                        // draws nothing.
                                        if (!string.IsNullOrWhiteSpace(qrtext))
                                        {
                                            double width = Convert.ToDouble(objdetailscollections.imgwidth) + 0.25;
                                            double? img = objdetailscollections.imgwidth != "" ? (width) / multiplewithDpi : 0d;
                                            newwidth = Convert.ToInt32(Math.Round(Convert.ToDecimal(img)));

                                            // The replacements run again here, so text from the
                                            // single-token path gets them as well.
                                            qrtext = qrtext.Replace("∬∬", "");
                                            qrtext = qrtext.Replace("--", " ");

                                            // iText's QR encoder gets the same value for width and
                                            // height and no extra hints.
                                            iTextSharp.text.pdf.BarcodeQRCode qrcode = new iTextSharp.text.pdf.BarcodeQRCode(qrtext, newwidth, newwidth, null);
                                            iTextSharp.text.Image img2 = qrcode.GetImage();
                                            // LabelAlign "1" centring works as for the linear
                                            // barcodes, using the QR image's width.
                                            if (objdetailscollections.LabelAlign == "1")
                                            {
                                                if (Convert.ToSingle(objdetailscollections.orientation) == 0f)
                                                {
                                                    img2.SetAbsolutePosition((TemplatePageWidth / 2 - img2.Width / 2), (YTextCoordinate));
                                                }
                                                else if (Convert.ToSingle(objdetailscollections.orientation) == 90f)
                                                {
                                                    img2.SetAbsolutePosition(Xcoordinate, (TemplatePageheight / 2 - img2.Width / 2));
                                                }
                                                else if (Convert.ToSingle(objdetailscollections.orientation) == 180f)
                                                {
                                                    img2.SetAbsolutePosition((TemplatePageWidth / 2 - img2.Width / 2), (YTextCoordinate));
                                                }
                                                else if (Convert.ToSingle(objdetailscollections.orientation) == 270f)
                                                {
                                                    img2.SetAbsolutePosition(Xcoordinate, (TemplatePageheight / 2 - img2.Width / 2));
                                                }
                                                else
                                                {
                                                    img2.SetAbsolutePosition(Xcoordinate, YTextCoordinate);
                                                }
                                            }
                                            else
                                            {
                                                img2.SetAbsolutePosition(Xcoordinate, (YTextCoordinate));
                                            }
                                            // Rotation follows orientation, with a blank value
                                            // meaning 0°.
                                            img2.RotationDegrees = objdetailscollections.orientation != "" ? Convert.ToSingle(objdetailscollections.orientation) : 0f;
                                            cb.AddImage(img2);
                                        }
                                    }
                                    catch (Exception ex)
                                    {

                                    }
                                }
                                else if (objdetailscollections.barcodetype.ToString().ToLower() == "datamatrix")
                                {
                                    // Data Matrix resolves its text exactly like the QR branch,
                                    // including the builder shared across all order lines.
                                    string qrtext = string.Empty;
                                    StringBuilder lsbdatasource = new StringBuilder();

                                    for (int j = 0; j < objdatasource.Count; j++)
                                    {
                                        // A whitespace-only delimiter counts as none, as in the QR
                                        // branch.
                                        if (!string.IsNullOrWhiteSpace(objdetailscollections.delimiter))
                                        {
                                            output = new System.Collections.Generic.List<string>();
                                            int ival = 0;
                                            string delimiter1 = objdetailscollections.delimiter;
                                            // Tokens are split at the delimiter after it has been
                                            // mapped to "~".
                                            string querydatasource = objdetailscollections.datasource.Replace(objdetailscollections.delimiter, "~");

                                            output = querydatasource.Split(new char[] { '~' }).ToList();
                                            foreach (var item in output)
                                            {
                                                // An unknown token makes GetValue throw on a null
                                                // PropertyInfo and goes to the lookup below.
                                                PropertyInfo propertyname = objtype.GetProperty(item.ToString().Replace(Environment.NewLine, string.Empty).Trim());
                                                try
                                                {
                                                    if (item.ToString().ToLower() == "static")
                                                    {
                                                        // "static" prints the template's testdata.
                                                        stringValue = objdetailscollections.testdata.ToString();
                                                    }
                                                    else if (item.ToString().ToLower() == "Static1".ToLower())
                                                    {
                                                        // Static1 takes the ival-th '∬'-labelled piece of
                                                        // datasourcetext.
                                                        string multidelimiter1 = objdetailscollections.datasourcetext.Replace(objdetailscollections.delimiter, "~");
                                                        List<string> output1 = multidelimiter1.Split(new char[] { '~' }).ToList();
                                                        int icheck = 0;
                                                        foreach (string inneritem in output1)
                                                        {
                                                            string[] Splitvalue = inneritem.Split('∬');
                                                            if (Splitvalue.Length > 1)
                                                            {
                                                                if (icheck == ival)
                                                                {
                                                                    stringValue = Splitvalue[1];
                                                                    ival++;
                                                                    break;
                                                                }
                                                                else
                                                                {
                                                                    icheck++;
                                                                }
                                                            }
                                                        }
                                                    }
                                                    else if (item.ToString().ToLower() == "timestamp")
                                                    {
                                                        // Current time in the ModGlobal.TimeStamp format.
                                                        DateTime dtnow = DateTime.Now;
                                                        stringValue = dtnow.ToString(ModGlobal.TimeStamp);
                                                    }
                                                    else if (item.ToString().ToLower() == "DateStamp".ToLower())
                                                    {
                                                        DateTime dtnow = DateTime.Now;
                                                        dtnow = dtnow.AddDays(ModGlobal.DateShift);
                                                        // Date moved by ModGlobal.DateShift days, in the
                                                        // ModGlobal.DataStamp format.
                                                        stringValue = dtnow.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                    }
                                                    else if (item.ToString().ToLower() == "itemincrement")
                                                    {
                                                        // Number of the current copy.
                                                        stringValue = i.ToString();
                                                    }
                                                    else if (item.ToString().ToLower() == "Item Name/Number".ToLower() && objconfigXml.GetLabelConfigSettings("SubItemOfBarcode") == "1" && !string.IsNullOrEmpty(((clsPurchaseOrderLine)objdatasource[j]).SubItemOf))
                                                    {
                                                        // Combined item of line j when SubItemOfBarcode is
                                                        // "1" and that line has a parent item.
                                                        stringValue = ((clsPurchaseOrderLine)objdatasource[j]).purchaseordercombineItem.ToString();
                                                    }
                                                    else
                                                    {
                                                        stringValue = propertyname.GetValue(((clsPurchaseOrderLine)objdatasource[j]), null);
                                                    }

                                                    // Appended only when non-empty; a token that throws
                                                    // is handled in the catch.
                                                    if (!string.IsNullOrEmpty(Convert.ToString(stringValue)))
                                                    {
                                                        lsbdatasource.Append(stringValue);
                                                        lsbdatasource.Append(delimiter1);
                                                    }
                                                }
                                                catch (Exception ex)
                                                {
                                                    // Token-only fallback: a missing key adds nothing to
                                                    // the text.
                                                    try
                                                    {
                                                        string glabeldatasource_path = string.Empty;
                                                        if (lobjDataExtension.ContainsKey(item.ToString().Trim().ToUpper()))
                                                        {
                                                            lobjDataExtension.TryGetValue(item.ToString().Trim().ToUpper(), out glabeldatasource_path);
                                                            stringValue = glabeldatasource_path;
                                                            if (!string.IsNullOrEmpty(Convert.ToString(stringValue)))
                                                            {
                                                                lsbdatasource.Append(stringValue);
                                                                lsbdatasource.Append(delimiter1);
                                                            }
                                                        }
                                                    }
                                                    catch (Exception ex1)
                                                    {
                                                        stringValue = string.Empty;
                                                    }
                                                }
                                            }
                                            if (lsbdatasource.Length != 0)
                                            {
                                                // The trailing delimiter is removed and the
                                                // replacements are applied to the text gathered so
                                                // far.
                                                qrtext = lsbdatasource.ToString().Remove(lsbdatasource.Length - (objdetailscollections.delimiter.Length), (objdetailscollections.delimiter.Length));
                                                qrtext = qrtext.Replace("∬∬", "");
                                                qrtext = qrtext.Replace("--", " ");
                                            }
                                        }
                                        else
                                        {

                                            // Single-token source; the last order line's value is
                                            // the one encoded.
                                            PropertyInfo propertyname = objtype.GetProperty(objdetailscollections.datasourcetext.ToString().Replace(Environment.NewLine, string.Empty).Trim());
                                            try
                                            {
                                                if (objdetailscollections.datasourcetext.ToString().ToLower() == "static")
                                                {
                                                    stringValue = objdetailscollections.testdata.ToString();
                                                }
                                                else if (objdetailscollections.datasourcetext.ToString().ToLower() == "TimeStamp".ToLower())
                                                {
                                                    DateTime dtnow = DateTime.Now;
                                                    stringValue = dtnow.ToString(ModGlobal.TimeStamp);
                                                }
                                                else if (objdetailscollections.datasourcetext.ToString().ToLower() == "DateStamp".ToLower())
                                                {
                                                    DateTime dtnow = DateTime.Now;
                                                    dtnow = dtnow.AddDays(ModGlobal.DateShift);
                                                    stringValue = dtnow.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                }
                                                else if (objdetailscollections.datasourcetext.ToString().ToLower() == "itemincrement")
                                                {
                                                    stringValue = i.ToString();
                                                }
                                                else if (objdetailscollections.datasourcetext.ToLower() == "salesprice")
                                                {
                                                    // salesprice is shown with two decimals when it
                                                    // parses as a number.
                                                    stringValue = propertyname.GetValue(((clsPurchaseOrderLine)objdatasource[j]), null);
                                                    bool isNumeric = Double.TryParse(stringValue.ToString(), out dVal);
                                                    if (isNumeric)
                                                    {
                                                        stringValue = Convert.ToDouble(stringValue.ToString()).ToString("N2");

                                                    }
                                                    else
                                                    {
                                                        stringValue = stringValue.ToString();
                                                    }
                                                }
                                                else if (objdetailscollections.datasourcetext.ToString().ToLower() == "PurchaseOrderLineItemRefFullName".ToLower() && objconfigXml.GetLabelConfigSettings("SubItemOfBarcode") == "1" && !string.IsNullOrEmpty(((clsPurchaseOrderLine)objdatasource[j]).SubItemOf))
                                                {
                                                    stringValue = ((clsPurchaseOrderLine)objdatasource[j]).purchaseordercombineItem.ToString();
                                                }
                                                else
                                                {
                                                    stringValue = propertyname.GetValue(((clsPurchaseOrderLine)objdatasource[j]), null);
                                                }
                                            }

                                            catch (Exception ex)
                                            {
                                                // Fallback order: datasourcetext key, then
                                                // datasource key, else empty.
                                                stringValue = string.Empty;
                                                try
                                                {
                                                    string glabeldatasource_path = string.Empty;
                                                    if (lobjDataExtension.ContainsKey(objdetailscollections.datasourcetext.Trim().ToUpper()))
                                                    {
                                                        lobjDataExtension.TryGetValue(objdetailscollections.datasourcetext.Trim().ToUpper(), out glabeldatasource_path);
                                                        stringValue = glabeldatasource_path;
                                                    }
                                                    else if (lobjDataExtension.ContainsKey(objdetailscollections.datasource.Trim().ToUpper()))
                                                    {
                                                        lobjDataExtension.TryGetValue(objdetailscollections.datasource.Trim().ToUpper(), out glabeldatasource_path);
                                                        stringValue = glabeldatasource_path;
                                                    }
                                                    else
                                                    {
                                                        stringValue = string.Empty;
                                                    }
                                                }
                                                catch (Exception ex1)
                                                {
                                                    stringValue = string.Empty;
                                                }
                                            }
                                            // The text to encode for this pass.
                                            qrtext = Convert.ToString(stringValue);
                                        }
                                    }

                                    // Failures are swallowed, and the symbol is skipped.
                                    try
                                    {
                                        if (!string.IsNullOrWhiteSpace(qrtext))
                                        {
                                            // imgwidth must be a whole number here, because
                                            // Convert.ToInt32 on a string rejects decimals. "0.75"
                                            // throws, and the symbol is skipped. The same value is
                                            // requested for both sides.
                                            int Width = Convert.ToInt32(objdetailscollections.imgwidth); // width of the Data Matrix code
                                            int Height = Convert.ToInt32(objdetailscollections.imgwidth); // height of the Data Matrix code
                                            int margin = 0; // padding around the Data Matrix code

                                            // ZXing renders the symbol to raw pixel data.
                                            // QrCodeEncodingOptions only supplies the Width,
                                            // Height and Margin settings here, and Format selects
                                            // Data Matrix.
                                            var qrCodeWriter = new ZXing.BarcodeWriterPixelData
                                            {
                                                Format = ZXing.BarcodeFormat.DATA_MATRIX,
                                                Options = new QrCodeEncodingOptions
                                                {
                                                    Height = Height,
                                                    Width = Width,
                                                    Margin = margin
                                                }
                                            };
                                            // Write throws when the text cannot be encoded, which
                                            // leaves this symbol off the page.
                                            var pixelData = qrCodeWriter.Write(qrtext);

                                            // The pixel data is turned into a bitmap and wrapped
                                            // as an iText image, so it can be positioned like the
                                            // other symbols.
                                            iTextSharp.text.Image cutimage = iTextSharp.text.Image.GetInstance(pixelData.ToBitmap(), BaseColor.BLACK);

                                            // control for image exist or not
                                            if (cutimage != null)
                                            {
                                                // Centring on the page for LabelAlign "1", with the
                                                // same angle rules as the other barcode branches.
                                                if ((objdetailscollections.LabelAlign == "1"))
                                                {
                                                    if (Convert.ToSingle(objdetailscollections.orientation) == 0f)
                                                    {
                                                        cutimage.SetAbsolutePosition((TemplatePageWidth / 2 - cutimage.Width / 2), (YTextCoordinate));
                                                    }
                                                    else if (Convert.ToSingle(objdetailscollections.orientation) == 90f)
                                                    {
                                                        cutimage.SetAbsolutePosition(Xcoordinate, (TemplatePageheight / 2 - cutimage.Width / 2));
                                                    }
                                                    else if (Convert.ToSingle(objdetailscollections.orientation) == 180f)
                                                    {
                                                        cutimage.SetAbsolutePosition((TemplatePageWidth / 2 - cutimage.Width / 2), (YTextCoordinate));
                                                    }
                                                    else if (Convert.ToSingle(objdetailscollections.orientation) == 270f)
                                                    {
                                                        cutimage.SetAbsolutePosition(Xcoordinate, (TemplatePageheight / 2 - cutimage.Width / 2));
                                                    }
                                                    else
                                                    {
                                                        cutimage.SetAbsolutePosition(Xcoordinate, YTextCoordinate);
                                                    }
                                                }
                                                else
                                                {
                                                    cutimage.SetAbsolutePosition(Xcoordinate, (YTextCoordinate));
                                                }

                                                // A blank orientation means no rotation.
                                                cutimage.RotationDegrees = objdetailscollections.orientation != "" ? Convert.ToSingle(objdetailscollections.orientation) : 0f;
                                                cb.AddImage(cutimage);
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {

                                    }
                                }
                                else if (objdetailscollections.barcodetype.ToString().ToLower() == "upc-a")
                                {

                                    // UPC-A takes a single token from datasourcetext; this branch
                                    // does not use delimiters.
                                    iTextSharp.text.pdf.BarcodeEAN barCodeEAN = new iTextSharp.text.pdf.BarcodeEAN();
                                    // Every order line may set Code. A line whose value fails the
                                    // check leaves the previous line's Code in place, or none at
                                    // all.
                                    for (int j = 0; j < objdatasource.Count; j++)
                                    {
                                        // A name that is not a property leaves this null, and the
                                        // GetValue call throws into the lookup.
                                        PropertyInfo propertyname = objtype.GetProperty(objdetailscollections.datasourcetext.ToString().Replace(Environment.NewLine, string.Empty).Trim());
                                        try
                                        {
                                            // "static" prints the template's testdata.
                                            if (objdetailscollections.datasourcetext.ToString().ToLower() == "static")
                                            {
                                                stringValue = objdetailscollections.testdata.ToString();
                                            }
                                            else if (objdetailscollections.datasourcetext.ToString().ToLower() == "TimeStamp".ToLower())
                                            {
                                                DateTime dtnow = DateTime.Now;
                                                stringValue = dtnow.ToString(ModGlobal.TimeStamp);
                                            }
                                            else if (objdetailscollections.datasourcetext.ToString().ToLower() == "DateStamp".ToLower())
                                            {
                                                DateTime dtnow = DateTime.Now;
                                                dtnow = dtnow.AddDays(ModGlobal.DateShift);
                                                stringValue = dtnow.ToString(Convert.ToString(ModGlobal.DataStamp));
                                            }
                                            else if (objdetailscollections.datasourcetext.ToString().ToLower() == "itemincrement")
                                            {
                                                // Number of the current copy.
                                                stringValue = i.ToString();
                                            }
                                            else if (objdetailscollections.datasourcetext.ToLower() == "salesprice")
                                            {
                                                // salesprice is formatted with two decimals when
                                                // numeric.
                                                stringValue = propertyname.GetValue(((clsPurchaseOrderLine)objdatasource[j]), null);
                                                bool isNumeric = Double.TryParse(stringValue.ToString(), out dVal);
                                                if (isNumeric)
                                                {
                                                    stringValue = Convert.ToDouble(stringValue.ToString()).ToString("N2");

                                                }
                                                else
                                                {
                                                    stringValue = stringValue.ToString();
                                                }
                                            }
                                            else if (objdetailscollections.datasourcetext.ToString().ToLower() == "PurchaseOrderLineItemRefFullName".ToLower() && objconfigXml.GetLabelConfigSettings("SubItemOfBarcode") == "1" && !string.IsNullOrEmpty(((clsPurchaseOrderLine)objdatasource[j]).SubItemOf))
                                            {
                                                // Combined item of line j under the SubItemOfBarcode
                                                // rule.
                                                stringValue = ((clsPurchaseOrderLine)objdatasource[j]).purchaseordercombineItem.ToString();
                                            }
                                            else
                                            {
                                                stringValue = propertyname.GetValue(((clsPurchaseOrderLine)objdatasource[j]), null);
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            // Fallback order: datasourcetext key, then datasource
                                            // key, else empty.
                                            stringValue = string.Empty;
                                            try
                                            {
                                                string glabeldatasource_path = string.Empty;
                                                if (lobjDataExtension.ContainsKey(objdetailscollections.datasourcetext.Trim().ToUpper()))
                                                {
                                                    lobjDataExtension.TryGetValue(objdetailscollections.datasourcetext.Trim().ToUpper(), out glabeldatasource_path);
                                                    stringValue = glabeldatasource_path;
                                                }
                                                else if (lobjDataExtension.ContainsKey(objdetailscollections.datasource.Trim().ToUpper()))
                                                {
                                                    lobjDataExtension.TryGetValue(objdetailscollections.datasource.Trim().ToUpper(), out glabeldatasource_path);
                                                    stringValue = glabeldatasource_path;
                                                }
                                                else
                                                {
                                                    stringValue = string.Empty;
                                                }
                                            }
                                            catch (Exception ex1)
                                            {
                                                stringValue = string.Empty;
                                            }
                                        }
                                        //append the calculated check digit
                                        stringValue = (stringValue != null ? stringValue.ToString() : null) + GetUPCDigit(Convert.ToString(stringValue), openWith);
                                        // The result, with GetUPCDigit's digit appended, becomes
                                        // Code only when ValidateChecksumDigit accepts it or the
                                        // openWith entry "Digit" is true.
                                        if (ValidateChecksumDigit(Convert.ToString(stringValue)) || openWith["Digit"])
                                        {
                                            if (objdetailscollections.datasourcetext.ToLower().Trim() == "salesprice")
                                            {
                                                // For salesprice, the choice between numeric
                                                // formatting and raw text depends on whether
                                                // testdata parses as a number, not on the value just
                                                // built.
                                                bool isNumeric = Double.TryParse(objdetailscollections.testdata.Trim(), out dVal);
                                                if (isNumeric)
                                                {
                                                    barCodeEAN.Code = Convert.ToDouble(stringValue.ToString()).ToString("N2");
                                                }
                                                else
                                                {
                                                    barCodeEAN.Code = stringValue != null ? stringValue.ToString() : string.Empty;
                                                }
                                            }
                                            else
                                            {
                                                barCodeEAN.Code = stringValue != null ? stringValue.ToString() : string.Empty;
                                            }
                                        }

                                    }

                                    // These settings are applied once, after the loop. UPCA
                                    // selects the 12-digit UPC-A layout in iText's BarcodeEAN.
                                    barCodeEAN.StartStopText = false;
                                    barCodeEAN.CodeType = iTextSharp.text.pdf.Barcode.UPCA;
                                    barCodeEAN.Extended = true;

                                    try
                                    {
                                        // No accepted value on any line means no barcode for this
                                        // field.
                                        if (barCodeEAN.Code != null && barCodeEAN.Code != string.Empty)
                                        {
                                            // Font and size are set before the visibility test.
                                            // Unlike in code128, a fontsize of 0 does not hide the
                                            // text here; only barcharvisible does.
                                            barCodeEAN.Font = BaseFont.CreateFont("Helvetica", "Cp1252", false);
                                            barCodeEAN.Size = fontSize;

                                            if (!Convert.ToBoolean(objdetailscollections.barcharvisible))
                                            {
                                                barCodeEAN.Font = null;
                                            }
                                            else
                                            {
                                                // Baseline rule as in code128: the text goes above
                                                // the bars for DataCharView 0 using integer fontSize
                                                // / 4, otherwise below at fontSize.
                                                if (Convert.ToInt32(objdetailscollections.DataCharView) == 0)//Up
                                                {
                                                    barCodeEAN.Baseline = Convert.ToSingle((Convert.ToInt32(fontSize) / 4) * -1);
                                                }
                                                else//down
                                                {
                                                    barCodeEAN.Baseline = Convert.ToSingle(fontSize);
                                                }

                                                // DataCharAlign 0, 1 and 2 are left, centre and
                                                // right; anything else centres the text.
                                                switch (Convert.ToInt32(objdetailscollections.DataCharAlign))
                                                {
                                                    case 0:
                                                        barCodeEAN.TextAlignment = Element.ALIGN_LEFT;
                                                        break;
                                                    case 1:
                                                        barCodeEAN.TextAlignment = Element.ALIGN_CENTER;
                                                        break;
                                                    case 2:
                                                        barCodeEAN.TextAlignment = Element.ALIGN_RIGHT;
                                                        break;
                                                    default:
                                                        barCodeEAN.TextAlignment = Element.ALIGN_CENTER;
                                                        break;
                                                }
                                            }
                                            // Narrowest bar width taken from the raw imgwidth.
                                            barCodeEAN.X = Convert.ToSingle(objdetailscollections.imgwidth);
                                            iTextSharp.text.Image NewImg = barCodeEAN.CreateImageWithBarcode(cb, BaseColor.BLACK, BaseColor.BLACK);

                                            // Height stretched to the scaled imgheight, width
                                            // kept.
                                            NewImg.ScaleAbsolute(NewImg.Width, (float)ImgHeight);

                                            // LabelAlign "1" centring, with the same angle rules
                                            // as the other barcodes.
                                            if (objdetailscollections.LabelAlign == "1")
                                            {

                                                if (Convert.ToSingle(objdetailscollections.orientation) == 0f)
                                                {
                                                    NewImg.SetAbsolutePosition((TemplatePageWidth / 2 - NewImg.Width / 2), (YTextCoordinate));
                                                }
                                                else if (Convert.ToSingle(objdetailscollections.orientation) == 90f)
                                                {
                                                    NewImg.SetAbsolutePosition(Xcoordinate, (TemplatePageheight / 2 - NewImg.Width / 2));
                                                }
                                                else if (Convert.ToSingle(objdetailscollections.orientation) == 180f)
                                                {
                                                    NewImg.SetAbsolutePosition((TemplatePageWidth / 2 - NewImg.Width / 2), (YTextCoordinate));
                                                }
                                                else if (Convert.ToSingle(objdetailscollections.orientation) == 270f)
                                                {
                                                    NewImg.SetAbsolutePosition(Xcoordinate, (TemplatePageheight / 2 - NewImg.Width / 2));
                                                }
                                                else
                                                {
                                                    NewImg.SetAbsolutePosition(Xcoordinate, YTextCoordinate);
                                                }
                                            }
                                            else
                                            {
                                                NewImg.SetAbsolutePosition(Xcoordinate, (YTextCoordinate));
                                            }
                                            // A blank orientation means 0°.
                                            NewImg.RotationDegrees = objdetailscollections.orientation != "" ? Convert.ToSingle(objdetailscollections.orientation) : 0f;
                                            cb.AddImage(NewImg);
                                        }
                                    }
                                    catch (Exception ex)
                                    {

                                    }

                                }
                                else if (objdetailscollections.barcodetype.ToString().ToLower() == "code39")
                                {
                                    // Code 39 follows the code128 branch for token handling; only
                                    // the bar object and its text settings differ.
                                    iTextSharp.text.pdf.Barcode39 barCode = new iTextSharp.text.pdf.Barcode39();
                                    // Code is reassigned on each order-line pass, so the last
                                    // line's value is drawn.
                                    for (int j = 0; j < objdatasource.Count; j++)
                                    {
                                        // A fresh builder per order line, so lines are not joined.
                                        StringBuilder lsbdatasource = new StringBuilder();
                                        if (!string.IsNullOrEmpty(objdetailscollections.delimiter))
                                        {
                                            output = new System.Collections.Generic.List<string>();
                                            int ival = 0;
                                            string delimiter1 = objdetailscollections.delimiter;
                                            // The delimiter is mapped to "~" before splitting, so
                                            // a "~" in datasource also splits.
                                            string querydatasource = objdetailscollections.datasource.Replace(objdetailscollections.delimiter, "~");

                                            output = querydatasource.Split(new char[] { '~' }).ToList();
                                            foreach (var item in output)
                                            {
                                                // A name that is not a property makes GetValue throw
                                                // and moves the token to the catch.
                                                PropertyInfo propertyname = objtype.GetProperty(item.ToString().Replace(Environment.NewLine, string.Empty).Trim());
                                                try
                                                {
                                                    if (item.ToString().ToLower() == "static")
                                                    {
                                                        // "static" prints testdata.
                                                        stringValue = objdetailscollections.testdata.ToString();
                                                    }
                                                    else if (item.ToString().ToLower() == "Static1".ToLower())
                                                    {
                                                        // Static1 takes the ival-th '∬'-labelled piece of
                                                        // datasourcetext.
                                                        string multidelimiter1 = objdetailscollections.datasourcetext.Replace(objdetailscollections.delimiter, "~");
                                                        List<string> output1 = multidelimiter1.Split(new char[] { '~' }).ToList();
                                                        int icheck = 0;
                                                        foreach (string inneritem in output1)
                                                        {
                                                            string[] Splitvalue = inneritem.Split('∬');
                                                            if (Splitvalue.Length > 1)
                                                            {
                                                                if (icheck == ival)
                                                                {
                                                                    stringValue = Splitvalue[1];
                                                                    ival++;
                                                                    break;
                                                                }
                                                                else
                                                                {
                                                                    icheck++;
                                                                }
                                                            }
                                                        }
                                                    }
                                                    else if (item.ToString().ToLower() == "TimeStamp".ToLower())
                                                    {
                                                        DateTime dtnow = DateTime.Now;
                                                        // Current time in the ModGlobal.TimeStamp format.
                                                        stringValue = dtnow.ToString(ModGlobal.TimeStamp);
                                                    }
                                                    else if (item.ToString().ToLower() == "DateStamp".ToLower())
                                                    {
                                                        DateTime dtnow = DateTime.Now;
                                                        // Today moved by ModGlobal.DateShift days.
                                                        dtnow = dtnow.AddDays(ModGlobal.DateShift);
                                                        stringValue = dtnow.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                    }
                                                    else if (item.ToString().ToLower() == "itemincrement")
                                                    {
                                                        // Number of the current copy.
                                                        stringValue = i.ToString();
                                                    }
                                                    else if (item.ToString().ToLower() == "Item Name/Number".ToLower() && objconfigXml.GetLabelConfigSettings("SubItemOfBarcode") == "1" && !string.IsNullOrEmpty(((clsPurchaseOrderLine)objdatasource[j]).SubItemOf))
                                                    {
                                                        // Combined item of line j under the SubItemOfBarcode
                                                        // rule.
                                                        stringValue = ((clsPurchaseOrderLine)objdatasource[j]).purchaseordercombineItem.ToString();
                                                    }
                                                    else
                                                    {
                                                        // Property of line j read by reflection.
                                                        stringValue = propertyname.GetValue(((clsPurchaseOrderLine)objdatasource[j]), null);
                                                    }
                                                }
                                                catch (Exception ex)
                                                {
                                                    // Fallback: the token's key, then the whole
                                                    // datasource string, else empty.
                                                    stringValue = string.Empty;
                                                    try
                                                    {
                                                        string glabeldatasource_path = string.Empty;
                                                        if (lobjDataExtension.ContainsKey(item.Trim().ToUpper()))
                                                        {
                                                            lobjDataExtension.TryGetValue(item.Trim().ToUpper(), out glabeldatasource_path);
                                                            stringValue = glabeldatasource_path;
                                                        }
                                                        else if (lobjDataExtension.ContainsKey(objdetailscollections.datasource.Trim().ToUpper()))
                                                        {
                                                            lobjDataExtension.TryGetValue(objdetailscollections.datasource.Trim().ToUpper(), out glabeldatasource_path);
                                                            stringValue = glabeldatasource_path;
                                                        }
                                                        else
                                                        {
                                                            stringValue = string.Empty;
                                                        }
                                                    }
                                                    catch (Exception ex1)
                                                    {
                                                        stringValue = string.Empty;
                                                    }
                                                }
                                                // Non-empty values are appended, each followed by
                                                // the delimiter.
                                                if (!string.IsNullOrEmpty(Convert.ToString(stringValue)))
                                                {
                                                    lsbdatasource.Append(stringValue);
                                                    lsbdatasource.Append(delimiter1);
                                                }
                                            }
                                            if (lsbdatasource.Length != 0)
                                            {
                                                // The trailing delimiter is cut off, and the "∬∬"
                                                // and "--" replacements follow.
                                                stringValue = lsbdatasource.ToString().Remove(lsbdatasource.Length - (objdetailscollections.delimiter.Length), (objdetailscollections.delimiter.Length));
                                                stringValue = stringValue.ToString().Replace("∬∬", "");
                                                stringValue = stringValue.ToString().Replace("--", " ");
                                            }

                                        }
                                        else
                                        {
                                            // Single token taken from datasourcetext.
                                            PropertyInfo propertyname = objtype.GetProperty(objdetailscollections.datasourcetext.ToString().Replace(Environment.NewLine, string.Empty).Trim());
                                            try
                                            {
                                                if (objdetailscollections.datasourcetext.ToString().ToLower() == "static")
                                                {
                                                    stringValue = objdetailscollections.testdata.ToString();
                                                }
                                                else if (objdetailscollections.datasourcetext.ToString().ToLower() == "TimeStamp".ToLower())
                                                {
                                                    DateTime dtnow = DateTime.Now;
                                                    stringValue = dtnow.ToString(ModGlobal.TimeStamp);
                                                }
                                                else if (objdetailscollections.datasourcetext.ToString().ToLower() == "DateStamp".ToLower())
                                                {
                                                    DateTime dtnow = DateTime.Now;
                                                    dtnow = dtnow.AddDays(ModGlobal.DateShift);
                                                    stringValue = dtnow.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                }
                                                else if (objdetailscollections.datasourcetext.ToString().ToLower() == "itemincrement")
                                                {
                                                    stringValue = i.ToString();
                                                }
                                                else if (objdetailscollections.datasourcetext.ToLower() == "salesprice")
                                                {
                                                    // salesprice is shown with two decimals when
                                                    // numeric.
                                                    stringValue = propertyname.GetValue(((clsPurchaseOrderLine)objdatasource[j]), null);
                                                    bool isNumeric = Double.TryParse(stringValue.ToString(), out dVal);
                                                    if (isNumeric)
                                                    {
                                                        stringValue = Convert.ToDouble(stringValue.ToString()).ToString("N2");

                                                    }
                                                    else
                                                    {
                                                        stringValue = stringValue.ToString();
                                                    }

                                                }
                                                else if (objdetailscollections.datasourcetext.ToString().ToLower() == "PurchaseOrderLineItemRefFullName".ToLower() && objconfigXml.GetLabelConfigSettings("SubItemOfBarcode") == "1" && !string.IsNullOrEmpty(((clsPurchaseOrderLine)objdatasource[j]).SubItemOf))
                                                {
                                                    stringValue = ((clsPurchaseOrderLine)objdatasource[j]).purchaseordercombineItem.ToString();
                                                }
                                                else
                                                {
                                                    // Any other property name is read from line j.
                                                    stringValue = propertyname.GetValue(((clsPurchaseOrderLine)objdatasource[j]), null);
                                                }
                                            }

                                            catch (Exception ex)
                                            {
                                                // Fallback: datasourcetext key, then datasource key,
                                                // else empty.
                                                stringValue = string.Empty;
                                                try
                                                {
                                                    string glabeldatasource_path = string.Empty;
                                                    if (lobjDataExtension.ContainsKey(objdetailscollections.datasourcetext.Trim().ToUpper()))
                                                    {
                                                        lobjDataExtension.TryGetValue(objdetailscollections.datasourcetext.Trim().ToUpper(), out glabeldatasource_path);
                                                        stringValue = glabeldatasource_path;
                                                    }
                                                    else if (lobjDataExtension.ContainsKey(objdetailscollections.datasource.Trim().ToUpper()))
                                                    {
                                                        lobjDataExtension.TryGetValue(objdetailscollections.datasource.Trim().ToUpper(), out glabeldatasource_path);
                                                        stringValue = glabeldatasource_path;
                                                    }
                                                    else
                                                    {
                                                        stringValue = string.Empty;
                                                    }
                                                }
                                                catch (Exception ex1)
                                                {
                                                    stringValue = string.Empty;
                                                }
                                            }
                                        }
                                        // A salesprice from any source is reformatted with two
                                        // decimals when it is numeric.
                                        if (objdetailscollections.datasourcetext.ToLower() == "salesprice" && stringValue != null)
                                        {
                                            bool isNumeric = Double.TryParse(stringValue.ToString(), out dVal);
                                            if (isNumeric)
                                            {
                                                barCode.Code = Convert.ToDouble(stringValue.ToString()).ToString("N2");
                                            }
                                            else
                                            {
                                                barCode.Code = stringValue != null ? stringValue.ToString() : string.Empty;
                                            }
                                        }
                                        else
                                        {
                                            barCode.Code = stringValue != null ? stringValue.ToString() : string.Empty;
                                        }
                                    }
                                    // Extended makes iText encode characters outside the basic
                                    // Code 39 set as character pairs. No checksum settings are
                                    // changed in this branch.
                                    barCode.StartStopText = false;
                                    barCode.Extended = true;

                                    try
                                    {
                                        // An empty value draws nothing.
                                        if (barCode.Code != null && barCode.Code != string.Empty)
                                        {
                                            // The text is hidden when fontsize is blank or 0, or
                                            // when barcharvisible is false.
                                            if ((fontSize == 0) || !Convert.ToBoolean(objdetailscollections.barcharvisible))
                                            {
                                                barCode.Font = null;
                                            }
                                            else
                                            {
                                                // DataCharView 0 puts the text above the bars using
                                                // integer fontSize / 4; any other value puts it
                                                // below at fontSize.
                                                if (Convert.ToInt32(objdetailscollections.DataCharView) == 0)//Up
                                                {
                                                    barCode.Baseline = Convert.ToSingle((Convert.ToInt32(fontSize) / 4) * -1);
                                                }
                                                else//down
                                                {
                                                    barCode.Baseline = Convert.ToSingle(fontSize);
                                                }

                                                // DataCharAlign 0, 1 and 2 are left, centre and
                                                // right; anything else centres the text.
                                                switch (Convert.ToInt32(objdetailscollections.DataCharAlign))
                                                {
                                                    case 0:
                                                        barCode.TextAlignment = Element.ALIGN_LEFT;
                                                        break;
                                                    case 1:
                                                        barCode.TextAlignment = Element.ALIGN_CENTER;
                                                        break;
                                                    case 2:
                                                        barCode.TextAlignment = Element.ALIGN_RIGHT;
                                                        break;
                                                    default:
                                                        barCode.TextAlignment = Element.ALIGN_CENTER;
                                                        break;
                                                }

                                                // Helvetica, not embedded, at the template's font
                                                // size.
                                                barCode.Font = BaseFont.CreateFont("Helvetica", "Cp1252", false);
                                                barCode.Size = fontSize;
                                            }
                                            // Narrowest bar width from the raw imgwidth.
                                            barCode.X = Convert.ToSingle(objdetailscollections.imgwidth);
                                            iTextSharp.text.Image NewImg = barCode.CreateImageWithBarcode(cb, BaseColor.BLACK, BaseColor.BLACK);

                                            // Height stretched to the scaled imgheight.
                                            NewImg.ScaleAbsolute(NewImg.Width, (float)ImgHeight);
                                            // LabelAlign "1" centring, with the same angle rules
                                            // as the other barcodes.
                                            if (objdetailscollections.LabelAlign == "1")
                                            {
                                                if (Convert.ToSingle(objdetailscollections.orientation) == 0f)
                                                {
                                                    NewImg.SetAbsolutePosition((TemplatePageWidth / 2 - NewImg.Width / 2), (YTextCoordinate));
                                                }
                                                else if (Convert.ToSingle(objdetailscollections.orientation) == 90f)
                                                {
                                                    NewImg.SetAbsolutePosition(Xcoordinate, (TemplatePageheight / 2 - NewImg.Width / 2));
                                                }
                                                else if (Convert.ToSingle(objdetailscollections.orientation) == 180f)
                                                {
                                                    NewImg.SetAbsolutePosition((TemplatePageWidth / 2 - NewImg.Width / 2), (YTextCoordinate));
                                                }
                                                else if (Convert.ToSingle(objdetailscollections.orientation) == 270f)
                                                {
                                                    NewImg.SetAbsolutePosition(Xcoordinate, (TemplatePageheight / 2 - NewImg.Width / 2));
                                                }
                                                else
                                                {
                                                    NewImg.SetAbsolutePosition(Xcoordinate, YTextCoordinate);
                                                }
                                            }
                                            else
                                            {
                                                NewImg.SetAbsolutePosition(Xcoordinate, (YTextCoordinate));
                                            }

                                            // A blank orientation means 0°.
                                            NewImg.RotationDegrees = objdetailscollections.orientation != "" ? Convert.ToSingle(objdetailscollections.orientation) : 0f;
                                            cb.AddImage(NewImg);
                                        }
                                    }
                                    catch (Exception ex)
                                    {

                                    }
                                }
                            }
                            else
                            {

                                // Both flags start false for each text field and, once set inside
                                // the order-line loop, stay set for the rest of that field. Only
                                // when both are true, and the value contains "\n", does the
                                // newline layout run.
                                bool finduppercase = false;
                                bool bypasscheck = false;
                                string strfonttype = "Helvetica";
                                string CurrfontType = objdetailscollections.FontType;
                                BaseColor strfontcolor = BaseColor.BLACK;
                                string Currfontcolor = objdetailscollections.FontColor;
                                // FontType codes 0–13 select one of the standard PDF fonts, so
                                // nothing has to be embedded. A blank or unknown code falls back
                                // to Helvetica.
                                switch (CurrfontType)
                                {
                                    case "0":
                                        strfonttype = "Helvetica";
                                        break;
                                    case "1":
                                        strfonttype = "Helvetica-Bold";
                                        break;
                                    case "2":
                                        strfonttype = "Helvetica-BoldOblique";
                                        break;
                                    case "3":
                                        strfonttype = "Helvetica-Oblique";
                                        break;
                                    case "4":
                                        strfonttype = "Courier";
                                        break;
                                    case "5":
                                        strfonttype = "Courier-Bold";
                                        break;
                                    case "6":
                                        strfonttype = "Courier-BoldOblique";
                                        break;
                                    case "7":
                                        strfonttype = "Courier-Oblique";
                                        break;
                                    case "8":
                                        strfonttype = "Times-Roman";
                                        break;
                                    case "9":
                                        strfonttype = "Times-Bold";
                                        break;
                                    case "10":
                                        strfonttype = "Times-BoldItalic";
                                        break;
                                    case "11":
                                        strfonttype = "Times-Italic";
                                        break;
                                    case "12":
                                        strfonttype = "Symbol";
                                        break;
                                    case "13":
                                        strfonttype = "ZapfDingbats";
                                        break;
                                    default:
                                        strfonttype = "Helvetica";
                                        break;
                                }
                                // FontColor codes 0–12 select an iText colour; any other value
                                // gives black.
                                switch (Currfontcolor)
                                {
                                    case "0":
                                        strfontcolor = BaseColor.BLACK;
                                        break;
                                    case "1":
                                        strfontcolor = BaseColor.GREEN;
                                        break;
                                    case "2":
                                        strfontcolor = BaseColor.WHITE;
                                        break;
                                    case "3":
                                        strfontcolor = BaseColor.MAGENTA;
                                        break;
                                    case "4":
                                        strfontcolor = BaseColor.PINK;
                                        break;
                                    case "5":
                                        strfontcolor = BaseColor.GRAY;
                                        break;
                                    case "6":
                                        strfontcolor = BaseColor.BLUE;
                                        break;
                                    case "7":
                                        strfontcolor = BaseColor.CYAN;
                                        break;
                                    case "8":
                                        strfontcolor = BaseColor.DARK_GRAY;
                                        break;
                                    case "9":
                                        strfontcolor = BaseColor.LIGHT_GRAY;
                                        break;
                                    case "10":
                                        strfontcolor = BaseColor.ORANGE;
                                        break;
                                    case "11":
                                        strfontcolor = BaseColor.RED;
                                        break;
                                    case "12":
                                        strfontcolor = BaseColor.YELLOW;
                                        break;
                                    default:
                                        strfontcolor = BaseColor.BLACK;
                                        break;
                                }

                                // The fill colour applies to all text this field draws. iText
                                // refuses to show text until a font and size are set, so
                                // SetFontAndSize must stay ahead of every ShowTextAligned call.
                                cb.SetColorFill(strfontcolor);
                                cb.BeginText();
                                // FontFactory resolves the standard font name to its BaseFont,
                                // which is used at the field's font size.
                                cb.SetFontAndSize(FontFactory.GetFont(strfonttype).BaseFont, fontSize);
                                // ShowTextAligned sets its own position for each string, so this
                                // text matrix only fixes a starting point.
                                cb.SetTextMatrix(Xcoordinate, YTextCoordinate);
                                // Text is drawn for every order line at the same base position, so
                                // with several lines their values overprint. The exception is the
                                // newline layout, where the shifted coordinates move the next
                                // line's text further.
                                for (int j = 0; j < objdatasource.Count; j++)
                                {
                                    StringBuilder lsbdatasource = new StringBuilder();
                                    // A non-empty delimiter means datasource lists several tokens,
                                    // which are joined with that delimiter.
                                    if (!string.IsNullOrEmpty(objdetailscollections.delimiter))
                                    {
                                        output = new System.Collections.Generic.List<string>();
                                        int ival = 0;
                                        string delimiter1 = objdetailscollections.delimiter;
                                        string querydatasource = objdetailscollections.datasource.Replace(objdetailscollections.delimiter, "~");

                                        // The delimiter is mapped to "~", and the text is split on
                                        // "~".
                                        output = querydatasource.Split(new char[] { '~' }).ToList();
                                        foreach (var item in output)
                                        {
                                            // A token that is not a property name leaves this
                                            // null, and its GetValue call throws into the lookup.
                                            PropertyInfo propertyname = objtype.GetProperty(item.ToString().Replace(Environment.NewLine, string.Empty).Trim());
                                            try
                                            {
                                                if (item.ToString().ToLower() == "static")
                                                {
                                                    // "static" prints the template's testdata.
                                                    stringValue = objdetailscollections.testdata.ToString();
                                                }
                                                else if (item.ToString().ToLower() == "Static1".ToLower())
                                                {
                                                    // Static1 takes the ival-th '∬'-labelled piece of
                                                    // datasourcetext, as in the barcode branches.
                                                    string multidelimiter1 = objdetailscollections.datasourcetext.Replace(objdetailscollections.delimiter, "~");
                                                    List<string> output1 = multidelimiter1.Split(new char[] { '~' }).ToList();
                                                    int icheck = 0;
                                                    foreach (string inneritem in output1)
                                                    {
                                                        string[] Splitvalue = inneritem.Split('∬');
                                                        if (Splitvalue.Length > 1)
                                                        {
                                                            if (icheck == ival)
                                                            {
                                                                stringValue = Splitvalue[1];
                                                                ival++;
                                                                break;
                                                            }
                                                            else
                                                            {
                                                                icheck++;
                                                            }
                                                        }
                                                    }
                                                }
                                                else if (item.ToString().ToLower() == "TimeStamp".ToLower())
                                                {
                                                    DateTime dtnow = DateTime.Now;
                                                    // Current time in the ModGlobal.TimeStamp format.
                                                    stringValue = dtnow.ToString(ModGlobal.TimeStamp);
                                                }
                                                else if (item.ToString().ToLower() == "DateStamp".ToLower())
                                                {
                                                    DateTime dtnow = DateTime.Now;
                                                    // Today moved by ModGlobal.DateShift days, in the
                                                    // ModGlobal.DataStamp format.
                                                    dtnow = dtnow.AddDays(ModGlobal.DateShift);
                                                    stringValue = dtnow.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                }
                                                else if (item.ToString().ToLower() == "itemincrement")
                                                {
                                                    // Here the counter is stored as a number rather than
                                                    // text. Convert.ToString and ToString later give the
                                                    // same digits.
                                                    stringValue = i;
                                                }
                                                else if (item.ToString() == "PurchaseOrderLineDesc" && editDesc != null)
                                                {
                                                    // editDesc replaces the line description only when
                                                    // the token is exactly "PurchaseOrderLineDesc" with
                                                    // that casing; other casings fall to the next branch
                                                    // and read the order line. When trimTextValue is
                                                    // set, the text is cut at that marker.
                                                    if (objdetailscollections.trimTextValue != null && objdetailscollections.trimTextValue != "")
                                                    {
                                                        string trimValue1 = objdetailscollections.trimTextValue;
                                                        string trimValue2 = objdetailscollections.trimTextValue1 != null ? objdetailscollections.trimTextValue1 : "";
                                                        string trimselection = objdetailscollections.trimSelection;
                                                        string[] trim1 = { trimValue1 };
                                                        string[] Trim1;
                                                        // The split uses the whole marker string. trimafter
                                                        // keeps the part between the first and second
                                                        // occurrence, and trimbefore keeps the part before
                                                        // the first. "Blue | Large | XL" with marker " | "
                                                        // gives "Large" or "Blue"; any other trimSelection
                                                        // keeps the whole text.
                                                        Trim1 = editDesc.ToString().Split(trim1, StringSplitOptions.None);
                                                        if (Trim1.Count() > 1)
                                                        {
                                                            if (trimselection == "trimafter")
                                                            {
                                                                stringValue = Trim1[1].ToString();
                                                            }
                                                            else if (trimselection == "trimbefore")
                                                            {
                                                                stringValue = Trim1[0].ToString();
                                                            }
                                                            else
                                                            {
                                                                stringValue = editDesc.ToString();
                                                            }
                                                        }
                                                        else if (trimValue2 != "")
                                                        {
                                                            // The second marker is tried only when the first one
                                                            // is absent, with the same trimafter and trimbefore
                                                            // rules. When neither marker is found, the text is
                                                            // kept whole.
                                                            string[] trim2 = { trimValue2 };
                                                            string[] Trim2;
                                                            Trim2 = editDesc.ToString().Split(trim2, StringSplitOptions.None);
                                                            if (Trim2.Count() > 1)
                                                            {
                                                                if (trimselection == "trimafter")
                                                                {
                                                                    stringValue = Trim2[1].ToString();
                                                                }
                                                                else if (trimselection == "trimbefore")
                                                                {
                                                                    stringValue = Trim2[0].ToString();
                                                                }
                                                                else
                                                                {
                                                                    stringValue = editDesc.ToString();
                                                                }
                                                            }
                                                            else
                                                            {
                                                                stringValue = editDesc.ToString();
                                                            }
                                                        }
                                                        else
                                                        {
                                                            stringValue = editDesc.ToString();
                                                        }
                                                    }
                                                    else
                                                    {
                                                        stringValue = editDesc.ToString();
                                                    }
                                                }
                                                else if (item.ToString().ToLower() == "PurchaseOrderLineDesc".ToLower())
                                                {
                                                    // The same two-marker trimming is applied to the
                                                    // order line's own description, which is read by
                                                    // reflection.
                                                    object getString = propertyname.GetValue(((clsPurchaseOrderLine)objdatasource[j]), null);
                                                    if (objdetailscollections.trimTextValue != null && objdetailscollections.trimTextValue != "")
                                                    {
                                                        string trimValue1 = objdetailscollections.trimTextValue;
                                                        string trimValue2 = objdetailscollections.trimTextValue1 != null ? objdetailscollections.trimTextValue1 : "";
                                                        string trimselection = objdetailscollections.trimSelection;
                                                        string[] trim1 = { trimValue1 };
                                                        string[] Trim1;
                                                        // A null description prints as an empty string; a
                                                        // description with no marker is kept whole.
                                                        if (getString != null && getString != (object)"")
                                                        {
                                                            Trim1 = getString.ToString().Split(trim1, StringSplitOptions.None);
                                                            if (Trim1.Count() > 1)
                                                            {
                                                                if (trimselection == "trimafter")
                                                                {
                                                                    stringValue = Trim1[1].ToString();
                                                                }
                                                                else if (trimselection == "trimbefore")
                                                                {
                                                                    stringValue = Trim1[0].ToString();
                                                                }
                                                                else
                                                                {
                                                                    stringValue = getString.ToString();
                                                                }
                                                            }
                                                            else if (trimValue2 != "")
                                                            {
                                                                string[] trim2 = { trimValue2 };
                                                                string[] Trim2;
                                                                Trim2 = getString.ToString().Split(trim2, StringSplitOptions.None);
                                                                if (Trim2.Count() > 1)
                                                                {
                                                                    if (trimselection == "trimafter")
                                                                    {
                                                                        stringValue = Trim2[1].ToString();
                                                                    }
                                                                    else if (trimselection == "trimbefore")
                                                                    {
                                                                        stringValue = Trim2[0].ToString();
                                                                    }
                                                                    else
                                                                    {
                                                                        stringValue = getString.ToString();
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    stringValue = getString.ToString();
                                                                }
                                                            }
                                                            else
                                                            {
                                                                stringValue = getString.ToString();
                                                            }
                                                        }
                                                        else
                                                        {
                                                            stringValue = "";
                                                        }

                                                    }
                                                    else
                                                    {
                                                        // When no marker is configured the whole description
                                                        // is used. A null description throws here and goes
                                                        // to the lookup in the catch.
                                                        stringValue = getString.ToString();
                                                    }
                                                }
                                                else if (item.ToString().ToLower() == "PrintLblQty".ToLower())
                                                {
                                                    // PrintLblQty prints poqty, the number of copies
                                                    // requested, and it is the same on every page.
                                                    stringValue = Convert.ToInt32(poqty);
                                                }
                                                else if (item.ToString().ToLower() == "SalesDesc".ToLower())
                                                {
                                                    // SalesDesc uses the same two-marker trimming as the
                                                    // description.
                                                    object getString = propertyname.GetValue(((clsPurchaseOrderLine)objdatasource[j]), null);
                                                    if (objdetailscollections.trimTextValue != null && objdetailscollections.trimTextValue != "")
                                                    {
                                                        string trimValue1 = objdetailscollections.trimTextValue;
                                                        string trimValue2 = objdetailscollections.trimTextValue1 != null ? objdetailscollections.trimTextValue1 : "";
                                                        string trimselection = objdetailscollections.trimSelection;
                                                        string[] trim1 = { trimValue1 };
                                                        string[] Trim1;
                                                        if (getString != null && getString != (object)"")
                                                        {
                                                            Trim1 = getString.ToString().Split(trim1, StringSplitOptions.None);
                                                            if (Trim1.Count() > 1)
                                                            {
                                                                if (trimselection == "trimafter")
                                                                {
                                                                    stringValue = Trim1[1].ToString();
                                                                }
                                                                else if (trimselection == "trimbefore")
                                                                {
                                                                    stringValue = Trim1[0].ToString();
                                                                }
                                                                else
                                                                {
                                                                    stringValue = getString.ToString();
                                                                }
                                                            }
                                                            else if (trimValue2 != "")
                                                            {
                                                                string[] trim2 = { trimValue2 };
                                                                string[] Trim2;
                                                                Trim2 = getString.ToString().Split(trim2, StringSplitOptions.None);
                                                                if (Trim2.Count() > 1)
                                                                {
                                                                    if (trimselection == "trimafter")
                                                                    {
                                                                        stringValue = Trim2[1].ToString();
                                                                    }
                                                                    else if (trimselection == "trimbefore")
                                                                    {
                                                                        stringValue = Trim2[0].ToString();
                                                                    }
                                                                    else
                                                                    {
                                                                        stringValue = getString.ToString();
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    stringValue = getString.ToString();
                                                                }
                                                            }
                                                            else
                                                            {
                                                                stringValue = getString.ToString();
                                                            }
                                                        }
                                                        else
                                                        {
                                                            stringValue = "";
                                                        }
                                                    }
                                                    else
                                                    {
                                                        stringValue = getString.ToString();
                                                    }

                                                }
                                                else
                                                {
                                                    // Any other token is a property of line j.
                                                    stringValue = propertyname.GetValue(((clsPurchaseOrderLine)objdatasource[j]), null);
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                // Lookup order on failure: the token's own key, then
                                                // the whole datasource string, else empty.
                                                stringValue = string.Empty;
                                                try
                                                {
                                                    string glabeldatasource_path = string.Empty;
                                                    if (lobjDataExtension.ContainsKey(item.Trim().ToUpper()))
                                                    {
                                                        lobjDataExtension.TryGetValue(item.Trim().ToUpper(), out glabeldatasource_path);
                                                        stringValue = glabeldatasource_path;
                                                    }
                                                    else if (lobjDataExtension.ContainsKey(objdetailscollections.datasource.Trim().ToUpper()))
                                                    {
                                                        lobjDataExtension.TryGetValue(objdetailscollections.datasource.Trim().ToUpper(), out glabeldatasource_path);
                                                        stringValue = glabeldatasource_path;
                                                    }
                                                    else
                                                    {
                                                        stringValue = string.Empty;
                                                    }
                                                }
                                                catch (Exception ex1)
                                                {
                                                    stringValue = string.Empty;
                                                }
                                            }
                                            // Non-empty values are appended, each followed by the
                                            // delimiter.
                                            if (!string.IsNullOrEmpty(Convert.ToString(stringValue)))
                                            {
                                                lsbdatasource.Append(stringValue);
                                                lsbdatasource.Append(delimiter1);
                                            }
                                        }
                                        if (lsbdatasource.Length != 0)
                                        {
                                            // The trailing delimiter is removed, then "∬∬" is
                                            // deleted and "--" becomes a space.
                                            stringValue = lsbdatasource.ToString().Remove(lsbdatasource.Length - (objdetailscollections.delimiter.Length), (objdetailscollections.delimiter.Length));
                                            stringValue = stringValue.ToString().Replace("∬∬", "");
                                            stringValue = stringValue.ToString().Replace("--", " ");
                                        }

                                    }
                                    else
                                    {
                                        // Without a delimiter, datasourcetext is the single token.
                                        PropertyInfo propertyname = objtype.GetProperty(objdetailscollections.datasourcetext.ToString().Replace(Environment.NewLine, string.Empty).Trim());
                                        try
                                        {
                                            if (objdetailscollections.datasourcetext.ToString().ToLower() == "static")
                                            {
                                                // "static" prints testdata.
                                                stringValue = objdetailscollections.testdata.ToString();
                                            }
                                            else if (objdetailscollections.datasourcetext.ToString().ToLower() == "TimeStamp".ToLower())
                                            {
                                                DateTime dtnow = DateTime.Now;
                                                // Current time in the ModGlobal.TimeStamp format.
                                                stringValue = dtnow.ToString(ModGlobal.TimeStamp);
                                            }
                                            else if (objdetailscollections.datasourcetext.ToString().ToLower() == "DateStamp".ToLower())
                                            {
                                                DateTime dtnow = DateTime.Now;
                                                // Today moved by ModGlobal.DateShift days.
                                                dtnow = dtnow.AddDays(ModGlobal.DateShift);
                                                stringValue = dtnow.ToString(Convert.ToString(ModGlobal.DataStamp));
                                            }
                                            else if (objdetailscollections.datasourcetext.ToString().ToLower() == "itemincrement")
                                            {
                                                // Copy number, stored as a number.
                                                stringValue = i;
                                            }
                                            else if (objdetailscollections.datasourcetext.ToString() == "PurchaseOrderLineDesc" && editDesc != null)
                                            {
                                                // editDesc is trimmed with the configured markers,
                                                // exactly as in the delimited path.
                                                if (objdetailscollections.trimTextValue != null && objdetailscollections.trimTextValue != "")
                                                {
                                                    string trimValue1 = objdetailscollections.trimTextValue;
                                                    string trimValue2 = objdetailscollections.trimTextValue1 != null ? objdetailscollections.trimTextValue1 : "";
                                                    string trimselection = objdetailscollections.trimSelection;
                                                    string[] trim1 = { trimValue1 };
                                                    string[] Trim1;
                                                    // The first marker is tried first: trimafter keeps
                                                    // the text after it, up to any second occurrence.
                                                    Trim1 = editDesc.ToString().Split(trim1, StringSplitOptions.None);
                                                    if (Trim1.Count() > 1)
                                                    {
                                                        if (trimselection == "trimafter")
                                                        {
                                                            stringValue = Trim1[1].ToString();
                                                        }
                                                        else if (trimselection == "trimbefore")
                                                        {
                                                            stringValue = Trim1[0].ToString();
                                                        }
                                                        else
                                                        {
                                                            stringValue = editDesc.ToString();
                                                        }
                                                    }
                                                    else if (trimValue2 != "")
                                                    {
                                                        // The second marker is used only when the first is
                                                        // not found.
                                                        string[] trim2 = { trimValue2 };
                                                        string[] Trim2;
                                                        Trim2 = editDesc.ToString().Split(trim2, StringSplitOptions.None);
                                                        if (Trim2.Count() > 1)
                                                        {
                                                            if (trimselection == "trimafter")
                                                            {
                                                                stringValue = Trim2[1].ToString();
                                                            }
                                                            else if (trimselection == "trimbefore")
                                                            {
                                                                stringValue = Trim2[0].ToString();
                                                            }
                                                            else
                                                            {
                                                                stringValue = editDesc.ToString();
                                                            }
                                                        }
                                                        else
                                                        {
                                                            stringValue = editDesc.ToString();
                                                        }
                                                    }
                                                    else
                                                    {
                                                        stringValue = editDesc.ToString();
                                                    }
                                                }
                                                else
                                                {
                                                    stringValue = editDesc.ToString();
                                                }
                                            }
                                            else if (objdetailscollections.datasourcetext.ToString().ToLower() == "PurchaseOrderLineDesc".ToLower())
                                            {
                                                // The order line's description is trimmed with the
                                                // same markers.
                                                object getString = propertyname.GetValue(((clsPurchaseOrderLine)objdatasource[j]), null);
                                                if (objdetailscollections.trimTextValue != null && objdetailscollections.trimTextValue != "")
                                                {
                                                    string trimValue1 = objdetailscollections.trimTextValue;
                                                    string trimValue2 = objdetailscollections.trimTextValue1 != null ? objdetailscollections.trimTextValue1 : "";
                                                    string trimselection = objdetailscollections.trimSelection;
                                                    string[] trim1 = { trimValue1 };
                                                    string[] Trim1;
                                                    // A null description prints as empty.
                                                    if (getString != null && getString != (object)"")
                                                    {
                                                        Trim1 = getString.ToString().Split(trim1, StringSplitOptions.None);
                                                        if (Trim1.Count() > 1)
                                                        {
                                                            if (trimselection == "trimafter")
                                                            {
                                                                stringValue = Trim1[1].ToString();
                                                            }
                                                            else if (trimselection == "trimbefore")
                                                            {
                                                                stringValue = Trim1[0].ToString();
                                                            }
                                                            else
                                                            {
                                                                stringValue = getString.ToString();
                                                            }
                                                        }
                                                        else if (trimValue2 != "")
                                                        {
                                                            string[] trim2 = { trimValue2 };
                                                            string[] Trim2;
                                                            Trim2 = getString.ToString().Split(trim2, StringSplitOptions.None);
                                                            if (Trim2.Count() > 1)
                                                            {
                                                                if (trimselection == "trimafter")
                                                                {
                                                                    stringValue = Trim2[1].ToString();
                                                                }
                                                                else if (trimselection == "trimbefore")
                                                                {
                                                                    stringValue = Trim2[0].ToString();
                                                                }
                                                                else
                                                                {
                                                                    stringValue = getString.ToString();
                                                                }
                                                            }
                                                            else
                                                            {
                                                                stringValue = getString.ToString();
                                                            }
                                                        }
                                                        else
                                                        {
                                                            stringValue = getString.ToString();
                                                        }
                                                    }
                                                    else
                                                    {
                                                        stringValue = "";
                                                    }

                                                }
                                                else
                                                {
                                                    stringValue = getString.ToString();
                                                }
                                            }
                                            else if (objdetailscollections.datasourcetext.ToString().ToLower() == "PrintLblQty".ToLower())
                                            {
                                                // Number of copies requested.
                                                stringValue = Convert.ToInt32(poqty);
                                            }
                                            else if (objdetailscollections.datasourcetext.ToString().ToLower() == "SalesDesc".ToLower())
                                            {
                                                // SalesDesc is trimmed with the same markers.
                                                object getString = propertyname.GetValue(((clsPurchaseOrderLine)objdatasource[j]), null);
                                                if (objdetailscollections.trimTextValue != null && objdetailscollections.trimTextValue != "")
                                                {
                                                    string trimValue1 = objdetailscollections.trimTextValue;
                                                    string trimValue2 = objdetailscollections.trimTextValue1 != null ? objdetailscollections.trimTextValue1 : "";
                                                    string trimselection = objdetailscollections.trimSelection;
                                                    string[] trim1 = { trimValue1 };
                                                    string[] Trim1;
                                                    if (getString != null && getString != (object)"")
                                                    {
                                                        Trim1 = getString.ToString().Split(trim1, StringSplitOptions.None);
                                                        if (Trim1.Count() > 1)
                                                        {
                                                            if (trimselection == "trimafter")
                                                            {
                                                                stringValue = Trim1[1].ToString();
                                                            }
                                                            else if (trimselection == "trimbefore")
                                                            {
                                                                stringValue = Trim1[0].ToString();
                                                            }
                                                            else
                                                            {
                                                                stringValue = getString.ToString();
                                                            }
                                                        }
                                                        else if (trimValue2 != "")
                                                        {
                                                            string[] trim2 = { trimValue2 };
                                                            string[] Trim2;
                                                            Trim2 = getString.ToString().Split(trim2, StringSplitOptions.None);
                                                            if (Trim2.Count() > 1)
                                                            {
                                                                if (trimselection == "trimafter")
                                                                {
                                                                    stringValue = Trim2[1].ToString();
                                                                }
                                                                else if (trimselection == "trimbefore")
                                                                {
                                                                    stringValue = Trim2[0].ToString();
                                                                }
                                                                else
                                                                {
                                                                    stringValue = getString.ToString();
                                                                }
                                                            }
                                                            else
                                                            {
                                                                stringValue = getString.ToString();
                                                            }
                                                        }
                                                        else
                                                        {
                                                            stringValue = getString.ToString();
                                                        }
                                                    }
                                                    else
                                                    {
                                                        stringValue = "";
                                                    }
                                                }
                                                else
                                                {
                                                    stringValue = getString.ToString();
                                                }
                                            }
                                            else if (objdetailscollections.datasourcetext.ToLower() == "salesprice")
                                            {
                                                // salesprice is shown with two decimals when
                                                // numeric; a null value throws into the lookup.
                                                stringValue = propertyname.GetValue(((clsPurchaseOrderLine)objdatasource[j]), null);
                                                bool isNumeric = Double.TryParse(stringValue.ToString(), out dVal);
                                                if (isNumeric)
                                                {
                                                    stringValue = Convert.ToDouble(stringValue.ToString()).ToString("N2");

                                                }
                                                else
                                                {
                                                    stringValue = stringValue.ToString();
                                                }
                                            }
                                            else
                                            {
                                                // Any other property is read from line j.
                                                stringValue = propertyname.GetValue(((clsPurchaseOrderLine)objdatasource[j]), null);
                                            }
                                        }

                                        catch (Exception ex)
                                        {
                                            // Fallback: datasourcetext key, then datasource key,
                                            // else empty.
                                            stringValue = string.Empty;
                                            try
                                            {
                                                string glabeldatasource_path = string.Empty;
                                                if (lobjDataExtension.ContainsKey(objdetailscollections.datasourcetext.Trim().ToUpper()))
                                                {
                                                    lobjDataExtension.TryGetValue(objdetailscollections.datasourcetext.Trim().ToUpper(), out glabeldatasource_path);
                                                    stringValue = glabeldatasource_path;
                                                }
                                                else if (lobjDataExtension.ContainsKey(objdetailscollections.datasource.Trim().ToUpper()))
                                                {
                                                    lobjDataExtension.TryGetValue(objdetailscollections.datasource.Trim().ToUpper(), out glabeldatasource_path);
                                                    stringValue = glabeldatasource_path;
                                                }
                                                else
                                                {
                                                    stringValue = string.Empty;
                                                }
                                            }
                                            catch (Exception ex1)
                                            {
                                                stringValue = string.Empty;
                                            }
                                        }
                                    }
                                    // Any data source whose text contains "desc" in any case, such
                                    // as PurchaseOrderLineDesc or SalesDesc, qualifies for
                                    // newline-based line breaking.
                                    if (objdetailscollections.datasource.ToString().ToLower().Contains("desc") || objdetailscollections.datasourcetext.ToString().ToLower().Contains("desc"))
                                    {
                                        bypasscheck = true;
                                    }
                                    // The LineBreakEnable setting must also be "1" before that
                                    // layout is used.
                                    if (objconfigXml.GetLabelConfigSettings("LineBreakEnable").ToString() == "1")
                                    {
                                        finduppercase = true;
                                    }
                                    // Null becomes empty text, so the ToString calls below cannot
                                    // fail on it.
                                    if (stringValue == null)
                                    {
                                        stringValue = "";
                                    }
                                    // A positive wordwrap wraps the text. Otherwise a qualifying
                                    // description containing "\n" is split at its newlines, a
                                    // positive orientation draws wrapped text with the same
                                    // wordwrap value, and anything else is drawn as one string.
                                    // wordwrap must parse as an integer, or the call fails.
                                    if (Convert.ToInt32(objdetailscollections.wordwrap) > 0 && stringValue != null)
                                    {
                                        // WordWrap returns the wrapped text with lines separated
                                        // by "\r\n", which is split on below.
                                        multiline = WordWrap(stringValue.ToString(), Convert.ToInt32(objdetailscollections.wordwrap), fontSize);
                                        string buffer = string.Empty;
                                        // buffer holds the template's testdata wrapped the same
                                        // way. Only the centring cases measure it, so centring
                                        // follows the sample text rather than the printed value.
                                        buffer = WordWrap(objdetailscollections.testdata.ToString(), Convert.ToInt32(objdetailscollections.wordwrap), fontSize);

                                        const string delimiter = "\r\n";
                                        string[] lines = multiline.Split(new[] { delimiter }, StringSplitOptions.None);
                                        // Each orientation has its own line stepping, and an
                                        // orientation that matches none of the blocks draws
                                        // nothing. A blank orientation throws in Convert.ToSingle,
                                        // which aborts the call.
                                        if (Convert.ToSingle(objdetailscollections.orientation) == 30f)
                                        {

                                            // At 30° each next line moves 5 right and 8 down, so
                                            // the third line sits at (X + 10, Y − 16).
                                            CurrPagewidth = 0f;
                                            CurrPageheight = 0f;
                                            foreach (string inneritem in lines)
                                            {
                                                if (!string.IsNullOrWhiteSpace(inneritem))
                                                {
                                                    // Alignment: a blank textAlign or 3 maps to iText's
                                                    // ALIGN_LEFT (0), while 1 and 2 pass through as
                                                    // centre and right. Blank lines are skipped, but
                                                    // they still advance the offsets.
                                                    cb.ShowTextAligned(string.IsNullOrWhiteSpace(objdetailscollections.textAlign) ? 0 : (Convert.ToInt16(objdetailscollections.textAlign) == 3 ? 0 : Convert.ToInt16(objdetailscollections.textAlign)), inneritem, Xcoordinate + CurrPagewidth, YTextCoordinate - CurrPageheight, objdetailscollections.orientation != "" ? Convert.ToSingle(objdetailscollections.orientation) : 0f);

                                                }
                                                CurrPagewidth += 5f;
                                                CurrPageheight += 8f;

                                            }
                                        }
                                        else if (Convert.ToSingle(objdetailscollections.orientation) == 60f)
                                        {

                                            // At 60° each next line moves 8 right and 6 down.
                                            CurrPagewidth = 0f;
                                            CurrPageheight = 0f;
                                            foreach (string inneritem in lines)
                                            {
                                                if (!string.IsNullOrWhiteSpace(inneritem))
                                                {
                                                    cb.ShowTextAligned(string.IsNullOrWhiteSpace(objdetailscollections.textAlign) ? 0 : (Convert.ToInt16(objdetailscollections.textAlign) == 3 ? 0 : Convert.ToInt16(objdetailscollections.textAlign)), inneritem, Xcoordinate + CurrPagewidth, YTextCoordinate - CurrPageheight, objdetailscollections.orientation != "" ? Convert.ToSingle(objdetailscollections.orientation) : 0f);

                                                }
                                                CurrPagewidth += 8f;
                                                CurrPageheight += 6f;

                                            }
                                        }
                                        else if (Convert.ToSingle(objdetailscollections.orientation) == 90f)
                                        {
                                            // At 90° the lines stand side by side. The first is
                                            // one font size right of X, and each next line is
                                            // another font size further right, so fontsize 10
                                            // gives X + 10, X + 20 and so on. fontsize must be a
                                            // whole number for Convert.ToInt16.
                                            CurrPagewidth = Convert.ToInt16(objdetailscollections.fontsize);
                                            CurrPageheight = 0f;
                                            if (!string.IsNullOrWhiteSpace(objdetailscollections.textAlign))
                                            {
                                                // textAlign 3 centres every line at half the page
                                                // height.
                                                if (Convert.ToInt16(objdetailscollections.textAlign) == 3)
                                                {
                                                    foreach (string inneritem in lines)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(inneritem))
                                                        {
                                                            cb.ShowTextAligned(PdfContentByte.ALIGN_CENTER, inneritem, Xcoordinate + CurrPagewidth, TemplatePageheight / 2, 90);
                                                        }
                                                        CurrPagewidth += Convert.ToInt32(objdetailscollections.fontsize);
                                                        CurrPageheight += 0;

                                                    }
                                                }
                                                else if (!string.IsNullOrWhiteSpace(objdetailscollections.LabelAlign) && Convert.ToInt16(objdetailscollections.LabelAlign) == 1)
                                                {
                                                    // LabelAlign 1 centres the block. The wrapped
                                                    // testdata width is measured with GDI+ on a
                                                    // throwaway form in bold Arial at fontSize, and the
                                                    // lines start at half the page height minus half
                                                    // that width. A width of 81 halves to 40 in integer
                                                    // division, so on a 96-high page the lines start at
                                                    // 8.
                                                    System.Windows.Forms.Form frm = new System.Windows.Forms.Form();
                                                    Graphics graphics = frm.CreateGraphics();
                                                    System.Drawing.Font stringFont = new System.Drawing.Font("Arial", fontSize, System.Drawing.FontStyle.Bold);
                                                    System.Drawing.Size rect = graphics.MeasureString(buffer.ToString(), stringFont).ToSize();
                                                    stringFont.Dispose();
                                                    graphics.Dispose();
                                                    frm.Dispose();
                                                    float txtwidth = rect.Width / 2;
                                                    txtwidth = (TemplatePageheight / 2) - txtwidth;
                                                    foreach (string inneritem in lines)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(inneritem))
                                                        {
                                                            cb.ShowTextAligned(PdfContentByte.ALIGN_LEFT, inneritem, Xcoordinate + CurrPagewidth, txtwidth, 90);
                                                        }
                                                        CurrPagewidth += Convert.ToInt32(objdetailscollections.fontsize);
                                                        CurrPageheight += 0;

                                                    }
                                                }
                                            }
                                            // LabelAlign 0 with textAlign 1 centres on the
                                            // template position instead, at YTextCoordinate plus
                                            // half the measured width.
                                            if (!string.IsNullOrWhiteSpace(objdetailscollections.textAlign) && !string.IsNullOrWhiteSpace(objdetailscollections.LabelAlign) && Convert.ToInt16(objdetailscollections.LabelAlign) == 0 && Convert.ToInt16(objdetailscollections.textAlign) == 1)
                                            {
                                                System.Windows.Forms.Form frm = new System.Windows.Forms.Form();
                                                Graphics graphics = frm.CreateGraphics();
                                                System.Drawing.Font stringFont = new System.Drawing.Font("Arial", fontSize, System.Drawing.FontStyle.Bold);
                                                System.Drawing.Size rect = graphics.MeasureString(buffer.ToString(), stringFont).ToSize();
                                                stringFont.Dispose();
                                                graphics.Dispose();
                                                frm.Dispose();
                                                float txtwidth = rect.Width / 2;
                                                txtwidth = YTextCoordinate + txtwidth;
                                                foreach (string inneritem in lines)
                                                {
                                                    if (!string.IsNullOrWhiteSpace(inneritem))
                                                    {
                                                        cb.ShowTextAligned(PdfContentByte.ALIGN_CENTER, inneritem, Xcoordinate + CurrPagewidth, txtwidth, 90);
                                                    }
                                                    CurrPagewidth += Convert.ToInt32(objdetailscollections.fontsize);
                                                    CurrPageheight += 0;

                                                }
                                            }
                                            // Every other combination uses the template position
                                            // and the textAlign mapping. The conditions of the
                                            // three blocks exclude one another, so at most one of
                                            // them draws the lines.
                                            if (string.IsNullOrWhiteSpace(objdetailscollections.textAlign) || ((Convert.ToInt16(objdetailscollections.textAlign) != 3) && (string.IsNullOrWhiteSpace(objdetailscollections.LabelAlign) || Convert.ToInt16(objdetailscollections.LabelAlign) != 1) && Convert.ToInt16(objdetailscollections.textAlign) != 1))
                                            {
                                                foreach (string inneritem in lines)
                                                {
                                                    if (!string.IsNullOrWhiteSpace(inneritem))
                                                    {
                                                        cb.ShowTextAligned(string.IsNullOrWhiteSpace(objdetailscollections.textAlign) ? 0 : (Convert.ToInt16(objdetailscollections.textAlign) == 3 ? 0 : Convert.ToInt16(objdetailscollections.textAlign)), inneritem, Xcoordinate + CurrPagewidth, YTextCoordinate + CurrPageheight, objdetailscollections.orientation != "" ? Convert.ToSingle(objdetailscollections.orientation) : 0f);

                                                    }
                                                    CurrPagewidth += Convert.ToInt32(objdetailscollections.fontsize);
                                                    CurrPageheight += 0;

                                                }
                                            }
                                        }
                                        else if (Convert.ToSingle(objdetailscollections.orientation) == 180f)
                                        {
                                            // At 180° each line steps down by one font size,
                                            // starting 2 left of X.
                                            CurrPagewidth = -2f;
                                            CurrPageheight = 0f;
                                            if (!string.IsNullOrWhiteSpace(objdetailscollections.textAlign))
                                            {
                                                if (Convert.ToInt16(objdetailscollections.textAlign) == 3)
                                                {
                                                    foreach (string inneritem in lines)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(inneritem))
                                                        {
                                                            // textAlign 3 centres each line at half the page
                                                            // width.
                                                            cb.ShowTextAligned(PdfContentByte.ALIGN_CENTER, inneritem, TemplatePageWidth / 2, YTextCoordinate - CurrPageheight, 180);
                                                        }
                                                        CurrPagewidth += 0;
                                                        CurrPageheight += Convert.ToInt32(objdetailscollections.fontsize);

                                                    }
                                                }
                                                else if (!string.IsNullOrWhiteSpace(objdetailscollections.LabelAlign) && Convert.ToInt16(objdetailscollections.LabelAlign) == 1)
                                                {
                                                    // LabelAlign 1 starts at half the page width plus
                                                    // half the measured width, because at 180° the text
                                                    // runs leftwards from its start point.
                                                    System.Windows.Forms.Form frm = new System.Windows.Forms.Form();
                                                    Graphics graphics = frm.CreateGraphics();
                                                    System.Drawing.Font stringFont = new System.Drawing.Font("Arial", fontSize, System.Drawing.FontStyle.Bold);
                                                    System.Drawing.Size rect = graphics.MeasureString(buffer.ToString(), stringFont).ToSize();
                                                    stringFont.Dispose();
                                                    graphics.Dispose();
                                                    frm.Dispose();
                                                    float txtwidth = rect.Width / 2;
                                                    txtwidth = (TemplatePageWidth / 2) + txtwidth;

                                                    foreach (string inneritem in lines)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(inneritem))
                                                        {
                                                            cb.ShowTextAligned(PdfContentByte.ALIGN_LEFT, inneritem, txtwidth, YTextCoordinate - CurrPageheight, 180);
                                                        }
                                                        CurrPagewidth += 0;
                                                        CurrPageheight += Convert.ToInt32(objdetailscollections.fontsize);

                                                    }
                                                }
                                            }
                                            // The line order is reversed here, after the first
                                            // block has drawn. Only the two blocks below draw the
                                            // lines in reverse order.
                                            Array.Reverse(lines);

                                            // Centring on the template position: x is Xcoordinate
                                            // minus half the measured width.
                                            if (!string.IsNullOrWhiteSpace(objdetailscollections.textAlign) && !string.IsNullOrWhiteSpace(objdetailscollections.LabelAlign) && Convert.ToInt16(objdetailscollections.LabelAlign) == 0 && Convert.ToInt16(objdetailscollections.textAlign) == 1)
                                            {
                                                System.Windows.Forms.Form frm = new System.Windows.Forms.Form();
                                                Graphics graphics = frm.CreateGraphics();
                                                System.Drawing.Font stringFont = new System.Drawing.Font("Arial", fontSize, System.Drawing.FontStyle.Bold);
                                                System.Drawing.Size rect = graphics.MeasureString(buffer.ToString(), stringFont).ToSize();
                                                stringFont.Dispose();
                                                graphics.Dispose();
                                                frm.Dispose();
                                                float txtwidth = rect.Width / 2;
                                                txtwidth = Xcoordinate - txtwidth;
                                                foreach (string inneritem in lines)
                                                {
                                                    if (!string.IsNullOrWhiteSpace(inneritem))
                                                    {
                                                        cb.ShowTextAligned(PdfContentByte.ALIGN_CENTER, inneritem, txtwidth, YTextCoordinate - CurrPageheight, 180);
                                                    }
                                                    CurrPagewidth += 0;
                                                    CurrPageheight += Convert.ToInt32(objdetailscollections.fontsize);

                                                }
                                            }
                                            // Default case: the template position with the
                                            // textAlign mapping, stepping down per line.
                                            if (string.IsNullOrWhiteSpace(objdetailscollections.textAlign) || ((Convert.ToInt16(objdetailscollections.textAlign) != 3) && (string.IsNullOrWhiteSpace(objdetailscollections.LabelAlign) || Convert.ToInt16(objdetailscollections.LabelAlign) != 1) && Convert.ToInt16(objdetailscollections.textAlign) != 1))
                                            {
                                                foreach (string inneritem in lines)
                                                {
                                                    if (!string.IsNullOrWhiteSpace(inneritem))
                                                    {
                                                        cb.ShowTextAligned(string.IsNullOrWhiteSpace(objdetailscollections.textAlign) ? 0 : (Convert.ToInt16(objdetailscollections.textAlign) == 3 ? 0 : Convert.ToInt16(objdetailscollections.textAlign)), inneritem, Xcoordinate + CurrPagewidth, YTextCoordinate - CurrPageheight, objdetailscollections.orientation != "" ? Convert.ToSingle(objdetailscollections.orientation) : 0f);

                                                    }
                                                    CurrPagewidth += 0;
                                                    CurrPageheight += Convert.ToInt32(objdetailscollections.fontsize);

                                                }
                                            }

                                        }
                                        else if (Convert.ToSingle(objdetailscollections.orientation) == 270f)
                                        {
                                            // At 270° the first line is 18 left of X, and each
                                            // next line is one more font size to the left.
                                            CurrPagewidth = 18f;
                                            CurrPageheight = 0f;
                                            if (!string.IsNullOrWhiteSpace(objdetailscollections.textAlign))
                                            {
                                                if (Convert.ToInt16(objdetailscollections.textAlign) == 3)
                                                {
                                                    foreach (string inneritem in lines)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(inneritem))
                                                        {
                                                            // textAlign 3 centres each line at half the page
                                                            // height.
                                                            cb.ShowTextAligned(PdfContentByte.ALIGN_CENTER, inneritem, Xcoordinate - CurrPagewidth, TemplatePageheight / 2, 270);
                                                        }
                                                        CurrPagewidth += Convert.ToInt32(objdetailscollections.fontsize);
                                                        CurrPageheight += 0;

                                                    }
                                                }
                                                else if (!string.IsNullOrWhiteSpace(objdetailscollections.LabelAlign) && Convert.ToInt16(objdetailscollections.LabelAlign) == 1)
                                                {
                                                    // LabelAlign 1 starts at half the page height plus
                                                    // half the measured width, because text at 270° runs
                                                    // downwards.
                                                    System.Windows.Forms.Form frm = new System.Windows.Forms.Form();
                                                    Graphics graphics = frm.CreateGraphics();
                                                    System.Drawing.Font stringFont = new System.Drawing.Font("Arial", fontSize, System.Drawing.FontStyle.Bold);
                                                    System.Drawing.Size rect = graphics.MeasureString(buffer.ToString(), stringFont).ToSize();
                                                    stringFont.Dispose();
                                                    graphics.Dispose();
                                                    frm.Dispose();
                                                    float txtwidth = rect.Width / 2;
                                                    txtwidth = (TemplatePageheight / 2) + txtwidth;
                                                    foreach (string inneritem in lines)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(inneritem))
                                                        {
                                                            cb.ShowTextAligned(PdfContentByte.ALIGN_LEFT, inneritem, Xcoordinate - CurrPagewidth, txtwidth, 270);
                                                        }
                                                        CurrPagewidth += Convert.ToInt32(objdetailscollections.fontsize);
                                                        CurrPageheight += 0;

                                                    }
                                                }
                                            }

                                            // Centring on the template position: y is
                                            // YTextCoordinate minus half the measured width.
                                            if (!string.IsNullOrWhiteSpace(objdetailscollections.textAlign) && !string.IsNullOrWhiteSpace(objdetailscollections.LabelAlign) && Convert.ToInt16(objdetailscollections.LabelAlign) == 0 && Convert.ToInt16(objdetailscollections.textAlign) == 1)
                                            {
                                                System.Windows.Forms.Form frm = new System.Windows.Forms.Form();
                                                Graphics graphics = frm.CreateGraphics();
                                                System.Drawing.Font stringFont = new System.Drawing.Font("Arial", fontSize, System.Drawing.FontStyle.Bold);
                                                System.Drawing.Size rect = graphics.MeasureString(buffer.ToString(), stringFont).ToSize();
                                                stringFont.Dispose();
                                                graphics.Dispose();
                                                frm.Dispose();
                                                float txtwidth = rect.Width / 2;
                                                txtwidth = YTextCoordinate - txtwidth;
                                                foreach (string inneritem in lines)
                                                {
                                                    if (!string.IsNullOrWhiteSpace(inneritem))
                                                    {
                                                        cb.ShowTextAligned(PdfContentByte.ALIGN_CENTER, inneritem, Xcoordinate - CurrPagewidth, txtwidth, 270);
                                                    }
                                                    CurrPagewidth += Convert.ToInt32(objdetailscollections.fontsize);
                                                    CurrPageheight += 0;

                                                }
                                            }
                                            // Default case: the template position with the
                                            // textAlign mapping, stepping left per line.
                                            if (string.IsNullOrWhiteSpace(objdetailscollections.textAlign) || ((Convert.ToInt16(objdetailscollections.textAlign) != 3) && (string.IsNullOrWhiteSpace(objdetailscollections.LabelAlign) || Convert.ToInt16(objdetailscollections.LabelAlign) != 1) && Convert.ToInt16(objdetailscollections.textAlign) != 1))
                                            {
                                                foreach (string inneritem in lines)
                                                {
                                                    if (!string.IsNullOrWhiteSpace(inneritem))
                                                    {
                                                        cb.ShowTextAligned(string.IsNullOrWhiteSpace(objdetailscollections.textAlign) ? 0 : (Convert.ToInt16(objdetailscollections.textAlign) == 3 ? 0 : Convert.ToInt16(objdetailscollections.textAlign)), inneritem, Xcoordinate - CurrPagewidth, YTextCoordinate - CurrPageheight, objdetailscollections.orientation != "" ? Convert.ToSingle(objdetailscollections.orientation) : 0f);
                                                    }
                                                    CurrPagewidth += Convert.ToInt32(objdetailscollections.fontsize);
                                                    CurrPageheight += 0;

                                                }
                                            }
                                        }
                                        else if (Convert.ToSingle(objdetailscollections.orientation) == 45f)
                                        {

                                            // At 45° each next line moves 7 right and 7 down.
                                            CurrPagewidth = 0f;
                                            CurrPageheight = 0f;
                                            foreach (string inneritem in lines)
                                            {
                                                if (!string.IsNullOrWhiteSpace(inneritem))
                                                {
                                                    cb.ShowTextAligned(string.IsNullOrWhiteSpace(objdetailscollections.textAlign) ? 0 : (Convert.ToInt16(objdetailscollections.textAlign) == 3 ? 0 : Convert.ToInt16(objdetailscollections.textAlign)), inneritem, Xcoordinate + CurrPagewidth, YTextCoordinate - CurrPageheight, objdetailscollections.orientation != "" ? Convert.ToSingle(objdetailscollections.orientation) : 0f);

                                                }
                                                CurrPagewidth += 7f;
                                                CurrPageheight += 7f;

                                            }
                                        }
                                        else if (Convert.ToSingle(objdetailscollections.orientation) == 360f || Convert.ToSingle(objdetailscollections.orientation) == 0f)
                                        {

                                            // At 0° or 360° the lines step down by one font size
                                            // from the template position, so fontsize 10 gives Y,
                                            // Y − 10, Y − 20.
                                            CurrPagewidth = 0f;
                                            CurrPageheight = 0f;
                                            if (!string.IsNullOrWhiteSpace(objdetailscollections.textAlign))
                                            {
                                                if (Convert.ToInt16(objdetailscollections.textAlign) == 3)
                                                {
                                                    foreach (string inneritem in lines)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(inneritem))
                                                        {
                                                            // textAlign 3 centres each line on the page's
                                                            // horizontal middle.
                                                            cb.ShowTextAligned(PdfContentByte.ALIGN_CENTER, inneritem, TemplatePageWidth / 2, YTextCoordinate - CurrPageheight, 0);
                                                        }
                                                        CurrPagewidth += 0;
                                                        CurrPageheight += Convert.ToInt32(objdetailscollections.fontsize);

                                                    }
                                                }
                                                else if (!string.IsNullOrWhiteSpace(objdetailscollections.LabelAlign) && Convert.ToInt16(objdetailscollections.LabelAlign) == 1)
                                                {
                                                    // LabelAlign 1 starts at half the page width minus
                                                    // half the measured width. A width of 100 on a
                                                    // 192-wide page gives 96 − 50 = 46.
                                                    System.Windows.Forms.Form frm = new System.Windows.Forms.Form();
                                                    Graphics graphics = frm.CreateGraphics();
                                                    System.Drawing.Font stringFont = new System.Drawing.Font("Arial", fontSize, System.Drawing.FontStyle.Bold);
                                                    System.Drawing.Size rect = graphics.MeasureString(buffer.ToString(), stringFont).ToSize();
                                                    stringFont.Dispose();
                                                    graphics.Dispose();
                                                    frm.Dispose();
                                                    float txtwidth = rect.Width / 2;
                                                    float txtwidth1 = (TemplatePageWidth / 2) - txtwidth;
                                                    foreach (string inneritem in lines)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(inneritem))
                                                        {
                                                            cb.ShowTextAligned(PdfContentByte.ALIGN_LEFT, inneritem, txtwidth1, YTextCoordinate - CurrPageheight, 0);
                                                        }
                                                        CurrPagewidth += 0;
                                                        CurrPageheight += Convert.ToInt32(objdetailscollections.fontsize);

                                                    }
                                                }
                                            }
                                            // LabelAlign 0 with textAlign 1 centres on Xcoordinate
                                            // plus half the measured width.
                                            if (!string.IsNullOrWhiteSpace(objdetailscollections.textAlign) && !string.IsNullOrWhiteSpace(objdetailscollections.LabelAlign) && Convert.ToInt16(objdetailscollections.LabelAlign) == 0 && Convert.ToInt16(objdetailscollections.textAlign) == 1)
                                            {
                                                System.Windows.Forms.Form frm = new System.Windows.Forms.Form();
                                                Graphics graphics = frm.CreateGraphics();
                                                System.Drawing.Font stringFont = new System.Drawing.Font("Arial", fontSize, System.Drawing.FontStyle.Bold);
                                                System.Drawing.Size rect = graphics.MeasureString(buffer.ToString(), stringFont).ToSize();
                                                stringFont.Dispose();
                                                graphics.Dispose();
                                                frm.Dispose();
                                                float txtwidth = rect.Width / 2;
                                                txtwidth = Xcoordinate + txtwidth;
                                                foreach (string inneritem in lines)
                                                {
                                                    if (!string.IsNullOrWhiteSpace(inneritem))
                                                    {
                                                        cb.ShowTextAligned(PdfContentByte.ALIGN_CENTER, inneritem, txtwidth, YTextCoordinate - CurrPageheight, 0);
                                                    }
                                                    CurrPagewidth += 0;
                                                    CurrPageheight += Convert.ToInt32(objdetailscollections.fontsize);

                                                }
                                            }
                                            // Default case: the template position with the
                                            // textAlign mapping.
                                            if (string.IsNullOrWhiteSpace(objdetailscollections.textAlign) || ((Convert.ToInt16(objdetailscollections.textAlign) != 3) && (string.IsNullOrWhiteSpace(objdetailscollections.LabelAlign) || Convert.ToInt16(objdetailscollections.LabelAlign) != 1) && Convert.ToInt16(objdetailscollections.textAlign) != 1))
                                            {
                                                foreach (string inneritem in lines)
                                                {
                                                    if (!string.IsNullOrWhiteSpace(inneritem))
                                                    {
                                                        cb.ShowTextAligned(string.IsNullOrWhiteSpace(objdetailscollections.textAlign) ? 0 : (Convert.ToInt16(objdetailscollections.textAlign) == 3 ? 0 : Convert.ToInt16(objdetailscollections.textAlign)), inneritem, Xcoordinate + CurrPagewidth, YTextCoordinate - CurrPageheight, objdetailscollections.orientation != "" ? Convert.ToSingle(objdetailscollections.orientation) : 0f);
                                                    }
                                                    CurrPagewidth += 0;
                                                    CurrPageheight += Convert.ToInt32(objdetailscollections.fontsize);

                                                }
                                            }
                                        }
                                    }
                                    else if (bypasscheck && finduppercase != false && stringValue != null && stringValue.ToString().Contains("\n"))
                                    {
                                        // Newline layout. LineBreakByChar rebuilds the text around
                                        // its "\n" characters using fontSize and returns lines
                                        // joined by "\r\n". In this layout sizes come from
                                        // frmgetsize rather than from GDI+ measurement.
                                        multiline = LineBreakByChar(Convert.ToString(stringValue), "\n", fontSize);

                                        const string delimiter = "\r\n";
                                        string[] lines = multiline.Split(new[] { delimiter }, StringSplitOptions.None);

                                        // The centring shifts below change Xcoordinate or
                                        // YTextCoordinate themselves. Those are only recomputed at
                                        // the next field, so each further order line shifts them
                                        // again.
                                        if (Convert.ToSingle(objdetailscollections.orientation) == 30f)
                                        {

                                            CurrPagewidth = 0f;
                                            CurrPageheight = 0f;
                                            if ((!string.IsNullOrWhiteSpace(objdetailscollections.textAlign) && !string.IsNullOrWhiteSpace(objdetailscollections.LabelAlign) && Convert.ToInt16(objdetailscollections.LabelAlign) == 1 && Convert.ToInt16(objdetailscollections.textAlign) == 3) && lines.Length != 0)
                                            {
                                                int index;
                                                // Index of the longest line. OrderBy is stable, so
                                                // among lines of equal length the last one wins:
                                                // "ab", "abcd", "wxyz" gives 2.
                                                index = lines.Select((x, li) => new { Length = x.Length, Index = li })
                                                                .OrderBy(x => x.Length)
                                                                .Last().Index;
                                                // frmgetsize gets the longest line and the fontsize
                                                // text and is shown and hidden before valH is read,
                                                // then closed. Keep that order when changing this
                                                // code.
                                                frmgetsize getsize = new frmgetsize(lines[index].ToString(), objdetailscollections.fontsize);
                                                getsize.Show();
                                                getsize.Hide();
                                                // The block moves right by valH / 3.5, so a valH of
                                                // "70" moves it 20. valH must be a whole number for
                                                // Convert.ToInt16.
                                                Xcoordinate += Convert.ToInt16(getsize.valH) / 3.5f;
                                                getsize.Close();
                                            }

                                            foreach (string inneritem in lines)
                                            {
                                                if (!string.IsNullOrWhiteSpace(inneritem))
                                                {
                                                    cb.ShowTextAligned(string.IsNullOrWhiteSpace(objdetailscollections.textAlign) ? 0 : (Convert.ToInt16(objdetailscollections.textAlign) == 3 ? 0 : Convert.ToInt16(objdetailscollections.textAlign)), inneritem, Xcoordinate + CurrPagewidth, YTextCoordinate - CurrPageheight, objdetailscollections.orientation != "" ? Convert.ToSingle(objdetailscollections.orientation) : 0f);
                                                }
                                                CurrPagewidth += 5f;
                                                CurrPageheight += 8f;

                                            }
                                        }
                                        else if (Convert.ToSingle(objdetailscollections.orientation) == 60f)
                                        {

                                            // The same as 30°, but each line steps 8 right and 6
                                            // down.
                                            CurrPagewidth = 0f;
                                            CurrPageheight = 0f;
                                            if ((!string.IsNullOrWhiteSpace(objdetailscollections.textAlign) && !string.IsNullOrWhiteSpace(objdetailscollections.LabelAlign) && Convert.ToInt16(objdetailscollections.LabelAlign) == 1 && Convert.ToInt16(objdetailscollections.textAlign) == 3) && lines.Length != 0)
                                            {
                                                int index;
                                                index = lines.Select((x, li) => new { Length = x.Length, Index = li })
                                                                .OrderBy(x => x.Length)
                                                                .Last().Index;
                                                // Longest line measured for the centring shift.
                                                frmgetsize getsize = new frmgetsize(lines[index].ToString(), objdetailscollections.fontsize);
                                                getsize.Show();
                                                getsize.Hide();
                                                Xcoordinate += Convert.ToInt16(getsize.valH) / 3.5f;
                                                getsize.Close();
                                            }
                                            foreach (string inneritem in lines)
                                            {
                                                if (!string.IsNullOrWhiteSpace(inneritem))
                                                {
                                                    cb.ShowTextAligned(string.IsNullOrWhiteSpace(objdetailscollections.textAlign) ? 0 : (Convert.ToInt16(objdetailscollections.textAlign) == 3 ? 0 : Convert.ToInt16(objdetailscollections.textAlign)), inneritem, Xcoordinate + CurrPagewidth, YTextCoordinate - CurrPageheight, objdetailscollections.orientation != "" ? Convert.ToSingle(objdetailscollections.orientation) : 0f);

                                                }
                                                CurrPagewidth += 8f;
                                                CurrPageheight += 6f;

                                            }
                                        }
                                        else if (Convert.ToSingle(objdetailscollections.orientation) == 90f)
                                        {
                                            // At 90° the lines stack rightwards from X + fontsize,
                                            // one font size apart.
                                            CurrPagewidth = Convert.ToInt16(objdetailscollections.fontsize);
                                            CurrPageheight = 0f;
                                            if (!string.IsNullOrWhiteSpace(objdetailscollections.textAlign) && Convert.ToInt16(objdetailscollections.textAlign) == 3)
                                            {
                                                // textAlign 3 measures the whole multi-line text and
                                                // raises the block by a quarter of valH, so "40"
                                                // adds 10 to YTextCoordinate.
                                                frmgetsize getsize = new frmgetsize(multiline, objdetailscollections.fontsize);
                                                getsize.Show();
                                                getsize.Hide();
                                                string valW1 = getsize.valH;
                                                YTextCoordinate += Convert.ToInt16(valW1) / 4.0f;
                                                getsize.Close();
                                                CurrPageheight = 0;
                                            }
                                            if ((!string.IsNullOrWhiteSpace(objdetailscollections.textAlign) && !string.IsNullOrWhiteSpace(objdetailscollections.LabelAlign) && Convert.ToInt16(objdetailscollections.LabelAlign) == 1 && Convert.ToInt16(objdetailscollections.textAlign) == 3) && lines.Length != 0)
                                            {

                                                int index;
                                                // With LabelAlign 1 as well, the longest line is
                                                // measured and the block is raised again by a
                                                // quarter of its valH, on top of the shift above.
                                                index = lines.Select((x, li) => new { Length = x.Length, Index = li })
                                                                .OrderBy(x => x.Length)
                                                                .Last().Index;
                                                frmgetsize getSize = new frmgetsize(lines[index].ToString(), objdetailscollections.fontsize);
                                                getSize.Show();
                                                getSize.Hide();
                                                string valW1 = getSize.valH;
                                                getSize.Close();
                                                YTextCoordinate += Convert.ToInt16(valW1) / 4.0f;
                                            }
                                            foreach (string inneritem in lines)
                                            {
                                                if (!string.IsNullOrWhiteSpace(inneritem))
                                                {
                                                    cb.ShowTextAligned(string.IsNullOrWhiteSpace(objdetailscollections.textAlign) ? 0 : (Convert.ToInt16(objdetailscollections.textAlign) == 3 ? 0 : Convert.ToInt16(objdetailscollections.textAlign)), inneritem, Xcoordinate + CurrPagewidth, YTextCoordinate - CurrPageheight, objdetailscollections.orientation != "" ? Convert.ToSingle(objdetailscollections.orientation) : 0f);
                                                }
                                                CurrPagewidth += Convert.ToInt32(objdetailscollections.fontsize);
                                                CurrPageheight += 0;

                                            }
                                        }
                                        else if (Convert.ToSingle(objdetailscollections.orientation) == 180f)
                                        {
                                            // At 180° the block starts 2 left of X, and each line
                                            // steps down by one font size.
                                            CurrPagewidth = -2f;
                                            CurrPageheight = 0f;

                                            if (!string.IsNullOrWhiteSpace(objdetailscollections.textAlign) && Convert.ToInt16(objdetailscollections.textAlign) == 3)
                                            {
                                                // textAlign 3 moves the block left by a quarter of
                                                // the whole text's valH.
                                                frmgetsize getsize = new frmgetsize(multiline, objdetailscollections.fontsize);
                                                getsize.Show();
                                                getsize.Hide();
                                                string valW1 = getsize.valW;
                                                Xcoordinate -= Convert.ToInt16(getsize.valH) / 4.0f;
                                                getsize.Close();
                                                CurrPageheight = 0;
                                            }
                                            // The lines are reversed before the LabelAlign
                                            // adjustment and the drawing loop, so every line of
                                            // this 180° layout is drawn in reverse order.
                                            Array.Reverse(lines);
                                            if (!string.IsNullOrWhiteSpace(objdetailscollections.textAlign) && !string.IsNullOrWhiteSpace(objdetailscollections.LabelAlign) && Convert.ToInt16(objdetailscollections.LabelAlign) == 1 && Convert.ToInt16(objdetailscollections.textAlign) == 3 && lines.Length != 0)
                                            {
                                                int index;
                                                index = lines.Select((x, li) => new { Length = x.Length, Index = li })
                                                                .OrderBy(x => x.Length)
                                                                .Last().Index;
                                                // LabelAlign 1 with textAlign 3 moves the block left
                                                // again, by a quarter of the longest line's valH.
                                                frmgetsize getsize = new frmgetsize(lines[index].ToString(), objdetailscollections.fontsize);
                                                getsize.Show();
                                                getsize.Hide();
                                                Xcoordinate -= Convert.ToInt16(getsize.valH) / 4.0f;
                                                getsize.Close();
                                            }

                                            foreach (string inneritem in lines)
                                            {
                                                if (!string.IsNullOrWhiteSpace(inneritem))
                                                {
                                                    cb.ShowTextAligned(string.IsNullOrWhiteSpace(objdetailscollections.textAlign) ? 0 : (Convert.ToInt16(objdetailscollections.textAlign) == 3 ? 0 : Convert.ToInt16(objdetailscollections.textAlign)), inneritem, Xcoordinate + CurrPagewidth, YTextCoordinate - CurrPageheight, objdetailscollections.orientation != "" ? Convert.ToSingle(objdetailscollections.orientation) : 0f);
                                                }
                                                CurrPagewidth += 0;
                                                CurrPageheight += Convert.ToInt32(objdetailscollections.fontsize);

                                            }
                                        }
                                        else if (Convert.ToSingle(objdetailscollections.orientation) == 270f)
                                        {
                                            // At 270° the block starts 18 left of X and steps one
                                            // font size further left per line.
                                            CurrPagewidth = 18f;
                                            CurrPageheight = 0f;

                                            if (!string.IsNullOrWhiteSpace(objdetailscollections.textAlign) && Convert.ToInt16(objdetailscollections.textAlign) == 3)
                                            {
                                                // textAlign 3 lowers the block by a quarter of valH
                                                // and sets the vertical offset to 5, so each line
                                                // sits 5 below the shifted position.
                                                frmgetsize getsize = new frmgetsize(multiline, objdetailscollections.fontsize);
                                                getsize.Show();
                                                getsize.Hide();
                                                string valW1 = getsize.valH;
                                                YTextCoordinate -= Convert.ToInt16(valW1) / 4.0f;
                                                getsize.Close();
                                                CurrPageheight = 5;
                                            }
                                            if (!string.IsNullOrWhiteSpace(objdetailscollections.textAlign) && !string.IsNullOrWhiteSpace(objdetailscollections.LabelAlign) && Convert.ToInt16(objdetailscollections.LabelAlign) == 1 && Convert.ToInt16(objdetailscollections.textAlign) == 3 && lines.Length != 0)
                                            {
                                                int index;
                                                index = lines.Select((x, li) => new { Length = x.Length, Index = li })
                                                                .OrderBy(x => x.Length)
                                                                .Last().Index;
                                                // The longest-line adjustment lowers the block a
                                                // second time.
                                                frmgetsize getsize = new frmgetsize(lines[index].ToString(), objdetailscollections.fontsize);
                                                getsize.Show();
                                                getsize.Hide();
                                                string valW1 = getsize.valH;
                                                getsize.Close();
                                                YTextCoordinate -= Convert.ToInt16(valW1) / 4.0f;
                                            }

                                            foreach (string inneritem in lines)
                                            {
                                                if (!string.IsNullOrWhiteSpace(inneritem))
                                                {
                                                    cb.ShowTextAligned(string.IsNullOrWhiteSpace(objdetailscollections.textAlign) ? 0 : (Convert.ToInt16(objdetailscollections.textAlign) == 3 ? 0 : Convert.ToInt16(objdetailscollections.textAlign)), inneritem, Xcoordinate - CurrPagewidth, YTextCoordinate - CurrPageheight, objdetailscollections.orientation != "" ? Convert.ToSingle(objdetailscollections.orientation) : 0f);
                                                }
                                                CurrPagewidth += Convert.ToInt32(objdetailscollections.fontsize);
                                                CurrPageheight += 0;

                                            }
                                        }
                                        else if (Convert.ToSingle(objdetailscollections.orientation) == 45f)
                                        {

                                            // At 45° each line steps 7 right and 7 down.
                                            CurrPagewidth = 0f;
                                            CurrPageheight = 0f;
                                            if ((!string.IsNullOrWhiteSpace(objdetailscollections.textAlign) && !string.IsNullOrWhiteSpace(objdetailscollections.LabelAlign) && Convert.ToInt16(objdetailscollections.LabelAlign) == 1 && Convert.ToInt16(objdetailscollections.textAlign) == 3) && lines.Length != 0)
                                            {
                                                int index;
                                                index = lines.Select((x, li) => new { Length = x.Length, Index = li })
                                                                .OrderBy(x => x.Length)
                                                                .Last().Index;
                                                frmgetsize getsize = new frmgetsize(lines[index].ToString(), objdetailscollections.fontsize);
                                                getsize.Show();
                                                getsize.Hide();
                                                Xcoordinate += Convert.ToInt16(getsize.valH) / 3.5f;
                                                getsize.Close();
                                            }
                                            foreach (string inneritem in lines)
                                            {
                                                if (!string.IsNullOrWhiteSpace(inneritem))
                                                {
                                                    cb.ShowTextAligned(string.IsNullOrWhiteSpace(objdetailscollections.textAlign) ? 0 : (Convert.ToInt16(objdetailscollections.textAlign) == 3 ? 0 : Convert.ToInt16(objdetailscollections.textAlign)), inneritem, Xcoordinate + CurrPagewidth, YTextCoordinate - CurrPageheight, objdetailscollections.orientation != "" ? Convert.ToSingle(objdetailscollections.orientation) : 0f);
                                                }
                                                CurrPagewidth += 7f;
                                                CurrPageheight += 7f;

                                            }
                                        }
                                        else if (Convert.ToSingle(objdetailscollections.orientation) == 360f || Convert.ToSingle(objdetailscollections.orientation) == 0f)
                                        {

                                            // At 0° or 360° each line steps down by one font size.
                                            CurrPagewidth = 0f;
                                            CurrPageheight = 0f;
                                            if (!string.IsNullOrWhiteSpace(objdetailscollections.textAlign) && Convert.ToInt16(objdetailscollections.textAlign) == 3)
                                            {
                                                // textAlign 3 moves the block right by valH / 3.5
                                                // and starts the offset at −3, so the first line
                                                // sits 3 above YTextCoordinate.
                                                frmgetsize getsize = new frmgetsize(multiline, objdetailscollections.fontsize);
                                                getsize.Show();
                                                getsize.Hide();
                                                string valW1 = getsize.valW;
                                                Xcoordinate += Convert.ToInt16(getsize.valH) / 3.5f;
                                                getsize.Close();
                                                CurrPageheight = -3;
                                            }

                                            if ((!string.IsNullOrWhiteSpace(objdetailscollections.textAlign) && !string.IsNullOrWhiteSpace(objdetailscollections.LabelAlign) && Convert.ToInt16(objdetailscollections.LabelAlign) == 1 && Convert.ToInt16(objdetailscollections.textAlign) == 3) && lines.Length != 0)
                                            {

                                                int index;
                                                index = lines.Select((x, li) => new { Length = x.Length, Index = li })
                                                                .OrderBy(x => x.Length)
                                                                .Last().Index;
                                                // LabelAlign 1 with textAlign 3 adds a second
                                                // rightward shift based on the longest line.
                                                frmgetsize getsize = new frmgetsize(lines[index].ToString(), objdetailscollections.fontsize);
                                                getsize.Show();
                                                getsize.Hide();
                                                Xcoordinate += Convert.ToInt16(getsize.valH) / 3.5f;
                                                getsize.Close();
                                            }

                                            foreach (string inneritem in lines)
                                            {
                                                if (!string.IsNullOrWhiteSpace(inneritem))
                                                {
                                                    cb.ShowTextAligned(string.IsNullOrWhiteSpace(objdetailscollections.textAlign) ? 0 : (Convert.ToInt16(objdetailscollections.textAlign) == 3 ? 0 : Convert.ToInt16(objdetailscollections.textAlign)), inneritem, Xcoordinate + CurrPagewidth, YTextCoordinate - CurrPageheight, objdetailscollections.orientation != "" ? Convert.ToSingle(objdetailscollections.orientation) : 0f);
                                                }
                                                CurrPagewidth += 0;
                                                CurrPageheight += Convert.ToInt32(objdetailscollections.fontsize);

                                            }
                                        }
                                    }
                                    else if (objdetailscollections.orientation != "" && Convert.ToInt32(objdetailscollections.orientation) > 0 && stringValue != null)
                                    {
                                        // Reached only when wordwrap is 0 or less, and WordWrap is
                                        // called with that same value. orientation must be a whole
                                        // number for Convert.ToInt32, and 360 reaches the 0°/360°
                                        // block below.
                                        multiline = WordWrap(stringValue.ToString(), Convert.ToInt32(objdetailscollections.wordwrap), fontSize);
                                        string buffer = string.Empty;
                                        // The wrapped testdata, measured by the centring cases.
                                        buffer = WordWrap(objdetailscollections.testdata.ToString(), Convert.ToInt32(objdetailscollections.wordwrap), fontSize);

                                        const string delimiter = "\r\n";
                                        string[] lines = multiline.Split(new[] { delimiter }, StringSplitOptions.None);
                                        // The orientation blocks below repeat the wrapped layout
                                        // with the same offsets, centring and reversal rules.
                                        if (Convert.ToSingle(objdetailscollections.orientation) == 30f)
                                        {

                                            // At 30° each line steps 5 right and 8 down.
                                            CurrPagewidth = 0f;
                                            CurrPageheight = 0f;
                                            foreach (string inneritem in lines)
                                            {
                                                if (!string.IsNullOrWhiteSpace(inneritem))
                                                {
                                                    cb.ShowTextAligned(string.IsNullOrWhiteSpace(objdetailscollections.textAlign) ? 0 : (Convert.ToInt16(objdetailscollections.textAlign) == 3 ? 0 : Convert.ToInt16(objdetailscollections.textAlign)), inneritem, Xcoordinate + CurrPagewidth, YTextCoordinate - CurrPageheight, objdetailscollections.orientation != "" ? Convert.ToSingle(objdetailscollections.orientation) : 0f);

                                                }
                                                CurrPagewidth += 5f;
                                                CurrPageheight += 8f;

                                            }
                                        }
                                        else if (Convert.ToSingle(objdetailscollections.orientation) == 60f)
                                        {

                                            // At 60° each line steps 8 right and 6 down.
                                            CurrPagewidth = 0f;
                                            CurrPageheight = 0f;
                                            foreach (string inneritem in lines)
                                            {
                                                if (!string.IsNullOrWhiteSpace(inneritem))
                                                {
                                                    cb.ShowTextAligned(string.IsNullOrWhiteSpace(objdetailscollections.textAlign) ? 0 : (Convert.ToInt16(objdetailscollections.textAlign) == 3 ? 0 : Convert.ToInt16(objdetailscollections.textAlign)), inneritem, Xcoordinate + CurrPagewidth, YTextCoordinate - CurrPageheight, objdetailscollections.orientation != "" ? Convert.ToSingle(objdetailscollections.orientation) : 0f);

                                                }
                                                CurrPagewidth += 8f;
                                                CurrPageheight += 6f;

                                            }
                                        }
                                        else if (Convert.ToSingle(objdetailscollections.orientation) == 90f)
                                        {
                                            // At 90° the lines stack rightwards from X + fontsize.
                                            CurrPagewidth = Convert.ToInt16(objdetailscollections.fontsize);
                                            CurrPageheight = 0f;
                                            if (!string.IsNullOrWhiteSpace(objdetailscollections.textAlign))
                                            {
                                                if (Convert.ToInt16(objdetailscollections.textAlign) == 3)
                                                {
                                                    foreach (string inneritem in lines)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(inneritem))
                                                        {
                                                            cb.ShowTextAligned(PdfContentByte.ALIGN_CENTER, inneritem, Xcoordinate + CurrPagewidth, TemplatePageheight / 2, 90);
                                                        }
                                                        CurrPagewidth += Convert.ToInt32(objdetailscollections.fontsize);
                                                        CurrPageheight += 0;
                                                    }
                                                }
                                                else if (!string.IsNullOrWhiteSpace(objdetailscollections.LabelAlign) && Convert.ToInt16(objdetailscollections.LabelAlign) == 1)
                                                {
                                                    // LabelAlign 1: half the page height minus half the
                                                    // measured testdata width.
                                                    System.Windows.Forms.Form frm = new System.Windows.Forms.Form();
                                                    Graphics graphics = frm.CreateGraphics();
                                                    System.Drawing.Font stringFont = new System.Drawing.Font("Arial", fontSize, System.Drawing.FontStyle.Bold);
                                                    System.Drawing.Size rect = graphics.MeasureString(buffer.ToString(), stringFont).ToSize();
                                                    stringFont.Dispose();
                                                    graphics.Dispose();
                                                    frm.Dispose();
                                                    float txtwidth = rect.Width / 2;
                                                    txtwidth = (TemplatePageheight / 2) - txtwidth;
                                                    foreach (string inneritem in lines)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(inneritem))
                                                        {
                                                            cb.ShowTextAligned(PdfContentByte.ALIGN_LEFT, inneritem, Xcoordinate + CurrPagewidth, txtwidth, 90);
                                                        }
                                                        CurrPagewidth += Convert.ToInt32(objdetailscollections.fontsize);
                                                        CurrPageheight += 0;
                                                    }
                                                }
                                            }

                                            // Centring on YTextCoordinate plus half the measured
                                            // width.
                                            if (!string.IsNullOrWhiteSpace(objdetailscollections.textAlign) && !string.IsNullOrWhiteSpace(objdetailscollections.LabelAlign) && Convert.ToInt16(objdetailscollections.LabelAlign) == 0 && Convert.ToInt16(objdetailscollections.textAlign) == 1)
                                            {
                                                System.Windows.Forms.Form frm = new System.Windows.Forms.Form();
                                                Graphics graphics = frm.CreateGraphics();
                                                System.Drawing.Font stringFont = new System.Drawing.Font("Arial", fontSize, System.Drawing.FontStyle.Bold);
                                                System.Drawing.Size rect = graphics.MeasureString(buffer.ToString(), stringFont).ToSize();
                                                stringFont.Dispose();
                                                graphics.Dispose();
                                                frm.Dispose();
                                                float txtwidth = rect.Width / 2;
                                                txtwidth = YTextCoordinate + txtwidth;
                                                foreach (string inneritem in lines)
                                                {
                                                    if (!string.IsNullOrWhiteSpace(inneritem))
                                                    {
                                                        cb.ShowTextAligned(PdfContentByte.ALIGN_CENTER, inneritem, Xcoordinate + CurrPagewidth, txtwidth, 90);
                                                    }
                                                    CurrPagewidth += Convert.ToInt32(objdetailscollections.fontsize);
                                                    CurrPageheight += 0;
                                                }
                                            }

                                            // Default case: the template position with the
                                            // textAlign mapping.
                                            if (string.IsNullOrWhiteSpace(objdetailscollections.textAlign) || ((Convert.ToInt16(objdetailscollections.textAlign) != 3) && (string.IsNullOrWhiteSpace(objdetailscollections.LabelAlign) || Convert.ToInt16(objdetailscollections.LabelAlign) != 1) && Convert.ToInt16(objdetailscollections.textAlign) != 1))
                                            {
                                                foreach (string inneritem in lines)
                                                {
                                                    if (!string.IsNullOrWhiteSpace(inneritem))
                                                    {
                                                        cb.ShowTextAligned(string.IsNullOrWhiteSpace(objdetailscollections.textAlign) ? 0 : (Convert.ToInt16(objdetailscollections.textAlign) == 3 ? 0 : Convert.ToInt16(objdetailscollections.textAlign)), inneritem, Xcoordinate + CurrPagewidth, YTextCoordinate + CurrPageheight, objdetailscollections.orientation != "" ? Convert.ToSingle(objdetailscollections.orientation) : 0f);
                                                    }
                                                    CurrPagewidth += Convert.ToInt32(objdetailscollections.fontsize);
                                                    CurrPageheight += 0;
                                                }
                                            }

                                        }
                                        else if (Convert.ToSingle(objdetailscollections.orientation) == 180f)
                                        {
                                            // At 180° the block starts 2 left of X and steps down
                                            // per line.
                                            CurrPagewidth = -2f;
                                            CurrPageheight = 0f;
                                            if (!string.IsNullOrWhiteSpace(objdetailscollections.textAlign))
                                            {
                                                if (Convert.ToInt16(objdetailscollections.textAlign) == 3)
                                                {
                                                    foreach (string inneritem in lines)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(inneritem))
                                                        {
                                                            cb.ShowTextAligned(PdfContentByte.ALIGN_CENTER, inneritem, TemplatePageWidth / 2, YTextCoordinate - CurrPageheight, 180);
                                                        }
                                                        CurrPagewidth += 0;
                                                        CurrPageheight += Convert.ToInt32(objdetailscollections.fontsize);

                                                    }
                                                }
                                                else if (!string.IsNullOrWhiteSpace(objdetailscollections.LabelAlign) && Convert.ToInt16(objdetailscollections.LabelAlign) == 1)
                                                {
                                                    // LabelAlign 1: half the page width plus half the
                                                    // measured width.
                                                    System.Windows.Forms.Form frm = new System.Windows.Forms.Form();
                                                    Graphics graphics = frm.CreateGraphics();
                                                    System.Drawing.Font stringFont = new System.Drawing.Font("Arial", fontSize, System.Drawing.FontStyle.Bold);
                                                    System.Drawing.Size rect = graphics.MeasureString(buffer.ToString(), stringFont).ToSize();
                                                    stringFont.Dispose();
                                                    graphics.Dispose();
                                                    frm.Dispose();
                                                    float txtwidth = rect.Width / 2;
                                                    txtwidth = (TemplatePageWidth / 2) + txtwidth;
                                                    foreach (string inneritem in lines)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(inneritem))
                                                        {
                                                            cb.ShowTextAligned(PdfContentByte.ALIGN_LEFT, inneritem, txtwidth, YTextCoordinate - CurrPageheight, 180);
                                                        }
                                                        CurrPagewidth += 0;
                                                        CurrPageheight += Convert.ToInt32(objdetailscollections.fontsize);

                                                    }
                                                }
                                            }
                                            // Reversed, so the blocks below draw the lines in
                                            // reverse order.
                                            Array.Reverse(lines);

                                            // Centring on Xcoordinate minus half the measured
                                            // width.
                                            if (!string.IsNullOrWhiteSpace(objdetailscollections.textAlign) && !string.IsNullOrWhiteSpace(objdetailscollections.LabelAlign) && Convert.ToInt16(objdetailscollections.LabelAlign) == 0 && Convert.ToInt16(objdetailscollections.textAlign) == 1)
                                            {
                                                System.Windows.Forms.Form frm = new System.Windows.Forms.Form();
                                                Graphics graphics = frm.CreateGraphics();
                                                System.Drawing.Font stringFont = new System.Drawing.Font("Arial", fontSize, System.Drawing.FontStyle.Bold);
                                                System.Drawing.Size rect = graphics.MeasureString(buffer.ToString(), stringFont).ToSize();
                                                stringFont.Dispose();
                                                graphics.Dispose();
                                                frm.Dispose();
                                                float txtwidth = rect.Width / 2;
                                                txtwidth = Xcoordinate - txtwidth;
                                                foreach (string inneritem in lines)
                                                {
                                                    if (!string.IsNullOrWhiteSpace(inneritem))
                                                    {
                                                        cb.ShowTextAligned(PdfContentByte.ALIGN_CENTER, inneritem, txtwidth, YTextCoordinate - CurrPageheight, 180);
                                                    }
                                                    CurrPagewidth += 0;
                                                    CurrPageheight += Convert.ToInt32(objdetailscollections.fontsize);

                                                }
                                            }

                                            // Default 180° case, stepping down per line.
                                            if (string.IsNullOrWhiteSpace(objdetailscollections.textAlign) || ((Convert.ToInt16(objdetailscollections.textAlign) != 3) && (string.IsNullOrWhiteSpace(objdetailscollections.LabelAlign) || Convert.ToInt16(objdetailscollections.LabelAlign) != 1) && Convert.ToInt16(objdetailscollections.textAlign) != 1))
                                            {
                                                foreach (string inneritem in lines)
                                                {
                                                    if (!string.IsNullOrWhiteSpace(inneritem))
                                                    {
                                                        cb.ShowTextAligned(string.IsNullOrWhiteSpace(objdetailscollections.textAlign) ? 0 : (Convert.ToInt16(objdetailscollections.textAlign) == 3 ? 0 : Convert.ToInt16(objdetailscollections.textAlign)), inneritem, Xcoordinate + CurrPagewidth, YTextCoordinate - CurrPageheight, objdetailscollections.orientation != "" ? Convert.ToSingle(objdetailscollections.orientation) : 0f);
                                                    }
                                                    CurrPagewidth += 0;
                                                    CurrPageheight += Convert.ToInt32(objdetailscollections.fontsize);

                                                }
                                            }
                                        }
                                        else if (Convert.ToSingle(objdetailscollections.orientation) == 270f)
                                        {
                                            // At 270° the block starts 18 left of X and steps left
                                            // per line.
                                            CurrPagewidth = 18f;
                                            CurrPageheight = 0f;
                                            if (!string.IsNullOrWhiteSpace(objdetailscollections.textAlign))
                                            {
                                                if (Convert.ToInt16(objdetailscollections.textAlign) == 3)
                                                {
                                                    foreach (string inneritem in lines)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(inneritem))
                                                        {
                                                            cb.ShowTextAligned(PdfContentByte.ALIGN_CENTER, inneritem, Xcoordinate - CurrPagewidth, TemplatePageheight / 2, 270);
                                                        }
                                                        CurrPagewidth += Convert.ToInt32(objdetailscollections.fontsize);
                                                        CurrPageheight += 0;
                                                    }
                                                }
                                                else if (!string.IsNullOrWhiteSpace(objdetailscollections.LabelAlign) && Convert.ToInt16(objdetailscollections.LabelAlign) == 1)
                                                {
                                                    // LabelAlign 1: half the page height plus half the
                                                    // measured width.
                                                    System.Windows.Forms.Form frm = new System.Windows.Forms.Form();
                                                    Graphics graphics = frm.CreateGraphics();
                                                    System.Drawing.Font stringFont = new System.Drawing.Font("Arial", fontSize, System.Drawing.FontStyle.Bold);
                                                    System.Drawing.Size rect = graphics.MeasureString(buffer.ToString(), stringFont).ToSize();
                                                    stringFont.Dispose();
                                                    graphics.Dispose();
                                                    frm.Dispose();
                                                    float txtwidth = rect.Width / 2;
                                                    txtwidth = (TemplatePageheight / 2) + txtwidth;
                                                    foreach (string inneritem in lines)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(inneritem))
                                                        {
                                                            cb.ShowTextAligned(PdfContentByte.ALIGN_LEFT, inneritem, Xcoordinate - CurrPagewidth, txtwidth, 270);
                                                        }
                                                        CurrPagewidth += Convert.ToInt32(objdetailscollections.fontsize);
                                                        CurrPageheight += 0;
                                                    }
                                                }
                                            }

                                            // Centring on YTextCoordinate minus half the measured
                                            // width.
                                            if (!string.IsNullOrWhiteSpace(objdetailscollections.textAlign) && !string.IsNullOrWhiteSpace(objdetailscollections.LabelAlign) && Convert.ToInt16(objdetailscollections.LabelAlign) == 0 && Convert.ToInt16(objdetailscollections.textAlign) == 1)
                                            {
                                                System.Windows.Forms.Form frm = new System.Windows.Forms.Form();
                                                Graphics graphics = frm.CreateGraphics();
                                                System.Drawing.Font stringFont = new System.Drawing.Font("Arial", fontSize, System.Drawing.FontStyle.Bold);
                                                System.Drawing.Size rect = graphics.MeasureString(buffer.ToString(), stringFont).ToSize();
                                                stringFont.Dispose();
                                                graphics.Dispose();
                                                frm.Dispose();
                                                float txtwidth = rect.Width / 2;
                                                txtwidth = YTextCoordinate - txtwidth;
                                                foreach (string inneritem in lines)
                                                {
                                                    if (!string.IsNullOrWhiteSpace(inneritem))
                                                    {
                                                        cb.ShowTextAligned(PdfContentByte.ALIGN_CENTER, inneritem, Xcoordinate - CurrPagewidth, txtwidth, 270);
                                                    }
                                                    CurrPagewidth += Convert.ToInt32(objdetailscollections.fontsize);
                                                    CurrPageheight += 0;
                                                }
                                            }

                                            // Default 270° case, stepping left per line.
                                            if (string.IsNullOrWhiteSpace(objdetailscollections.textAlign) || ((Convert.ToInt16(objdetailscollections.textAlign) != 3) && (string.IsNullOrWhiteSpace(objdetailscollections.LabelAlign) || Convert.ToInt16(objdetailscollections.LabelAlign) != 1) && Convert.ToInt16(objdetailscollections.textAlign) != 1))
                                            {
                                                foreach (string inneritem in lines)
                                                {
                                                    if (!string.IsNullOrWhiteSpace(inneritem))
                                                    {
                                                        cb.ShowTextAligned(string.IsNullOrWhiteSpace(objdetailscollections.textAlign) ? 0 : (Convert.ToInt16(objdetailscollections.textAlign) == 3 ? 0 : Convert.ToInt16(objdetailscollections.textAlign)), inneritem, Xcoordinate - CurrPagewidth, YTextCoordinate - CurrPageheight, objdetailscollections.orientation != "" ? Convert.ToSingle(objdetailscollections.orientation) : 0f);
                                                    }
                                                    CurrPagewidth += Convert.ToInt32(objdetailscollections.fontsize);
                                                    CurrPageheight += 0;

                                                }
                                            }
                                        }
                                        else if (Convert.ToSingle(objdetailscollections.orientation) == 45f)
                                        {

                                            // At 45° each line steps 7 right and 7 down.
                                            CurrPagewidth = 0f;
                                            CurrPageheight = 0f;
                                            foreach (string inneritem in lines)
                                            {
                                                if (!string.IsNullOrWhiteSpace(inneritem))
                                                {
                                                    cb.ShowTextAligned(string.IsNullOrWhiteSpace(objdetailscollections.textAlign) ? 0 : (Convert.ToInt16(objdetailscollections.textAlign) == 3 ? 0 : Convert.ToInt16(objdetailscollections.textAlign)), inneritem, Xcoordinate + CurrPagewidth, YTextCoordinate - CurrPageheight, objdetailscollections.orientation != "" ? Convert.ToSingle(objdetailscollections.orientation) : 0f);

                                                }
                                                CurrPagewidth += 7f;
                                                CurrPageheight += 7f;

                                            }
                                        }
                                        else if (Convert.ToSingle(objdetailscollections.orientation) == 360f || Convert.ToSingle(objdetailscollections.orientation) == 0f)
                                        {

                                            // At 0° or 360° each line steps down by one font size.
                                            CurrPagewidth = 0f;
                                            CurrPageheight = 0f;
                                            if (!string.IsNullOrWhiteSpace(objdetailscollections.textAlign))
                                            {
                                                if (Convert.ToInt16(objdetailscollections.textAlign) == 3)
                                                {
                                                    foreach (string inneritem in lines)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(inneritem))
                                                        {
                                                            cb.ShowTextAligned(PdfContentByte.ALIGN_CENTER, inneritem, TemplatePageWidth / 2, YTextCoordinate - CurrPageheight, 0);
                                                        }
                                                        CurrPagewidth += 0;
                                                        CurrPageheight += Convert.ToInt32(objdetailscollections.fontsize);

                                                    }
                                                }
                                                else if (!string.IsNullOrWhiteSpace(objdetailscollections.LabelAlign) && Convert.ToInt16(objdetailscollections.LabelAlign) == 1)
                                                {
                                                    // LabelAlign 1: half the page width minus half the
                                                    // measured width.
                                                    System.Windows.Forms.Form frm = new System.Windows.Forms.Form();
                                                    Graphics graphics = frm.CreateGraphics();
                                                    System.Drawing.Font stringFont = new System.Drawing.Font("Arial", fontSize, System.Drawing.FontStyle.Bold);
                                                    System.Drawing.Size rect = graphics.MeasureString(buffer.ToString(), stringFont).ToSize();
                                                    stringFont.Dispose();
                                                    graphics.Dispose();
                                                    frm.Dispose();
                                                    float txtwidth = rect.Width / 2;
                                                    float txtwidth1 = (TemplatePageWidth / 2) - txtwidth;
                                                    foreach (string inneritem in lines)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(inneritem))
                                                        {
                                                            cb.ShowTextAligned(PdfContentByte.ALIGN_LEFT, inneritem, txtwidth1, YTextCoordinate - CurrPageheight, 0);
                                                        }
                                                        CurrPagewidth += 0;
                                                        CurrPageheight += Convert.ToInt32(objdetailscollections.fontsize);

                                                    }
                                                }
                                            }
                                            // Centring on Xcoordinate plus half the measured
                                            // width.
                                            if (!string.IsNullOrWhiteSpace(objdetailscollections.textAlign) && !string.IsNullOrWhiteSpace(objdetailscollections.LabelAlign) && Convert.ToInt16(objdetailscollections.LabelAlign) == 0 && Convert.ToInt16(objdetailscollections.textAlign) == 1)
                                            {
                                                System.Windows.Forms.Form frm = new System.Windows.Forms.Form();
                                                Graphics graphics = frm.CreateGraphics();
                                                System.Drawing.Font stringFont = new System.Drawing.Font("Arial", fontSize, System.Drawing.FontStyle.Bold);
                                                System.Drawing.Size rect = graphics.MeasureString(buffer.ToString(), stringFont).ToSize();
                                                stringFont.Dispose();
                                                graphics.Dispose();
                                                frm.Dispose();
                                                float txtwidth = rect.Width / 2;
                                                txtwidth = Xcoordinate + txtwidth;
                                                foreach (string inneritem in lines)
                                                {
                                                    if (!string.IsNullOrWhiteSpace(inneritem))
                                                    {
                                                        cb.ShowTextAligned(PdfContentByte.ALIGN_CENTER, inneritem, txtwidth, YTextCoordinate - CurrPageheight, 0);
                                                    }
                                                    CurrPagewidth += 0;
                                                    CurrPageheight += Convert.ToInt32(objdetailscollections.fontsize);

                                                }
                                            }

                                            // Default case: the template position with the
                                            // textAlign mapping.
                                            if (string.IsNullOrWhiteSpace(objdetailscollections.textAlign) || ((Convert.ToInt16(objdetailscollections.textAlign) != 3) && (string.IsNullOrWhiteSpace(objdetailscollections.LabelAlign) || Convert.ToInt16(objdetailscollections.LabelAlign) != 1) && Convert.ToInt16(objdetailscollections.textAlign) != 1))
                                            {
                                                foreach (string inneritem in lines)
                                                {
                                                    if (!string.IsNullOrWhiteSpace(inneritem))
                                                    {
                                                        cb.ShowTextAligned(string.IsNullOrWhiteSpace(objdetailscollections.textAlign) ? 0 : (Convert.ToInt16(objdetailscollections.textAlign) == 3 ? 0 : Convert.ToInt16(objdetailscollections.textAlign)), inneritem, Xcoordinate + CurrPagewidth, YTextCoordinate - CurrPageheight, objdetailscollections.orientation != "" ? Convert.ToSingle(objdetailscollections.orientation) : 0f);
                                                    }
                                                    CurrPagewidth += 0;
                                                    CurrPageheight += Convert.ToInt32(objdetailscollections.fontsize);

                                                }
                                            }

                                        }
                                    }
                                    else
                                    {

                                        // Single-line text. Only the last case below applies the
                                        // field's orientation; the centring cases always draw at
                                        // 0°.
                                        if (!string.IsNullOrWhiteSpace(objdetailscollections.textAlign))
                                        {
                                            if (Convert.ToInt16(objdetailscollections.textAlign) == 3)
                                            {
                                                // textAlign 3 centres the text across the page width
                                                // at YTextCoordinate.
                                                cb.ShowTextAligned(PdfContentByte.ALIGN_CENTER, stringValue.ToString(), TemplatePageWidth / 2, YTextCoordinate, 0);
                                            }
                                            else if (!string.IsNullOrWhiteSpace(objdetailscollections.LabelAlign) && Convert.ToInt16(objdetailscollections.LabelAlign) == 1)
                                            {
                                                // LabelAlign 1 measures testdata, not the printed
                                                // value, in bold Arial and starts at half the page
                                                // width minus half that width.
                                                System.Windows.Forms.Form frm = new System.Windows.Forms.Form();
                                                Graphics graphics = frm.CreateGraphics();
                                                System.Drawing.Font stringFont = new System.Drawing.Font("Arial", fontSize, System.Drawing.FontStyle.Bold);
                                                System.Drawing.Size rect = graphics.MeasureString(objdetailscollections.testdata.ToString(), stringFont).ToSize();
                                                stringFont.Dispose();
                                                graphics.Dispose();
                                                frm.Dispose();
                                                float txtwidth = rect.Width / 2;
                                                float txtwidth1 = (TemplatePageWidth / 2) - txtwidth;
                                                cb.ShowTextAligned(PdfContentByte.ALIGN_LEFT, stringValue.ToString(), txtwidth1, YTextCoordinate, 0);
                                            }
                                        }

                                        // textAlign 1 with LabelAlign blank or 0 centres on
                                        // Xcoordinate plus half the measured testdata width.
                                        if (!string.IsNullOrWhiteSpace(objdetailscollections.textAlign) && (string.IsNullOrWhiteSpace(objdetailscollections.LabelAlign) || Convert.ToInt16(objdetailscollections.LabelAlign) == 0) && Convert.ToInt16(objdetailscollections.textAlign) == 1)
                                        {
                                            System.Windows.Forms.Form frm = new System.Windows.Forms.Form();
                                            Graphics graphics = frm.CreateGraphics();
                                            System.Drawing.Font stringFont = new System.Drawing.Font("Arial", fontSize, System.Drawing.FontStyle.Bold);
                                            System.Drawing.Size rect = graphics.MeasureString(objdetailscollections.testdata.ToString(), stringFont).ToSize();
                                            stringFont.Dispose();
                                            graphics.Dispose();
                                            frm.Dispose();
                                            float txtwidth = rect.Width / 2;
                                            txtwidth = Xcoordinate + txtwidth;
                                            cb.ShowTextAligned(PdfContentByte.ALIGN_CENTER, stringValue.ToString(), txtwidth, YTextCoordinate, 0);
                                        }

                                        // Every other case uses the template position, the
                                        // textAlign mapping and the field's rotation.
                                        if (string.IsNullOrWhiteSpace(objdetailscollections.textAlign) || ((Convert.ToInt16(objdetailscollections.textAlign) != 3) && (string.IsNullOrWhiteSpace(objdetailscollections.LabelAlign) || Convert.ToInt16(objdetailscollections.LabelAlign) != 1) && Convert.ToInt16(objdetailscollections.textAlign) != 1))
                                        {
                                            cb.ShowTextAligned(string.IsNullOrWhiteSpace(objdetailscollections.textAlign) ? 0 : (Convert.ToInt16(objdetailscollections.textAlign) == 3 ? 0 : Convert.ToInt16(objdetailscollections.textAlign)), stringValue.ToString(), Xcoordinate, YTextCoordinate, objdetailscollections.orientation != "" ? Convert.ToSingle(objdetailscollections.orientation) : 0f);

                                        }
                                    }
                                }
                                // Closes the text block for this field once, after all order lines
                                // have drawn, matching its single BeginText.
                                cb.EndText();
                            }
                        }
                        // Next copy number, which the itemincrement token will print.
                        i++;
                        // Each copy goes on a new page when more than one is requested; with poqty
                        // 1 the single page is left as it is.
                        if (poqty > 1)
                        {
                            doc.NewPage();
                        }
                    }
                }

                // Closing the document finishes the PDF, and the file must be complete before
                // printing reads it.
                doc.Close();
                writer.Close();


                // Printing is skipped when there were no fields, which matches the drawing guard
                // above.
                if (objtemplatedetailslist.Count > 0)
                {
                    //Code to Print the converted document
                    TemplatePageWidth = Convert.ToSingle(templateheaderwidth) * 96.0f;
                    // The page size is recomputed from the same strings, so it has the same values
                    // as the drawing used.
                    TemplatePageheight = Convert.ToSingle(templateheaderheight) * 96.0f;
                    // Passes the template name, the page size, the printer and the "PO" tag to
                    // ConvertPdfToPrintMultipleImageCopies.
                    ConvertPdfToPrintMultipleImageCopies(Templatename, TemplatePageWidth, TemplatePageheight, PrinterName, "PO");
                }

            }
            catch (Exception e)
            {
                // Rethrows with the original stack trace. If the failure came after the writer was
                // opened, the PDF may be left unfinished.
                throw;
            }
            // The empty string set at the start.
            return lblValue;
        }
    }
}
