/*
 * Renders labels for sales receipts. For each receipt whose number matches, it lays every template
 * element onto a fresh one-page PDF, passes that PDF to a conversion call and then to a print
 * call, and afterwards records one job. Element values come from receipt properties found by
 * reflection, or from the keywords static, Static1, TimeStamp and DateStamp. The element's field
 * type picks the drawing path: a picture, one of five barcode kinds, or text with wrapped,
 * line-break, rotated or single-line layouts. Locals such as shareddata, tempx, tempy, TestX and
 * SplitTemp are shared by these paths and overwritten element by element.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using iTextSharp.text;
using iTextSharp.text.pdf;
using ZXing;
using Color = iTextSharp.text.BaseColor;
using Document = iTextSharp.text.Document;
using Font = System.Drawing.Font;
using FontStyle = System.Drawing.FontStyle;
using Form = System.Windows.Forms.Form;
using Image = iTextSharp.text.Image;
using Rectangle = iTextSharp.text.Rectangle;
using Size = System.Drawing.Size;

namespace LabelConnector
{
    public partial class clsTemplateLabelXmlwork
    {
        /// <summary>
        /// Builds and prints one label per sales receipt in objdatasource whose RefNumber matches
        /// Invsearchno, with both sides trimmed before comparing. For each match it writes a
        /// one-page PDF sized from the template header and draws every template element on it. It
        /// then turns that PDF into a print image and sends the image to pstrprintername. After the
        /// loop, when Templatename is not empty, one print job is recorded against PrinterName.
        /// Failures inside a field's drawing code are mostly swallowed; the rest reach the caller.
        /// The method returns an empty string whenever it returns.
        /// </summary>
        public string EndOfJobSalesReceiptOrdersPrint(string Invsearchno, string Templatename, string templateheaderwidth, string templateheaderheight, string TransType, System.Collections.Generic.List<clsTemplateLabelXmlwork> objtemplatedetailslist, System.Collections.ArrayList objdatasource, string pstrprintername, System.Collections.Generic.List<System.Collections.Generic.Dictionary<string, string>> lobjDataExtension1, string PrinterName)
        {
            // lngCopies is never changed below, so the job record always gets 0 copies. The
            // StrCopies argument carries the template name.
            int lngCopies = 0;
            // StrCopies goes into the job record as the second argument of
            // PrintUpdateforCustomers, right after lngCopies. Nothing between here and that call
            // reads or changes either value, so the record carries exactly the template name that
            // was passed in.
            string StrCopies = Templatename;
            // itemp, imarginscorrection, settempwidth and settempheight all start at 48, but that
            // starting value never reaches a draw or a call. settempwidth and settempheight are
            // overwritten from the header when a matching receipt starts its PDF. itemp and
            // imarginscorrection are overwritten just before conversion. When no receipt matches,
            // none of the four is read at all.
            float itemp = 48f;
            float imarginscorrection = 48f;
            float settempwidth = 48f;
            float settempheight = 48f;
            // Every position and most sizes taken from the template are divided by this factor.
            // Barcode bar widths and the picture sizes at the image branch use the raw template
            // values instead.
            float pointsPerMillimiter = 0.010416f;
            // newFfilename is assigned just before each print call and then holds the same image
            // path as destinationpath. It starts empty and is read nowhere else.
            string newFfilename = string.Empty;
            // path is filled inside the try with the same PDF path as newzplfilename, and the
            // PdfWriter writes to it. So the file deleted at the top of each receipt is exactly
            // the file rebuilt for that receipt.
            string path = string.Empty;
            // qrcodesize keeps its value across elements and receipts. Each QR element assigns it
            // from its own width before the encoder reads it, so no earlier size can leak into a
            // later symbol.
            int qrcodesize = 0;
            // fontsize has no starting value. Each element assigns it first, before any branch
            // reads it, and the compiler accepts the later reads inside the element loop because
            // of that. The value then stays fixed for every line, for barcode text and for the
            // measuring done for that element.
            float fontsize;
            // SplitTemp and TestX are the per-line offsets of the multi-line text layouts. Each
            // layout branch resets both of them before drawing its first line, so the starting 48
            // never reaches a draw call and no offset carries from one element to the next.
            float SplitTemp = 48f;
            // Width is nullable because the QR branch computes it from a nullable double. It holds
            // the QR size in page units just before rounding and is not read anywhere else.
            double? Width;
            float TestX = 48f;
            // val_DATE holds the result of Double.TryParse for sales-price values. It is read
            // right after each parse, so its value between those uses has no effect.
            bool val_DATE;
            // tempx and tempy hold the current element's page position. They are recomputed from
            // the template at the start of each element. Several line-break layouts shift them,
            // and such a shift lasts only until the next element recomputes them.
            float tempx = 48.0f, tempy = 48.0f;
            // UDFData is rebuilt from datasourcetext for every Static1 token. The delimiter is
            // turned into '~' so the entries can be split the same way as the field list.
            string UDFData = string.Empty;
            // extactdatasourcetext is replaced with a new list every time a delimited field list
            // is split, so the empty list created here is never read.
            List<string> extactdatasourcetext = new List<string>();
            // One configuration object serves the whole call. GetLabelConfigSettings is asked for
            // the picture folder, the Excel switch and the Excel folder in the picture branch, and
            // for LineBreakEnable on every text element. Those settings are read again at each use
            // rather than cached.
            QBConfiguration qbconfiguration = new QBConfiguration();
            // lista is what every idx loop reads through lista[idx]. Its one entry is therefore
            // the receipt whose properties the reflection lookups below read.
            List<clsSalesReceipt> lista = new List<clsSalesReceipt>();

            // The image and PDF paths depend only on the template name. A second run with the same
            // template overwrites the first, and two runs at once would share the same files.
            string destinationpath = System.Environment.ExpandEnvironmentVariables(@"%appdata%\QuickBooks Label Connector\PdfPrintImagesList\" + Templatename + @"\" + Templatename + ".Tiff");
            // The PDF path depends only on the template name, so every matching receipt writes the
            // same file in turn. Each receipt's PDF is finished, converted and printed before the
            // next matching receipt deletes it.
            string newzplfilename = System.Environment.ExpandEnvironmentVariables(@"%appdata%\QuickBooks Label Connector\ZPLPrint\" + Templatename + ".pdf");

            // Each item of the ArrayList is cast to clsSalesReceipt. Any other item type throws
            // InvalidCastException, and so does a null RefNumber, and neither is caught anywhere
            // in this method. Several receipts with the same RefNumber each get their own label
            // and print.
            foreach (clsSalesReceipt salesReceipt in objdatasource)
            {
                
                // lista is rebuilt for every receipt and only ever holds the current one. So every
                // idx loop below runs exactly once, against this receipt.
                lista = new List<clsSalesReceipt>();
                // String == compares ordinally and is case-sensitive, so even after trimming
                // "inv-7" does not match "INV-7". A null Invsearchno throws NullReferenceException
                // on Trim at the first receipt. That happens outside any try, so the method leaves
                // before any label is made.
                if (salesReceipt.RefNumber.Trim() == Invsearchno.Trim())
                {

                    // Both files are deleted before rebuilding so that a stale image or PDF from
                    // an earlier run cannot be printed. The forced collection and finalizer wait
                    // let unreachable objects release handles still held on these files; without
                    // it File.Delete can fail with a sharing violation. These deletes sit before
                    // the try blocks, so an IOException here leaves the method and stops all
                    // remaining receipts.
                    if (System.IO.File.Exists(newzplfilename))
                    {
                        // GC.Collect followed by WaitForPendingFinalizers runs separately for each
                        // existing file. A receipt that finds both files present therefore forces
                        // two full collections before anything is drawn. Only objects of this
                        // process are released this way; a handle held by another process still
                        // makes Delete throw.
                        System.GC.Collect();
                        System.GC.WaitForPendingFinalizers();
                        System.IO.File.Delete(newzplfilename);
                    }

                    // The print image is deleted here even though this method never writes it
                    // directly. It comes back only through the conversion call near the end of
                    // this receipt's work.
                    if (System.IO.File.Exists(destinationpath))
                    {
                        System.GC.Collect();
                        System.GC.WaitForPendingFinalizers();
                        System.IO.File.Delete(destinationpath);
                    }

                    clsSalesReceipt testdata = null;
                    // shareddata is reset to null for each matching receipt. It then carries the
                    // last resolved value from token to token and from element to element. Most
                    // paths assign it before use, but a Static1 token that finds no entry keeps
                    // whatever value is already there, which can come from an earlier element.
                    object shareddata = null;
                    try
                    {
                        lista.Add(salesReceipt);
                        testdata = new clsSalesReceipt();
                        // type is taken from a new clsSalesReceipt rather than from the receipt
                        // object, so property lookups always search clsSalesReceipt itself.
                        // GetProperty with only a name finds public instance and static properties
                        // by their exact, case-sensitive name.
                        Type type = testdata.GetType();

                        // Everything from here to the matching catch is one unit of work. An
                        // exception from any element that is not caught locally skips the
                        // remaining elements and the image conversion for this receipt. The print
                        // call after the outer catch still runs for this receipt.
                        try
                        {

                            clsSalesReceipt tst = null;
                            tst = new clsSalesReceipt();
                            type = tst.GetType();
                            // path is set to the same PDF location the receipt loop deleted, so
                            // the writer below always starts a new file at that spot.
                            path = System.Environment.ExpandEnvironmentVariables(@"%appdata%\QuickBooks Label Connector\ZPLPrint\" + Templatename + ".pdf");
                            // Directory.CreateDirectory also creates any missing parent folders,
                            // so this one check is enough for the PDF folder. The picture folder
                            // under PdfPrintImagesList is not created here.
                            if (!Directory.Exists(System.Environment.ExpandEnvironmentVariables(@"%appdata%\QuickBooks Label Connector\ZPLPrint")))
                            {
                                Directory.CreateDirectory(System.Environment.ExpandEnvironmentVariables(@"%appdata%\QuickBooks Label Connector\ZPLPrint"));
                            }

                            // The page size is the header size multiplied by 96. For example, a 2
                            // by 1 header gives a 192 by 96 point page. Convert.ToSingle uses the
                            // current culture, so "1.5" and "1,5" read differently depending on
                            // the machine's regional settings.
                            settempwidth = Convert.ToSingle(templateheaderwidth) * 96;
                            settempheight = Convert.ToSingle(templateheaderheight) * 96;
                            // All margins are zero, so absolute positions measure straight from
                            // the page edges. The using block disposes the document even when
                            // drawing throws.
                            using (Document document = new Document(new Rectangle(settempwidth, settempheight), 0f, 0f, 0f, 0f))
                            {
                                // FileMode.Create truncates any existing PDF. The stream is handed
                                // to the writer, which is closed after the document.
                                var writer = PdfWriter.GetInstance(document, new FileStream(path, FileMode.Create));
                                // Open must come before DirectContent is used. No NewPage call
                                // follows, so every element is drawn on the single page that Open
                                // starts.
                                document.Open();
                                // DirectContent draws at absolute coordinates. No paragraphs or
                                // tables are added to the document, so every element on the label
                                // goes through this one canvas, in list order.
                                PdfContentByte pdfContentByte = writer.DirectContent;


                                Rectangle pageSize = new Rectangle(document.PageSize);
                                var PageRectangle = pageSize;
                                PageRectangle.Left += document.LeftMargin;
                                PageRectangle.Right -= document.RightMargin;
                                PageRectangle.Top -= document.TopMargin;
                                PageRectangle.Bottom += document.BottomMargin;

                                // objtemplatedetailslist must not be null. Count on null throws,
                                // the catch below swallows the exception, and the receipt then
                                // reaches the print call with no new image.
                                if (objtemplatedetailslist.Count > 0)
                                {
                                    // Elements are drawn in list order onto the same canvas, so
                                    // where two overlap the later one paints over the earlier one.
                                    // Each element recomputes its own position, size and value
                                    // before drawing, so one element's geometry does not feed the
                                    // next.
                                    foreach (clsTemplateLabelXmlwork ltbl in objtemplatedetailslist)
                                    {
                                        // Template positions are divided by pointsPerMillimiter to
                                        // give page coordinates. For example, an xposition of 0.5
                                        // becomes about 48.0. The y value is measured up from the
                                        // bottom edge of the page, because that is where
                                        // iTextSharp's origin lies.
                                        tempx = Convert.ToSingle(ltbl.xposition) / pointsPerMillimiter;
                                        tempy = Convert.ToSingle(ltbl.yposition) / pointsPerMillimiter;

                                        // An empty fontsize leaves 0. Code 128 and Code 39 then
                                        // hide their human-readable text, but text fields are
                                        // still drawn at size 0.
                                        fontsize = 0;
                                        // A null fontsize passes this test, and Convert.ToSingle
                                        // returns 0 for a null string, so null also gives 0. A
                                        // non-numeric value throws FormatException, and the catch
                                        // that ends this receipt's label takes it.
                                        if (ltbl.fontsize != "")
                                        {
                                            // The size is read with the current culture. "8.5" and
                                            // "8,5" therefore give different numbers, or an
                                            // exception, depending on the machine's regional
                                            // settings.
                                            fontsize = Convert.ToSingle(ltbl.fontsize);
                                        }

                                        // Empty sizes become 0. A null size also reads as 0,
                                        // because Convert.ToSingle of a null string returns 0.
                                        // imgheight later becomes the bar height of the linear
                                        // barcodes. For example, 0.5 becomes about 48.
                                        float? imgheight = ltbl.imgheight != "" ? Convert.ToSingle(ltbl.imgheight) / pointsPerMillimiter : 0;
                                        float? imgwidth = ltbl.imgwidth != "" ? Convert.ToSingle(ltbl.imgwidth) / pointsPerMillimiter : 0;
                                        float? imgnewwidth = ltbl.imgnewwidth != "" ? Convert.ToSingle(ltbl.imgnewwidth) / pointsPerMillimiter : 0;
                                        // The field type is matched case-insensitively after
                                        // trimming. "image" and "line" are both drawn as pictures.
                                        // Any type other than these and "barcode" is drawn as
                                        // text.
                                        if (ltbl.fieldtype.ToLower().Trim() == "image" || ltbl.fieldtype.ToLower().Trim() == "line")
                                        {
                                            // A datasourcetext of "0" or blank means the picture
                                            // is stored in the template itself. Any other value
                                            // means the picture is looked up as a file in a
                                            // configured folder.
                                            if (ltbl.datasourcetext == "0" || string.IsNullOrWhiteSpace(ltbl.datasourcetext))
                                            {
                                                if (!string.IsNullOrWhiteSpace(ltbl.imagestring))
                                                {
                                                    // imagestring must be valid Base64. A
                                                    // FormatException here is caught only by the outer
                                                    // catch, which ends the whole label for this
                                                    // receipt.
                                                    var bytes = Convert.FromBase64String(ltbl.imagestring);

                                                    // GetInstance recognises the picture format from the
                                                    // bytes themselves. Bytes in a format iTextSharp
                                                    // cannot read make it throw, and that ends this
                                                    // receipt's label.
                                                    var instance = iTextSharp.text.Image.GetInstance(bytes);

                                                    // ScaleAbsolute replaces the result of ScaleToFit,
                                                    // so the picture is stretched to exactly half the
                                                    // raw template width and height, and its aspect
                                                    // ratio is not kept. For example, an imgwidth of 100
                                                    // gives a width of 50.
                                                    instance.ScaleToFit(Convert.ToSingle(ltbl.imgwidth) / 2, Convert.ToSingle(ltbl.imgheight) / 2);
                                                    instance.ScaleAbsolute(Convert.ToSingle(ltbl.imgwidth) / 2, Convert.ToSingle(ltbl.imgheight) / 2);
                                                    // SetAbsolutePosition puts the picture's lower-left
                                                    // corner at (tempx, tempy) in page units, so a
                                                    // picture with y 0 sits on the bottom edge of the
                                                    // label.
                                                    instance.SetAbsolutePosition(tempx, tempy);
                                                    // Rotation is applied around the picture's own
                                                    // placement. An empty orientation means no rotation.
                                                    instance.RotationDegrees = ltbl.orientation != "" ? Convert.ToSingle(ltbl.orientation) : 0;

                                                    // AddImage writes the picture onto the canvas at its
                                                    // absolute position. It does not flow with other
                                                    // content and does not move any other element.
                                                    pdfContentByte.AddImage(instance);
                                                }
                                                else
                                                {
                                                    // The placeholder picture is used when the template
                                                    // stores none. It is scaled to the full raw width
                                                    // and height rather than half, and if the file is
                                                    // missing the outer catch ends the label.
                                                    var instance = iTextSharp.text.Image.GetInstance(System.Environment.ExpandEnvironmentVariables(@"%appdata%\QuickBooks Label Connector\Images\default.png"));

                                                    // The placeholder goes through the same position and
                                                    // rotation steps as an embedded picture; only its
                                                    // size rule differs. For example, an imgwidth of 80
                                                    // and imgheight of 40 draw it at 80 by 40.
                                                    instance.ScaleToFit(Convert.ToSingle(ltbl.imgwidth), Convert.ToSingle(ltbl.imgheight));
                                                    instance.ScaleAbsolute(Convert.ToSingle(ltbl.imgwidth), Convert.ToSingle(ltbl.imgheight));
                                                    instance.SetAbsolutePosition(tempx, tempy);
                                                    instance.RotationDegrees = ltbl.orientation != "" ? Convert.ToSingle(ltbl.orientation) : 0;

                                                    pdfContentByte.AddImage(instance);
                                                }

                                            }
                                            else
                                            {
                                                try
                                                {
                                                    shareddata = String.Empty;

                                                }
                                                catch (Exception ex)
                                                {
                                                    shareddata = String.Empty;
                                                }
                                                // The base folder for custom pictures comes from the
                                                // label settings. When SOSyncExcelData is "1", the
                                                // folder that holds the Excel file is used instead.
                                                var selectedcustomimgpath = qbconfiguration.GetLabelConfigSettings("SelectedCustomImageDirectoryPath").ToString();
                                                var ioledir = selectedcustomimgpath + @"\" + (shareddata != null ? shareddata.ToString() : null);

                                                // The setting value is turned into a string with
                                                // ToString, so a null setting throws here and ends
                                                // this receipt's label. Only the exact text "1"
                                                // switches to the Excel folder; "true" or " 1" keep
                                                // the picture folder.
                                                if (qbconfiguration.GetLabelConfigSettings("SOSyncExcelData").ToString() == "1")
                                                {
                                                    selectedcustomimgpath = qbconfiguration.GetLabelConfigSettings("SelectedExcelDirectoryPath").ToString();
                                                    // GetDirectoryName treats the setting as a file path
                                                    // and returns its parent. A folder path without a
                                                    // trailing backslash therefore yields the folder
                                                    // above it.
                                                    var excelfolderdir = Path.GetDirectoryName(selectedcustomimgpath);
                                                    ioledir = excelfolderdir + @"\" + (shareddata != null ? shareddata.ToString() : null);
                                                }

                                                // Nothing is drawn when no file exists at the built
                                                // path, and no error is raised.
                                                if (System.IO.File.Exists(ioledir))
                                                {
                                                    // ExpandEnvironmentVariables is applied only here,
                                                    // when the picture is loaded. The File.Exists test
                                                    // above ran on the path exactly as it was built.
                                                    var instance = iTextSharp.text.Image.GetInstance(System.Environment.ExpandEnvironmentVariables(ioledir));

                                                    // Pictures loaded from the folder get the same
                                                    // half-size stretch as embedded pictures. For
                                                    // example, an imgwidth of 80 and imgheight of 40
                                                    // draw at 40 by 20, with the aspect ratio forced.
                                                    instance.ScaleToFit(Convert.ToSingle(ltbl.imgwidth) / 2, Convert.ToSingle(ltbl.imgheight) / 2);
                                                    instance.ScaleAbsolute(Convert.ToSingle(ltbl.imgwidth) / 2, Convert.ToSingle(ltbl.imgheight) / 2);
                                                    instance.SetAbsolutePosition(tempx, tempy);
                                                    instance.RotationDegrees = ltbl.orientation != "" ? Convert.ToSingle(ltbl.orientation) : 0;

                                                    pdfContentByte.AddImage(instance);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // fieldtype is lower-cased and trimmed at each test. A
                                            // null fieldtype throws at the first test and ends
                                            // this receipt's label, so every element must carry a
                                            // type. For a barcode element, barcodetype must also
                                            // be set, because ToString on a null type throws in
                                            // the same way.
                                            if (ltbl.fieldtype.ToLower().Trim() == "barcode")
                                            {
                                                // Barcode types are compared in lower case. A type
                                                // that matches none of the branches draws nothing.
                                                if (ltbl.barcodetype.ToString().ToLower() == "code128")
                                                {
                                                    // A new Barcode128 is made for each element. An
                                                    // element whose value comes out empty is therefore
                                                    // skipped by the empty-code test below instead of
                                                    // reusing an earlier element's code.
                                                    var barcode128 = new Barcode128();
                                                    // Centre alignment puts the readable text in the
                                                    // middle under the bars when the font is kept.
                                                    barcode128.TextAlignment = Element.ALIGN_CENTER;

                                                    for (var idx = 0; idx < lista.Count; idx++)
                                                    {
                                                        string strvalue1 = string.Empty;
                                                        // For Code 128, Code 39 and text, this builder is
                                                        // created inside the idx loop; for QR and Data
                                                        // Matrix it is created outside. With the single
                                                        // receipt in lista, both give the same result.
                                                        var myVariableField = new StringBuilder();
                                                        // A non-empty delimiter means ltbl.datasource lists
                                                        // several fields separated by it. Each field is
                                                        // resolved and the results are joined back with the
                                                        // same delimiter. The delimiter is first turned into
                                                        // "~" and then split on '~', so a '~' already
                                                        // present in datasource also separates fields.
                                                        if (!string.IsNullOrEmpty(ltbl.delimiter))
                                                        {
                                                            extactdatasourcetext = new List<string>();
                                                            // intdata counts how many Static1 entries this field
                                                            // list has used so far. It starts at 0 for each
                                                            // element, and only Static1 tokens move it forward.
                                                            var intdata = 0;
                                                            // initial_dataval keeps the delimiter exactly as the
                                                            // template wrote it and is what joins the values.
                                                            // '~' only marks where to split.
                                                            string initial_dataval = ltbl.delimiter;
                                                            // The field list is read from datasource, not
                                                            // datasourcetext. A null datasource throws on
                                                            // Replace here, outside the token try, and ends this
                                                            // receipt's label.
                                                            string final_desc = ltbl.datasource.Replace(ltbl.delimiter, "~");
                                                            // Split keeps empty tokens, so two delimiters in a
                                                            // row give an empty token. That token finds no
                                                            // property, resolves to an empty value and adds
                                                            // nothing to the joined result.
                                                            extactdatasourcetext = final_desc.Split('~').ToList();
                                                            foreach (var sp in extactdatasourcetext)
                                                            {

                                                                // Property lookup trims the token, removes line
                                                                // breaks and is case-sensitive. An unknown name
                                                                // gives a null propinfo. Its GetValue then throws
                                                                // inside the try, so the token contributes nothing.
                                                                // The keyword checks below compare the untrimmed,
                                                                // lower-cased token.
                                                                var propinfo = type.GetProperty(sp.ToString().Replace(System.Environment.NewLine, string.Empty).Trim());
                                                                // Every token's work runs inside this try, including
                                                                // the static and Static1 cases. For example, a null
                                                                // testdata under static throws here and becomes an
                                                                // empty value instead of ending the label.
                                                                try
                                                                {
                                                                    // "static" takes the literal sample text stored in
                                                                    // the template instead of a receipt property.
                                                                    if (sp.ToString().ToLower() == "static")
                                                                        shareddata = ltbl.testdata.ToString();
                                                                    else if (sp.ToString().ToLower() == "Static1".ToLower())
                                                                    {
                                                                        // Each "Static1" token takes the next entry of
                                                                        // datasourcetext that contains '∬' and uses the text
                                                                        // after the first '∬'. For example, with datasource
                                                                        // "Static1|Static1" and datasourcetext "A∬x|B∬y",
                                                                        // the first token gives "x" and the second gives
                                                                        // "y". When the entries run out, shareddata keeps
                                                                        // the value of the previous token.
                                                                        UDFData = ltbl.datasourcetext.Replace(ltbl.delimiter, "~");
                                                                        var myList = UDFData.Split('~').ToList();
                                                                        // i counts only entries that contain '∬'. Entries
                                                                        // without it are passed over and do not count toward
                                                                        // the position being looked for.
                                                                        var i = 0;
                                                                        foreach (var sp1 in myList)
                                                                        {
                                                                            // Split on '∬' makes word[1] the text between the
                                                                            // first '∬' and any second one. For example, "A∬x∬y"
                                                                            // gives "x", and "A∬" gives an empty value.
                                                                            var word = sp1.Split('∬');

                                                                            if (word.Length > 1)
                                                                            {
                                                                                if (i == intdata)
                                                                                {

                                                                                    shareddata = word[1];
                                                                                    // Moving intdata forward makes the next Static1
                                                                                    // token in this same field list take the following
                                                                                    // '∬' entry.
                                                                                    intdata++;
                                                                                    break;
                                                                                }
                                                                                else
                                                                                {
                                                                                    i++;
                                                                                }
                                                                            }



                                                                        }
                                                                    }
                                                                    else if (sp.ToString().ToLower() == "TimeStamp".ToLower())
                                                                    {
                                                                        DateTime Date12 = DateTime.Now;
                                                                        // TimeStamp is the current local time in the
                                                                        // ModGlobal.TimeStamp format.
                                                                        shareddata = Date12.ToString(ModGlobal.TimeStamp);

                                                                    }
                                                                    else if (sp.ToString().ToLower() == "DateStamp".ToLower())
                                                                    {
                                                                        DateTime Date12 = DateTime.Now;
                                                                        // DateStamp is today's date moved by
                                                                        // ModGlobal.DateShift days, which may be negative,
                                                                        // and formatted with ModGlobal.DataStamp.
                                                                        Date12 = Date12.AddDays(ModGlobal.DateShift);
                                                                        // Convert.ToString turns DataStamp into the format
                                                                        // string. A null or empty format makes
                                                                        // DateTime.ToString use the current culture's
                                                                        // general date and time pattern.
                                                                        shareddata = Date12.ToString(Convert.ToString(ModGlobal.DataStamp));

                                                                    }
                                                                    else
                                                                        shareddata = propinfo.GetValue(lista[idx], null);
                                                                }
                                                                catch (Exception ex)
                                                                {
                                                                    // Resetting to empty makes a failed token drop out
                                                                    // at the empty check below instead of repeating the
                                                                    // previous token's value. A name with no matching
                                                                    // property fails this way because GetValue is called
                                                                    // on a null propinfo.
                                                                    shareddata = String.Empty;
                                                                }
                                                                // Empty values add neither text nor delimiter, so a
                                                                // blank field never leaves a doubled delimiter. For
                                                                // example, fields a, empty, c with "-" give "a-c".
                                                                if ((!(string.IsNullOrEmpty(Convert.ToString(shareddata)))))
                                                                {
                                                                    // Values are appended with their own ToString, so
                                                                    // numbers and dates take the current culture's
                                                                    // default format. For example, a decimal 12.5 is
                                                                    // written as "12.5" on an en-US machine and as
                                                                    // "12,5" on a German one.
                                                                    myVariableField.Append(shareddata);
                                                                    myVariableField.Append(initial_dataval);
                                                                }

                                                            }
                                                            if (myVariableField.Length != 0)
                                                            {

                                                                // Removing the trailing delimiter turns "a-c-" into
                                                                // "a-c". After that, "∬∬" is dropped and every "--"
                                                                // becomes a space. For example, the values "a-" and
                                                                // "b" joined by "-" end up as "a b".
                                                                shareddata = myVariableField.ToString().Remove(myVariableField.Length - ltbl.delimiter.Length, ltbl.delimiter.Length);
                                                                shareddata = shareddata.ToString().Replace("∬∬", "");
                                                                shareddata = shareddata.ToString().Replace("--", " ");

                                                            }
                                                            else
                                                            {
                                                                // Every token was empty, so shareddata is already
                                                                // null or empty here and nothing is encoded.
                                                                strvalue1 = "";
                                                            }

                                                        }
                                                        else
                                                        {
                                                            // Without a delimiter, the one field name comes from
                                                            // datasourcetext. This lookup is outside the try, so
                                                            // a null datasourcetext throws here and ends this
                                                            // receipt's label.
                                                            var propinfo = type.GetProperty(ltbl.datasourcetext.ToString().Replace(System.Environment.NewLine, string.Empty).Trim());
                                                            try
                                                            {
                                                                // Keyword tests compare the lower-cased but
                                                                // untrimmed datasourcetext. " static" with a leading
                                                                // space is therefore not the keyword; it goes to the
                                                                // property lookup, which trims it and searches for a
                                                                // property named "static".
                                                                if (ltbl.datasourcetext.ToString().ToLower() == "static")
                                                                    shareddata = ltbl.testdata.ToString();
                                                                else if (ltbl.datasourcetext.ToString().ToLower() == "TimeStamp".ToLower())
                                                                {
                                                                    DateTime Date1 = DateTime.Now;
                                                                    shareddata = Date1.ToString(ModGlobal.TimeStamp);

                                                                }
                                                                else if (ltbl.datasourcetext.ToString().ToLower() == "DateStamp".ToLower())
                                                                {
                                                                    DateTime Date1 = DateTime.Now;
                                                                    Date1 = Date1.AddDays(ModGlobal.DateShift);
                                                                    shareddata = Date1.ToString(Convert.ToString(ModGlobal.DataStamp));

                                                                }
                                                                else
                                                                    shareddata = propinfo.GetValue(lista[idx], null);
                                                            }
                                                            catch (Exception ex)
                                                            {
                                                                // A failed lookup, such as GetValue on a null
                                                                // propinfo for an unknown name, leaves an empty
                                                                // value. The Code then becomes empty and the barcode
                                                                // is skipped below.
                                                                shareddata = String.Empty;
                                                            }
                                                        }
                                                        // Only the value from the last loop pass is kept,
                                                        // which is the one receipt in lista. A null value
                                                        // becomes an empty code, and an empty code is
                                                        // skipped below.
                                                        barcode128.Code = (shareddata != null ? shareddata.ToString() : string.Empty);



                                                    }

                                                    // These settings are made after Code is set.
                                                    // iTextSharp reads all of them when the image is
                                                    // created below, so their order relative to Code
                                                    // does not change the result.
                                                    barcode128.StartStopText = false;
                                                    barcode128.CodeType = Barcode128.EAN13;
                                                    barcode128.ChecksumText = true;
                                                    barcode128.GenerateChecksum = true;
                                                    barcode128.Extended = true;
                                                    try
                                                    {
                                                        // An empty code draws nothing. Any exception while
                                                        // building or placing this barcode is swallowed, so
                                                        // the barcode is simply missing from the label while
                                                        // the other elements still print.
                                                        if (barcode128.Code != null && barcode128.Code != string.Empty)
                                                        {

                                                            // The readable text is shown only when the font size
                                                            // is not 0 and barcharvisible parses as true.
                                                            // Convert.ToBoolean accepts only "True" or "False"
                                                            // in any case, and null reads as false. A value such
                                                            // as "1" throws, and the catch below then leaves
                                                            // this barcode off the label.
                                                            if (fontsize == 0 || !Convert.ToBoolean(ltbl.barcharvisible))
                                                            {
                                                                barcode128.Font = null;
                                                            }
                                                            else
                                                            {
                                                                // The Helvetica base font is created without
                                                                // embedding and with the CP1252 encoding, so the
                                                                // readable line cannot show characters outside that
                                                                // code page.
                                                                barcode128.Font = BaseFont.CreateFont(BaseFont.HELVETICA, BaseFont.CP1252, false);

                                                                barcode128.Size = fontsize;
                                                                // A positive baseline places the text that far below
                                                                // the bars. For example, font size 8 puts it 8
                                                                // below.
                                                                barcode128.Baseline = fontsize;
                                                            }

                                                            // X is the width of the narrowest bar, taken from
                                                            // the raw template width. The total barcode width
                                                            // therefore grows with both this value and the
                                                            // length of the code.
                                                            barcode128.X = Convert.ToSingle(ltbl.imgwidth);

                                                            // Black is passed as both the bar colour and the
                                                            // text colour, so the bars and the readable text are
                                                            // both drawn in black.
                                                            var image20 = barcode128.CreateImageWithBarcode(pdfContentByte, Color.BLACK, Color.BLACK);
                                                            // Only the height is forced, to the converted
                                                            // template height; the natural width is kept.
                                                            image20.ScaleAbsolute(image20.Width, (float)imgheight);

                                                            // With LabelAlign "1", the barcode is centred on the
                                                            // page. At 0 or 180 degrees it is centred across the
                                                            // width; for example, a 192 wide page and a 100 wide
                                                            // image give x = 46. At 90 or 270 degrees it is
                                                            // centred along the height by its width, because the
                                                            // rotated bars run up the page. Other angles use the
                                                            // template position. orientation must be numeric
                                                            // here; an empty one throws and the barcode is left
                                                            // off.
                                                            if (ltbl.LabelAlign == "1")
                                                            {
                                                                if (Convert.ToSingle(ltbl.orientation) == 0)
                                                                {
                                                                    // Centring subtracts half the image's own width from
                                                                    // half the page width. The 180-degree case uses the
                                                                    // same formula.
                                                                    image20.SetAbsolutePosition((float)(settempwidth / 2 - image20.Width / 2), tempy);
                                                                }
                                                                else if (Convert.ToSingle(ltbl.orientation) == 90)
                                                                {
                                                                    // At 90 degrees the image's width lies along the
                                                                    // page height, so centring uses the page height. For
                                                                    // example, a 192 high page and a 100 wide barcode
                                                                    // give y = 46.
                                                                    image20.SetAbsolutePosition(tempx, (float)(settempheight / 2 - image20.Width / 2));
                                                                }
                                                                else if (Convert.ToSingle(ltbl.orientation) == 180)
                                                                {
                                                                    image20.SetAbsolutePosition((float)(settempwidth / 2 - image20.Width / 2), tempy);
                                                                }
                                                                else if (Convert.ToSingle(ltbl.orientation) == 270)
                                                                {
                                                                    image20.SetAbsolutePosition(tempx, (float)(settempheight / 2 - image20.Width / 2));
                                                                }
                                                                else
                                                                {
                                                                    image20.SetAbsolutePosition(tempx, tempy);
                                                                }
                                                            }
                                                            else
                                                            {
                                                                // Without LabelAlign "1", the barcode sits at the
                                                                // template point with no centring. Orientation is
                                                                // not parsed on this path, so an empty orientation
                                                                // works here and means no rotation.
                                                                image20.SetAbsolutePosition(tempx, tempy);
                                                            }

                                                            image20.RotationDegrees = ltbl.orientation != "" ? Convert.ToSingle(ltbl.orientation) : 0;
                                                            // If creating, scaling, placing or adding this
                                                            // barcode throws, the empty catch below leaves only
                                                            // this element off the label.
                                                            pdfContentByte.AddImage(image20);
                                                        }
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                    }


                                                }
                                                else if (ltbl.barcodetype.ToString().ToLower() == "qrcode")
                                                {
                                                    // codeText is created for each element, so a QR
                                                    // element never encodes text left over from an
                                                    // earlier element.
                                                    string codeText = string.Empty;
                                                    // This builder is made once per element, outside the
                                                    // idx loop. With one receipt in lista it holds
                                                    // values from that receipt only.
                                                    var myVariableField = new StringBuilder();
                                                    for (var idx = 0; idx < lista.Count; idx++)
                                                    {


                                                        if (!string.IsNullOrEmpty(ltbl.delimiter))
                                                        {
                                                            extactdatasourcetext = new List<string>();
                                                            var intdata = 0;
                                                            string initial_dataval = ltbl.delimiter;
                                                            string final_desc = ltbl.datasource.Replace(ltbl.delimiter, "~");
                                                            extactdatasourcetext = final_desc.Split('~').ToList();
                                                            // Tokens are resolved in template order, so the
                                                            // joined QR text follows the order in which the
                                                            // fields are listed in datasource.
                                                            foreach (var sp in extactdatasourcetext)
                                                            {
                                                                // Field lists for QR codes follow the same token
                                                                // rules as the Code 128 list above. Here the
                                                                // empty-value check sits inside the try, so a
                                                                // failing token adds nothing either way.
                                                                var propinfo = type.GetProperty(sp.ToString().Replace(System.Environment.NewLine, string.Empty).Trim());
                                                                try
                                                                {
                                                                    if (sp.ToString().ToLower() == "static")
                                                                        shareddata = ltbl.testdata.ToString();
                                                                    else if (sp.ToString().ToLower() == "Static1".ToLower())
                                                                    {
                                                                        UDFData = ltbl.datasourcetext.Replace(ltbl.delimiter, "~");
                                                                        var myList = UDFData.Split('~').ToList();
                                                                        var i = 0;
                                                                        foreach (var sp1 in myList)
                                                                        {
                                                                            var word = sp1.Split('∬');

                                                                            if (word.Length > 1)
                                                                            {
                                                                                if (i == intdata)
                                                                                {
                                                                                    shareddata = word[1];
                                                                                    intdata++;
                                                                                    break;
                                                                                }
                                                                                else
                                                                                {
                                                                                    i++;
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                    else if (sp.ToString().ToLower() == "timestamp")
                                                                    {
                                                                        DateTime Date123 = DateTime.Now;
                                                                        shareddata = Date123.ToString(ModGlobal.TimeStamp);

                                                                    }
                                                                    else if (sp.ToString().ToLower() == "DateStamp".ToLower())
                                                                    {
                                                                        DateTime Date1 = DateTime.Now;
                                                                        Date1 = Date1.AddDays(ModGlobal.DateShift);
                                                                        shareddata = Date1.ToString(Convert.ToString(ModGlobal.DataStamp));

                                                                    }
                                                                    else
                                                                        shareddata = propinfo.GetValue(lista[idx], null);

                                                                    if ((!(string.IsNullOrEmpty(Convert.ToString(shareddata)))))
                                                                    {
                                                                        myVariableField.Append(shareddata);
                                                                        myVariableField.Append(initial_dataval);
                                                                    }
                                                                }
                                                                catch (Exception ex)
                                                                {
                                                                    shareddata = String.Empty;
                                                                }
                                                            }


                                                            if (myVariableField.Length != 0)
                                                            {

                                                                // The trailing delimiter is dropped and the same
                                                                // "∬∬" and "--" clean-up is applied as for Code 128.
                                                                codeText = myVariableField.ToString().Remove(myVariableField.Length - initial_dataval.Length, initial_dataval.Length);
                                                                codeText = codeText.Replace("∬∬", "");
                                                                codeText = codeText.Replace("--", " ");
                                                            }
                                                            else
                                                            {
                                                                codeText = "";
                                                            }
                                                            

                                                        }
                                                        else
                                                        {
                                                            // The single-field path for QR codes reads
                                                            // datasourcetext outside the try, as for Code 128. A
                                                            // null value here ends this receipt's label.
                                                            var propinfo = type.GetProperty(ltbl.datasourcetext.ToString().Replace(System.Environment.NewLine, string.Empty).Trim());
                                                            try
                                                            {
                                                                if (ltbl.datasourcetext.ToString().ToLower() == "static")
                                                                    shareddata = ltbl.testdata.ToString();
                                                                else if (ltbl.datasourcetext.ToString().ToLower() == "TimeStamp".ToLower())
                                                                {
                                                                    DateTime Date12 = DateTime.Now;
                                                                    shareddata = Date12.ToString(ModGlobal.TimeStamp);

                                                                }
                                                                else if (ltbl.datasourcetext.ToString().ToLower() == "DateStamp".ToLower())
                                                                {
                                                                    DateTime Date1 = DateTime.Now;
                                                                    Date1 = Date1.AddDays(ModGlobal.DateShift);
                                                                    shareddata = Date1.ToString(Convert.ToString(ModGlobal.DataStamp));

                                                                }
                                                                else
                                                                    shareddata = propinfo.GetValue(lista[idx], null);
                                                            }
                                                            catch (Exception ex)
                                                            {
                                                                shareddata = String.Empty;
                                                            }
                                                            // A property that returns null gives an empty
                                                            // value, so no QR code is drawn for it.
                                                            codeText = Convert.ToString(shareddata);
                                                        }
                                                    }
                                                    try
                                                    {
                                                        // IsNullOrWhiteSpace means a value made only of
                                                        // spaces draws no QR code, while Code 128 still
                                                        // encodes any non-empty code.
                                                        if (!string.IsNullOrWhiteSpace(codeText))
                                                        {

                                                            // The QR size is the raw width plus 0.25, converted
                                                            // and rounded. For example, a width of 0.75 gives
                                                            // 1.0 / 0.010416, about 96.006, which rounds to 96.
                                                            // The same number is requested for width and height.
                                                            double? s = Convert.ToDouble(ltbl.imgwidth) + .25;
                                                            Width = ltbl.imgwidth != "" ? s / pointsPerMillimiter : 0;
                                                            // Math.Round on a decimal rounds halves to even, so
                                                            // 24.5 gives 24 and 25.5 gives 26.
                                                            qrcodesize = (int)Math.Round(Convert.ToDecimal(Width));



                                                            // The single-field path has not been cleaned yet, so
                                                            // both paths reach the encoder with "∬∬" dropped and
                                                            // "--" turned into a space.
                                                            codeText = codeText.Replace("∬∬", "");
                                                            codeText = codeText.Replace("--", " ");

                                                            // Passing null hints leaves every encoding option at
                                                            // the library defaults.
                                                            BarcodeQRCode qrCode = new BarcodeQRCode(codeText, qrcodesize, qrcodesize, null);
                                                            // GetImage returns an iTextSharp image. It is then
                                                            // positioned and rotated by the same rules as the
                                                            // linear barcodes, but without their height stretch.
                                                            var imageData = qrCode.GetImage();

                                                            if (ltbl.LabelAlign == "1")
                                                            {
                                                                if (Convert.ToSingle(ltbl.orientation) == 0)
                                                                {
                                                                    // QR centring uses the symbol's own width. For
                                                                    // example, a 288 wide page and a 96 wide symbol give
                                                                    // x = 96.
                                                                    imageData.SetAbsolutePosition((float)(settempwidth / 2 - imageData.Width / 2), tempy);
                                                                }
                                                                else if (Convert.ToSingle(ltbl.orientation) == 90)
                                                                {
                                                                    // At 90 degrees the symbol is centred along the page
                                                                    // height. For example, a 192 high page and a 96 wide
                                                                    // symbol give y = 48.
                                                                    imageData.SetAbsolutePosition(tempx, (float)(settempheight / 2 - imageData.Width / 2));
                                                                }
                                                                else if (Convert.ToSingle(ltbl.orientation) == 180)
                                                                {
                                                                    imageData.SetAbsolutePosition((float)(settempwidth / 2 - imageData.Width / 2), tempy);
                                                                }
                                                                else if (Convert.ToSingle(ltbl.orientation) == 270)
                                                                {
                                                                    imageData.SetAbsolutePosition(tempx, (float)(settempheight / 2 - imageData.Width / 2));
                                                                }
                                                                else
                                                                {
                                                                    imageData.SetAbsolutePosition(tempx, tempy);
                                                                }
                                                            }
                                                            else
                                                            {
                                                                // Without LabelAlign "1", the QR code sits at the
                                                                // template point. The orientation here is read only
                                                                // for the rotation, where an empty value means 0.
                                                                imageData.SetAbsolutePosition(tempx, tempy);
                                                            }

                                                            imageData.RotationDegrees = ltbl.orientation != "" ? Convert.ToSingle(ltbl.orientation) : 0;
                                                            // Any failure from sizing through AddImage is
                                                            // swallowed by the empty catch, which leaves only
                                                            // this QR code off the label.
                                                            pdfContentByte.AddImage(imageData);

                                                        }
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                    }
                                                }
                                                else if (ltbl.barcodetype.ToString().ToLower() == "datamatrix")
                                                {
                                                    // Data Matrix follows the QR flow. It resolves
                                                    // codeText, then builds, places and rotates an
                                                    // image, and an empty catch at the end swallows any
                                                    // failure.
                                                    string codeText = string.Empty;
                                                    var myVariableField = new StringBuilder();
                                                    for (var idx = 0; idx < lista.Count; idx++)
                                                    {


                                                        if (!string.IsNullOrEmpty(ltbl.delimiter))
                                                        {
                                                            extactdatasourcetext = new List<string>();
                                                            var intdata = 0;
                                                            string initial_dataval = ltbl.delimiter;
                                                            string final_desc = ltbl.datasource.Replace(ltbl.delimiter, "~");
                                                            extactdatasourcetext = final_desc.Split('~').ToList();
                                                            // Each token of a Data Matrix field list is resolved
                                                            // once, in template order, and only tokens with a
                                                            // value join the text.
                                                            foreach (var sp in extactdatasourcetext)
                                                            {

                                                                // Field lists for Data Matrix follow the same token
                                                                // rules as for QR codes.
                                                                var propinfo = type.GetProperty(sp.ToString().Replace(System.Environment.NewLine, string.Empty).Trim());
                                                                try
                                                                {
                                                                    if (sp.ToString().ToLower() == "static")
                                                                        shareddata = ltbl.testdata.ToString();
                                                                    else if (sp.ToString().ToLower() == "Static1".ToLower())
                                                                    {
                                                                        UDFData = ltbl.datasourcetext.Replace(ltbl.delimiter, "~");
                                                                        var myList = UDFData.Split('~').ToList();
                                                                        var i = 0;
                                                                        foreach (var sp1 in myList)
                                                                        {
                                                                            var word = sp1.Split('∬');

                                                                            if (word.Length > 1)
                                                                            {
                                                                                if (i == intdata)
                                                                                {

                                                                                    shareddata = word[1];
                                                                                    intdata++;
                                                                                    break;
                                                                                }
                                                                                else
                                                                                {
                                                                                    i++;
                                                                                }
                                                                            }



                                                                        }
                                                                    }
                                                                    else if (sp.ToString().ToLower() == "timestamp")
                                                                    {
                                                                        DateTime Date = DateTime.Now;
                                                                        shareddata = Date.ToString(ModGlobal.TimeStamp);

                                                                    }
                                                                    else if (sp.ToString().ToLower() == "DateStamp".ToLower())
                                                                    {
                                                                        DateTime Date1 = DateTime.Now;
                                                                        Date1 = Date1.AddDays(ModGlobal.DateShift);
                                                                        shareddata = Date1.ToString(Convert.ToString(ModGlobal.DataStamp));

                                                                    }
                                                                    else
                                                                        shareddata = propinfo.GetValue(lista[idx], null);

                                                                    if ((!(string.IsNullOrEmpty(Convert.ToString(shareddata)))))
                                                                    {
                                                                        myVariableField.Append(shareddata);
                                                                        myVariableField.Append(initial_dataval);
                                                                    }



                                                                }
                                                                catch (Exception ex)
                                                                {
                                                                    shareddata = String.Empty;
                                                                }
                                                            }


                                                            if (myVariableField.Length != 0)
                                                            {

                                                                // For example, the values "A1" and "B2" with
                                                                // delimiter "|" become "A1|B2" once the trailing "|"
                                                                // is removed.
                                                                codeText = myVariableField.ToString().Remove(myVariableField.Length - initial_dataval.Length, initial_dataval.Length);
                                                                codeText = codeText.Replace("∬∬", "");
                                                                codeText = codeText.Replace("--", " ");
                                                            }
                                                            else
                                                            {
                                                                codeText = "";
                                                            }

                                                        }
                                                        else
                                                        {
                                                            var propinfo = type.GetProperty(ltbl.datasourcetext.ToString().Replace(System.Environment.NewLine, string.Empty).Trim());
                                                            try
                                                            {
                                                                if (ltbl.datasourcetext.ToString().ToLower() == "static")
                                                                    shareddata = ltbl.testdata.ToString();
                                                                else if (ltbl.datasourcetext.ToString().ToLower() == "TimeStamp".ToLower())
                                                                {
                                                                    DateTime Date1 = DateTime.Now;
                                                                    shareddata = Date1.ToString(ModGlobal.TimeStamp);

                                                                }
                                                                else if (ltbl.datasourcetext.ToString().ToLower() == "DateStamp".ToLower())
                                                                {
                                                                    DateTime Date1 = DateTime.Now;
                                                                    Date1 = Date1.AddDays(ModGlobal.DateShift);
                                                                    shareddata = Date1.ToString(Convert.ToString(ModGlobal.DataStamp));

                                                                }
                                                                else
                                                                    shareddata = propinfo.GetValue(lista[idx], null);
                                                            }
                                                            catch (Exception ex)
                                                            {
                                                                shareddata = String.Empty;
                                                            }
                                                            // Convert.ToString of a null property value returns
                                                            // an empty string, so such a value draws no symbol.
                                                            codeText = Convert.ToString(shareddata);
                                                        }
                                                    }
                                                    try
                                                    {
                                                        // Only text that is not blank is encoded, so an
                                                        // all-space value draws nothing and no pixel data is
                                                        // made.
                                                        if (!string.IsNullOrWhiteSpace(codeText))
                                                        {
                                                            // Convert.ToInt32 accepts only a whole-number width
                                                            // string. "1.5" throws, and the catch below then
                                                            // omits the symbol.
                                                            int W = Convert.ToInt32(ltbl.imgwidth);
                                                            // H is read from imgwidth as well, so the requested
                                                            // symbol is square and imgheight plays no part in
                                                            // Data Matrix. For example, imgwidth "60" asks for
                                                            // 60 by 60 pixels.
                                                            int H = Convert.ToInt32(ltbl.imgwidth);
                                                            // A zero margin leaves no blank border around the
                                                            // symbol, so the template position is the symbol's
                                                            // edge.
                                                            int M = 0;
                                                            // Format chooses the Data Matrix writer. The QR
                                                            // option class here serves only to carry Height,
                                                            // Width and Margin.
                                                            var barcodeWriter = new BarcodeWriterPixelData
                                                            {
                                                                Format = BarcodeFormat.DATA_MATRIX,
                                                                Options = new ZXing.QrCode.QrCodeEncodingOptions
                                                                {
                                                                    Height = H,
                                                                    Width = W,
                                                                    Margin = M
                                                                }
                                                            };
                                                            // Write encodes codeText into pixel data. Text that
                                                            // the writer cannot encode throws, and the catch
                                                            // below omits the symbol.
                                                            var pixelData = barcodeWriter.Write(codeText);
                                                            // ZXing renders the symbol to a bitmap, and that
                                                            // bitmap is embedded as the image on the page.
                                                            var imageData = iTextSharp.text.Image.GetInstance(pixelData.ToBitmap(), BaseColor.BLACK);


                                                            if (imageData != null)
                                                            {

                                                                if (ltbl.LabelAlign == "1")
                                                                {
                                                                    if (Convert.ToSingle(ltbl.orientation) == 0)
                                                                    {
                                                                        // This uses the same centring arithmetic as the QR
                                                                        // code, based on this image's own width. For
                                                                        // example, a 288 wide page and a 60 wide image give
                                                                        // x = 114.
                                                                        imageData.SetAbsolutePosition((float)(settempwidth / 2 - imageData.Width / 2), tempy);
                                                                    }
                                                                    else if (Convert.ToSingle(ltbl.orientation) == 90)
                                                                    {
                                                                        imageData.SetAbsolutePosition(tempx, (float)(settempheight / 2 - imageData.Width / 2));
                                                                    }
                                                                    else if (Convert.ToSingle(ltbl.orientation) == 180)
                                                                    {
                                                                        imageData.SetAbsolutePosition((float)(settempwidth / 2 - imageData.Width / 2), tempy);
                                                                    }
                                                                    else if (Convert.ToSingle(ltbl.orientation) == 270)
                                                                    {
                                                                        imageData.SetAbsolutePosition(tempx, (float)(settempheight / 2 - imageData.Width / 2));
                                                                    }
                                                                    else
                                                                    {
                                                                        imageData.SetAbsolutePosition(tempx, tempy);
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    // Without LabelAlign "1", the symbol's lower-left
                                                                    // corner goes to the template point.
                                                                    imageData.SetAbsolutePosition(tempx, tempy);
                                                                }

                                                                // Rotation uses the template orientation, and an
                                                                // empty value gives 0. The LabelAlign centring above
                                                                // is the step that needs a numeric orientation.
                                                                imageData.RotationDegrees = ltbl.orientation != "" ? Convert.ToSingle(ltbl.orientation) : 0;
                                                                pdfContentByte.AddImage(imageData);
                                                            }
                                                        }
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                    }
                                                }
                                                else if (ltbl.barcodetype.ToString().ToLower() == "upc-a")
                                                {
                                                    // UPC-A reads a single field only; a delimiter is
                                                    // ignored for this type.
                                                    var barcodeEAN = new BarcodeEAN();

                                                    // The idx loop runs once, for the one receipt in
                                                    // lista. Each pass overwrites shareddata and may set
                                                    // Code.
                                                    for (var idx = 0; idx < lista.Count; idx++)
                                                    {
                                                        // The field name comes from datasourcetext even for
                                                        // keywords. This line is outside the try, so a null
                                                        // datasourcetext ends this receipt's label. For a
                                                        // keyword, GetProperty usually finds nothing, but
                                                        // the keyword branches never use propinfo.
                                                        var propinfo = type.GetProperty(ltbl.datasourcetext.ToString().Replace(System.Environment.NewLine, string.Empty).Trim());
                                                        try
                                                        {
                                                            if (ltbl.datasourcetext.ToString().ToLower() == "static")
                                                                shareddata = ltbl.testdata.ToString();
                                                            else if (ltbl.datasourcetext.ToString().ToLower() == "TimeStamp".ToLower())
                                                            {
                                                                DateTime Date12 = DateTime.Now;
                                                                shareddata = Date12.ToString(ModGlobal.TimeStamp);

                                                            }
                                                            else if (ltbl.datasourcetext.ToString().ToLower() == "DateStamp".ToLower())
                                                            {
                                                                DateTime Date1 = DateTime.Now;
                                                                Date1 = Date1.AddDays(ModGlobal.DateShift);
                                                                shareddata = Date1.ToString(Convert.ToString(ModGlobal.DataStamp));

                                                            }
                                                            else
                                                                shareddata = propinfo.GetValue(lista[idx], null);
                                                        }
                                                        catch (Exception ex)
                                                        {
                                                            // A failed lookup leaves an empty value, and
                                                            // GetUPCDigit is still called with it on the next
                                                            // line.
                                                            shareddata = String.Empty;
                                                        }


                                                        // The value returned by GetUPCDigit is appended
                                                        // before validation. This line is outside any try,
                                                        // so a missing "Digit" key in openWith ends the
                                                        // whole label.
                                                        shareddata = (shareddata != null ? shareddata.ToString() : null) + GetUPCDigit(Convert.ToString(shareddata), openWith);

                                                        // The code is set only when the extended value
                                                        // passes ValidateChecksumDigit or openWith["Digit"]
                                                        // is true. Otherwise Code is left as it was and may
                                                        // draw nothing.
                                                        if (ValidateChecksumDigit(Convert.ToString(shareddata)) == true || openWith["Digit"] == true)
                                                        {

                                                            // The sales-price test trims and lower-cases
                                                            // datasourcetext, so "SalesPrice " qualifies. This
                                                            // formatting happens only after the checksum test
                                                            // has passed.
                                                            if (ltbl.datasourcetext.ToLower().Trim() == "salesprice")
                                                            {

                                                                var d = 0d;
                                                                // TryParse uses the current culture and accepts
                                                                // group separators, so "1,234.5" parses on an en-US
                                                                // machine. shareddata is a non-null string here,
                                                                // because concatenation always returns a string.
                                                                val_DATE = Double.TryParse(shareddata.ToString().Trim(), out d);
                                                                if (val_DATE == true)
                                                                {
                                                                    // A numeric sales price is formatted with two
                                                                    // decimals and the current culture's separators. For
                                                                    // example, 1234.5 becomes "1,234.50" on an en-US
                                                                    // machine.
                                                                    barcodeEAN.Code = Convert.ToDouble(shareddata.ToString()).ToString("N2");
                                                                }
                                                                else
                                                                {
                                                                    // A sales price that does not parse is stored in
                                                                    // Code as the text it already is.
                                                                    barcodeEAN.Code = shareddata != null ? shareddata.ToString() : string.Empty;
                                                                }
                                                            }
                                                            else
                                                            {
                                                                // Any other field stores the value as it stands,
                                                                // with whatever GetUPCDigit appended.
                                                                barcodeEAN.Code = shareddata != null ? shareddata.ToString() : string.Empty;
                                                            }
                                                        }

                                                    }

                                                    barcodeEAN.StartStopText = false;
                                                    // CodeType UPCA makes BarcodeEAN lay out Code as
                                                    // UPC-A when the image is created.
                                                    barcodeEAN.CodeType = BarcodeEAN.UPCA;
                                                    barcodeEAN.Extended = true;
                                                    try
                                                    {
                                                        if (barcodeEAN.Code != null && barcodeEAN.Code != string.Empty)
                                                        {
                                                            // The font is created first and then removed when
                                                            // text is hidden. Unlike Code 128 and Code 39, a
                                                            // font size of 0 does not hide the text here.
                                                            barcodeEAN.Font = BaseFont.CreateFont(BaseFont.HELVETICA, BaseFont.CP1252, false);
                                                            // Size is set before the visibility test, so it
                                                            // matters only when the font survives the check
                                                            // below.
                                                            barcodeEAN.Size = fontsize;

                                                            if (!Convert.ToBoolean(ltbl.barcharvisible))
                                                            {
                                                                barcodeEAN.Font = null;

                                                            }
                                                            else
                                                            {
                                                                // DataCharView 0 puts the text above the bars at a
                                                                // quarter of the font size, using integer division
                                                                // after rounding. For example, font size 8 gives a
                                                                // baseline of -2, and 7 gives -1. Any other value
                                                                // puts the text below the bars at a distance of one
                                                                // font size.
                                                                if (Convert.ToInt32(ltbl.DataCharView) == 0)
                                                                {
                                                                    // Convert.ToInt32 on a float rounds halves to even
                                                                    // before the division. So 8.5 becomes 8 and gives
                                                                    // -2, and 10 gives -2 as well.
                                                                    barcodeEAN.Baseline = Convert.ToSingle(-(Convert.ToInt32(fontsize) / 4));
                                                                }
                                                                else
                                                                {
                                                                    // A positive baseline puts the readable text below
                                                                    // the bars. For example, font size 9 gives a
                                                                    // baseline of 9.
                                                                    barcodeEAN.Baseline = Convert.ToSingle(fontsize);
                                                                }

                                                                // DataCharAlign 0 is left, 1 is centre and 2 is
                                                                // right; anything else is centre. A non-numeric
                                                                // value throws, and the catch omits the barcode.
                                                                switch (Convert.ToInt32(ltbl.DataCharAlign))
                                                                {
                                                                    case 0:
                                                                        barcodeEAN.TextAlignment = Element.ALIGN_LEFT;

                                                                        break;
                                                                    case 1:

                                                                        barcodeEAN.TextAlignment = Element.ALIGN_CENTER;
                                                                        break;
                                                                    case 2:
                                                                        barcodeEAN.TextAlignment = Element.ALIGN_RIGHT;
                                                                        break;
                                                                    default:
                                                                        // Values other than 0, 1 and 2, such as 5, fall back
                                                                        // to centred text.
                                                                        barcodeEAN.TextAlignment = Element.ALIGN_CENTER;
                                                                        break;
                                                                }



                                                            }

                                                            // The raw template width sets the narrowest bar
                                                            // width, as for Code 128.
                                                            barcodeEAN.X = Convert.ToSingle(ltbl.imgwidth);

                                                            var image24 = barcodeEAN.CreateImageWithBarcode(pdfContentByte, Color.BLACK, Color.BLACK);
                                                            // The UPC image is stretched only in height, to
                                                            // imgheight in page units. For example, an imgheight
                                                            // of 0.5 gives bars about 48 high.
                                                            image24.ScaleAbsolute(image24.Width, (float)imgheight);


                                                            // Centring for UPC-A uses the same orientation tests
                                                            // as Code 128. An empty orientation throws here, and
                                                            // the catch omits the barcode.
                                                            if (ltbl.LabelAlign == "1")
                                                            {
                                                                if (Convert.ToSingle(ltbl.orientation) == 0)
                                                                {
                                                                    image24.SetAbsolutePosition((float)(settempwidth / 2 - image24.Width / 2), tempy);
                                                                }
                                                                else if (Convert.ToSingle(ltbl.orientation) == 90)
                                                                {
                                                                    image24.SetAbsolutePosition(tempx, (float)(settempheight / 2 - image24.Width / 2));
                                                                }
                                                                else if (Convert.ToSingle(ltbl.orientation) == 180)
                                                                {
                                                                    image24.SetAbsolutePosition((float)(settempwidth / 2 - image24.Width / 2), tempy);
                                                                }
                                                                else if (Convert.ToSingle(ltbl.orientation) == 270)
                                                                {
                                                                    image24.SetAbsolutePosition(tempx, (float)(settempheight / 2 - image24.Width / 2));
                                                                }
                                                                else
                                                                {
                                                                    image24.SetAbsolutePosition(tempx, tempy);
                                                                }
                                                            }
                                                            else
                                                            {
                                                                image24.SetAbsolutePosition(tempx, tempy);
                                                            }

                                                            image24.RotationDegrees = ltbl.orientation != "" ? Convert.ToSingle(ltbl.orientation) : 0;
                                                            pdfContentByte.AddImage(image24);
                                                        }
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                    }
                                                }
                                                else if (ltbl.barcodetype.ToString().ToLower() == "code39")
                                                {
                                                    // A new Barcode39 is made for each element, with
                                                    // centred readable text as for Code 128.
                                                    var barcode39 = new Barcode39();
                                                    barcode39.TextAlignment = Element.ALIGN_CENTER;

                                                    for (var idx = 0; idx < lista.Count; idx++)
                                                    {
                                                        string strvalue1 = string.Empty;
                                                        var myVariableField = new StringBuilder();
                                                        if (!string.IsNullOrEmpty(ltbl.delimiter))
                                                        {
                                                            extactdatasourcetext = new List<string>();
                                                            var intdata = 0;
                                                            string initial_dataval = ltbl.delimiter;
                                                            string final_desc = ltbl.datasource.Replace(ltbl.delimiter, "~");
                                                            extactdatasourcetext = final_desc.Split('~').ToList();
                                                            // Tokens in a Code 39 list are resolved in order.
                                                            // Failures and empty values add nothing, so the
                                                            // joined code holds only fields that have a value.
                                                            foreach (var sp in extactdatasourcetext)
                                                            {

                                                                // Field lists for Code 39 follow the same token
                                                                // rules as for Code 128.
                                                                var propinfo = type.GetProperty(sp.ToString().Replace(System.Environment.NewLine, string.Empty).Trim());
                                                                try
                                                                {
                                                                    if (sp.ToString().ToLower() == "static")
                                                                        shareddata = ltbl.testdata.ToString();
                                                                    else if (sp.ToString().ToLower() == "Static1".ToLower())
                                                                    {
                                                                        UDFData = ltbl.datasourcetext.Replace(ltbl.delimiter, "~");
                                                                        var myList = UDFData.Split('~').ToList();
                                                                        var i = 0;
                                                                        foreach (var sp1 in myList)
                                                                        {
                                                                            var word = sp1.Split('∬');

                                                                            if (word.Length > 1)
                                                                            {
                                                                                if (i == intdata)
                                                                                {

                                                                                    shareddata = word[1];
                                                                                    intdata++;
                                                                                    break;
                                                                                }
                                                                                else
                                                                                {
                                                                                    i++;
                                                                                }
                                                                            }



                                                                        }
                                                                    }
                                                                    else if (sp.ToString().ToLower() == "TimeStamp".ToLower())
                                                                    {
                                                                        DateTime Date12 = DateTime.Now;
                                                                        shareddata = Date12.ToString(ModGlobal.TimeStamp);

                                                                    }
                                                                    else if (sp.ToString().ToLower() == "DateStamp".ToLower())
                                                                    {
                                                                        DateTime Date1 = DateTime.Now;
                                                                        Date1 = Date1.AddDays(ModGlobal.DateShift);
                                                                        shareddata = Date1.ToString(Convert.ToString(ModGlobal.DataStamp));

                                                                    }
                                                                    else
                                                                        shareddata = propinfo.GetValue(lista[idx], null);



                                                                }
                                                                catch (Exception ex)
                                                                {
                                                                    shareddata = String.Empty;
                                                                }
                                                                if ((!(string.IsNullOrEmpty(Convert.ToString(shareddata)))))
                                                                {
                                                                    myVariableField.Append(shareddata);
                                                                    myVariableField.Append(initial_dataval);
                                                                }


                                                            }
                                                            if (myVariableField.Length != 0)
                                                            {

                                                                shareddata = myVariableField.ToString().Remove(myVariableField.Length - ltbl.delimiter.Length, ltbl.delimiter.Length);
                                                                shareddata = shareddata.ToString().Replace("∬∬", "");
                                                                shareddata = shareddata.ToString().Replace("--", " ");
                                                            }
                                                            else
                                                            {
                                                                strvalue1 = "";
                                                            }


                                                        }
                                                        else
                                                        {
                                                            var propinfo = type.GetProperty(ltbl.datasourcetext.ToString().Replace(System.Environment.NewLine, string.Empty).Trim());
                                                            try
                                                            {
                                                                if (ltbl.datasourcetext.ToString().ToLower() == "static")
                                                                    shareddata = ltbl.testdata.ToString();
                                                                else if (ltbl.datasourcetext.ToString().ToLower() == "TimeStamp".ToLower())
                                                                {
                                                                    DateTime Date1 = DateTime.Now;
                                                                    shareddata = Date1.ToString(ModGlobal.TimeStamp);

                                                                }
                                                                else if (ltbl.datasourcetext.ToString().ToLower() == "DateStamp".ToLower())
                                                                {
                                                                    DateTime Date1 = DateTime.Now;
                                                                    Date1 = Date1.AddDays(ModGlobal.DateShift);
                                                                    shareddata = Date1.ToString(Convert.ToString(ModGlobal.DataStamp));

                                                                }
                                                                else
                                                                    shareddata = propinfo.GetValue(lista[idx], null);
                                                            }
                                                            catch (Exception ex)
                                                            {
                                                                shareddata = String.Empty;
                                                            }
                                                        }

                                                        // Sales price formatting is applied after either
                                                        // path, including a joined field list. The check
                                                        // uses datasourcetext, not the list. For example,
                                                        // 12.5 becomes "12.50".
                                                        if (ltbl.datasourcetext.ToLower() == "salesprice" && shareddata != null)
                                                        {

                                                            var d = 0d;
                                                            // TryParse here works on the untrimmed value. The
                                                            // default number style allows leading and trailing
                                                            // white space anyway, so " 12.5 " still parses.
                                                            val_DATE = Double.TryParse(shareddata.ToString(), out d);
                                                            if (val_DATE == true)
                                                            {
                                                                barcode39.Code = Convert.ToDouble(shareddata.ToString()).ToString("N2");
                                                            }
                                                            else
                                                            {
                                                                barcode39.Code = shareddata != null ? shareddata.ToString() : string.Empty;
                                                            }
                                                        }
                                                        else
                                                        {
                                                            // Every other value is stored as text. A null value
                                                            // gives an empty code, which the test below skips.
                                                            barcode39.Code = shareddata != null ? shareddata.ToString() : string.Empty;
                                                        }

                                                    }
                                                    // StartStopText false keeps the '*' start and stop
                                                    // characters out of the readable text line.
                                                    barcode39.StartStopText = false;
                                                    // Extended Code 39 encodes full ASCII, so lower case
                                                    // and punctuation from receipt fields can be
                                                    // encoded.
                                                    barcode39.Extended = true;
                                                    try
                                                    {
                                                        if (barcode39.Code != null && barcode39.Code != string.Empty)
                                                        {
                                                            // The text is hidden under the same rules as Code
                                                            // 128: a font size of 0, or a barcharvisible that is
                                                            // not "True".
                                                            if (fontsize == 0 || !Convert.ToBoolean(ltbl.barcharvisible))
                                                            {

                                                                // Removing the font hides the readable line
                                                                // completely. Bar width and height are not affected.
                                                                barcode39.Font = null;
                                                            }
                                                            else
                                                            {
                                                                barcode39.Font = BaseFont.CreateFont(BaseFont.HELVETICA, BaseFont.CP1252, false);

                                                                barcode39.Size = fontsize;
                                                                barcode39.Baseline = fontsize;
                                                            }

                                                            // As for Code 128, the raw imgwidth is the narrowest
                                                            // bar width, so the total width grows with the code
                                                            // length.
                                                            barcode39.X = Convert.ToSingle(ltbl.imgwidth);
                                                            var image18 = barcode39.CreateImageWithBarcode(pdfContentByte, Color.BLACK, Color.BLACK);
                                                            // The bar height is forced to imgheight in page
                                                            // units. For example, an imgheight of 0.25 gives
                                                            // bars about 24 high.
                                                            image18.ScaleAbsolute(image18.Width, (float)imgheight);



                                                            // Code 39 uses the same LabelAlign centring as the
                                                            // other linear barcodes, with its own image width.
                                                            if (ltbl.LabelAlign == "1")
                                                            {
                                                                if (Convert.ToSingle(ltbl.orientation) == 0)
                                                                {
                                                                    image18.SetAbsolutePosition((float)(settempwidth / 2 - image18.Width / 2), tempy);
                                                                }
                                                                else if (Convert.ToSingle(ltbl.orientation) == 90)
                                                                {
                                                                    image18.SetAbsolutePosition(tempx, (float)(settempheight / 2 - image18.Width / 2));
                                                                }
                                                                else if (Convert.ToSingle(ltbl.orientation) == 180)
                                                                {
                                                                    image18.SetAbsolutePosition((float)(settempwidth / 2 - image18.Width / 2), tempy);
                                                                }
                                                                else if (Convert.ToSingle(ltbl.orientation) == 270)
                                                                {
                                                                    image18.SetAbsolutePosition(tempx, (float)(settempheight / 2 - image18.Width / 2));
                                                                }
                                                                else
                                                                {
                                                                    image18.SetAbsolutePosition(tempx, tempy);
                                                                }
                                                            }
                                                            else
                                                            {
                                                                image18.SetAbsolutePosition(tempx, tempy);
                                                            }

                                                            image18.RotationDegrees = ltbl.orientation != "" ? Convert.ToSingle(ltbl.orientation) : 0;

                                                            // The Code 39 image is added last. A failure
                                                            // anywhere in this block is swallowed, and only this
                                                            // barcode is missing.
                                                            pdfContentByte.AddImage(image18);

                                                        }
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                    }


                                                }
                                            }
                                            else
                                            {
                                                // newbreakline and newchknewline start false for
                                                // each text element. They are set inside the idx
                                                // loop before the branch choice reads them.
                                                bool newbreakline = false;
                                                bool newchknewline = false;
                                                // fonttype holds a FontFactory font name. The
                                                // standard names chosen below need no font
                                                // registration.
                                                string fonttype = "Helvetica";
                                                string fontTypeValue = ltbl.FontType;
                                                // A null FontType is treated as "0", which maps to
                                                // Helvetica, the same font as the default case.
                                                if (fontTypeValue == null)
                                                {
                                                    fontTypeValue = "0";
                                                }
                                                BaseColor fontColor = BaseColor.BLACK;
                                                string fontColorValue = ltbl.FontColor;
                                                // A null FontColor is treated as "0", which maps to
                                                // black, the same colour as the default case.
                                                if (fontColorValue == null)
                                                {
                                                    fontColorValue = "0";
                                                }

                                                // FontType codes 0 to 13 map to the fourteen
                                                // standard PDF font names understood by FontFactory,
                                                // so no font file is needed. Null or unknown codes
                                                // fall back to Helvetica.
                                                switch (fontTypeValue)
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


                                                // Colour codes are compared as exact strings, so
                                                // "01" or " 1" fall to the default black.
                                                switch (fontColorValue)
                                                {

                                                    case "0":
                                                        fontColor = BaseColor.BLACK;
                                                        break;
                                                    case "1":
                                                        fontColor = BaseColor.GREEN;
                                                        break;
                                                    case "2":
                                                        fontColor = BaseColor.WHITE;
                                                        break;
                                                    case "3":
                                                        fontColor = BaseColor.MAGENTA;
                                                        break;
                                                    case "4":
                                                        fontColor = BaseColor.PINK;
                                                        break;
                                                    case "5":
                                                        fontColor = BaseColor.GRAY;
                                                        break;
                                                    case "6":
                                                        fontColor = BaseColor.BLUE;
                                                        break;
                                                    case "7":
                                                        fontColor = BaseColor.CYAN;
                                                        break;
                                                    case "8":
                                                        fontColor = BaseColor.DARK_GRAY;
                                                        break;
                                                    case "9":
                                                        fontColor = BaseColor.LIGHT_GRAY;
                                                        break;
                                                    case "10":
                                                        fontColor = BaseColor.ORANGE;
                                                        break;
                                                    case "11":
                                                        fontColor = BaseColor.RED;
                                                        break;
                                                    case "12":
                                                        fontColor = BaseColor.YELLOW;
                                                        break;

                                                    default:
                                                        fontColor = BaseColor.BLACK;
                                                        break;
                                                }




                                                // The fill colour is set before the text block so it
                                                // applies to every line of this element. Colour
                                                // codes 0 to 12 map to the listed BaseColor values,
                                                // and null or unknown codes give black.
                                                pdfContentByte.SetColorFill(fontColor);
                                                // BeginText opens a text object that EndText closes
                                                // after all lines. An exception in between skips
                                                // EndText, and the catch then ends this receipt's
                                                // label anyway.
                                                pdfContentByte.BeginText();
                                                // fontsize comes from the template and is 0 when the
                                                // template leaves it empty. The same size is used
                                                // for every line of this element.
                                                pdfContentByte.SetFontAndSize(FontFactory.GetFont(fonttype).BaseFont, fontsize);
                                                // Every draw below uses ShowTextAligned, which sets
                                                // its own position for each call. This matrix
                                                // therefore only sets the starting state of the text
                                                // object.
                                                pdfContentByte.SetTextMatrix(tempx, tempy);
                                                for (var idx = 0; idx < lista.Count; idx++)
                                                {
                                                    string strvalue1 = string.Empty;
                                                    var myVariableField = new StringBuilder();
                                                    if (!string.IsNullOrEmpty(ltbl.delimiter))
                                                    {
                                                        extactdatasourcetext = new List<string>();
                                                        var intdata = 0;
                                                        string initial_dataval = ltbl.delimiter;
                                                        // As for barcodes, the text field list is read from
                                                        // datasource and split on '~' after the delimiter
                                                        // has been replaced.
                                                        string final_desc = ltbl.datasource.Replace(ltbl.delimiter, "~");
                                                        extactdatasourcetext = final_desc.Split('~').ToList();
                                                        foreach (var sp in extactdatasourcetext)
                                                        {
                                                            // Field lists for text follow the same token rules
                                                            // as for barcodes. The trailing delimiter is
                                                            // removed, "∬∬" is dropped and "--" becomes a space.
                                                            var propinfo = type.GetProperty(sp.ToString().Replace(System.Environment.NewLine, string.Empty).Trim());
                                                            try
                                                            {
                                                                if (sp.ToString().ToLower() == "static")
                                                                    shareddata = ltbl.testdata.ToString();
                                                                else if (sp.ToString().ToLower() == "Static1".ToLower())
                                                                {
                                                                    UDFData = ltbl.datasourcetext.Replace(ltbl.delimiter, "~");
                                                                    var myList = UDFData.Split('~').ToList();
                                                                    var i = 0;
                                                                    foreach (var sp1 in myList)
                                                                    {
                                                                        var word = sp1.Split('∬');

                                                                        if (word.Length > 1)
                                                                        {
                                                                            if (i == intdata)
                                                                            {

                                                                                // Static1 in text counts the same way as in
                                                                                // barcodes: the n-th Static1 token takes the n-th
                                                                                // '∬' entry.
                                                                                shareddata = word[1];
                                                                                intdata++;
                                                                                break;
                                                                            }
                                                                            else
                                                                            {
                                                                                i++;
                                                                            }
                                                                        }



                                                                    }
                                                                }
                                                                else if (sp.ToString().ToLower() == "TimeStamp".ToLower())
                                                                {
                                                                    DateTime Date1 = DateTime.Now;
                                                                    shareddata = Date1.ToString(ModGlobal.TimeStamp);

                                                                }
                                                                else if (sp.ToString().ToLower() == "DateStamp".ToLower())
                                                                {
                                                                    DateTime Date1 = DateTime.Now;
                                                                    Date1 = Date1.AddDays(ModGlobal.DateShift);
                                                                    shareddata = Date1.ToString(Convert.ToString(ModGlobal.DataStamp));

                                                                }
                                                                else
                                                                    shareddata = propinfo.GetValue(lista[idx], null);



                                                            }
                                                            catch (Exception ex)
                                                            {
                                                                shareddata = String.Empty;
                                                            }

                                                            if ((!(string.IsNullOrEmpty(Convert.ToString(shareddata)))))
                                                            {
                                                                myVariableField.Append(shareddata);
                                                                myVariableField.Append(initial_dataval);
                                                            }


                                                        }
                                                        if (myVariableField.Length != 0)
                                                        {

                                                            // Removing the trailing delimiter by its length
                                                            // turns "a, c, " into "a, c" for the delimiter ", ".
                                                            shareddata = myVariableField.ToString().Remove(myVariableField.Length - ltbl.delimiter.Length, ltbl.delimiter.Length);
                                                            shareddata = shareddata.ToString().Replace("∬∬", "");
                                                            shareddata = shareddata.ToString().Replace("--", " ");
                                                        }
                                                        else
                                                        {
                                                            strvalue1 = "";
                                                        }

                                                    }
                                                    else
                                                    {

                                                        // The single-field text lookup is outside the try,
                                                        // so a null datasourcetext ends this receipt's
                                                        // label, as for barcodes.
                                                        var propinfo = type.GetProperty(ltbl.datasourcetext.ToString().Replace(System.Environment.NewLine, string.Empty).Trim());
                                                        try
                                                        {
                                                            if (ltbl.datasourcetext.ToString().ToLower() == "static")
                                                                shareddata = ltbl.testdata.ToString();
                                                            else if (ltbl.datasourcetext.ToString().ToLower() == "TimeStamp".ToLower())
                                                            {
                                                                DateTime Date1 = DateTime.Now;
                                                                shareddata = Date1.ToString(ModGlobal.TimeStamp);

                                                            }
                                                            else if (ltbl.datasourcetext.ToString().ToLower() == "DateStamp".ToLower())
                                                            {
                                                                DateTime Date1 = DateTime.Now;
                                                                Date1 = Date1.AddDays(ModGlobal.DateShift);
                                                                shareddata = Date1.ToString(Convert.ToString(ModGlobal.DataStamp));

                                                            }
                                                            else if (ltbl.datasourcetext.ToLower() == "salesprice")
                                                            {

                                                                // The salesprice case reads the property exactly
                                                                // like the default case, so text gets no "N2"
                                                                // formatting, unlike the Code 39 and UPC-A barcodes.
                                                                shareddata = propinfo.GetValue(lista[idx], null);

                                                            }
                                                            else
                                                                shareddata = propinfo.GetValue(lista[idx], null);
                                                        }


                                                        catch (Exception ex)
                                                        {
                                                            shareddata = String.Empty;
                                                        }
                                                    }

                                                    // Explicit line breaks apply only when three things
                                                    // hold together. The field's datasource or
                                                    // datasourcetext must contain "desc" in any case.
                                                    // The LineBreakEnable setting must be "1". The value
                                                    // itself must contain '\n'. A positive wordwrap
                                                    // still takes precedence over all of this.
                                                    if (ltbl.datasource.ToString().ToLower().Contains("desc") || ltbl.datasourcetext.ToString().ToLower().Contains("desc"))
                                                    {
                                                        // ToString on datasource and datasourcetext throws
                                                        // if either is null, even for a single-field element
                                                        // that never reads datasource, and that ends this
                                                        // receipt's label.
                                                        newbreakline = true;
                                                    }
                                                    // LineBreakEnable is read for every text element on
                                                    // every pass. Only the exact text "1" turns explicit
                                                    // line breaks on.
                                                    if (qbconfiguration.GetLabelConfigSettings("LineBreakEnable").ToString() == "1")
                                                    {
                                                        newchknewline = true;
                                                    }


                                                    // After this, shareddata is never null, so the
                                                    // ToString calls in every branch below cannot fail
                                                    // on a missing value. A property that returned null
                                                    // prints as nothing.
                                                    if (shareddata == null)
                                                    {
                                                        shareddata = "";
                                                    }

                                                    // Exactly one of four branches draws the text,
                                                    // tested in this order: a positive wordwrap, then
                                                    // explicit line breaks, then a positive orientation,
                                                    // and only otherwise a single unwrapped line.
                                                    // wordwrap must hold a whole number or be null,
                                                    // where null reads as 0. An empty string throws a
                                                    // FormatException that ends the whole label through
                                                    // the outer catch, and no print image is made for
                                                    // this receipt.
                                                    if (Convert.ToInt32(ltbl.wordwrap) > 0 && shareddata != null)
                                                    {
                                                        // WordWrap receives the value, the wrap width and
                                                        // the font size. The split below expects its lines
                                                        // to come back joined by "\r\n".
                                                        var senddata = WordWrap(shareddata.ToString(), Convert.ToInt32(ltbl.wordwrap), fontsize);

                                                        string splitsecword = string.Empty;
                                                        // The wrapped sample text in ltbl.testdata is
                                                        // measured, not the real value. So the centring
                                                        // below follows the sample's width even when the
                                                        // printed value is longer or shorter. A null
                                                        // testdata throws here and abandons the label.
                                                        splitsecword = WordWrap(ltbl.testdata.ToString(), Convert.ToInt32(ltbl.wordwrap), fontsize);
                                                        string[] delimiters1 = new string[] { "\r\n" };
                                                        // WordWrap's result is split on "\r\n" only. A lone
                                                        // '\n' inside a line stays in that line.
                                                        var thirdline = senddata.Split(delimiters1, StringSplitOptions.None);
                                                        // Only the angles 30, 60, 90, 180, 270, 45, 0 and
                                                        // 360 are handled in this branch. Any other
                                                        // orientation draws nothing for this element.
                                                        // Convert.ToSingle needs a numeric orientation; an
                                                        // empty one throws and abandons the label.
                                                        if (Convert.ToSingle(ltbl.orientation) == 30)
                                                        {
                                                            // TestX and SplitTemp restart at 0 for this element,
                                                            // so no offset carries over from an earlier element.
                                                            TestX = 0;
                                                            SplitTemp = 0;
                                                            foreach (var lineRow in thirdline)
                                                            {

                                                                // Blank lines are not drawn but still advance the
                                                                // offsets, so each blank line leaves a gap of one
                                                                // step.
                                                                if (!string.IsNullOrWhiteSpace(lineRow))
                                                                {
                                                                    // textAlign is passed straight through as the
                                                                    // iTextSharp alignment constant: 0 left, 1 centre, 2
                                                                    // right. A blank value and the value 3 both become 0
                                                                    // here, because 3 means centring on the page, which
                                                                    // this line does not do. The same rule holds for
                                                                    // every ShowTextAligned call built this way below.
                                                                    pdfContentByte.ShowTextAligned(!string.IsNullOrWhiteSpace(ltbl.textAlign) && Convert.ToInt16(ltbl.textAlign) != 3 ? Convert.ToInt16(ltbl.textAlign) : 0, lineRow, (tempx + TestX), (tempy - SplitTemp), ltbl.orientation != "" ? Convert.ToSingle(ltbl.orientation) : 0);

                                                                }
                                                                // At 30 degrees each later line is offset by a fixed
                                                                // 5 to the right and 8 down, whatever the font size.
                                                                // For example, the third line is drawn at (tempx +
                                                                // 10, tempy - 16).
                                                                TestX = TestX + 5;
                                                                // The steps are added after every line, drawn or
                                                                // not, so the n-th line is always n - 1 steps from
                                                                // the start.
                                                                SplitTemp = SplitTemp + 8;
                                                            }


                                                        }
                                                        else if (Convert.ToSingle(ltbl.orientation) == 60)
                                                        {
                                                            // At 60 degrees the layout starts again from the
                                                            // template point, with its own fixed steps.
                                                            TestX = 0;
                                                            SplitTemp = 0;
                                                            foreach (var lineRow in thirdline)
                                                            {
                                                                if (!string.IsNullOrWhiteSpace(lineRow))
                                                                {
                                                                    pdfContentByte.ShowTextAligned(!string.IsNullOrWhiteSpace(ltbl.textAlign) && Convert.ToInt16(ltbl.textAlign) != 3 ? Convert.ToInt16(ltbl.textAlign) : 0, lineRow, (tempx + TestX), (tempy - SplitTemp), ltbl.orientation != "" ? Convert.ToSingle(ltbl.orientation) : 0);

                                                                }
                                                                // At 60 degrees each later line steps a fixed 8 to
                                                                // the right and 6 down. For example, the third line
                                                                // lands at (tempx + 16, tempy - 12).
                                                                TestX = TestX + 8;
                                                                SplitTemp = SplitTemp + 6;
                                                            }


                                                        }
                                                        else if (Convert.ToSingle(ltbl.orientation) == 90)
                                                        {
                                                            // At 90 degrees the lines become columns. The first
                                                            // column sits one font size to the right of tempx,
                                                            // and each later column moves right by another font
                                                            // size. For example, at font size 10 the columns are
                                                            // at tempx + 10, + 20, + 30. Convert.ToInt16 accepts
                                                            // only a whole-number fontsize string here; "8.5"
                                                            // throws and abandons the label.
                                                            TestX = Convert.ToInt16(ltbl.fontsize);
                                                            SplitTemp = 0;
                                                            // Without a textAlign value, neither centring block
                                                            // here runs, and only the default block further down
                                                            // draws.
                                                            if (!string.IsNullOrWhiteSpace(ltbl.textAlign))
                                                            {
                                                                // textAlign 3 centres every column on the middle of
                                                                // the page height and ignores the template y
                                                                // position.
                                                                if (Convert.ToInt16(ltbl.textAlign) == 3)
                                                                {
                                                                    foreach (var lineRow in thirdline)
                                                                    {

                                                                        if (!string.IsNullOrWhiteSpace(lineRow))
                                                                        {
                                                                            // ALIGN_CENTER at 90 degrees centres each column
                                                                            // along the page height, so every column's middle
                                                                            // sits at half the page height. For example, a 192
                                                                            // high page puts them at y = 96.
                                                                            pdfContentByte.ShowTextAligned((Element.ALIGN_CENTER), lineRow, (tempx + TestX), (settempheight / 2), 90f);
                                                                        }
                                                                        // Columns advance by the whole-number font size. A
                                                                        // fontsize that is not a whole number throws here.
                                                                        TestX = TestX + Convert.ToInt32(ltbl.fontsize);

                                                                        SplitTemp = SplitTemp + 0;

                                                                    }
                                                                }
                                                                else if (!string.IsNullOrWhiteSpace(ltbl.LabelAlign) && Convert.ToInt16(ltbl.LabelAlign) == 1)
                                                                {

                                                                    // The sample text is measured with GDI+ in bold
                                                                    // Arial at the template font size, through a screen
                                                                    // Graphics. The result therefore follows the
                                                                    // screen's DPI. Each column starts half that width
                                                                    // below the page-height centre, so the sample as a
                                                                    // whole is centred.
                                                                    System.Windows.Forms.Form form = new Form();
                                                                    // CreateGraphics on a form that is never shown still
                                                                    // creates its window handle. The graphics, font and
                                                                    // form are disposed right after the single
                                                                    // measurement.
                                                                    System.Drawing.Graphics gra = form.CreateGraphics();
                                                                    Font newFont = new Font("Arial", fontsize, FontStyle.Bold);
                                                                    // ToSize truncates the measured SizeF, so a width of
                                                                    // 60.9 becomes 60.
                                                                    Size EditSize = gra.MeasureString(splitsecword.ToString(), newFont).ToSize();
                                                                    newFont.Dispose();
                                                                    gra.Dispose();
                                                                    form.Dispose();
                                                                    // EditSize.Width / 2 divides two integers before the
                                                                    // result becomes a float, so a width of 61 gives 30,
                                                                    // not 30.5.
                                                                    float newwidth = EditSize.Width / 2;
                                                                    newwidth = (settempheight / 2) - newwidth;

                                                                    foreach (var lineRow in thirdline)
                                                                    {

                                                                        if (!string.IsNullOrWhiteSpace(lineRow))
                                                                        {

                                                                            // ALIGN_LEFT starts each column at the computed
                                                                            // point. The columns begin together, and longer
                                                                            // lines reach further up the page.
                                                                            pdfContentByte.ShowTextAligned((Element.ALIGN_LEFT), lineRow, (tempx + TestX), newwidth, 90f);
                                                                        }
                                                                        TestX = TestX + Convert.ToInt32(ltbl.fontsize);

                                                                        SplitTemp = SplitTemp + 0;
                                                                    }




                                                                }
                                                            }
                                                            // These three blocks never overlap. The first needs
                                                            // textAlign 3 or LabelAlign 1, this one needs
                                                            // LabelAlign 0 with textAlign 1, and the last
                                                            // excludes all of those. textAlign 1 combined with
                                                            // any LabelAlign other than 0 or 1 draws nothing.
                                                            if (!string.IsNullOrWhiteSpace(ltbl.textAlign) && !string.IsNullOrWhiteSpace(ltbl.LabelAlign) && Convert.ToInt16(ltbl.LabelAlign) == 0 && Convert.ToInt16(ltbl.textAlign) == 1)
                                                            {

                                                                System.Windows.Forms.Form form = new Form();
                                                                System.Drawing.Graphics gra = form.CreateGraphics();
                                                                Font newFont = new Font("Arial", fontsize, FontStyle.Bold);
                                                                Size EditSize = gra.MeasureString(splitsecword.ToString(), newFont).ToSize();
                                                                newFont.Dispose();
                                                                gra.Dispose();
                                                                form.Dispose();
                                                                float newwidth = EditSize.Width / 2;
                                                                // The centre point sits half the sample's measured
                                                                // width above tempy, so the sample starts at tempy.
                                                                // For example, a sample 60 wide and tempy 100 give a
                                                                // centre of 130.
                                                                newwidth = tempy + newwidth;


                                                                foreach (var lineRow in thirdline)
                                                                {

                                                                    if (!string.IsNullOrWhiteSpace(lineRow))
                                                                    {

                                                                        // ALIGN_CENTER at 90 degrees puts each column's
                                                                        // middle at newwidth, so every column shares the
                                                                        // same middle point.
                                                                        pdfContentByte.ShowTextAligned((Element.ALIGN_CENTER), lineRow, (tempx + TestX), newwidth, 90f);
                                                                    }
                                                                    TestX = TestX + Convert.ToInt32(ltbl.fontsize);

                                                                    SplitTemp = SplitTemp + 0;
                                                                }
                                                            }

                                                            // The default path for 90 degrees adds SplitTemp to
                                                            // y instead of subtracting it. SplitTemp stays 0 at
                                                            // this angle, so every column starts at the same y.
                                                            if (string.IsNullOrWhiteSpace(ltbl.textAlign) || (Convert.ToInt16(ltbl.textAlign) != 3 && (string.IsNullOrWhiteSpace(ltbl.LabelAlign) || Convert.ToInt16(ltbl.LabelAlign) != 1) && Convert.ToInt16(ltbl.textAlign) != 1))
                                                            {
                                                                // The default block draws when textAlign is blank,
                                                                // or when textAlign is neither 1 nor 3 and
                                                                // LabelAlign is not 1.
                                                                foreach (var lineRow in thirdline)
                                                                {
                                                                    if (!string.IsNullOrWhiteSpace(lineRow))
                                                                    {
                                                                        pdfContentByte.ShowTextAligned(!string.IsNullOrWhiteSpace(ltbl.textAlign) && Convert.ToInt16(ltbl.textAlign) != 3 ? Convert.ToInt16(ltbl.textAlign) : 0, lineRow, (tempx + TestX), (tempy + SplitTemp), ltbl.orientation != "" ? Convert.ToSingle(ltbl.orientation) : 0);

                                                                    }
                                                                    // Each default column moves right by the
                                                                    // whole-number font size. For example, at font size
                                                                    // 12 the columns sit at tempx + 12, + 24 and + 36.
                                                                    TestX = TestX + Convert.ToInt32(ltbl.fontsize);

                                                                    SplitTemp = SplitTemp + 0;

                                                                }

                                                            }


                                                        }
                                                        else if (Convert.ToSingle(ltbl.orientation) == 180)
                                                        {
                                                            // At 180 degrees x starts 2 units to the left of
                                                            // tempx and never moves, while each line steps down
                                                            // by one font size.
                                                            TestX = -2;
                                                            SplitTemp = 0;
                                                            if (!string.IsNullOrWhiteSpace(ltbl.textAlign))
                                                            {
                                                                if (Convert.ToInt16(ltbl.textAlign) == 3)
                                                                {
                                                                    foreach (var lineRow in thirdline)
                                                                    {

                                                                        if (!string.IsNullOrWhiteSpace(lineRow))
                                                                        {
                                                                            // textAlign 3 centres each upside-down line on the
                                                                            // page width and ignores the template x position.
                                                                            pdfContentByte.ShowTextAligned((Element.ALIGN_CENTER), lineRow, (settempwidth / 2), (tempy - SplitTemp), 180f);
                                                                        }
                                                                        TestX = TestX + 0;

                                                                        // Lines step down by the whole-number font size. At
                                                                        // size 10 they sit at tempy, tempy - 10 and tempy -
                                                                        // 20.
                                                                        SplitTemp = SplitTemp + Convert.ToInt32(ltbl.fontsize);

                                                                    }
                                                                }
                                                                else if (!string.IsNullOrWhiteSpace(ltbl.LabelAlign) && Convert.ToInt16(ltbl.LabelAlign) == 1)
                                                                {

                                                                    System.Windows.Forms.Form form = new Form();
                                                                    System.Drawing.Graphics gra = form.CreateGraphics();
                                                                    Font newFont = new Font("Arial", fontsize, FontStyle.Bold);
                                                                    Size EditSize = gra.MeasureString(splitsecword.ToString(), newFont).ToSize();
                                                                    newFont.Dispose();
                                                                    gra.Dispose();
                                                                    form.Dispose();
                                                                    float newwidth = EditSize.Width / 2;
                                                                    // Upside-down text runs leftward from its anchor. So
                                                                    // the anchor is placed half the sample's width to
                                                                    // the right of the page centre, which centres the
                                                                    // sample on the page.
                                                                    newwidth = (settempwidth / 2) + newwidth;
                                                                    foreach (var lineRow in thirdline)
                                                                    {

                                                                        if (!string.IsNullOrWhiteSpace(lineRow))
                                                                        {

                                                                            // ALIGN_LEFT at 180 degrees makes each line run
                                                                            // leftward from newwidth, so all lines start at the
                                                                            // same point on the right.
                                                                            pdfContentByte.ShowTextAligned((Element.ALIGN_LEFT), lineRow, newwidth, (tempy - SplitTemp), 180f);
                                                                        }
                                                                        TestX = TestX + 0;

                                                                        SplitTemp = SplitTemp + Convert.ToInt32(ltbl.fontsize);

                                                                    }




                                                                }
                                                            }
                                                            // The reversal happens after the two centring blocks
                                                            // above have already drawn. Only the LabelAlign 0 /
                                                            // textAlign 1 block and the default block draw their
                                                            // lines in reverse order. With the text turned 180
                                                            // degrees, reverse order puts the first line at the
                                                            // top when the label is read upside down.
                                                            System.Array.Reverse(thirdline);
                                                            if (!string.IsNullOrWhiteSpace(ltbl.textAlign) && !string.IsNullOrWhiteSpace(ltbl.LabelAlign) && Convert.ToInt16(ltbl.LabelAlign) == 0 && Convert.ToInt16(ltbl.textAlign) == 1)
                                                            {

                                                                System.Windows.Forms.Form form = new Form();
                                                                System.Drawing.Graphics gra = form.CreateGraphics();
                                                                Font newFont = new Font("Arial", fontsize, FontStyle.Bold);
                                                                Size EditSize = gra.MeasureString(splitsecword.ToString(), newFont).ToSize();
                                                                newFont.Dispose();
                                                                gra.Dispose();
                                                                form.Dispose();
                                                                float newwidth = EditSize.Width / 2;
                                                                // Upside down, the centre point goes half the sample
                                                                // width to the left of tempx. For example, a sample
                                                                // 60 wide and tempx 100 give a centre of 70.
                                                                newwidth = tempx - newwidth;


                                                                foreach (var lineRow in thirdline)
                                                                {

                                                                    if (!string.IsNullOrWhiteSpace(lineRow))
                                                                    {

                                                                        // ALIGN_CENTER puts the middle of each reversed line
                                                                        // at newwidth, so lines of different length stay
                                                                        // centred on one point.
                                                                        pdfContentByte.ShowTextAligned((Element.ALIGN_CENTER), lineRow, newwidth, (tempy - SplitTemp), 180f);
                                                                    }
                                                                    TestX = TestX + 0;

                                                                    SplitTemp = SplitTemp + Convert.ToInt32(ltbl.fontsize);

                                                                }
                                                            }

                                                            if (string.IsNullOrWhiteSpace(ltbl.textAlign) || (Convert.ToInt16(ltbl.textAlign) != 3 && (string.IsNullOrWhiteSpace(ltbl.LabelAlign) || Convert.ToInt16(ltbl.LabelAlign) != 1) && Convert.ToInt16(ltbl.textAlign) != 1))
                                                            {
                                                                foreach (var lineRow in thirdline)
                                                                {
                                                                    if (!string.IsNullOrWhiteSpace(lineRow))
                                                                    {
                                                                        // The default upside-down lines start at tempx - 2
                                                                        // and step down by one font size each, in reversed
                                                                        // order.
                                                                        pdfContentByte.ShowTextAligned(!string.IsNullOrWhiteSpace(ltbl.textAlign) && Convert.ToInt16(ltbl.textAlign) != 3 ? Convert.ToInt16(ltbl.textAlign) : 0, lineRow, (tempx + TestX), (tempy - SplitTemp), ltbl.orientation != "" ? Convert.ToSingle(ltbl.orientation) : 0);

                                                                    }
                                                                    TestX = TestX + 0;

                                                                    SplitTemp = SplitTemp + Convert.ToInt32(ltbl.fontsize);

                                                                }

                                                            }
                                                        }
                                                        else if (Convert.ToSingle(ltbl.orientation) == 270)
                                                        {
                                                            // At 270 degrees the first column sits 18 units to
                                                            // the left of tempx, and each later column moves
                                                            // left by one font size. For example, at font size
                                                            // 10 the columns are at tempx - 18, - 28, - 38.
                                                            TestX = 18;
                                                            SplitTemp = 0;
                                                            if (!string.IsNullOrWhiteSpace(ltbl.textAlign))
                                                            {
                                                                if (Convert.ToInt16(ltbl.textAlign) == 3)
                                                                {
                                                                    foreach (var lineRow in thirdline)
                                                                    {

                                                                        if (!string.IsNullOrWhiteSpace(lineRow))
                                                                        {
                                                                            // textAlign 3 at 270 degrees centres each column on
                                                                            // half the page height. The columns still step left
                                                                            // from tempx - 18.
                                                                            pdfContentByte.ShowTextAligned((Element.ALIGN_CENTER), lineRow, (tempx - TestX), (settempheight / 2), 270f);
                                                                        }
                                                                        TestX = TestX + Convert.ToInt32(ltbl.fontsize);

                                                                        SplitTemp = SplitTemp + 0;

                                                                    }
                                                                }
                                                                else if (!string.IsNullOrWhiteSpace(ltbl.LabelAlign) && Convert.ToInt16(ltbl.LabelAlign) == 1)
                                                                {

                                                                    System.Windows.Forms.Form form = new Form();
                                                                    System.Drawing.Graphics gra = form.CreateGraphics();
                                                                    Font newFont = new Font("Arial", fontsize, FontStyle.Bold);
                                                                    Size EditSize = gra.MeasureString(splitsecword.ToString(), newFont).ToSize();
                                                                    newFont.Dispose();
                                                                    gra.Dispose();
                                                                    form.Dispose();
                                                                    float newwidth = EditSize.Width / 2;
                                                                    // Text at 270 degrees runs downward from its anchor.
                                                                    // So the anchor is half the sample's width above the
                                                                    // page-height centre.
                                                                    newwidth = (settempheight / 2) + newwidth;
                                                                    foreach (var lineRow in thirdline)
                                                                    {

                                                                        if (!string.IsNullOrWhiteSpace(lineRow))
                                                                        {

                                                                            // ALIGN_LEFT at 270 degrees starts each column at
                                                                            // newwidth and runs downward from there.
                                                                            pdfContentByte.ShowTextAligned((Element.ALIGN_LEFT), lineRow, (tempx - TestX), newwidth, 270f);
                                                                        }
                                                                        TestX = TestX + Convert.ToInt32(ltbl.fontsize);

                                                                        SplitTemp = SplitTemp + 0;

                                                                    }


                                                                }
                                                            }
                                                            if (!string.IsNullOrWhiteSpace(ltbl.textAlign) && !string.IsNullOrWhiteSpace(ltbl.LabelAlign) && Convert.ToInt16(ltbl.LabelAlign) == 0 && Convert.ToInt16(ltbl.textAlign) == 1)
                                                            {

                                                                System.Windows.Forms.Form form = new Form();
                                                                System.Drawing.Graphics gra = form.CreateGraphics();
                                                                Font newFont = new Font("Arial", fontsize, FontStyle.Bold);
                                                                Size EditSize = gra.MeasureString(splitsecword.ToString(), newFont).ToSize();
                                                                newFont.Dispose();
                                                                gra.Dispose();
                                                                form.Dispose();
                                                                float newwidth = EditSize.Width / 2;
                                                                // The centre point goes half the sample width below
                                                                // tempy, because rotated text at 270 degrees runs
                                                                // downward.
                                                                newwidth = tempy - newwidth;


                                                                foreach (var lineRow in thirdline)
                                                                {

                                                                    if (!string.IsNullOrWhiteSpace(lineRow))
                                                                    {

                                                                        // ALIGN_CENTER at 270 degrees puts each column's
                                                                        // middle at newwidth, which is half the sample width
                                                                        // below tempy.
                                                                        pdfContentByte.ShowTextAligned((Element.ALIGN_CENTER), lineRow, (tempx - TestX), newwidth, 270f);
                                                                    }
                                                                    TestX = TestX + Convert.ToInt32(ltbl.fontsize);

                                                                    SplitTemp = SplitTemp + 0;

                                                                }
                                                            }
                                                            if (string.IsNullOrWhiteSpace(ltbl.textAlign) || (Convert.ToInt16(ltbl.textAlign) != 3 && (string.IsNullOrWhiteSpace(ltbl.LabelAlign) || Convert.ToInt16(ltbl.LabelAlign) != 1) && Convert.ToInt16(ltbl.textAlign) != 1))
                                                            {
                                                                foreach (var lineRow in thirdline)
                                                                {
                                                                    if (!string.IsNullOrWhiteSpace(lineRow))
                                                                    {
                                                                        // The default 270-degree layout draws at tempx minus
                                                                        // TestX, so the columns move left. For example, at
                                                                        // font size 8 they sit at tempx - 18, - 26 and - 34.
                                                                        pdfContentByte.ShowTextAligned(!string.IsNullOrWhiteSpace(ltbl.textAlign) && Convert.ToInt16(ltbl.textAlign) != 3 ? Convert.ToInt16(ltbl.textAlign) : 0, lineRow, (tempx - TestX), (tempy - SplitTemp), ltbl.orientation != "" ? Convert.ToSingle(ltbl.orientation) : 0);

                                                                    }
                                                                    TestX = TestX + Convert.ToInt32(ltbl.fontsize);

                                                                    SplitTemp = SplitTemp + 0;

                                                                }

                                                            }
                                                        }
                                                        else if (Convert.ToSingle(ltbl.orientation) == 45)
                                                        {

                                                            TestX = 0;
                                                            SplitTemp = 0;
                                                            foreach (var lineRow in thirdline)
                                                            {

                                                                if (!string.IsNullOrWhiteSpace(lineRow))
                                                                {
                                                                    // At 45 degrees, textAlign 3 gets no centring. It
                                                                    // maps to 0 in this call, like a blank value.
                                                                    pdfContentByte.ShowTextAligned(!string.IsNullOrWhiteSpace(ltbl.textAlign) && Convert.ToInt16(ltbl.textAlign) != 3 ? Convert.ToInt16(ltbl.textAlign) : 0, lineRow, (tempx + TestX), (tempy - SplitTemp), ltbl.orientation != "" ? Convert.ToSingle(ltbl.orientation) : 0);

                                                                }
                                                                // At 45 degrees each later line steps a fixed 7
                                                                // right and 7 down. For example, the third line is
                                                                // at (tempx + 14, tempy - 14).
                                                                TestX = TestX + 7;
                                                                SplitTemp = SplitTemp + 7;
                                                            }


                                                        }
                                                        else if (Convert.ToSingle(ltbl.orientation) == 360 | Convert.ToSingle(ltbl.orientation) == 0)
                                                        {

                                                            // Both 0 and 360 take the upright layout. The single
                                                            // '|' evaluates both parses, which does no harm
                                                            // because the earlier tests have already parsed
                                                            // orientation as a number.
                                                            TestX = 0;
                                                            SplitTemp = 0;
                                                            if (!string.IsNullOrWhiteSpace(ltbl.textAlign))
                                                            {
                                                                if (Convert.ToInt16(ltbl.textAlign) == 3)
                                                                {
                                                                    foreach (var lineRow in thirdline)
                                                                    {

                                                                        if (!string.IsNullOrWhiteSpace(lineRow))
                                                                        {
                                                                            // textAlign 3 centres each line on the page width,
                                                                            // with lines stepping down by one font size from
                                                                            // tempy.
                                                                            pdfContentByte.ShowTextAligned((Element.ALIGN_CENTER), lineRow, (settempwidth / 2), (tempy - SplitTemp), 0f);
                                                                        }
                                                                        TestX = TestX + 0;

                                                                        // Upright lines step down by the whole-number font
                                                                        // size, so at size 10 they are 10 apart.
                                                                        SplitTemp = SplitTemp + Convert.ToInt32(ltbl.fontsize);

                                                                    }
                                                                }
                                                                else if (!string.IsNullOrWhiteSpace(ltbl.LabelAlign) && Convert.ToInt16(ltbl.LabelAlign) == 1)
                                                                {

                                                                    System.Windows.Forms.Form form = new Form();
                                                                    System.Drawing.Graphics gra = form.CreateGraphics();
                                                                    Font newFont = new Font("Arial", fontsize, FontStyle.Bold);
                                                                    Size EditSize = gra.MeasureString(splitsecword.ToString(), newFont).ToSize();
                                                                    newFont.Dispose();
                                                                    gra.Dispose();
                                                                    form.Dispose();
                                                                    float newwidth = EditSize.Width / 2;
                                                                    // Every line starts at the same x: half the sample's
                                                                    // measured width left of the page centre. So lines
                                                                    // that are shorter than the sample end up
                                                                    // left-aligned within a centred block.
                                                                    newwidth = (settempwidth / 2) - newwidth;
                                                                    foreach (var lineRow in thirdline)
                                                                    {

                                                                        if (!string.IsNullOrWhiteSpace(lineRow))
                                                                        {

                                                                            // Every line starts at the same x, so the lines keep
                                                                            // a common left edge inside the centred block.
                                                                            pdfContentByte.ShowTextAligned((Element.ALIGN_LEFT), lineRow, (newwidth), (tempy - SplitTemp), 0f);
                                                                        }
                                                                        TestX = TestX + 0;

                                                                        SplitTemp = SplitTemp + Convert.ToInt32(ltbl.fontsize);

                                                                    }




                                                                }
                                                            }
                                                            if (!string.IsNullOrWhiteSpace(ltbl.textAlign) && !string.IsNullOrWhiteSpace(ltbl.LabelAlign) && Convert.ToInt16(ltbl.LabelAlign) == 0 && Convert.ToInt16(ltbl.textAlign) == 1)
                                                            {

                                                                System.Windows.Forms.Form form = new Form();
                                                                System.Drawing.Graphics gra = form.CreateGraphics();
                                                                Font newFont = new Font("Arial", fontsize, FontStyle.Bold);
                                                                Size EditSize = gra.MeasureString(splitsecword.ToString(), newFont).ToSize();
                                                                newFont.Dispose();
                                                                gra.Dispose();
                                                                form.Dispose();
                                                                float newwidth = EditSize.Width / 2;
                                                                // The centre point is half the sample width right of
                                                                // tempx, so the sample text's left edge falls on
                                                                // tempx. For example, a sample 60 wide and tempx 100
                                                                // give a centre of 130.
                                                                newwidth = tempx + newwidth;


                                                                foreach (var lineRow in thirdline)
                                                                {

                                                                    if (!string.IsNullOrWhiteSpace(lineRow))
                                                                    {

                                                                        // Each line's middle sits at newwidth, so shorter
                                                                        // lines are centred under the sample's middle rather
                                                                        // than starting at tempx.
                                                                        pdfContentByte.ShowTextAligned((Element.ALIGN_CENTER), lineRow, newwidth, (tempy - SplitTemp), 0f);
                                                                    }
                                                                    TestX = TestX + 0;

                                                                    SplitTemp = SplitTemp + Convert.ToInt32(ltbl.fontsize);

                                                                }
                                                            }

                                                            if (string.IsNullOrWhiteSpace(ltbl.textAlign) || (Convert.ToInt16(ltbl.textAlign) != 3 && (string.IsNullOrWhiteSpace(ltbl.LabelAlign) || Convert.ToInt16(ltbl.LabelAlign) != 1) && Convert.ToInt16(ltbl.textAlign) != 1))
                                                            {
                                                                foreach (var lineRow in thirdline)
                                                                {
                                                                    if (!string.IsNullOrWhiteSpace(lineRow))
                                                                    {
                                                                        // The default upright draw keeps the template point
                                                                        // and passes textAlign 0 to 2 straight through. For
                                                                        // example, 2 makes each line end at tempx.
                                                                        pdfContentByte.ShowTextAligned(!string.IsNullOrWhiteSpace(ltbl.textAlign) && Convert.ToInt16(ltbl.textAlign) != 3 ? Convert.ToInt16(ltbl.textAlign) : 0, lineRow, (tempx + TestX), (tempy - SplitTemp), ltbl.orientation != "" ? Convert.ToSingle(ltbl.orientation) : 0);

                                                                    }
                                                                    TestX = TestX + 0;

                                                                    SplitTemp = SplitTemp + Convert.ToInt32(ltbl.fontsize);

                                                                }

                                                            }



                                                        }


                                                    }
                                                    else if (newbreakline == true && newchknewline != false && shareddata != null && shareddata.ToString().Contains('\n'))
                                                    {


                                                        // LineBreakByChar's result is split on "\r\n" below.
                                                        // Its lines must come back separated that way, or
                                                        // they print as one line.
                                                        var sendbreakdata = LineBreakByChar(Convert.ToString(shareddata), "\n", fontsize);


                                                        string[] delimiters1 = new string[] { "\r\n" };
                                                        var thirdline = sendbreakdata.Split(delimiters1, StringSplitOptions.None);
                                                        // This branch handles the same eight angles as the
                                                        // word-wrap branch. Any other angle draws nothing,
                                                        // and an empty orientation throws and ends this
                                                        // receipt's label.
                                                        if (Convert.ToSingle(ltbl.orientation) == 30)
                                                        {
                                                            TestX = 0;
                                                            // TestX and SplitTemp restart at 0. The valH shift
                                                            // below moves tempx itself instead.
                                                            SplitTemp = 0;
                                                            // With LabelAlign 1 and textAlign 3, the x position
                                                            // is shifted by the measured height of the longest
                                                            // line. The text is then still drawn left-aligned,
                                                            // because textAlign 3 maps to 0 in the draw call.
                                                            if (!string.IsNullOrWhiteSpace(ltbl.textAlign) && !string.IsNullOrWhiteSpace(ltbl.LabelAlign) && Convert.ToInt16(ltbl.LabelAlign) == 1 && Convert.ToInt16(ltbl.textAlign) == 3 && thirdline.Length != 0)
                                                            {
                                                                // OrderBy is stable and Last takes the final
                                                                // element. So among lines of equal length, the later
                                                                // one is measured.
                                                                var lineRowtext = thirdline.Select((x, li) => new
                                                                {
                                                                    Length = x.Length,
                                                                    Index = li
                                                                })
                                                                                .OrderBy(x => x.Length)
                                                                                .Last();

                                                                // The longest line and the template font size are
                                                                // passed to frmgetsize. The shift uses its valH,
                                                                // which must parse as a whole number.
                                                                frmgetsize obj = new frmgetsize(thirdline[lineRowtext.Index].ToString(), ltbl.fontsize);
                                                                // The form is shown and hidden before valH is read,
                                                                // and closed once the shift has been applied. The
                                                                // result depends on what frmgetsize computes when it
                                                                // is shown.
                                                                obj.Show();
                                                                obj.Hide();
                                                                // The shift is a third and a half of the measured
                                                                // value. For example, a valH of 70 moves x right by
                                                                // 20. The change to tempx lasts only for this
                                                                // element, because tempx is recomputed from the
                                                                // template at the start of the next one. valH must
                                                                // parse as a whole number for Convert.ToInt16.
                                                                tempx = tempx + Convert.ToInt16(obj.valH) / 3.50f;
                                                                obj.Close();

                                                            }

                                                            foreach (var lineRow in thirdline)
                                                            {

                                                                if (!string.IsNullOrWhiteSpace(lineRow))
                                                                {
                                                                    pdfContentByte.ShowTextAligned(!string.IsNullOrWhiteSpace(ltbl.textAlign) && Convert.ToInt16(ltbl.textAlign) != 3 ? Convert.ToInt16(ltbl.textAlign) : 0, lineRow, (tempx + TestX), (tempy - SplitTemp), ltbl.orientation != "" ? Convert.ToSingle(ltbl.orientation) : 0);

                                                                }
                                                                // At 30 degrees the line-break lines step 5 right
                                                                // and 8 down, as in the word-wrap layout.
                                                                TestX = TestX + 5;
                                                                SplitTemp = SplitTemp + 8;
                                                            }


                                                        }
                                                        else if (Convert.ToSingle(ltbl.orientation) == 60)
                                                        {
                                                            TestX = 0;
                                                            SplitTemp = 0;
                                                            if (!string.IsNullOrWhiteSpace(ltbl.textAlign) && !string.IsNullOrWhiteSpace(ltbl.LabelAlign) && Convert.ToInt16(ltbl.LabelAlign) == 1 && Convert.ToInt16(ltbl.textAlign) == 3 && thirdline.Length != 0)
                                                            {

                                                                var lineRowtext = thirdline.Select((x, li) => new
                                                                {
                                                                    Length = x.Length,
                                                                    Index = li
                                                                })
                                                                               .OrderBy(x => x.Length)
                                                                               .Last();
                                                                frmgetsize obj = new frmgetsize(thirdline[lineRowtext.Index].ToString(), ltbl.fontsize);
                                                                obj.Show();
                                                                obj.Hide();
                                                                // At 60 degrees the shift is the same valH / 3.5 as
                                                                // at 30 degrees, and the lines then step 8 right and
                                                                // 6 down.
                                                                tempx = tempx + Convert.ToInt16(obj.valH) / 3.50f;
                                                                obj.Close();

                                                            }
                                                            foreach (var lineRow in thirdline)
                                                            {
                                                                if (!string.IsNullOrWhiteSpace(lineRow))
                                                                {
                                                                    pdfContentByte.ShowTextAligned(!string.IsNullOrWhiteSpace(ltbl.textAlign) && Convert.ToInt16(ltbl.textAlign) != 3 ? Convert.ToInt16(ltbl.textAlign) : 0, lineRow, (tempx + TestX), (tempy - SplitTemp), ltbl.orientation != "" ? Convert.ToSingle(ltbl.orientation) : 0);

                                                                }
                                                                TestX = TestX + 8;
                                                                SplitTemp = SplitTemp + 6;
                                                            }


                                                        }
                                                        else if (Convert.ToSingle(ltbl.orientation) == 90)
                                                        {
                                                            // TestX starts at the whole-number font size, so the
                                                            // first column sits one size to the right of tempx.
                                                            TestX = Convert.ToInt16(ltbl.fontsize);
                                                            SplitTemp = 0;
                                                            // At 90 degrees with textAlign 3, the whole text is
                                                            // measured first and tempy moves up by a quarter of
                                                            // its valH. If LabelAlign is also 1, the next block
                                                            // moves tempy again by a quarter of the longest
                                                            // line's valH. For example, values of 40 and 40
                                                            // raise y by 10 and then by another 10.
                                                            if (!string.IsNullOrWhiteSpace(ltbl.textAlign) && Convert.ToInt16(ltbl.textAlign) == 3)
                                                            {

                                                                // Here the whole broken text is passed for
                                                                // measuring, not only the longest line.
                                                                frmgetsize obj = new frmgetsize(sendbreakdata, ltbl.fontsize);
                                                                obj.Show();
                                                                obj.Hide();
                                                                string alTestX = obj.valH;
                                                                // valH must parse as a whole number for
                                                                // Convert.ToInt16. Otherwise this throws and ends
                                                                // the receipt's label.
                                                                tempy = tempy + Convert.ToInt16(alTestX) / 4f;
                                                                obj.Close();

                                                                SplitTemp = 0;

                                                            }
                                                            if (!string.IsNullOrWhiteSpace(ltbl.textAlign) && !string.IsNullOrWhiteSpace(ltbl.LabelAlign) && Convert.ToInt16(ltbl.LabelAlign) == 1 && Convert.ToInt16(ltbl.textAlign) == 3 && thirdline.Length != 0)
                                                            {

                                                                var lineRowtext = thirdline.Select((x, li) => new
                                                                {
                                                                    Length = x.Length,
                                                                    Index = li
                                                                })
                                                                               .OrderBy(x => x.Length)
                                                                               .Last();
                                                                frmgetsize obj = new frmgetsize(thirdline[lineRowtext.Index].ToString(), ltbl.fontsize);
                                                                obj.Show();
                                                                obj.Hide();
                                                                string alTestX = obj.valH;
                                                                obj.Close();
                                                                tempy = tempy + Convert.ToInt16(alTestX) / 4f;



                                                            }
                                                            foreach (var lineRow in thirdline)
                                                            {

                                                                if (!string.IsNullOrWhiteSpace(lineRow))
                                                                {
                                                                    // After any tempy shift, the columns are drawn at
                                                                    // tempx plus TestX, all at the same y. textAlign 3
                                                                    // maps to left alignment in this call.
                                                                    pdfContentByte.ShowTextAligned(!string.IsNullOrWhiteSpace(ltbl.textAlign) && Convert.ToInt16(ltbl.textAlign) != 3 ? Convert.ToInt16(ltbl.textAlign) : 0, lineRow, (tempx + TestX), (tempy - SplitTemp), ltbl.orientation != "" ? Convert.ToSingle(ltbl.orientation) : 0);

                                                                }
                                                                TestX = TestX + Convert.ToInt32(ltbl.fontsize);

                                                                SplitTemp = SplitTemp + 0;

                                                            }


                                                        }
                                                        else if (Convert.ToSingle(ltbl.orientation) == 180)
                                                        {
                                                            TestX = -2;
                                                            SplitTemp = 0;

                                                            // At 180 degrees the whole text is measured and x
                                                            // moves left by a quarter of valH.
                                                            if (!string.IsNullOrWhiteSpace(ltbl.textAlign) && Convert.ToInt16(ltbl.textAlign) == 3)
                                                            {

                                                                frmgetsize obj = new frmgetsize(sendbreakdata, ltbl.fontsize);
                                                                obj.Show();
                                                                obj.Hide();
                                                                string alTestX = obj.valW;
                                                                // At 180 degrees the shift goes left by a quarter of
                                                                // the measured value. For example, a valH of 40
                                                                // moves x left by 10.
                                                                tempx = tempx - Convert.ToInt16(obj.valH) / 4.00f;
                                                                obj.Close();
                                                                SplitTemp = 0;


                                                            }
                                                            // In this branch the reversal comes before every
                                                            // draw. All lines of an upside-down text with
                                                            // explicit breaks are therefore drawn last line
                                                            // first.
                                                            System.Array.Reverse(thirdline);
                                                            if (!string.IsNullOrWhiteSpace(ltbl.textAlign) && !string.IsNullOrWhiteSpace(ltbl.LabelAlign) && Convert.ToInt16(ltbl.LabelAlign) == 1 && Convert.ToInt16(ltbl.textAlign) == 3 && thirdline.Length != 0)
                                                            {

                                                                var lineRowtext = thirdline.Select((x, li) => new
                                                                {
                                                                    Length = x.Length,
                                                                    Index = li
                                                                })
                                                                               .OrderBy(x => x.Length)
                                                                               .Last();
                                                                frmgetsize obj = new frmgetsize(thirdline[lineRowtext.Index].ToString(), ltbl.fontsize);
                                                                obj.Show();
                                                                obj.Hide();
                                                                // Measured after the reversal, a tie in line length
                                                                // now picks the line that came first in the original
                                                                // order. The shift is valH / 4 to the left, added to
                                                                // any shift made above.
                                                                tempx = tempx - Convert.ToInt16(obj.valH) / 4.00f;
                                                                obj.Close();

                                                            }
                                                            foreach (var lineRow in thirdline)
                                                            {

                                                                if (!string.IsNullOrWhiteSpace(lineRow))
                                                                {
                                                                    pdfContentByte.ShowTextAligned(!string.IsNullOrWhiteSpace(ltbl.textAlign) && Convert.ToInt16(ltbl.textAlign) != 3 ? Convert.ToInt16(ltbl.textAlign) : 0, lineRow, (tempx + TestX), (tempy - SplitTemp), ltbl.orientation != "" ? Convert.ToSingle(ltbl.orientation) : 0);

                                                                }
                                                                TestX = TestX + 0;

                                                                // Lines step down by the whole-number font size, so
                                                                // the reversed lines run downward from tempy.
                                                                SplitTemp = SplitTemp + Convert.ToInt32(ltbl.fontsize);

                                                            }


                                                        }
                                                        else if (Convert.ToSingle(ltbl.orientation) == 270)
                                                        {
                                                            TestX = 18;
                                                            SplitTemp = 0;


                                                            // TestX is already 18 here; only the y shift and the
                                                            // extra 5 down differ from the plain 270-degree
                                                            // case.
                                                            if (!string.IsNullOrWhiteSpace(ltbl.textAlign) && Convert.ToInt16(ltbl.textAlign) == 3)
                                                            {

                                                                // At 270 degrees with textAlign 3, tempy moves down
                                                                // by a quarter of the measured value. SplitTemp is
                                                                // also set to 5, so every column is drawn 5 below
                                                                // that. For example, a valH of 40 and tempy 100 put
                                                                // the text at y 85.
                                                                TestX = 18f;
                                                                frmgetsize obj = new frmgetsize(sendbreakdata, ltbl.fontsize);
                                                                obj.Show();
                                                                obj.Hide();
                                                                string alTestX = obj.valH;
                                                                tempy = tempy - Convert.ToInt16(alTestX) / 4f;
                                                                obj.Close();
                                                                SplitTemp = 5;


                                                            }
                                                            if (!string.IsNullOrWhiteSpace(ltbl.textAlign) && !string.IsNullOrWhiteSpace(ltbl.LabelAlign) && Convert.ToInt16(ltbl.LabelAlign) == 1 && Convert.ToInt16(ltbl.textAlign) == 3 && thirdline.Length != 0)
                                                            {

                                                                var lineRowtext = thirdline.Select((x, li) => new
                                                                {
                                                                    Length = x.Length,
                                                                    Index = li
                                                                })
                                                                               .OrderBy(x => x.Length)
                                                                               .Last();
                                                                frmgetsize obj = new frmgetsize(thirdline[lineRowtext.Index].ToString(), ltbl.fontsize);
                                                                obj.Show();
                                                                obj.Hide();
                                                                string alTestX = obj.valH;
                                                                obj.Close();
                                                                // With LabelAlign 1 as well, tempy moves down a
                                                                // second time, by a quarter of the longest line's
                                                                // valH.
                                                                tempy = tempy - Convert.ToInt16(alTestX) / 4f;

                                                            }
                                                            foreach (var lineRow in thirdline)
                                                            {

                                                                if (!string.IsNullOrWhiteSpace(lineRow))
                                                                {
                                                                    // Columns move left from tempx - 18 by one font size
                                                                    // each, and all are drawn SplitTemp below tempy.
                                                                    pdfContentByte.ShowTextAligned(!string.IsNullOrWhiteSpace(ltbl.textAlign) && Convert.ToInt16(ltbl.textAlign) != 3 ? Convert.ToInt16(ltbl.textAlign) : 0, lineRow, (tempx - TestX), (tempy - SplitTemp), ltbl.orientation != "" ? Convert.ToSingle(ltbl.orientation) : 0);

                                                                }
                                                                TestX = TestX + Convert.ToInt32(ltbl.fontsize);

                                                                SplitTemp = SplitTemp + 0;

                                                            }


                                                        }
                                                        else if (Convert.ToSingle(ltbl.orientation) == 45)
                                                        {

                                                            TestX = 0;
                                                            SplitTemp = 0;
                                                            if (!string.IsNullOrWhiteSpace(ltbl.textAlign) && !string.IsNullOrWhiteSpace(ltbl.LabelAlign) && Convert.ToInt16(ltbl.LabelAlign) == 1 && Convert.ToInt16(ltbl.textAlign) == 3 && thirdline.Length != 0)
                                                            {

                                                                var lineRowtext = thirdline.Select((x, li) => new
                                                                {
                                                                    Length = x.Length,
                                                                    Index = li
                                                                })
                                                                                .OrderBy(x => x.Length)
                                                                                .Last();
                                                                frmgetsize obj = new frmgetsize(thirdline[lineRowtext.Index].ToString(), ltbl.fontsize);
                                                                obj.Show();
                                                                obj.Hide();
                                                                // At 45 degrees the shift is valH / 3.5 to the
                                                                // right, as at 30 and 60 degrees.
                                                                tempx = tempx + Convert.ToInt16(obj.valH) / 3.50f;
                                                                obj.Close();

                                                            }
                                                            foreach (var lineRow in thirdline)
                                                            {
                                                                if (!string.IsNullOrWhiteSpace(lineRow))
                                                                {
                                                                    pdfContentByte.ShowTextAligned(!string.IsNullOrWhiteSpace(ltbl.textAlign) && Convert.ToInt16(ltbl.textAlign) != 3 ? Convert.ToInt16(ltbl.textAlign) : 0, lineRow, (tempx + TestX), (tempy - SplitTemp), ltbl.orientation != "" ? Convert.ToSingle(ltbl.orientation) : 0);

                                                                }
                                                                // Lines then step 7 right and 7 down, so the third
                                                                // line sits 14 right of and 14 below the shifted
                                                                // start.
                                                                TestX = TestX + 7;
                                                                SplitTemp = SplitTemp + 7;
                                                            }


                                                        }
                                                        else if (Convert.ToSingle(ltbl.orientation) == 360 | Convert.ToSingle(ltbl.orientation) == 0)
                                                        {

                                                            TestX = 0;
                                                            SplitTemp = 0;
                                                            if (!string.IsNullOrWhiteSpace(ltbl.textAlign) && Convert.ToInt16(ltbl.textAlign) == 3)
                                                            {

                                                                frmgetsize obj = new frmgetsize(sendbreakdata, ltbl.fontsize);
                                                                obj.Show();
                                                                obj.Hide();
                                                                string alTestX = obj.valW;
                                                                // For 0 or 360 degrees with textAlign 3, x moves
                                                                // right by valH / 3.5. SplitTemp starts at -3, so
                                                                // the first line sits 3 above tempy. For example, a
                                                                // valH of 70 gives tempx + 20 and tempy + 3.
                                                                tempx = tempx + Convert.ToInt16(obj.valH) / 3.50f;
                                                                obj.Close();


                                                                SplitTemp = -3;

                                                            }
                                                            if (!string.IsNullOrWhiteSpace(ltbl.textAlign) && !string.IsNullOrWhiteSpace(ltbl.LabelAlign) && Convert.ToInt16(ltbl.LabelAlign) == 1 && Convert.ToInt16(ltbl.textAlign) == 3 && thirdline.Length != 0)
                                                            {

                                                                var lineRowtext = thirdline.Select((x, li) => new
                                                                {
                                                                    Length = x.Length,
                                                                    Index = li
                                                                })
                                                                               .OrderBy(x => x.Length)
                                                                               .Last();
                                                                frmgetsize obj = new frmgetsize(thirdline[lineRowtext.Index].ToString(), ltbl.fontsize);
                                                                obj.Show();
                                                                obj.Hide();
                                                                // With LabelAlign 1 as well, tempx moves right a
                                                                // second time, by the longest line's valH / 3.5.
                                                                tempx = tempx + Convert.ToInt16(obj.valH) / 3.50f;
                                                                obj.Close();

                                                            }
                                                            foreach (var lineRow in thirdline)
                                                            {

                                                                if (!string.IsNullOrWhiteSpace(lineRow))
                                                                {
                                                                    // Upright broken lines start at SplitTemp 0, or -3
                                                                    // after the textAlign 3 shift, and step down by one
                                                                    // font size each.
                                                                    pdfContentByte.ShowTextAligned(!string.IsNullOrWhiteSpace(ltbl.textAlign) && Convert.ToInt16(ltbl.textAlign) != 3 ? Convert.ToInt16(ltbl.textAlign) : 0, lineRow, tempx + TestX, (tempy - SplitTemp), ltbl.orientation != "" ? Convert.ToSingle(ltbl.orientation) : 0);

                                                                }
                                                                TestX = TestX + 0;

                                                                SplitTemp = SplitTemp + Convert.ToInt32(ltbl.fontsize);

                                                            }


                                                        }
                                                    }
                                                    else if (!string.IsNullOrWhiteSpace(ltbl.orientation) && Convert.ToInt32(ltbl.orientation) > 0 & shareddata != null)
                                                    {
                                                        // Lines are split on "\r\n" exactly as in the
                                                        // word-wrap branch, and the sample is wrapped the
                                                        // same way for measuring.
                                                        var sendata = WordWrap(shareddata.ToString(), Convert.ToInt32(ltbl.wordwrap), fontsize);

                                                        // This branch is reached only when the orientation
                                                        // is a whole number above 0. "45.5" makes
                                                        // Convert.ToInt32 throw and ends this receipt's
                                                        // label. shareddata is never null here.
                                                        string splitsecword = string.Empty;
                                                        // The wrap width is 0 or less here, because the
                                                        // first branch was not taken. The sample is wrapped
                                                        // the same way for measuring, and a null testdata
                                                        // throws and ends this receipt's label.
                                                        splitsecword = WordWrap(ltbl.testdata.ToString(), Convert.ToInt32(ltbl.wordwrap), fontsize);
                                                        string[] delimiters1 = new string[] { "\r\n" };
                                                        var thirdline = sendata.Split(delimiters1, StringSplitOptions.None);
                                                        // The angle cases below mirror the word-wrap branch
                                                        // one for one: the same steps, the same centring
                                                        // blocks and the same reversal at 180 degrees.
                                                        if (Convert.ToSingle(ltbl.orientation) == 30)
                                                        {
                                                            TestX = 0;
                                                            SplitTemp = 0;
                                                            foreach (var lineRow in thirdline)
                                                            {

                                                                if (!string.IsNullOrWhiteSpace(lineRow))
                                                                {
                                                                    // At 30 degrees each line steps 5 right and 8 down
                                                                    // from the template point.
                                                                    pdfContentByte.ShowTextAligned(!string.IsNullOrWhiteSpace(ltbl.textAlign) && Convert.ToInt16(ltbl.textAlign) != 3 ? Convert.ToInt16(ltbl.textAlign) : 0, lineRow, (tempx + TestX), (tempy - SplitTemp), ltbl.orientation != "" ? Convert.ToSingle(ltbl.orientation) : 0);

                                                                }
                                                                TestX = TestX + 5;
                                                                SplitTemp = SplitTemp + 8;
                                                            }


                                                        }
                                                        else if (Convert.ToSingle(ltbl.orientation) == 60)
                                                        {
                                                            TestX = 0;
                                                            SplitTemp = 0;
                                                            foreach (var lineRow in thirdline)
                                                            {
                                                                if (!string.IsNullOrWhiteSpace(lineRow))
                                                                {
                                                                    {
                                                                        pdfContentByte.ShowTextAligned(!string.IsNullOrWhiteSpace(ltbl.textAlign) && Convert.ToInt16(ltbl.textAlign) != 3 ? Convert.ToInt16(ltbl.textAlign) : 0, lineRow, (tempx + TestX), (tempy - SplitTemp), ltbl.orientation != "" ? Convert.ToSingle(ltbl.orientation) : 0);

                                                                    }

                                                                }
                                                                // At 60 degrees each later line moves 8 right and 6
                                                                // down.
                                                                TestX = TestX + 8;
                                                                SplitTemp = SplitTemp + 6;
                                                            }
                                                        }
                                                        else if (Convert.ToSingle(ltbl.orientation) == 90)
                                                        {
                                                            // Columns start one whole-number font size to the
                                                            // right of tempx, as in the word-wrap branch.
                                                            TestX = Convert.ToInt16(ltbl.fontsize);
                                                            SplitTemp = 0;
                                                            if (!string.IsNullOrWhiteSpace(ltbl.textAlign))
                                                            {
                                                                if (Convert.ToInt16(ltbl.textAlign) == 3)
                                                                {
                                                                    foreach (var lineRow in thirdline)
                                                                    {

                                                                        if (!string.IsNullOrWhiteSpace(lineRow))
                                                                        {
                                                                            // textAlign 3 centres each column on half the page
                                                                            // height and ignores the template y.
                                                                            pdfContentByte.ShowTextAligned((Element.ALIGN_CENTER), lineRow, (tempx + TestX), (settempheight / 2), 90f);
                                                                        }
                                                                        TestX = TestX + Convert.ToInt32(ltbl.fontsize);

                                                                        SplitTemp = SplitTemp + 0;

                                                                    }
                                                                }
                                                                else if (!string.IsNullOrWhiteSpace(ltbl.LabelAlign) && Convert.ToInt16(ltbl.LabelAlign) == 1)
                                                                {

                                                                    System.Windows.Forms.Form form = new Form();
                                                                    System.Drawing.Graphics gra = form.CreateGraphics();
                                                                    Font newFont = new Font("Arial", fontsize, FontStyle.Bold);
                                                                    Size EditSize = gra.MeasureString(splitsecword.ToString(), newFont).ToSize();
                                                                    newFont.Dispose();
                                                                    gra.Dispose();
                                                                    form.Dispose();
                                                                    float newwidth = EditSize.Width / 2;
                                                                    // At 90 degrees the text runs upward, so starting
                                                                    // half the sample width below the height centre
                                                                    // centres the sample.
                                                                    newwidth = (settempheight / 2) - newwidth;

                                                                    foreach (var lineRow in thirdline)
                                                                    {

                                                                        if (!string.IsNullOrWhiteSpace(lineRow))
                                                                        {

                                                                            pdfContentByte.ShowTextAligned((Element.ALIGN_LEFT), lineRow, (tempx + TestX), newwidth, 90f);
                                                                        }
                                                                        TestX = TestX + Convert.ToInt32(ltbl.fontsize);

                                                                        SplitTemp = SplitTemp + 0;
                                                                    }




                                                                }
                                                            }
                                                            if (!string.IsNullOrWhiteSpace(ltbl.textAlign) && !string.IsNullOrWhiteSpace(ltbl.LabelAlign) && Convert.ToInt16(ltbl.LabelAlign) == 0 && Convert.ToInt16(ltbl.textAlign) == 1)
                                                            {

                                                                System.Windows.Forms.Form form = new Form();
                                                                System.Drawing.Graphics gra = form.CreateGraphics();
                                                                Font newFont = new Font("Arial", fontsize, FontStyle.Bold);
                                                                Size EditSize = gra.MeasureString(splitsecword.ToString(), newFont).ToSize();
                                                                newFont.Dispose();
                                                                gra.Dispose();
                                                                form.Dispose();
                                                                float newwidth = EditSize.Width / 2;
                                                                // The centre sits half the sample width above tempy,
                                                                // so a value as long as the sample starts at tempy.
                                                                newwidth = tempy + newwidth;


                                                                foreach (var lineRow in thirdline)
                                                                {

                                                                    if (!string.IsNullOrWhiteSpace(lineRow))
                                                                    {

                                                                        pdfContentByte.ShowTextAligned((Element.ALIGN_CENTER), lineRow, (tempx + TestX), newwidth, 90f);
                                                                    }
                                                                    TestX = TestX + Convert.ToInt32(ltbl.fontsize);

                                                                    SplitTemp = SplitTemp + 0;
                                                                }
                                                            }

                                                            if (string.IsNullOrWhiteSpace(ltbl.textAlign) || (Convert.ToInt16(ltbl.textAlign) != 3 && (string.IsNullOrWhiteSpace(ltbl.LabelAlign) || Convert.ToInt16(ltbl.LabelAlign) != 1) && Convert.ToInt16(ltbl.textAlign) != 1))
                                                            {
                                                                foreach (var lineRow in thirdline)
                                                                {
                                                                    if (!string.IsNullOrWhiteSpace(lineRow))
                                                                    {
                                                                        // The default columns share one y at tempy, because
                                                                        // SplitTemp stays 0 at this angle.
                                                                        pdfContentByte.ShowTextAligned(!string.IsNullOrWhiteSpace(ltbl.textAlign) && Convert.ToInt16(ltbl.textAlign) != 3 ? Convert.ToInt16(ltbl.textAlign) : 0, lineRow, (tempx + TestX), (tempy + SplitTemp), ltbl.orientation != "" ? Convert.ToSingle(ltbl.orientation) : 0);

                                                                    }
                                                                    TestX = TestX + Convert.ToInt32(ltbl.fontsize);

                                                                    SplitTemp = SplitTemp + 0;

                                                                }

                                                            }
                                                        }
                                                        else if (Convert.ToSingle(ltbl.orientation) == 180)
                                                        {
                                                            // At 180 degrees x stays fixed at tempx - 2, and
                                                            // each line steps down by one font size.
                                                            TestX = -2;
                                                            SplitTemp = 0;
                                                            if (!string.IsNullOrWhiteSpace(ltbl.textAlign))
                                                            {
                                                                if (Convert.ToInt16(ltbl.textAlign) == 3)
                                                                {
                                                                    foreach (var lineRow in thirdline)
                                                                    {

                                                                        if (!string.IsNullOrWhiteSpace(lineRow))
                                                                        {
                                                                            // textAlign 3 centres each upside-down line on half
                                                                            // the page width.
                                                                            pdfContentByte.ShowTextAligned((Element.ALIGN_CENTER), lineRow, (settempwidth / 2), (tempy - SplitTemp), 180f);
                                                                        }
                                                                        TestX = TestX + 0;

                                                                        SplitTemp = SplitTemp + Convert.ToInt32(ltbl.fontsize);

                                                                    }
                                                                }
                                                                else if (!string.IsNullOrWhiteSpace(ltbl.LabelAlign) && Convert.ToInt16(ltbl.LabelAlign) == 1)
                                                                {

                                                                    System.Windows.Forms.Form form = new Form();
                                                                    System.Drawing.Graphics gra = form.CreateGraphics();
                                                                    Font newFont = new Font("Arial", fontsize, FontStyle.Bold);
                                                                    Size EditSize = gra.MeasureString(splitsecword.ToString(), newFont).ToSize();
                                                                    newFont.Dispose();
                                                                    gra.Dispose();
                                                                    form.Dispose();
                                                                    float newwidth = EditSize.Width / 2;
                                                                    // Upside-down lines run leftward from their anchor,
                                                                    // so the anchor sits half the sample width to the
                                                                    // right of the page centre.
                                                                    newwidth = (settempwidth / 2) + newwidth;
                                                                    foreach (var lineRow in thirdline)
                                                                    {

                                                                        if (!string.IsNullOrWhiteSpace(lineRow))
                                                                        {

                                                                            pdfContentByte.ShowTextAligned((Element.ALIGN_LEFT), lineRow, newwidth, (tempy - SplitTemp), 180f);
                                                                        }
                                                                        TestX = TestX + 0;

                                                                        SplitTemp = SplitTemp + Convert.ToInt32(ltbl.fontsize);

                                                                    }




                                                                }
                                                            }
                                                            // As in the word-wrap branch, only the LabelAlign 0
                                                            // / textAlign 1 block and the default block draw
                                                            // their lines in reversed order.
                                                            System.Array.Reverse(thirdline);
                                                            if (!string.IsNullOrWhiteSpace(ltbl.textAlign) && !string.IsNullOrWhiteSpace(ltbl.LabelAlign) && Convert.ToInt16(ltbl.LabelAlign) == 0 && Convert.ToInt16(ltbl.textAlign) == 1)
                                                            {

                                                                System.Windows.Forms.Form form = new Form();
                                                                System.Drawing.Graphics gra = form.CreateGraphics();
                                                                Font newFont = new Font("Arial", fontsize, FontStyle.Bold);
                                                                Size EditSize = gra.MeasureString(splitsecword.ToString(), newFont).ToSize();
                                                                newFont.Dispose();
                                                                gra.Dispose();
                                                                form.Dispose();
                                                                float newwidth = EditSize.Width / 2;
                                                                // The centre sits half the sample width to the left
                                                                // of tempx, because upside-down text runs leftward.
                                                                newwidth = tempx - newwidth;


                                                                foreach (var lineRow in thirdline)
                                                                {

                                                                    if (!string.IsNullOrWhiteSpace(lineRow))
                                                                    {

                                                                        pdfContentByte.ShowTextAligned((Element.ALIGN_CENTER), lineRow, newwidth, (tempy - SplitTemp), 180f);
                                                                    }
                                                                    TestX = TestX + 0;

                                                                    SplitTemp = SplitTemp + Convert.ToInt32(ltbl.fontsize);

                                                                }
                                                            }

                                                            if (string.IsNullOrWhiteSpace(ltbl.textAlign) || (Convert.ToInt16(ltbl.textAlign) != 3 && (string.IsNullOrWhiteSpace(ltbl.LabelAlign) || Convert.ToInt16(ltbl.LabelAlign) != 1) && Convert.ToInt16(ltbl.textAlign) != 1))
                                                            {
                                                                foreach (var lineRow in thirdline)
                                                                {
                                                                    if (!string.IsNullOrWhiteSpace(lineRow))
                                                                    {
                                                                        // The default 180-degree lines are drawn in reversed
                                                                        // order at tempx - 2.
                                                                        pdfContentByte.ShowTextAligned(!string.IsNullOrWhiteSpace(ltbl.textAlign) && Convert.ToInt16(ltbl.textAlign) != 3 ? Convert.ToInt16(ltbl.textAlign) : 0, lineRow, (tempx + TestX), (tempy - SplitTemp), ltbl.orientation != "" ? Convert.ToSingle(ltbl.orientation) : 0);

                                                                    }
                                                                    TestX = TestX + 0;

                                                                    SplitTemp = SplitTemp + Convert.ToInt32(ltbl.fontsize);

                                                                }

                                                            }
                                                        }
                                                        else if (Convert.ToSingle(ltbl.orientation) == 270)
                                                        {
                                                            // At 270 degrees the first column sits 18 to the
                                                            // left of tempx, and later columns step further
                                                            // left.
                                                            TestX = 18;
                                                            SplitTemp = 0;
                                                            if (!string.IsNullOrWhiteSpace(ltbl.textAlign))
                                                            {
                                                                if (Convert.ToInt16(ltbl.textAlign) == 3)
                                                                {
                                                                    foreach (var lineRow in thirdline)
                                                                    {

                                                                        if (!string.IsNullOrWhiteSpace(lineRow))
                                                                        {
                                                                            // textAlign 3 centres each 270-degree column on half
                                                                            // the page height.
                                                                            pdfContentByte.ShowTextAligned((Element.ALIGN_CENTER), lineRow, (tempx - TestX), (settempheight / 2), 270f);
                                                                        }
                                                                        TestX = TestX + Convert.ToInt32(ltbl.fontsize);

                                                                        SplitTemp = SplitTemp + 0;

                                                                    }
                                                                }
                                                                else if (!string.IsNullOrWhiteSpace(ltbl.LabelAlign) && Convert.ToInt16(ltbl.LabelAlign) == 1)
                                                                {

                                                                    System.Windows.Forms.Form form = new Form();
                                                                    System.Drawing.Graphics gra = form.CreateGraphics();
                                                                    Font newFont = new Font("Arial", fontsize, FontStyle.Bold);
                                                                    Size EditSize = gra.MeasureString(splitsecword.ToString(), newFont).ToSize();
                                                                    newFont.Dispose();
                                                                    gra.Dispose();
                                                                    form.Dispose();
                                                                    float newwidth = EditSize.Width / 2;
                                                                    // The anchor goes half the sample width above the
                                                                    // height centre, because 270-degree text runs
                                                                    // downward.
                                                                    newwidth = (settempheight / 2) + newwidth;
                                                                    foreach (var lineRow in thirdline)
                                                                    {

                                                                        if (!string.IsNullOrWhiteSpace(lineRow))
                                                                        {

                                                                            pdfContentByte.ShowTextAligned((Element.ALIGN_LEFT), lineRow, (tempx - TestX), newwidth, 270f);
                                                                        }
                                                                        TestX = TestX + Convert.ToInt32(ltbl.fontsize);

                                                                        SplitTemp = SplitTemp + 0;

                                                                    }


                                                                }
                                                            }
                                                            if (!string.IsNullOrWhiteSpace(ltbl.textAlign) && !string.IsNullOrWhiteSpace(ltbl.LabelAlign) && Convert.ToInt16(ltbl.LabelAlign) == 0 && Convert.ToInt16(ltbl.textAlign) == 1)
                                                            {

                                                                System.Windows.Forms.Form form = new Form();
                                                                System.Drawing.Graphics gra = form.CreateGraphics();
                                                                Font newFont = new Font("Arial", fontsize, FontStyle.Bold);
                                                                Size EditSize = gra.MeasureString(splitsecword.ToString(), newFont).ToSize();
                                                                newFont.Dispose();
                                                                gra.Dispose();
                                                                form.Dispose();
                                                                float newwidth = EditSize.Width / 2;
                                                                // The centre goes half the sample width below tempy,
                                                                // because the text runs downward.
                                                                newwidth = tempy - newwidth;


                                                                foreach (var lineRow in thirdline)
                                                                {

                                                                    if (!string.IsNullOrWhiteSpace(lineRow))
                                                                    {

                                                                        pdfContentByte.ShowTextAligned((Element.ALIGN_CENTER), lineRow, (tempx - TestX), newwidth, 270f);
                                                                    }
                                                                    TestX = TestX + Convert.ToInt32(ltbl.fontsize);

                                                                    SplitTemp = SplitTemp + 0;

                                                                }
                                                            }
                                                            if (string.IsNullOrWhiteSpace(ltbl.textAlign) || (Convert.ToInt16(ltbl.textAlign) != 3 && (string.IsNullOrWhiteSpace(ltbl.LabelAlign) || Convert.ToInt16(ltbl.LabelAlign) != 1) && Convert.ToInt16(ltbl.textAlign) != 1))
                                                            {
                                                                foreach (var lineRow in thirdline)
                                                                {
                                                                    if (!string.IsNullOrWhiteSpace(lineRow))
                                                                    {
                                                                        // Default 270-degree columns are drawn at tempx
                                                                        // minus TestX, moving left by one font size each.
                                                                        pdfContentByte.ShowTextAligned(!string.IsNullOrWhiteSpace(ltbl.textAlign) && Convert.ToInt16(ltbl.textAlign) != 3 ? Convert.ToInt16(ltbl.textAlign) : 0, lineRow, (tempx - TestX), (tempy - SplitTemp), ltbl.orientation != "" ? Convert.ToSingle(ltbl.orientation) : 0);

                                                                    }
                                                                    TestX = TestX + Convert.ToInt32(ltbl.fontsize);

                                                                    SplitTemp = SplitTemp + 0;

                                                                }

                                                            }
                                                        }
                                                        else if (Convert.ToSingle(ltbl.orientation) == 45)
                                                        {

                                                            // At 45 degrees each later line steps 7 right and 7
                                                            // down.
                                                            TestX = 0;
                                                            SplitTemp = 0;
                                                            foreach (var lineRow in thirdline)
                                                            {
                                                                if (!string.IsNullOrWhiteSpace(lineRow))
                                                                {
                                                                    pdfContentByte.ShowTextAligned(!string.IsNullOrWhiteSpace(ltbl.textAlign) && Convert.ToInt16(ltbl.textAlign) != 3 ? Convert.ToInt16(ltbl.textAlign) : 0, lineRow, (tempx + TestX), (tempy - SplitTemp), ltbl.orientation != "" ? Convert.ToSingle(ltbl.orientation) : 0);

                                                                }
                                                                TestX = TestX + 7;
                                                                SplitTemp = SplitTemp + 7;
                                                            }


                                                        }
                                                        else if (Convert.ToSingle(ltbl.orientation) == 360 | Convert.ToSingle(ltbl.orientation) == 0)
                                                        {

                                                            // Both 0 and 360 take the upright layout in this
                                                            // branch as well.
                                                            TestX = 0;
                                                            SplitTemp = 0;
                                                            if (!string.IsNullOrWhiteSpace(ltbl.textAlign))
                                                            {
                                                                if (Convert.ToInt16(ltbl.textAlign) == 3)
                                                                {
                                                                    foreach (var lineRow in thirdline)
                                                                    {

                                                                        if (!string.IsNullOrWhiteSpace(lineRow))
                                                                        {
                                                                            // textAlign 3 centres each upright line on half the
                                                                            // page width, stepping down one font size per line.
                                                                            pdfContentByte.ShowTextAligned((Element.ALIGN_CENTER), lineRow, (settempwidth / 2), (tempy - SplitTemp), 0f);
                                                                        }
                                                                        TestX = TestX + 0;

                                                                        SplitTemp = SplitTemp + Convert.ToInt32(ltbl.fontsize);

                                                                    }
                                                                }
                                                                else if (!string.IsNullOrWhiteSpace(ltbl.LabelAlign) && Convert.ToInt16(ltbl.LabelAlign) == 1)
                                                                {

                                                                    System.Windows.Forms.Form form = new Form();
                                                                    System.Drawing.Graphics gra = form.CreateGraphics();
                                                                    Font newFont = new Font("Arial", fontsize, FontStyle.Bold);
                                                                    Size EditSize = gra.MeasureString(splitsecword.ToString(), newFont).ToSize();
                                                                    newFont.Dispose();
                                                                    gra.Dispose();
                                                                    form.Dispose();
                                                                    float newwidth = EditSize.Width / 2;
                                                                    // All lines start half the sample width to the left
                                                                    // of the page centre, which gives them a shared left
                                                                    // edge.
                                                                    newwidth = (settempwidth / 2) - newwidth;
                                                                    foreach (var lineRow in thirdline)
                                                                    {

                                                                        if (!string.IsNullOrWhiteSpace(lineRow))
                                                                        {

                                                                            pdfContentByte.ShowTextAligned((Element.ALIGN_LEFT), lineRow, (newwidth), (tempy - SplitTemp), 0f);
                                                                        }
                                                                        TestX = TestX + 0;

                                                                        SplitTemp = SplitTemp + Convert.ToInt32(ltbl.fontsize);

                                                                    }




                                                                }
                                                            }
                                                            if (!string.IsNullOrWhiteSpace(ltbl.textAlign) && !string.IsNullOrWhiteSpace(ltbl.LabelAlign) && Convert.ToInt16(ltbl.LabelAlign) == 0 && Convert.ToInt16(ltbl.textAlign) == 1)
                                                            {

                                                                System.Windows.Forms.Form form = new Form();
                                                                System.Drawing.Graphics gra = form.CreateGraphics();
                                                                Font newFont = new Font("Arial", fontsize, FontStyle.Bold);
                                                                Size EditSize = gra.MeasureString(splitsecword.ToString(), newFont).ToSize();
                                                                newFont.Dispose();
                                                                gra.Dispose();
                                                                form.Dispose();
                                                                float newwidth = EditSize.Width / 2;
                                                                // The centre sits half the sample width to the right
                                                                // of tempx.
                                                                newwidth = tempx + newwidth;


                                                                foreach (var lineRow in thirdline)
                                                                {

                                                                    if (!string.IsNullOrWhiteSpace(lineRow))
                                                                    {

                                                                        pdfContentByte.ShowTextAligned((Element.ALIGN_CENTER), lineRow, newwidth, (tempy - SplitTemp), 0f);
                                                                    }
                                                                    TestX = TestX + 0;

                                                                    SplitTemp = SplitTemp + Convert.ToInt32(ltbl.fontsize);

                                                                }
                                                            }

                                                            if (string.IsNullOrWhiteSpace(ltbl.textAlign) || (Convert.ToInt16(ltbl.textAlign) != 3 && (string.IsNullOrWhiteSpace(ltbl.LabelAlign) || Convert.ToInt16(ltbl.LabelAlign) != 1) && Convert.ToInt16(ltbl.textAlign) != 1))
                                                            {
                                                                foreach (var lineRow in thirdline)
                                                                {
                                                                    if (!string.IsNullOrWhiteSpace(lineRow))
                                                                    {
                                                                        // Default upright lines keep the template point and
                                                                        // step down one font size each.
                                                                        pdfContentByte.ShowTextAligned(!string.IsNullOrWhiteSpace(ltbl.textAlign) && Convert.ToInt16(ltbl.textAlign) != 3 ? Convert.ToInt16(ltbl.textAlign) : 0, lineRow, (tempx + TestX), (tempy - SplitTemp), ltbl.orientation != "" ? Convert.ToSingle(ltbl.orientation) : 0);

                                                                    }
                                                                    TestX = TestX + 0;

                                                                    SplitTemp = SplitTemp + Convert.ToInt32(ltbl.fontsize);
                                                                }

                                                            }



                                                        }

                                                    }

                                                    else
                                                    {
                                                        // The single-line path is used for an orientation of
                                                        // 0 or less and for every case not handled above.
                                                        // Centring with textAlign 3 and with LabelAlign 1
                                                        // always draws at rotation 0. Only the default call
                                                        // at the end uses the template orientation.
                                                        if (!string.IsNullOrWhiteSpace(ltbl.textAlign))
                                                        {
                                                        // Convert.ToInt16 needs a whole-number textAlign.
                                                        // "1.0" throws and ends this receipt's label.
                                                        if (Convert.ToInt16(ltbl.textAlign) == 3)
                                                        {
                                                            // textAlign 3 centres the whole value on the page
                                                            // width at tempy, and the template x plays no part.
                                                            pdfContentByte.ShowTextAligned(Element.ALIGN_CENTER, shareddata.ToString(), settempwidth / 2, tempy, 0);
                                                        }
                                                        else if (!string.IsNullOrWhiteSpace(ltbl.LabelAlign) && Convert.ToInt16(ltbl.LabelAlign) == 1)
                                                        {
                                                            System.Windows.Forms.Form form = new Form();
                                                            System.Drawing.Graphics gra = form.CreateGraphics();
                                                            Font newFont = new Font("Arial", fontsize, FontStyle.Bold);
                                                            // The single-line path measures the unwrapped
                                                            // testdata. A null testdata throws here and ends
                                                            // this receipt's label.
                                                            Size EditSize = gra.MeasureString(ltbl.testdata.ToString(), newFont).ToSize();
                                                            newFont.Dispose();
                                                            gra.Dispose();
                                                            form.Dispose();
                                                            float newwidth = EditSize.Width / 2;
                                                            // The value starts half the sample's measured width
                                                            // left of the page centre. So a value that is
                                                            // shorter than the sample sits left of true centre.
                                                            newwidth = (settempwidth / 2) - newwidth;
                                                            // ALIGN_LEFT draws the value starting at newwidth,
                                                            // upright, whatever the template orientation is.
                                                            pdfContentByte.ShowTextAligned((Element.ALIGN_LEFT), shareddata.ToString(), newwidth, tempy, 0f);
                                                        }
                                                        }
                                                        // The three ifs never overlap, so at most one of
                                                        // them draws. textAlign 1 draws only when LabelAlign
                                                        // is 0 or 1; with a blank LabelAlign it draws
                                                        // nothing.
                                                        if (!string.IsNullOrWhiteSpace(ltbl.textAlign) && !string.IsNullOrWhiteSpace(ltbl.LabelAlign) && Convert.ToInt16(ltbl.LabelAlign) == 0 && Convert.ToInt16(ltbl.textAlign) == 1)
                                                        {
                                                        System.Windows.Forms.Form form = new Form();
                                                        System.Drawing.Graphics gra = form.CreateGraphics();
                                                        Font newFont = new Font("Arial", fontsize, FontStyle.Bold);
                                                        Size EditSize = gra.MeasureString(ltbl.testdata.ToString(), newFont).ToSize();
                                                        newFont.Dispose();
                                                        gra.Dispose();
                                                        form.Dispose();
                                                        float newwidth = EditSize.Width / 2;
                                                        // The centre point is half the sample width right of
                                                        // tempx, so a value as wide as the sample starts
                                                        // exactly at tempx.
                                                        newwidth = tempx + newwidth;
                                                        // ALIGN_CENTER puts the value's middle at newwidth,
                                                        // so the value stays centred on the sample's middle
                                                        // whatever its length.
                                                        pdfContentByte.ShowTextAligned((Element.ALIGN_CENTER), shareddata.ToString(), newwidth, tempy, 0f);
                                                        }
                                                        if (string.IsNullOrWhiteSpace(ltbl.textAlign) || (Convert.ToInt16(ltbl.textAlign) != 3 && (string.IsNullOrWhiteSpace(ltbl.LabelAlign) || Convert.ToInt16(ltbl.LabelAlign) != 1) && Convert.ToInt16(ltbl.textAlign) != 1))
                                                        {
                                                            // At this point the orientation is either blank,
                                                            // which gives 0, or a number of 0 or less. A value
                                                            // such as -90 makes iTextSharp draw the text turned
                                                            // clockwise.
                                                            pdfContentByte.ShowTextAligned(!string.IsNullOrWhiteSpace(ltbl.textAlign) && Convert.ToInt16(ltbl.textAlign) != 3 ? Convert.ToInt16(ltbl.textAlign) : 0, shareddata.ToString(), (tempx), (tempy), ltbl.orientation != "" ? Convert.ToSingle(ltbl.orientation) : 0);
                                                        }

                                                    }



                                                }



                                                // Every text element opens and closes its own text
                                                // block. The font, size and fill colour set before
                                                // BeginText apply only to this element's draw calls.
                                                pdfContentByte.EndText();
                                            }
                                        }
                                    }

                                }



                                // The document has to be closed before conversion, because closing
                                // is what writes the finished PDF that the converter reads from
                                // disk.
                                document.Close();
                                writer.Close();

                                // Conversion is skipped when the template has no elements. The
                                // print call below is still made with the image path.
                                if (objtemplatedetailslist.Count > 0)
                                {
                                    // The same page size as the PDF, header size times 96, is
                                    // passed to the converter. For example, a 3 by 2 header gives
                                    // 288 by 192.
                                    itemp = Convert.ToSingle(templateheaderwidth) * 96;
                                    imarginscorrection = Convert.ToSingle(templateheaderheight) * 96;
                                    // PrinterName is used for conversion and for the job record,
                                    // while pstrprintername is used for the actual print. The two
                                    // parameters can name different printers.
                                    ConvertPdfToPrintImage(Templatename, itemp, imarginscorrection, PrinterName, "");
                                }
                            }

                           


                        }
                        catch (Exception EX)
                        {
                        }

                    }

                    catch (Exception ex)
                    {
                    }

                    // This is the same image path that was deleted at the top of the receipt loop.
                    // The print call sits outside both try blocks. It therefore runs once per
                    // matching receipt with a count of 1, even when building the PDF or converting
                    // it failed above. An exception thrown by the print call itself leaves the
                    // method.
                    newFfilename = System.Environment.ExpandEnvironmentVariables(@"%appdata%\QuickBooks Label Connector\PdfPrintImagesList\" + Templatename + @"\" + Templatename + ".Tiff");
                    PrintDateRangeUDFLabel(newFfilename, 1, pstrprintername);
                }
            }


            // This runs once after the loop, whether or not any receipt matched Invsearchno. So a
            // job record is written for every call with a non-empty Templatename, even one that
            // printed no label.
            try
            {
                // A null Templatename passes this test, because null is not equal to "". Only an
                // exactly empty name skips the job record.
                if (Templatename != "")
                {
                    
                    PrintDocument m_objPrintDocument = new PrintDocument();
                    PrintController oldController = new StandardPrintController();
                    m_objPrintDocument.PrintController = oldController;


                    // The recorded paper size is the header size in hundredths. For example, 2 by
                    // 1.25 becomes "200 x 125". The text uses the current culture's number format.
                    string width = (Convert.ToDouble(templateheaderwidth) * 100).ToString();
                    string height = (Convert.ToDouble(templateheaderheight) * 100).ToString();
                    // papersize joins the two numbers with " x ". For example, a header of 4 by 6
                    // gives "400 x 600".
                    string papersize = width + " x " + height;
                    // The model returned for PrinterName is recorded with the job as its filter
                    // name.
                    string filterName = GetPrinterModel(PrinterName);

                    // The record receives lngCopies, StrCopies, PrinterName, the paper size text
                    // and the model, in that order.
                    PrintUpdateforCustomers(lngCopies, StrCopies, PrinterName, papersize, filterName);

                }
            }
            catch (Exception ex)
            {
                // throw; rethrows with the original stack trace. A failure in the header
                // conversion or the job record therefore reaches the caller after every label has
                // already printed.
                throw;
            }


            // The result is always empty, whether labels printed or no receipt matched.
            return string.Empty;
        }
    }
}
