/*
 * Renders one sales-receipt label with iTextSharp. It clears the previous PDF and print image,
 * draws every template field on a single PDF page, closes the file and, when the template has
 * fields, passes it to ConvertPdfToPrintImage. Image fields use base64 data, default.png or a file
 * named in lobjDataExtension. Barcode fields build Code 128, QR, Data Matrix, UPC-A or Code 39
 * symbols, and every other field is text with a chosen base font, colour, angle and wrapping.
 * Values come from keywords, caller arguments, reflection on each clsSalesReceiptLineItems row and
 * the lobjDataExtension dictionary, and all of them pass through one shared result variable and
 * one shared row counter.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.IO;
using System.Management;
using System.Collections;
using System.Text;
using ZXing;
using ZXing.Common;
using System.Linq;
using NReco.PdfRenderer;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace LabelConnector
{
    public partial class clsTemplateLabelXmlwork
    {
        /// <summary>
        /// Draws every template field into a one-page PDF sized from the template header, then
        /// turns that PDF into the print image for PrinterName. Field values come from each line
        /// item in objdatasource by reflection, with lobjDataExtension as the fallback, keyed by
        /// the trimmed, upper-cased field name. Any exception that escapes the inner handlers lands
        /// in the method-level catch, which skips both closing the PDF and building the print
        /// image.
        /// </summary>
        public string PrintTemplateForSalesReceiptMultiple(string Templatename, string templateheaderwidth,
      string templateheaderheight, string TransType, int SalesReceiptPrintQty, int qtyOnLbl, List<clsTemplateLabelXmlwork> objtemplatedetailslist,
      ArrayList objdatasource, string pstrQtyContainerCheck, string pstrdecnumber, string qtypercontianerField,
      string pstrbarcodevalue, string pstrcarrier, Dictionary<string, string> lobjDataExtension, string editDesc, string PrinterName)
        {
            // Wrapped text is cut into lines on CRLF only, so a lone "\n" does not start a new
            // line at this split.
            string[] splitters = { "\r\n" };

            // Holds the print-image path, which this method uses only to remove the previous
            // image. ConvertPdfToPrintImage receives Templatename, not this path.
            String path = null;
            // Page width in PDF units, set once the header strings are parsed. Every centring
            // branch that uses half the label width reads it again.
            float headerwidth = 0f;
            // Label height in the same units. Fields rotated to 90° and 270° are centred against
            // half of it.
            float headerheight = 0f;
            // Running x offset between wrapped lines. Each orientation branch resets it before
            // drawing its first line, so the starting 48 is replaced before any line uses it.
            float widthneworgiginal = 48f;
            // Running y offset between wrapped lines, reset the same way. Branches that stack
            // lines downward add one font size to it per line.
            float heightneworgiginal = 48f;
            // Out target shared by every double.TryParse in the salesprice branches. Only the true
            // or false result of each parse decides the path taken.
            double resultdouble;
            // QR width in template units plus the 0.25 added in the QR block. It is assigned only
            // there.
            double widthqr = 0d;
            // Whole-number QR side length, passed to BarcodeQRCode as both width and height.
            int qrsize = 0;
            // Entries of a delimited datasource for the field being processed. It is rebuilt for
            // every row of every delimited field.
            List<string> rowsDataValue = null;
            string PDFPrinting = string.Empty;
            // Label settings are read through this object at the point of use. Keys such as
            // SubItemOfBarcode and LineBreakEnable are therefore looked up again for every entry
            // or row that needs them, not once per call.
            QBConfiguration config = new QBConfiguration();

            // The print image is written to PdfPrintImagesList\<template>\<template>.Tiff under
            // %appdata%. It and the PDF are deleted first, so a run that fails leaves neither file
            // from an earlier label in place.
            path = System.Environment.ExpandEnvironmentVariables("%appdata%" + "\\QuickBooks Label Connector\\PdfPrintImagesList\\" + Templatename + "\\" + Templatename + ".Tiff");
            // This is the same path as TemplateLabelPDF. The PDF is written fresh on every call.
            string pdfPath = System.Environment.ExpandEnvironmentVariables("%appdata%" + "\\QuickBooks Label Connector\\ZPLPrint\\" + Templatename + ".pdf");

            // The catch at the end rethrows with a bare throw, so the caller receives the original
            // exception and its stack trace.
            try
            {
                // The old PDF is removed before a new FileStream is opened on the same path
                // further down.
                if (File.Exists(pdfPath))
                {
                    // GC.Collect with WaitForPendingFinalizers runs the finalizers of unreachable
                    // objects, releasing file handles they still hold. File.Delete throws
                    // IOException while any handle keeps the file open. That exception would end
                    // in the method-level catch and stop the print.
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                    File.Delete(pdfPath);
                }
                // The print image is cleared the same way before any drawing starts, so an image
                // left from an earlier call is gone before the new PDF exists.
                if (File.Exists(path))
                {
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                    File.Delete(path);
                }

                // Only the Type of this instance is used. Every reflection read takes its value
                // from a row of objdatasource, cast to clsSalesReceiptLineItems at the point of
                // the read.
                clsSalesReceiptLineItems lobjSalesReceiptLine = null;
                Type type;
                // result is shared by every field and every row. A branch that assigns nothing
                // leaves the previous field's value in place, and that value then prints on this
                // field.
                object result = null;
                lobjSalesReceiptLine = new clsSalesReceiptLineItems();
                // Every data-source name is resolved as a property of clsSalesReceiptLineItems
                // through this Type. A name with no matching public property gives a null
                // PropertyInfo. The NullReferenceException from GetValue on it is what sends the
                // lookup to lobjDataExtension in the catch blocks.
                type = lobjSalesReceiptLine.GetType();

                string TemplateLabelPDF;
                // Rebuilt from the same template name, so it names the file deleted above as
                // pdfPath.
                TemplateLabelPDF = System.Environment.ExpandEnvironmentVariables("%appdata%" + "\\QuickBooks Label Connector\\ZPLPrint\\" + Templatename + ".pdf");
                // Opening a FileStream with FileMode.Create throws DirectoryNotFoundException if
                // ZPLPrint is missing, so the folder is created first.
                if (!Directory.Exists(System.Environment.ExpandEnvironmentVariables("%appdata%" + "\\QuickBooks Label Connector\\ZPLPrint")))
                {
                    // CreateDirectory also creates any missing parent, so the QuickBooks Label
                    // Connector folder is created here if it did not exist.
                    Directory.CreateDirectory(System.Environment.ExpandEnvironmentVariables("%appdata%" + "\\QuickBooks Label Connector\\ZPLPrint"));
                }
                // The page size is the header size times 96, so a header of "4" by "2" gives a 384
                // by 192 page. Convert.ToSingle parses with the current culture, so "4.5" and
                // "4,5" read differently under different regional settings.
                headerwidth = Convert.ToSingle(templateheaderwidth) * 96;
                // A header string that does not parse throws FormatException here. At that point
                // the old files are already deleted but the new PDF is not yet created, and the
                // rethrow passes the exception to the caller.
                headerheight = Convert.ToSingle(templateheaderheight) * 96; ;

                // Zero margins make the page the whole label, so field coordinates map straight
                // onto it.
                iTextSharp.text.Document document = new iTextSharp.text.Document(new iTextSharp.text.Rectangle(headerwidth, headerheight), 0f, 0f, 0f, 0f);
                // The writer owns the FileStream. The file is complete on disk only after
                // document.Close.
                PdfWriter writer = PdfWriter.GetInstance(document, new FileStream(TemplateLabelPDF, FileMode.Create));
                // Opening the document starts its only page. The template loop below draws onto
                // that page and never starts another one.
                document.Open();
                // Every field is drawn on DirectContent at an absolute position. Nothing goes
                // through document.Add, so no text flows from one place to the next.
                PdfContentByte cb = writer.DirectContent;
                // rect is the page minus its margins. With all four margins at zero, the four
                // adjustments below leave it equal to the page.
                iTextSharp.text.Rectangle rect = new iTextSharp.text.Rectangle(document.PageSize);
                rect.Left += document.LeftMargin;
                rect.Right -= document.RightMargin;
                rect.Top -= document.TopMargin;
                rect.Bottom += document.BottomMargin;
                // One row counter serves every field's loop and is reset by each of them. It
                // indexes objdatasource for the reflection reads.
                int intitertemplatedetails = 0;
                // With no fields nothing is drawn, and the print-image step after Close is skipped
                // as well.
                if (objtemplatedetailslist.Count > 0)
                {
                    // Fields are drawn in list order, and in a PDF later drawing is painted over
                    // earlier drawing. A field further down the list therefore covers any area it
                    // shares with an earlier one.
                    foreach (clsTemplateLabelXmlwork objtemplatedetails in objtemplatedetailslist)
                    {
                        // Template positions are divided by 0.010416, which multiplies them by
                        // about 96.006, so an xposition of "1.5" lands at about 144.01. PDF user
                        // space has its origin at the bottom-left, so yposition counts up from the
                        // bottom edge.
                        float positionx = Convert.ToSingle(objtemplatedetails.xposition) / (float)0.010416;
                        // The y value is measured from the bottom edge. For text it is the
                        // baseline, and for images and barcodes it is the lower-left corner.
                        float positiony = Convert.ToSingle(objtemplatedetails.yposition) / (float)0.010416;
                        // An empty fontsize becomes 0, which the barcode blocks treat as "no
                        // human-readable text".
                        float fontsizeForPrint = objtemplatedetails.fontsize != "" ? Convert.ToSingle(objtemplatedetails.fontsize) : 0;
                        // Heights use the same scale as positions. newheight is the bar height
                        // that barcodes are stretched to, so imgheight "0.5" gives about 48.0.
                        float? newheight = objtemplatedetails.imgheight != "" ? Convert.ToSingle(objtemplatedetails.imgheight) / ((float)0.010416) : 0;
                        // imgwidth and imgnewwidth are scaled like positions, so "2" gives about
                        // 192.01. An empty string gives 0 instead of throwing.
                        float? newwidth = objtemplatedetails.imgwidth != "" ? Convert.ToSingle(objtemplatedetails.imgwidth) / ((float)0.010416) : 0;
                        float? newwidth1 = objtemplatedetails.imgnewwidth != "" ? Convert.ToSingle(objtemplatedetails.imgnewwidth) / ((float)0.010416) : 0f;
                        {
                            // "line" fields take the image path as well. fieldtype is compared
                            // trimmed and lower-cased.
                            if (objtemplatedetails.fieldtype.ToLower().Trim() == "image" || objtemplatedetails.fieldtype.ToLower().Trim() == "line")
                            {
                                // A datasourcetext of "0" or blank means the picture comes from
                                // the template itself rather than from a per-receipt lookup.
                                if (objtemplatedetails.datasourcetext == "0" || string.IsNullOrWhiteSpace(objtemplatedetails.datasourcetext))
                                {
                                    // A non-blank imagestring is treated as base64 picture data. A
                                    // blank one switches to the bundled default.png.
                                    if (!string.IsNullOrWhiteSpace(objtemplatedetails.imagestring))
                                    {
                                        // Convert.FromBase64String throws FormatException on a
                                        // malformed string. That lands in the method-level catch
                                        // and ends the whole label.
                                        byte[] imageBytes = Convert.FromBase64String(objtemplatedetails.imagestring);
                                        // GetInstance works out the picture format from the bytes
                                        // themselves. Data it cannot read as a picture throws into
                                        // the method-level catch.
                                        iTextSharp.text.Image img = iTextSharp.text.Image.GetInstance(imageBytes);
                                        // Embedded images are sized to half the raw imgwidth and
                                        // imgheight numbers, not scaled by 0.010416 like
                                        // positions. ScaleAbsolute sets the final size, so the
                                        // width-to-height ratio comes from the template values,
                                        // not from the picture.
                                        img.ScaleToFit(Convert.ToSingle(objtemplatedetails.imgwidth) / 2, Convert.ToSingle(objtemplatedetails.imgheight) / 2);
                                        img.ScaleAbsolute(Convert.ToSingle(objtemplatedetails.imgwidth) / 2, Convert.ToSingle(objtemplatedetails.imgheight) / 2);
                                        // SetAbsolutePosition places the image's lower-left corner
                                        // at the template point, and AddImage needs that absolute
                                        // position to know where to draw.
                                        img.SetAbsolutePosition(positionx, positiony);
                                        // An empty orientation draws the image unrotated. Any
                                        // other value must parse as a number, or Convert.ToSingle
                                        // throws into the method-level catch.
                                        img.RotationDegrees = objtemplatedetails.orientation != "" ? Convert.ToSingle(objtemplatedetails.orientation) : 0;
                                        cb.AddImage(img);
                                    }
                                    else
                                    {
                                        // The fallback default.png is sized to the full imgwidth
                                        // and imgheight, twice the size an embedded image gets
                                        // from the same template values.
                                        iTextSharp.text.Image img = iTextSharp.text.Image.GetInstance(System.Environment.ExpandEnvironmentVariables("%appdata%" + @"\QuickBooks Label Connector\Images\default.png"));
                                        // A missing default.png makes GetInstance throw, which
                                        // ends the whole label in the method-level catch. For
                                        // example, imgwidth "100" and imgheight "50" give a 100 by
                                        // 50 picture here, but 50 by 25 for base64 data.
                                        img.ScaleToFit(Convert.ToSingle(objtemplatedetails.imgwidth), Convert.ToSingle(objtemplatedetails.imgheight));
                                        img.ScaleAbsolute(Convert.ToSingle(objtemplatedetails.imgwidth), Convert.ToSingle(objtemplatedetails.imgheight));
                                        img.SetAbsolutePosition(positionx, positiony);
                                        img.RotationDegrees = objtemplatedetails.orientation != "" ? Convert.ToSingle(objtemplatedetails.orientation) : 0;
                                        cb.AddImage(img);
                                    }
                                }
                                else
                                {
                                    #region
                                    // Only a null dictionary or a null datasource can make this
                                    // lookup throw, and the catch then leaves an empty file name.
                                    try
                                    {
                                        // Dynamic image fields look up a file name in
                                        // lobjDataExtension under datasourcetext first, then under
                                        // datasource, both trimmed and upper-cased. When neither
                                        // key exists, the name is empty.
                                        string valentityname = string.Empty;
                                        // Keys are trimmed and upper-cased before the lookup, so a
                                        // datasourcetext of " logo " is looked up as "LOGO".
                                        if (lobjDataExtension.ContainsKey(objtemplatedetails.datasourcetext.Trim().ToUpper()))
                                        {
                                            lobjDataExtension.TryGetValue(objtemplatedetails.datasourcetext.Trim().ToUpper(), out valentityname);
                                            result = valentityname;
                                        }
                                        else if (lobjDataExtension.ContainsKey(objtemplatedetails.datasource.Trim().ToUpper()))
                                        {


                                            lobjDataExtension.TryGetValue(objtemplatedetails.datasource.Trim().ToUpper(), out valentityname);
                                            result = valentityname;
                                        }
                                        else
                                        {
                                            result = string.Empty;
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        result = string.Empty;
                                    }
                                    #endregion

                                    #region New Code Added for customer Image

                                    // The file name is joined to the custom image folder with a
                                    // backslash. An empty name gives the folder path itself, which
                                    // File.Exists reports as false, so nothing is drawn.
                                    String selectedImagePath = config.GetLabelConfigSettings("SelectedCustomImageDirectoryPath").ToString();


                                    // For example, a custom folder of C:\Images and a name of
                                    // logo.png give C:\Images\logo.png. A name that holds a
                                    // subfolder is joined as written.
                                    String path1 = selectedImagePath + @"\" + result;

                                    #endregion
                                    #region | Added for Xcel Sync |



                                    // When Excel sync is "1" and its path is set, images come from
                                    // the folder holding that path, and the custom image folder is
                                    // not used. A setting of C:\Data\items.xlsx makes photo.png
                                    // resolve to C:\Data\photo.png.
                                    if (config.GetLabelConfigSettings("SOSyncExcelData").ToString() == "1" && config.GetLabelConfigSettings("SelectedExcelDirectoryPath").ToString() != "")
                                    {

                                        // The Excel path replaces the custom folder for this
                                        // field, and the custom folder value read above is not
                                        // used.
                                        selectedImagePath = config.GetLabelConfigSettings("SelectedExcelDirectoryPath").ToString();
                                        String fp = "";
                                        if (selectedImagePath != null && selectedImagePath != "")
                                        {
                                            // GetDirectoryName strips the workbook file name. For
                                            // a root path such as C:\ it returns null, and the
                                            // join then starts with a bare backslash.
                                            fp = Path.GetDirectoryName(selectedImagePath);
                                        }
                                        path1 = fp + @"\" + ((result != null) ? result.ToString() : null);
                                    }
                                    #endregion
                                    // A missing file draws nothing at all; only the static case
                                    // falls back to default.png.
                                    if (File.Exists(path1))
                                    {
                                        // The File.Exists test above uses path1 as written, while
                                        // loading here expands any %NAME% environment references
                                        // in it.
                                        iTextSharp.text.Image imgs = iTextSharp.text.Image.GetInstance(System.Environment.ExpandEnvironmentVariables(path1));
                                        // Dynamic images follow the same half-size rule as base64
                                        // images, so an imgwidth of "100" gives a 50-wide picture.
                                        imgs.ScaleToFit(Convert.ToSingle(objtemplatedetails.imgwidth) / 2, Convert.ToSingle(objtemplatedetails.imgheight) / 2);
                                        imgs.ScaleAbsolute(Convert.ToSingle(objtemplatedetails.imgwidth) / 2, Convert.ToSingle(objtemplatedetails.imgheight) / 2);
                                        imgs.SetAbsolutePosition(positionx, positiony);
                                        imgs.RotationDegrees = objtemplatedetails.orientation != "" ? Convert.ToSingle(objtemplatedetails.orientation) : 0;
                                        cb.AddImage(imgs);
                                    }
                                }
                            }
                            else
                            {
                                // Each barcode type below is tested in its own if, so a
                                // barcodetype matches at most one of them and an unknown type
                                // draws nothing.
                                if (objtemplatedetails.fieldtype.ToLower().Trim() == "barcode")
                                {
                                    // barcodetype is lower-cased but not trimmed, so a value with
                                    // surrounding spaces matches none of the types.
                                    if (objtemplatedetails.barcodetype.ToString().ToLower() == "code128")
                                    {
                                        // One Barcode128 serves all rows. Code is overwritten on
                                        // every pass of the row loop, so only the last line item's
                                        // value is encoded.
                                        Barcode128 code128 = new Barcode128();
                                        // Centre alignment applies to the human-readable line
                                        // printed with the bars.
                                        code128.TextAlignment = Element.ALIGN_CENTER;
                                        // The counter is shared with every other field and is
                                        // reset to 0 here. An empty objdatasource skips the loop
                                        // and leaves the barcode without a code, so nothing is
                                        // drawn.
                                        for (intitertemplatedetails = 0; intitertemplatedetails < objdatasource.Count; intitertemplatedetails++)
                                        {
                                            string concateValue = string.Empty;
                                            StringBuilder sb = new StringBuilder();

                                            #region Delimeter Concatenation
                                            //If the delimiter is a concatenate value
                                            if (!String.IsNullOrEmpty(objtemplatedetails.delimiter))
                                            {
                                                // The delimiter in datasource is replaced with "~"
                                                // and the string is split on "~", so a "~" already
                                                // in datasource also separates entries. For example,
                                                // datasource "ItemName,Static1" with delimiter ","
                                                // gives the entries "ItemName" and "Static1".
                                                rowsDataValue = new List<string>();
                                                // staticcount selects which name∬value pair a
                                                // Static1 entry takes: the first Static1 gets pair
                                                // 0, the next gets pair 1, and so on. It restarts at
                                                // 0 for every row.
                                                int staticcount = 0;
                                                var delimiter = objtemplatedetails.delimiter;
                                                // The IsNullOrEmpty test above matters here, because
                                                // String.Replace throws ArgumentException for an
                                                // empty old value. A null datasource throws outside
                                                // the entry try and ends the label in the
                                                // method-level catch.
                                                string datasource = objtemplatedetails.datasource.Replace(objtemplatedetails.delimiter, "~");
                                                // Split keeps empty pieces, so "ItemName,,Rate"
                                                // gives three entries with an empty one in the
                                                // middle. The empty entry has no property, so it
                                                // fails reflection and is looked up in
                                                // lobjDataExtension under an empty key, then under
                                                // the full datasource.
                                                rowsDataValue = datasource.Split('~').ToList<string>();
                                                foreach (string datasourceConcat in rowsDataValue)
                                                {
                                                    // Newlines and outer spaces are stripped before the
                                                    // property lookup, but the keyword tests below use
                                                    // the entry lower-cased only. An entry such as "
                                                    // static" therefore misses the keyword and goes to
                                                    // reflection.
                                                    System.Reflection.PropertyInfo propertyInfo = type.GetProperty(datasourceConcat.ToString().Replace(Environment.NewLine, string.Empty).Trim());
                                                    try
                                                    {
                                                        if (datasourceConcat.ToString().ToLower() == "static")
                                                        {
                                                            // "static" prints the template's testdata unchanged.
                                                            result = objtemplatedetails.testdata.ToString();
                                                        }
                                                        else
                                                        {
                                                            // datasourcetext holds name∬value pairs separated by
                                                            // the same delimiter. With delimiter "," and
                                                            // datasourcetext "a∬X,b∬Y", the first Static1 entry
                                                            // gives "X" and the second gives "Y". Pairs without
                                                            // ∬ are not counted. When no pair is left, result
                                                            // keeps the previous entry's value and that value is
                                                            // joined again.
                                                            if (datasourceConcat.ToString().ToLower() == "Static1".ToLower())
                                                            {
                                                                /*Get Static Data*/
                                                                string staticText = objtemplatedetails.datasourcetext.Replace(objtemplatedetails.delimiter, "~");
                                                                List<string> staticrowsDataValue = staticText.Split('~').ToList<string>();
                                                                int staticcounter = 0;
                                                                foreach (string staticdatasourceConcat in staticrowsDataValue)
                                                                {
                                                                    // A pair is split at every ∬, and only the piece
                                                                    // after the first one is used, so "a∬X∬Z" gives "X".
                                                                    var staticdata = staticdatasourceConcat.Split('∬');
                                                                    if (staticdata.Length > 1)
                                                                    {
                                                                        if (staticcounter == staticcount)
                                                                        {
                                                                            result = staticdata[1];
                                                                            staticcount++;
                                                                            break;
                                                                        }
                                                                        staticcounter++;
                                                                    }
                                                                }
                                                            }
                                                            else if (datasourceConcat.ToString().ToLower() == "timestamp")
                                                            {
                                                                // DateTime.Now is local time, so the printed stamp
                                                                // follows the machine's time zone.
                                                                DateTime getDate = DateTime.Now;
                                                                // Formatted with the ModGlobal.TimeStamp pattern at
                                                                // render time. Every field reads DateTime.Now
                                                                // separately.
                                                                result = getDate.ToString(ModGlobal.TimeStamp);
                                                            }
                                                            else if (datasourceConcat.ToString().ToLower() == "DateStamp".ToLower())
                                                            {
                                                                DateTime getDate = DateTime.Now;
                                                                // DateStamp is the current date moved by
                                                                // ModGlobal.DateShift days, where a negative shift
                                                                // moves it back. It is formatted with
                                                                // ModGlobal.DataStamp, so a shift of 30 prints the
                                                                // date 30 days ahead.
                                                                getDate = getDate.AddDays(ModGlobal.DateShift);
                                                                // A null or empty pattern falls back to the general
                                                                // date and time format of the current culture. A
                                                                // pattern that DateTime.ToString rejects throws
                                                                // FormatException, and the catch then uses
                                                                // lobjDataExtension.
                                                                result = getDate.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                            }
                                                            else if (datasourceConcat.ToString().ToLower() == "barcodevalue")
                                                            {
                                                                // barcodevalue comes from the caller's
                                                                // pstrbarcodevalue and is the same for every row.
                                                                result = pstrbarcodevalue;
                                                            }
                                                            else if (datasourceConcat.ToString().ToLower() == "Item Name/Number".ToLower()
                                                            && config.GetLabelConfigSettings("SubItemOfBarcode") == "1"
                                                            && !string.IsNullOrEmpty(((clsSalesReceiptLineItems)objdatasource[intitertemplatedetails]).SubItemof))
                                                            {
                                                                // With SubItemOfBarcode set to "1", this entry takes
                                                                // SalesReceiptItemName from the current line item
                                                                // whenever that item has a SubItemof.
                                                                result = ((clsSalesReceiptLineItems)objdatasource[intitertemplatedetails]).SalesReceiptItemName.ToString();
                                                            }
                                                            else
                                                            {
                                                                // Reflection read on the current row. A null
                                                                // PropertyInfo throws here, and the catch falls back
                                                                // to lobjDataExtension.
                                                                result = propertyInfo.GetValue((clsSalesReceiptLineItems)objdatasource[intitertemplatedetails], null);


                                                            }
                                                        }
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        // The fallback tries the entry's own upper-cased
                                                        // name first, then the whole datasource string. The
                                                        // second key matches only when the dictionary holds
                                                        // the full, unsplit datasource text.
                                                        result = string.Empty;

                                                        // Only a null dictionary, or a null datasource on
                                                        // the second test, can throw here, and the catch
                                                        // turns that into an empty value.
                                                        try
                                                        {
                                                            string valentityname = string.Empty;
                                                            if (lobjDataExtension.ContainsKey(datasourceConcat.Trim().ToUpper()))
                                                            {
                                                                lobjDataExtension.TryGetValue(datasourceConcat.Trim().ToUpper(), out valentityname);
                                                                result = valentityname;
                                                            }
                                                            else if (lobjDataExtension.ContainsKey(objtemplatedetails.datasource.Trim().ToUpper()))
                                                            {
                                                                lobjDataExtension.TryGetValue(objtemplatedetails.datasource.Trim().ToUpper(), out valentityname);
                                                                result = valentityname;
                                                            }
                                                            else
                                                            {
                                                                result = string.Empty;
                                                            }
                                                        }
                                                        catch (Exception ex1)
                                                        {
                                                            result = string.Empty;
                                                        }

                                                    }
                                                    // Empty values are skipped together with their
                                                    // delimiter. Values "A", "" and "C" with delimiter
                                                    // "-" build "A-C-", never "A--C-".
                                                    if (!String.IsNullOrEmpty(Convert.ToString(result)))
                                                    {
                                                        // result is appended as an object, so numbers and
                                                        // dates use their own ToString. The delimiter
                                                        // follows every value, including the last one.
                                                        sb.Append(result);
                                                        sb.Append(delimiter);
                                                    }
                                                }

                                                if (sb.Length != 0)
                                                {
                                                    // Drops the delimiter left by the last append, so
                                                    // "A-C-" becomes "A-C". Every "∬∬" is then removed
                                                    // and every "--" becomes a space, including such
                                                    // sequences inside the data. When every entry was
                                                    // empty, sb stays empty and result keeps the last
                                                    // entry's value.
                                                    result = sb.ToString().Remove(sb.Length - objtemplatedetails.delimiter.Length, objtemplatedetails.delimiter.Length);
                                                    result = result.ToString().Replace("∬∬", "");
                                                    result = result.ToString().Replace("--", " ");
                                                }
                                            }
                                            #endregion
                                            else
                                            {
                                                // Without a delimiter, datasourcetext names a single
                                                // source. datasource is used only as the second
                                                // dictionary key in the fallback.
                                                System.Reflection.PropertyInfo propertyInfo = type.GetProperty(objtemplatedetails.datasourcetext.ToString().Replace(Environment.NewLine, string.Empty).Trim());
                                                try
                                                {
                                                    // The keyword tests compare the whole lower-cased
                                                    // datasourcetext without trimming it, while the
                                                    // property lookup above trims it. " Static " is
                                                    // therefore not treated as the static keyword.
                                                    if (objtemplatedetails.datasourcetext.ToString().ToLower() == "static")
                                                    {

                                                        result = objtemplatedetails.testdata.ToString();
                                                    }
                                                    else if (objtemplatedetails.datasourcetext.ToString().ToLower() == "timestamp")
                                                    {
                                                        DateTime getDate = DateTime.Now;
                                                        result = getDate.ToString(ModGlobal.TimeStamp);
                                                    }
                                                    else if (objtemplatedetails.datasourcetext.ToString().ToLower() == "DateStamp".ToLower())
                                                    {
                                                        DateTime getDate = DateTime.Now;
                                                        getDate = getDate.AddDays(ModGlobal.DateShift);
                                                        result = getDate.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                    }
                                                    else if (objtemplatedetails.datasourcetext.ToString().ToLower() == "barcodevalue")
                                                    {
                                                        result = pstrbarcodevalue;
                                                    }
                                                    else if (objtemplatedetails.datasourcetext.ToLower() == "salesprice")
                                                    {
                                                        // salesprice is formatted with "N2" under the
                                                        // current culture, so 1234.5 becomes "1,234.50"
                                                        // where the group separator is a comma. A value that
                                                        // does not parse is kept as its text.
                                                        result = propertyInfo.GetValue((clsSalesReceiptLineItems)objdatasource[intitertemplatedetails], null);
                                                        // A null property value makes result.ToString throw,
                                                        // and the catch then tries lobjDataExtension. A
                                                        // property value of 12.5 gives "12.50".
                                                        bool parseresult = double.TryParse(result.ToString(), out resultdouble);
                                                        if (parseresult)
                                                        {
                                                            result = Convert.ToDouble(result.ToString()).ToString("N2");
                                                        }
                                                        else
                                                        {
                                                            result = result.ToString();
                                                        }

                                                    }
                                                    else if (objtemplatedetails.datasourcetext.ToLower() == "SalesReceiptLineItemRefFullName".ToLower()
                                                        && config.GetLabelConfigSettings("SubItemOfBarcode") == "1"
                                                        && !string.IsNullOrEmpty(((clsSalesReceiptLineItems)objdatasource[intitertemplatedetails]).SubItemof))
                                                    {
                                                        // Same sub-item rule as above, on the current line
                                                        // item.
                                                        result = ((clsSalesReceiptLineItems)objdatasource[intitertemplatedetails]).SalesReceiptItemName.ToString();
                                                    }
                                                    else
                                                    {
                                                        // Every other name is read as a property of the
                                                        // current row. Entry keywords such as Static1 or
                                                        // Item Name/Number are not recognised on this
                                                        // single-source path.
                                                        result = propertyInfo.GetValue((clsSalesReceiptLineItems)objdatasource[intitertemplatedetails], null);
                                                    }
                                                }
                                                catch (Exception ex)
                                                {
                                                    // result is cleared first, so a failed dictionary
                                                    // lookup in this catch never carries an earlier
                                                    // field's value.
                                                    result = string.Empty;

                                                    try
                                                    {
                                                        string valentityname = string.Empty;
                                                        if (lobjDataExtension.ContainsKey(objtemplatedetails.datasourcetext.Trim().ToUpper()))
                                                        {
                                                            lobjDataExtension.TryGetValue(objtemplatedetails.datasourcetext.Trim().ToUpper(), out valentityname);
                                                            result = valentityname;
                                                        }
                                                        else if (lobjDataExtension.ContainsKey(objtemplatedetails.datasource.Trim().ToUpper()))
                                                        {
                                                            lobjDataExtension.TryGetValue(objtemplatedetails.datasource.Trim().ToUpper(), out valentityname);
                                                            result = valentityname;
                                                        }
                                                        else
                                                        {
                                                            result = string.Empty;
                                                        }
                                                    }
                                                    catch (Exception ex1)
                                                    {
                                                        result = string.Empty;
                                                    }

                                                }
                                            }

                                            // salesprice passes through "N2" a second time. An
                                            // already formatted "1,234.50" parses back to 1234.5
                                            // under the same culture and gives the same text.
                                            if (objtemplatedetails.datasourcetext.ToLower().Trim() == "salesprice" && result != null)
                                            {
                                                bool issuccess = double.TryParse(result.ToString(), out resultdouble);
                                                if (issuccess)
                                                    code128.Code = Convert.ToDouble(result.ToString()).ToString("N2");
                                                else
                                                    code128.Code = result != null ? result.ToString() : string.Empty;



                                            }
                                            else
                                            {
                                                // A null value gives an empty code, and an empty
                                                // code is not drawn.
                                                code128.Code = result != null ? result.ToString() : string.Empty;
                                            }
                                        }
                                        // These settings are applied once, after the row loop, to
                                        // the one object that holds the last row's code.
                                        code128.StartStopText = false;
                                        code128.CodeType = Barcode128.EAN13;
                                        code128.ChecksumText = true;
                                        code128.GenerateChecksum = true;
                                        code128.Extended = true;
                                        try
                                        {

                                            // An empty code draws nothing for this field. Any
                                            // exception inside this try is swallowed and also
                                            // draws nothing, for example a non-numeric orientation
                                            // with LabelAlign "1" or a barcharvisible other than
                                            // "true"/"false".
                                            if (code128.Code != null && code128.Code != string.Empty)
                                            {
                                                // Convert.ToBoolean accepts only "True" or "False"
                                                // in any letter case, and "1" throws
                                                // FormatException. A null Font turns the
                                                // human-readable line off.
                                                if (fontsizeForPrint == 0 || !Convert.ToBoolean(objtemplatedetails.barcharvisible))
                                                {
                                                    code128.Font = null;
                                                }
                                                else
                                                {
                                                    // A new Helvetica BaseFont is created for each
                                                    // barcode field that shows its text.
                                                    code128.Font = BaseFont.CreateFont(BaseFont.HELVETICA, BaseFont.CP1252, BaseFont.NOT_EMBEDDED);
                                                    // Helvetica is not embedded, so the program that
                                                    // renders the PDF supplies the font.
                                                    code128.Size = fontsizeForPrint;
                                                    // A positive Baseline places the text that far below
                                                    // the bars, here one font size.
                                                    code128.Baseline = fontsizeForPrint;

                                                }
                                                // X is the width of the narrowest bar, taken from
                                                // the raw imgwidth value. "1" gives 1-unit bars, so
                                                // the image width grows with the length of the code.
                                                code128.X = Convert.ToSingle(objtemplatedetails.imgwidth);
                                                // Bars and text are both black. The natural image
                                                // width is the full encoded symbol drawn at bar
                                                // width X.
                                                iTextSharp.text.Image image128 = code128.CreateImageWithBarcode(cb, BaseColor.BLACK, BaseColor.BLACK);
                                                // The width is kept as generated and only the height
                                                // is stretched to newheight, so bar widths stay as
                                                // encoded.
                                                image128.ScaleAbsolute(image128.Width, (float)newheight);
                                                // LabelAlign "1" centres the symbol on the label. At
                                                // 0° or 180° it is centred across the page width: a
                                                // 384-wide page and a 200-wide image put x at 92. At
                                                // 90° or 270° the image width runs vertically, so it
                                                // is centred against headerheight. Any other angle
                                                // keeps the template position.
                                                if (objtemplatedetails.LabelAlign == "1")
                                                {
                                                    // A blank orientation throws here because
                                                    // Convert.ToSingle rejects an empty string. With
                                                    // LabelAlign "1" the field therefore needs a numeric
                                                    // orientation, even though the rotation step below
                                                    // treats blank as 0.
                                                    if (Convert.ToSingle(objtemplatedetails.orientation) == 0)
                                                    {
                                                        image128.SetAbsolutePosition(headerwidth / 2 - image128.Width / 2, positiony);
                                                    }
                                                    else if (Convert.ToSingle(objtemplatedetails.orientation) == 90)
                                                    {
                                                        // At 90°, a 192-high label and a 100-wide image put
                                                        // y at 46.
                                                        image128.SetAbsolutePosition(positionx, headerheight / 2 - image128.Width / 2);
                                                    }
                                                    else if (Convert.ToSingle(objtemplatedetails.orientation) == 180)
                                                    {
                                                        image128.SetAbsolutePosition(headerwidth / 2 - image128.Width / 2, positiony);
                                                    }
                                                    else if (Convert.ToSingle(objtemplatedetails.orientation) == 270)
                                                    {
                                                        image128.SetAbsolutePosition(positionx, headerheight / 2 - image128.Width / 2);
                                                    }
                                                    else
                                                    {
                                                        image128.SetAbsolutePosition(positionx, positiony);
                                                    }
                                                }
                                                else
                                                {
                                                    image128.SetAbsolutePosition(positionx, positiony);
                                                }

                                                // Rotation is set after positioning. An empty
                                                // orientation draws the image unrotated.
                                                image128.RotationDegrees = objtemplatedetails.orientation != "" ? Convert.ToSingle(objtemplatedetails.orientation) : 0;
                                                cb.AddImage(image128);
                                            }


                                        }
                                        catch (Exception ex)
                                        {

                                        }

                                    }
                                    // Here sb is created once, outside the row loop. With a
                                    // delimiter, the values of all rows are therefore joined into
                                    // one QR payload, while Code 128 and Code 39 keep only the
                                    // last row.
                                    if (objtemplatedetails.barcodetype.ToString().ToLower() == "qrcode")
                                    {
                                        // Starts empty, and only the row loop below fills it.
                                        string codeval = string.Empty;
                                        string concateValue = string.Empty;
                                        StringBuilder sb = new StringBuilder();
                                        // The shared row counter is reset here, as in the Code 128
                                        // block. An empty objdatasource leaves codeval empty.
                                        for (intitertemplatedetails = 0; intitertemplatedetails < objdatasource.Count; intitertemplatedetails++)
                                        {
                                            // Each row appends its entries to the shared sb, so
                                            // the payload grows with every row.
                                            if (!String.IsNullOrEmpty(objtemplatedetails.delimiter))
                                            {
                                                rowsDataValue = new List<string>();
                                                // staticcount restarts for each row but sb does not,
                                                // so each row's Static1 entries take pairs from the
                                                // first pair again.
                                                int staticcount = 0;
                                                var delimiter = objtemplatedetails.delimiter;
                                                // This is the same delimiter-to-tilde split as in
                                                // Code 128. A null datasource throws outside the
                                                // entry try and ends the label.
                                                string datasource = objtemplatedetails.datasource.Replace(objtemplatedetails.delimiter, "~");
                                                rowsDataValue = datasource.Split('~').ToList<string>();
                                                foreach (string datasourceConcat in rowsDataValue)
                                                {
                                                    System.Reflection.PropertyInfo propertyInfo = type.GetProperty(datasourceConcat.ToString().Replace(Environment.NewLine, string.Empty).Trim());
                                                    try
                                                    {
                                                        if (datasourceConcat.ToString().ToLower() == "static")
                                                        {

                                                            result = objtemplatedetails.testdata.ToString();
                                                        }
                                                        else
                                                        {
                                                            if (datasourceConcat.ToString().ToLower() == "Static1".ToLower())
                                                            {
                                                                /*Get Static Data*/
                                                                string staticText = objtemplatedetails.datasourcetext.Replace(objtemplatedetails.delimiter, "~");
                                                                List<string> staticrowsDataValue = staticText.Split('~').ToList<string>();
                                                                int staticcounter = 0;
                                                                foreach (string staticdatasourceConcat in staticrowsDataValue)
                                                                {
                                                                    var staticdata = staticdatasourceConcat.Split('∬');
                                                                    if (staticdata.Length > 1)
                                                                    {
                                                                        if (staticcounter == staticcount)
                                                                        {
                                                                            result = staticdata[1];
                                                                            staticcount++;
                                                                            break;
                                                                        }
                                                                        staticcounter++;
                                                                    }
                                                                }
                                                            }
                                                            else if (datasourceConcat.ToString().ToLower() == "timestamp")
                                                            {
                                                                DateTime getDate = DateTime.Now;
                                                                result = getDate.ToString(ModGlobal.TimeStamp);
                                                            }
                                                            else if (datasourceConcat.ToString().ToLower() == "DateStamp".ToLower())
                                                            {
                                                                DateTime getDate = DateTime.Now;
                                                                getDate = getDate.AddDays(ModGlobal.DateShift);
                                                                result = getDate.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                            }
                                                            else if (datasourceConcat.ToString().ToLower() == "Item Name/Number".ToLower()
                                                            && config.GetLabelConfigSettings("SubItemOfBarcode") == "1"
                                                            && !string.IsNullOrEmpty(((clsSalesReceiptLineItems)objdatasource[intitertemplatedetails]).SubItemof))
                                                            {
                                                                // A null SalesReceiptItemName throws
                                                                // NullReferenceException here, and the entry falls
                                                                // back to the dictionary.
                                                                result = ((clsSalesReceiptLineItems)objdatasource[intitertemplatedetails]).SalesReceiptItemName.ToString();
                                                            }
                                                            else
                                                            {
                                                                // This delimited chain has no barcodevalue keyword.
                                                                // An entry of that name is read as a property and,
                                                                // failing that, from lobjDataExtension.
                                                                result = propertyInfo.GetValue((clsSalesReceiptLineItems)objdatasource[intitertemplatedetails], null);


                                                            }

                                                        }
                                                        // In this block the append sits inside the try, so a
                                                        // value is added only when no exception occurred.
                                                        // The catch appends the fallback value itself.
                                                        if (!String.IsNullOrEmpty(Convert.ToString(result)))
                                                        {
                                                            sb.Append(result);
                                                            sb.Append(delimiter);
                                                        }
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        // Only the entry's own upper-cased name is tried
                                                        // here; the whole datasource string is not used as a
                                                        // second key.
                                                        try
                                                        {
                                                            string valentityname = string.Empty;
                                                            if (lobjDataExtension.ContainsKey(datasourceConcat.Trim().ToUpper()))
                                                            {
                                                                lobjDataExtension.TryGetValue(datasourceConcat.Trim().ToUpper(), out valentityname);
                                                                result = valentityname;
                                                                if (!String.IsNullOrEmpty(Convert.ToString(result)))
                                                                {
                                                                    sb.Append(result);
                                                                    sb.Append(delimiter);
                                                                }
                                                            }
                                                        }
                                                        catch (Exception ex1)
                                                        {
                                                            // result is cleared only if the dictionary lookup
                                                            // itself throws. When the key is simply absent,
                                                            // result keeps its earlier value and nothing is
                                                            // appended.
                                                            result = string.Empty;
                                                        }


                                                    }
                                                }

                                                if (sb.Length != 0)
                                                {
                                                    // Recomputed on every row from the growing sb. After
                                                    // the last row, codeval holds all rows joined, so
                                                    // rows "A" and "B" with "," give "A,B".
                                                    codeval = sb.ToString().Remove(sb.Length - objtemplatedetails.delimiter.Length, objtemplatedetails.delimiter.Length);
                                                    codeval = codeval.Replace("∬∬", "");
                                                    codeval = codeval.Replace("--", " ");
                                                }

                                            }
                                            else
                                            {
                                                // Outside the try, as in the other single-source
                                                // paths, so a null datasourcetext ends the label in
                                                // the method-level catch.
                                                System.Reflection.PropertyInfo propertyInfo = type.GetProperty(objtemplatedetails.datasourcetext.ToString().Replace(Environment.NewLine, string.Empty).Trim());
                                                try
                                                {
                                                    if (objtemplatedetails.datasourcetext.ToString().ToLower() == "static")
                                                    {

                                                        result = objtemplatedetails.testdata.ToString();
                                                    }
                                                    else if (objtemplatedetails.datasourcetext.ToString().ToLower() == "timestamp")
                                                    {
                                                        DateTime getDate = DateTime.Now;
                                                        result = getDate.ToString(ModGlobal.TimeStamp);
                                                    }
                                                    else if (objtemplatedetails.datasourcetext.ToString().ToLower() == "DateStamp".ToLower())
                                                    {
                                                        DateTime getDate = DateTime.Now;
                                                        getDate = getDate.AddDays(ModGlobal.DateShift);
                                                        result = getDate.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                    }
                                                    else if (objtemplatedetails.datasourcetext.ToString().ToLower() == "barcodevalue")
                                                    {
                                                        result = pstrbarcodevalue;
                                                    }

                                                    else if (objtemplatedetails.datasourcetext.ToLower() == "salesprice")
                                                    {
                                                        result = propertyInfo.GetValue((clsSalesReceiptLineItems)objdatasource[intitertemplatedetails], null);
                                                        bool parseresult = double.TryParse(result.ToString(), out resultdouble);
                                                        if (parseresult)
                                                        {
                                                            result = Convert.ToDouble(result.ToString()).ToString("N2");
                                                        }
                                                        else
                                                        {
                                                            result = result.ToString();
                                                        }
                                                    }
                                                    else if (objtemplatedetails.datasourcetext.ToLower() == "SalesReceiptLineItemRefFullName".ToLower()
                                                        && config.GetLabelConfigSettings("SubItemOfBarcode") == "1"
                                                        && !string.IsNullOrEmpty(((clsSalesReceiptLineItems)objdatasource[intitertemplatedetails]).SubItemof))
                                                    {
                                                        result = ((clsSalesReceiptLineItems)objdatasource[intitertemplatedetails]).SalesReceiptItemName.ToString();
                                                    }
                                                    else
                                                    {
                                                        result = propertyInfo.GetValue((clsSalesReceiptLineItems)objdatasource[intitertemplatedetails], null);


                                                    }
                                                }
                                                catch (Exception ex)
                                                {
                                                    result = string.Empty;

                                                    try
                                                    {
                                                        string valentityname = string.Empty;
                                                        if (lobjDataExtension.ContainsKey(objtemplatedetails.datasourcetext.Trim().ToUpper()))
                                                        {
                                                            lobjDataExtension.TryGetValue(objtemplatedetails.datasourcetext.Trim().ToUpper(), out valentityname);
                                                            result = valentityname;
                                                        }
                                                        else if (lobjDataExtension.ContainsKey(objtemplatedetails.datasource.Trim().ToUpper()))
                                                        {
                                                            lobjDataExtension.TryGetValue(objtemplatedetails.datasource.Trim().ToUpper(), out valentityname);
                                                            result = valentityname;
                                                        }
                                                        else
                                                        {
                                                            result = string.Empty;
                                                        }
                                                    }
                                                    catch (Exception ex1)
                                                    {
                                                        result = string.Empty;
                                                    }

                                                }
                                                // Without a delimiter, the payload is the last row's
                                                // value.
                                                codeval = Convert.ToString(result);
                                            }
                                        }
                                        try
                                        {
                                            // A blank payload draws no QR code.
                                            if (!string.IsNullOrWhiteSpace(codeval))
                                            {
                                                // The QR size is imgwidth plus 0.25 on the position
                                                // scale, rounded. imgwidth "1" gives 1.25 / 0.010416
                                                // ≈ 120.01, so the code is 120 by 120.
                                                widthqr = Convert.ToDouble(objtemplatedetails.imgwidth) + 0.25;
                                                var left = objtemplatedetails.imgwidth != "" ? (widthqr) / (float)0.010416 : 0;
                                                // Math.Round on a decimal rounds halves to the even
                                                // neighbour, so 120.5 becomes 120 and 121.5 becomes
                                                // 122.
                                                qrsize = (int)Math.Round(Convert.ToDecimal(left));

                                                // The same clean-up as the joined path, so the
                                                // single-source value is treated alike.
                                                codeval = codeval.Replace("∬∬", "");
                                                codeval = codeval.Replace("--", " ");

                                                // Null hints leave error correction and character
                                                // encoding at the library defaults.
                                                var qrCodeWriter = new BarcodeQRCode(codeval, qrsize, qrsize, null);
                                                iTextSharp.text.Image qrCodeImage = qrCodeWriter.GetImage();
                                                // Same centring rule as Code 128, using the QR image
                                                // width.
                                                if (objtemplatedetails.LabelAlign == "1")
                                                {
                                                    // A blank orientation throws here, and the empty
                                                    // catch drops the QR code, as in the Code 128 block.
                                                    if (Convert.ToSingle(objtemplatedetails.orientation) == 0)
                                                    {
                                                        // A 384-wide label and a 120-wide QR image put x at
                                                        // 132.
                                                        qrCodeImage.SetAbsolutePosition(headerwidth / 2 - qrCodeImage.Width / 2, positiony);
                                                    }
                                                    else if (Convert.ToSingle(objtemplatedetails.orientation) == 90)
                                                    {
                                                        qrCodeImage.SetAbsolutePosition(positionx, headerheight / 2 - qrCodeImage.Width / 2);
                                                    }
                                                    else if (Convert.ToSingle(objtemplatedetails.orientation) == 180)
                                                    {
                                                        qrCodeImage.SetAbsolutePosition(headerwidth / 2 - qrCodeImage.Width / 2, positiony);
                                                    }
                                                    else if (Convert.ToSingle(objtemplatedetails.orientation) == 270)
                                                    {
                                                        qrCodeImage.SetAbsolutePosition(positionx, headerheight / 2 - qrCodeImage.Width / 2);
                                                    }
                                                    else
                                                    {
                                                        qrCodeImage.SetAbsolutePosition(positionx, positiony);
                                                    }
                                                }
                                                else
                                                {
                                                    qrCodeImage.SetAbsolutePosition(positionx, positiony);
                                                }
                                                qrCodeImage.RotationDegrees = objtemplatedetails.orientation != "" ? Convert.ToSingle(objtemplatedetails.orientation) : 0;
                                                cb.AddImage(qrCodeImage);
                                            }
                                        }
                                        catch (Exception ex)
                                        {

                                        }

                                    }
                                    // Built like the QR block: with a delimiter, the values of
                                    // every row accumulate in one payload.
                                    if (objtemplatedetails.barcodetype.ToString().ToLower() == "datamatrix")
                                    {
                                        // Data Matrix payload, filled the same way as the QR
                                        // payload.
                                        string codeval = string.Empty;
                                        string concateValue = string.Empty;
                                        StringBuilder sb = new StringBuilder();
                                        // An empty objdatasource leaves codeval empty, and nothing
                                        // is drawn.
                                        for (intitertemplatedetails = 0; intitertemplatedetails < objdatasource.Count; intitertemplatedetails++)
                                        {
                                            #region Delimeter
                                            //If the delimiter is a concatenate value
                                            if (!String.IsNullOrEmpty(objtemplatedetails.delimiter))
                                            {
                                                rowsDataValue = new List<string>();
                                                int staticcount = 0;
                                                var delimiter = objtemplatedetails.delimiter;
                                                string datasource = objtemplatedetails.datasource.Replace(objtemplatedetails.delimiter, "~");
                                                rowsDataValue = datasource.Split('~').ToList<string>();
                                                foreach (string datasourceConcat in rowsDataValue)
                                                {
                                                    System.Reflection.PropertyInfo propertyInfo = type.GetProperty(datasourceConcat.ToString().Replace(Environment.NewLine, string.Empty).Trim());
                                                    try
                                                    {
                                                        if (datasourceConcat.ToString().ToLower() == "static")
                                                        {

                                                            result = objtemplatedetails.testdata.ToString();
                                                        }
                                                        else
                                                        {
                                                            if (datasourceConcat.ToString().ToLower() == "Static1".ToLower())
                                                            {
                                                                /*Get Static Data*/
                                                                string staticText = objtemplatedetails.datasourcetext.Replace(objtemplatedetails.delimiter, "~");
                                                                List<string> staticrowsDataValue = staticText.Split('~').ToList<string>();
                                                                int staticcounter = 0;
                                                                foreach (string staticdatasourceConcat in staticrowsDataValue)
                                                                {
                                                                    var staticdata = staticdatasourceConcat.Split('∬');
                                                                    if (staticdata.Length > 1)
                                                                    {
                                                                        if (staticcounter == staticcount)
                                                                        {
                                                                            result = staticdata[1];
                                                                            staticcount++;
                                                                            break;
                                                                        }
                                                                        staticcounter++;
                                                                    }
                                                                }
                                                            }
                                                            else if (datasourceConcat.ToString().ToLower() == "timestamp")
                                                            {
                                                                DateTime getDate = DateTime.Now;
                                                                result = getDate.ToString(ModGlobal.TimeStamp);
                                                            }
                                                            else if (datasourceConcat.ToString().ToLower() == "DateStamp".ToLower())
                                                            {
                                                                DateTime getDate = DateTime.Now;
                                                                getDate = getDate.AddDays(ModGlobal.DateShift);
                                                                result = getDate.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                            }
                                                            else if (datasourceConcat.ToString().ToLower() == "Item Name/Number".ToLower()
                                                            && config.GetLabelConfigSettings("SubItemOfBarcode") == "1"
                                                            && !string.IsNullOrEmpty(((clsSalesReceiptLineItems)objdatasource[intitertemplatedetails]).SubItemof))
                                                            {
                                                                result = ((clsSalesReceiptLineItems)objdatasource[intitertemplatedetails]).SalesReceiptItemName.ToString();
                                                            }
                                                            else
                                                            {
                                                                // As in the QR chain, barcodevalue is not a keyword
                                                                // here. It is resolved as a property and then from
                                                                // lobjDataExtension.
                                                                result = propertyInfo.GetValue((clsSalesReceiptLineItems)objdatasource[intitertemplatedetails], null);


                                                            }
                                                        }
                                                        // Here too the append sits inside the try. A
                                                        // successful read of an empty or null value appends
                                                        // nothing.
                                                        if (!String.IsNullOrEmpty(Convert.ToString(result)))
                                                        {
                                                            sb.Append(result);
                                                            sb.Append(delimiter);
                                                        }
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        try
                                                        {
                                                            string valentityname = string.Empty;
                                                            if (lobjDataExtension.ContainsKey(datasourceConcat.Trim().ToUpper()))
                                                            {
                                                                lobjDataExtension.TryGetValue(datasourceConcat.Trim().ToUpper(), out valentityname);
                                                                result = valentityname;
                                                                if (!String.IsNullOrEmpty(Convert.ToString(result)))
                                                                {
                                                                    sb.Append(result);
                                                                    sb.Append(delimiter);
                                                                }
                                                            }
                                                        }
                                                        catch (Exception ex1)
                                                        {
                                                            result = string.Empty;
                                                        }


                                                    }
                                                }

                                                if (sb.Length != 0)
                                                {
                                                    codeval = sb.ToString().Remove(sb.Length - objtemplatedetails.delimiter.Length, objtemplatedetails.delimiter.Length);
                                                    codeval = codeval.Replace("∬∬", "");
                                                    codeval = codeval.Replace("--", " ");
                                                }
                                            }
                                            #endregion
                                            else
                                            {
                                                System.Reflection.PropertyInfo propertyInfo = type.GetProperty(objtemplatedetails.datasourcetext.ToString().Replace(Environment.NewLine, string.Empty).Trim());
                                                try
                                                {
                                                    // The single-source Data Matrix path recognises the
                                                    // same keywords as Code 128, including salesprice
                                                    // and the sub-item rule.
                                                    if (objtemplatedetails.datasourcetext.ToString().ToLower() == "static")
                                                    {

                                                        result = objtemplatedetails.testdata.ToString();
                                                    }
                                                    else if (objtemplatedetails.datasourcetext.ToString().ToLower() == "timestamp")
                                                    {
                                                        DateTime getDate = DateTime.Now;
                                                        result = getDate.ToString(ModGlobal.TimeStamp);
                                                    }
                                                    else if (objtemplatedetails.datasourcetext.ToString().ToLower() == "DateStamp".ToLower())
                                                    {
                                                        DateTime getDate = DateTime.Now;
                                                        getDate = getDate.AddDays(ModGlobal.DateShift);
                                                        result = getDate.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                    }

                                                    else if (objtemplatedetails.datasourcetext.ToString().ToLower() == "barcodevalue")
                                                    {
                                                        result = pstrbarcodevalue;
                                                    }
                                                    else if (objtemplatedetails.datasourcetext.ToLower() == "salesprice")
                                                    {
                                                        result = propertyInfo.GetValue((clsSalesReceiptLineItems)objdatasource[intitertemplatedetails], null);
                                                        bool parseresult = double.TryParse(result.ToString(), out resultdouble);
                                                        if (parseresult)
                                                        {
                                                            result = Convert.ToDouble(result.ToString()).ToString("N2");
                                                        }
                                                        else
                                                        {
                                                            result = result.ToString();
                                                        }

                                                    }
                                                    else if (objtemplatedetails.datasourcetext.ToLower() == "SalesReceiptLineItemRefFullName".ToLower()
                                                        && config.GetLabelConfigSettings("SubItemOfBarcode") == "1"
                                                        && !string.IsNullOrEmpty(((clsSalesReceiptLineItems)objdatasource[intitertemplatedetails]).SubItemof))
                                                    {
                                                        result = ((clsSalesReceiptLineItems)objdatasource[intitertemplatedetails]).SalesReceiptItemName.ToString();
                                                    }
                                                    else
                                                    {
                                                        result = propertyInfo.GetValue((clsSalesReceiptLineItems)objdatasource[intitertemplatedetails], null);


                                                    }
                                                }
                                                catch (Exception ex)
                                                {
                                                    result = string.Empty;

                                                    try
                                                    {
                                                        string valentityname = string.Empty;
                                                        if (lobjDataExtension.ContainsKey(objtemplatedetails.datasourcetext.Trim().ToUpper()))
                                                        {
                                                            lobjDataExtension.TryGetValue(objtemplatedetails.datasourcetext.Trim().ToUpper(), out valentityname);
                                                            result = valentityname;
                                                        }
                                                        else if (lobjDataExtension.ContainsKey(objtemplatedetails.datasource.Trim().ToUpper()))
                                                        {
                                                            lobjDataExtension.TryGetValue(objtemplatedetails.datasource.Trim().ToUpper(), out valentityname);
                                                            result = valentityname;
                                                        }
                                                        else
                                                        {
                                                            result = string.Empty;
                                                        }
                                                    }
                                                    catch (Exception ex1)
                                                    {
                                                        result = string.Empty;
                                                    }

                                                }
                                                // Each row overwrites codeval, so without a
                                                // delimiter the last row decides the payload.
                                                codeval = Convert.ToString(result);
                                            }
                                        }
                                        try
                                        {
                                            if (!string.IsNullOrWhiteSpace(codeval))
                                            {
                                                // Width and height both come from imgwidth, so the
                                                // Data Matrix is square. Convert.ToInt32 accepts
                                                // only whole numbers, so "1.5" throws and the empty
                                                // catch leaves the field blank. Unlike QR, the value
                                                // is used directly as pixels, with no 0.010416
                                                // scaling.
                                                int desiredWidth = Convert.ToInt32(objtemplatedetails.imgwidth);
                                                int desiredHeight = Convert.ToInt32(objtemplatedetails.imgwidth);
                                                // A margin of 0 renders no quiet zone around the
                                                // symbol.
                                                int desiredMargin = 0;

                                                // BarcodeWriterPixelData encodes into a raw pixel
                                                // buffer. Its height, width and margin come from the
                                                // options object set here.
                                                var dataMatrixWriter = new BarcodeWriterPixelData
                                                {
                                                    Format = BarcodeFormat.DATA_MATRIX,
                                                    Options = new ZXing.QrCode.QrCodeEncodingOptions
                                                    {
                                                        Height = desiredHeight,
                                                        Width = desiredWidth,
                                                        Margin = desiredMargin
                                                    }
                                                };

                                                // An encoding failure throws, and the empty catch
                                                // leaves the field blank.
                                                var pixelData = dataMatrixWriter.Write(codeval);
                                                // The ZXing pixel data is turned into a bitmap and
                                                // then into an iText image, which is placed like the
                                                // other barcodes.
                                                iTextSharp.text.Image image = iTextSharp.text.Image.GetInstance(pixelData.ToBitmap(), BaseColor.BLACK);

                                                if (image != null)
                                                {
                                                    // Same centring rule as Code 128, using the Data
                                                    // Matrix image width.
                                                    if (objtemplatedetails.LabelAlign == "1")
                                                    {
                                                        if (Convert.ToSingle(objtemplatedetails.orientation) == 0)
                                                        {
                                                            // A 384-wide label and a 60-wide image put x at 162.
                                                            image.SetAbsolutePosition(headerwidth / 2 - image.Width / 2, positiony);
                                                        }
                                                        else if (Convert.ToSingle(objtemplatedetails.orientation) == 90)
                                                        {
                                                            image.SetAbsolutePosition(positionx, headerheight / 2 - image.Width / 2);
                                                        }
                                                        else if (Convert.ToSingle(objtemplatedetails.orientation) == 180)
                                                        {
                                                            image.SetAbsolutePosition(headerwidth / 2 - image.Width / 2, positiony);
                                                        }
                                                        else if (Convert.ToSingle(objtemplatedetails.orientation) == 270)
                                                        {
                                                            image.SetAbsolutePosition(positionx, headerheight / 2 - image.Width / 2);
                                                        }
                                                        else
                                                        {
                                                            image.SetAbsolutePosition(positionx, positiony);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        image.SetAbsolutePosition(positionx, positiony);
                                                    }
                                                    image.RotationDegrees = objtemplatedetails.orientation != "" ? Convert.ToSingle(objtemplatedetails.orientation) : 0;
                                                    cb.AddImage(image);
                                                }
                                            }
                                        }
                                        catch (Exception ex)
                                        {

                                        }
                                    }
                                    if (objtemplatedetails.barcodetype.ToString().ToLower() == "upc-a")
                                    {

                                        // UPC-A has no delimiter mode. datasourcetext names one
                                        // source, read on every row.
                                        BarcodeEAN upc = new BarcodeEAN();

                                        // An empty objdatasource skips the loop and leaves the
                                        // barcode without a code, so nothing is drawn.
                                        for (intitertemplatedetails = 0; intitertemplatedetails < objdatasource.Count; intitertemplatedetails++)
                                        {
                                            // Outside the try, so a null datasourcetext ends the
                                            // label in the method-level catch.
                                            System.Reflection.PropertyInfo propertyInfo = type.GetProperty(objtemplatedetails.datasourcetext.ToString().Replace(Environment.NewLine, string.Empty).Trim());
                                            try
                                            {
                                                // This chain has neither barcodevalue nor Static1.
                                                // Such names are read as properties and then from
                                                // lobjDataExtension.
                                                if (objtemplatedetails.datasourcetext.ToString().ToLower() == "static")
                                                {

                                                    result = objtemplatedetails.testdata.ToString();
                                                }
                                                else if (objtemplatedetails.datasourcetext.ToString().ToLower() == "timestamp")
                                                {
                                                    DateTime getDate = DateTime.Now;
                                                    result = getDate.ToString(ModGlobal.TimeStamp);
                                                }
                                                else if (objtemplatedetails.datasourcetext.ToString().ToLower() == "DateStamp".ToLower())
                                                {
                                                    DateTime getDate = DateTime.Now;
                                                    getDate = getDate.AddDays(ModGlobal.DateShift);
                                                    result = getDate.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                }
                                                else if (objtemplatedetails.datasourcetext.ToLower() == "salesprice")
                                                {
                                                    result = propertyInfo.GetValue((clsSalesReceiptLineItems)objdatasource[intitertemplatedetails], null);
                                                    bool parseresult = double.TryParse(result.ToString(), out resultdouble);
                                                    if (parseresult)
                                                    {
                                                        result = Convert.ToDouble(result.ToString()).ToString("N2");
                                                    }
                                                    else
                                                    {
                                                        result = result.ToString();
                                                    }

                                                }
                                                else if (objtemplatedetails.datasourcetext.ToLower() == "SalesReceiptLineItemRefFullName".ToLower()
                                                    && config.GetLabelConfigSettings("SubItemOfBarcode") == "1"
                                                    && !string.IsNullOrEmpty(((clsSalesReceiptLineItems)objdatasource[intitertemplatedetails]).SubItemof))
                                                {
                                                    result = ((clsSalesReceiptLineItems)objdatasource[intitertemplatedetails]).SalesReceiptItemName.ToString();
                                                }
                                                else
                                                {
                                                    result = propertyInfo.GetValue((clsSalesReceiptLineItems)objdatasource[intitertemplatedetails], null);

                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                result = string.Empty;

                                                try
                                                {
                                                    string valentityname = string.Empty;
                                                    if (lobjDataExtension.ContainsKey(objtemplatedetails.datasourcetext.Trim().ToUpper()))
                                                    {
                                                        lobjDataExtension.TryGetValue(objtemplatedetails.datasourcetext.Trim().ToUpper(), out valentityname);
                                                        result = valentityname;
                                                    }
                                                    else if (lobjDataExtension.ContainsKey(objtemplatedetails.datasource.Trim().ToUpper()))
                                                    {
                                                        lobjDataExtension.TryGetValue(objtemplatedetails.datasource.Trim().ToUpper(), out valentityname);
                                                        result = valentityname;
                                                    }
                                                    else
                                                    {
                                                        result = string.Empty;
                                                    }
                                                }
                                                catch (Exception ex1)
                                                {
                                                    result = string.Empty;
                                                }

                                            }

                                            // Whatever GetUPCDigit returns is appended before the
                                            // check. The code is accepted only when
                                            // ValidateChecksumDigit passes the combined string or
                                            // openWith["Digit"] is true. A rejected row leaves
                                            // upc.Code at the previous row's value, or unset, and
                                            // when it is unset nothing is drawn.
                                            result = result + GetUPCDigit(Convert.ToString(result), openWith);
                                            // The GetUPCDigit call above, ValidateChecksumDigit
                                            // and the openWith lookup all sit outside the row's
                                            // try. An exception from any of them ends the whole
                                            // label in the method-level catch.
                                            if (ValidateChecksumDigit(Convert.ToString(result)) || openWith["Digit"])
                                            {
                                                if (objtemplatedetails.datasourcetext.ToLower().Trim() == "salesprice")
                                                {
                                                    bool issuccess = double.TryParse(objtemplatedetails.testdata.Trim(), out resultdouble);
                                                    if (issuccess)
                                                        upc.Code = Convert.ToDouble(result.ToString()).ToString("N2");
                                                    else
                                                        upc.Code = result != null ? result.ToString() : string.Empty;



                                                }
                                                else
                                                {
                                                    upc.Code = result != null ? result.ToString() : string.Empty;
                                                }
                                            }
                                        }
                                        upc.StartStopText = false;
                                        // Barcode128.UPCA is the UPCA constant declared on iText's
                                        // shared Barcode base class, so it selects UPC-A on this
                                        // BarcodeEAN.
                                        upc.CodeType = Barcode128.UPCA;
                                        upc.Extended = true;
                                        try
                                        {
                                            if (upc.Code != null && upc.Code != string.Empty)
                                            {
                                                // Convert.ToBoolean of a null string returns false,
                                                // so a null barcharvisible hides the digits. An
                                                // empty string throws instead and drops the barcode
                                                // in the empty catch.
                                                if (fontsizeForPrint == 0 || !Convert.ToBoolean(objtemplatedetails.barcharvisible))
                                                {
                                                    upc.Font = null;
                                                }
                                                else
                                                {
                                                    upc.Font = BaseFont.CreateFont(BaseFont.HELVETICA, BaseFont.CP1252, BaseFont.NOT_EMBEDDED);
                                                    upc.Size = fontsizeForPrint;
                                                    // When DataCharView is 0, the digits go above the
                                                    // bars through a negative Baseline of a quarter of
                                                    // the font size. The size is rounded first and then
                                                    // divided as an integer: size 10 gives -2, and 9.5
                                                    // rounds to 10 (banker's rounding), so it also gives
                                                    // -2. Any other value puts the digits one font size
                                                    // below the bars.
                                                    if (Convert.ToInt32(objtemplatedetails.DataCharView) == 0)
                                                    {
                                                        // Convert.ToInt32 turns a null DataCharView into 0,
                                                        // so a null value also puts the digits above the
                                                        // bars.
                                                        upc.Baseline = Convert.ToSingle(-(Convert.ToInt32(fontsizeForPrint) / 4));
                                                    }
                                                    else
                                                    {
                                                        upc.Baseline = Convert.ToSingle(fontsizeForPrint);
                                                    }
                                                    // DataCharAlign 0, 1 and 2 map to left, centre and
                                                    // right, and anything else centres. A non-integer
                                                    // string throws, and the empty catch drops the
                                                    // barcode.
                                                    switch (Convert.ToInt32(objtemplatedetails.DataCharAlign))
                                                    {
                                                        case 0:
                                                            // Convert.ToInt32 of a null DataCharAlign gives 0,
                                                            // which selects this left-aligned case.
                                                            upc.TextAlignment = Element.ALIGN_LEFT;
                                                            break;
                                                        case 1:
                                                            upc.TextAlignment = Element.ALIGN_CENTER;
                                                            break;
                                                        case 2:
                                                            upc.TextAlignment = Element.ALIGN_RIGHT;
                                                            break;
                                                        default:
                                                            upc.TextAlignment = Element.ALIGN_CENTER;
                                                            break;
                                                    }
                                                }
                                                // As with Code 128, imgwidth is the width of the
                                                // narrowest bar.
                                                upc.X = Convert.ToSingle(objtemplatedetails.imgwidth);
                                                iTextSharp.text.Image image128 = upc.CreateImageWithBarcode(cb, BaseColor.BLACK, BaseColor.BLACK);
                                                // Same height stretch as in Code 128, so an empty
                                                // imgheight collapses the symbol to zero height.
                                                image128.ScaleAbsolute(image128.Width, (float)newheight);
                                                // Same centring rule as Code 128.
                                                if (objtemplatedetails.LabelAlign == "1")
                                                {
                                                    if (Convert.ToSingle(objtemplatedetails.orientation) == 0)
                                                    {
                                                        image128.SetAbsolutePosition(headerwidth / 2 - image128.Width / 2, positiony);
                                                    }
                                                    else if (Convert.ToSingle(objtemplatedetails.orientation) == 90)
                                                    {
                                                        image128.SetAbsolutePosition(positionx, headerheight / 2 - image128.Width / 2);
                                                    }
                                                    else if (Convert.ToSingle(objtemplatedetails.orientation) == 180)
                                                    {
                                                        image128.SetAbsolutePosition(headerwidth / 2 - image128.Width / 2, positiony);
                                                    }
                                                    else if (Convert.ToSingle(objtemplatedetails.orientation) == 270)
                                                    {
                                                        image128.SetAbsolutePosition(positionx, headerheight / 2 - image128.Width / 2);
                                                    }
                                                    else
                                                    {
                                                        image128.SetAbsolutePosition(positionx, positiony);
                                                    }
                                                }
                                                else
                                                {
                                                    image128.SetAbsolutePosition(positionx, positiony);
                                                }
                                                image128.RotationDegrees = objtemplatedetails.orientation != "" ? Convert.ToSingle(objtemplatedetails.orientation) : 0;
                                                cb.AddImage(image128);
                                            }
                                        }
                                        catch (Exception ex)
                                        {

                                        }
                                    }

                                    if (objtemplatedetails.barcodetype.ToString().ToLower() == "code39")
                                    {

                                        // One Barcode39 serves every row, and its Code is
                                        // overwritten on each pass. The last row's value,
                                        // delimited or not, is the one encoded.
                                        Barcode39 code39 = new Barcode39();

                                        // Reset of the shared counter. An empty objdatasource
                                        // leaves the barcode without a code, and nothing is drawn.
                                        for (intitertemplatedetails = 0; intitertemplatedetails < objdatasource.Count; intitertemplatedetails++)
                                        {
                                            #region Delimeter
                                            // sb is rebuilt for each row, so with a delimiter only
                                            // the last row's joined value reaches code39.Code.
                                            string concateValue = string.Empty;
                                            StringBuilder sb = new StringBuilder();


                                            //If the delimiter is a concatenate value
                                            if (!String.IsNullOrEmpty(objtemplatedetails.delimiter))
                                            {
                                                rowsDataValue = new List<string>();
                                                int staticcount = 0;
                                                var delimiter = objtemplatedetails.delimiter;
                                                string datasource = objtemplatedetails.datasource.Replace(objtemplatedetails.delimiter, "~");
                                                rowsDataValue = datasource.Split('~').ToList<string>();
                                                foreach (string datasourceConcat in rowsDataValue)
                                                {
                                                    System.Reflection.PropertyInfo propertyInfo = type.GetProperty(datasourceConcat.ToString().Replace(Environment.NewLine, string.Empty).Trim());
                                                    try
                                                    {
                                                        if (datasourceConcat.ToString().ToLower() == "static")
                                                        {
                                                            result = objtemplatedetails.testdata.ToString();
                                                        }
                                                        else
                                                        {
                                                            if (datasourceConcat.ToString().ToLower() == "Static1".ToLower())
                                                            {
                                                                /*Get Static Data*/
                                                                string staticText = objtemplatedetails.datasourcetext.Replace(objtemplatedetails.delimiter, "~");
                                                                List<string> staticrowsDataValue = staticText.Split('~').ToList<string>();
                                                                int staticcounter = 0;
                                                                foreach (string staticdatasourceConcat in staticrowsDataValue)
                                                                {
                                                                    var staticdata = staticdatasourceConcat.Split('∬');
                                                                    if (staticdata.Length > 1)
                                                                    {
                                                                        if (staticcounter == staticcount)
                                                                        {
                                                                            result = staticdata[1];
                                                                            staticcount++;
                                                                            break;
                                                                        }
                                                                        staticcounter++;
                                                                    }
                                                                }
                                                            }
                                                            else if (datasourceConcat.ToString().ToLower() == "timestamp")
                                                            {
                                                                DateTime getDate = DateTime.Now;
                                                                result = getDate.ToString(ModGlobal.TimeStamp);
                                                            }
                                                            else if (datasourceConcat.ToString().ToLower() == "DateStamp".ToLower())
                                                            {
                                                                DateTime getDate = DateTime.Now;
                                                                getDate = getDate.AddDays(ModGlobal.DateShift);
                                                                result = getDate.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                            }
                                                            else if (datasourceConcat.ToString().ToLower() == "barcodevalue")
                                                            {
                                                                // Code 39 recognises barcodevalue in its delimited
                                                                // entries, as Code 128 does. The QR and Data Matrix
                                                                // chains do not.
                                                                result = pstrbarcodevalue;
                                                            }
                                                            else if (datasourceConcat.ToString().ToLower() == "Item Name/Number".ToLower()
                                                            && config.GetLabelConfigSettings("SubItemOfBarcode") == "1"
                                                            && !string.IsNullOrEmpty(((clsSalesReceiptLineItems)objdatasource[intitertemplatedetails]).SubItemof))
                                                            {
                                                                result = ((clsSalesReceiptLineItems)objdatasource[intitertemplatedetails]).SalesReceiptItemName.ToString();
                                                            }
                                                            else
                                                            {
                                                                result = propertyInfo.GetValue((clsSalesReceiptLineItems)objdatasource[intitertemplatedetails], null);


                                                            }

                                                        }
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        // The catch clears result before the fallback. A
                                                        // missing key therefore yields an empty entry, which
                                                        // the join skips.
                                                        result = string.Empty;

                                                        try
                                                        {
                                                            string valentityname = string.Empty;
                                                            if (lobjDataExtension.ContainsKey(datasourceConcat.Trim().ToUpper()))
                                                            {
                                                                lobjDataExtension.TryGetValue(datasourceConcat.Trim().ToUpper(), out valentityname);
                                                                result = valentityname;
                                                            }
                                                            else if (lobjDataExtension.ContainsKey(objtemplatedetails.datasource.Trim().ToUpper()))
                                                            {
                                                                lobjDataExtension.TryGetValue(objtemplatedetails.datasource.Trim().ToUpper(), out valentityname);
                                                                result = valentityname;
                                                            }
                                                            else
                                                            {
                                                                result = string.Empty;
                                                            }
                                                        }
                                                        catch (Exception ex1)
                                                        {
                                                            result = string.Empty;
                                                        }

                                                    }
                                                    if (!String.IsNullOrEmpty(Convert.ToString(result)))
                                                    {
                                                        sb.Append(result);
                                                        sb.Append(delimiter);
                                                    }
                                                }

                                                if (sb.Length != 0)
                                                {
                                                    result = sb.ToString().Remove(sb.Length - objtemplatedetails.delimiter.Length, objtemplatedetails.delimiter.Length);
                                                    result = result.ToString().Replace("∬∬", "");
                                                    result = result.ToString().Replace("--", " ");
                                                }

                                            }
                                            #endregion
                                            else
                                            {
                                                System.Reflection.PropertyInfo propertyInfo = type.GetProperty(objtemplatedetails.datasourcetext.ToString().Replace(Environment.NewLine, string.Empty).Trim());
                                                try
                                                {
                                                    if (objtemplatedetails.datasourcetext.ToString().ToLower() == "static")
                                                    {

                                                        result = objtemplatedetails.testdata.ToString();
                                                    }
                                                    else if (objtemplatedetails.datasourcetext.ToString().ToLower() == "timestamp")
                                                    {
                                                        DateTime getDate = DateTime.Now;
                                                        result = getDate.ToString(ModGlobal.TimeStamp);
                                                    }
                                                    else if (objtemplatedetails.datasourcetext.ToString().ToLower() == "DateStamp".ToLower())
                                                    {
                                                        DateTime getDate = DateTime.Now;
                                                        getDate = getDate.AddDays(ModGlobal.DateShift);
                                                        result = getDate.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                    }
                                                    else if (objtemplatedetails.datasourcetext.ToString().ToLower() == "barcodevalue")
                                                    {
                                                        result = pstrbarcodevalue;
                                                    }
                                                    else if (objtemplatedetails.datasourcetext.ToLower() == "salesprice")
                                                    {
                                                        result = propertyInfo.GetValue((clsSalesReceiptLineItems)objdatasource[intitertemplatedetails], null);
                                                        bool parseresult = double.TryParse(result.ToString(), out resultdouble);
                                                        if (parseresult)
                                                        {
                                                            result = Convert.ToDouble(result.ToString()).ToString("N2");
                                                        }
                                                        else
                                                        {
                                                            result = result.ToString();
                                                        }

                                                    }
                                                    else if (objtemplatedetails.datasourcetext.ToLower() == "SalesReceiptLineItemRefFullName".ToLower()
                                                        && config.GetLabelConfigSettings("SubItemOfBarcode") == "1"
                                                        && !string.IsNullOrEmpty(((clsSalesReceiptLineItems)objdatasource[intitertemplatedetails]).SubItemof))
                                                    {
                                                        result = ((clsSalesReceiptLineItems)objdatasource[intitertemplatedetails]).SalesReceiptItemName.ToString();
                                                    }
                                                    else
                                                    {
                                                        result = propertyInfo.GetValue((clsSalesReceiptLineItems)objdatasource[intitertemplatedetails], null);


                                                    }
                                                }
                                                catch (Exception ex)
                                                {
                                                    result = string.Empty;

                                                    try
                                                    {
                                                        string valentityname = string.Empty;
                                                        if (lobjDataExtension.ContainsKey(objtemplatedetails.datasourcetext.Trim().ToUpper()))
                                                        {
                                                            lobjDataExtension.TryGetValue(objtemplatedetails.datasourcetext.Trim().ToUpper(), out valentityname);
                                                            result = valentityname;
                                                        }
                                                        else if (lobjDataExtension.ContainsKey(objtemplatedetails.datasource.Trim().ToUpper()))
                                                        {
                                                            lobjDataExtension.TryGetValue(objtemplatedetails.datasource.Trim().ToUpper(), out valentityname);
                                                            result = valentityname;
                                                        }
                                                        else
                                                        {
                                                            result = string.Empty;
                                                        }
                                                    }
                                                    catch (Exception ex1)
                                                    {
                                                        result = string.Empty;
                                                    }

                                                }
                                            }
                                            // Unlike the Code 128 test, datasourcetext is not
                                            // trimmed here, so " salesprice" skips this second N2
                                            // pass. A null datasourcetext throws into the
                                            // method-level catch.
                                            if (objtemplatedetails.datasourcetext.ToLower() == "salesprice" && result != null)
                                            {
                                                bool issuccess = double.TryParse(result.ToString(), out resultdouble);
                                                if (issuccess)
                                                    code39.Code = Convert.ToDouble(result.ToString()).ToString("N2");
                                                else
                                                    code39.Code = result != null ? result.ToString() : string.Empty;



                                            }
                                            else
                                            {
                                                code39.Code = result != null ? result.ToString() : string.Empty;
                                            }
                                        }
                                        //-------------------------------Bar code setting--------------------------//
                                        code39.StartStopText = false;
                                        // Extended allows the full ASCII set, with characters
                                        // outside basic Code 39 encoded as pairs. StartStopText
                                        // false leaves the '*' start and stop characters out of
                                        // the printed text.
                                        code39.Extended = true;
                                        try
                                        {



                                            // Same empty-code and swallowed-exception rules as
                                            // Code 128.
                                            if (code39.Code != null && code39.Code != string.Empty)
                                            {
                                                // As for UPC-A, a null barcharvisible converts to
                                                // false and hides the text.
                                                if (fontsizeForPrint == 0 || !Convert.ToBoolean(objtemplatedetails.barcharvisible))
                                                {
                                                    code39.Font = null;
                                                }
                                                else
                                                {
                                                    code39.Font = BaseFont.CreateFont(BaseFont.HELVETICA, BaseFont.CP1252, BaseFont.NOT_EMBEDDED);
                                                    code39.Size = fontsizeForPrint;
                                                    // DataCharView and DataCharAlign follow the UPC-A
                                                    // rules. Null reads as 0, and an empty string
                                                    // throws, which drops the barcode.
                                                    if (Convert.ToInt32(objtemplatedetails.DataCharView) == 0)
                                                    {
                                                        code39.Baseline = Convert.ToSingle(-(Convert.ToInt32(fontsizeForPrint) / 4));
                                                    }
                                                    else
                                                    {
                                                        code39.Baseline = Convert.ToSingle(fontsizeForPrint);
                                                    }


                                                    switch (Convert.ToInt32(objtemplatedetails.DataCharAlign))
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

                                                }
                                                code39.X = Convert.ToSingle(objtemplatedetails.imgwidth);
                                                iTextSharp.text.Image image128 = code39.CreateImageWithBarcode(cb, BaseColor.BLACK, BaseColor.BLACK);
                                                image128.ScaleAbsolute(image128.Width, (float)newheight);
                                                // Same centring rule as Code 128.
                                                if (objtemplatedetails.LabelAlign == "1")
                                                {
                                                    if (Convert.ToSingle(objtemplatedetails.orientation) == 0)
                                                    {
                                                        image128.SetAbsolutePosition(headerwidth / 2 - image128.Width / 2, positiony);
                                                    }
                                                    else if (Convert.ToSingle(objtemplatedetails.orientation) == 90)
                                                    {
                                                        image128.SetAbsolutePosition(positionx, headerheight / 2 - image128.Width / 2);
                                                    }
                                                    else if (Convert.ToSingle(objtemplatedetails.orientation) == 180)
                                                    {
                                                        image128.SetAbsolutePosition(headerwidth / 2 - image128.Width / 2, positiony);
                                                    }
                                                    else if (Convert.ToSingle(objtemplatedetails.orientation) == 270)
                                                    {
                                                        image128.SetAbsolutePosition(positionx, headerheight / 2 - image128.Width / 2);
                                                    }
                                                    else
                                                    {
                                                        image128.SetAbsolutePosition(positionx, positiony);
                                                    }
                                                }
                                                else
                                                {
                                                    image128.SetAbsolutePosition(positionx, positiony);
                                                }
                                                image128.RotationDegrees = objtemplatedetails.orientation != "" ? Convert.ToSingle(objtemplatedetails.orientation) : 0;
                                                cb.AddImage(image128);
                                            }

                                        }

                                        catch (Exception ex)
                                        {
                                        }


                                    }
                                }
                                else
                                {
                                    // isWrapText belongs to this field. Once a row sets it, it
                                    // stays set for the field's later rows.
                                    bool isWrapText = false;
                                    bool islineBreak = false;
                                    // PDF base-font name chosen from FontType. FontFactory
                                    // resolves it when the font is set below.
                                    var myfont = "Helvetica";
                                    // FontType is a string index into the standard PDF base fonts.
                                    // A missing or unknown value falls back to Helvetica.
                                    var myfonttype = objtemplatedetails.FontType ?? "0";
                                    BaseColor mybasecolor = BaseColor.BLACK;
                                    // A null FontColor reads as "0", black, the same result as any
                                    // value the switch does not list.
                                    var myfontcolor = objtemplatedetails.FontColor ?? "0";


                                    // The match is exact string equality, so " 1" or "01" fall to
                                    // the default Helvetica. A FontType of "9" gives Times-Bold.
                                    switch (myfonttype)
                                    {
                                        case "0":
                                            myfont = "Helvetica";
                                            break;

                                        case "1":
                                            myfont = "Helvetica-Bold";
                                            break;
                                        case "2":
                                            myfont = "Helvetica-BoldOblique";
                                            break;

                                        case "3":
                                            myfont = "Helvetica-Oblique";
                                            break;

                                        case "4":
                                            myfont = "Courier";
                                            break;
                                        case "5":
                                            myfont = "Courier-Bold";
                                            break;
                                        case "6":
                                            myfont = "Courier-BoldOblique";
                                            break;
                                        case "7":
                                            myfont = "Courier-Oblique";
                                            break;
                                        case "8":
                                            myfont = "Times-Roman";
                                            break;

                                        case "9":
                                            myfont = "Times-Bold";
                                            break;

                                        case "10":
                                            myfont = "Times-BoldItalic";
                                            break;

                                        case "11":
                                            myfont = "Times-Italic";
                                            break;

                                        case "12":
                                            myfont = "Symbol";
                                            break;

                                        case "13":
                                            myfont = "ZapfDingbats";
                                            break;
                                        default:
                                            myfont = "Helvetica";
                                            break;
                                    }
                                    // FontColor "0" to "12" pick fixed iText colours, and anything
                                    // else is black.
                                    switch (myfontcolor)
                                    {
                                        // A FontColor of "11" gives red text, and "6" gives blue.
                                        case "0":
                                            mybasecolor = BaseColor.BLACK;
                                            break;

                                        case "1":
                                            mybasecolor = BaseColor.GREEN;
                                            break;
                                        case "2":
                                            mybasecolor = BaseColor.WHITE;
                                            break;

                                        case "3":
                                            mybasecolor = BaseColor.MAGENTA;
                                            break;

                                        case "4":
                                            mybasecolor = BaseColor.PINK;
                                            break;

                                        case "5":
                                            mybasecolor = BaseColor.GRAY;
                                            break;
                                        case "6":
                                            mybasecolor = BaseColor.BLUE;
                                            break;
                                        case "7":
                                            mybasecolor = BaseColor.CYAN;
                                            break;
                                        case "8":
                                            mybasecolor = BaseColor.DARK_GRAY;
                                            break;

                                        case "9":
                                            mybasecolor = BaseColor.LIGHT_GRAY;
                                            break;

                                        case "10":
                                            mybasecolor = BaseColor.ORANGE;
                                            break;

                                        case "11":
                                            mybasecolor = BaseColor.RED;
                                            break;

                                        case "12":
                                            mybasecolor = BaseColor.YELLOW;
                                            break;

                                        default:
                                            mybasecolor = BaseColor.BLACK;
                                            break;
                                    }
                                    // This fill colour stays in effect on cb for text drawn by
                                    // later fields until one of them sets its own.
                                    cb.SetColorFill(mybasecolor);
                                    // ShowTextAligned works only inside a BeginText/EndText pair,
                                    // so the block is opened once here for all rows of this field.
                                    // An exception before EndText leaves it open and ends in the
                                    // method-level catch.
                                    cb.BeginText();
                                    // The font and size are set once for the whole field, and an
                                    // empty fontsize makes the size 0. FontFactory.GetFont
                                    // receives one of the fourteen standard PDF font names from
                                    // the switch above.
                                    cb.SetFontAndSize(FontFactory.GetFont(myfont).BaseFont, fontsizeForPrint);
                                    // Each ShowTextAligned call below sets its own text matrix, so
                                    // the position that counts comes from that call's arguments.
                                    cb.SetTextMatrix(positionx, positiony);
                                    // Every row is drawn at the same template position, so several
                                    // line items overprint each other. Branches that shift
                                    // positionx or positiony carry that shift into the field's
                                    // later rows.
                                    for (intitertemplatedetails = 0; intitertemplatedetails < objdatasource.Count; intitertemplatedetails++)
                                    {
                                        #region Delimeter
                                        string concateValue = string.Empty;
                                        StringBuilder sb = new StringBuilder();
                                        //If the delimiter is a concatenate value
                                        if (!String.IsNullOrEmpty(objtemplatedetails.delimiter))
                                        {
                                            rowsDataValue = new List<string>();
                                            int staticcount = 0;
                                            var delimiter = objtemplatedetails.delimiter;
                                            // Same split as in the barcode blocks. A null
                                            // datasource throws outside the try and ends the
                                            // label.
                                            string datasource = objtemplatedetails.datasource.Replace(objtemplatedetails.delimiter, "~");
                                            rowsDataValue = datasource.Split('~').ToList<string>();
                                            foreach (string datasourceConcat in rowsDataValue)
                                            {
                                                System.Reflection.PropertyInfo propertyInfo = type.GetProperty(datasourceConcat.ToString().Replace(Environment.NewLine, string.Empty).Trim());
                                                try
                                                {
                                                    // Values are resolved only when
                                                    // pstrQtyContainerCheck is "1" or "0". For any other
                                                    // value result is not reassigned, so the previous
                                                    // field's or row's value is joined and printed.
                                                    if (pstrQtyContainerCheck == "1" || pstrQtyContainerCheck == "0")
                                                    {
                                                        int temp = 0;

                                                        // entryone and entrytwo print the caller's
                                                        // pstrdecnumber and pstrcarrier. Whitespace-only
                                                        // values become empty and are then skipped by the
                                                        // join.
                                                        if (datasourceConcat.ToString().ToLower() == "entryone")
                                                        {
                                                            result = !string.IsNullOrWhiteSpace(pstrdecnumber) ? pstrdecnumber : "";
                                                        }
                                                        else if (datasourceConcat.ToString().ToLower() == "entrytwo")
                                                        {
                                                            result = !string.IsNullOrWhiteSpace(pstrcarrier) ? pstrcarrier : "";
                                                        }
                                                        else if (datasourceConcat.ToString().ToLower() == "barcodevalue")
                                                        {
                                                            result = pstrbarcodevalue;
                                                        }
                                                        else if (datasourceConcat.ToString().ToLower() == "static")
                                                        {
                                                            result = objtemplatedetails.testdata.ToString();
                                                        }
                                                        else
                                                        {
                                                            if (datasourceConcat.ToString().ToLower() == "Static1".ToLower())
                                                            {
                                                                /*Get Static Data*/
                                                                string staticText = objtemplatedetails.datasourcetext.Replace(objtemplatedetails.delimiter, "~");
                                                                List<string> staticrowsDataValue = staticText.Split('~').ToList<string>();
                                                                int staticcounter = 0;
                                                                foreach (string staticdatasourceConcat in staticrowsDataValue)
                                                                {
                                                                    var staticdata = staticdatasourceConcat.Split('∬');
                                                                    if (staticdata.Length > 1)
                                                                    {
                                                                        if (staticcounter == staticcount)
                                                                        {
                                                                            result = staticdata[1];
                                                                            staticcount++;
                                                                            break;
                                                                        }
                                                                        staticcounter++;
                                                                    }
                                                                }
                                                            }
                                                            else if (datasourceConcat.ToString().ToLower() == "timestamp")
                                                            {
                                                                DateTime getDate = DateTime.Now;
                                                                result = getDate.ToString(ModGlobal.TimeStamp);
                                                            }
                                                            else if (datasourceConcat.ToString().ToLower() == "DateStamp".ToLower())
                                                            {
                                                                DateTime getDate = DateTime.Now;
                                                                getDate = getDate.AddDays(ModGlobal.DateShift);
                                                                result = getDate.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                            }
                                                            else if (datasourceConcat.ToString() == "SalesReceiptLineDesc" && editDesc != null)
                                                            {
                                                                // Trim example: editDesc "Red|Large|Cotton" with
                                                                // trimTextValue "|" gives "Large" for trimafter,
                                                                // which is only the piece between the first and
                                                                // second marker, and "Red" for trimbefore. If the
                                                                // first marker is absent, trimTextValue1 is tried
                                                                // the same way. When no marker is found, or
                                                                // trimSelection is anything else, the full
                                                                // description is used.
                                                                if (objtemplatedetails.trimTextValue != null && objtemplatedetails.trimTextValue != "")
                                                                {
                                                                    // The SalesReceiptLineDesc test above is an exact,
                                                                    // case-sensitive match on the untrimmed entry,
                                                                    // unlike the lower-cased keyword tests. It applies
                                                                    // only when editDesc is not null; otherwise the
                                                                    // entry is read as a property of the row.
                                                                    string valtext = objtemplatedetails.trimTextValue;
                                                                    string valtext1 = objtemplatedetails.trimTextValue1 != null ? objtemplatedetails.trimTextValue1 : "";
                                                                    // trimSelection is compared exactly, so "TrimAfter"
                                                                    // keeps the full description.
                                                                    string valtrimtype = objtemplatedetails.trimSelection;
                                                                    var valdescText = new[] { valtext };
                                                                    // A split with a string separator and
                                                                    // StringSplitOptions.None keeps empty pieces. "|Red"
                                                                    // split on "|" gives "" and "Red", so trimbefore
                                                                    // yields an empty value, which the join skips.
                                                                    string[] tdesc = editDesc.ToString().Split(valdescText, StringSplitOptions.None);
                                                                    if (tdesc.Count() > 1)
                                                                    {
                                                                        if (valtrimtype == "trimafter")
                                                                        {
                                                                            result = tdesc[1].ToString();
                                                                        }
                                                                        else if (valtrimtype == "trimbefore")
                                                                        {
                                                                            result = tdesc[0].ToString();
                                                                        }
                                                                        else
                                                                        {
                                                                            result = editDesc.ToString();
                                                                        }
                                                                    }
                                                                    else if (valtext1 != "")
                                                                    {
                                                                        // The second marker is tried only when the first one
                                                                        // does not occur at all.
                                                                        var valdescText1 = new[] { valtext1 };
                                                                        string[] tdesc1 = editDesc.ToString().Split(valdescText1, StringSplitOptions.None);
                                                                        if (tdesc1.Count() > 1)
                                                                        {
                                                                            if (valtrimtype == "trimafter")
                                                                            {
                                                                                result = tdesc1[1].ToString();
                                                                            }
                                                                            else if (valtrimtype == "trimbefore")
                                                                            {
                                                                                result = tdesc1[0].ToString();
                                                                            }
                                                                            else
                                                                            {
                                                                                result = editDesc.ToString();
                                                                            }
                                                                        }
                                                                        else
                                                                        {
                                                                            result = editDesc.ToString();
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        result = editDesc.ToString();
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    result = editDesc.ToString();
                                                                }
                                                            }
                                                            else if (datasourceConcat.ToString().ToLower() == "PrintLblQty".ToLower())
                                                            {
                                                                // Label count and quantity per label are stored as
                                                                // ints and become text at the join through
                                                                // Convert.ToString.
                                                                result = Convert.ToInt32(SalesReceiptPrintQty);

                                                            }
                                                            else if (datasourceConcat.ToString().ToLower() == "QtyOnLabel".ToLower())
                                                            {
                                                                result = Convert.ToInt32(qtyOnLbl);

                                                            }
                                                            else
                                                            {
                                                                result = propertyInfo.GetValue((clsSalesReceiptLineItems)objdatasource[intitertemplatedetails], null);
                                                            }
                                                        }
                                                    }
                                                }
                                                catch (Exception ex)
                                                {
                                                    result = string.Empty;
                                                    try
                                                    {
                                                        string valentityname = string.Empty;
                                                        if (lobjDataExtension.ContainsKey(datasourceConcat.Trim().ToUpper()))
                                                        {
                                                            lobjDataExtension.TryGetValue(datasourceConcat.Trim().ToUpper(), out valentityname);
                                                            result = valentityname;
                                                        }
                                                        else if (lobjDataExtension.ContainsKey(objtemplatedetails.datasource.Trim().ToUpper()))
                                                        {
                                                            lobjDataExtension.TryGetValue(objtemplatedetails.datasource.Trim().ToUpper(), out valentityname);
                                                            result = valentityname;
                                                        }
                                                        else
                                                        {
                                                            result = string.Empty;
                                                        }
                                                    }
                                                    catch (Exception ex1)
                                                    {
                                                        result = string.Empty;
                                                    }

                                                }
                                                if (!String.IsNullOrEmpty(Convert.ToString(result)))
                                                {
                                                    sb.Append(result);
                                                    sb.Append(delimiter);
                                                }
                                            }

                                            if (sb.Length != 0)
                                            {
                                                result = sb.ToString().Remove(sb.Length - objtemplatedetails.delimiter.Length, objtemplatedetails.delimiter.Length);
                                                result = result.ToString().Replace("∬∬", "");
                                                result = result.ToString().Replace("--", " ");
                                            }
                                        }
                                        #endregion
                                        else
                                        {
                                            // Single-source text path. It uses the same keywords
                                            // as the joined path, plus salesprice formatted with
                                            // "N2".
                                            System.Reflection.PropertyInfo propertyInfo = type.GetProperty(objtemplatedetails.datasourcetext.ToString().Replace(Environment.NewLine, string.Empty).Trim());
                                            try
                                            {
                                                // The single-source path has the same
                                                // pstrQtyContainerCheck gate as the joined path.
                                                if (pstrQtyContainerCheck == "1" || pstrQtyContainerCheck == "0")
                                                {
                                                    int temp = 0;

                                                    if (objtemplatedetails.datasourcetext.ToString().ToLower() == "entryone")
                                                    {
                                                        result = !string.IsNullOrWhiteSpace(pstrdecnumber) ? pstrdecnumber : "";
                                                    }
                                                    else if (objtemplatedetails.datasourcetext.ToString().ToLower() == "entrytwo")
                                                    {
                                                        result = !string.IsNullOrWhiteSpace(pstrcarrier) ? pstrcarrier : "";
                                                    }
                                                    else if (objtemplatedetails.datasourcetext.ToString().ToLower() == "barcodevalue")
                                                    {
                                                        result = pstrbarcodevalue;
                                                    }

                                                    else if (objtemplatedetails.datasourcetext.ToString().ToLower() == "static")
                                                    {
                                                        result = objtemplatedetails.testdata.ToString();
                                                    }
                                                    else if (objtemplatedetails.datasourcetext.ToString().ToLower() == "timestamp")
                                                    {
                                                        DateTime getDate = DateTime.Now;
                                                        result = getDate.ToString(ModGlobal.TimeStamp);
                                                    }
                                                    else if (objtemplatedetails.datasourcetext.ToString().ToLower() == "DateStamp".ToLower())
                                                    {
                                                        DateTime getDate = DateTime.Now;
                                                        getDate = getDate.AddDays(ModGlobal.DateShift);
                                                        result = getDate.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                    }
                                                    else if (objtemplatedetails.datasourcetext.ToString() == "SalesReceiptLineDesc" && editDesc != null)
                                                    {
                                                        // Same trim rules as the joined path. They apply to
                                                        // editDesc when datasourcetext is exactly
                                                        // SalesReceiptLineDesc.
                                                        if (objtemplatedetails.trimTextValue != null && objtemplatedetails.trimTextValue != "")
                                                        {
                                                            string valtext = objtemplatedetails.trimTextValue;
                                                            string valtext1 = objtemplatedetails.trimTextValue1 != null ? objtemplatedetails.trimTextValue1 : "";
                                                            string valtrimtype = objtemplatedetails.trimSelection;
                                                            var valdescText = new[] { valtext };
                                                            string[] tdesc = editDesc.ToString().Split(valdescText, StringSplitOptions.None);
                                                            if (tdesc.Count() > 1)
                                                            {
                                                                if (valtrimtype == "trimafter")
                                                                {
                                                                    result = tdesc[1].ToString();
                                                                }
                                                                else if (valtrimtype == "trimbefore")
                                                                {
                                                                    result = tdesc[0].ToString();
                                                                }
                                                                else
                                                                {
                                                                    result = editDesc.ToString();
                                                                }
                                                            }
                                                            else if (valtext1 != "")
                                                            {
                                                                var valdescText1 = new[] { valtext1 };
                                                                string[] tdesc1 = editDesc.ToString().Split(valdescText1, StringSplitOptions.None);
                                                                if (tdesc1.Count() > 1)
                                                                {
                                                                    if (valtrimtype == "trimafter")
                                                                    {
                                                                        result = tdesc1[1].ToString();
                                                                    }
                                                                    else if (valtrimtype == "trimbefore")
                                                                    {
                                                                        result = tdesc1[0].ToString();
                                                                    }
                                                                    else
                                                                    {
                                                                        result = editDesc.ToString();
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    result = editDesc.ToString();
                                                                }
                                                            }
                                                            else
                                                            {
                                                                result = editDesc.ToString();
                                                            }
                                                        }
                                                        else
                                                        {
                                                            result = editDesc.ToString();
                                                        }
                                                    }
                                                    else if (objtemplatedetails.datasourcetext.ToString().ToLower() == "PrintLblQty".ToLower())
                                                    {
                                                        result = Convert.ToInt32(SalesReceiptPrintQty);

                                                    }
                                                    else if (objtemplatedetails.datasourcetext.ToString().ToLower() == "QtyOnLabel".ToLower())
                                                    {
                                                        result = Convert.ToInt32(qtyOnLbl);

                                                    }
                                                    else if (objtemplatedetails.datasourcetext.ToLower() == "salesprice")
                                                    {
                                                        // A null property value throws at ToString on the
                                                        // next line, and the catch falls back to
                                                        // lobjDataExtension.
                                                        result = propertyInfo.GetValue((clsSalesReceiptLineItems)objdatasource[intitertemplatedetails], null);

                                                        bool parseresult = double.TryParse(result.ToString(), out resultdouble);
                                                        if (parseresult)
                                                        {
                                                            result = Convert.ToDouble(result.ToString()).ToString("N2");
                                                        }
                                                        else
                                                        {
                                                            result = result.ToString();
                                                        }

                                                    }
                                                    else
                                                    {
                                                        result = propertyInfo.GetValue((clsSalesReceiptLineItems)objdatasource[intitertemplatedetails], null);
                                                    }
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                result = string.Empty;
                                                try
                                                {
                                                    string valentityname = string.Empty;
                                                    if (lobjDataExtension.ContainsKey(objtemplatedetails.datasourcetext.Trim().ToUpper()))
                                                    {
                                                        lobjDataExtension.TryGetValue(objtemplatedetails.datasourcetext.Trim().ToUpper(), out valentityname);
                                                        result = valentityname;
                                                    }
                                                    else if (lobjDataExtension.ContainsKey(objtemplatedetails.datasource.Trim().ToUpper()))
                                                    {
                                                        lobjDataExtension.TryGetValue(objtemplatedetails.datasource.Trim().ToUpper(), out valentityname);
                                                        result = valentityname;
                                                    }
                                                    else
                                                    {
                                                        result = string.Empty;
                                                    }
                                                }
                                                catch (Exception ex1)
                                                {
                                                    result = string.Empty;
                                                }

                                            }
                                        }

                                        // Any field whose datasource or datasourcetext contains
                                        // "desc" in any letter case, such as SalesReceiptLineDesc,
                                        // is treated as wrappable text.
                                        if (objtemplatedetails.datasource.ToString().ToLower().Contains("desc") ||
                                            objtemplatedetails.datasourcetext.ToString().ToLower().Contains("desc"))
                                        {
                                            isWrapText = true;
                                        }
                                        bool enablebit = false;
                                        // The line-break setting is read on every row, and only
                                        // "1" enables splitting on "\n".
                                        if (config.GetLabelConfigSettings("LineBreakEnable").ToString() == "1")
                                        {
                                            enablebit = true;
                                        }

                                        // A null value becomes "" so the ToString calls below
                                        // cannot throw.
                                        if (result == null)
                                        {
                                            result = "";
                                        }

                                        // wordwrap above 0 splits the value into lines. wordwrap
                                        // must be an integer string, or Convert.ToInt32 throws
                                        // into the method-level catch.
                                        if (Convert.ToInt32(objtemplatedetails.wordwrap) > 0 && result != null)
                                        {
                                            // A null wordwrap converts to 0 and skips this path,
                                            // while an empty string throws. WordWrap receives the
                                            // value, the wrap width and the font size.
                                            var stText = WordWrap(result.ToString(), Convert.ToInt32(objtemplatedetails.wordwrap), fontsizeForPrint);
                                            string checktext = string.Empty;
                                            // The centring code below measures this wrapped
                                            // testdata, not the printed value.
                                            checktext = WordWrap(objtemplatedetails.testdata.ToString(), Convert.ToInt32(objtemplatedetails.wordwrap), fontsizeForPrint);
                                            // The angle tests below call Convert.ToSingle on
                                            // orientation. A blank orientation therefore throws
                                            // into the method-level catch here, unlike the
                                            // single-line path, where blank means unrotated.
                                            string[] spearatetext = stText.Split(splitters, StringSplitOptions.None);
                                            // The branch is chosen by exact angle. Angles other
                                            // than 0, 30, 45, 60, 90, 180, 270 and 360 draw
                                            // nothing in this chain.
                                            if (Convert.ToSingle(objtemplatedetails.orientation) == 30)
                                            {
                                                // At 30° each next line starts 5 to the right and 8
                                                // down from the previous one. These are fixed steps
                                                // that ignore the font size. Blank lines are not
                                                // drawn but still advance the step.
                                                widthneworgiginal = 0;
                                                heightneworgiginal = 0;
                                                // Blank and 3 both reach ShowTextAligned as
                                                // alignment 0. iText reads 0, 1 and 2 as left,
                                                // centre and right about the given point, so
                                                // textAlign 1 centres each line on its x position.
                                                foreach (string sp in spearatetext)
                                                {
                                                    if (!string.IsNullOrWhiteSpace(sp))
                                                        cb.ShowTextAligned(string.IsNullOrWhiteSpace(objtemplatedetails.textAlign) ? 0 : (Convert.ToInt16(objtemplatedetails.textAlign) == 3 ? 0 : Convert.ToInt16(objtemplatedetails.textAlign)), sp, positionx + widthneworgiginal, positiony - heightneworgiginal, objtemplatedetails.orientation != "" ? Convert.ToSingle(objtemplatedetails.orientation) : 0);
                                                    widthneworgiginal += 5;
                                                    heightneworgiginal += 8;
                                                }
                                            }
                                            else if (Convert.ToSingle(objtemplatedetails.orientation) == 60)
                                            {
                                                // At 60° the step is 8 to the right and 6 down per
                                                // line.
                                                widthneworgiginal = 0;
                                                heightneworgiginal = 0;
                                                // At 60°, the third line starts 16 right of the
                                                // first and 12 below it.
                                                foreach (string sp in spearatetext)
                                                {
                                                    if (!string.IsNullOrWhiteSpace(sp))
                                                        cb.ShowTextAligned(string.IsNullOrWhiteSpace(objtemplatedetails.textAlign) ? 0 : (Convert.ToInt16(objtemplatedetails.textAlign) == 3 ? 0 : Convert.ToInt16(objtemplatedetails.textAlign)), sp, positionx + widthneworgiginal, positiony - heightneworgiginal, objtemplatedetails.orientation != "" ? Convert.ToSingle(objtemplatedetails.orientation) : 0);
                                                    widthneworgiginal += 8;
                                                    heightneworgiginal += 6;
                                                }
                                            }
                                            else if (Convert.ToSingle(objtemplatedetails.orientation) == 90)
                                            {
                                                // At 90° lines run left to right. The first sits one
                                                // font size right of positionx and each next one a
                                                // further font size. fontsize must be an integer
                                                // string, because Convert.ToInt16 and ToInt32 reject
                                                // "10.5".
                                                widthneworgiginal = Convert.ToInt16(objtemplatedetails.fontsize);
                                                heightneworgiginal = 0;
                                                // textAlign 3 centres each line on the label height
                                                // and ignores the template y position.
                                                if (!string.IsNullOrWhiteSpace(objtemplatedetails.textAlign) && Convert.ToInt16(objtemplatedetails.textAlign) == 3)
                                                {
                                                    // Each line is centred at half the label height and
                                                    // moves one font size further right. With fontsize
                                                    // 10 the lines sit at positionx plus 10, plus 20,
                                                    // and so on.
                                                    foreach (string sp in spearatetext)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(sp))
                                                            cb.ShowTextAligned(Element.ALIGN_CENTER, sp, positionx + widthneworgiginal, headerheight / 2, 90);
                                                        widthneworgiginal += Convert.ToInt32(objtemplatedetails.fontsize);
                                                        heightneworgiginal += 0;
                                                    }

                                                }
                                                else if (!string.IsNullOrWhiteSpace(objtemplatedetails.textAlign) && !string.IsNullOrWhiteSpace(objtemplatedetails.LabelAlign) && Convert.ToInt16(objtemplatedetails.LabelAlign) == 1)
                                                {
                                                    // The bold Arial sample is measured with a new
                                                    // Form's Graphics. Size truncates and the halving is
                                                    // integer division, so a 101-wide sample gives 50.
                                                    // Starting at headerheight/2 minus that half centres
                                                    // the sample along the rotated axis.
                                                    Form testform = new Form();
                                                    // A temporary Form supplies a Graphics object for
                                                    // the measurement. The form, the Graphics and the
                                                    // font are disposed straight after it.
                                                    Graphics Graphics = testform.CreateGraphics();
                                                    System.Drawing.Font stringFont = new System.Drawing.Font("Arial", fontsizeForPrint, FontStyle.Bold);
                                                    System.Drawing.Size stringSize = Graphics.MeasureString(checktext.ToString(), stringFont).ToSize();
                                                    stringFont.Dispose();
                                                    Graphics.Dispose();
                                                    testform.Dispose();
                                                    float wid = stringSize.Width / 2;
                                                    wid = headerheight / 2 - wid;
                                                    foreach (string sp in spearatetext)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(sp))
                                                            cb.ShowTextAligned(Element.ALIGN_LEFT, sp, positionx + widthneworgiginal, wid, 90);
                                                        widthneworgiginal += Convert.ToInt32(objtemplatedetails.fontsize);
                                                        heightneworgiginal += 0;
                                                    }
                                                }
                                                // For LabelAlign 0 or 1 and a numeric textAlign,
                                                // exactly one of the four branches draws. textAlign
                                                // 3 centres on the label, LabelAlign 1 centres the
                                                // sample, LabelAlign 0 with textAlign 1 centres
                                                // about the template position, and the last branch
                                                // covers the remaining cases.
                                                if (!string.IsNullOrWhiteSpace(objtemplatedetails.textAlign) &&
                                                    !string.IsNullOrWhiteSpace(objtemplatedetails.LabelAlign) &&
                                                    Convert.ToInt16(objtemplatedetails.LabelAlign) == 0 && Convert.ToInt16(objtemplatedetails.textAlign) == 1)
                                                {
                                                    Form testform1 = new Form();
                                                    Graphics Graphics1 = testform1.CreateGraphics();
                                                    System.Drawing.Font stringFont1 = new System.Drawing.Font("Arial", fontsizeForPrint, FontStyle.Bold);
                                                    System.Drawing.Size stringSize1 = Graphics1.MeasureString(checktext.ToString(), stringFont1).ToSize();
                                                    stringFont1.Dispose();
                                                    Graphics1.Dispose();
                                                    testform1.Dispose();
                                                    float wid1 = stringSize1.Width / 2;
                                                    // The line is centred at positiony plus half the
                                                    // sample width, so the template position marks where
                                                    // the sample starts: y 100 with a 60-wide sample
                                                    // centres at 130.
                                                    wid1 = positiony + wid1;
                                                    foreach (string sp in spearatetext)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(sp))
                                                            cb.ShowTextAligned(Element.ALIGN_CENTER, sp, positionx + widthneworgiginal, wid1, 90);
                                                        widthneworgiginal += Convert.ToInt32(objtemplatedetails.fontsize);
                                                        heightneworgiginal += 0;
                                                    }
                                                }
                                                // A blank textAlign draws here, and a blank LabelAlign
                                                // reads as 0.
                                                if (string.IsNullOrWhiteSpace(objtemplatedetails.textAlign) || (Convert.ToInt16(objtemplatedetails.textAlign) != 3 && (string.IsNullOrWhiteSpace(objtemplatedetails.LabelAlign) || Convert.ToInt16(objtemplatedetails.LabelAlign) != 1) && Convert.ToInt16(objtemplatedetails.textAlign) != 1))
                                                {



                                                    // heightneworgiginal stays 0 at 90°, so adding it
                                                    // here keeps every line at positiony.
                                                    foreach (string sp in spearatetext)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(sp))
                                                            cb.ShowTextAligned(string.IsNullOrWhiteSpace(objtemplatedetails.textAlign) ? 0 : (Convert.ToInt16(objtemplatedetails.textAlign) == 3 ? 0 : Convert.ToInt16(objtemplatedetails.textAlign)), sp, positionx + widthneworgiginal, positiony + heightneworgiginal, objtemplatedetails.orientation != "" ? Convert.ToSingle(objtemplatedetails.orientation) : 0);
                                                        widthneworgiginal += Convert.ToInt32(objtemplatedetails.fontsize);
                                                        heightneworgiginal += 0;
                                                    }
                                                }
                                            }
                                            else if (Convert.ToSingle(objtemplatedetails.orientation) == 180)
                                            {
                                                // At 180° lines step down by one font size each. The
                                                // x offset of -2 is used only by the last branch.
                                                widthneworgiginal = -2;
                                                heightneworgiginal = 0;
                                                if (!string.IsNullOrWhiteSpace(objtemplatedetails.textAlign) && Convert.ToInt16(objtemplatedetails.textAlign) == 3)
                                                {
                                                    // With textAlign 3, each line is centred at half the
                                                    // label width and stepped down one font size.
                                                    // Fontsize 12 puts the lines at positiony, positiony
                                                    // minus 12, and so on.
                                                    foreach (string sp in spearatetext)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(sp))
                                                            cb.ShowTextAligned(Element.ALIGN_CENTER, sp, headerwidth / 2, positiony - heightneworgiginal, 180);
                                                        widthneworgiginal += 0;
                                                        heightneworgiginal += Convert.ToInt32(objtemplatedetails.fontsize);
                                                    }

                                                }
                                                else if (!string.IsNullOrWhiteSpace(objtemplatedetails.textAlign) && !string.IsNullOrWhiteSpace(objtemplatedetails.LabelAlign) && Convert.ToInt16(objtemplatedetails.LabelAlign) == 1)
                                                {
                                                    Form testform = new Form();
                                                    Graphics Graphics = testform.CreateGraphics();
                                                    System.Drawing.Font stringFont = new System.Drawing.Font("Arial", fontsizeForPrint, FontStyle.Bold);
                                                    System.Drawing.Size stringSize = Graphics.MeasureString(checktext.ToString(), stringFont).ToSize();
                                                    stringFont.Dispose();
                                                    Graphics.Dispose();
                                                    testform.Dispose();
                                                    float wid = stringSize.Width / 2;
                                                    // At 180° the text runs right to left, so the
                                                    // left-aligned start is headerwidth/2 plus half the
                                                    // sample width.
                                                    wid = headerwidth / 2 + wid;
                                                    foreach (string sp in spearatetext)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(sp))
                                                            cb.ShowTextAligned(Element.ALIGN_LEFT, sp, wid, positiony - heightneworgiginal, 180);
                                                        widthneworgiginal += 0;
                                                        heightneworgiginal += Convert.ToInt32(objtemplatedetails.fontsize);
                                                    }
                                                }

                                                // The reversal comes after the first two branches,
                                                // so only the last two draw the lines in reversed
                                                // order.
                                                Array.Reverse(spearatetext);




                                                if (!string.IsNullOrWhiteSpace(objtemplatedetails.textAlign) &&
                                                    !string.IsNullOrWhiteSpace(objtemplatedetails.LabelAlign) &&
                                                    Convert.ToInt16(objtemplatedetails.LabelAlign) == 0 && Convert.ToInt16(objtemplatedetails.textAlign) == 1)
                                                {
                                                    Form testform1 = new Form();
                                                    Graphics Graphics1 = testform1.CreateGraphics();
                                                    System.Drawing.Font stringFont1 = new System.Drawing.Font("Arial", fontsizeForPrint, FontStyle.Bold);
                                                    System.Drawing.Size stringSize1 = Graphics1.MeasureString(checktext.ToString(), stringFont1).ToSize();
                                                    stringFont1.Dispose();
                                                    Graphics1.Dispose();
                                                    testform1.Dispose();
                                                    float wid1 = stringSize1.Width / 2;
                                                    // Rotated 180°, the centre point is positionx minus
                                                    // half the sample width.
                                                    wid1 = positionx - wid1;
                                                    foreach (string sp in spearatetext)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(sp))
                                                            cb.ShowTextAligned(Element.ALIGN_CENTER, sp, wid1, positiony - heightneworgiginal, 180);
                                                        widthneworgiginal += 0;
                                                        heightneworgiginal += Convert.ToInt32(objtemplatedetails.fontsize);
                                                    }
                                                }



                                                if (string.IsNullOrWhiteSpace(objtemplatedetails.textAlign) || (Convert.ToInt16(objtemplatedetails.textAlign) != 3 && (string.IsNullOrWhiteSpace(objtemplatedetails.LabelAlign) || Convert.ToInt16(objtemplatedetails.LabelAlign) != 1) && Convert.ToInt16(objtemplatedetails.textAlign) != 1))
                                                {

                                                    // The reversed lines start 2 left of positionx and
                                                    // step down one font size each, so the value's last
                                                    // line is drawn first, at positiony.
                                                    foreach (string sp in spearatetext)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(sp))
                                                            cb.ShowTextAligned(string.IsNullOrWhiteSpace(objtemplatedetails.textAlign) ? 0 : (Convert.ToInt16(objtemplatedetails.textAlign) == 3 ? 0 : Convert.ToInt16(objtemplatedetails.textAlign)), sp, positionx + widthneworgiginal, positiony - heightneworgiginal, objtemplatedetails.orientation != "" ? Convert.ToSingle(objtemplatedetails.orientation) : 0);
                                                        widthneworgiginal += 0;
                                                        heightneworgiginal += Convert.ToInt32(objtemplatedetails.fontsize);
                                                    }
                                                }
                                            }
                                            else if (Convert.ToSingle(objtemplatedetails.orientation) == 270)
                                            {
                                                // At 270° lines step leftward by one font size each,
                                                // starting 18 to the left of positionx.
                                                widthneworgiginal = 18;
                                                heightneworgiginal = 0;
                                                if (!string.IsNullOrWhiteSpace(objtemplatedetails.textAlign) && Convert.ToInt16(objtemplatedetails.textAlign) == 3)
                                                {
                                                    foreach (string sp in spearatetext)
                                                    {
                                                        // textAlign 3 at 270° centres each line on the label
                                                        // height.
                                                        if (!string.IsNullOrWhiteSpace(sp))
                                                            cb.ShowTextAligned(Element.ALIGN_CENTER, sp, positionx - widthneworgiginal, headerheight / 2, 270);
                                                        widthneworgiginal += Convert.ToInt32(objtemplatedetails.fontsize);
                                                        heightneworgiginal += 0;
                                                    }

                                                }
                                                else if (!string.IsNullOrWhiteSpace(objtemplatedetails.textAlign) && !string.IsNullOrWhiteSpace(objtemplatedetails.LabelAlign) && Convert.ToInt16(objtemplatedetails.LabelAlign) == 1)
                                                {
                                                    Form testform = new Form();
                                                    Graphics Graphics = testform.CreateGraphics();
                                                    System.Drawing.Font stringFont = new System.Drawing.Font("Arial", fontsizeForPrint, FontStyle.Bold);
                                                    System.Drawing.Size stringSize = Graphics.MeasureString(checktext.ToString(), stringFont).ToSize();
                                                    stringFont.Dispose();
                                                    Graphics.Dispose();
                                                    testform.Dispose();
                                                    float wid = stringSize.Width / 2;
                                                    // Running top to bottom at 270°, the start is
                                                    // headerheight/2 plus half the sample width.
                                                    wid = headerheight / 2 + wid;
                                                    foreach (string sp in spearatetext)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(sp))
                                                            cb.ShowTextAligned(Element.ALIGN_LEFT, sp, positionx - widthneworgiginal, wid, 270);
                                                        widthneworgiginal += Convert.ToInt32(objtemplatedetails.fontsize);
                                                        heightneworgiginal += 0;
                                                    }
                                                }
                                                if (!string.IsNullOrWhiteSpace(objtemplatedetails.textAlign) &&
                                                    !string.IsNullOrWhiteSpace(objtemplatedetails.LabelAlign) &&
                                                    Convert.ToInt16(objtemplatedetails.LabelAlign) == 0 && Convert.ToInt16(objtemplatedetails.textAlign) == 1)
                                                {
                                                    Form testform1 = new Form();
                                                    Graphics Graphics1 = testform1.CreateGraphics();
                                                    System.Drawing.Font stringFont1 = new System.Drawing.Font("Arial", fontsizeForPrint, FontStyle.Bold);
                                                    System.Drawing.Size stringSize1 = Graphics1.MeasureString(checktext.ToString(), stringFont1).ToSize();
                                                    stringFont1.Dispose();
                                                    Graphics1.Dispose();
                                                    testform1.Dispose();
                                                    float wid1 = stringSize1.Width / 2;
                                                    // At 270°, the centre point is positiony minus half
                                                    // the sample width.
                                                    wid1 = positiony - wid1;
                                                    foreach (string sp in spearatetext)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(sp))
                                                            cb.ShowTextAligned(Element.ALIGN_CENTER, sp, positionx - widthneworgiginal, wid1, 270);
                                                        widthneworgiginal += Convert.ToInt32(objtemplatedetails.fontsize);
                                                        heightneworgiginal += 0;
                                                    }
                                                }



                                                if (string.IsNullOrWhiteSpace(objtemplatedetails.textAlign) || (Convert.ToInt16(objtemplatedetails.textAlign) != 3 && (string.IsNullOrWhiteSpace(objtemplatedetails.LabelAlign) || Convert.ToInt16(objtemplatedetails.LabelAlign) != 1) && Convert.ToInt16(objtemplatedetails.textAlign) != 1))
                                                {

                                                    // At 270° with fontsize 10, the lines start at
                                                    // positionx minus 18, then minus 28, then minus 38.
                                                    foreach (string sp in spearatetext)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(sp))
                                                            cb.ShowTextAligned(string.IsNullOrWhiteSpace(objtemplatedetails.textAlign) ? 0 : (Convert.ToInt16(objtemplatedetails.textAlign) == 3 ? 0 : Convert.ToInt16(objtemplatedetails.textAlign)), sp, positionx - widthneworgiginal, positiony - heightneworgiginal, objtemplatedetails.orientation != "" ? Convert.ToSingle(objtemplatedetails.orientation) : 0);
                                                        widthneworgiginal += Convert.ToInt32(objtemplatedetails.fontsize);
                                                        heightneworgiginal += 0;
                                                    }
                                                }
                                            }
                                            else if (Convert.ToSingle(objtemplatedetails.orientation) == 45)
                                            {
                                                // At 45° the step is 7 to the right and 7 down per
                                                // line.
                                                widthneworgiginal = 0;
                                                heightneworgiginal = 0;
                                                // At 45°, the second line starts 7 right of the
                                                // first and 7 below it.
                                                foreach (string sp in spearatetext)
                                                {
                                                    if (!string.IsNullOrWhiteSpace(sp))
                                                        cb.ShowTextAligned(string.IsNullOrWhiteSpace(objtemplatedetails.textAlign) ? 0 : (Convert.ToInt16(objtemplatedetails.textAlign) == 3 ? 0 : Convert.ToInt16(objtemplatedetails.textAlign)), sp, positionx + widthneworgiginal, positiony - heightneworgiginal, objtemplatedetails.orientation != "" ? Convert.ToSingle(objtemplatedetails.orientation) : 0);
                                                    widthneworgiginal += 7;
                                                    heightneworgiginal += 7;
                                                }
                                            }
                                            else if (Convert.ToSingle(objtemplatedetails.orientation) == 360 || Convert.ToSingle(objtemplatedetails.orientation) == 0)
                                            {
                                                // Lines stack downward by one font size each, and
                                                // 360 is handled the same as 0.
                                                widthneworgiginal = 0;
                                                heightneworgiginal = 0;
                                                if (!string.IsNullOrWhiteSpace(objtemplatedetails.textAlign) && Convert.ToInt16(objtemplatedetails.textAlign) == 3)
                                                {
                                                    // On a 384-wide label, each line is centred at x
                                                    // 192.
                                                    foreach (string sp in spearatetext)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(sp))
                                                            cb.ShowTextAligned(Element.ALIGN_CENTER, sp, headerwidth / 2, positiony - heightneworgiginal, 0);
                                                        widthneworgiginal += 0;
                                                        heightneworgiginal += Convert.ToInt32(objtemplatedetails.fontsize);
                                                    }

                                                }
                                                else if (!string.IsNullOrWhiteSpace(objtemplatedetails.textAlign) && !string.IsNullOrWhiteSpace(objtemplatedetails.LabelAlign) && Convert.ToInt16(objtemplatedetails.LabelAlign) == 1)
                                                {
                                                    Form testform = new Form();
                                                    Graphics Graphics = testform.CreateGraphics();
                                                    System.Drawing.Font stringFont = new System.Drawing.Font("Arial", fontsizeForPrint, FontStyle.Bold);
                                                    System.Drawing.Size stringSize = Graphics.MeasureString(checktext.ToString(), stringFont).ToSize();
                                                    stringFont.Dispose();
                                                    Graphics.Dispose();
                                                    testform.Dispose();
                                                    float wid = stringSize.Width / 2;
                                                    // The line starts at half the page width minus half
                                                    // the sample width: a 384-wide page and a 100-wide
                                                    // sample start at 142.
                                                    wid = headerwidth / 2 - wid;
                                                    foreach (string sp in spearatetext)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(sp))
                                                            cb.ShowTextAligned(Element.ALIGN_LEFT, sp, wid, positiony - heightneworgiginal, 0);
                                                        widthneworgiginal += 0;
                                                        heightneworgiginal += Convert.ToInt32(objtemplatedetails.fontsize);
                                                    }
                                                }
                                                if (!string.IsNullOrWhiteSpace(objtemplatedetails.textAlign) &&
                                                    !string.IsNullOrWhiteSpace(objtemplatedetails.LabelAlign) &&
                                                    Convert.ToInt16(objtemplatedetails.LabelAlign) == 0 && Convert.ToInt16(objtemplatedetails.textAlign) == 1)
                                                {
                                                    Form testform1 = new Form();
                                                    Graphics Graphics1 = testform1.CreateGraphics();
                                                    System.Drawing.Font stringFont1 = new System.Drawing.Font("Arial", fontsizeForPrint, FontStyle.Bold);
                                                    System.Drawing.Size stringSize1 = Graphics1.MeasureString(checktext.ToString(), stringFont1).ToSize();
                                                    stringFont1.Dispose();
                                                    Graphics1.Dispose();
                                                    testform1.Dispose();
                                                    float wid1 = stringSize1.Width / 2;
                                                    // positionx marks the sample's left edge, and the
                                                    // line is centred half a sample width to its right.
                                                    wid1 = positionx + wid1;
                                                    foreach (string sp in spearatetext)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(sp))
                                                            cb.ShowTextAligned(Element.ALIGN_CENTER, sp, wid1, positiony - heightneworgiginal, 0);
                                                        widthneworgiginal += 0;
                                                        heightneworgiginal += Convert.ToInt32(objtemplatedetails.fontsize);
                                                    }
                                                }
                                                if (string.IsNullOrWhiteSpace(objtemplatedetails.textAlign) || (Convert.ToInt16(objtemplatedetails.textAlign) != 3 && (string.IsNullOrWhiteSpace(objtemplatedetails.LabelAlign) || Convert.ToInt16(objtemplatedetails.LabelAlign) != 1) && Convert.ToInt16(objtemplatedetails.textAlign) != 1))
                                                {

                                                    // Lines stack down from positiony, one font size
                                                    // apart. With textAlign 2, each line ends at
                                                    // positionx instead of starting there.
                                                    foreach (string sp in spearatetext)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(sp))
                                                            cb.ShowTextAligned(string.IsNullOrWhiteSpace(objtemplatedetails.textAlign) ? 0 : (Convert.ToInt16(objtemplatedetails.textAlign) == 3 ? 0 : Convert.ToInt16(objtemplatedetails.textAlign)), sp, positionx + widthneworgiginal, positiony - heightneworgiginal, objtemplatedetails.orientation != "" ? Convert.ToSingle(objtemplatedetails.orientation) : 0);
                                                        widthneworgiginal += 0;
                                                        heightneworgiginal += Convert.ToInt32(objtemplatedetails.fontsize);
                                                    }
                                                }
                                            }
                                        }
                                        else if (isWrapText && enablebit && result != null && result.ToString().Contains("\n"))
                                        {
                                            #region IsWrapText




                                            // Hard line breaks are honoured only when
                                            // LineBreakEnable is "1" and the value contains "\n".
                                            // Otherwise wrappable text falls through to the
                                            // single-line path or the orientation branch.
                                            if (enablebit && result != null && result.ToString().Contains("\n"))
                                            {

                                                // LineBreakByChar is given "\n", and its output is
                                                // then split on CRLF, the same way as WordWrap
                                                // output.
                                                var stText = LineBreakByChar(Convert.ToString(result), "\n", fontsizeForPrint);

                                                // This region is reached only when wordwrap is 0 or
                                                // less, the field counts as wrappable,
                                                // LineBreakEnable is "1" and the value contains
                                                // "\n". Angles outside the listed set draw nothing
                                                // here.
                                                string[] spearatetext = stText.Split(splitters, StringSplitOptions.None);
                                                // These branches use the same fixed steps per angle
                                                // as the wordwrap chain. They add position shifts
                                                // measured through frmgetsize.
                                                if (Convert.ToSingle(objtemplatedetails.orientation) == 30)
                                                {
                                                    widthneworgiginal = 0; heightneworgiginal = 0;
                                                    // The measured shift applies only when LabelAlign is
                                                    // 1 and textAlign is 3. Otherwise the lines start at
                                                    // the template point.
                                                    if (!string.IsNullOrWhiteSpace(objtemplatedetails.textAlign) &&
                                                        !string.IsNullOrWhiteSpace(objtemplatedetails.LabelAlign) &&
                                                        Convert.ToInt16(objtemplatedetails.LabelAlign) == 1 &&
                                                        Convert.ToInt16(objtemplatedetails.textAlign) == 3 &&
                                                        spearatetext.Length > 0
                                                        )
                                                    {
                                                        {
                                                            // OrderBy is stable, so Last picks the longest line
                                                            // and, among lines of equal length, the last one.
                                                            int longestLineIndex = spearatetext
                                                                .Select((x, li) => new { Length = x.Length, Index = li })
                                                                .OrderBy(x => x.Length).Last().Index;
                                                            // frmgetsize is shown and hidden before valH is
                                                            // read. valH / 3.5 is then added to positionx, so a
                                                            // valH of 70 moves the text 20 to the right.
                                                            // positionx keeps this shift for the field's later
                                                            // rows and for the branch that follows the chain.
                                                            frmgetsize testform = new frmgetsize(spearatetext[longestLineIndex].ToString(), objtemplatedetails.fontsize);
                                                            testform.Show();
                                                            testform.Hide();
                                                            positionx += Convert.ToInt16(testform.valH) / 3.5f;
                                                            testform.Close();
                                                        }
                                                    }

                                                    foreach (string sp in spearatetext)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(sp))
                                                            cb.ShowTextAligned(string.IsNullOrWhiteSpace(objtemplatedetails.textAlign) ? 0 : (Convert.ToInt16(objtemplatedetails.textAlign) == 3 ? 0 : Convert.ToInt16(objtemplatedetails.textAlign)), sp, positionx + widthneworgiginal, positiony - heightneworgiginal, objtemplatedetails.orientation != "" ? Convert.ToSingle(objtemplatedetails.orientation) : 0);
                                                        widthneworgiginal += 5; heightneworgiginal += 8;
                                                    }
                                                }
                                                else if (Convert.ToSingle(objtemplatedetails.orientation) == 60)
                                                {
                                                    widthneworgiginal = 0; heightneworgiginal = 0;
                                                    if (!string.IsNullOrWhiteSpace(objtemplatedetails.textAlign) &&
                                                                                  !string.IsNullOrWhiteSpace(objtemplatedetails.LabelAlign) &&
                                                                                  Convert.ToInt16(objtemplatedetails.LabelAlign) == 1 &&
                                                                                  Convert.ToInt16(objtemplatedetails.textAlign) == 3 &&
                                                                                  spearatetext.Length > 0
                                                        )
                                                    {
                                                        {
                                                            int longestLineIndex = spearatetext
                                                                .Select((x, li) => new { Length = x.Length, Index = li })
                                                                .OrderBy(x => x.Length).Last().Index;
                                                            frmgetsize testform = new frmgetsize(spearatetext[longestLineIndex].ToString(), objtemplatedetails.fontsize);
                                                            testform.Show();
                                                            testform.Hide();
                                                            positionx += Convert.ToInt16(testform.valH) / 3.5f;
                                                            testform.Close();
                                                        }
                                                    }

                                                    foreach (string sp in spearatetext)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(sp))
                                                            cb.ShowTextAligned(string.IsNullOrWhiteSpace(objtemplatedetails.textAlign) ? 0 : (Convert.ToInt16(objtemplatedetails.textAlign) == 3 ? 0 : Convert.ToInt16(objtemplatedetails.textAlign)), sp, positionx + widthneworgiginal, positiony - heightneworgiginal, objtemplatedetails.orientation != "" ? Convert.ToSingle(objtemplatedetails.orientation) : 0);
                                                        widthneworgiginal += 8; heightneworgiginal += 6;
                                                    }

                                                }
                                                else if (Convert.ToSingle(objtemplatedetails.orientation) == 90)
                                                {
                                                    widthneworgiginal = Convert.ToInt16(objtemplatedetails.fontsize);
                                                    heightneworgiginal = 0;
                                                    if (!string.IsNullOrWhiteSpace(objtemplatedetails.textAlign) && Convert.ToInt16(objtemplatedetails.textAlign) == 3)
                                                    {
                                                        // At 90° with textAlign 3, the whole text is
                                                        // measured and positiony rises by valH / 4, so a
                                                        // valH of 40 lifts it by 10. When LabelAlign is also
                                                        // 1, the longest line is measured next and that
                                                        // shift adds on top.
                                                        frmgetsize testform = new frmgetsize(stText, objtemplatedetails.fontsize);
                                                        testform.Show();
                                                        testform.Hide();
                                                        var wid = testform.valH;
                                                        positiony += Convert.ToInt16(wid) / 4f;
                                                        testform.Close();
                                                        heightneworgiginal = 0f;
                                                    }
                                                    if (!string.IsNullOrWhiteSpace(objtemplatedetails.textAlign) &&
                                                        !string.IsNullOrWhiteSpace(objtemplatedetails.LabelAlign) &&
                                                        Convert.ToInt16(objtemplatedetails.LabelAlign) == 1 &&
                                                        Convert.ToInt16(objtemplatedetails.textAlign) == 3 &&
                                                        spearatetext.Length > 0
                                                        )
                                                    {
                                                        {
                                                            int longestLineIndex = spearatetext
                                                                .Select((x, li) => new { Length = x.Length, Index = li })
                                                                .OrderBy(x => x.Length).Last().Index;
                                                            frmgetsize testform = new frmgetsize(spearatetext[longestLineIndex].ToString(), objtemplatedetails.fontsize);
                                                            testform.Show();
                                                            testform.Hide();
                                                            var wid = testform.valH;
                                                            testform.Close();
                                                            positiony += Convert.ToInt16(wid) / 4f;
                                                        }
                                                    }
                                                    // With textAlign 3 the alignment passed here is 0,
                                                    // left, so any centring comes only from the
                                                    // positiony shifts above.
                                                    foreach (string sp in spearatetext)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(sp))
                                                            cb.ShowTextAligned(string.IsNullOrWhiteSpace(objtemplatedetails.textAlign) ? 0 : (Convert.ToInt16(objtemplatedetails.textAlign) == 3 ? 0 : Convert.ToInt16(objtemplatedetails.textAlign)), sp, positionx + widthneworgiginal, positiony - heightneworgiginal, objtemplatedetails.orientation != "" ? Convert.ToSingle(objtemplatedetails.orientation) : 0);
                                                        widthneworgiginal += Convert.ToInt32(objtemplatedetails.fontsize);
                                                        heightneworgiginal += 0;
                                                    }

                                                }
                                                else if (Convert.ToSingle(objtemplatedetails.orientation) == 180)
                                                {

                                                    widthneworgiginal = -2;
                                                    heightneworgiginal = 0;
                                                    if (!string.IsNullOrWhiteSpace(objtemplatedetails.textAlign) && Convert.ToInt16(objtemplatedetails.textAlign) == 3)
                                                    {
                                                        frmgetsize testform = new frmgetsize(stText, objtemplatedetails.fontsize);
                                                        testform.Show();
                                                        testform.Hide();
                                                        var wid = testform.valW;
                                                        // At 180° the shift runs the other way: positionx
                                                        // moves left by valH / 4.
                                                        positionx -= Convert.ToInt16(testform.valH) / 4f;
                                                        testform.Close();
                                                        heightneworgiginal = 0f;
                                                    }
                                                    // Reversed before drawing, so the value's last line
                                                    // is drawn at positiony and the earlier lines follow
                                                    // below it.
                                                    Array.Reverse(spearatetext);
                                                    if (!string.IsNullOrWhiteSpace(objtemplatedetails.textAlign) &&
                                                        !string.IsNullOrWhiteSpace(objtemplatedetails.LabelAlign) &&
                                                        Convert.ToInt16(objtemplatedetails.LabelAlign) == 1 &&
                                                        Convert.ToInt16(objtemplatedetails.textAlign) == 3 &&
                                                        spearatetext.Length > 0
                                                        )
                                                    {
                                                        {
                                                            int longestLineIndex = spearatetext
                                                                .Select((x, li) => new { Length = x.Length, Index = li })
                                                                .OrderBy(x => x.Length).Last().Index;
                                                            frmgetsize testform = new frmgetsize(spearatetext[longestLineIndex].ToString(), objtemplatedetails.fontsize);
                                                            testform.Show();
                                                            testform.Hide();
                                                            var wid = testform.valH;
                                                            testform.Close();
                                                            positionx -= Convert.ToInt16(wid) / 4f;
                                                        }
                                                    }

                                                    // Lines step down one font size each from positiony,
                                                    // starting 2 left of positionx.
                                                    foreach (string sp in spearatetext)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(sp))
                                                            cb.ShowTextAligned(string.IsNullOrWhiteSpace(objtemplatedetails.textAlign) ? 0 : (Convert.ToInt16(objtemplatedetails.textAlign) == 3 ? 0 : Convert.ToInt16(objtemplatedetails.textAlign)), sp, positionx + widthneworgiginal, positiony - heightneworgiginal, objtemplatedetails.orientation != "" ? Convert.ToSingle(objtemplatedetails.orientation) : 0);
                                                        widthneworgiginal += 0;
                                                        heightneworgiginal += Convert.ToInt32(objtemplatedetails.fontsize);
                                                    }
                                                }
                                                else if (Convert.ToSingle(objtemplatedetails.orientation) == 270)
                                                {
                                                    // Lines step leftward one font size each, starting
                                                    // 18 left of positionx.
                                                    widthneworgiginal = 18;
                                                    heightneworgiginal = 0;
                                                    if (!string.IsNullOrWhiteSpace(objtemplatedetails.textAlign) && Convert.ToInt16(objtemplatedetails.textAlign) == 3)
                                                    {
                                                        widthneworgiginal = 18;
                                                        frmgetsize testform = new frmgetsize(stText, objtemplatedetails.fontsize);
                                                        testform.Show();
                                                        testform.Hide();
                                                        var wid = testform.valH;
                                                        // At 270° positiony drops by valH / 4, and the lines
                                                        // start 5 below it.
                                                        positiony -= Convert.ToInt16(wid) / 4f;
                                                        testform.Close();
                                                        heightneworgiginal = 5f;
                                                    }
                                                    if (!string.IsNullOrWhiteSpace(objtemplatedetails.textAlign) &&
                                                                                  !string.IsNullOrWhiteSpace(objtemplatedetails.LabelAlign) &&
                                                                                  Convert.ToInt16(objtemplatedetails.LabelAlign) == 1 &&
                                                                                  Convert.ToInt16(objtemplatedetails.textAlign) == 3 &&
                                                                                  spearatetext.Length > 0
                                                        )
                                                    {
                                                        {
                                                            int longestLineIndex = spearatetext
                                                                .Select((x, li) => new { Length = x.Length, Index = li })
                                                                .OrderBy(x => x.Length).Last().Index;
                                                            frmgetsize testform = new frmgetsize(spearatetext[longestLineIndex].ToString(), objtemplatedetails.fontsize);
                                                            testform.Show();
                                                            testform.Hide();
                                                            var wid = testform.valH;
                                                            testform.Close();
                                                            positiony -= Convert.ToInt16(wid) / 4f;

                                                        }
                                                    }

                                                    foreach (string sp in spearatetext)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(sp))
                                                            cb.ShowTextAligned(string.IsNullOrWhiteSpace(objtemplatedetails.textAlign) ? 0 : (Convert.ToInt16(objtemplatedetails.textAlign) == 3 ? 0 : Convert.ToInt16(objtemplatedetails.textAlign)), sp, positionx - widthneworgiginal, positiony - heightneworgiginal, objtemplatedetails.orientation != "" ? Convert.ToSingle(objtemplatedetails.orientation) : 0);
                                                        widthneworgiginal += Convert.ToInt32(objtemplatedetails.fontsize);
                                                        heightneworgiginal += 0;
                                                    }

                                                }
                                                else if (Convert.ToSingle(objtemplatedetails.orientation) == 45)
                                                {
                                                    widthneworgiginal = 0;
                                                    heightneworgiginal = 0;
                                                    if (!string.IsNullOrWhiteSpace(objtemplatedetails.textAlign) &&
                                                        !string.IsNullOrWhiteSpace(objtemplatedetails.LabelAlign) &&
                                                        Convert.ToInt16(objtemplatedetails.LabelAlign) == 1 &&
                                                        Convert.ToInt16(objtemplatedetails.textAlign) == 3 &&
                                                        spearatetext.Length > 0
                                                        )
                                                    {
                                                        {
                                                            int longestLineIndex = spearatetext
                                                                .Select((x, li) => new { Length = x.Length, Index = li })
                                                                .OrderBy(x => x.Length).Last().Index;
                                                            frmgetsize testform = new frmgetsize(spearatetext[longestLineIndex].ToString(), objtemplatedetails.fontsize);
                                                            testform.Show();
                                                            testform.Hide();
                                                            positionx += Convert.ToInt16(testform.valH) / 3.5f;
                                                            testform.Close();
                                                        }
                                                    }

                                                    foreach (string sp in spearatetext)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(sp))
                                                            cb.ShowTextAligned(string.IsNullOrWhiteSpace(objtemplatedetails.textAlign) ? 0 : (Convert.ToInt16(objtemplatedetails.textAlign) == 3 ? 0 : Convert.ToInt16(objtemplatedetails.textAlign)), sp, positionx + widthneworgiginal, positiony - heightneworgiginal, objtemplatedetails.orientation != "" ? Convert.ToSingle(objtemplatedetails.orientation) : 0);
                                                        widthneworgiginal += 7; heightneworgiginal += 7;
                                                    }
                                                }
                                                else if (Convert.ToSingle(objtemplatedetails.orientation) == 360 || Convert.ToSingle(objtemplatedetails.orientation) == 0)
                                                {
                                                    widthneworgiginal = 0; heightneworgiginal = 0;
                                                    if (!string.IsNullOrWhiteSpace(objtemplatedetails.textAlign) && Convert.ToInt16(objtemplatedetails.textAlign) == 3)
                                                    {
                                                        frmgetsize testform = new frmgetsize(stText, objtemplatedetails.fontsize);
                                                        testform.Show();
                                                        testform.Hide();
                                                        var wid = testform.valW;
                                                        // At 0° with textAlign 3, positionx moves right by
                                                        // valH / 3.5 from the whole text. When LabelAlign is
                                                        // 1 it moves again, by the longest line's measure.
                                                        positionx += Convert.ToInt16(testform.valH) / 3.5f;
                                                        testform.Close();
                                                        // heightneworgiginal starts at -3, so the first line
                                                        // sits 3 above positiony.
                                                        heightneworgiginal = -3;
                                                    }
                                                    if (!string.IsNullOrWhiteSpace(objtemplatedetails.textAlign) &&
                                                        !string.IsNullOrWhiteSpace(objtemplatedetails.LabelAlign) &&
                                                        Convert.ToInt16(objtemplatedetails.LabelAlign) == 1 &&
                                                        Convert.ToInt16(objtemplatedetails.textAlign) == 3 &&
                                                        spearatetext.Length > 0
                                                        )
                                                    {
                                                        {
                                                            int longestLineIndex = spearatetext
                                                                .Select((x, li) => new { Length = x.Length, Index = li })
                                                                .OrderBy(x => x.Length).Last().Index;
                                                            frmgetsize testform = new frmgetsize(spearatetext[longestLineIndex].ToString(), objtemplatedetails.fontsize);
                                                            testform.Show();
                                                            testform.Hide();
                                                            positionx += Convert.ToInt16(testform.valH) / 3.5f;
                                                            testform.Close();
                                                        }
                                                    }

                                                    // With fontsize 10 and textAlign 3, the lines sit at
                                                    // positiony plus 3, then minus 7, then minus 17.
                                                    foreach (string sp in spearatetext)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(sp))
                                                            cb.ShowTextAligned(string.IsNullOrWhiteSpace(objtemplatedetails.textAlign) ? 0 : (Convert.ToInt16(objtemplatedetails.textAlign) == 3 ? 0 : Convert.ToInt16(objtemplatedetails.textAlign)), sp, positionx + widthneworgiginal, positiony - heightneworgiginal, objtemplatedetails.orientation != "" ? Convert.ToSingle(objtemplatedetails.orientation) : 0);
                                                        widthneworgiginal += 0;
                                                        heightneworgiginal += Convert.ToInt32(objtemplatedetails.fontsize);
                                                    }
                                                }
                                            }
                                            #endregion
                                        }
                                        // A positive orientation without wrapping goes through the
                                        // wrap layout, and the else is the single-line path.
                                        // A blank orientation counts as 0. Otherwise it must be
                                        // an integer string, because Convert.ToInt32 rejects
                                        // "45.5", and that exception goes to the method-level catch.
                                        else if (!string.IsNullOrWhiteSpace(objtemplatedetails.orientation) && Convert.ToInt32(objtemplatedetails.orientation) > 0 && result != null)
                                        {
                                            // wordwrap may be 0 on this path, and the wrap width
                                            // passed to WordWrap then is 0.
                                            var stText = WordWrap(result.ToString(), Convert.ToInt32(objtemplatedetails.wordwrap), fontsizeForPrint);
                                            string checktext = string.Empty;
                                            checktext = WordWrap(objtemplatedetails.testdata.ToString(), Convert.ToInt32(objtemplatedetails.wordwrap), fontsizeForPrint);
                                            string[] spearatetext = stText.Split(splitters, StringSplitOptions.None);
                                            // This chain repeats the wordwrap chain's layout for
                                            // each angle. Because this path needs an integer
                                            // orientation above 0, the 0/360 branch below is
                                            // reached only by 360.
                                            if (Convert.ToSingle(objtemplatedetails.orientation) == 30)
                                            {
                                                widthneworgiginal = 0;
                                                heightneworgiginal = 0;
                                                foreach (string sp in spearatetext)
                                                {
                                                    if (!string.IsNullOrWhiteSpace(sp))
                                                        cb.ShowTextAligned(string.IsNullOrWhiteSpace(objtemplatedetails.textAlign) ? 0 : (Convert.ToInt16(objtemplatedetails.textAlign) == 3 ? 0 : Convert.ToInt16(objtemplatedetails.textAlign)), sp, positionx + widthneworgiginal, positiony - heightneworgiginal, objtemplatedetails.orientation != "" ? Convert.ToSingle(objtemplatedetails.orientation) : 0);
                                                    widthneworgiginal += 5;
                                                    heightneworgiginal += 8;
                                                }
                                            }
                                            else if (Convert.ToSingle(objtemplatedetails.orientation) == 60)
                                            {
                                                widthneworgiginal = 0;
                                                heightneworgiginal = 0;
                                                foreach (string sp in spearatetext)
                                                {
                                                    if (!string.IsNullOrWhiteSpace(sp))
                                                        cb.ShowTextAligned(string.IsNullOrWhiteSpace(objtemplatedetails.textAlign) ? 0 : (Convert.ToInt16(objtemplatedetails.textAlign) == 3 ? 0 : Convert.ToInt16(objtemplatedetails.textAlign)), sp, positionx + widthneworgiginal, positiony - heightneworgiginal, objtemplatedetails.orientation != "" ? Convert.ToSingle(objtemplatedetails.orientation) : 0);
                                                    widthneworgiginal += 8;
                                                    heightneworgiginal += 6;
                                                }

                                            }
                                            else if (Convert.ToSingle(objtemplatedetails.orientation) == 90)
                                            {
                                                widthneworgiginal = Convert.ToInt16(objtemplatedetails.fontsize);
                                                heightneworgiginal = 0;
                                                if (!string.IsNullOrWhiteSpace(objtemplatedetails.textAlign) && Convert.ToInt16(objtemplatedetails.textAlign) == 3)
                                                {
                                                    foreach (string sp in spearatetext)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(sp))
                                                            cb.ShowTextAligned(Element.ALIGN_CENTER, sp, positionx + widthneworgiginal, headerheight / 2, 90);
                                                        widthneworgiginal += Convert.ToInt32(objtemplatedetails.fontsize);
                                                        heightneworgiginal += 0;
                                                    }

                                                }
                                                else if (!string.IsNullOrWhiteSpace(objtemplatedetails.textAlign) && !string.IsNullOrWhiteSpace(objtemplatedetails.LabelAlign) && Convert.ToInt16(objtemplatedetails.LabelAlign) == 1)
                                                {
                                                    Form testform = new Form();
                                                    Graphics Graphics = testform.CreateGraphics();
                                                    System.Drawing.Font stringFont = new System.Drawing.Font("Arial", fontsizeForPrint, FontStyle.Bold);
                                                    System.Drawing.Size stringSize = Graphics.MeasureString(checktext.ToString(), stringFont).ToSize();
                                                    stringFont.Dispose();
                                                    Graphics.Dispose();
                                                    testform.Dispose();
                                                    float wid = stringSize.Width / 2;
                                                    wid = headerheight / 2 - wid;
                                                    foreach (string sp in spearatetext)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(sp))
                                                            cb.ShowTextAligned(Element.ALIGN_LEFT, sp, positionx + widthneworgiginal, wid, 90);
                                                        widthneworgiginal += Convert.ToInt32(objtemplatedetails.fontsize);
                                                        heightneworgiginal += 0;
                                                    }
                                                }
                                                if (!string.IsNullOrWhiteSpace(objtemplatedetails.textAlign) &&
                                                    !string.IsNullOrWhiteSpace(objtemplatedetails.LabelAlign) &&
                                                    Convert.ToInt16(objtemplatedetails.LabelAlign) == 0 && Convert.ToInt16(objtemplatedetails.textAlign) == 1)
                                                {
                                                    Form testform1 = new Form();
                                                    Graphics Graphics1 = testform1.CreateGraphics();
                                                    System.Drawing.Font stringFont1 = new System.Drawing.Font("Arial", fontsizeForPrint, FontStyle.Bold);
                                                    System.Drawing.Size stringSize1 = Graphics1.MeasureString(checktext.ToString(), stringFont1).ToSize();
                                                    stringFont1.Dispose();
                                                    Graphics1.Dispose();
                                                    testform1.Dispose();
                                                    float wid1 = stringSize1.Width / 2;
                                                    wid1 = positiony + wid1;
                                                    foreach (string sp in spearatetext)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(sp))
                                                            cb.ShowTextAligned(Element.ALIGN_CENTER, sp, positionx + widthneworgiginal, wid1, 90);
                                                        widthneworgiginal += Convert.ToInt32(objtemplatedetails.fontsize);
                                                        heightneworgiginal += 0;
                                                    }
                                                }
                                                if (string.IsNullOrWhiteSpace(objtemplatedetails.textAlign) || (Convert.ToInt16(objtemplatedetails.textAlign) != 3 && (string.IsNullOrWhiteSpace(objtemplatedetails.LabelAlign) || Convert.ToInt16(objtemplatedetails.LabelAlign) != 1) && Convert.ToInt16(objtemplatedetails.textAlign) != 1))
                                                {
                                                    foreach (string sp in spearatetext)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(sp))
                                                            cb.ShowTextAligned(string.IsNullOrWhiteSpace(objtemplatedetails.textAlign) ? 0 : (Convert.ToInt16(objtemplatedetails.textAlign) == 3 ? 0 : Convert.ToInt16(objtemplatedetails.textAlign)), sp, positionx + widthneworgiginal, positiony + heightneworgiginal, objtemplatedetails.orientation != "" ? Convert.ToSingle(objtemplatedetails.orientation) : 0);
                                                        widthneworgiginal += Convert.ToInt32(objtemplatedetails.fontsize);
                                                        heightneworgiginal += 0;
                                                    }
                                                }
                                            }
                                            else if (Convert.ToSingle(objtemplatedetails.orientation) == 180)
                                            {
                                                widthneworgiginal = -2;
                                                heightneworgiginal = 0;
                                                if (!string.IsNullOrWhiteSpace(objtemplatedetails.textAlign) && Convert.ToInt16(objtemplatedetails.textAlign) == 3)
                                                {
                                                    foreach (string sp in spearatetext)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(sp))
                                                            cb.ShowTextAligned(Element.ALIGN_CENTER, sp, headerwidth / 2, positiony - heightneworgiginal, 180);
                                                        widthneworgiginal += 0;
                                                        heightneworgiginal += Convert.ToInt32(objtemplatedetails.fontsize);
                                                    }

                                                }
                                                else if (!string.IsNullOrWhiteSpace(objtemplatedetails.textAlign) && !string.IsNullOrWhiteSpace(objtemplatedetails.LabelAlign) && Convert.ToInt16(objtemplatedetails.LabelAlign) == 1)
                                                {
                                                    Form testform = new Form();
                                                    Graphics Graphics = testform.CreateGraphics();
                                                    System.Drawing.Font stringFont = new System.Drawing.Font("Arial", fontsizeForPrint, FontStyle.Bold);
                                                    System.Drawing.Size stringSize = Graphics.MeasureString(checktext.ToString(), stringFont).ToSize();
                                                    stringFont.Dispose();
                                                    Graphics.Dispose();
                                                    testform.Dispose();
                                                    float wid = stringSize.Width / 2;
                                                    wid = headerwidth / 2 + wid;
                                                    foreach (string sp in spearatetext)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(sp))
                                                            cb.ShowTextAligned(Element.ALIGN_LEFT, sp, wid, positiony - heightneworgiginal, 180);
                                                        widthneworgiginal += 0;
                                                        heightneworgiginal += Convert.ToInt32(objtemplatedetails.fontsize);
                                                    }
                                                }

                                                // As in the wordwrap chain, this reversal affects
                                                // only the two 180° branches that follow it.
                                                Array.Reverse(spearatetext);




                                                if (!string.IsNullOrWhiteSpace(objtemplatedetails.textAlign) &&
                                                    !string.IsNullOrWhiteSpace(objtemplatedetails.LabelAlign) &&
                                                    Convert.ToInt16(objtemplatedetails.LabelAlign) == 0 && Convert.ToInt16(objtemplatedetails.textAlign) == 1)
                                                {
                                                    Form testform1 = new Form();
                                                    Graphics Graphics1 = testform1.CreateGraphics();
                                                    System.Drawing.Font stringFont1 = new System.Drawing.Font("Arial", fontsizeForPrint, FontStyle.Bold);
                                                    System.Drawing.Size stringSize1 = Graphics1.MeasureString(checktext.ToString(), stringFont1).ToSize();
                                                    stringFont1.Dispose();
                                                    Graphics1.Dispose();
                                                    testform1.Dispose();
                                                    float wid1 = stringSize1.Width / 2;
                                                    wid1 = positionx - wid1;
                                                    foreach (string sp in spearatetext)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(sp))
                                                            cb.ShowTextAligned(Element.ALIGN_CENTER, sp, wid1, positiony - heightneworgiginal, 180);
                                                        widthneworgiginal += 0;
                                                        heightneworgiginal += Convert.ToInt32(objtemplatedetails.fontsize);
                                                    }
                                                }



                                                if (string.IsNullOrWhiteSpace(objtemplatedetails.textAlign) || (Convert.ToInt16(objtemplatedetails.textAlign) != 3 && (string.IsNullOrWhiteSpace(objtemplatedetails.LabelAlign) || Convert.ToInt16(objtemplatedetails.LabelAlign) != 1) && Convert.ToInt16(objtemplatedetails.textAlign) != 1))
                                                {

                                                    foreach (string sp in spearatetext)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(sp))
                                                            cb.ShowTextAligned(string.IsNullOrWhiteSpace(objtemplatedetails.textAlign) ? 0 : (Convert.ToInt16(objtemplatedetails.textAlign) == 3 ? 0 : Convert.ToInt16(objtemplatedetails.textAlign)), sp, positionx + widthneworgiginal, positiony - heightneworgiginal, objtemplatedetails.orientation != "" ? Convert.ToSingle(objtemplatedetails.orientation) : 0);
                                                        widthneworgiginal += 0;
                                                        heightneworgiginal += Convert.ToInt32(objtemplatedetails.fontsize);
                                                    }
                                                }
                                            }
                                            else if (Convert.ToSingle(objtemplatedetails.orientation) == 270)
                                            {
                                                widthneworgiginal = 18;
                                                heightneworgiginal = 0;
                                                if (!string.IsNullOrWhiteSpace(objtemplatedetails.textAlign) && Convert.ToInt16(objtemplatedetails.textAlign) == 3)
                                                {
                                                    foreach (string sp in spearatetext)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(sp))
                                                            cb.ShowTextAligned(Element.ALIGN_CENTER, sp, positionx - widthneworgiginal, headerheight / 2, 270);
                                                        widthneworgiginal += Convert.ToInt32(objtemplatedetails.fontsize);
                                                        heightneworgiginal += 0;
                                                    }

                                                }
                                                else if (!string.IsNullOrWhiteSpace(objtemplatedetails.textAlign) && !string.IsNullOrWhiteSpace(objtemplatedetails.LabelAlign) && Convert.ToInt16(objtemplatedetails.LabelAlign) == 1)
                                                {
                                                    Form testform = new Form();
                                                    Graphics Graphics = testform.CreateGraphics();
                                                    System.Drawing.Font stringFont = new System.Drawing.Font("Arial", fontsizeForPrint, FontStyle.Bold);
                                                    System.Drawing.Size stringSize = Graphics.MeasureString(checktext.ToString(), stringFont).ToSize();
                                                    stringFont.Dispose();
                                                    Graphics.Dispose();
                                                    testform.Dispose();
                                                    float wid = stringSize.Width / 2;
                                                    wid = headerheight / 2 + wid;
                                                    foreach (string sp in spearatetext)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(sp))
                                                            cb.ShowTextAligned(Element.ALIGN_LEFT, sp, positionx - widthneworgiginal, wid, 270);
                                                        widthneworgiginal += Convert.ToInt32(objtemplatedetails.fontsize);
                                                        heightneworgiginal += 0;
                                                    }
                                                }
                                                if (!string.IsNullOrWhiteSpace(objtemplatedetails.textAlign) &&
                                                    !string.IsNullOrWhiteSpace(objtemplatedetails.LabelAlign) &&
                                                    Convert.ToInt16(objtemplatedetails.LabelAlign) == 0 && Convert.ToInt16(objtemplatedetails.textAlign) == 1)
                                                {
                                                    Form testform1 = new Form();
                                                    Graphics Graphics1 = testform1.CreateGraphics();
                                                    System.Drawing.Font stringFont1 = new System.Drawing.Font("Arial", fontsizeForPrint, FontStyle.Bold);
                                                    System.Drawing.Size stringSize1 = Graphics1.MeasureString(checktext.ToString(), stringFont1).ToSize();
                                                    stringFont1.Dispose();
                                                    Graphics1.Dispose();
                                                    testform1.Dispose();
                                                    float wid1 = stringSize1.Width / 2;
                                                    wid1 = positiony - wid1;
                                                    foreach (string sp in spearatetext)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(sp))
                                                            cb.ShowTextAligned(Element.ALIGN_CENTER, sp, positionx - widthneworgiginal, wid1, 270);
                                                        widthneworgiginal += Convert.ToInt32(objtemplatedetails.fontsize);
                                                        heightneworgiginal += 0;
                                                    }
                                                }



                                                if (string.IsNullOrWhiteSpace(objtemplatedetails.textAlign) || (Convert.ToInt16(objtemplatedetails.textAlign) != 3 && (string.IsNullOrWhiteSpace(objtemplatedetails.LabelAlign) || Convert.ToInt16(objtemplatedetails.LabelAlign) != 1) && Convert.ToInt16(objtemplatedetails.textAlign) != 1))
                                                {

                                                    foreach (string sp in spearatetext)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(sp))
                                                            cb.ShowTextAligned(string.IsNullOrWhiteSpace(objtemplatedetails.textAlign) ? 0 : (Convert.ToInt16(objtemplatedetails.textAlign) == 3 ? 0 : Convert.ToInt16(objtemplatedetails.textAlign)), sp, positionx - widthneworgiginal, positiony - heightneworgiginal, objtemplatedetails.orientation != "" ? Convert.ToSingle(objtemplatedetails.orientation) : 0);
                                                        widthneworgiginal += Convert.ToInt32(objtemplatedetails.fontsize);
                                                        heightneworgiginal += 0;
                                                    }
                                                }
                                            }
                                            else if (Convert.ToSingle(objtemplatedetails.orientation) == 45)
                                            {
                                                widthneworgiginal = 0;
                                                heightneworgiginal = 0;
                                                foreach (string sp in spearatetext)
                                                {
                                                    if (!string.IsNullOrWhiteSpace(sp))
                                                        cb.ShowTextAligned(string.IsNullOrWhiteSpace(objtemplatedetails.textAlign) ? 0 : (Convert.ToInt16(objtemplatedetails.textAlign) == 3 ? 0 : Convert.ToInt16(objtemplatedetails.textAlign)), sp, positionx + widthneworgiginal, positiony - heightneworgiginal, objtemplatedetails.orientation != "" ? Convert.ToSingle(objtemplatedetails.orientation) : 0);
                                                    widthneworgiginal += 7;
                                                    heightneworgiginal += 7;
                                                }
                                            }
                                            else if (Convert.ToSingle(objtemplatedetails.orientation) == 360 || Convert.ToSingle(objtemplatedetails.orientation) == 0)
                                            {
                                                // Only 360 reaches this branch on this path, and it
                                                // draws exactly like 0 in the wordwrap chain.
                                                widthneworgiginal = 0;
                                                heightneworgiginal = 0;
                                                if (!string.IsNullOrWhiteSpace(objtemplatedetails.textAlign) && Convert.ToInt16(objtemplatedetails.textAlign) == 3)
                                                {
                                                    foreach (string sp in spearatetext)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(sp))
                                                            cb.ShowTextAligned(Element.ALIGN_CENTER, sp, headerwidth / 2, positiony - heightneworgiginal, 0);
                                                        widthneworgiginal += 0;
                                                        heightneworgiginal += Convert.ToInt32(objtemplatedetails.fontsize);
                                                    }

                                                }
                                                else if (!string.IsNullOrWhiteSpace(objtemplatedetails.textAlign) && !string.IsNullOrWhiteSpace(objtemplatedetails.LabelAlign) && Convert.ToInt16(objtemplatedetails.LabelAlign) == 1)
                                                {
                                                    Form testform = new Form();
                                                    Graphics Graphics = testform.CreateGraphics();
                                                    System.Drawing.Font stringFont = new System.Drawing.Font("Arial", fontsizeForPrint, FontStyle.Bold);
                                                    System.Drawing.Size stringSize = Graphics.MeasureString(checktext.ToString(), stringFont).ToSize();
                                                    stringFont.Dispose();
                                                    Graphics.Dispose();
                                                    testform.Dispose();
                                                    float wid = stringSize.Width / 2;
                                                    wid = headerwidth / 2 - wid;
                                                    foreach (string sp in spearatetext)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(sp))
                                                            cb.ShowTextAligned(Element.ALIGN_LEFT, sp, wid, positiony - heightneworgiginal, 0);
                                                        widthneworgiginal += 0;
                                                        heightneworgiginal += Convert.ToInt32(objtemplatedetails.fontsize);
                                                    }
                                                }
                                                if (!string.IsNullOrWhiteSpace(objtemplatedetails.textAlign) &&
                                                    !string.IsNullOrWhiteSpace(objtemplatedetails.LabelAlign) &&
                                                    Convert.ToInt16(objtemplatedetails.LabelAlign) == 0 && Convert.ToInt16(objtemplatedetails.textAlign) == 1)
                                                {
                                                    Form testform1 = new Form();
                                                    Graphics Graphics1 = testform1.CreateGraphics();
                                                    System.Drawing.Font stringFont1 = new System.Drawing.Font("Arial", fontsizeForPrint, FontStyle.Bold);
                                                    System.Drawing.Size stringSize1 = Graphics1.MeasureString(checktext.ToString(), stringFont1).ToSize();
                                                    stringFont1.Dispose();
                                                    Graphics1.Dispose();
                                                    testform1.Dispose();
                                                    float wid1 = stringSize1.Width / 2;
                                                    wid1 = positionx + wid1;
                                                    foreach (string sp in spearatetext)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(sp))
                                                            cb.ShowTextAligned(Element.ALIGN_CENTER, sp, wid1, positiony - heightneworgiginal, 0);
                                                        widthneworgiginal += 0;
                                                        heightneworgiginal += Convert.ToInt32(objtemplatedetails.fontsize);
                                                    }
                                                }
                                                if (string.IsNullOrWhiteSpace(objtemplatedetails.textAlign) || (Convert.ToInt16(objtemplatedetails.textAlign) != 3 && (string.IsNullOrWhiteSpace(objtemplatedetails.LabelAlign) || Convert.ToInt16(objtemplatedetails.LabelAlign) != 1) && Convert.ToInt16(objtemplatedetails.textAlign) != 1))
                                                {

                                                    foreach (string sp in spearatetext)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(sp))
                                                            cb.ShowTextAligned(string.IsNullOrWhiteSpace(objtemplatedetails.textAlign) ? 0 : (Convert.ToInt16(objtemplatedetails.textAlign) == 3 ? 0 : Convert.ToInt16(objtemplatedetails.textAlign)), sp, positionx + widthneworgiginal, positiony - heightneworgiginal, objtemplatedetails.orientation != "" ? Convert.ToSingle(objtemplatedetails.orientation) : 0);
                                                        widthneworgiginal += 0;
                                                        heightneworgiginal += Convert.ToInt32(objtemplatedetails.fontsize);
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            #region
                                            // Single-line path. textAlign 3 centres the whole
                                            // value at the label's mid-width, unrotated.
                                            if (!string.IsNullOrWhiteSpace(objtemplatedetails.textAlign) && Convert.ToInt16(objtemplatedetails.textAlign) == 3)
                                            {
                                                // This branch ignores a negative orientation and
                                                // always draws the line unrotated.
                                                cb.ShowTextAligned(Element.ALIGN_CENTER, result.ToString(), headerwidth / 2, positiony, 0);
                                            }
                                            else if (!string.IsNullOrWhiteSpace(objtemplatedetails.textAlign) && !string.IsNullOrWhiteSpace(objtemplatedetails.LabelAlign) && Convert.ToInt16(objtemplatedetails.LabelAlign) == 1)
                                            {
                                                Form testform = new Form();
                                                Graphics Graphics = testform.CreateGraphics();
                                                System.Drawing.Font stringFont = new System.Drawing.Font("Arial", fontsizeForPrint, FontStyle.Bold);
                                                // Centring measures testdata in bold Arial and
                                                // subtracts half its truncated width from the page
                                                // centre: a 384-wide page and a 100-wide sample
                                                // start at 142.
                                                System.Drawing.Size stringSize = Graphics.MeasureString(objtemplatedetails.testdata.ToString(), stringFont).ToSize();
                                                stringFont.Dispose();
                                                Graphics.Dispose();
                                                testform.Dispose();
                                                float wid = stringSize.Width / 2;
                                                wid = headerwidth / 2 - wid;
                                                // The width measured is that of testdata in bold
                                                // Arial, not of result in the PDF font. Only text as
                                                // wide as that sample ends up centred on the label.
                                                cb.ShowTextAligned(Element.ALIGN_LEFT, result.ToString(), wid, positiony, 0);

                                            }


                                            // From here on, LabelAlign must be an integer string
                                            // and a blank textAlign draws plainly, because
                                            // Convert.ToInt16 of "" throws FormatException.
                                            if (!string.IsNullOrWhiteSpace(objtemplatedetails.textAlign) && (string.IsNullOrWhiteSpace(objtemplatedetails.LabelAlign) || Convert.ToInt16(objtemplatedetails.LabelAlign) == 0) && Convert.ToInt16(objtemplatedetails.textAlign) == 1)
                                            {
                                                Form testform = new Form();
                                                Graphics Graphics = testform.CreateGraphics();
                                                System.Drawing.Font stringFont = new System.Drawing.Font("Arial", fontsizeForPrint, FontStyle.Bold);
                                                System.Drawing.Size stringSize = Graphics.MeasureString(objtemplatedetails.testdata.ToString(), stringFont).ToSize();
                                                stringFont.Dispose();
                                                Graphics.Dispose();
                                                testform.Dispose();
                                                float wid = stringSize.Width / 2;
                                                // positionx plus half the sample width is the centre
                                                // point, so positionx marks the sample's left edge:
                                                // x 50 with a 100-wide sample centres at 100.
                                                wid = positionx + wid;
                                                cb.ShowTextAligned(Element.ALIGN_CENTER, result.ToString(), wid, positiony, 0);
                                            }
                                            // This draws when textAlign is blank, or when it is
                                            // neither 3 nor 1 and LabelAlign is not 1. textAlign 1
                                            // with a LabelAlign other than blank, 0 or 1 matches
                                            // none of the branches and draws nothing.
                                            if (string.IsNullOrWhiteSpace(objtemplatedetails.textAlign) || (Convert.ToInt16(objtemplatedetails.textAlign) != 3 && (string.IsNullOrWhiteSpace(objtemplatedetails.LabelAlign) || Convert.ToInt16(objtemplatedetails.LabelAlign) != 1) && Convert.ToInt16(objtemplatedetails.textAlign) != 1))
                                            {
                                                // A negative orientation arrives here and rotates
                                                // the single line by that angle. textAlign 2 makes
                                                // the text end at positionx.
                                                cb.ShowTextAligned(string.IsNullOrWhiteSpace(objtemplatedetails.textAlign) ? 0 : (Convert.ToInt16(objtemplatedetails.textAlign) == 3 ? 0 : Convert.ToInt16(objtemplatedetails.textAlign)), result.ToString(), positionx, positiony, objtemplatedetails.orientation != "" ? Convert.ToSingle(objtemplatedetails.orientation) : 0);
                                            }
                                            #endregion
                                        }
                                    }
                                    // Closes the text block opened before the row loop, so each
                                    // text field produces one BeginText/EndText pair.
                                    cb.EndText();
                                }
                            }
                        }
                    }
                }
                // The PDF has to be complete before ConvertPdfToPrintImage reads it. Close
                // finishes the file and releases the writer's FileStream.
                document.Close();
                writer.Close();

                if (objtemplatedetailslist.Count > 0)
                {


                    // Recomputed from the same template strings, so the values match those at the
                    // start.
                    headerwidth = Convert.ToSingle(templateheaderwidth) * 96;
                    headerheight = Convert.ToSingle(templateheaderheight) * 96;

                    // Builds the print image from the closed PDF for PrinterName. It runs only
                    // when at least one field existed.
                    ConvertPdfToPrintImage(Templatename, headerwidth, headerheight, PrinterName, "");
                }

            }

            catch (Exception ex)
            {
                throw;
            }
            // PDFPrinting is never assigned, so the return value is always string.Empty.
            return PDFPrinting;
        }
    }
}
