/*
 * Renders every copy of one invoice-line label as pages of a PDF with iTextSharp, then passes the
 * finished file to ConvertPdfToPrintMultipleImageCopies for printing. An outer loop produces one
 * page per copy, with Counter running from 1 to InvoiceQuantity. Inside it, each element of
 * objtemplatedetailslist is drawn as a picture, a linear or two-dimensional barcode, or text.
 * Field values come first from keywords such as static, itemincrement, TimeStamp and DateStamp,
 * then from clsInvoiceLine properties read by reflection from objdatasource, and last from
 * lobjDataExtension under upper-cased keys. Stale output files are deleted first, and the document
 * and writer are both closed before the converter reads the PDF.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;
using ALLALIO;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using ZXing;
using Font = System.Drawing.Font;
using Form = System.Windows.Forms.Form;
using Rectangle = iTextSharp.text.Rectangle;

namespace LabelConnector
{
    public partial class clsTemplateLabelXmlwork
    {
        /// <summary>
        ///     This function is used as Function overload for Barocde use in PDF Direct Print 
        /// </summary>
        public string PrintTemplateForInvoiceIncrementCounter(string Templatename, string templateheaderwidth, string templateheaderheight, string TransType, int InvoiceQuantity, int InvQuantity,
           List<clsTemplateLabelXmlwork> objtemplatedetailslist, ArrayList objdatasource, Dictionary<string, string> lobjDataExtension, string editDesc = null,
           string printerName = null, string pstrdecnumber = null, string pstrcarrier = null)
        {
            // Builds one PDF page per copy for the current invoice line and then hands the file to
            // ConvertPdfToPrintMultipleImageCopies. Counter runs from 1 to InvoiceQuantity. Every
            // label in objtemplatedetailslist is drawn on each page, and "itemincrement" fields
            // show the copy number. TransType, InvQuantity and the size defaults above play no
            // part in the output.
            float pagewidth = 48F;//Default Printer
            // pageheight, like pagewidth, is replaced by the template header height before the
            // document is created, so the 48 stands only until then. Both page sizes are read
            // again later by every centring calculation, so they must always describe the page the
            // labels are actually drawn on.
            float pageheight = 48F;//Default Printer
            // finalpagewidth and finalpageheight carry the size handed to
            // ConvertPdfToPrintMultipleImageCopies. They are recomputed from the template header
            // only when the template holds at least one label, which is also the only case in
            // which the converter is called at all.
            float finalpagewidth = 48F;
            float finalpageheight = 48F;
            // _XFactor converts every template position and size into page units by division.
            // _FontSize holds the current label's parsed font size. Both are read by every drawing
            // branch below, and _FontSize is reset at the top of each label, so it never carries
            // over from the previous element.
            float _XFactor, _YFactor, _FontSize;

            // With this divisor a template value of 1.5 becomes about 144.01 and a value of 2
            // about 192.01. Page units therefore run at roughly 96 per template unit, which keeps
            // element positions consistent with the ×96 used for the page size.
            _XFactor = 0.010416F;

            // The converted image height, image width and wrap width are nullable floats. Each is
            // assigned for every label before anything reads it, and is set to 0 when the matching
            // template field is empty text.
            float? _ImgHeight;
            float? _ImgWidth;
            float? _WrapText;

            // destFile is filled inside the try with the same PDF path as destFilePdf, and it is
            // the file the PdfWriter streams into. text is the value handed back to the caller
            // when the method returns normally.
            string destFile = string.Empty;
            string text = string.Empty;
            string str = string.Empty;
            int intvar = 0;
            // valuesTR and valueimg hold the QR code size before and after conversion to page
            // units. valuetry receives the number parsed by each Double.TryParse in the SalesPrice
            // checks, while the formatting itself reparses the original text.
            double? valuesTR;
            double valuetry;
            double valueimg = 0;
            string varImg = string.Empty;
            // valuesnew is the rounded QR code size in whole page units. The same number is passed
            // as both the width and the height of the symbol.
            Int32 valuesnew = 0;
            // parcetedval records whether the latest Double.TryParse succeeded. Each SalesPrice
            // branch uses it to choose between N2 formatting and passing the original text through
            // unchanged.
            bool parcetedval;
            // i and j are the current element's x and y in page units. They are recomputed from
            // the template at the top of each element, but several text layouts shift them while
            // drawing, so a second row of the same element starts from the already shifted point.
            float i, j; ;
            // h and k are per-line offsets that the text layouts add to or subtract from i and j.
            // Every angle block assigns its own starting values before it draws its first line.
            float h = 48.0F;
            float k = 48.0F;
            // Both output paths depend only on Templatename. The image file sits in a per-template
            // subfolder of PdfPrintImagesList, while the PDF sits directly in the ZPLPrint folder.
            string destFileIMGTIFF = null;
            string destFilePdf = null;
            // _DataExtractByDelimitor is shared by every delimited field. It is replaced with a
            // fresh token list each time a delimited datasource is split, so no tokens carry over
            // from one field or row to the next.
            List<string> _DataExtractByDelimitor = null;
            // Configuration values are read from mQB for each label and row, so a setting changed
            // mid-run can affect later labels.
            QBConfiguration mQB = new QBConfiguration();
            // Both paths come from Templatename, so characters not allowed in file names make the
            // run fail. Two runs for the same template share these files and must not overlap.
            destFileIMGTIFF = Environment.ExpandEnvironmentVariables("%appdata%\\QuickBooks Label Connector\\PdfPrintImagesList\\" + Templatename + "\\" + Templatename + ".Tiff");
            // The ZPLPrint folder is only created further down, after the deletes. File.Exists
            // simply reports false when the folder is missing, so the delete steps need no folder
            // to exist.
            destFilePdf = Environment.ExpandEnvironmentVariables("%appdata%\\QuickBooks Label Connector\\ZPLPrint\\" + Templatename + ".pdf");
            // Everything from here to the conversion call is inside one try. Inner catches absorb
            // lookup and drawing failures of single fields, while any other exception lands in the
            // final catch and is rethrown to the caller.
            try
            {
                // Forcing a collection and finalizers lets any unreferenced stream or image from
                // an earlier run release its handle on this file. Without that, File.Delete can
                // fail on a locked file and the whole job ends in the outer catch.
                if (File.Exists(destFilePdf))
                {
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                    // If Delete still fails, for example because another process holds the file
                    // open, the exception reaches the final catch and no new PDF is started, so
                    // the caller sees the failure.
                    File.Delete(destFilePdf);
                }
                // Clears any image left at this path by an earlier run of the same template.
                if (File.Exists(destFileIMGTIFF))
                {
                    // The collection and finalizer wait run again before this delete, so a handle
                    // released only by a finalizer is gone before Delete is attempted on the image
                    // file.
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                    // This method only removes the image at this path; nothing in it writes a new
                    // image file.
                    File.Delete(destFileIMGTIFF);
                }
                // An empty clsInvoiceLine is built only to obtain its Type. Reflection lookups use
                // myType, while values are read from the rows in objdatasource, so each row must
                // be a clsInvoiceLine or the cast throws into the nearest catch.
                clsInvoiceLine iteminvoivec = null;
                Type myType;
                // mObj carries the resolved value of the current field from the lookup code to the
                // drawing code. It is declared once for the whole run, so any path that leaves it
                // unassigned sees the value left by the previous field, row or copy.
                object mObj = null;
                iteminvoivec = new ALLALIO.clsInvoiceLine();
                // myType stays fixed for the whole run. GetProperty on it matches names
                // case-sensitively and returns null, rather than throwing, for a name it does not
                // find.
                myType = iteminvoivec.GetType();

                // Same path as destFilePdf. FileMode.Create below truncates whatever is left
                // there.
                destFile = Environment.ExpandEnvironmentVariables("%appdata%\\QuickBooks Label Connector\\ZPLPrint\\" + Templatename + ".pdf");
                // The folder test and creation come after the deletes and before the FileStream is
                // opened, which needs the folder to exist.
                if (!System.IO.Directory.Exists(Environment.ExpandEnvironmentVariables("%appdata%\\QuickBooks Label Connector\\ZPLPrint")))
                {
                    // CreateDirectory also builds any missing parent folders, so the application
                    // data subfolder need not exist beforehand.
                    System.IO.Directory.CreateDirectory(Environment.ExpandEnvironmentVariables("%appdata%\\QuickBooks Label Connector\\ZPLPrint"));
                }

                // Convert.ToSingle uses the current culture. A width of "2.5" read under a culture
                // with a comma decimal separator becomes 25, since the dot is taken as a group
                // separator. A width of 2 gives a page 192 units wide.
                pagewidth = Convert.ToSingle(templateheaderwidth) * 96;
                // A null header height converts to 0, while an empty one throws a FormatException
                // that ends the job through the final catch. A header height of 1.25 gives a page
                // 120 units tall.
                pageheight = Convert.ToSingle(templateheaderheight) * 96;
                // create a new document
                Document pdfDoc = new Document(new Rectangle(pagewidth, pageheight), 0, 0, 0, 0);
                // get the document writer object
                PdfWriter writer = PdfWriter.GetInstance(pdfDoc, new System.IO.FileStream(destFile, System.IO.FileMode.Create));

                // open the document
                pdfDoc.Open();

                // get the direct content object from the PDF writer class
                PdfContentByte contentByte = writer.DirectContent;
                // Get the maximum size of the page -- take off the top and bottom margin of the document
                iTextSharp.text.Rectangle rectangle = new iTextSharp.text.Rectangle(pdfDoc.PageSize);
                // Every margin was passed as 0 when the document was built, so these four
                // adjustments leave rectangle the same size as the page: a 192 by 96 page stays
                // 192 by 96.
                rectangle.Left += pdfDoc.LeftMargin;
                rectangle.Right -= pdfDoc.RightMargin;
                rectangle.Top -= pdfDoc.TopMargin;
                rectangle.Bottom += pdfDoc.BottomMargin;
                // Counter is shared by every label on a page, so all fields of one copy show the
                // same number.
                int Counter;
                // Counter starts at 1 so that the first copy prints as number 1.
                Counter = 1;
                // With no labels no page is drawn, and conversion is skipped below.
                if (objtemplatedetailslist.Count > 0)
                {
                    // InvoiceQuantity of zero or less draws nothing. Closing an iTextSharp
                    // document with no content throws, and the outer catch then passes it on to
                    // the caller, so nothing is printed.
                    while (Counter <= InvoiceQuantity)
                    {
                        // Elements are drawn in list order onto the same page. A later element
                        // paints over an earlier one where they overlap, so the order of
                        // objtemplatedetailslist decides what stays visible on the printed label.
                        foreach (clsTemplateLabelXmlwork objlabel in objtemplatedetailslist)
                        {
                            // Dividing by 0.010416 is close to multiplying by 96. An xposition of
                            // 0.5 becomes about 48.0 and a yposition of 1 about 96.0. The same
                            // factor converts image width, height and wrap width below.
                            i = Convert.ToSingle(objlabel.xposition) / _XFactor;
                            // Uses the same factor as the x position: a yposition of 0.25 becomes
                            // about 24.0.
                            j = Convert.ToSingle(objlabel.yposition) / _XFactor;
                            // fontsize is used as given, unlike the positions and sizes, which are
                            // converted. An empty fontsize means 0.
                            _FontSize = objlabel.fontsize != "" ? Convert.ToSingle(objlabel.fontsize) / 1 : 0;
                            // An empty imgheight becomes 0, which later gives barcodes zero
                            // height.
                            _ImgHeight = objlabel.imgheight != "" ? Convert.ToSingle(objlabel.imgheight) / _XFactor : 0;
                            // An empty imgwidth gives 0 in the same way. Any other text must parse
                            // as a number, because this conversion sits outside every inner try
                            // and a bad value ends the whole job in the final catch.
                            _ImgWidth = objlabel.imgwidth != "" ? Convert.ToSingle(objlabel.imgwidth) / _XFactor : 0;
                            // _WrapText is computed for every element from imgnewwidth. An empty
                            // value gives 0, and non-numeric text ends the job in the final catch
                            // just like the other size fields.
                            _WrapText = objlabel.imgnewwidth != "" ? Convert.ToSingle(objlabel.imgnewwidth) / _XFactor : 0;
                            // fieldtype must not be null; ToLower on null throws to the outer
                            // catch. "line" elements are drawn through the same picture path as
                            // "image".
                            if (objlabel.fieldtype.ToLower().Trim() == "image" || objlabel.fieldtype.ToLower().Trim() == "line")
                            {
                                // "0" or a blank datasourcetext marks a fixed picture stored in
                                // the template itself rather than a picture chosen by data.
                                if (objlabel.datasourcetext == "0" || String.IsNullOrWhiteSpace(objlabel.datasourcetext))
                                {
                                    // A non-blank imagestring takes priority. Only when it is
                                    // blank or whitespace is the default picture from the
                                    // application data Images folder used instead.
                                    if (!string.IsNullOrWhiteSpace(objlabel.imagestring))
                                    {
                                        // imagestring must be valid base64. This part is not
                                        // inside the inner try, so bad data throws to the outer
                                        // catch and ends the whole job.
                                        byte[] imageBytes = Convert.FromBase64String(objlabel.imagestring);
                                        // iTextSharp detects the picture format from the decoded
                                        // bytes. Bytes it cannot read throw past this branch to
                                        // the final catch, so one broken stored picture stops
                                        // every copy from printing.
                                        iTextSharp.text.Image gif = iTextSharp.text.Image.GetInstance(imageBytes);
                                        // ScaleToFit works on the raw imgwidth and imgheight,
                                        // which are not divided by _XFactor as positions are. An
                                        // empty imgwidth or imgheight throws a FormatException
                                        // here and ends the job.
                                        gif.ScaleToFit(Convert.ToSingle(objlabel.imgwidth) / 2, Convert.ToSingle(objlabel.imgheight) / 2);
                                        // ScaleAbsolute overrides the fit from ScaleToFit, so the
                                        // picture ends up exactly half of imgwidth by half of
                                        // imgheight and may be stretched. imgwidth 100 and
                                        // imgheight 40 give 50 by 20.
                                        gif.ScaleAbsolute(Convert.ToSingle(objlabel.imgwidth) / 2, Convert.ToSingle(objlabel.imgheight) / 2);
                                        // The picture's lower-left corner is placed at the
                                        // converted template point i, j, so a yposition of 0 puts
                                        // the picture on the bottom edge of the page.
                                        gif.SetAbsolutePosition(i, j);
                                        // orientation is read in degrees. An empty value means no
                                        // rotation, while other non-numeric text ends the whole
                                        // job, because this step sits outside every inner try.
                                        gif.RotationDegrees = objlabel.orientation != "" ? Convert.ToSingle(objlabel.orientation) : 0;
                                        // AddImage draws on the current page's direct content, so
                                        // the picture lands on the page of the copy being built.
                                        contentByte.AddImage(gif);
                                    }
                                    else
                                    {
                                        // default.png must exist under the application data Images
                                        // folder; a missing file throws to the outer catch. Unlike
                                        // the stored picture, it is drawn at the full imgwidth and
                                        // imgheight, not at half.
                                        iTextSharp.text.Image gif = iTextSharp.text.Image.GetInstance(Environment.ExpandEnvironmentVariables("%appdata%\\QuickBooks Label Connector\\Images\\default.png"));
                                        // The default picture is fitted to the raw imgwidth and
                                        // imgheight. As with stored pictures, an empty value here
                                        // throws to the final catch.
                                        gif.ScaleToFit(Convert.ToSingle(objlabel.imgwidth), Convert.ToSingle(objlabel.imgheight));
                                        gif.ScaleAbsolute(Convert.ToSingle(objlabel.imgwidth), Convert.ToSingle(objlabel.imgheight));
                                        gif.SetAbsolutePosition(i, j);
                                        // The default picture rotates by the same orientation rule
                                        // as a stored one: empty text means 0 degrees.
                                        gif.RotationDegrees = objlabel.orientation != "" ? Convert.ToSingle(objlabel.orientation) : 0;
                                        contentByte.AddImage(gif);
                                    }
                                }
                                else
                                {
                                    // This inner try guards only the dictionary lookups. Building
                                    // the path and loading the picture come after it, so a picture
                                    // file that exists but cannot be read still ends the whole
                                    // job.
                                    try
                                    {
                                        string mstrdata = string.Empty;
                                        // Keys are looked up trimmed and upper-cased, first by
                                        // datasourcetext and then by datasource. An entry stored
                                        // in another case is found only if the dictionary's
                                        // comparer ignores case.
                                        if (lobjDataExtension.ContainsKey(objlabel.datasourcetext.Trim().ToUpper()))
                                        {
                                            // TryGetValue after ContainsKey repeats the same
                                            // lookup. mstrdata receives the stored text, which may
                                            // itself be empty; the path then names only the folder
                                            // and no picture is drawn.
                                            lobjDataExtension.TryGetValue(objlabel.datasourcetext.Trim().ToUpper(), out mstrdata);
                                            mObj = mstrdata;
                                        }
                                        else if (lobjDataExtension.ContainsKey(objlabel.datasource.Trim().ToUpper()))
                                        {
                                            // datasource is the fallback key. A null datasource
                                            // makes Trim throw, and the catch below turns that
                                            // into an empty value instead of a failure.
                                            lobjDataExtension.TryGetValue(objlabel.datasource.Trim().ToUpper(), out mstrdata);
                                            mObj = mstrdata;
                                        }
                                        else
                                        {
                                            // With no matching key, mObj is empty. The path built
                                            // below is then just the folder plus "\\", which
                                            // File.Exists rejects, so no picture is drawn.
                                            mObj = String.Empty;
                                        }
                                    }
                                    catch (Exception)
                                    {
                                        // Any failure in the lookups gives an empty name, so the
                                        // File.Exists test below fails and this element draws
                                        // nothing.
                                        mObj = String.Empty;
                                    }

                                    // The custom image directory is read first. With that setting
                                    // at C:\Pics and a looked-up value of logo.png, the file tried
                                    // is C:\Pics\logo.png.
                                    String _LabelFilesPathForExcelSync = mQB.GetLabelConfigSettings("SelectedCustomImageDirectoryPath").ToString();
                                    string _filenameForExcelSync = _LabelFilesPathForExcelSync + "\\" + mObj;
                                    // With Excel sync on and a path set, the picture is looked up
                                    // in the folder that contains SelectedExcelDirectoryPath.
                                    // "C:\\Data\\items.xlsx" becomes "C:\\Data\\" plus the value.
                                    // Path.GetDirectoryName keeps only the parent, so a setting
                                    // that names a folder without a trailing separator resolves to
                                    // that folder's parent.
                                    if (mQB.GetLabelConfigSettings("SOSyncExcelData").ToString() == "1" && mQB.GetLabelConfigSettings("SelectedExcelDirectoryPath").ToString() != "")
                                    {
                                        // The Excel setting is read again here. Only its folder
                                        // part replaces the custom directory; the value from the
                                        // dictionary is appended to it unchanged.
                                        _LabelFilesPathForExcelSync = mQB.GetLabelConfigSettings("SelectedExcelDirectoryPath").ToString();
                                        if (_LabelFilesPathForExcelSync != null && _LabelFilesPathForExcelSync != "")
                                        {
                                            String _folderPath = Path.GetDirectoryName(_LabelFilesPathForExcelSync);
                                            _filenameForExcelSync = _folderPath + "\\" + mObj;
                                        }
                                    }
                                    // A missing picture file is skipped silently, and the rest of
                                    // the label still prints.
                                    if (System.IO.File.Exists(_filenameForExcelSync))
                                    {
                                        // Environment variables inside the stored directory
                                        // setting are expanded here. The File.Exists test above
                                        // sees the unexpanded path.
                                        iTextSharp.text.Image gif = iTextSharp.text.Image.GetInstance(Environment.ExpandEnvironmentVariables(_filenameForExcelSync));
                                        // A picture chosen by data is drawn at half of imgwidth
                                        // and imgheight, like a stored picture, while the default
                                        // picture uses the full size. An empty size throws here to
                                        // the final catch.
                                        gif.ScaleToFit(Convert.ToSingle(objlabel.imgwidth) / 2, Convert.ToSingle(objlabel.imgheight) / 2);
                                        gif.ScaleAbsolute(Convert.ToSingle(objlabel.imgwidth) / 2, Convert.ToSingle(objlabel.imgheight) / 2);
                                        gif.SetAbsolutePosition(i, j);
                                        gif.RotationDegrees = objlabel.orientation != "" ? Convert.ToSingle(objlabel.orientation) : 0;
                                        contentByte.AddImage(gif);
                                    }
                                }
                            }
                            else if (objlabel.fieldtype.ToLower().Trim() == "barcode")
                            {
                                // barcodetype must not be null, since ToString on null throws to
                                // the final catch. A type that matches none of the names below
                                // draws nothing for this element and raises no error.
                                if (objlabel.barcodetype.ToString().ToLower() == "code128")
                                {
                                    // A fresh Barcode128 is made for each element on each copy, so
                                    // no Code or text setting carries over from another element or
                                    // another page.
                                    Barcode128 barcode128 = new Barcode128();
                                    // Each row in objdatasource overwrites barcode128.Code, and
                                    // barValue is rebuilt per row. Only the last row's value
                                    // reaches the printed barcode. An empty objdatasource leaves
                                    // Code null, and the drawing step below then skips this label.
                                    for (int intval = 0; intval < objdatasource.Count; intval++)
                                    {
                                        string mstr = string.Empty;
                                        // barValue is created inside the row loop, so each row
                                        // builds its joined value from empty and only the last
                                        // row's join reaches Code.
                                        StringBuilder barValue = new StringBuilder();
                                        // A non-empty delimiter means datasource lists several
                                        // tokens to be joined into one value. Without one,
                                        // datasourcetext names a single field and the branch below
                                        // handles it.
                                        if (!String.IsNullOrEmpty(objlabel.delimiter))
                                        {
                                            // datasource is split on the delimiter by turning it
                                            // into "~" first. A "~" already present in datasource
                                            // therefore splits too.
                                            _DataExtractByDelimitor = new List<string>();
                                            // barCount counts the Static1 tokens already used in
                                            // this row and restarts at 0 for every row, so each
                                            // row takes pairs from the beginning again.
                                            int barCount = 0;
                                            // The delimiter itself, not the ~ used for splitting,
                                            // is what gets written between the joined values.
                                            string strstaticdelimitervalue = objlabel.delimiter;
                                            string strBarvalue = objlabel.datasource.Replace(objlabel.delimiter, "~");
                                            // With delimiter "," and datasource
                                            // "Static,SalesPrice", the tokens are Static and
                                            // SalesPrice. A delimiter that never occurs gives a
                                            // single token holding the whole datasource.
                                            _DataExtractByDelimitor = strBarvalue.Split('~').ToList();
                                            // Tokens are resolved in order, so the joined value
                                            // follows the order written in datasource.
                                            foreach (string s in _DataExtractByDelimitor)
                                            {
                                                // The property name is trimmed and stripped of new
                                                // lines, but the keyword tests below compare the raw
                                                // token. " static" with a leading space therefore
                                                // misses the Static branch and goes through property
                                                // and extension lookup instead.
                                                System.Reflection.PropertyInfo prop = myType.GetProperty(s.ToString().Replace(Environment.NewLine, string.Empty).Trim());
                                                // This try covers every keyword test and the
                                                // property read. Any exception, including the one
                                                // from calling GetValue on a null prop, moves the
                                                // token to the extension lookup in the catch.
                                                try
                                                {
                                                    if (s.ToString().ToLower() == "static")
                                                    {
                                                        // testdata must not be null. ToString on null
                                                        // throws, and the catch then looks the token up in
                                                        // the extension dictionary instead of using the
                                                        // sample text.
                                                        mObj = objlabel.testdata.ToString();
                                                    }
                                                    else if (s.ToString().ToLower() == "Static1".ToLower())
                                                    {
                                                        // Static1 tokens take their text from
                                                        // datasourcetext, which holds ∬-separated pairs
                                                        // split by the same delimiter. barCount advances
                                                        // once per Static1 token in this row. With delimiter
                                                        // "|", datasourcetext "a∬X|b∬Y" and datasource
                                                        // "Static1|Static1", the two tokens yield "X" and
                                                        // "Y". Entries without ∬ are not counted.
                                                        string strBarStaticvalue = objlabel.datasourcetext.Replace(objlabel.delimiter, "~");
                                                        List<string> datasource = strBarStaticvalue.Split('~').ToList();
                                                        // totalBarCount counts the pairs seen so far, and
                                                        // the loop stops at the pair whose index equals
                                                        // barCount.
                                                        int totalBarCount = 0;
                                                        foreach (string var in datasource)
                                                        {
                                                            // Split always returns at least one element, so the
                                                            // length test is what tells a pair apart from plain
                                                            // text.
                                                            string[] substr = var.Split('∬');
                                                            if (substr.Length > 1)
                                                            {
                                                                if (totalBarCount == barCount)
                                                                {
                                                                    // substr[1] is the text between the first and second
                                                                    // ∬. Anything after a second ∬ is ignored.
                                                                    mObj = substr[1];
                                                                    // Advancing barCount here makes the next Static1
                                                                    // token in this row take the following pair. When
                                                                    // the pairs run out, mObj keeps the value left by
                                                                    // the previous token.
                                                                    barCount++;
                                                                    break;

                                                                }
                                                                // Only pairs advance totalBarCount; plain pieces
                                                                // between them are passed over without being
                                                                // counted.
                                                                totalBarCount++;
                                                            }
                                                        }
                                                    }
                                                    else if (s.ToString().ToLower() == "itemincrement")
                                                    {
                                                        // Counter is the copy number, so the third page
                                                        // shows "3". Code 128, Code 39 and the 2D branches
                                                        // store it as text. The text branch stores the
                                                        // number itself.
                                                        mObj = Counter.ToString();
                                                    }
                                                    else if (s.ToString().ToLower() == "TimeStamp".ToLower())
                                                    {
                                                        DateTime currentdatetime;
                                                        // DateTime.Now is local time, read afresh for each
                                                        // token.
                                                        currentdatetime = DateTime.Now;
                                                        // The clock is read each time a field is resolved,
                                                        // so two stamps on the same page can differ if a
                                                        // second passes between them.
                                                        mObj = currentdatetime.ToString(ModGlobal.TimeStamp);
                                                    }
                                                    else if (s.ToString().ToLower() == "DateStamp".ToLower())
                                                    {
                                                        DateTime currentdatetime;
                                                        currentdatetime = DateTime.Now;
                                                        // AddDays also takes negative numbers, so a
                                                        // DateShift of -2 prints the date two days back.
                                                        currentdatetime = currentdatetime.AddDays(ModGlobal.DateShift);
                                                        // The date is shifted by ModGlobal.DateShift days
                                                        // before formatting with ModGlobal.DataStamp. A
                                                        // shift of 1 prints tomorrow's date.
                                                        mObj = currentdatetime.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                    }
                                                    else if (s.ToString().ToLower() == "Item Name/Number".ToLower() && mQB.GetLabelConfigSettings("SubItemOfBarcode") == "1" &&
                                                        !string.IsNullOrEmpty(((clsInvoiceLine)objdatasource[intval]).SubItemof))
                                                    {
                                                        // With SubItemOfBarcode set to "1" and a parent
                                                        // present, the barcode carries "parent:item".
                                                        // Otherwise the token goes on to property lookup.
                                                        mObj = ((clsInvoiceLine)objdatasource[intval]).SubItemof.ToString() + ":" + ((clsInvoiceLine)objdatasource[intval]).InvoiceLineItemRefFullName.ToString();
                                                    }
                                                    else
                                                    {
                                                        // When the token names no property of
                                                        // clsInvoiceLine, prop is null. GetValue then throws
                                                        // a NullReferenceException, and the catch below is
                                                        // the normal path for extension fields, not only for
                                                        // errors. Property lookup is case-sensitive.
                                                        mObj = prop.GetValue((clsInvoiceLine)objdatasource[intval], null);
                                                    }

                                                }
                                                catch (Exception)
                                                {
                                                    // Reached for any token that is not a clsInvoiceLine
                                                    // property. The token is looked up first in
                                                    // lobjDataExtension; failing that, the whole
                                                    // datasource string is used as the key. If neither
                                                    // exists mObj stays empty and the token adds
                                                    // nothing.
                                                    mObj = string.Empty;
                                                    // The nested try keeps a failure in the fallback
                                                    // from escaping to the outer catches; it leaves mObj
                                                    // empty instead, so the token adds nothing.
                                                    try
                                                    {
                                                        string mstrdata = string.Empty;
                                                        // Extension keys are compared trimmed and
                                                        // upper-cased, so a token written as " item " looks
                                                        // up ITEM.
                                                        if (lobjDataExtension.ContainsKey(s.Trim().ToUpper()))
                                                        {
                                                            lobjDataExtension.TryGetValue(s.Trim().ToUpper(), out mstrdata);
                                                            mObj = mstrdata;
                                                        }
                                                        else if (lobjDataExtension.ContainsKey(objlabel.datasource.Trim().ToUpper()))
                                                        {
                                                            // Using the whole datasource as key lets one entry
                                                            // stored under the full delimited text supply a
                                                            // value. That value is appended once for every token
                                                            // that reaches this fallback.
                                                            lobjDataExtension.TryGetValue(objlabel.datasource.Trim().ToUpper(), out mstrdata);
                                                            mObj = mstrdata;
                                                        }
                                                    }
                                                    catch (Exception)
                                                    {
                                                        // A failure here, such as a null datasource, leaves
                                                        // this token empty.
                                                        mObj = string.Empty;
                                                    }

                                                }
                                                if (!String.IsNullOrEmpty(Convert.ToString(mObj)))
                                                {
                                                    // Empty values are skipped entirely rather than
                                                    // leaving an empty slot. Tokens resolving to "A", ""
                                                    // and "C" with delimiter "|" give "A|C".
                                                    barValue.Append(mObj);
                                                    // The delimiter is appended after every kept value,
                                                    // including the last one; the trim below removes
                                                    // that final copy.
                                                    barValue.Append(strstaticdelimitervalue);
                                                }

                                            }
                                            // When no token produced text, barValue stays empty
                                            // and mObj keeps the last token's empty or null value,
                                            // so no barcode is drawn for this row.
                                            if (barValue.Length != 0)
                                            {
                                                // Drops the one trailing delimiter added after the
                                                // last value: "A|B|" becomes "A|B". The two
                                                // replacements then remove every doubled ∬ and turn
                                                // every "--" into a space. A double hyphen that is
                                                // really part of the data is changed as well.
                                                mObj = barValue.ToString().Remove(barValue.Length - objlabel.delimiter.Length, objlabel.delimiter.Length);
                                                mObj = mObj.ToString().Replace("∬∬", "");
                                                mObj = mObj.ToString().Replace("--", " ");
                                            }
                                        }
                                        else
                                        {
                                            // In the single-field case the name is cleaned of new
                                            // lines and outer spaces only for GetProperty; the
                                            // keyword tests below compare the untrimmed
                                            // datasourcetext.
                                            System.Reflection.PropertyInfo prop = myType.GetProperty(objlabel.datasourcetext.ToString().Replace(Environment.NewLine, string.Empty).Trim());
                                            try
                                            {
                                                // The keyword tests lower-case datasourcetext, so
                                                // Static and STATIC both select the sample text.
                                                if (objlabel.datasourcetext.ToString().ToLower() == "static")
                                                {
                                                    mObj = objlabel.testdata.ToString();
                                                }
                                                else if (objlabel.datasourcetext.ToString().ToLower() == "itemincrement")
                                                {
                                                    mObj = Counter.ToString();
                                                }
                                                else if (objlabel.datasourcetext.ToString().ToLower() == "TimeStamp".ToLower())
                                                {
                                                    DateTime currentdatetime;
                                                    currentdatetime = DateTime.Now;
                                                    // ModGlobal.TimeStamp supplies the format string.
                                                    // Day and month names and the separators in the
                                                    // result follow the current culture.
                                                    mObj = currentdatetime.ToString(ModGlobal.TimeStamp);
                                                }
                                                else if (objlabel.datasourcetext.ToString().ToLower() == "DateStamp".ToLower())
                                                {
                                                    DateTime currentdatetime;
                                                    currentdatetime = DateTime.Now;
                                                    currentdatetime = currentdatetime.AddDays(ModGlobal.DateShift);
                                                    // Convert.ToString lets DataStamp be of any type. An
                                                    // empty result makes DateTime.ToString fall back to
                                                    // the general date and time pattern.
                                                    mObj = currentdatetime.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                }

                                                else if (objlabel.datasourcetext.ToLower() == "salesprice")
                                                {
                                                    // GetValue reads the property found for
                                                    // datasourcetext. If none was found, or the value is
                                                    // null, the call or the ToString below throws and
                                                    // the catch tries the extension dictionary.
                                                    mObj = prop.GetValue((clsInvoiceLine)objdatasource[intval], null);
                                                    // TryParse uses the current culture: under a
                                                    // comma-decimal culture 12,5 parses as 12.5 and is
                                                    // formatted back as 12,50.
                                                    parcetedval = Double.TryParse(mObj.ToString(), out valuetry);
                                                    if (parcetedval)
                                                    {
                                                        // N2 follows the current culture and adds group
                                                        // separators. 1234.5 becomes "1,234.50" under a
                                                        // United States culture, and that text is what gets
                                                        // encoded.
                                                        mObj = Convert.ToDouble(mObj.ToString()).ToString("N2");
                                                    }
                                                    else
                                                    {
                                                        // Text that does not parse, such as n/a, passes
                                                        // through unchanged.
                                                        mObj = mObj.ToString();
                                                    }

                                                }
                                                else if (objlabel.datasourcetext.ToString().ToLower() == "InvoiceLineItemRefFullName".ToLower() && mQB.GetLabelConfigSettings("SubItemOfBarcode") == "1" &&
                                                        !string.IsNullOrEmpty(((clsInvoiceLine)objdatasource[intval]).SubItemof))
                                                {
                                                    // With SubItemOfBarcode 1, SubItemof Shirts and item
                                                    // Blue, the value becomes Shirts:Blue. A null
                                                    // InvoiceLineItemRefFullName makes ToString throw,
                                                    // and the catch then tries the extension dictionary.
                                                    mObj = ((clsInvoiceLine)objdatasource[intval]).SubItemof.ToString() + ":" + ((clsInvoiceLine)objdatasource[intval]).InvoiceLineItemRefFullName.ToString();
                                                }
                                                else
                                                {
                                                    // A property whose value is null leaves mObj null,
                                                    // which becomes an empty Code below and draws
                                                    // nothing.
                                                    mObj = prop.GetValue((clsInvoiceLine)objdatasource[intval], null);
                                                }

                                            }
                                            catch (Exception)
                                            {
                                                // Clearing mObj first keeps a failed lookup from
                                                // reusing the previous field's value.
                                                mObj = string.Empty;
                                                try
                                                {
                                                    string mstrdata = string.Empty;
                                                    // datasourcetext is tried before datasource, so when
                                                    // both names have entries the datasourcetext one
                                                    // wins.
                                                    if (lobjDataExtension.ContainsKey(objlabel.datasourcetext.Trim().ToUpper()))
                                                    {
                                                        lobjDataExtension.TryGetValue(objlabel.datasourcetext.Trim().ToUpper(), out mstrdata);
                                                        mObj = mstrdata;
                                                    }
                                                    else if (lobjDataExtension.ContainsKey(objlabel.datasource.Trim().ToUpper()))
                                                    {
                                                        lobjDataExtension.TryGetValue(objlabel.datasource.Trim().ToUpper(), out mstrdata);
                                                        mObj = mstrdata;
                                                    }
                                                }
                                                catch (Exception)
                                                {
                                                    mObj = string.Empty;
                                                }

                                            }
                                        }

                                        // The SalesPrice value is parsed and formatted again. A
                                        // value already formatted with N2 parses back under the
                                        // same culture and comes out unchanged.
                                        if (objlabel.datasourcetext.ToLower().Trim() == "salesprice" & mObj != null)
                                        {
                                            parcetedval = Double.TryParse(mObj.ToString(), out valuetry);
                                            if (parcetedval)
                                            {
                                                // Code receives the reformatted text: under a United
                                                // States culture 5 becomes 5.00 and 1234 becomes
                                                // 1,234.00.
                                                barcode128.Code = Convert.ToDouble(mObj.ToString()).ToString("N2");
                                            }
                                            else
                                            {
                                                barcode128.Code = mObj != null ? mObj.ToString() : string.Empty;
                                            }
                                        }
                                        else
                                        {
                                            // A null mObj gives an empty Code, which the drawing
                                            // step treats as nothing to draw.
                                            barcode128.Code = mObj != null ? mObj.ToString() : string.Empty;
                                        }
                                    }
                                    // These properties are set once after the row loop, whether or
                                    // not any row produced a value. The empty-code test below
                                    // decides whether anything is drawn.
                                    barcode128.StartStopText = false;
                                    barcode128.CodeType = Barcode.EAN13;
                                    barcode128.ChecksumText = true;
                                    barcode128.GenerateChecksum = true;
                                    barcode128.Extended = true;
                                    try
                                    {
                                        // An empty or null value draws no barcode at all for this
                                        // label.
                                        if (barcode128.Code != null && barcode128.Code != string.Empty)
                                        {

                                            // barcharvisible must read "true" or "false", in any
                                            // case; other text throws and this label is skipped. A
                                            // font size of 0 also hides the digits.
                                            if (_FontSize == 0 || !Convert.ToBoolean(objlabel.barcharvisible))
                                            {
                                                // With Font null no human-readable text is drawn, so
                                                // Size, Baseline and TextAlignment keep their
                                                // defaults.
                                                barcode128.Font = null;
                                            }
                                            else
                                            {
                                                // Helvetica with WinAnsi encoding is a standard PDF
                                                // font, so embedding is switched off and no font
                                                // file is needed.
                                                barcode128.Font = BaseFont.CreateFont(BaseFont.HELVETICA, BaseFont.WINANSI, false);
                                                // The font size is used as given, without the
                                                // _XFactor conversion applied to positions.
                                                barcode128.Size = _FontSize;
                                                if (Convert.ToInt32(objlabel.DataCharView) == 0)
                                                {
                                                    // In iTextSharp a zero or negative baseline puts the
                                                    // text above the bars and a positive one below. The
                                                    // integer division drops fractions: font size 10
                                                    // gives -2 and font size 7 gives -1.
                                                    barcode128.Baseline = Convert.ToSingle(-(Convert.ToInt32(_FontSize) / 4));
                                                }
                                                else
                                                {
                                                    // A positive baseline equal to the font size puts
                                                    // the text one font size below the bars: font size 8
                                                    // gives a baseline of 8.
                                                    barcode128.Baseline = Convert.ToSingle(_FontSize);
                                                }

                                                // Only 0, 1 and 2 select left, centre and right; any
                                                // other number centres. A null value counts as 0,
                                                // but empty text throws and this label is skipped.
                                                switch (Convert.ToInt32(objlabel.DataCharAlign))
                                                {
                                                    case 0:
                                                        barcode128.TextAlignment = Element.ALIGN_LEFT;
                                                        break;
                                                    case 1:
                                                        barcode128.TextAlignment = Element.ALIGN_CENTER;
                                                        break;
                                                    case 2:
                                                        barcode128.TextAlignment = Element.ALIGN_RIGHT;
                                                        break;
                                                    default:
                                                        barcode128.TextAlignment = Element.ALIGN_CENTER;
                                                        break;
                                                }

                                            }
                                            // imgwidth sets the width of the narrowest bar here,
                                            // not the width of the picture. The overall width
                                            // follows from the encoded value.
                                            barcode128.X = Convert.ToSingle(objlabel.imgwidth); ;

                                            iTextSharp.text.Image image128 = barcode128.CreateImageWithBarcode(contentByte, BaseColor.BLACK, BaseColor.BLACK);
                                            // The generated width is kept, and only the height is
                                            // forced to the converted imgheight. An empty
                                            // imgheight gives height 0.
                                            image128.ScaleAbsolute(image128.Width, Convert.ToSingle(_ImgHeight));
                                            // Centring needs a numeric orientation: an empty one
                                            // throws here and this label is skipped, although
                                            // rotation alone would treat it as 0. Other angles
                                            // fall back to the template position.
                                            if (objlabel.LabelAlign == "1")
                                            {
                                                // LabelAlign 1 asks for centring. orientation must
                                                // be numeric text here, and only the four right
                                                // angles are centred.
                                                if (Convert.ToSingle(objlabel.orientation) == 0)
                                                {
                                                    // Centres on the page width. A 192-wide page and an
                                                    // 80-wide barcode give x = 56.
                                                    image128.SetAbsolutePosition(pagewidth / 2 - image128.Width / 2, j);
                                                }
                                                else if (Convert.ToSingle(objlabel.orientation) == 90)
                                                {
                                                    // At 90 and 270 degrees the barcode's width runs up
                                                    // the page, so it is centred on the page height
                                                    // instead.
                                                    image128.SetAbsolutePosition(i, pageheight / 2 - image128.Width / 2);
                                                }
                                                else if (Convert.ToSingle(objlabel.orientation) == 180)
                                                {
                                                    // At 180 degrees the barcode still spans the page
                                                    // width, so it is centred on the width as at 0
                                                    // degrees.
                                                    image128.SetAbsolutePosition(pagewidth / 2 - image128.Width / 2, j);
                                                }
                                                else if (Convert.ToSingle(objlabel.orientation) == 270)
                                                {
                                                    // 270 degrees mirrors 90: the barcode is centred
                                                    // along the page height at the template x.
                                                    image128.SetAbsolutePosition(i, pageheight / 2 - image128.Width / 2);
                                                }
                                                else
                                                {
                                                    // Any other angle, such as 45, keeps the template
                                                    // position even though centring was asked for.
                                                    image128.SetAbsolutePosition(i, j);
                                                }
                                            }
                                            else
                                            {
                                                // Without LabelAlign 1 the barcode sits at the
                                                // converted template point.
                                                image128.SetAbsolutePosition(i, j);
                                            }
                                            // Rotation is applied after placement, using the same
                                            // empty-means-zero rule as pictures.
                                            image128.RotationDegrees = objlabel.orientation != "" ? Convert.ToSingle(objlabel.orientation) : 0;
                                            contentByte.AddImage(image128);
                                        }
                                    }
                                    catch (Exception)
                                    {
                                        // Skips only this label; the rest of the page and the
                                        // other copies still print.
                                        continue;
                                    }
                                }
                                else if (objlabel.barcodetype.ToString().ToLower() == "qrcode")
                                {
                                    string _value = string.Empty;
                                    // qrcodeText is the final payload. It stays empty when no row
                                    // produced text, and then no QR code is drawn.
                                    string qrcodeText = string.Empty;
                                    StringBuilder barValue = new StringBuilder();
                                    // barValue is created once, outside this row loop, unlike the
                                    // Code 128, Code 39 and text branches. Values from every row
                                    // in objdatasource therefore pile up. With two rows yielding
                                    // "A" and "B" and delimiter "|", barValue ends as "A|B|" and
                                    // the QR code encodes "A|B".
                                    for (int intval = 0; intval < objdatasource.Count; intval++)
                                    {
                                        if (!String.IsNullOrEmpty(objlabel.delimiter))
                                        {
                                            // Splitting into tokens works exactly as in the Code
                                            // 128 branch.
                                            _DataExtractByDelimitor = new List<string>();
                                            int barCount = 0;
                                            // strstaticdelimitervalue is read again for each row,
                                            // but it always equals the element's delimiter.
                                            string strstaticdelimitervalue = objlabel.delimiter;
                                            string strBarvalue = objlabel.datasource.Replace(objlabel.delimiter, "~");
                                            _DataExtractByDelimitor = strBarvalue.Split('~').ToList();
                                            foreach (string s in _DataExtractByDelimitor)
                                            {
                                                // Property names are cleaned for GetProperty, while
                                                // keyword tests compare the raw token, as in Code
                                                // 128.
                                                System.Reflection.PropertyInfo prop = myType.GetProperty(s.ToString().Replace(Environment.NewLine, string.Empty).Trim());
                                                try
                                                {
                                                    if (s.ToString().ToLower() == "static")
                                                    {
                                                        // Static gives the element's sample text, which goes
                                                        // into the QR payload like any other value.
                                                        mObj = objlabel.testdata.ToString();
                                                    }
                                                    else if (s.ToString().ToLower() == "Static1".ToLower())
                                                    {
                                                        // Static1 pairs are taken from datasourcetext in the
                                                        // same order as in Code 128.
                                                        string strBarStaticvalue = objlabel.datasourcetext.Replace(objlabel.delimiter, "~");
                                                        List<string> datasource = strBarStaticvalue.Split('~').ToList();
                                                        int totalBarCount = 0;
                                                        foreach (string var in datasource)
                                                        {
                                                            string[] substr = var.Split('∬');
                                                            if (substr.Length > 1)
                                                            {
                                                                if (totalBarCount == barCount)
                                                                {
                                                                    mObj = substr[1];
                                                                    barCount++;
                                                                    break;

                                                                }
                                                                totalBarCount++;
                                                            }
                                                        }
                                                    }
                                                    else if (s.ToString().ToLower() == "TimeStamp".ToLower())
                                                    {
                                                        DateTime currentdatetime;
                                                        currentdatetime = DateTime.Now;
                                                        mObj = currentdatetime.ToString(ModGlobal.TimeStamp);
                                                    }
                                                    else if (s.ToString().ToLower() == "DateStamp".ToLower())
                                                    {
                                                        DateTime currentdatetime;
                                                        currentdatetime = DateTime.Now;
                                                        currentdatetime = currentdatetime.AddDays(ModGlobal.DateShift);
                                                        mObj = currentdatetime.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                    }
                                                    else if (s.ToString().ToLower() == "itemincrement")
                                                    {
                                                        // itemincrement gives the copy number, so the QR
                                                        // code on each page encodes a different count.
                                                        mObj = Counter.ToString();
                                                    }
                                                    else if (s.ToString().ToLower() == "Item Name/Number".ToLower() && mQB.GetLabelConfigSettings("SubItemOfBarcode") == "1" &&
                                                        !string.IsNullOrEmpty(((clsInvoiceLine)objdatasource[intval]).SubItemof))
                                                    {
                                                        // The parent:item join is used here as in the linear
                                                        // barcodes, only when SubItemOfBarcode is 1 and a
                                                        // parent exists.
                                                        mObj = ((clsInvoiceLine)objdatasource[intval]).SubItemof.ToString() + ":" + ((clsInvoiceLine)objdatasource[intval]).InvoiceLineItemRefFullName.ToString();
                                                    }
                                                    else
                                                    {
                                                        // A token that names no property throws here, before
                                                        // the append just below, so only the catch can add
                                                        // its value.
                                                        mObj = prop.GetValue((clsInvoiceLine)objdatasource[intval], null);
                                                    }
                                                    // Unlike Code 128, the append sits inside the try,
                                                    // and the catch below appends its own result.
                                                    if (!String.IsNullOrEmpty(Convert.ToString(mObj)))
                                                    {
                                                        barValue.Append(mObj);
                                                        barValue.Append(strstaticdelimitervalue);
                                                    }

                                                }
                                                catch (Exception)
                                                {
                                                    // Unlike Code 128, this fallback only tries the
                                                    // token itself as a key and never the whole
                                                    // datasource string.
                                                    try
                                                    {
                                                        string mstrdata = string.Empty;
                                                        // The fallback looks up only the token itself,
                                                        // trimmed and upper-cased.
                                                        if (lobjDataExtension.ContainsKey(s.ToString().Trim().ToUpper()))
                                                        {
                                                            lobjDataExtension.TryGetValue(s.ToString().Trim().ToUpper(), out mstrdata);
                                                            mObj = mstrdata;
                                                            // Extension values are appended only when non-empty,
                                                            // like property values.
                                                            if (!String.IsNullOrEmpty(Convert.ToString(mObj)))
                                                            {
                                                                barValue.Append(mObj);
                                                                barValue.Append(strstaticdelimitervalue);
                                                            }
                                                        }
                                                    }
                                                    catch (Exception)
                                                    {
                                                        // A failure in the fallback adds nothing to the
                                                        // payload.
                                                        mObj = string.Empty;
                                                    }

                                                }

                                            }
                                            // The join is rebuilt from the growing barValue after
                                            // each row, so after the last row qrcodeText holds the
                                            // values of every row.
                                            if (barValue.Length != 0)
                                            {
                                                // The trailing separator is removed using
                                                // strstaticdelimitervalue, which has the same length
                                                // as the delimiter.
                                                qrcodeText = barValue.ToString().Remove(barValue.Length - strstaticdelimitervalue.Length, strstaticdelimitervalue.Length);
                                                // This clean-up is repeated just before encoding.
                                                qrcodeText = qrcodeText.Replace("∬∬", "");
                                                qrcodeText = qrcodeText.Replace("--", " ");
                                            }
                                        }
                                        else
                                        {
                                            // The single-field QR path mirrors the single-field
                                            // Code 128 path, including SalesPrice formatting and
                                            // the sub-item join.
                                            System.Reflection.PropertyInfo prop = myType.GetProperty(objlabel.datasourcetext.ToString().Replace(Environment.NewLine, string.Empty).Trim());
                                            try
                                            {
                                                if (objlabel.datasourcetext.ToString().ToLower() == "static")
                                                {
                                                    mObj = objlabel.testdata.ToString();
                                                }
                                                else if (objlabel.datasourcetext.ToString().ToLower() == "itemincrement")
                                                {
                                                    // itemincrement stores the copy number as text.
                                                    mObj = Counter.ToString();
                                                }
                                                else if (objlabel.datasourcetext.ToString().ToLower() == "TimeStamp".ToLower())
                                                {
                                                    DateTime currentdatetime;
                                                    currentdatetime = DateTime.Now;
                                                    mObj = currentdatetime.ToString(ModGlobal.TimeStamp);
                                                }
                                                else if (objlabel.datasourcetext.ToString().ToLower() == "DateStamp".ToLower())
                                                {
                                                    DateTime currentdatetime;
                                                    currentdatetime = DateTime.Now;
                                                    currentdatetime = currentdatetime.AddDays(ModGlobal.DateShift);
                                                    mObj = currentdatetime.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                }
                                                else if (objlabel.datasourcetext.ToLower() == "salesprice")
                                                {
                                                    mObj = prop.GetValue((clsInvoiceLine)objdatasource[intval], null);
                                                    parcetedval = Double.TryParse(mObj.ToString(), out valuetry);
                                                    if (parcetedval)
                                                    {
                                                        // The QR path formats SalesPrice only here; that
                                                        // text goes into the payload without a second parse.
                                                        mObj = Convert.ToDouble(mObj.ToString()).ToString("N2");
                                                    }
                                                    else
                                                    {
                                                        mObj = mObj.ToString();
                                                    }

                                                }
                                                else if (objlabel.datasourcetext.ToString().ToLower() == "InvoiceLineItemRefFullName".ToLower() && mQB.GetLabelConfigSettings("SubItemOfBarcode") == "1" &&
                                                        !string.IsNullOrEmpty(((clsInvoiceLine)objdatasource[intval]).SubItemof))
                                                {
                                                    mObj = ((clsInvoiceLine)objdatasource[intval]).SubItemof.ToString() + ":" + ((clsInvoiceLine)objdatasource[intval]).InvoiceLineItemRefFullName.ToString();
                                                }
                                                else
                                                {
                                                    // A null property value becomes empty text when
                                                    // qrcodeText is assigned below.
                                                    mObj = prop.GetValue((clsInvoiceLine)objdatasource[intval], null);
                                                }
                                            }
                                            catch (Exception)
                                            {
                                                // Clearing mObj first keeps a failed lookup from
                                                // carrying the previous field's value into the
                                                // payload.
                                                mObj = string.Empty;
                                                try
                                                {
                                                    string mstrdata = string.Empty;
                                                    // datasourcetext is tried before datasource as a
                                                    // key, as in the other single-field paths.
                                                    if (lobjDataExtension.ContainsKey(objlabel.datasourcetext.Trim().ToUpper()))
                                                    {
                                                        lobjDataExtension.TryGetValue(objlabel.datasourcetext.Trim().ToUpper(), out mstrdata);
                                                        mObj = mstrdata;
                                                    }
                                                    else if (lobjDataExtension.ContainsKey(objlabel.datasource.Trim().ToUpper()))
                                                    {
                                                        lobjDataExtension.TryGetValue(objlabel.datasource.Trim().ToUpper(), out mstrdata);
                                                        mObj = mstrdata;
                                                    }
                                                }
                                                catch (Exception)
                                                {
                                                    mObj = string.Empty;
                                                }

                                            }
                                            // Without a delimiter each row replaces the text, so
                                            // the last row wins. A null mObj becomes empty text.
                                            qrcodeText = Convert.ToString(mObj);
                                        }

                                    }
                                    // This try covers sizing, encoding and placement; any failure
                                    // skips only this QR element.
                                    try
                                    {
                                        // A blank payload draws nothing for this label.
                                        if (!string.IsNullOrWhiteSpace(qrcodeText))
                                        {
                                            // Converts imgwidth plus 0.25 to page units. An
                                            // imgwidth of 0.75 gives 1.0 / 0.010416, about 96.01,
                                            // rounded to 96. Decimal rounding sends exact halves
                                            // to the even number.
                                            valueimg = Convert.ToDouble(objlabel.imgwidth) + 0.25;

                                            valuesTR = objlabel.imgwidth != "" ? valueimg / _XFactor : 0;
                                            // The rounded size must fit in an Int32. A huge
                                            // imgwidth overflows here, and the catch skips the
                                            // element.
                                            valuesnew = Convert.ToInt32(Math.Round(Convert.ToDecimal(valuesTR)));

                                            // Applied again after the join, so values set without
                                            // a delimiter get the same ∬∬ and "--" clean-up.
                                            qrcodeText = qrcodeText.Replace("∬∬", "");
                                            // Text made only of ∬ pairs becomes empty after this
                                            // clean-up but still reaches the encoder, because the
                                            // blank test ran earlier.
                                            qrcodeText = qrcodeText.Replace("--", " ");
                                            // The same figure is used for width and height, so the
                                            // symbol is square.
                                            BarcodeQRCode qrcode = new BarcodeQRCode(qrcodeText, valuesnew, valuesnew, null);
                                            // GetImage returns an iTextSharp image of the symbol.
                                            // Null hints leave the encoding options at the
                                            // library's defaults.
                                            iTextSharp.text.Image img = qrcode.GetImage();
                                            // The QR image is centred in the same way as the
                                            // linear barcodes.
                                            if (objlabel.LabelAlign == "1")
                                            {
                                                // Centring uses img.Width, the width of the
                                                // generated symbol.
                                                if (Convert.ToSingle(objlabel.orientation) == 0)
                                                {
                                                    img.SetAbsolutePosition(pagewidth / 2 - img.Width / 2, j);
                                                }
                                                else if (Convert.ToSingle(objlabel.orientation) == 90)
                                                {
                                                    img.SetAbsolutePosition(i, pageheight / 2 - img.Width / 2);
                                                }
                                                else if (Convert.ToSingle(objlabel.orientation) == 180)
                                                {
                                                    img.SetAbsolutePosition(pagewidth / 2 - img.Width / 2, j);
                                                }
                                                else if (Convert.ToSingle(objlabel.orientation) == 270)
                                                {
                                                    img.SetAbsolutePosition(i, pageheight / 2 - img.Width / 2);
                                                }
                                                else
                                                {
                                                    img.SetAbsolutePosition(i, j);
                                                }
                                            }
                                            else
                                            {
                                                img.SetAbsolutePosition(i, j);
                                            }
                                            // Rotation follows the same empty-means-zero rule as
                                            // the linear barcodes.
                                            img.RotationDegrees = objlabel.orientation != "" ? Convert.ToSingle(objlabel.orientation) : 0;
                                            contentByte.AddImage(img);
                                        }
                                    }
                                    catch (Exception)
                                    {
                                        // A failure while drawing skips only this QR label.
                                        continue;
                                    }
                                }
                                else if (objlabel.barcodetype.ToString().ToLower() == "datamatrix")
                                {
                                    string _value = string.Empty;
                                    // iText carries the Data Matrix payload out of the row loop.
                                    // It stays empty when no row produced text, and then nothing
                                    // is drawn.
                                    string iText = string.Empty;
                                    StringBuilder barValue = new StringBuilder();
                                    // As with QR, barValue lives outside the row loop, so every
                                    // row's values are joined into one Data Matrix payload. Only
                                    // the final trailing delimiter is trimmed from that payload.
                                    for (int intval = 0; intval < objdatasource.Count; intval++)
                                    {
                                        // Delimited fields are split and resolved exactly as in
                                        // the QR branch.
                                        if (!String.IsNullOrEmpty(objlabel.delimiter))
                                        {
                                            _DataExtractByDelimitor = new List<string>();
                                            int barCount = 0;
                                            string strstaticdelimitervalue = objlabel.delimiter;
                                            string strBarvalue = objlabel.datasource.Replace(objlabel.delimiter, "~");
                                            _DataExtractByDelimitor = strBarvalue.Split('~').ToList();
                                            foreach (string s in _DataExtractByDelimitor)
                                            {
                                                System.Reflection.PropertyInfo prop = myType.GetProperty(s.ToString().Replace(Environment.NewLine, string.Empty).Trim());
                                                try
                                                {
                                                    if (s.ToString().ToLower() == "static")
                                                    {
                                                        mObj = objlabel.testdata.ToString();
                                                    }
                                                    else if (s.ToString().ToLower() == "Static1".ToLower())
                                                    {
                                                        string strBarStaticvalue = objlabel.datasourcetext.Replace(objlabel.delimiter, "~");
                                                        List<string> datasource = strBarStaticvalue.Split('~').ToList();
                                                        int totalBarCount = 0;
                                                        foreach (string var in datasource)
                                                        {
                                                            string[] substr = var.Split('∬');
                                                            if (substr.Length > 1)
                                                            {
                                                                if (totalBarCount == barCount)
                                                                {
                                                                    mObj = substr[1];
                                                                    barCount++;
                                                                    break;

                                                                }
                                                                totalBarCount++;
                                                            }
                                                        }
                                                    }
                                                    else if (s.ToString().ToLower() == "TimeStamp".ToLower())
                                                    {
                                                        DateTime currentdatetime;
                                                        currentdatetime = DateTime.Now;
                                                        mObj = currentdatetime.ToString(ModGlobal.TimeStamp);
                                                    }
                                                    else if (s.ToString().ToLower() == "DateStamp".ToLower())
                                                    {
                                                        DateTime currentdatetime;
                                                        currentdatetime = DateTime.Now;
                                                        currentdatetime = currentdatetime.AddDays(ModGlobal.DateShift);
                                                        mObj = currentdatetime.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                    }
                                                    else if (s.ToString().ToLower() == "itemincrement")
                                                    {
                                                        // itemincrement gives the copy number as text.
                                                        mObj = Counter.ToString();
                                                    }
                                                    else if (s.ToString().ToLower() == "Item Name/Number".ToLower() && mQB.GetLabelConfigSettings("SubItemOfBarcode") == "1" &&
                                                        !string.IsNullOrEmpty(((clsInvoiceLine)objdatasource[intval]).SubItemof))
                                                    {
                                                        mObj = ((clsInvoiceLine)objdatasource[intval]).SubItemof.ToString() + ":" + ((clsInvoiceLine)objdatasource[intval]).InvoiceLineItemRefFullName.ToString();
                                                    }
                                                    else
                                                    {
                                                        // A token that is not a property throws here and is
                                                        // handled by the catch below.
                                                        mObj = prop.GetValue((clsInvoiceLine)objdatasource[intval], null);
                                                    }
                                                    // The successful read is appended inside the try, as
                                                    // in the QR branch.
                                                    if (!String.IsNullOrEmpty(Convert.ToString(mObj)))
                                                    {
                                                        barValue.Append(mObj);
                                                        barValue.Append(strstaticdelimitervalue);
                                                    }

                                                }
                                                catch (Exception)
                                                {
                                                    try
                                                    {
                                                        string mstrdata = string.Empty;
                                                        // Only the token itself is tried as a key.
                                                        if (lobjDataExtension.ContainsKey(s.ToString().Trim().ToUpper()))
                                                        {
                                                            lobjDataExtension.TryGetValue(s.ToString().Trim().ToUpper(), out mstrdata);
                                                            mObj = mstrdata;
                                                            if (!String.IsNullOrEmpty(Convert.ToString(mObj)))
                                                            {
                                                                barValue.Append(mObj);
                                                                barValue.Append(strstaticdelimitervalue);
                                                            }
                                                        }
                                                    }
                                                    catch (Exception)
                                                    {
                                                        mObj = string.Empty;
                                                    }

                                                }

                                            }
                                            if (barValue.Length != 0)
                                            {
                                                // The trim is recomputed from the accumulated
                                                // barValue after each row, so only the final
                                                // delimiter is ever removed.
                                                iText = barValue.ToString().Remove(barValue.Length - strstaticdelimitervalue.Length, strstaticdelimitervalue.Length);
                                                iText = iText.Replace("∬∬", "");
                                                iText = iText.Replace("--", " ");
                                            }
                                        }
                                        else
                                        {
                                            // A single-field Data Matrix resolves like the QR
                                            // single-field path, and the last row's value ends in
                                            // iText.
                                            System.Reflection.PropertyInfo prop = myType.GetProperty(objlabel.datasourcetext.ToString().Replace(Environment.NewLine, string.Empty).Trim());
                                            try
                                            {
                                                if (objlabel.datasourcetext.ToString().ToLower() == "static")
                                                {
                                                    mObj = objlabel.testdata.ToString();
                                                }
                                                else if (objlabel.datasourcetext.ToString().ToLower() == "itemincrement")
                                                {
                                                    mObj = Counter.ToString();
                                                }
                                                else if (objlabel.datasourcetext.ToString().ToLower() == "TimeStamp".ToLower())
                                                {
                                                    DateTime currentdatetime;
                                                    currentdatetime = DateTime.Now;
                                                    mObj = currentdatetime.ToString(ModGlobal.TimeStamp);
                                                }
                                                else if (objlabel.datasourcetext.ToString().ToLower() == "DateStamp".ToLower())
                                                {
                                                    DateTime currentdatetime;
                                                    currentdatetime = DateTime.Now;
                                                    currentdatetime = currentdatetime.AddDays(ModGlobal.DateShift);
                                                    mObj = currentdatetime.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                }
                                                else if (objlabel.datasourcetext.ToLower() == "salesprice")
                                                {
                                                    mObj = prop.GetValue((clsInvoiceLine)objdatasource[intval], null);
                                                    parcetedval = Double.TryParse(mObj.ToString(), out valuetry);
                                                    if (parcetedval)
                                                    {
                                                        // SalesPrice is formatted with N2 here and encoded
                                                        // without a second parse.
                                                        mObj = Convert.ToDouble(mObj.ToString()).ToString("N2");
                                                    }
                                                    else
                                                    {
                                                        mObj = mObj.ToString();
                                                    }

                                                }
                                                else if (objlabel.datasourcetext.ToString().ToLower() == "InvoiceLineItemRefFullName".ToLower() && mQB.GetLabelConfigSettings("SubItemOfBarcode") == "1" &&
                                                        !string.IsNullOrEmpty(((clsInvoiceLine)objdatasource[intval]).SubItemof))
                                                {
                                                    mObj = ((clsInvoiceLine)objdatasource[intval]).SubItemof.ToString() + ":" + ((clsInvoiceLine)objdatasource[intval]).InvoiceLineItemRefFullName.ToString();
                                                }
                                                else
                                                {
                                                    mObj = prop.GetValue((clsInvoiceLine)objdatasource[intval], null);
                                                }
                                            }
                                            catch (Exception)
                                            {
                                                // Clearing mObj first keeps a failed lookup from
                                                // carrying the previous value.
                                                mObj = string.Empty;
                                                try
                                                {
                                                    string mstrdata = string.Empty;
                                                    if (lobjDataExtension.ContainsKey(objlabel.datasourcetext.Trim().ToUpper()))
                                                    {
                                                        lobjDataExtension.TryGetValue(objlabel.datasourcetext.Trim().ToUpper(), out mstrdata);
                                                        mObj = mstrdata;
                                                    }
                                                    else if (lobjDataExtension.ContainsKey(objlabel.datasource.Trim().ToUpper()))
                                                    {
                                                        lobjDataExtension.TryGetValue(objlabel.datasource.Trim().ToUpper(), out mstrdata);
                                                        mObj = mstrdata;
                                                    }
                                                }
                                                catch (Exception)
                                                {
                                                    mObj = string.Empty;
                                                }

                                            }
                                            // Convert.ToString turns a null value into empty text,
                                            // which the blank test below rejects.
                                            iText = Convert.ToString(mObj);
                                        }

                                    }
                                    try
                                    {
                                        // A payload of only whitespace draws nothing.
                                        if (!string.IsNullOrWhiteSpace(iText))
                                        {
                                            // Both sides come from imgwidth, so the symbol is
                                            // square. imgwidth must be whole-number text here:
                                            // "1.5" throws and this label is skipped. Note that
                                            // imgwidth is not converted the way the QR size is.
                                            int wDM = Convert.ToInt32(objlabel.imgwidth);
                                            // Width and height receive the same number, so the
                                            // requested symbol is square. These are ZXing pixel
                                            // counts, not converted page units.
                                            int hDM = Convert.ToInt32(objlabel.imgwidth);
                                            // A margin of 0 asks ZXing for no quiet zone around
                                            // the symbol.
                                            int intMargin = 0;
                                            // ZXing encodes the Data Matrix; the QR options object
                                            // only carries Width, Height and Margin here.
                                            BarcodeWriterPixelData barcodeWriter = new BarcodeWriterPixelData
                                            {
                                                Format = BarcodeFormat.DATA_MATRIX,
                                                Options = new ZXing.QrCode.QrCodeEncodingOptions
                                                {
                                                    Height = hDM,
                                                    Width = wDM,
                                                    Margin = intMargin
                                                }
                                            };
                                            // Write encodes iText and returns raw pixel data,
                                            // which the next call turns into a bitmap for
                                            // iTextSharp.
                                            ZXing.Rendering.PixelData pixelData = barcodeWriter.Write(iText);

                                            var imageToAddToDocument = iTextSharp.text.Image.GetInstance(pixelData.ToBitmap(),
                                                                   iTextSharp.text.BaseColor.BLACK);

                                            // GetInstance is given a bitmap with black as the
                                            // colour for its dark pixels, so the symbol is drawn
                                            // in black.
                                            if (imageToAddToDocument != null)
                                            {
                                                // Centring for Data Matrix follows the same rules as
                                                // the linear barcodes.
                                                if (objlabel.LabelAlign == "1")
                                                {
                                                    // Centring uses the width of the image built from
                                                    // the bitmap.
                                                    if (Convert.ToSingle(objlabel.orientation) == 0)
                                                    {
                                                        imageToAddToDocument.SetAbsolutePosition(pagewidth / 2 - imageToAddToDocument.Width / 2, j);
                                                    }
                                                    else if (Convert.ToSingle(objlabel.orientation) == 90)
                                                    {
                                                        imageToAddToDocument.SetAbsolutePosition(i, pageheight / 2 - imageToAddToDocument.Width / 2);
                                                    }
                                                    else if (Convert.ToSingle(objlabel.orientation) == 180)
                                                    {
                                                        imageToAddToDocument.SetAbsolutePosition(pagewidth / 2 - imageToAddToDocument.Width / 2, j);
                                                    }
                                                    else if (Convert.ToSingle(objlabel.orientation) == 270)
                                                    {
                                                        imageToAddToDocument.SetAbsolutePosition(i, pageheight / 2 - imageToAddToDocument.Width / 2);
                                                    }
                                                    else
                                                    {
                                                        imageToAddToDocument.SetAbsolutePosition(i, j);
                                                    }
                                                }
                                                else
                                                {
                                                    imageToAddToDocument.SetAbsolutePosition(i, j);
                                                }
                                                imageToAddToDocument.RotationDegrees = objlabel.orientation != "" ? Convert.ToSingle(objlabel.orientation) : 0;
                                                // Rotation is applied after placement, as with the
                                                // other barcodes.
                                                contentByte.AddImage(imageToAddToDocument);
                                            }

                                        }
                                    }
                                    catch (Exception)
                                    {
                                        // A failure while drawing skips only this Data Matrix
                                        // label.
                                        continue;
                                    }
                                }
                                else if (objlabel.barcodetype.ToString().ToLower() == "upc-a")
                                {
                                    // UPC-A has no delimited form: only datasourcetext selects its
                                    // value, and each row is tried in turn.
                                    BarcodeEAN eanUpcCode = new BarcodeEAN();
                                    // Code is only assigned when the checksum test passes. A row
                                    // that fails keeps the previous row's value, or null if none
                                    // passed. With no passing row the barcode is skipped.
                                    for (int intval = 0; intval < objdatasource.Count; intval++)
                                    {
                                        // GetProperty returns null for a name that is not a
                                        // property, and the GetValue below then throws into the
                                        // fallback.
                                        System.Reflection.PropertyInfo prop = myType.GetProperty(objlabel.datasourcetext.ToString().Replace(Environment.NewLine, string.Empty).Trim());
                                        try
                                        {
                                            // Keyword matching lower-cases datasourcetext, as in
                                            // the other single-field paths.
                                            if (objlabel.datasourcetext.ToString().ToLower() == "static")
                                            {
                                                mObj = objlabel.testdata.ToString();
                                            }
                                            else if (objlabel.datasourcetext.ToString().ToLower() == "TimeStamp".ToLower())
                                            {
                                                DateTime currentdatetime;
                                                currentdatetime = DateTime.Now;
                                                mObj = currentdatetime.ToString(ModGlobal.TimeStamp);
                                            }
                                            else if (objlabel.datasourcetext.ToString().ToLower() == "DateStamp".ToLower())
                                            {
                                                DateTime currentdatetime;
                                                currentdatetime = DateTime.Now;
                                                currentdatetime = currentdatetime.AddDays(ModGlobal.DateShift);
                                                mObj = currentdatetime.ToString(Convert.ToString(ModGlobal.DataStamp));
                                            }
                                            else if (objlabel.datasourcetext.ToString().ToLower() == "itemincrement")
                                            {
                                                // itemincrement gives the copy number as text before
                                                // the digit step below.
                                                mObj = Counter.ToString();
                                            }
                                            else if (objlabel.datasourcetext.ToLower() == "salesprice")
                                            {
                                                // A null SalesPrice value makes ToString throw and
                                                // sends the field to the fallback.
                                                mObj = prop.GetValue((clsInvoiceLine)objdatasource[intval], null);
                                                parcetedval = Double.TryParse(mObj.ToString(), out valuetry);
                                                if (parcetedval)
                                                {
                                                    mObj = Convert.ToDouble(mObj.ToString()).ToString("N2");
                                                }
                                                else
                                                {
                                                    mObj = mObj.ToString();
                                                }

                                            }
                                            else if (objlabel.datasourcetext.ToString().ToLower() == "InvoiceLineItemRefFullName".ToLower() && mQB.GetLabelConfigSettings("SubItemOfBarcode") == "1" &&
                                                        !string.IsNullOrEmpty(((clsInvoiceLine)objdatasource[intval]).SubItemof))
                                            {
                                                // The sub-item join adds a colon. Such a value then
                                                // goes through the digit step and the checksum test
                                                // like any other.
                                                mObj = ((clsInvoiceLine)objdatasource[intval]).SubItemof.ToString() + ":" + ((clsInvoiceLine)objdatasource[intval]).InvoiceLineItemRefFullName.ToString();
                                            }
                                            else
                                            {
                                                mObj = prop.GetValue((clsInvoiceLine)objdatasource[intval], null);
                                            }
                                        }
                                        catch (Exception)
                                        {
                                            // The fallback for UPC-A tries datasourcetext and then
                                            // datasource as keys, like the non-delimited branches.
                                            mObj = string.Empty;
                                            // The fallback runs inside its own try, so a failure
                                            // there leaves mObj empty.
                                            try
                                            {
                                                string mstrdata = string.Empty;
                                                if (lobjDataExtension.ContainsKey(objlabel.datasourcetext.Trim().ToUpper()))
                                                {
                                                    lobjDataExtension.TryGetValue(objlabel.datasourcetext.Trim().ToUpper(), out mstrdata);
                                                    mObj = mstrdata;
                                                }
                                                else if (lobjDataExtension.ContainsKey(objlabel.datasource.Trim().ToUpper()))
                                                {
                                                    lobjDataExtension.TryGetValue(objlabel.datasource.Trim().ToUpper(), out mstrdata);
                                                    mObj = mstrdata;
                                                }
                                            }
                                            catch (Exception)
                                            {
                                                mObj = string.Empty;
                                            }

                                        }
                                        // The value from GetUPCDigit is appended before
                                        // validation. A null mObj becomes an empty string first.
                                        mObj = mObj + GetUPCDigit(Convert.ToString(mObj), openWith);
                                        // The value is accepted when it passes
                                        // ValidateChecksumDigit or when openWith holds true for
                                        // "Digit".
                                        if (ValidateChecksumDigit(Convert.ToString(mObj)) || openWith["Digit"])
                                        {
                                            if (objlabel.datasourcetext.ToLower().Trim() == "salesprice")
                                            {
                                                // The test parses the sample testdata, not the
                                                // resolved value. When the sample parses, the
                                                // resolved value is what gets formatted with N2.
                                                parcetedval = Double.TryParse(objlabel.testdata.Trim(), out valuetry);
                                                if (parcetedval)
                                                {
                                                    eanUpcCode.Code = Convert.ToDouble(mObj.ToString()).ToString("N2");
                                                }
                                                else
                                                {
                                                    // When the sample does not parse, the resolved value
                                                    // is used as it is.
                                                    eanUpcCode.Code = mObj != null ? mObj.ToString() : string.Empty;
                                                }
                                            }
                                            else
                                            {
                                                // mObj is never null here, because the concatenation
                                                // above always yields a string.
                                                eanUpcCode.Code = mObj != null ? mObj.ToString() : string.Empty;
                                            }
                                        }
                                    }
                                    // StartStopText and Extended are set even when no value was
                                    // accepted. The null check below then skips drawing.
                                    eanUpcCode.StartStopText = false;
                                    // UPCA makes BarcodeEAN lay out a UPC-A symbol from the
                                    // accepted Code.
                                    eanUpcCode.CodeType = Barcode.UPCA;
                                    eanUpcCode.Extended = true;
                                    // Any failure while drawing skips only this UPC-A element.
                                    try
                                    {
                                        // An unset or empty Code means no row was accepted, and
                                        // nothing is drawn.
                                        if (eanUpcCode.Code != null && eanUpcCode.Code != string.Empty)
                                        {
                                            // The font is always created here; unlike Code 128 and
                                            // Code 39, a font size of 0 does not hide the digits.
                                            // Only barcharvisible does.
                                            eanUpcCode.Font = BaseFont.CreateFont(BaseFont.HELVETICA, BaseFont.WINANSI, false);
                                            // Size takes the template font size as given, without
                                            // conversion.
                                            eanUpcCode.Size = _FontSize;
                                            if (!Convert.ToBoolean(objlabel.barcharvisible))
                                            {
                                                eanUpcCode.Font = null;
                                            }
                                            else
                                            {
                                                // DataCharView must be numeric text or null. Other
                                                // text throws into the catch, which skips the
                                                // element.
                                                if (Convert.ToInt32(objlabel.DataCharView) == 0)
                                                {
                                                    // Same baseline rule as Code 128: DataCharView 0
                                                    // puts the digits above the bars.
                                                    eanUpcCode.Baseline = Convert.ToSingle(-(Convert.ToInt32(_FontSize) / 4));
                                                }
                                                else
                                                {
                                                    // Any non-zero DataCharView puts the digits below
                                                    // the bars, one font size down.
                                                    eanUpcCode.Baseline = Convert.ToSingle(_FontSize);
                                                }
                                                // DataCharAlign uses the same codes as the other
                                                // barcodes: 0 left, 1 centre, 2 right, and anything
                                                // else centre.
                                                switch (Convert.ToInt32(objlabel.DataCharAlign))
                                                {
                                                    case 0:
                                                        eanUpcCode.TextAlignment = Element.ALIGN_LEFT;
                                                        break;
                                                    case 1:
                                                        eanUpcCode.TextAlignment = Element.ALIGN_CENTER;
                                                        break;
                                                    case 2:
                                                        eanUpcCode.TextAlignment = Element.ALIGN_RIGHT;
                                                        break;
                                                    default:
                                                        eanUpcCode.TextAlignment = Element.ALIGN_CENTER;
                                                        break;
                                                }

                                            }
                                            // X takes the raw imgwidth as the narrowest bar width,
                                            // as in Code 128.
                                            eanUpcCode.X = Convert.ToSingle(objlabel.imgwidth);

                                            // The bars and the human-readable digits are both
                                            // black.
                                            iTextSharp.text.Image imageEAN = eanUpcCode.CreateImageWithBarcode(contentByte, BaseColor.BLACK, BaseColor.BLACK);
                                            // An empty imgheight gives a UPC-A image of zero
                                            // height.
                                            imageEAN.ScaleAbsolute(imageEAN.Width, Convert.ToSingle(_ImgHeight));
                                            // UPC-A uses the same centring rules.
                                            if (objlabel.LabelAlign == "1")
                                            {
                                                // Centring needs a numeric orientation. Empty text
                                                // throws into the catch and skips the element.
                                                if (Convert.ToSingle(objlabel.orientation) == 0)
                                                {
                                                    imageEAN.SetAbsolutePosition(pagewidth / 2 - imageEAN.Width / 2, j);
                                                }
                                                else if (Convert.ToSingle(objlabel.orientation) == 90)
                                                {
                                                    imageEAN.SetAbsolutePosition(i, pageheight / 2 - imageEAN.Width / 2);
                                                }
                                                else if (Convert.ToSingle(objlabel.orientation) == 180)
                                                {
                                                    imageEAN.SetAbsolutePosition(pagewidth / 2 - imageEAN.Width / 2, j);
                                                }
                                                else if (Convert.ToSingle(objlabel.orientation) == 270)
                                                {
                                                    imageEAN.SetAbsolutePosition(i, pageheight / 2 - imageEAN.Width / 2);
                                                }
                                                else
                                                {
                                                    imageEAN.SetAbsolutePosition(i, j);
                                                }
                                            }
                                            else
                                            {
                                                imageEAN.SetAbsolutePosition(i, j);
                                            }
                                            imageEAN.RotationDegrees = objlabel.orientation != "" ? Convert.ToSingle(objlabel.orientation) : 0;
                                            contentByte.AddImage(imageEAN);
                                        }
                                    }
                                    catch (Exception)
                                    {
                                        // A failure while drawing skips only this UPC-A label.
                                        continue;
                                    }
                                }
                                else if (objlabel.barcodetype.ToString().ToLower() == "code39")
                                {
                                    // Code 39 repeats the Code 128 logic with its own barcode
                                    // object; only the final settings differ.
                                    Barcode39 barcode39 = new Barcode39();
                                    // Same per-row overwrite as Code 128: the last row's value
                                    // wins, and an empty objdatasource means nothing is drawn.
                                    for (int intval = 0; intval < objdatasource.Count; intval++)
                                    {
                                        string mstr = string.Empty;
                                        // barValue is rebuilt for each row, so only the last row's
                                        // join reaches Code.
                                        StringBuilder barValue = new StringBuilder();
                                        if (!String.IsNullOrEmpty(objlabel.delimiter))
                                        {
                                            _DataExtractByDelimitor = new List<string>();
                                            int barCount = 0;
                                            string strstaticdelimitervalue = objlabel.delimiter;
                                            string strBarvalue = objlabel.datasource.Replace(objlabel.delimiter, "~");
                                            // Tokens are split exactly as for Code 128.
                                            _DataExtractByDelimitor = strBarvalue.Split('~').ToList();
                                            foreach (string s in _DataExtractByDelimitor)
                                            {
                                                System.Reflection.PropertyInfo prop = myType.GetProperty(s.ToString().Replace(Environment.NewLine, string.Empty).Trim());
                                                try
                                                {
                                                    // Here TimeStamp and DateStamp are tested before
                                                    // itemincrement. The order changes nothing, since a
                                                    // token matches at most one keyword.
                                                    if (s.ToString().ToLower() == "static")
                                                    {
                                                        mObj = objlabel.testdata.ToString();
                                                    }
                                                    else if (s.ToString().ToLower() == "Static1".ToLower())
                                                    {
                                                        string strBarStaticvalue = objlabel.datasourcetext.Replace(objlabel.delimiter, "~");
                                                        List<string> datasource = strBarStaticvalue.Split('~').ToList();
                                                        int totalBarCount = 0;
                                                        foreach (string var in datasource)
                                                        {
                                                            string[] substr = var.Split('∬');
                                                            if (substr.Length > 1)
                                                            {
                                                                if (totalBarCount == barCount)
                                                                {
                                                                    // Static1 pairs are used up in order, one per
                                                                    // Static1 token, as in Code 128.
                                                                    mObj = substr[1];
                                                                    barCount++;
                                                                    break;

                                                                }
                                                                totalBarCount++;
                                                            }
                                                        }
                                                    }
                                                    else if (s.ToString().ToLower() == "TimeStamp".ToLower())
                                                    {
                                                        DateTime currentdatetime;
                                                        currentdatetime = DateTime.Now;
                                                        mObj = currentdatetime.ToString(ModGlobal.TimeStamp);
                                                    }
                                                    else if (s.ToString().ToLower() == "DateStamp".ToLower())
                                                    {
                                                        DateTime currentdatetime;
                                                        currentdatetime = DateTime.Now;
                                                        currentdatetime = currentdatetime.AddDays(ModGlobal.DateShift);
                                                        mObj = currentdatetime.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                    }
                                                    else if (s.ToString().ToLower() == "itemincrement")
                                                    {
                                                        mObj = Counter.ToString();
                                                    }
                                                    else if (s.ToString().ToLower() == "Item Name/Number".ToLower() && mQB.GetLabelConfigSettings("SubItemOfBarcode") == "1" &&
                                                        !string.IsNullOrEmpty(((clsInvoiceLine)objdatasource[intval]).SubItemof))
                                                    {
                                                        mObj = ((clsInvoiceLine)objdatasource[intval]).SubItemof.ToString() + ":" + ((clsInvoiceLine)objdatasource[intval]).InvoiceLineItemRefFullName.ToString();
                                                    }
                                                    else
                                                    {
                                                        // A token that is not a property throws here and is
                                                        // resolved in the catch.
                                                        mObj = prop.GetValue((clsInvoiceLine)objdatasource[intval], null);
                                                    }

                                                }
                                                catch (Exception)
                                                {
                                                    // Code 39 uses the same two-step fallback as Code
                                                    // 128: the token first, then the whole datasource.
                                                    mObj = string.Empty;
                                                    try
                                                    {
                                                        string mstrdata = string.Empty;
                                                        if (lobjDataExtension.ContainsKey(s.Trim().ToUpper()))
                                                        {
                                                            lobjDataExtension.TryGetValue(s.Trim().ToUpper(), out mstrdata);
                                                            mObj = mstrdata;
                                                        }
                                                        else if (lobjDataExtension.ContainsKey(objlabel.datasource.Trim().ToUpper()))
                                                        {
                                                            lobjDataExtension.TryGetValue(objlabel.datasource.Trim().ToUpper(), out mstrdata);
                                                            mObj = mstrdata;
                                                        }
                                                    }
                                                    catch (Exception)
                                                    {
                                                        mObj = string.Empty;
                                                    }

                                                }
                                                // Empty values are left out of the join.
                                                if (!String.IsNullOrEmpty(Convert.ToString(mObj)))
                                                {
                                                    barValue.Append(mObj);
                                                    barValue.Append(strstaticdelimitervalue);
                                                }

                                            }
                                            if (barValue.Length != 0)
                                            {
                                                // Same trailing-delimiter trim and clean-up as Code
                                                // 128.
                                                mObj = barValue.ToString().Remove(barValue.Length - objlabel.delimiter.Length, objlabel.delimiter.Length);
                                                mObj = mObj.ToString().Replace("∬∬", "");
                                                mObj = mObj.ToString().Replace("--", " ");
                                            }
                                        }
                                        else
                                        {
                                            // Single-field Code 39 mirrors single-field Code 128.
                                            System.Reflection.PropertyInfo prop = myType.GetProperty(objlabel.datasourcetext.ToString().Replace(Environment.NewLine, string.Empty).Trim());
                                            try
                                            {
                                                if (objlabel.datasourcetext.ToString().ToLower() == "static")
                                                {
                                                    mObj = objlabel.testdata.ToString();
                                                }
                                                else if (objlabel.datasourcetext.ToString().ToLower() == "TimeStamp".ToLower())
                                                {
                                                    DateTime currentdatetime;
                                                    currentdatetime = DateTime.Now;
                                                    mObj = currentdatetime.ToString(ModGlobal.TimeStamp);
                                                }
                                                else if (objlabel.datasourcetext.ToString().ToLower() == "DateStamp".ToLower())
                                                {
                                                    DateTime currentdatetime;
                                                    currentdatetime = DateTime.Now;
                                                    currentdatetime = currentdatetime.AddDays(ModGlobal.DateShift);
                                                    mObj = currentdatetime.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                }
                                                else if (objlabel.datasourcetext.ToString().ToLower() == "itemincrement")
                                                {
                                                    // itemincrement gives the copy number as text.
                                                    mObj = Counter.ToString();
                                                }
                                                else if (objlabel.datasourcetext.ToLower() == "salesprice")
                                                {
                                                    mObj = prop.GetValue((clsInvoiceLine)objdatasource[intval], null);
                                                    parcetedval = Double.TryParse(mObj.ToString(), out valuetry);
                                                    if (parcetedval)
                                                    {
                                                        // SalesPrice is formatted here, then parsed and
                                                        // formatted again after this block.
                                                        mObj = Convert.ToDouble(mObj.ToString()).ToString("N2");
                                                    }
                                                    else
                                                    {
                                                        mObj = mObj.ToString();
                                                    }

                                                }
                                                else if (objlabel.datasourcetext.ToString().ToLower() == "InvoiceLineItemRefFullName".ToLower() && mQB.GetLabelConfigSettings("SubItemOfBarcode") == "1" &&
                                                        !string.IsNullOrEmpty(((clsInvoiceLine)objdatasource[intval]).SubItemof))
                                                {
                                                    mObj = ((clsInvoiceLine)objdatasource[intval]).SubItemof.ToString() + ":" + ((clsInvoiceLine)objdatasource[intval]).InvoiceLineItemRefFullName.ToString();
                                                }
                                                else
                                                {
                                                    mObj = prop.GetValue((clsInvoiceLine)objdatasource[intval], null);
                                                }


                                            }
                                            catch (Exception)
                                            {
                                                // Clearing mObj first keeps a failed lookup from
                                                // reusing the previous value.
                                                mObj = string.Empty;
                                                try
                                                {
                                                    string mstrdata = string.Empty;
                                                    if (lobjDataExtension.ContainsKey(objlabel.datasourcetext.Trim().ToUpper()))
                                                    {
                                                        lobjDataExtension.TryGetValue(objlabel.datasourcetext.Trim().ToUpper(), out mstrdata);
                                                        mObj = mstrdata;
                                                    }
                                                    else if (lobjDataExtension.ContainsKey(objlabel.datasource.Trim().ToUpper()))
                                                    {
                                                        lobjDataExtension.TryGetValue(objlabel.datasource.Trim().ToUpper(), out mstrdata);
                                                        mObj = mstrdata;
                                                    }
                                                }
                                                catch (Exception)
                                                {
                                                    mObj = string.Empty;
                                                }

                                            }
                                        }
                                        // Same reparse of SalesPrice as Code 128. Here the field
                                        // name is not trimmed before the comparison.
                                        if (objlabel.datasourcetext.ToLower() == "salesprice" & mObj != null)
                                        {
                                            parcetedval = Double.TryParse(mObj.ToString(), out valuetry);
                                            if (parcetedval)
                                            {
                                                // Code 39 then encodes text such as 1,234.00;
                                                // Extended covers the comma.
                                                barcode39.Code = Convert.ToDouble(mObj.ToString()).ToString("N2");
                                            }
                                            else
                                            {
                                                barcode39.Code = mObj != null ? mObj.ToString() : string.Empty;
                                            }
                                        }
                                        else
                                        {
                                            // A null mObj gives an empty Code, which means nothing
                                            // is drawn.
                                            barcode39.Code = mObj != null ? mObj.ToString() : string.Empty;
                                        }
                                    }
                                    // Hides the surrounding "*" start and stop characters in the
                                    // printed text. Extended allows the full ASCII range in the
                                    // encoded value.
                                    barcode39.StartStopText = false;
                                    barcode39.Extended = true;
                                    // The catch for Code 39 is empty, so a drawing failure skips
                                    // this element and the loop moves on to the next one.
                                    try
                                    {
                                        // Code 39 draws only when some row left a non-empty Code.
                                        if (barcode39.Code != null && barcode39.Code != string.Empty)
                                        {

                                            // Same hiding rule as Code 128: a zero font size or
                                            // barcharvisible false prints bars only.
                                            if (_FontSize == 0 || !Convert.ToBoolean(objlabel.barcharvisible))
                                            {
                                                barcode39.Font = null;
                                            }
                                            else
                                            {
                                                // The digits use the same built-in Helvetica as the
                                                // other linear barcodes.
                                                barcode39.Font = BaseFont.CreateFont(BaseFont.HELVETICA, BaseFont.WINANSI, false);
                                                barcode39.Size = _FontSize;
                                                // Same baseline rule as the other linear barcodes.
                                                if (Convert.ToInt32(objlabel.DataCharView) == 0)
                                                {
                                                    // With font size 12 the baseline is -3, which places
                                                    // the digits above the bars.
                                                    barcode39.Baseline = Convert.ToSingle(-(Convert.ToInt32(_FontSize) / 4));
                                                }
                                                else
                                                {
                                                    barcode39.Baseline = Convert.ToSingle(_FontSize);
                                                }
                                                // Same alignment mapping as the other linear
                                                // barcodes.
                                                switch (Convert.ToInt32(objlabel.DataCharAlign))
                                                {
                                                    case 0:
                                                        barcode39.TextAlignment = Element.ALIGN_LEFT;
                                                        break;
                                                    case 1:
                                                        barcode39.TextAlignment = Element.ALIGN_CENTER;
                                                        break;
                                                    case 2:
                                                        barcode39.TextAlignment = Element.ALIGN_RIGHT;
                                                        break;
                                                    default:
                                                        barcode39.TextAlignment = Element.ALIGN_CENTER;
                                                        break;
                                                }
                                            }
                                            // X is the narrow bar width, taken from the raw
                                            // imgwidth.
                                            barcode39.X = Convert.ToSingle(objlabel.imgwidth);

                                            // imgwidth again sets the narrowest bar width, as with
                                            // Code 128.
                                            iTextSharp.text.Image image39 = barcode39.CreateImageWithBarcode(contentByte, BaseColor.BLACK, BaseColor.BLACK);
                                            // Only the height is forced; an empty imgheight gives
                                            // 0.
                                            image39.ScaleAbsolute(image39.Width, Convert.ToSingle(_ImgHeight));
                                            // Centring follows the same rules and needs the same
                                            // numeric orientation as Code 128.
                                            if (objlabel.LabelAlign == "1")
                                            {
                                                if (Convert.ToSingle(objlabel.orientation) == 0)
                                                {
                                                    image39.SetAbsolutePosition(pagewidth / 2 - image39.Width / 2, j);
                                                }
                                                else if (Convert.ToSingle(objlabel.orientation) == 90)
                                                {
                                                    image39.SetAbsolutePosition(i, pageheight / 2 - image39.Width / 2);
                                                }
                                                else if (Convert.ToSingle(objlabel.orientation) == 180)
                                                {
                                                    image39.SetAbsolutePosition(pagewidth / 2 - image39.Width / 2, j);
                                                }
                                                else if (Convert.ToSingle(objlabel.orientation) == 270)
                                                {
                                                    image39.SetAbsolutePosition(i, pageheight / 2 - image39.Width / 2);
                                                }
                                                else
                                                {
                                                    image39.SetAbsolutePosition(i, j);
                                                }
                                            }
                                            else
                                            {
                                                image39.SetAbsolutePosition(i, j);
                                            }
                                            image39.RotationDegrees = objlabel.orientation != "" ? Convert.ToSingle(objlabel.orientation) : 0;
                                            contentByte.AddImage(image39);
                                        }
                                    }
                                    catch (Exception)
                                    {
                                    }

                                }


                            }
                            else
                            {
                                // Both flags are set once per label and stay set for the later
                                // rows of the same label.
                                bool bolNoNeedToTrim = false;  //this var is added to take only description column no others
                                // The two flags gate the new-line layout further down: the field
                                // name must mention desc, and LineBreakEnable must be 1.
                                bool bolDescWithEnter = false;  //this var is added to take only description column no others
                                // Helvetica is the fallback for both a missing and an unknown font
                                // type.
                                string fontSelected = "Helvetica";
                                // FontType holds a numeric code as text; a null code is treated as
                                // 0.
                                string fontType = objlabel.FontType;
                                // A missing font type or colour means Helvetica in black.
                                if (fontType == null)
                                {
                                    fontType = "0";
                                }

                                // Black is used unless FontColor holds one of the listed codes.
                                BaseColor fontcololSelected = BaseColor.BLACK;
                                string fontColor = objlabel.FontColor;
                                if (fontColor == null)
                                {
                                    fontColor = "0";
                                }
                                // These are the built-in PDF fonts, so no font file is needed.
                                // Unknown codes fall back to Helvetica.
                                switch (fontType)
                                {

                                    case "0": fontSelected = "Helvetica";
                                        break;
                                    case "1": fontSelected = "Helvetica-Bold";
                                        break;
                                    case "2": fontSelected = "Helvetica-BoldOblique";
                                        break;
                                    case "3": fontSelected = "Helvetica-Oblique";
                                        break;
                                    case "4": fontSelected = "Courier";
                                        break;
                                    case "5": fontSelected = "Courier-Bold";
                                        break;
                                    case "6": fontSelected = "Courier-BoldOblique";
                                        break;
                                    case "7": fontSelected = "Courier-Oblique";
                                        break;
                                    case "8": fontSelected = "Times-Roman";
                                        break;
                                    case "9": fontSelected = "Times-Bold";
                                        break;
                                    // Codes 10 to 13 are compared as text, so "010" does not match
                                    // and falls back to Helvetica.
                                    case "10": fontSelected = "Times-BoldItalic";
                                        break;
                                    case "11": fontSelected = "Times-Italic";
                                        break;
                                    // Symbol and ZapfDingbats draw their own symbol glyphs, so
                                    // ordinary letters do not print as letters.
                                    case "12": fontSelected = "Symbol";
                                        break;
                                    case "13": fontSelected = "ZapfDingbats";
                                        break;
                                    default: fontSelected = "Helvetica";
                                        break;
                                }
                                // select the font properties
                                switch (fontColor)
                                {

                                    // Colour codes are compared as text. Unknown codes print
                                    // black.
                                    case "0": fontcololSelected = BaseColor.BLACK;
                                        break;
                                    case "1": fontcololSelected = BaseColor.GREEN;
                                        break;
                                    case "2": fontcololSelected = BaseColor.WHITE;
                                        break;
                                    case "3": fontcololSelected = BaseColor.MAGENTA;
                                        break;
                                    case "4": fontcololSelected = BaseColor.PINK;
                                        break;
                                    case "5": fontcololSelected = BaseColor.GRAY;
                                        break;
                                    case "6": fontcololSelected = BaseColor.BLUE;
                                        break;
                                    case "7": fontcololSelected = BaseColor.CYAN;
                                        break;
                                    case "8": fontcololSelected = BaseColor.DARK_GRAY;
                                        break;
                                    case "9": fontcololSelected = BaseColor.LIGHT_GRAY;
                                        break;
                                    case "10": fontcololSelected = BaseColor.ORANGE;
                                        break;
                                    case "11": fontcololSelected = BaseColor.RED;
                                        break;
                                    case "12": fontcololSelected = BaseColor.YELLOW;
                                        break;
                                    default: fontcololSelected = BaseColor.BLACK;
                                        break;
                                }
                                // set the font color
                                contentByte.SetColorFill(fontcololSelected);
                                // begin writing the text to the document
                                contentByte.BeginText();
                                // set the font properties
                                contentByte.SetFontAndSize(FontFactory.GetFont(fontSelected).BaseFont, _FontSize);
                                // set the starting position
                                contentByte.SetTextMatrix(i, j);
                                // Every row draws its own text at the same starting point i, j, so
                                // a data source with several rows prints overlapping text. An
                                // empty objdatasource draws nothing, but BeginText and EndText
                                // still stay paired.
                                for (int intval = 0; intval < objdatasource.Count; intval++)
                                {
                                    // mstr holds the text used by the wrap and line-break layouts,
                                    // while the single-line layout and the new-line test use mObj.
                                    // The two are set to the same joined text below.
                                    string mstr = string.Empty;
                                    StringBuilder barValue = new StringBuilder();
                                    // Delimited text fields join their tokens with the delimiter,
                                    // as the linear barcodes do.
                                    if (!String.IsNullOrEmpty(objlabel.delimiter))
                                    {
                                        _DataExtractByDelimitor = new List<string>();
                                        int barCount = 0;
                                        string strstaticdelimitervalue = objlabel.delimiter;
                                        string strBarvalue = objlabel.datasource.Replace(objlabel.delimiter, "~");
                                        _DataExtractByDelimitor = strBarvalue.Split('~').ToList();
                                        foreach (string s in _DataExtractByDelimitor)
                                        {
                                            // Property names are cleaned for GetProperty, while
                                            // keyword tests compare the raw token.
                                            System.Reflection.PropertyInfo prop = myType.GetProperty(s.ToString().Replace(Environment.NewLine, string.Empty).Trim());
                                            try
                                            {
                                                if (s.ToString().ToLower() == "static")
                                                {
                                                    // Static prints the element's sample text.
                                                    mObj = objlabel.testdata.ToString();
                                                }
                                                else if (s.ToString().ToLower() == "Static1".ToLower())
                                                {
                                                    // Static1 pairs are taken from datasourcetext, one
                                                    // per Static1 token, as in the barcode branches.
                                                    string strBarStaticvalue = objlabel.datasourcetext.Replace(objlabel.delimiter, "~");
                                                    List<string> datasource = strBarStaticvalue.Split('~').ToList();
                                                    int totalBarCount = 0;
                                                    foreach (string var in datasource)
                                                    {
                                                        string[] substr = var.Split('∬');
                                                        if (substr.Length > 1)
                                                        {
                                                            if (totalBarCount == barCount)
                                                            {
                                                                mObj = substr[1];
                                                                barCount++;
                                                                break;

                                                            }
                                                            totalBarCount++;
                                                        }
                                                    }
                                                }
                                                else if (s.ToString().ToLower() == "TimeStamp".ToLower())
                                                {
                                                    DateTime currentdatetime;
                                                    currentdatetime = DateTime.Now;
                                                    mObj = currentdatetime.ToString(ModGlobal.TimeStamp);
                                                }
                                                else if (s.ToString().ToLower() == "DateStamp".ToLower())
                                                {
                                                    DateTime currentdatetime;
                                                    currentdatetime = DateTime.Now;
                                                    currentdatetime = currentdatetime.AddDays(ModGlobal.DateShift);
                                                    mObj = currentdatetime.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                }
                                                else if (s.ToString().ToLower() == "itemincrement")
                                                {
                                                    // Counter is stored as an int here. Append and
                                                    // Convert.ToString later turn it into digits, so the
                                                    // twelfth copy shows 12.
                                                    mObj = Counter;
                                                }
                                                else if (s.ToString() == "InvoiceLineDesc" && editDesc != null)
                                                {
                                                    // The trim rules run only when the caller passed
                                                    // editDesc and the token is exactly InvoiceLineDesc,
                                                    // in that case and without spaces.
                                                    if (objlabel.trimTextValue != null && objlabel.trimTextValue != "")
                                                    {
                                                        string value = objlabel.trimTextValue;
                                                        string value1 = objlabel.trimTextValue1 != null ? objlabel.trimTextValue1 : "";
                                                        // trimSelection picks which side of the separator to
                                                        // keep, and it is compared case-sensitively.
                                                        string labeltrim = objlabel.trimSelection;
                                                        // Split cuts at every occurrence of the separator,
                                                        // so trimafter keeps only the piece between the
                                                        // first and second occurrence. With editDesc "Red -
                                                        // Large - Cotton" and separator " - ", trimafter
                                                        // gives "Large" and trimbefore gives "Red". When the
                                                        // separator is absent, trimTextValue1 is tried next
                                                        // with the same rules. Otherwise the whole editDesc
                                                        // is used.
                                                        string[] splitArray = editDesc.ToString().Split(new string[] { value }, StringSplitOptions.None);
                                                        // More than one piece means the separator occurs at
                                                        // least once.
                                                        if (splitArray.Count() > 1)
                                                        {
                                                            if (labeltrim == "trimafter")
                                                            {
                                                                mObj = splitArray[1].ToString();
                                                            }
                                                            else if (labeltrim == "trimbefore")
                                                            {
                                                                mObj = splitArray[0].ToString();
                                                            }
                                                            else
                                                            {
                                                                // Any trimSelection other than trimafter or
                                                                // trimbefore keeps the whole editDesc.
                                                                mObj = editDesc.ToString();
                                                            }
                                                        }
                                                        else if (value1 != "")
                                                        {
                                                            // trimTextValue1 is a second separator, tried only
                                                            // when the first one does not occur.
                                                            splitArray = editDesc.ToString().Split(new string[] { value1 }, StringSplitOptions.None);
                                                            if (splitArray.Count() > 1)
                                                            {
                                                                if (labeltrim == "trimafter")
                                                                {
                                                                    mObj = splitArray[1].ToString();
                                                                }
                                                                else if (labeltrim == "trimbefore")
                                                                {
                                                                    mObj = splitArray[0].ToString();
                                                                }
                                                                else
                                                                {
                                                                    mObj = editDesc.ToString();
                                                                }
                                                            }
                                                            else
                                                            {
                                                                mObj = editDesc.ToString();
                                                            }
                                                        }
                                                        else
                                                        {
                                                            mObj = editDesc.ToString();
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // With no separator configured, the caller's
                                                        // editDesc replaces the row's own description.
                                                        mObj = editDesc.ToString();
                                                    }

                                                }
                                                else if (s.ToString().ToLower() == "PrintLblQty".ToLower())
                                                {
                                                    // Shows the total copy count, not the current copy
                                                    // number.
                                                    mObj = Convert.ToInt32(InvoiceQuantity);
                                                }
                                                else if (s.ToString().ToLower() == "entryone")
                                                {
                                                    // Blank or missing values print as empty text rather
                                                    // than falling through to property lookup.
                                                    mObj = !string.IsNullOrWhiteSpace(pstrdecnumber) ? pstrdecnumber : "";
                                                }
                                                else if (s.ToString().ToLower() == "entrytwo")
                                                {
                                                    // entrytwo shows pstrcarrier, or nothing when that
                                                    // argument is blank or missing.
                                                    mObj = !string.IsNullOrWhiteSpace(pstrcarrier) ? pstrcarrier : "";
                                                }
                                                else
                                                {
                                                    // Any other token is read from the current row. A
                                                    // name that is not a property makes prop null and
                                                    // throws into the fallback.
                                                    mObj = prop.GetValue((clsInvoiceLine)objdatasource[intval], null);
                                                }


                                            }
                                            catch (Exception)
                                            {
                                                // Clearing mObj first keeps a failed token from
                                                // reusing the previous value.
                                                mObj = string.Empty;
                                                try
                                                {
                                                    string mstrdata = string.Empty;
                                                    // The token is tried as a key first, trimmed and
                                                    // upper-cased, and then the whole datasource.
                                                    if (lobjDataExtension.ContainsKey(s.Trim().ToUpper()))
                                                    {
                                                        lobjDataExtension.TryGetValue(s.Trim().ToUpper(), out mstrdata);
                                                        mObj = mstrdata;
                                                    }
                                                    else if (lobjDataExtension.ContainsKey(objlabel.datasource.Trim().ToUpper()))
                                                    {
                                                        lobjDataExtension.TryGetValue(objlabel.datasource.Trim().ToUpper(), out mstrdata);
                                                        mObj = mstrdata;
                                                    }
                                                    else
                                                    {
                                                        // With no matching key the token adds nothing to the
                                                        // text.
                                                        mObj = string.Empty;
                                                    }
                                                }
                                                catch (Exception)
                                                {
                                                    mObj = string.Empty;
                                                }

                                            }
                                            if (!String.IsNullOrEmpty(Convert.ToString(mObj)))
                                            {
                                                barValue.Append(mObj);
                                                barValue.Append(strstaticdelimitervalue);
                                            }

                                        }
                                        // barValue holds the kept values, each followed by the
                                        // delimiter; an empty barValue means no token produced
                                        // text.
                                        if (barValue.Length != 0)
                                        {
                                            // mstr gets the joined text with the last delimiter
                                            // removed: A|B| becomes A|B.
                                            mstr = barValue.ToString().Remove(barValue.Length - objlabel.delimiter.Length, objlabel.delimiter.Length);
                                            mstr = mstr.ToString().Replace("∬∬", "");
                                            mstr = mstr.ToString().Replace("--", " ");
                                            // mstr and mObj get the same joined value. When every
                                            // token resolved empty, mstr stays empty while mObj
                                            // keeps the last token's value.
                                            mObj = barValue.ToString().Remove(barValue.Length - objlabel.delimiter.Length, objlabel.delimiter.Length);
                                            mObj = mObj.ToString().Replace("∬∬", "");
                                            mObj = mObj.ToString().Replace("--", " ");
                                        }
                                    }
                                    else
                                    {
                                        // Single-field text cleans the name only for GetProperty;
                                        // keyword tests use the untrimmed datasourcetext.
                                        System.Reflection.PropertyInfo prop = myType.GetProperty(objlabel.datasourcetext.ToString().Replace(Environment.NewLine, string.Empty).Trim());
                                        try
                                        {
                                            if (objlabel.datasourcetext.ToString().ToLower() == "static")
                                            {
                                                mObj = objlabel.testdata.ToString();
                                            }
                                            else if (objlabel.datasourcetext.ToString().ToLower() == "TimeStamp".ToLower())
                                            {
                                                DateTime currentdatetime;
                                                currentdatetime = DateTime.Now;
                                                mObj = currentdatetime.ToString(ModGlobal.TimeStamp);
                                            }
                                            else if (objlabel.datasourcetext.ToString().ToLower() == "DateStamp".ToLower())
                                            {
                                                DateTime currentdatetime;
                                                currentdatetime = DateTime.Now;
                                                currentdatetime = currentdatetime.AddDays(ModGlobal.DateShift);
                                                mObj = currentdatetime.ToString(Convert.ToString(ModGlobal.DataStamp));
                                            }
                                            else if (objlabel.datasourcetext.ToString().ToLower() == "itemincrement")
                                            {
                                                // Stored as an int; the ToString below turns it into
                                                // the digits of the copy number.
                                                mObj = Counter;
                                            }
                                            else if (objlabel.datasourcetext.ToString() == "InvoiceLineDesc" && editDesc != null)
                                            {
                                                // The same separator rules as the delimited path
                                                // apply when datasourcetext is exactly
                                                // InvoiceLineDesc.
                                                if (objlabel.trimTextValue != null && objlabel.trimTextValue != "")
                                                {
                                                    string value = objlabel.trimTextValue;
                                                    string value1 = objlabel.trimTextValue1 != null ? objlabel.trimTextValue1 : "";
                                                    string labeltrim = objlabel.trimSelection;
                                                    // With trimTextValue " / " and trimbefore, Blue /
                                                    // Small becomes Blue; with trimafter it becomes
                                                    // Small.
                                                    string[] splitArray = editDesc.ToString().Split(new string[] { value }, StringSplitOptions.None);
                                                    if (splitArray.Count() > 1)
                                                    {
                                                        if (labeltrim == "trimafter")
                                                        {
                                                            mObj = splitArray[1].ToString();
                                                        }
                                                        else if (labeltrim == "trimbefore")
                                                        {
                                                            mObj = splitArray[0].ToString();
                                                        }
                                                        else
                                                        {
                                                            mObj = editDesc.ToString();
                                                        }
                                                    }
                                                    else if (value1 != "")
                                                    {
                                                        splitArray = editDesc.ToString().Split(new string[] { value1 }, StringSplitOptions.None);
                                                        if (splitArray.Count() > 1)
                                                        {
                                                            if (labeltrim == "trimafter")
                                                            {
                                                                mObj = splitArray[1].ToString();
                                                            }
                                                            else if (labeltrim == "trimbefore")
                                                            {
                                                                mObj = splitArray[0].ToString();
                                                            }
                                                            else
                                                            {
                                                                mObj = editDesc.ToString();
                                                            }
                                                        }
                                                        else
                                                        {
                                                            mObj = editDesc.ToString();
                                                        }
                                                    }
                                                    else
                                                    {
                                                        mObj = editDesc.ToString();
                                                    }
                                                }
                                                else
                                                {
                                                    mObj = editDesc.ToString();
                                                }
                                            }
                                            else if (objlabel.datasourcetext.ToString().ToLower() == "PrintLblQty".ToLower())
                                            {
                                                // PrintLblQty shows the same total on every page:
                                                // with 5 copies, each page shows 5.
                                                mObj = Convert.ToInt32(InvoiceQuantity);
                                            }
                                            else if (objlabel.datasourcetext.ToString().ToLower() == "entryone")
                                            {
                                                // entryone and entrytwo come only from the method
                                                // arguments, never from the invoice line.
                                                mObj = !string.IsNullOrWhiteSpace(pstrdecnumber) ? pstrdecnumber : "";
                                            }
                                            else if (objlabel.datasourcetext.ToString().ToLower() == "entrytwo")
                                            {
                                                mObj = !string.IsNullOrWhiteSpace(pstrcarrier) ? pstrcarrier : "";
                                            }
                                            else if (objlabel.datasourcetext.ToLower() == "salesprice")
                                            {
                                                // The value must not be null. ToString on null
                                                // throws, and the catch resolves the field from the
                                                // extension dictionary.
                                                mObj = prop.GetValue((clsInvoiceLine)objdatasource[intval], null);
                                                parcetedval = Double.TryParse(mObj.ToString(), out valuetry);
                                                if (parcetedval)
                                                {
                                                    // Same culture-dependent N2 formatting as the
                                                    // barcode fields.
                                                    mObj = Convert.ToDouble(mObj.ToString()).ToString("N2");
                                                }
                                                else
                                                {
                                                    mObj = mObj.ToString();
                                                }

                                            }
                                            else
                                            {
                                                // For this branch a name that is not a property
                                                // throws. The catch then resolves it from
                                                // lobjDataExtension, or leaves it empty.
                                                mObj = prop.GetValue((clsInvoiceLine)objdatasource[intval], null);
                                            }

                                        }
                                        catch (Exception)
                                        {
                                            // Clearing mObj first keeps the previous field's value
                                            // out of this field.
                                            mObj = string.Empty;
                                            try
                                            {
                                                string mstrdata = string.Empty;
                                                // Keys are tried as datasourcetext and then
                                                // datasource, both trimmed and upper-cased.
                                                if (lobjDataExtension.ContainsKey(objlabel.datasourcetext.Trim().ToUpper()))
                                                {
                                                    lobjDataExtension.TryGetValue(objlabel.datasourcetext.Trim().ToUpper(), out mstrdata);
                                                    mObj = mstrdata;
                                                }
                                                else if (lobjDataExtension.ContainsKey(objlabel.datasource.Trim().ToUpper()))
                                                {
                                                    lobjDataExtension.TryGetValue(objlabel.datasource.Trim().ToUpper(), out mstrdata);
                                                    mObj = mstrdata;
                                                }
                                                else
                                                {
                                                    // An unknown field prints nothing rather than its
                                                    // name.
                                                    mObj = string.Empty;
                                                }
                                            }
                                            catch (Exception)
                                            {
                                                mObj = string.Empty;
                                            }

                                        }
                                        try
                                        {
                                            // A null mObj makes ToString throw, and mstr falls
                                            // back to empty.
                                            mstr = mObj.ToString();
                                        }
                                        catch (Exception)
                                        {
                                            // A null value draws as empty text in the layouts that
                                            // read mstr.
                                            mstr = "";
                                        }

                                    }
                                    // Any field whose name contains "desc", in any case, counts as
                                    // a description for the new-line rule.
                                    if (objlabel.datasource.ToString().ToLower().Contains("desc") || objlabel.datasourcetext.ToString().ToLower().Contains("desc"))
                                    {
                                        bolDescWithEnter = true;     //this var is added to take only description column no others
                                    }
                                    // LineBreakEnable is read from configuration for every row,
                                    // and only the text 1 turns on the new-line layout.
                                    if (mQB.GetLabelConfigSettings("LineBreakEnable").ToString() == "1")
                                    {
                                        bolNoNeedToTrim = true;
                                    }
                                    // Keeps the later ToString calls on mObj from throwing.
                                    if (mObj == null)
                                    {
                                        // mObj is set to empty text so the new-line test and the
                                        // single-line drawing can call ToString on it.
                                        mObj = "";
                                    }
                                    // Branch order decides the layout. A positive wordwrap wins
                                    // first. Next comes a description containing new lines while
                                    // LineBreakEnable is on. Then comes any positive orientation,
                                    // followed by a non-blank linebreak character. Everything else
                                    // is drawn as a single unrotated line. wordwrap and
                                    // orientation must parse as integers here; null counts as 0,
                                    // but empty or decimal text throws out to the outer catch and
                                    // ends the whole job.
                                    if (Convert.ToInt32(objlabel.wordwrap) > 0 && mstr != null)
                                    {
                                        // The wrapped text is split only on CRLF below, so any
                                        // other separator from WordWrap leaves a single line.
                                        str = WordWrap(mstr.ToString(), Convert.ToInt32(objlabel.wordwrap), _FontSize);
                                        string _actualtestdata = string.Empty;
                                        // The sample testdata is wrapped the same way, and its
                                        // measured width drives the centring below rather than the
                                        // actual value. testdata must not be null.
                                        _actualtestdata = WordWrap(objlabel.testdata.ToString(), Convert.ToInt32(objlabel.wordwrap), _FontSize);
                                        string[] stringSeparators = new string[] { "\r\n" };
                                        // A value without CRLF gives one line, and the angle
                                        // blocks then draw just that line.
                                        string[] lines = str.Split(stringSeparators, StringSplitOptions.None);
                                        // Only the listed angles draw anything. With wordwrap on,
                                        // an orientation such as 15 matches no block and this
                                        // field prints nothing, while an empty orientation throws
                                        // to the final catch.
                                        if (Convert.ToSingle(objlabel.orientation) == 30)
                                        {

                                            // At 30 degrees the first line starts exactly at i, j.
                                            h = 0;
                                            k = 0;
                                            foreach (string s in lines)
                                            {
                                                if (!string.IsNullOrWhiteSpace(s))
                                                {
                                                    // The x step of 5 and y step of 8 for each line
                                                    // follow the 30-degree slant.
                                                    contentByte.ShowTextAligned(!string.IsNullOrWhiteSpace(objlabel.textAlign) ? (Convert.ToInt16(objlabel.textAlign) != 3 ? Convert.ToInt16(objlabel.textAlign) : 0) : 0, s, i + h, j - k, objlabel.orientation != "" ? Convert.ToSingle(objlabel.orientation) : 0);
                                                }
                                                // The offsets grow even for blank lines, so an empty
                                                // wrapped line still leaves a gap. At 30 degrees the
                                                // third line starts at i + 10, j - 16.
                                                h = h + 5;
                                                k = k + 8;

                                            }

                                        }
                                        else if (Convert.ToSingle(objlabel.orientation) == 60)
                                        {
                                            // At 60 degrees the first line also starts at the
                                            // template point.
                                            h = 0;
                                            k = 0;
                                            foreach (string s in lines)
                                            {
                                                if (!string.IsNullOrWhiteSpace(s))
                                                {
                                                    // The 60-degree lines step 8 across and 6 down each
                                                    // time.
                                                    contentByte.ShowTextAligned(!string.IsNullOrWhiteSpace(objlabel.textAlign) ? (Convert.ToInt16(objlabel.textAlign) != 3 ? Convert.ToInt16(objlabel.textAlign) : 0) : 0, s, i + h, j - k, objlabel.orientation != "" ? Convert.ToSingle(objlabel.orientation) : 0);
                                                }
                                                h = h + 8;
                                                k = k + 6;

                                            }

                                        }
                                        else if (Convert.ToSingle(objlabel.orientation) == 90)
                                        {
                                            // Needs whole-number text: a fontsize of "10.5" throws
                                            // here to the outer catch, although _FontSize accepts
                                            // it. The first line starts one font size to the right
                                            // of i.
                                            h = Convert.ToInt16(objlabel.fontsize);
                                            // k stays 0 at 90 degrees, because lines are separated
                                            // along x.
                                            k = 0;

                                            // No braces: the else-if belongs to the inner test, so
                                            // with a blank textAlign neither block runs.
                                            if (!string.IsNullOrWhiteSpace(objlabel.textAlign))
                                                if (Convert.ToInt16(objlabel.textAlign) == 3)
                                                {
                                                    // textAlign 3 draws each line centred on half the
                                                    // page height and ignores j.
                                                    foreach (string s in lines)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(s))
                                                        {
                                                            // textAlign 3 centres each line on half the page
                                                            // height and moves further right by one font size
                                                            // per line.
                                                            contentByte.ShowTextAligned(Element.ALIGN_CENTER, s, i + h, pageheight / 2, 90);
                                                        }
                                                        // Each line moves one font size further right.
                                                        // fontsize must be whole-number text for
                                                        // Convert.ToInt32.
                                                        h = h + Convert.ToInt32(objlabel.fontsize);
                                                        k = k + 0;
                                                    }
                                                }
                                                else if (!string.IsNullOrWhiteSpace(objlabel.LabelAlign) && Convert.ToInt16(objlabel.LabelAlign) == 1)
                                                {
                                                    // The form exists only to get a Graphics object for
                                                    // measuring. The width is taken in Arial Bold at
                                                    // _FontSize whatever PDF font was chosen.
                                                    // MeasureString returns the widest line, and that
                                                    // width is used directly as page units.
                                                    Form frm = new Form();
                                                    System.Drawing.Graphics graph = frm.CreateGraphics();
                                                    Font myFont = new Font("Arial", _FontSize, FontStyle.Bold);
                                                    // MeasureString returns fractional pixels, and
                                                    // ToSize truncates them to whole numbers.
                                                    System.Drawing.Size stringSize = graph.MeasureString(_actualtestdata.ToString(), myFont).ToSize();
                                                    myFont.Dispose();
                                                    graph.Dispose();
                                                    frm.Dispose();
                                                    // Width is an int, so halving it is integer
                                                    // division: a measured width of 61 gives 30.
                                                    float valy = stringSize.Width / 2;
                                                    // Text at 90 degrees runs up the page, so it starts
                                                    // half the sample width below the middle. With a
                                                    // 192-high page and a measured width of 60, it
                                                    // starts at 66.
                                                    valy = pageheight / 2 - valy;
                                                    foreach (string s in lines)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(s))
                                                        {
                                                            // Lines are left-aligned from the computed start, so
                                                            // they share one edge along the rotated baseline.
                                                            contentByte.ShowTextAligned(Element.ALIGN_LEFT, s, i + h, valy, 90);
                                                        }
                                                        h = h + Convert.ToInt32(objlabel.fontsize);
                                                        k = k + 0;
                                                    }
                                                }
                                            // This block needs LabelAlign to be exactly 0. With
                                            // textAlign 1 and a blank or other LabelAlign, none of
                                            // the blocks at this angle draws, and the field prints
                                            // nothing.
                                            if (!string.IsNullOrWhiteSpace(objlabel.textAlign) && !string.IsNullOrWhiteSpace(objlabel.LabelAlign) && Convert.ToInt16(objlabel.LabelAlign) == 0 && Convert.ToInt16(objlabel.textAlign) == 1)
                                            {
                                                // Centring on the sample is used only with
                                                // LabelAlign 0 and textAlign 1.
                                                Form frm = new Form();
                                                System.Drawing.Graphics graph = frm.CreateGraphics();
                                                Font myFont = new Font("Arial", _FontSize, FontStyle.Bold);
                                                System.Drawing.Size stringSize = graph.MeasureString(_actualtestdata.ToString(), myFont).ToSize();
                                                myFont.Dispose();
                                                graph.Dispose();
                                                frm.Dispose();
                                                // The same integer halving applies: a width of 61
                                                // gives 30.
                                                float valy = stringSize.Width / 2;
                                                // Centres each line on the sample's midpoint, so the
                                                // sample's start stays at the template position. A
                                                // width of 60 puts the centre 30 above j.
                                                valy = (j + valy);
                                                foreach (string s in lines)
                                                {
                                                    if (!string.IsNullOrWhiteSpace(s))
                                                    {
                                                        // Each line is centred on the shifted point and
                                                        // moves one font size further right.
                                                        contentByte.ShowTextAligned(Element.ALIGN_CENTER, s, i + h, valy, 90);
                                                    }
                                                    h = h + Convert.ToInt32(objlabel.fontsize);
                                                    k = k + 0;
                                                }
                                            }
                                            // Default placement covers a blank textAlign, and any
                                            // textAlign other than 1 and 3 when LabelAlign is not
                                            // 1.
                                            if (string.IsNullOrWhiteSpace(objlabel.textAlign) || (Convert.ToInt16(objlabel.textAlign) != 3 && (string.IsNullOrWhiteSpace(objlabel.LabelAlign) || Convert.ToInt16(objlabel.LabelAlign) != 1) && Convert.ToInt16(objlabel.textAlign) != 1))
                                            {
                                                foreach (string s in lines)
                                                {
                                                    if (!string.IsNullOrWhiteSpace(s))
                                                    {
                                                        // Codes 0, 1 and 2 pass straight through as
                                                        // iTextSharp left, centre and right. Code 3 and a
                                                        // blank value both mean left.
                                                        contentByte.ShowTextAligned(!string.IsNullOrWhiteSpace(objlabel.textAlign) ? (Convert.ToInt16(objlabel.textAlign) != 3 ? Convert.ToInt16(objlabel.textAlign) : 0) : 0, s, i + h, j + k, objlabel.orientation != "" ? Convert.ToSingle(objlabel.orientation) : 0);
                                                    }
                                                    h = h + Convert.ToInt32(objlabel.fontsize);
                                                    k = k + 0;
                                                }
                                            }
                                        }
                                        else if (Convert.ToSingle(objlabel.orientation) == 180)
                                        {
                                            // The 180-degree text starts 2 units left of i, and
                                            // each following line moves down one font size.
                                            h = -2;
                                            // k drives the per-line steps at 180 degrees, while h
                                            // stays -2 throughout.
                                            k = 0;

                                            // As at 90 degrees, a blank textAlign skips both the
                                            // page-centre block and the LabelAlign 1 block here.
                                            if (!string.IsNullOrWhiteSpace(objlabel.textAlign))
                                                if (Convert.ToInt16(objlabel.textAlign) == 3)
                                                {
                                                    foreach (string s in lines)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(s))
                                                        {
                                                            // Upside-down lines are centred on half the page
                                                            // width, so no width measurement is needed.
                                                            contentByte.ShowTextAligned(Element.ALIGN_CENTER, s, pagewidth / 2, j - k, 180);
                                                        }
                                                        h = h + 0;
                                                        k = k + Convert.ToInt32(objlabel.fontsize);
                                                    }
                                                }
                                                else if (!string.IsNullOrWhiteSpace(objlabel.LabelAlign) && Convert.ToInt16(objlabel.LabelAlign) == 1)
                                                {
                                                    Form frm = new Form();
                                                    System.Drawing.Graphics graph = frm.CreateGraphics();
                                                    Font myFont = new Font("Arial", _FontSize, FontStyle.Bold);
                                                    System.Drawing.Size stringSize = graph.MeasureString(_actualtestdata.ToString(), myFont).ToSize();
                                                    myFont.Dispose();
                                                    graph.Dispose();
                                                    frm.Dispose();
                                                    // The same integer halving applies: a width of 61
                                                    // gives 30.
                                                    float valy = stringSize.Width / 2;
                                                    // Text at 180 degrees runs leftward, so it starts
                                                    // half the sample width to the right of the page
                                                    // centre.
                                                    valy = pagewidth / 2 + valy;
                                                    foreach (string s in lines)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(s))
                                                        {
                                                            contentByte.ShowTextAligned(Element.ALIGN_LEFT, s, valy, j - k, 180);
                                                        }
                                                        h = h + 0;
                                                        k = k + Convert.ToInt32(objlabel.fontsize);
                                                    }
                                                }
                                            // Lines are reversed only for the centred-sample and
                                            // default blocks below. At 180 degrees, k moves each
                                            // later line further down the page, so after reversal
                                            // the first line sits lowest. That puts it on top when
                                            // the label is read upside down. The page-centre and
                                            // LabelAlign 1 blocks above run before the reversal
                                            // and keep the original order.
                                            Array.Reverse(lines);
                                            // Centring on the sample at 180 degrees needs
                                            // LabelAlign to be exactly 0, as at 90 degrees.
                                            if (!string.IsNullOrWhiteSpace(objlabel.textAlign) && !string.IsNullOrWhiteSpace(objlabel.LabelAlign) && Convert.ToInt16(objlabel.LabelAlign) == 0 && Convert.ToInt16(objlabel.textAlign) == 1)
                                            {
                                                // Centring on the sample at 180 degrees runs after
                                                // the reversal, so it draws the lines in reversed
                                                // order.
                                                Form frm = new Form();
                                                System.Drawing.Graphics graph = frm.CreateGraphics();
                                                Font myFont = new Font("Arial", _FontSize, FontStyle.Bold);
                                                System.Drawing.Size stringSize = graph.MeasureString(_actualtestdata.ToString(), myFont).ToSize();
                                                myFont.Dispose();
                                                graph.Dispose();
                                                frm.Dispose();
                                                float valx = stringSize.Width / 2;
                                                // The centre sits half the sample width to the left
                                                // of i, because the text runs right to left.
                                                valx = i - valx;
                                                foreach (string s in lines)
                                                {
                                                    if (!string.IsNullOrWhiteSpace(s))
                                                    {
                                                        contentByte.ShowTextAligned(Element.ALIGN_CENTER, s, valx, j - k, 180);
                                                    }
                                                    h = h + 0;
                                                    k = k + Convert.ToInt32(objlabel.fontsize);
                                                }
                                            }
                                            // Default placement at 180 degrees draws the reversed
                                            // lines.
                                            if (string.IsNullOrWhiteSpace(objlabel.textAlign) || (Convert.ToInt16(objlabel.textAlign) != 3 && (string.IsNullOrWhiteSpace(objlabel.LabelAlign) || Convert.ToInt16(objlabel.LabelAlign) != 1) && Convert.ToInt16(objlabel.textAlign) != 1))
                                            {
                                                foreach (string s in lines)
                                                {
                                                    if (!string.IsNullOrWhiteSpace(s))
                                                    {
                                                        // Each 180-degree line moves one font size down from
                                                        // j.
                                                        contentByte.ShowTextAligned(!string.IsNullOrWhiteSpace(objlabel.textAlign) ? (Convert.ToInt16(objlabel.textAlign) != 3 ? Convert.ToInt16(objlabel.textAlign) : 0) : 0, s, i + h, j - k, objlabel.orientation != "" ? Convert.ToSingle(objlabel.orientation) : 0);
                                                    }
                                                    h = h + 0;
                                                    k = k + Convert.ToInt32(objlabel.fontsize);
                                                }
                                            }



                                        }
                                        else if (Convert.ToSingle(objlabel.orientation) == 270)
                                        {
                                            // Lines at 270 degrees start 18 units left of i and
                                            // move one font size further left per line.
                                            h = 18;
                                            // k stays 0 at 270 degrees, because lines are
                                            // separated along x.
                                            k = 0;
                                            // The page-centre and LabelAlign 1 blocks again run
                                            // only for a non-blank textAlign.
                                            if (!string.IsNullOrWhiteSpace(objlabel.textAlign))
                                                if (Convert.ToInt16(objlabel.textAlign) == 3)
                                                {
                                                    foreach (string s in lines)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(s))
                                                        {
                                                            // Each line is centred on half the page height,
                                                            // moving further left by one font size per line.
                                                            contentByte.ShowTextAligned(Element.ALIGN_CENTER, s, i - h, pageheight / 2, 270);
                                                        }
                                                        // Each line moves one whole font size further left.
                                                        h = h + Convert.ToInt32(objlabel.fontsize);
                                                        k = k + 0;
                                                    }
                                                }
                                                else if (!string.IsNullOrWhiteSpace(objlabel.LabelAlign) && Convert.ToInt16(objlabel.LabelAlign) == 1)
                                                {
                                                    // Page-centred measurement at 270 degrees uses the
                                                    // same Arial Bold sample width.
                                                    Form frm = new Form();
                                                    System.Drawing.Graphics graph = frm.CreateGraphics();
                                                    Font myFont = new Font("Arial", _FontSize, FontStyle.Bold);
                                                    System.Drawing.Size stringSize = graph.MeasureString(_actualtestdata.ToString(), myFont).ToSize();
                                                    myFont.Dispose();
                                                    graph.Dispose();
                                                    frm.Dispose();
                                                    // Half the sample width, halved as an integer, is
                                                    // added to the page middle: a 192-high page and a
                                                    // width of 61 give 126.
                                                    float valy = stringSize.Width / 2;
                                                    // Text at 270 degrees runs down the page, so it
                                                    // starts half the sample width above the middle.
                                                    valy = pageheight / 2 + valy;
                                                    foreach (string s in lines)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(s))
                                                        {
                                                            contentByte.ShowTextAligned(Element.ALIGN_LEFT, s, i - h, valy, 270);
                                                        }
                                                        h = h + Convert.ToInt32(objlabel.fontsize);
                                                        k = k + 0;
                                                    }
                                                }
                                            // LabelAlign must be exactly 0 for centring on the
                                            // sample at 270 degrees.
                                            if (!string.IsNullOrWhiteSpace(objlabel.textAlign) && !string.IsNullOrWhiteSpace(objlabel.LabelAlign) && Convert.ToInt16(objlabel.LabelAlign) == 0 && Convert.ToInt16(objlabel.textAlign) == 1)
                                            {
                                                Form frm = new Form();
                                                System.Drawing.Graphics graph = frm.CreateGraphics();
                                                Font myFont = new Font("Arial", _FontSize, FontStyle.Bold);
                                                System.Drawing.Size stringSize = graph.MeasureString(_actualtestdata.ToString(), myFont).ToSize();
                                                myFont.Dispose();
                                                graph.Dispose();
                                                frm.Dispose();
                                                // With j of 150 and a measured width of 61, the
                                                // centre sits at 120.
                                                float valy = stringSize.Width / 2;
                                                // The midpoint sits half the sample width below j,
                                                // because the text runs downward.
                                                valy = j - valy;
                                                foreach (string s in lines)
                                                {
                                                    if (!string.IsNullOrWhiteSpace(s))
                                                    {
                                                        contentByte.ShowTextAligned(Element.ALIGN_CENTER, s, i - h, valy, 270);
                                                    }
                                                    h = h + Convert.ToInt32(objlabel.fontsize);
                                                    k = k + 0;
                                                }
                                            }
                                            // Default placement at 270 degrees.
                                            if (string.IsNullOrWhiteSpace(objlabel.textAlign) || (Convert.ToInt16(objlabel.textAlign) != 3 && (string.IsNullOrWhiteSpace(objlabel.LabelAlign) || Convert.ToInt16(objlabel.LabelAlign) != 1) && Convert.ToInt16(objlabel.textAlign) != 1))
                                            {
                                                foreach (string s in lines)
                                                {

                                                    if (!string.IsNullOrWhiteSpace(s))
                                                    {
                                                        // Each 270-degree line moves one font size further
                                                        // left of i.
                                                        contentByte.ShowTextAligned(!string.IsNullOrWhiteSpace(objlabel.textAlign) ? (Convert.ToInt16(objlabel.textAlign) != 3 ? Convert.ToInt16(objlabel.textAlign) : 0) : 0, s, i - h, j - k, objlabel.orientation != "" ? Convert.ToSingle(objlabel.orientation) : 0);
                                                    }
                                                    h = h + Convert.ToInt32(objlabel.fontsize);
                                                    k = k + 0;
                                                }
                                            }
                                        }
                                        else if (Convert.ToSingle(objlabel.orientation) == 45)
                                        {
                                            // The first line is at the template position, and each
                                            // later line steps 7 right and 7 down.
                                            h = 0;
                                            k = 0;
                                            foreach (string s in lines)
                                            {
                                                if (!string.IsNullOrWhiteSpace(s))
                                                {
                                                    contentByte.ShowTextAligned(!string.IsNullOrWhiteSpace(objlabel.textAlign) ? (Convert.ToInt16(objlabel.textAlign) != 3 ? Convert.ToInt16(objlabel.textAlign) : 0) : 0, s, i + h, j - k, objlabel.orientation != "" ? Convert.ToSingle(objlabel.orientation) : 0);
                                                }
                                                h = h + 7;
                                                k = k + 7;

                                            }
                                        }
                                        else if (Convert.ToSingle(objlabel.orientation) == 360 || Convert.ToSingle(objlabel.orientation) == 0)
                                        {
                                            // At 0 or 360 degrees, lines stack downward from j,
                                            // one font size apart.
                                            h = 0;
                                            k = 0;
                                            // As at the other right angles, a blank textAlign
                                            // skips both special blocks.
                                            if (!string.IsNullOrWhiteSpace(objlabel.textAlign))
                                                if (Convert.ToInt16(objlabel.textAlign) == 3)
                                                {
                                                    foreach (string s in lines)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(s))
                                                        {
                                                            // Centred on half the page width; each line drops by
                                                            // one font size.
                                                            contentByte.ShowTextAligned(Element.ALIGN_CENTER, s, pagewidth / 2, j - k, 0f);
                                                        }
                                                        h = h + 0;
                                                        // Each line moves down by the whole-number font
                                                        // size. With fontsize "10", lines sit at j, j - 10,
                                                        // j - 20. The other angle blocks use fixed steps or
                                                        // the font size in the same way.
                                                        k = k + Convert.ToInt32(objlabel.fontsize);
                                                    }
                                                }
                                                else if (!string.IsNullOrWhiteSpace(objlabel.LabelAlign) && Convert.ToInt16(objlabel.LabelAlign) == 1)
                                                {
                                                    // Page-centred text at 0 degrees is left-aligned
                                                    // from the computed start, so every line shares one
                                                    // left edge.
                                                    Form frm = new Form();
                                                    System.Drawing.Graphics graph = frm.CreateGraphics();
                                                    Font myFont = new Font("Arial", _FontSize, FontStyle.Bold);
                                                    System.Drawing.Size stringSize = graph.MeasureString(_actualtestdata.ToString(), myFont).ToSize();
                                                    myFont.Dispose();
                                                    graph.Dispose();
                                                    frm.Dispose();
                                                    // Integer halving: a width of 61 gives 30, so on a
                                                    // 192-wide page the text starts at 66.
                                                    float valx = stringSize.Width / 2;
                                                    // Centres the sample width on the page: 192 wide
                                                    // with a measured width of 60 starts at 66.
                                                    valx = pagewidth / 2 - valx;
                                                    foreach (string s in lines)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(s))
                                                        {
                                                            contentByte.ShowTextAligned(Element.ALIGN_LEFT, s, valx, j - k, 0f);
                                                        }
                                                        h = h + 0;
                                                        k = k + Convert.ToInt32(objlabel.fontsize);
                                                    }
                                                }
                                            // Centring on the sample needs LabelAlign to be
                                            // exactly 0.
                                            if (!string.IsNullOrWhiteSpace(objlabel.textAlign) && !string.IsNullOrWhiteSpace(objlabel.LabelAlign) && Convert.ToInt16(objlabel.LabelAlign) == 0 && Convert.ToInt16(objlabel.textAlign) == 1)
                                            {
                                                // All lines are centred on the same point, so
                                                // shorter lines sit centred under longer ones.
                                                Form frm = new Form();
                                                System.Drawing.Graphics graph = frm.CreateGraphics();
                                                Font myFont = new Font("Arial", _FontSize, FontStyle.Bold);
                                                System.Drawing.Size stringSize = graph.MeasureString(_actualtestdata.ToString(), myFont).ToSize();
                                                myFont.Dispose();
                                                graph.Dispose();
                                                frm.Dispose();
                                                // With i of 20 and a measured width of 61, the
                                                // centre sits at 50.
                                                float valx = stringSize.Width / 2;
                                                // The centre lies half the sample width right of i,
                                                // so the left edge of the sample stays on the
                                                // template position.
                                                valx = i + valx;
                                                foreach (string s in lines)
                                                {
                                                    if (!string.IsNullOrWhiteSpace(s))
                                                    {
                                                        contentByte.ShowTextAligned(Element.ALIGN_CENTER, s, valx, j - k, 0f);
                                                    }
                                                    h = h + 0;
                                                    k = k + Convert.ToInt32(objlabel.fontsize);
                                                }
                                            }
                                            // Default placement at 0 or 360 degrees uses the
                                            // template's alignment code.
                                            if (string.IsNullOrWhiteSpace(objlabel.textAlign) || (Convert.ToInt16(objlabel.textAlign) != 3 && (string.IsNullOrWhiteSpace(objlabel.LabelAlign) || Convert.ToInt16(objlabel.LabelAlign) != 1) && Convert.ToInt16(objlabel.textAlign) != 1))
                                            {
                                                foreach (string s in lines)
                                                {
                                                    if (!string.IsNullOrWhiteSpace(s))
                                                    {
                                                        // At 0 or 360 degrees each line moves one font size
                                                        // down from j.
                                                        contentByte.ShowTextAligned(!string.IsNullOrWhiteSpace(objlabel.textAlign) ? (Convert.ToInt16(objlabel.textAlign) != 3 ? Convert.ToInt16(objlabel.textAlign) : 0) : 0, s, i + h, j - k, objlabel.orientation != "" ? Convert.ToSingle(objlabel.orientation) : 0);
                                                    }
                                                    h = h + 0;
                                                    k = k + Convert.ToInt32(objlabel.fontsize);
                                                }
                                            }
                                        }

                                    }
                                    //new line  "bolDescWithEnter" var is added to take only description column no others
                                    else if (bolDescWithEnter && bolNoNeedToTrim != false && mObj != null && mObj.ToString().Contains("\n"))
                                    {
                                        // Runs only when the field name contains "desc",
                                        // LineBreakEnable is "1" and the value holds a "\n". The
                                        // text is broken on the new lines the user typed rather
                                        // than on a width.
                                        str = LineBreakByChar(Convert.ToString(mObj), '\n'.ToString(), _FontSize);
                                        // The broken text is split on CRLF exactly as in the wrap
                                        // layout.
                                        string[] stringSeparators = new string[] { "\r\n" };
                                        string[] lines = str.Split(stringSeparators, StringSplitOptions.None);
                                        // The new-line layout has no page-centred or
                                        // sample-measured blocks. Each angle draws from the
                                        // template point, and textAlign 1 adds the frmgetsize
                                        // shift at 90, 180, 270, 0 and 360 degrees.
                                        if (Convert.ToSingle(objlabel.orientation) == 30)
                                        {

                                            h = 0;
                                            k = 0;
                                            foreach (string s in lines)
                                            {
                                                if (!string.IsNullOrWhiteSpace(s))
                                                {
                                                    contentByte.ShowTextAligned(!string.IsNullOrWhiteSpace(objlabel.textAlign) ? (Convert.ToInt16(objlabel.textAlign) != 3 ? Convert.ToInt16(objlabel.textAlign) : 0) : 0, s, i + h, j - k, objlabel.orientation != "" ? Convert.ToSingle(objlabel.orientation) : 0);
                                                }
                                                h = h + 5;
                                                k = k + 8;

                                            }

                                        }
                                        else if (Convert.ToSingle(objlabel.orientation) == 60)
                                        {
                                            h = 0;
                                            k = 0;
                                            foreach (string s in lines)
                                            {
                                                if (!string.IsNullOrWhiteSpace(s))
                                                {
                                                    contentByte.ShowTextAligned(!string.IsNullOrWhiteSpace(objlabel.textAlign) ? (Convert.ToInt16(objlabel.textAlign) != 3 ? Convert.ToInt16(objlabel.textAlign) : 0) : 0, s, i + h, j - k, objlabel.orientation != "" ? Convert.ToSingle(objlabel.orientation) : 0);
                                                }
                                                h = h + 8;
                                                k = k + 6;

                                            }

                                        }
                                        else if (Convert.ToSingle(objlabel.orientation) == 90)
                                        {
                                            // h starts one font size right of i. fontsize must be
                                            // whole-number text for Convert.ToInt16.
                                            h = Convert.ToInt16(objlabel.fontsize);
                                            k = 0;

                                            // Only textAlign 1 triggers the measured shift. Other
                                            // alignments draw from the template position.
                                            if (!string.IsNullOrWhiteSpace(objlabel.textAlign) && Convert.ToInt16(objlabel.textAlign) == 1)
                                            {
                                                // frmgetsize measures the broken text at the
                                                // template font size. Only valH is used here, and
                                                // the form is closed right after.
                                                frmgetsize frmGetSizeObj = new frmgetsize(str, objlabel.fontsize);
                                                // The form is shown and hidden before valH is read,
                                                // and valH must be whole-number text for
                                                // Convert.ToInt16.
                                                frmGetSizeObj.Show();
                                                frmGetSizeObj.Hide();
                                                string valH = frmGetSizeObj.valH;
                                                // i and j are reset for each label, but a second row
                                                // of the same label shifts again from the already
                                                // moved point. A valH of 40 moves each pass 10 units
                                                // up.
                                                j = j + Convert.ToInt16(valH) / 4f;
                                                frmGetSizeObj.Close();
                                                k = 0;
                                            }
                                            // Every alignment, including textAlign 3, draws from
                                            // the template point here; code 3 is passed as left
                                            // alignment.
                                            foreach (string s in lines)
                                            {
                                                if (!string.IsNullOrWhiteSpace(s))
                                                {
                                                    contentByte.ShowTextAligned(!string.IsNullOrWhiteSpace(objlabel.textAlign) ? (Convert.ToInt16(objlabel.textAlign) != 3 ? Convert.ToInt16(objlabel.textAlign) : 0) : 0, s, i + h, j - k, objlabel.orientation != "" ? Convert.ToSingle(objlabel.orientation) : 0);
                                                }
                                                // Each line moves one font size further right.
                                                h = h + Convert.ToInt32(objlabel.fontsize);
                                                k = k + 0;
                                            }

                                        }
                                        else if (Convert.ToSingle(objlabel.orientation) == 180)
                                        {
                                            // At 180 degrees h stays -2, and k moves each line
                                            // down.
                                            h = -2;
                                            k = 0;

                                            // The reversal below applies to every alignment in
                                            // this branch.
                                            if (!string.IsNullOrWhiteSpace(objlabel.textAlign) && Convert.ToInt16(objlabel.textAlign) == 1)
                                            {
                                                frmgetsize frmGetSizeObj = new frmgetsize(str, objlabel.fontsize);
                                                frmGetSizeObj.Show();
                                                frmGetSizeObj.Hide();
                                                string valW = frmGetSizeObj.valW;
                                                // Moves the start left by a quarter of valH; valH
                                                // must be whole-number text.
                                                i = i - Convert.ToInt16(frmGetSizeObj.valH) / 4f;
                                                // A valH of 40 moves the start 10 units left.
                                                frmGetSizeObj.Close();
                                                k = 0;
                                            }
                                            // As in the wrap layout, reversing the lines puts the
                                            // first line lowest on the page.
                                            Array.Reverse(lines);
                                            foreach (string s in lines)
                                            {
                                                if (!string.IsNullOrWhiteSpace(s))
                                                {
                                                    contentByte.ShowTextAligned(!string.IsNullOrWhiteSpace(objlabel.textAlign) ? (Convert.ToInt16(objlabel.textAlign) != 3 ? Convert.ToInt16(objlabel.textAlign) : 0) : 0, s, i + h, j - k, objlabel.orientation != "" ? Convert.ToSingle(objlabel.orientation) : 0);
                                                }
                                                h = h + 0;
                                                k = k + Convert.ToInt32(objlabel.fontsize);
                                            }
                                        }
                                        else if (Convert.ToSingle(objlabel.orientation) == 270)
                                        {
                                            // Lines at 270 degrees start 18 units left of i.
                                            h = 18;
                                            k = 0;
                                            // h is set to 18 in both cases, so only j and k differ
                                            // for textAlign 1.
                                            if (!string.IsNullOrWhiteSpace(objlabel.textAlign) && Convert.ToInt16(objlabel.textAlign) == 1)
                                            {
                                                h = 18;
                                                frmgetsize frmGetSizeObj = new frmgetsize(str, objlabel.fontsize);
                                                frmGetSizeObj.Show();
                                                frmGetSizeObj.Hide();
                                                string valH = frmGetSizeObj.valH;
                                                // At 270 degrees the text is moved down by a quarter
                                                // of valH, and the first line is drawn 5 units lower
                                                // still.
                                                j = j - Convert.ToInt16(valH) / 4f;
                                                // A valH of 40 lowers j by 10.
                                                frmGetSizeObj.Close();
                                                k = 5;
                                            }
                                            // k keeps its start value for every line, so the lines
                                            // differ only in x.
                                            foreach (string s in lines)
                                            {
                                                if (!string.IsNullOrWhiteSpace(s))
                                                {
                                                    contentByte.ShowTextAligned(!string.IsNullOrWhiteSpace(objlabel.textAlign) ? (Convert.ToInt16(objlabel.textAlign) != 3 ? Convert.ToInt16(objlabel.textAlign) : 0) : 0, s, i - h, j - k, objlabel.orientation != "" ? Convert.ToSingle(objlabel.orientation) : 0);
                                                }
                                                h = h + Convert.ToInt32(objlabel.fontsize);
                                                k = k + 0;
                                            }
                                        }
                                        else if (Convert.ToSingle(objlabel.orientation) == 45)
                                        {
                                            h = 0;
                                            k = 0;
                                            foreach (string s in lines)
                                            {
                                                if (!string.IsNullOrWhiteSpace(s))
                                                {
                                                    contentByte.ShowTextAligned(!string.IsNullOrWhiteSpace(objlabel.textAlign) ? (Convert.ToInt16(objlabel.textAlign) != 3 ? Convert.ToInt16(objlabel.textAlign) : 0) : 0, s, i + h, j - k, objlabel.orientation != "" ? Convert.ToSingle(objlabel.orientation) : 0);
                                                }
                                                h = h + 7;
                                                k = k + 7;

                                            }
                                        }
                                        else if (Convert.ToSingle(objlabel.orientation) == 360 || Convert.ToSingle(objlabel.orientation) == 0)
                                        {
                                            // At 0 or 360 degrees, lines stack down from j, one
                                            // font size apart.
                                            h = 0;
                                            k = 0;
                                            // Only centred text gets the measured shift.
                                            if (!string.IsNullOrWhiteSpace(objlabel.textAlign) && Convert.ToInt16(objlabel.textAlign) == 1)
                                            {
                                                frmgetsize frmGetSizeObj = new frmgetsize(str, objlabel.fontsize);
                                                frmGetSizeObj.Show();
                                                frmGetSizeObj.Hide();
                                                string valW = frmGetSizeObj.valW;
                                                // Moves the start right by valH divided by 3.5: a
                                                // valH of 70 gives 20. The negative k then raises
                                                // the first line by 3.
                                                i = i + Convert.ToInt16(frmGetSizeObj.valH) / 3.5f;
                                                frmGetSizeObj.Close();
                                                k = -3;
                                            }
                                            // Code 3 is passed as left alignment, and only
                                            // textAlign 1 gets the measured shift.
                                            foreach (string s in lines)
                                            {
                                                if (!string.IsNullOrWhiteSpace(s))
                                                {
                                                    contentByte.ShowTextAligned(!string.IsNullOrWhiteSpace(objlabel.textAlign) ? (Convert.ToInt16(objlabel.textAlign) != 3 ? Convert.ToInt16(objlabel.textAlign) : 0) : 0, s, i + h, j - k, objlabel.orientation != "" ? Convert.ToSingle(objlabel.orientation) : 0);
                                                }
                                                h = h + 0;
                                                k = k + Convert.ToInt32(objlabel.fontsize);
                                            }
                                        }
                                    }
                                    else if (!string.IsNullOrWhiteSpace(objlabel.orientation) && Convert.ToInt32(objlabel.orientation) > 0 && mstr != null)
                                    {
                                        // Reached only when wordwrap is zero or less, so WordWrap
                                        // is called with that value here. The angle cases below
                                        // mirror the wordwrap branch.
                                        str = WordWrap(mstr.ToString(), Convert.ToInt32(objlabel.wordwrap), _FontSize);
                                        // The sample testdata is wrapped with the same
                                        // non-positive width; it feeds the measured centring
                                        // blocks.
                                        string _actualtestdata = string.Empty;
                                        _actualtestdata = WordWrap(objlabel.testdata.ToString(), Convert.ToInt32(objlabel.wordwrap), _FontSize);
                                        string[] stringSeparators = new string[] { "\r\n" };
                                        string[] lines = str.Split(stringSeparators, StringSplitOptions.None);
                                        // The angle blocks here repeat the rules of the wrap
                                        // layout.
                                        if (Convert.ToSingle(objlabel.orientation) == 30)
                                        {

                                            h = 0;
                                            k = 0;
                                            foreach (string s in lines)
                                            {
                                                if (!string.IsNullOrWhiteSpace(s))
                                                {
                                                    contentByte.ShowTextAligned(!string.IsNullOrWhiteSpace(objlabel.textAlign) ? (Convert.ToInt16(objlabel.textAlign) != 3 ? Convert.ToInt16(objlabel.textAlign) : 0) : 0, s, i + h, j - k, objlabel.orientation != "" ? Convert.ToSingle(objlabel.orientation) : 0);
                                                }
                                                h = h + 5;
                                                k = k + 8;

                                            }

                                        }
                                        else if (Convert.ToSingle(objlabel.orientation) == 60)
                                        {
                                            h = 0;
                                            k = 0;
                                            foreach (string s in lines)
                                            {
                                                if (!string.IsNullOrWhiteSpace(s))
                                                {
                                                    contentByte.ShowTextAligned(!string.IsNullOrWhiteSpace(objlabel.textAlign) ? (Convert.ToInt16(objlabel.textAlign) != 3 ? Convert.ToInt16(objlabel.textAlign) : 0) : 0, s, i + h, j - k, objlabel.orientation != "" ? Convert.ToSingle(objlabel.orientation) : 0);
                                                }
                                                h = h + 8;
                                                k = k + 6;

                                            }

                                        }
                                        else if (Convert.ToSingle(objlabel.orientation) == 90)
                                        {
                                            // h starts one whole font size right of i, as in the
                                            // wrap layout.
                                            h = Convert.ToInt16(objlabel.fontsize);
                                            k = 0;

                                            // A blank textAlign skips both special blocks at this
                                            // angle.
                                            if (!string.IsNullOrWhiteSpace(objlabel.textAlign))
                                                if (Convert.ToInt16(objlabel.textAlign) == 3)
                                                {
                                                    foreach (string s in lines)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(s))
                                                        {
                                                            contentByte.ShowTextAligned(Element.ALIGN_CENTER, s, i + h, pageheight / 2, 90);
                                                        }
                                                        h = h + Convert.ToInt32(objlabel.fontsize);
                                                        k = k + 0;
                                                    }
                                                }
                                                else if (!string.IsNullOrWhiteSpace(objlabel.LabelAlign) && Convert.ToInt16(objlabel.LabelAlign) == 1)
                                                {
                                                    Form frm = new Form();
                                                    System.Drawing.Graphics graph = frm.CreateGraphics();
                                                    Font myFont = new Font("Arial", _FontSize, FontStyle.Bold);
                                                    System.Drawing.Size stringSize = graph.MeasureString(_actualtestdata.ToString(), myFont).ToSize();
                                                    myFont.Dispose();
                                                    graph.Dispose();
                                                    frm.Dispose();
                                                    float valy = stringSize.Width / 2;
                                                    // The text starts half the sample width below the
                                                    // page middle: a 192-high page and a width of 61
                                                    // give 66.
                                                    valy = pageheight / 2 - valy;
                                                    foreach (string s in lines)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(s))
                                                        {
                                                            contentByte.ShowTextAligned(Element.ALIGN_LEFT, s, i + h, valy, 90);
                                                        }
                                                        h = h + Convert.ToInt32(objlabel.fontsize);
                                                        k = k + 0;
                                                    }
                                                }
                                            if (!string.IsNullOrWhiteSpace(objlabel.textAlign) && !string.IsNullOrWhiteSpace(objlabel.LabelAlign) && Convert.ToInt16(objlabel.LabelAlign) == 0 && Convert.ToInt16(objlabel.textAlign) == 1)
                                            {
                                                Form frm = new Form();
                                                System.Drawing.Graphics graph = frm.CreateGraphics();
                                                Font myFont = new Font("Arial", _FontSize, FontStyle.Bold);
                                                System.Drawing.Size stringSize = graph.MeasureString(_actualtestdata.ToString(), myFont).ToSize();
                                                myFont.Dispose();
                                                graph.Dispose();
                                                frm.Dispose();
                                                float valy = stringSize.Width / 2;
                                                // With j of 100 and a width of 61, the centre sits
                                                // at 130.
                                                valy = (j + valy);
                                                foreach (string s in lines)
                                                {
                                                    if (!string.IsNullOrWhiteSpace(s))
                                                    {
                                                        contentByte.ShowTextAligned(Element.ALIGN_CENTER, s, i + h, valy, 90);
                                                    }
                                                    h = h + Convert.ToInt32(objlabel.fontsize);
                                                    k = k + 0;
                                                }
                                            }
                                            // Default placement at 90 degrees; k stays 0, so only
                                            // x separates the lines.
                                            if (string.IsNullOrWhiteSpace(objlabel.textAlign) || (Convert.ToInt16(objlabel.textAlign) != 3 && (string.IsNullOrWhiteSpace(objlabel.LabelAlign) || Convert.ToInt16(objlabel.LabelAlign) != 1) && Convert.ToInt16(objlabel.textAlign) != 1))
                                            {
                                                foreach (string s in lines)
                                                {
                                                    if (!string.IsNullOrWhiteSpace(s))
                                                    {
                                                        // At 90 degrees k stays 0, so only the x offset
                                                        // separates lines.
                                                        contentByte.ShowTextAligned(!string.IsNullOrWhiteSpace(objlabel.textAlign) ? (Convert.ToInt16(objlabel.textAlign) != 3 ? Convert.ToInt16(objlabel.textAlign) : 0) : 0, s, i + h, j + k, objlabel.orientation != "" ? Convert.ToSingle(objlabel.orientation) : 0);
                                                    }
                                                    h = h + Convert.ToInt32(objlabel.fontsize);
                                                    k = k + 0;
                                                }
                                            }
                                        }
                                        else if (Convert.ToSingle(objlabel.orientation) == 180)
                                        {
                                            // h stays -2 at 180 degrees while k steps each line
                                            // down.
                                            h = -2;
                                            k = 0;

                                            if (!string.IsNullOrWhiteSpace(objlabel.textAlign))
                                                if (Convert.ToInt16(objlabel.textAlign) == 3)
                                                {
                                                    foreach (string s in lines)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(s))
                                                        {
                                                            // Centred on the page width at 180 degrees; k still
                                                            // moves each line down.
                                                            contentByte.ShowTextAligned(Element.ALIGN_CENTER, s, pagewidth / 2, j - k, 180);
                                                        }
                                                        h = h + 0;
                                                        k = k + Convert.ToInt32(objlabel.fontsize);
                                                    }
                                                }
                                                else if (!string.IsNullOrWhiteSpace(objlabel.LabelAlign) && Convert.ToInt16(objlabel.LabelAlign) == 1)
                                                {
                                                    Form frm = new Form();
                                                    System.Drawing.Graphics graph = frm.CreateGraphics();
                                                    Font myFont = new Font("Arial", _FontSize, FontStyle.Bold);
                                                    System.Drawing.Size stringSize = graph.MeasureString(_actualtestdata.ToString(), myFont).ToSize();
                                                    myFont.Dispose();
                                                    graph.Dispose();
                                                    frm.Dispose();
                                                    float valy = stringSize.Width / 2;
                                                    // With a 192-wide page and a width of 61, the text
                                                    // starts at 126.
                                                    valy = pagewidth / 2 + valy;
                                                    foreach (string s in lines)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(s))
                                                        {
                                                            contentByte.ShowTextAligned(Element.ALIGN_LEFT, s, valy, j - k, 180);
                                                        }
                                                        h = h + 0;
                                                        k = k + Convert.ToInt32(objlabel.fontsize);
                                                    }
                                                }
                                            // Lines are reversed only for the blocks after this
                                            // point, as in the wrap layout.
                                            Array.Reverse(lines);
                                            if (!string.IsNullOrWhiteSpace(objlabel.textAlign) && !string.IsNullOrWhiteSpace(objlabel.LabelAlign) && Convert.ToInt16(objlabel.LabelAlign) == 0 && Convert.ToInt16(objlabel.textAlign) == 1)
                                            {
                                                Form frm = new Form();
                                                System.Drawing.Graphics graph = frm.CreateGraphics();
                                                Font myFont = new Font("Arial", _FontSize, FontStyle.Bold);
                                                System.Drawing.Size stringSize = graph.MeasureString(_actualtestdata.ToString(), myFont).ToSize();
                                                myFont.Dispose();
                                                graph.Dispose();
                                                frm.Dispose();
                                                float valx = stringSize.Width / 2;
                                                // With i of 150 and a width of 61, the centre sits
                                                // at 120.
                                                valx = i - valx;
                                                foreach (string s in lines)
                                                {
                                                    if (!string.IsNullOrWhiteSpace(s))
                                                    {
                                                        contentByte.ShowTextAligned(Element.ALIGN_CENTER, s, valx, j - k, 180);
                                                    }
                                                    h = h + 0;
                                                    k = k + Convert.ToInt32(objlabel.fontsize);
                                                }
                                            }
                                            if (string.IsNullOrWhiteSpace(objlabel.textAlign) || (Convert.ToInt16(objlabel.textAlign) != 3 && (string.IsNullOrWhiteSpace(objlabel.LabelAlign) || Convert.ToInt16(objlabel.LabelAlign) != 1) && Convert.ToInt16(objlabel.textAlign) != 1))
                                            {
                                                foreach (string s in lines)
                                                {
                                                    if (!string.IsNullOrWhiteSpace(s))
                                                    {
                                                        contentByte.ShowTextAligned(!string.IsNullOrWhiteSpace(objlabel.textAlign) ? (Convert.ToInt16(objlabel.textAlign) != 3 ? Convert.ToInt16(objlabel.textAlign) : 0) : 0, s, i + h, j - k, objlabel.orientation != "" ? Convert.ToSingle(objlabel.orientation) : 0);
                                                    }
                                                    h = h + 0;
                                                    k = k + Convert.ToInt32(objlabel.fontsize);
                                                }
                                            }
                                        }
                                        else if (Convert.ToSingle(objlabel.orientation) == 270)
                                        {
                                            // Lines at 270 degrees start 18 units left of i.
                                            h = 18;
                                            k = 0;
                                            if (!string.IsNullOrWhiteSpace(objlabel.textAlign))
                                                if (Convert.ToInt16(objlabel.textAlign) == 3)
                                                {
                                                    foreach (string s in lines)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(s))
                                                        {
                                                            // Centred on half the page height; h moves each line
                                                            // further left.
                                                            contentByte.ShowTextAligned(Element.ALIGN_CENTER, s, i - h, pageheight / 2, 270);
                                                        }
                                                        h = h + Convert.ToInt32(objlabel.fontsize);
                                                        k = k + 0;
                                                    }
                                                }
                                                else if (!string.IsNullOrWhiteSpace(objlabel.LabelAlign) && Convert.ToInt16(objlabel.LabelAlign) == 1)
                                                {
                                                    Form frm = new Form();
                                                    System.Drawing.Graphics graph = frm.CreateGraphics();
                                                    Font myFont = new Font("Arial", _FontSize, FontStyle.Bold);
                                                    System.Drawing.Size stringSize = graph.MeasureString(_actualtestdata.ToString(), myFont).ToSize();
                                                    myFont.Dispose();
                                                    graph.Dispose();
                                                    frm.Dispose();
                                                    float valy = stringSize.Width / 2;
                                                    // With a 192-high page and a width of 61, the text
                                                    // starts at 126.
                                                    valy = pageheight / 2 + valy;
                                                    foreach (string s in lines)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(s))
                                                        {
                                                            contentByte.ShowTextAligned(Element.ALIGN_LEFT, s, i - h, valy, 270);
                                                        }
                                                        h = h + Convert.ToInt32(objlabel.fontsize);
                                                        k = k + 0;
                                                    }
                                                }
                                            if (!string.IsNullOrWhiteSpace(objlabel.textAlign) && !string.IsNullOrWhiteSpace(objlabel.LabelAlign) && Convert.ToInt16(objlabel.LabelAlign) == 0 && Convert.ToInt16(objlabel.textAlign) == 1)
                                            {
                                                Form frm = new Form();
                                                System.Drawing.Graphics graph = frm.CreateGraphics();
                                                Font myFont = new Font("Arial", _FontSize, FontStyle.Bold);
                                                System.Drawing.Size stringSize = graph.MeasureString(_actualtestdata.ToString(), myFont).ToSize();
                                                myFont.Dispose();
                                                graph.Dispose();
                                                frm.Dispose();
                                                float valy = stringSize.Width / 2;
                                                // With j of 150 and a width of 61, the centre sits
                                                // at 120.
                                                valy = j - valy;
                                                foreach (string s in lines)
                                                {
                                                    if (!string.IsNullOrWhiteSpace(s))
                                                    {
                                                        contentByte.ShowTextAligned(Element.ALIGN_CENTER, s, i - h, valy, 270);
                                                    }
                                                    h = h + Convert.ToInt32(objlabel.fontsize);
                                                    k = k + 0;
                                                }
                                            }
                                            if (string.IsNullOrWhiteSpace(objlabel.textAlign) || (Convert.ToInt16(objlabel.textAlign) != 3 && (string.IsNullOrWhiteSpace(objlabel.LabelAlign) || Convert.ToInt16(objlabel.LabelAlign) != 1) && Convert.ToInt16(objlabel.textAlign) != 1))
                                            {
                                                foreach (string s in lines)
                                                {

                                                    if (!string.IsNullOrWhiteSpace(s))
                                                    {
                                                        contentByte.ShowTextAligned(!string.IsNullOrWhiteSpace(objlabel.textAlign) ? (Convert.ToInt16(objlabel.textAlign) != 3 ? Convert.ToInt16(objlabel.textAlign) : 0) : 0, s, i - h, j - k, objlabel.orientation != "" ? Convert.ToSingle(objlabel.orientation) : 0);
                                                    }
                                                    h = h + Convert.ToInt32(objlabel.fontsize);
                                                    k = k + 0;
                                                }
                                            }
                                        }
                                        else if (Convert.ToSingle(objlabel.orientation) == 45)
                                        {
                                            h = 0;
                                            k = 0;
                                            foreach (string s in lines)
                                            {
                                                if (!string.IsNullOrWhiteSpace(s))
                                                {
                                                    contentByte.ShowTextAligned(!string.IsNullOrWhiteSpace(objlabel.textAlign) ? (Convert.ToInt16(objlabel.textAlign) != 3 ? Convert.ToInt16(objlabel.textAlign) : 0) : 0, s, i + h, j - k, objlabel.orientation != "" ? Convert.ToSingle(objlabel.orientation) : 0);
                                                }
                                                h = h + 7;
                                                k = k + 7;

                                            }
                                        }
                                        else if (Convert.ToSingle(objlabel.orientation) == 360 || Convert.ToSingle(objlabel.orientation) == 0)
                                        {
                                            // At 0 or 360 degrees, the lines stack downward from
                                            // j.
                                            h = 0;
                                            k = 0;
                                            if (!string.IsNullOrWhiteSpace(objlabel.textAlign))
                                                if (Convert.ToInt16(objlabel.textAlign) == 3)
                                                {
                                                    foreach (string s in lines)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(s))
                                                        {
                                                            // Centred horizontally with lines stepping down by
                                                            // one font size.
                                                            contentByte.ShowTextAligned(Element.ALIGN_CENTER, s, pagewidth / 2, j - k, 0f);
                                                        }
                                                        h = h + 0;
                                                        k = k + Convert.ToInt32(objlabel.fontsize);
                                                    }
                                                }
                                                else if (!string.IsNullOrWhiteSpace(objlabel.LabelAlign) && Convert.ToInt16(objlabel.LabelAlign) == 1)
                                                {
                                                    Form frm = new Form();
                                                    System.Drawing.Graphics graph = frm.CreateGraphics();
                                                    Font myFont = new Font("Arial", _FontSize, FontStyle.Bold);
                                                    System.Drawing.Size stringSize = graph.MeasureString(_actualtestdata.ToString(), myFont).ToSize();
                                                    myFont.Dispose();
                                                    graph.Dispose();
                                                    frm.Dispose();
                                                    float valx = stringSize.Width / 2;
                                                    // With a 192-wide page and a width of 61, the text
                                                    // starts at 66.
                                                    valx = pagewidth / 2 - valx;
                                                    foreach (string s in lines)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(s))
                                                        {
                                                            contentByte.ShowTextAligned(Element.ALIGN_LEFT, s, valx, j - k, 0f);
                                                        }
                                                        h = h + 0;
                                                        k = k + Convert.ToInt32(objlabel.fontsize);
                                                    }
                                                }
                                            if (!string.IsNullOrWhiteSpace(objlabel.textAlign) && !string.IsNullOrWhiteSpace(objlabel.LabelAlign) && Convert.ToInt16(objlabel.LabelAlign) == 0 && Convert.ToInt16(objlabel.textAlign) == 1)
                                            {
                                                Form frm = new Form();
                                                System.Drawing.Graphics graph = frm.CreateGraphics();
                                                Font myFont = new Font("Arial", _FontSize, FontStyle.Bold);
                                                System.Drawing.Size stringSize = graph.MeasureString(_actualtestdata.ToString(), myFont).ToSize();
                                                myFont.Dispose();
                                                graph.Dispose();
                                                frm.Dispose();
                                                float valx = stringSize.Width / 2;
                                                // With i of 20 and a width of 61, the centre sits at
                                                // 50.
                                                valx = i + valx;
                                                foreach (string s in lines)
                                                {
                                                    if (!string.IsNullOrWhiteSpace(s))
                                                    {
                                                        contentByte.ShowTextAligned(Element.ALIGN_CENTER, s, valx, j - k, 0f);
                                                    }
                                                    h = h + 0;
                                                    k = k + Convert.ToInt32(objlabel.fontsize);
                                                }
                                            }
                                            // Default placement at 0 or 360 degrees.
                                            if (string.IsNullOrWhiteSpace(objlabel.textAlign) || (Convert.ToInt16(objlabel.textAlign) != 3 && (string.IsNullOrWhiteSpace(objlabel.LabelAlign) || Convert.ToInt16(objlabel.LabelAlign) != 1) && Convert.ToInt16(objlabel.textAlign) != 1))
                                            {
                                                foreach (string s in lines)
                                                {
                                                    if (!string.IsNullOrWhiteSpace(s))
                                                    {
                                                        contentByte.ShowTextAligned(!string.IsNullOrWhiteSpace(objlabel.textAlign) ? (Convert.ToInt16(objlabel.textAlign) != 3 ? Convert.ToInt16(objlabel.textAlign) : 0) : 0, s, i + h, j - k, objlabel.orientation != "" ? Convert.ToSingle(objlabel.orientation) : 0);
                                                    }
                                                    h = h + 0;
                                                    k = k + Convert.ToInt32(objlabel.fontsize);
                                                }
                                            }
                                        }

                                    }
                                    else if (!string.IsNullOrWhiteSpace(objlabel.linebreak) || !string.IsNullOrWhiteSpace(objlabel.orientation) && Convert.ToInt32(objlabel.orientation) > 0 && mstr != null)
                                    {
                                        // && binds tighter than ||, and the previous branch
                                        // already took every positive orientation. In practice
                                        // this branch runs only for a non-blank linebreak. All
                                        // whitespace is removed first: with linebreak "|", "AB
                                        // CD|EF" is handled as "ABCD|EF".
                                        str = LineBreakByChar(Regex.Replace(Convert.ToString(mstr), @"\s", ""), Convert.ToString(objlabel.linebreak), _FontSize);
                                        // The broken pieces are split on CRLF, as in the other
                                        // layouts.
                                        string[] stringSeparators = new string[] { "\r\n" };
                                        string[] lines = str.Split(stringSeparators, StringSplitOptions.None);
                                        // orientation must be numeric text here, since a blank
                                        // value throws to the final catch. A negative angle
                                        // matches no block and draws nothing.
                                        if (Convert.ToSingle(objlabel.orientation) == 30)
                                        {

                                            h = 0;
                                            k = 0;
                                            foreach (string s in lines)
                                            {
                                                if (!string.IsNullOrWhiteSpace(s))
                                                {
                                                    contentByte.ShowTextAligned(!string.IsNullOrWhiteSpace(objlabel.textAlign) ? (Convert.ToInt16(objlabel.textAlign) != 3 ? Convert.ToInt16(objlabel.textAlign) : 0) : 0, s, i + h, j - k, objlabel.orientation != "" ? Convert.ToSingle(objlabel.orientation) : 0);
                                                }
                                                h = h + 5;
                                                k = k + 8;

                                            }

                                        }
                                        else if (Convert.ToSingle(objlabel.orientation) == 60)
                                        {
                                            h = 0;
                                            k = 0;
                                            foreach (string s in lines)
                                            {
                                                if (!string.IsNullOrWhiteSpace(s))
                                                {
                                                    contentByte.ShowTextAligned(!string.IsNullOrWhiteSpace(objlabel.textAlign) ? (Convert.ToInt16(objlabel.textAlign) != 3 ? Convert.ToInt16(objlabel.textAlign) : 0) : 0, s, i + h, j - k, objlabel.orientation != "" ? Convert.ToSingle(objlabel.orientation) : 0);
                                                }
                                                h = h + 8;
                                                k = k + 6;

                                            }

                                        }
                                        else if (Convert.ToSingle(objlabel.orientation) == 90)
                                        {
                                            // h starts one font size right of i.
                                            h = Convert.ToInt16(objlabel.fontsize);
                                            k = 0;

                                            // Same measured shift as the description branch,
                                            // applied to text broken on the linebreak character.
                                            if (!string.IsNullOrWhiteSpace(objlabel.textAlign) && Convert.ToInt16(objlabel.textAlign) == 1)
                                            {
                                                frmgetsize frmGetSizeObj = new frmgetsize(str, objlabel.fontsize);
                                                frmGetSizeObj.Show();
                                                frmGetSizeObj.Hide();
                                                string valH = frmGetSizeObj.valH;
                                                // Same quarter-height shift as the description
                                                // branch. Repeated rows move j further each time.
                                                j = j + Convert.ToInt16(valH) / 4f;
                                                frmGetSizeObj.Close();
                                                k = 0;
                                            }
                                            foreach (string s in lines)
                                            {
                                                if (!string.IsNullOrWhiteSpace(s))
                                                {
                                                    contentByte.ShowTextAligned(!string.IsNullOrWhiteSpace(objlabel.textAlign) ? (Convert.ToInt16(objlabel.textAlign) != 3 ? Convert.ToInt16(objlabel.textAlign) : 0) : 0, s, i + h, j - k, objlabel.orientation != "" ? Convert.ToSingle(objlabel.orientation) : 0);
                                                }
                                                h = h + Convert.ToInt32(objlabel.fontsize);
                                                k = k + 0;
                                            }

                                        }
                                        else if (Convert.ToSingle(objlabel.orientation) == 180)
                                        {
                                            h = -2;
                                            k = 0;

                                            // The reversal applies to every alignment here too.
                                            if (!string.IsNullOrWhiteSpace(objlabel.textAlign) && Convert.ToInt16(objlabel.textAlign) == 1)
                                            {
                                                frmgetsize frmGetSizeObj = new frmgetsize(str, objlabel.fontsize);
                                                frmGetSizeObj.Show();
                                                frmGetSizeObj.Hide();
                                                string valW = frmGetSizeObj.valW;
                                                // A valH of 40 moves the start 10 units left.
                                                i = i - Convert.ToInt16(frmGetSizeObj.valH) / 4f;
                                                frmGetSizeObj.Close();
                                                k = 0;
                                            }
                                            // Reversal applies to every alignment here, after the
                                            // optional shift.
                                            Array.Reverse(lines);
                                            foreach (string s in lines)
                                            {
                                                if (!string.IsNullOrWhiteSpace(s))
                                                {
                                                    contentByte.ShowTextAligned(!string.IsNullOrWhiteSpace(objlabel.textAlign) ? (Convert.ToInt16(objlabel.textAlign) != 3 ? Convert.ToInt16(objlabel.textAlign) : 0) : 0, s, i + h, j - k, objlabel.orientation != "" ? Convert.ToSingle(objlabel.orientation) : 0);
                                                }
                                                h = h + 0;
                                                k = k + Convert.ToInt32(objlabel.fontsize);
                                            }
                                        }
                                        else if (Convert.ToSingle(objlabel.orientation) == 270)
                                        {
                                            h = 18;
                                            k = 0;
                                            // Same downward shift and extra 5-unit drop as the
                                            // description branch.
                                            if (!string.IsNullOrWhiteSpace(objlabel.textAlign) && Convert.ToInt16(objlabel.textAlign) == 1)
                                            {
                                                h = 18;
                                                frmgetsize frmGetSizeObj = new frmgetsize(str, objlabel.fontsize);
                                                frmGetSizeObj.Show();
                                                frmGetSizeObj.Hide();
                                                string valH = frmGetSizeObj.valH;
                                                // A valH of 40 lowers j by 10, and k then starts at
                                                // 5.
                                                j = j - Convert.ToInt16(valH) / 4f;
                                                frmGetSizeObj.Close();
                                                k = 5;
                                            }
                                            foreach (string s in lines)
                                            {
                                                if (!string.IsNullOrWhiteSpace(s))
                                                {
                                                    contentByte.ShowTextAligned(!string.IsNullOrWhiteSpace(objlabel.textAlign) ? (Convert.ToInt16(objlabel.textAlign) != 3 ? Convert.ToInt16(objlabel.textAlign) : 0) : 0, s, i - h, j - k, objlabel.orientation != "" ? Convert.ToSingle(objlabel.orientation) : 0);
                                                }
                                                h = h + Convert.ToInt32(objlabel.fontsize);
                                                k = k + 0;
                                            }
                                        }
                                        else if (Convert.ToSingle(objlabel.orientation) == 45)
                                        {
                                            h = 0;
                                            k = 0;
                                            foreach (string s in lines)
                                            {
                                                if (!string.IsNullOrWhiteSpace(s))
                                                {
                                                    contentByte.ShowTextAligned(!string.IsNullOrWhiteSpace(objlabel.textAlign) ? (Convert.ToInt16(objlabel.textAlign) != 3 ? Convert.ToInt16(objlabel.textAlign) : 0) : 0, s, i + h, j - k, objlabel.orientation != "" ? Convert.ToSingle(objlabel.orientation) : 0);
                                                }
                                                h = h + 7;
                                                k = k + 7;

                                            }
                                        }
                                        else if (Convert.ToSingle(objlabel.orientation) == 360 || Convert.ToSingle(objlabel.orientation) == 0)
                                        {
                                            h = 0;
                                            k = 0;
                                            // Only textAlign 1 is shifted.
                                            if (!string.IsNullOrWhiteSpace(objlabel.textAlign) && Convert.ToInt16(objlabel.textAlign) == 1)
                                            {
                                                frmgetsize frmGetSizeObj = new frmgetsize(str, objlabel.fontsize);
                                                frmGetSizeObj.Show();
                                                frmGetSizeObj.Hide();
                                                string valW = frmGetSizeObj.valW;
                                                // Same shift as the description branch: valH / 3.5
                                                // to the right and 3 units up.
                                                i = i + Convert.ToInt16(frmGetSizeObj.valH) / 3.5f;
                                                // A valH of 70 moves the start 20 units right.
                                                frmGetSizeObj.Close();
                                                k = -3;
                                            }
                                            foreach (string s in lines)
                                            {
                                                if (!string.IsNullOrWhiteSpace(s))
                                                {
                                                    contentByte.ShowTextAligned(!string.IsNullOrWhiteSpace(objlabel.textAlign) ? (Convert.ToInt16(objlabel.textAlign) != 3 ? Convert.ToInt16(objlabel.textAlign) : 0) : 0, s, i + h, j - k, objlabel.orientation != "" ? Convert.ToSingle(objlabel.orientation) : 0);
                                                }
                                                h = h + 0;
                                                k = k + Convert.ToInt32(objlabel.fontsize);
                                            }
                                        }

                                    }
                                    else
                                    {
                                        // Orientation zero or less always ends up here, because
                                        // positive angles were taken by an earlier branch.
                                        // textAlign 3 centres the value on the page width at angle
                                        // 0.
                                        if (!string.IsNullOrWhiteSpace(objlabel.textAlign))
                                            if (Convert.ToInt16(objlabel.textAlign) == 3)
                                            {
                                                // Page-centred single lines ignore orientation and
                                                // are always drawn unrotated.
                                                contentByte.ShowTextAligned(Element.ALIGN_CENTER, mObj.ToString(), pagewidth / 2, j, 0);
                                            }
                                            else if (!string.IsNullOrWhiteSpace(objlabel.LabelAlign) && Convert.ToInt16(objlabel.LabelAlign) == 1)
                                            {
                                                Form frm = new Form();
                                                System.Drawing.Graphics graph = frm.CreateGraphics();
                                                Font myFont = new Font("Arial", _FontSize, FontStyle.Bold);
                                                // The sample testdata is measured, not the printed
                                                // value, so a longer actual value is not centred
                                                // exactly.
                                                System.Drawing.Size stringSize = graph.MeasureString(objlabel.testdata.ToString(), myFont).ToSize();
                                                myFont.Dispose();
                                                graph.Dispose();
                                                frm.Dispose();
                                                // Integer halving: a sample 75 wide gives 37.
                                                float valx = stringSize.Width / 2;
                                                // valy holds the x start here: on a 192-wide page, a
                                                // sample 75 wide starts the text at 59.
                                                float valy = pagewidth / 2 - valx;
                                                // The value is drawn left-aligned and unrotated from
                                                // that start.
                                                contentByte.ShowTextAligned(Element.ALIGN_LEFT, mObj.ToString(), valy, j, 0);
                                            }
                                        // This check sits outside the non-blank test above, so it
                                        // tests textAlign itself. A blank LabelAlign reads as 0.
                                        if (!string.IsNullOrWhiteSpace(objlabel.textAlign) && (string.IsNullOrWhiteSpace(objlabel.LabelAlign) || Convert.ToInt16(objlabel.LabelAlign) == 0) && Convert.ToInt16(objlabel.textAlign) == 1)
                                        {
                                            // This measurement also uses the sample testdata, not
                                            // the printed value.
                                            Form frm = new Form();
                                            System.Drawing.Graphics graph = frm.CreateGraphics();
                                            Font myFont = new Font("Arial", _FontSize, FontStyle.Bold);
                                            System.Drawing.Size stringSize = graph.MeasureString(objlabel.testdata.ToString(), myFont).ToSize();
                                            myFont.Dispose();
                                            graph.Dispose();
                                            frm.Dispose();
                                            float valx = stringSize.Width / 2;
                                            // With i of 20 and a sample 75 wide, the centre sits
                                            // at 57.
                                            valx = i + valx;
                                            // Centres on the midpoint of the sample's width
                                            // measured from i, so the sample's left edge stays at
                                            // the template position.
                                            contentByte.ShowTextAligned(Element.ALIGN_CENTER, mObj.ToString(), valx, j, 0);
                                        }
                                        // Default placement. With textAlign set and LabelAlign 0
                                        // or 1, exactly one of the blocks in this group draws:
                                        // page centre for textAlign 3, measured centring for
                                        // LabelAlign 1, centring on the sample for LabelAlign 0
                                        // with textAlign 1, and this one otherwise, as for a blank
                                        // textAlign. A blank or missing LabelAlign reads as 0.
                                        if (string.IsNullOrWhiteSpace(objlabel.textAlign) || (Convert.ToInt16(objlabel.textAlign) != 3 && (string.IsNullOrWhiteSpace(objlabel.LabelAlign) || Convert.ToInt16(objlabel.LabelAlign) != 1) && Convert.ToInt16(objlabel.textAlign) != 1))
                                        {
                                            // The template's orientation is applied only in this
                                            // default case of the single-line branch.
                                            contentByte.ShowTextAligned(!string.IsNullOrWhiteSpace(objlabel.textAlign) ? (Convert.ToInt16(objlabel.textAlign) != 3 ? Convert.ToInt16(objlabel.textAlign) : 0) : 0, mObj.ToString(), i, j, objlabel.orientation != "" ? Convert.ToSingle(objlabel.orientation) : 0);

                                        }

                                    }
                                }
                                // end the text
                                contentByte.EndText();
                            }

                        }
                        //this is done to print from new page if quantity is more than 1
                        Counter = Counter + 1;    //increment counter
                        // NewPage is also called after the last copy. iTextSharp ignores NewPage
                        // on a page with nothing on it, so no trailing blank page appears. With a
                        // quantity of 1 all labels share the single page.
                        if (InvoiceQuantity > 1)
                        {
                            // Starts the next copy's page only after every label of the current
                            // copy is drawn.
                            pdfDoc.NewPage();
                        }
                    }

                }
                //write and close the document
                pdfDoc.Close();
                // Both closes must happen before conversion, which reads the file just written
                // from destFile. Until the writer closes, the PDF is incomplete and its stream is
                // still held.
                writer.Close();

                // With an empty template nothing is drawn and nothing is sent to the printer.
                if (objtemplatedetailslist.Count > 0)
                {
                    // This uses the same culture-sensitive conversion as the page width, so both
                    // sizes agree for the same header text.
                    finalpagewidth = Convert.ToSingle(templateheaderwidth) * 96;
                    // Uses the same ×96 conversion as the page size: 3 by 2 gives 288 by 192.
                    finalpageheight = Convert.ToSingle(templateheaderheight) * 96;

                    // The page size is recomputed from the same template values as the PDF pages,
                    // so the converter works at the same size the labels were laid out on.
                    ConvertPdfToPrintMultipleImageCopies(Templatename, finalpagewidth, finalpageheight, printerName, "");
                }
            }
            catch (Exception)
            {
                // A bare throw keeps the original exception and its stack trace for the caller.
                throw;
            }
            // text is never assigned after its declaration, so the method returns an empty
            // string whenever it returns normally. A failure is raised to the caller instead of
            // returning.
            return text;
        }
    }
}
