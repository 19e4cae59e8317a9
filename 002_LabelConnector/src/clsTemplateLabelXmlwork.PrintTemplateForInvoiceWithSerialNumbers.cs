/*
 * Renders serialized invoice labels into a PDF with one page per requested copy, then passes the
 * template name, the page size and the printer name to ConvertPdfToPrintMultipleImageCopies. On
 * every copy each template element is drawn through one PdfContentByte, routed by field type to
 * picture, barcode (Code 128, QR, Data Matrix, UPC-A or Code 39) or text handling. Each element
 * resolves its value per invoice line: special tokens first, then clsInvoiceLine properties found
 * by reflection, then keys in lobjDataExtension. The counters count and itemincrement advance
 * together after each page, which pairs copies with serial numbers in order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.Xml.Serialization;
using ZXing;
using System.Reflection;
using System.Collections;
using System.Data.SqlClient;
using System.Data;
using System.Windows.Forms;
using ZXing.Common;
using System.Drawing.Printing;
using System.Drawing.Imaging;
using System.Web.Hosting;
using System.Drawing.Drawing2D;
using System.Text.RegularExpressions;
using ALLALIO;

namespace LabelConnector
{
    /// <summary>
    /// This class is used for Construct/Get xml for Label template.
    /// </summary>
    /// <remarks></remarks>
    public partial class clsTemplateLabelXmlwork
    {
        /// <summary>
        /// Builds one PDF page per label copy, for copies 1 to InvoiceQuantity, and draws every
        /// template element on each page. Values come from the invoice lines in objdatasource, the
        /// serial numbers in arrserialNoPart and the extra values in lobjDataExtension. The file is
        /// written to the ZPLPrint folder under the roaming application data folder and named after
        /// the template. It is then passed on together with printerName. Any exception that escapes
        /// the per-element handlers ends the run before that hand-off. The method returns an empty
        /// string whether it succeeds or fails, so the result cannot tell the caller whether labels
        /// were produced.
        /// </summary>
        public string PrintTemplateForInvoiceWithSerialNumbers(string Templatename, string templateheaderwidth,
          string templateheaderheight, string TransType, int InvoiceQuantity, int InvQuantity, List<clsTemplateLabelXmlwork> objtemplatedetailslist, ArrayList objdatasource, string[] arrserialNoPart, Dictionary<string, string> lobjDataExtension, string editDesc, string printerName, string pstrdecnumber, string pstrcarrier)
        {
            float pagewidth = (float)48; float pageheight = (float)48;
            // Both header sizes are overwritten from templateheaderwidth and templateheaderheight
            // before any drawing, so the 48 here never reaches the page. The overwritten values
            // set the page box, feed every page-centring calculation below and are computed once
            // more for the final hand-off.
            float templateheaderWidth = (float)48; float templateheaderHeight = (float)48;
            // Template positions and sizes are stored in inches. Dividing by this value turns them
            // into units of about 1/96 inch, the same scale as the page built from the header size
            // times 96. Example: an x of 0.5 becomes 0.5 / 0.010416 ≈ 48.0 units. Because 1 /
            // 0.010416 is 96.006 rather than 96, a position of 4 inches lands at about 384.02,
            // slightly past the 384 that a 4-inch page width gives.
            float inch = (float)0.010416;
            // xposition, yposition and fontsize are set again at the top of each element pass, so
            // a shift that one element's text layout applies to them does not carry into the next
            // element. imgHeight is never null after that assignment, and the (float) casts in the
            // barcode branches depend on this.
            float xposition, yposition, fontsize; float? imgHeight; float? imgwidthoriginal; float? imgNewwidth;
            // text holds the most recent wrapped or broken string of a text element. result holds
            // the resolved value that the wrap, rotated and line-break layouts draw, and it is
            // reset to empty at the start of each invoice line pass of a text element.
            string result = string.Empty; string fileName = string.Empty; string text = string.Empty;
            // invQty and isNumeric are scratch outputs of double.TryParse, reused by every sales
            // price check. ln and Y are the per-line offsets that the text layouts add to the
            // anchor point. Each angle case resets both before drawing, so their 48 start values
            // are never used for placement.
            int InvPrintQuantity = 0; double invQty = 0; bool isNumeric = false; float ln = (float)48; float Y = (float)48;
            string sampletext = string.Empty;
            // pd receives the split field list of the delimited element being resolved. Each
            // delimited pass assigns a new list, so no list outlives the invoice line it was built
            // for.
            List<string> pd = null;

            // One QBConfiguration instance serves the whole run. Settings such as
            // SubItemOfBarcode, LineBreakEnable, SOSyncExcelData and the image folders are fetched
            // through GetLabelConfigSettings at each point of use rather than cached, so they are
            // read again for every element, copy and invoice line that needs them.
            QBConfiguration objConfig = new QBConfiguration();

            // Both output paths depend only on the template name, so each run for a template
            // replaces the files of the previous one. The PDF path is the same file that is
            // written below.
            string CPCL_Output_Tiff = Environment.ExpandEnvironmentVariables("%appdata%\\QuickBooks Label Connector\\PdfPrintImagesList\\" + Templatename + "\\" + Templatename + ".Tiff");
            // ExpandEnvironmentVariables resolves %appdata% for the user running the process, so
            // each Windows account gets its own output folder and its own copy of these files. Two
            // runs for the same template under one account share both paths.
            string CPCL_Output_PDF = Environment.ExpandEnvironmentVariables("%appdata%\\QuickBooks Label Connector\\ZPLPrint\\" + Templatename + ".pdf");
            // Everything from the deletes to the hand-off runs inside this try. Its catch only
            // rethrows, so a failure reaches the caller with its original stack trace, and the
            // later steps, including closing the document and writer, do not run.
            try
            {
                // Delete the Tiff Print Files First
                if (File.Exists(CPCL_Output_PDF))
                {
                    // Forcing a collection and waiting for finalizers lets file streams still
                    // awaiting finalization release their handles, so the delete does not hit a
                    // sharing violation. If the delete still fails, the outer catch ends the run
                    // before anything is drawn.
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                    File.Delete(CPCL_Output_PDF);
                }
                // The TIFF output for the same template name is cleared by the same
                // collect-then-delete steps, so no TIFF from an earlier run remains beside the new
                // PDF. A failed delete here also ends the run before drawing.
                if (File.Exists(CPCL_Output_Tiff))
                {
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                    File.Delete(CPCL_Output_Tiff);
                }



                clsInvoiceLine Invoice = null; Type t;
                // propVal is declared once for the whole run and is not reset between elements,
                // copies or tokens. A branch that assigns nothing leaves the previous value in
                // place. For example, a serialnumber token with an empty arrserialNoPart keeps
                // whatever the last resolved token produced, and so does a Static1 token with no
                // matching entry.
                object propVal = null;
                // Only the type of clsInvoiceLine is used. t finds properties by the field names
                // stored in the template, and each value is read from an invoice line in
                // objdatasource, never from this instance.
                Invoice = new clsInvoiceLine(); t = Invoice.GetType();

                // fileName repeats the pattern of CPCL_Output_PDF, so the PDF deleted above is the
                // very file recreated below. A change to one of these paths has to be made to the
                // other as well.
                fileName = Environment.ExpandEnvironmentVariables("%appdata%\\QuickBooks Label Connector\\ZPLPrint\\" + Templatename + ".pdf");
                // FileStream with FileMode.Create makes the file but not a missing folder, so the
                // folder is created first.
                if (!Directory.Exists(Environment.ExpandEnvironmentVariables("%appdata%\\QuickBooks Label Connector\\ZPLPrint")))
                {
                    // CreateDirectory also creates any missing parent folders, so a first run on a
                    // profile that has no application folder yet still succeeds.
                    Directory.CreateDirectory(Environment.ExpandEnvironmentVariables("%appdata%\\QuickBooks Label Connector\\ZPLPrint"));
                }

                // Header sizes are in inches and become page units at 96 per inch. Example: a 4 x
                // 6 inch template gives a 384 x 576 page. Every position and size drawn below must
                // use this same 96-per-inch scale to land in place.
                templateheaderWidth = Convert.ToSingle(templateheaderwidth) * 96;
                // Convert.ToSingle parses with the current culture, so the decimal separator in
                // the header strings must match it. Example: "4" and "6" give a 384 by 576 page in
                // any culture, while a value such as "4.5" depends on the culture's separator.
                templateheaderHeight = Convert.ToSingle(templateheaderheight) * 96;

                // Zero margins make element positions measure from the page edge itself.
                Document document = new Document(new Rectangle(templateheaderWidth, templateheaderHeight),0,0,0,0);
                // writer.Close at the end also closes this stream. Until then the PDF file stays
                // open for writing.
                PdfWriter writer = PdfWriter.GetInstance(document, new FileStream(fileName, FileMode.Create));
                // Open must run before anything is drawn on the direct content. It starts the
                // first page, and later pages come only from NewPage between copies.
                document.Open();
                // Direct content uses absolute PDF coordinates measured from the bottom-left
                // corner of the page, so a larger y places an element higher on the label. All
                // pictures, barcodes and text of all copies go through this one object.
                PdfContentByte cb = writer.DirectContent;
                Rectangle pageSize = new Rectangle(document.PageSize);

                // With every margin at zero, these adjustments leave the rectangle equal to the
                // page.
                pageSize.Left += document.LeftMargin;
                pageSize.Right -= document.RightMargin;
                pageSize.Top -= document.TopMargin;
                pageSize.Bottom += document.BottomMargin;

                // count is the 1-based copy number printed by "itemincrement" fields.
                // itemincrement is the 0-based index of the serial number used for the same copy.
                // Both advance together at the end of each copy, so copy 1 gets
                // arrserialNoPart[0], copy 2 gets arrserialNoPart[1], and so on.
                int count = 1; int itemincrement = 0;
                // With no template elements nothing is drawn, and the hand-off at the end is
                // skipped as well.
                if (objtemplatedetailslist.Count > 0)
                {
                    // One pass per label copy. An InvoiceQuantity of zero or less produces no
                    // pages.
                    while (count <= InvoiceQuantity)
                    {
                        // Every element is drawn on every copy. Only copy-dependent fields differ
                        // between pages: itemincrement, serial numbers, and time and date stamps.
                        foreach (clsTemplateLabelXmlwork item in objtemplatedetailslist)
                        {
                            // Empty size strings count as zero. A non-numeric x or y throws a
                            // FormatException, which the outer catch turns into an aborted run.
                            // fontsize is used as given and is not divided by inch.
                            xposition = Convert.ToSingle(item.xposition) / inch;
                            yposition = Convert.ToSingle(item.yposition) / inch; fontsize = item.fontsize != "" ? Convert.ToSingle(item.fontsize) : 0;
                            // imgHeight is converted from inches like the positions and later
                            // becomes the final bar height of the Code 128, UPC-A and Code 39
                            // images. Example: an imgheight of 0.5 gives about 48 units, and a
                            // blank one gives 0.
                            imgHeight = item.imgheight != "" ? (Convert.ToSingle(item.imgheight) / inch) : 0;
                            imgwidthoriginal = item.imgwidth != "" ? (Convert.ToSingle(item.imgwidth) / inch) : 0;
                            // All three size fields are parsed for every element, so a non-numeric
                            // value in any of them throws here, before the field type is looked
                            // at. Next, both "image" and "line" field types are drawn as pictures,
                            // and fieldtype must not be null, because ToLower on null throws and
                            // ends the run.
                            imgNewwidth = item.imgnewwidth != "" ? (Convert.ToSingle(item.imgnewwidth) / inch) : 0;
                            //added from v11.2 Release pack3
                            if (item.fieldtype.ToLower().Trim() == "image" || item.fieldtype.ToLower().Trim() == "line")
                            {
                                // A data source text of "0" or blank means the picture is embedded
                                // in the template as Base64 text. Any other value means the file
                                // name comes from the data.
                                if ((item.datasourcetext == "0" || string.IsNullOrWhiteSpace(item.datasourcetext)))
                                {
                                    // Without an embedded picture, the file name is looked up in
                                    // lobjDataExtension instead.
                                    if ((!string.IsNullOrWhiteSpace(item.imagestring)))
                                    {
                                        // imageBytes holds the decoded picture for this element
                                        // alone. Because the whole element loop repeats per page,
                                        // the Base64 text is decoded again for every copy.
                                        byte[] imageBytes = null;
                                        if ((item.datasourcetext == "0" || string.IsNullOrWhiteSpace(item.datasourcetext)))
                                        {
                                            // The Base64 text must be valid. Otherwise
                                            // FromBase64String throws and the outer catch ends the
                                            // run.
                                            imageBytes = Convert.FromBase64String(item.imagestring);
                                            // GetInstance recognises the picture format from the
                                            // bytes themselves, so common raster formats such as
                                            // PNG or JPEG can be embedded. Bytes it cannot
                                            // recognise make it throw, and with no try around this
                                            // call the run ends.
                                            iTextSharp.text.Image image_temp = iTextSharp.text.Image.GetInstance(imageBytes);
                                            // ScaleAbsolute overrides the fit done just before it,
                                            // so the picture ends up exactly half the stored width
                                            // and height, and its aspect ratio is not kept.
                                            // Example: a stored 200 x 100 becomes 100 x 50. The
                                            // stored sizes are used as they are, not divided by
                                            // inch.
                                            image_temp.ScaleToFit(Convert.ToSingle(item.imgwidth) / 2, Convert.ToSingle(item.imgheight) / 2);
                                            image_temp.ScaleAbsolute(Convert.ToSingle(item.imgwidth) / 2, Convert.ToSingle(item.imgheight) / 2);
                                            // SetAbsolutePosition places the picture's lower-left
                                            // corner, so the template y marks the bottom edge of
                                            // the picture rather than its top.
                                            image_temp.SetAbsolutePosition(xposition, yposition);
                                            // A blank orientation means no rotation. Any other
                                            // text must be a number of degrees.
                                            image_temp.RotationDegrees = (item.orientation != "" ? Convert.ToSingle(item.orientation) : 0);
                                            // RotationDegrees turns the picture counterclockwise,
                                            // as positive PDF angles do. The same picture is added
                                            // again on each later page, because every copy redraws
                                            // every element.
                                            cb.AddImage(image_temp);
                                        }
                                        else
                                        {
                                            iTextSharp.text.Image image_temp = iTextSharp.text.Image.GetInstance((System.Environment.ExpandEnvironmentVariables("%appdata%\\QuickBooks Label Connector\\Images\\default.png")));
                                            image_temp.ScaleToFit(Convert.ToSingle(item.imgwidth), Convert.ToSingle(item.imgheight));
                                            image_temp.ScaleAbsolute(Convert.ToSingle(item.imgwidth), Convert.ToSingle(item.imgheight));
                                            image_temp.SetAbsolutePosition(xposition, yposition);
                                            image_temp.RotationDegrees = (item.orientation != "" ? Convert.ToSingle(item.orientation) : 0);
                                            cb.AddImage(image_temp);
                                        }
                                    }
                                    else
                                    {
                                        try
                                        {
                                            // trimEnabled receives the looked-up file name. A key
                                            // that maps to null sets propVal to null, and the null
                                            // checks used to build the path then leave only the
                                            // folder followed by a backslash.
                                            string trimEnabled = string.Empty;
                                            // Keys in lobjDataExtension must be stored trimmed and
                                            // upper-case, because every lookup trims and
                                            // upper-cases the name. The data source text is tried
                                            // first, then the data source. If neither matches, the
                                            // value is empty.
                                            if (lobjDataExtension.ContainsKey(item.datasourcetext.Trim().ToUpper()))
                                            {
                                                lobjDataExtension.TryGetValue(item.datasourcetext.Trim().ToUpper(), out trimEnabled);
                                                propVal = trimEnabled;
                                            }
                                            else if (lobjDataExtension.ContainsKey(item.datasource.Trim().ToUpper()))
                                            {
                                                lobjDataExtension.TryGetValue(item.datasource.Trim().ToUpper(), out trimEnabled);
                                                propVal = trimEnabled;
                                            }
                                            else
                                            {
                                                propVal = string.Empty;
                                            }
                                        }
                                        catch (Exception)
                                        {
                                            // This catch also covers a null datasourcetext, which
                                            // passes the blank test above but makes Trim throw. In
                                            // that case, or with a null lobjDataExtension, the
                                            // picture name becomes empty and no picture is drawn.
                                            propVal = string.Empty;
                                        }
                                        // The file is looked for in the custom image folder, under
                                        // the name held by the looked-up value. An empty value
                                        // leaves only the folder path, File.Exists is false for a
                                        // folder, and so no picture is drawn.
                                        string imgDirPath = objConfig.GetLabelConfigSettings("SelectedCustomImageDirectoryPath").ToString();
                                        // Example: a custom folder D:\Labels\Pics and a looked-up
                                        // value of logo.png give D:\Labels\Pics\logo.png. The
                                        // value is used as a relative name, so it may also contain
                                        // subfolders.
                                        string imgDirPath1 = imgDirPath + "\\" + (propVal != null ? propVal.ToString() : null);
                                        if (objConfig.GetLabelConfigSettings("SOSyncExcelData").ToString() == "1")
                                        {
                                            imgDirPath = objConfig.GetLabelConfigSettings("SelectedExcelDirectoryPath").ToString();
                                            // GetDirectoryName drops the last path segment, so the
                                            // picture is looked for beside the synced file.
                                            // Example: D:\Sync\orders.xlsx gives D:\Sync, and a
                                            // value of logo.png then points to D:\Sync\logo.png.
                                            string dir = Path.GetDirectoryName(imgDirPath);
                                            imgDirPath1 = dir + "\\" + (propVal != null ? propVal.ToString() : null);
                                        }
                                        // A missing file leaves the element off the label without
                                        // any error.
                                        if (File.Exists(imgDirPath1))
                                        {
                                            // Expanding environment variables lets the stored
                                            // folder or value contain entries such as
                                            // %USERPROFILE%.
                                            iTextSharp.text.Image image_temp = iTextSharp.text.Image.GetInstance((System.Environment.ExpandEnvironmentVariables(@imgDirPath1)));
                                            // Pictures from files follow the same half-size
                                            // scaling as embedded ones. imgwidth and imgheight
                                            // must parse as numbers here, or Convert.ToSingle
                                            // throws and the run ends, since no try covers this
                                            // drawing.
                                            image_temp.ScaleToFit(Convert.ToSingle(item.imgwidth) / 2, Convert.ToSingle(item.imgheight) / 2);
                                            image_temp.ScaleAbsolute(Convert.ToSingle(item.imgwidth) / 2, Convert.ToSingle(item.imgheight) / 2);
                                            image_temp.SetAbsolutePosition(xposition, yposition);
                                            image_temp.RotationDegrees = (item.orientation != "" ? Convert.ToSingle(item.orientation) : 0);
                                            cb.AddImage(image_temp);
                                        }
                                    }
                                }
                                else
                                {
                                    // Here datasourcetext is a non-blank value other than "0", so
                                    // it is tried as a key first. A null datasource matters only
                                    // when that first key is missing: its Trim then throws into
                                    // the catch, as does a null lobjDataExtension, and propVal
                                    // becomes empty.
                                    try
                                    {
                                        // Data-driven picture. The file name comes from the
                                        // extension data, tried in the same order as above.
                                        string trimEnabled = string.Empty;
                                        if (lobjDataExtension.ContainsKey(item.datasourcetext.Trim().ToUpper()))
                                        {
                                            lobjDataExtension.TryGetValue(item.datasourcetext.Trim().ToUpper(), out trimEnabled);
                                            propVal = trimEnabled;
                                        }
                                        else if (lobjDataExtension.ContainsKey(item.datasource.Trim().ToUpper()))
                                        {
                                            lobjDataExtension.TryGetValue(item.datasource.Trim().ToUpper(), out trimEnabled);
                                            propVal = trimEnabled;
                                        }
                                        else
                                        {
                                            propVal = string.Empty;
                                        }
                                    }
                                    catch (Exception)
                                    {
                                        propVal = string.Empty;
                                    }
                                    string imgDirPath = objConfig.GetLabelConfigSettings("SelectedCustomImageDirectoryPath").ToString();
                                    string imgDirPath1 = imgDirPath + "\\" + (propVal != null ? propVal.ToString() : null);
                                    // The folder of the synced file is used only when sync is on
                                    // and that path is set. Otherwise the custom image folder
                                    // stays in effect.
                                    if (objConfig.GetLabelConfigSettings("SOSyncExcelData").ToString() == "1" && objConfig.GetLabelConfigSettings("SelectedExcelDirectoryPath").ToString() != "")
                                    {
                                        imgDirPath = objConfig.GetLabelConfigSettings("SelectedExcelDirectoryPath").ToString();
                                        if (imgDirPath != null && imgDirPath != "")
                                        {
                                            // Example: a stored D:\Sync\orders.xlsx gives D:\Sync,
                                            // and a value of 1001.png then points to
                                            // D:\Sync\1001.png. Without sync, the same value is
                                            // looked for in the custom image folder.
                                            string dir = Path.GetDirectoryName(imgDirPath);
                                            imgDirPath1 = dir + "\\" + (propVal != null ? propVal.ToString() : null);
                                        }
                                    }
                                    if (File.Exists(imgDirPath1))
                                    {
                                        // A file that is found is drawn with the same half-size
                                        // scaling, position and rotation rules as the other
                                        // pictures. A file that exists but holds no readable
                                        // picture makes GetInstance throw, and since no try covers
                                        // this call the run ends.
                                        iTextSharp.text.Image image_temp = iTextSharp.text.Image.GetInstance((System.Environment.ExpandEnvironmentVariables(@imgDirPath1)));
                                        image_temp.ScaleToFit(Convert.ToSingle(item.imgwidth) / 2, Convert.ToSingle(item.imgheight) / 2);
                                        image_temp.ScaleAbsolute(Convert.ToSingle(item.imgwidth) / 2, Convert.ToSingle(item.imgheight) / 2);
                                        image_temp.SetAbsolutePosition(xposition, yposition);
                                        image_temp.RotationDegrees = (item.orientation != "" ? Convert.ToSingle(item.orientation) : 0);
                                        cb.AddImage(image_temp);
                                    }
                                }
                            }
                            else if (item.fieldtype.ToLower().Trim() == "barcode")
                            {
                                // Code 128. Each invoice line in objdatasource overwrites
                                // code128.Code, so only the value built for the last line is
                                // encoded, once per copy. An empty objdatasource leaves Code null
                                // and no barcode is drawn.
                                if (item.barcodetype.ToString().ToLower() == "code128")
                                {
                                    // barcodetype must not be null, because ToString on null
                                    // throws and ends the run. Every barcode branch except Code
                                    // 39, the last one, ends with continue, and an unknown type
                                    // draws nothing. Each element on each copy gets a new
                                    // Barcode128, so settings never leak between elements or
                                    // pages.
                                    iTextSharp.text.pdf.Barcode128 code128 = new iTextSharp.text.pdf.Barcode128();
                                    // j walks objdatasource. With no invoice lines, Code stays
                                    // null and nothing is drawn, even for static or stamp tokens
                                    // that need no line data.
                                    int j = 0;
                                    // One pass per invoice line, and each pass replaces the code
                                    // built in the previous one.
                                    while (j < objdatasource.Count)
                                    {
                                        string strLineitemDesc = string.Empty;
                                        // strData is created again for every invoice line, so in
                                        // delimited mode one line's values are never mixed with
                                        // another's. This differs from the QR and Data Matrix
                                        // branches, which gather all lines into one text.
                                        StringBuilder strData = new System.Text.StringBuilder();
                                        // A non-empty delimiter selects the multi-field form,
                                        // where datasource lists the field names. Without one,
                                        // datasourcetext names a single field.
                                        if (!string.IsNullOrEmpty(item.delimiter))
                                        {
                                            pd = new List<string>();
                                            // j1 counts the Static1 tokens already filled on this
                                            // line, so the first Static1 token takes the first
                                            // usable entry of datasourcetext, the second takes the
                                            // second, and so on. It starts again at 0 for every
                                            // invoice line.
                                            int j1 = 0;
                                            string delimiters = item.delimiter;
                                            // The data source lists field names joined by the
                                            // delimiter. The delimiter is swapped for "~" before
                                            // splitting, so a "~" inside a field name also splits
                                            // it. Example:
                                            // "InvoiceLineItemRefFullName|SerialNumber" with
                                            // delimiter "|" yields two field names.
                                            string itemdatasourcetext = item.datasource.Replace(item.delimiter, "~");
                                            pd = itemdatasourcetext.Split('~').ToList<string>();
                                            foreach (String info in pd)
                                            {
                                                // GetProperty returns null for any name that is not
                                                // a clsInvoiceLine property. The GetValue call on
                                                // that null then throws, and the catch below looks
                                                // the name up in lobjDataExtension instead. This is
                                                // how fields that are not invoice-line properties
                                                // reach the barcode.
                                                PropertyInfo prop = t.GetProperty(info.ToString().Replace(Environment.NewLine, string.Empty).Trim());

                                                try
                                                {
                                                    // The special names are compared against the raw
                                                    // token, lower-cased but not trimmed, while
                                                    // GetProperty above uses the cleaned name. A token
                                                    // such as " static" with a leading space therefore
                                                    // misses this case and is resolved as a property or
                                                    // an extension key instead.
                                                    if (info.ToString().ToLower() == "static")
                                                    {
                                                        // The template's test data is printed as fixed text.
                                                        propVal = item.testdata.ToString();
                                                    }
                                                    else if (info.ToString().ToLower() == ("Static1").ToLower())
                                                    {
                                                        // Static1 values come from datasourcetext, split by
                                                        // the same delimiter. Example: "Lot∬A7|Bin∬B2" with
                                                        // delimiter "|" gives "A7" to the first Static1
                                                        // token and "B2" to the second. Entries without ∬
                                                        // are skipped and not counted.
                                                        string Text = (item.datasourcetext.Replace(item.delimiter, "~"));
                                                        List<string> staticData = Text.Split('~').ToList<string>();
                                                        int j2 = 0;
                                                        foreach (string strStaticText in staticData)
                                                        {
                                                            // The entry is split at every ∬ and only the part
                                                            // after the first one is used, so "Lot∬A7∬x" yields
                                                            // "A7".
                                                            string[] strSplitText = strStaticText.Split('∬');
                                                            if (strSplitText.Length > 1)
                                                            {
                                                                if (j2 == j1)
                                                                {
                                                                    propVal = strSplitText[1];
                                                                    j1 = j1 + 1;
                                                                    break;
                                                                }
                                                                j2 = j2 + 1;
                                                            }
                                                        }
                                                    }
                                                    else if (info.ToString().ToLower() == "itemincrement")
                                                    {
                                                        // The copy number as text, 1 for the first label.
                                                        propVal = count.ToString();
                                                    }
                                                    else if (info.ToString().ToLower() == ("TimeStamp").ToLower())
                                                    {
                                                        DateTime dtTimeStamp1 = DateTime.Now;
                                                        // The time is taken when the element is rendered, so
                                                        // copies printed in one run can show different
                                                        // times. The format comes from ModGlobal.TimeStamp.
                                                        propVal = dtTimeStamp1.ToString(ModGlobal.TimeStamp);
                                                    }
                                                    else if (info.ToString().ToLower() == ("DateStamp").ToLower())
                                                    {
                                                        DateTime dtDateStamp1 = DateTime.Now;
                                                        // The date is moved by ModGlobal.DateShift days
                                                        // before being formatted with ModGlobal.DataStamp.
                                                        // Example: a shift of 7 prints the date one week
                                                        // ahead.
                                                        dtDateStamp1 = dtDateStamp1.AddDays(ModGlobal.DateShift);
                                                        // Convert.ToString turns a null DataStamp into an
                                                        // empty string. DateTime.ToString with an empty
                                                        // format uses the general date and time pattern of
                                                        // the current culture.
                                                        propVal = dtDateStamp1.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                    }
                                                    else if (info.ToString().ToLower() == "serialquantity")
                                                    {
                                                        // Each copy stands for one serialized unit, so this
                                                        // field is always "1".
                                                        propVal = "1";
                                                    }
                                                    else if (info.ToString().ToLower() == "serialnumber")
                                                    {
                                                        // A null arrserialNoPart makes Length throw, so the
                                                        // catch below takes the value from lobjDataExtension
                                                        // under the key SERIALNUMBER, if present.
                                                        if (arrserialNoPart.Length != 0)
                                                        {
                                                            // ElementAtOrDefault returns null past the end of
                                                            // the array, so copies beyond the number of serials
                                                            // print an empty serial. Example: three copies with
                                                            // two serials leave the third serial blank.
                                                            if (arrserialNoPart.ElementAtOrDefault(itemincrement) != null)
                                                            {
                                                                // itemincrement is 0-based while count is 1-based,
                                                                // so copy 3 prints count "3" and serial
                                                                // arrserialNoPart[2].
                                                                propVal = arrserialNoPart[itemincrement].ToString();
                                                            }
                                                            else
                                                            {
                                                                propVal = string.Empty;
                                                            }
                                                        }
                                                    }
                                                    else if (item.datasourcetext.ToLower() == "salesprice")
                                                    {
                                                        // Sales prices are shown with two decimals and group
                                                        // separators in the current culture. Example: 1234.5
                                                        // becomes "1,234.50" under en-US. The same text goes
                                                        // into the barcode. Values that do not parse are
                                                        // kept as they are.
                                                        propVal = prop.GetValue((clsInvoiceLine)objdatasource[j], null);
                                                        // This case tests the element's datasourcetext
                                                        // rather than the token. So when datasourcetext is
                                                        // "salesprice", every token not matched by an
                                                        // earlier case is read through this path and
                                                        // formatted as a number where it parses. A null
                                                        // property value makes ToString throw into the
                                                        // extension lookup.
                                                        isNumeric = double.TryParse(propVal.ToString(), out invQty);
                                                        if (isNumeric)
                                                        {
                                                            // N2 rounds to two decimals in the current culture.
                                                            // Example: 19.999 becomes "20.00", and 1234 becomes
                                                            // "1,234.00" under en-US.
                                                            propVal = Convert.ToDouble(propVal.ToString()).ToString("N2");
                                                        }
                                                        else
                                                        {
                                                            propVal = propVal.ToString();
                                                        }
                                                    }
                                                    else if (info.ToString().ToLower() == ("Item Name/Number").ToLower() && objConfig.GetLabelConfigSettings("SubItemOfBarcode") == "1" && !String.IsNullOrEmpty(((clsInvoiceLine)objdatasource[j]).SubItemof))
                                                    {
                                                        // Example: SubItemof "Tools" and name "Hammer" give
                                                        // "Tools:Hammer". When the setting is off or the
                                                        // parent is empty, the display label finds no
                                                        // property, GetValue on the null prop throws, and
                                                        // the value comes from the extension key ITEM
                                                        // NAME/NUMBER.
                                                        propVal = ((clsInvoiceLine)objdatasource[j]).SubItemof.ToString() + ":" + ((clsInvoiceLine)objdatasource[j]).InvoiceLineItemRefFullName.ToString();
                                                    }
                                                    else
                                                    {
                                                        // Each entry of objdatasource is cast to
                                                        // clsInvoiceLine. An entry of another type throws
                                                        // InvalidCastException into the catch, and the token
                                                        // is then resolved from lobjDataExtension.
                                                        propVal = prop.GetValue((clsInvoiceLine)objdatasource[j], null);
                                                    }
                                                }
                                                catch (Exception)
                                                {
                                                    // The second key tried is the whole delimited
                                                    // datasource, upper-cased, so it matches only if
                                                    // lobjDataExtension holds that full text as a key.
                                                    // Otherwise propVal stays empty and the token adds
                                                    // nothing.
                                                    propVal = string.Empty;
                                                    try
                                                    {
                                                        string trimEnabled = string.Empty;
                                                        if (lobjDataExtension.ContainsKey(info.Trim().ToUpper()))
                                                        {
                                                            lobjDataExtension.TryGetValue(info.Trim().ToUpper(), out trimEnabled);
                                                            propVal = trimEnabled;
                                                        }
                                                        else if (lobjDataExtension.ContainsKey(item.datasource.Trim().ToUpper()))
                                                        {
                                                            lobjDataExtension.TryGetValue(item.datasource.Trim().ToUpper(), out trimEnabled);
                                                            propVal = trimEnabled;
                                                        }
                                                    }
                                                    catch (Exception)
                                                    {
                                                        propVal = string.Empty;
                                                    }
                                                }

                                                // Empty values are skipped together with their
                                                // delimiter, so a missing field leaves no doubled
                                                // delimiter. Example: values "X", "" and "Z" with
                                                // "-" build "X-Z-".
                                                if (!String.IsNullOrEmpty(Convert.ToString(propVal)))
                                                {
                                                    // Convert.ToString gives the value's text with the
                                                    // current culture, so numbers and dates from
                                                    // properties are appended in their default formats,
                                                    // unlike the N2 sales prices.
                                                    strData.Append(propVal);
                                                    strData.Append(delimiters);
                                                }
                                            }
                                            if (strData.Length != 0)
                                            {
                                                // Every value was followed by the delimiter, so the
                                                // final one is cut off: "X-Z-" becomes "X-Z". After
                                                // that, "∬∬" pairs are dropped and "--" becomes a
                                                // space.
                                                propVal = strData.ToString().Remove(strData.Length - item.delimiter.Length, item.delimiter.Length);
                                                propVal = propVal.ToString().Replace("∬∬", "");
                                                // A value that itself contains "--" is also turned
                                                // into a space, whatever the delimiter is.
                                                propVal = propVal.ToString().Replace("--", " ");
                                            }
                                        }
                                        else
                                        {
                                            // Without a delimiter, datasourcetext names a single
                                            // field, resolved by the same rules.
                                            PropertyInfo prop = t.GetProperty(item.datasourcetext.ToString().Replace(Environment.NewLine, string.Empty).Trim());
                                            try
                                            {
                                                // Static1 has no case in the single-field form. Such
                                                // a name finds no property, GetValue throws, and the
                                                // value comes from lobjDataExtension.
                                                if (item.datasourcetext.ToString().ToLower() == "static")
                                                {
                                                    propVal = item.testdata.ToString();
                                                }
                                                else if (item.datasourcetext.ToString().ToLower() == "itemincrement")
                                                {
                                                    propVal = count.ToString();
                                                }
                                                else if (item.datasourcetext.ToString().ToLower() == ("TimeStamp").ToLower())
                                                {
                                                    DateTime dtTimeStamp1 = DateTime.Now;
                                                    propVal = dtTimeStamp1.ToString(ModGlobal.TimeStamp);
                                                }
                                                else if (item.datasourcetext.ToString().ToLower() == ("DateStamp").ToLower())
                                                {
                                                    DateTime dtDateStamp1 = DateTime.Now;
                                                    dtDateStamp1 = dtDateStamp1.AddDays(ModGlobal.DateShift);
                                                    propVal = dtDateStamp1.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                }
                                                else if (item.datasourcetext.ToString().ToLower() == "serialquantity")
                                                {
                                                    propVal = "1";
                                                }
                                                else if (item.datasourcetext.ToString().ToLower() == "serialnumber")
                                                {
                                                    if (arrserialNoPart.Length != 0)
                                                    {
                                                        if (arrserialNoPart.ElementAtOrDefault(itemincrement) != null)
                                                        {
                                                            propVal = arrserialNoPart[itemincrement].ToString();
                                                        }
                                                        else
                                                        {
                                                            propVal = string.Empty;
                                                        }
                                                    }
                                                }
                                                else if (item.datasourcetext.ToLower() == "salesprice")
                                                {
                                                    propVal = prop.GetValue((clsInvoiceLine)objdatasource[j], null);
                                                    isNumeric = double.TryParse(propVal.ToString(), out invQty);
                                                    if (isNumeric)
                                                    {
                                                        propVal = Convert.ToDouble(propVal.ToString()).ToString("N2");
                                                    }
                                                    else
                                                    {
                                                        propVal = propVal.ToString();
                                                    }
                                                }
                                                else if (item.datasourcetext.ToString().ToLower() == ("InvoiceLineItemRefFullName").ToLower() && objConfig.GetLabelConfigSettings("SubItemOfBarcode") == "1" && !String.IsNullOrEmpty(((clsInvoiceLine)objdatasource[j]).SubItemof))
                                                {
                                                    // The single-field form matches the property name
                                                    // InvoiceLineItemRefFullName rather than the display
                                                    // label.
                                                    propVal = ((clsInvoiceLine)objdatasource[j]).SubItemof.ToString() + ":" + ((clsInvoiceLine)objdatasource[j]).InvoiceLineItemRefFullName.ToString();
                                                }
                                                else
                                                {
                                                    // Any other name is read as a property of the
                                                    // current line. A property that returns null leaves
                                                    // propVal null, and the assignment below then sets
                                                    // an empty Code for this line.
                                                    propVal = prop.GetValue((clsInvoiceLine)objdatasource[j], null);
                                                }
                                            }
                                            catch (Exception)
                                            {
                                                // The extension lookup tries datasourcetext first
                                                // and then datasource. With neither present, propVal
                                                // stays empty, which leaves Code empty for this
                                                // line.
                                                propVal = string.Empty;
                                                try
                                                {
                                                    string trimEnabled = string.Empty;
                                                    if (lobjDataExtension.ContainsKey(item.datasourcetext.Trim().ToUpper()))
                                                    {
                                                        lobjDataExtension.TryGetValue(item.datasourcetext.Trim().ToUpper(), out trimEnabled);
                                                        propVal = trimEnabled;
                                                    }
                                                    else if (lobjDataExtension.ContainsKey(item.datasource.Trim().ToUpper()))
                                                    {
                                                        lobjDataExtension.TryGetValue(item.datasource.Trim().ToUpper(), out trimEnabled);
                                                        propVal = trimEnabled;
                                                    }
                                                }
                                                catch (Exception)
                                                {
                                                    propVal = string.Empty;
                                                }
                                            }
                                        }

                                        // Reformatting can safely be repeated. double.TryParse
                                        // accepts group separators, so "1,234.50" parses back and
                                        // formats to the same text.
                                        if (item.datasourcetext.ToLower().Trim() == "salesprice" && propVal != null)
                                        {
                                            isNumeric = double.TryParse(propVal.ToString(), out invQty);
                                            if (isNumeric)
                                            {
                                                code128.Code = Convert.ToDouble(propVal.ToString()).ToString("N2");
                                            }
                                            else
                                            {
                                                code128.Code = (propVal != null ? propVal.ToString() : string.Empty);
                                            }
                                        }
                                        else
                                        {
                                            // Every line overwrites Code, so an empty value from
                                            // the last line suppresses the barcode even when
                                            // earlier lines had values.
                                            code128.Code = (propVal != null ? propVal.ToString() : string.Empty);
                                        }
                                        j = j + 1;
                                    }
                                    // These settings are applied once, after the last line's value
                                    // has been chosen.
                                    code128.StartStopText = false;
                                    code128.CodeType = iTextSharp.text.pdf.Barcode.EAN13;
                                    code128.ChecksumText = true;
                                    code128.GenerateChecksum = true;
                                    code128.Extended = true;
                                    // Failures while building or placing the barcode are swallowed
                                    // here, including bad numeric settings. The element is left
                                    // off and the rest of the label still renders.
                                    try
                                    {
                                        // An empty value draws no barcode for this element on this
                                        // copy.
                                        if (code128.Code != null && code128.Code != String.Empty)
                                        {
                                            // The human-readable text is dropped when the font
                                            // size is zero or barcharvisible is "False".
                                            // barcharvisible must be "True" or "False" in any
                                            // case. Other text throws, and the catch leaves the
                                            // barcode off.
                                            if (fontsize == 0 || !Convert.ToBoolean(item.barcharvisible))//added Barcharvisible
                                            {
                                                // With Font null, iTextSharp draws the bars without
                                                // any human-readable line.
                                                code128.Font = null;
                                            }
                                            else
                                            {
                                                // Helvetica with the CP1252 encoding is a standard
                                                // font that is not embedded, so characters outside
                                                // that code page cannot appear in the human-readable
                                                // line.
                                                code128.Font = BaseFont.CreateFont(BaseFont.HELVETICA, BaseFont.CP1252, false);
                                                // Size sets the text size in points. The baseline
                                                // chosen below is derived from the same fontsize.
                                                code128.Size = fontsize;
                                                // iTextSharp puts the human-readable text under the
                                                // bars for a positive baseline and above them for
                                                // zero or a negative baseline. DataCharView 0
                                                // therefore puts the text above the bars, a quarter
                                                // of the font size away, using integer division.
                                                // Example: size 10 gives -(10 / 4) = -2, and size 7
                                                // gives -1. Any other DataCharView puts the text
                                                // below the bars, one font size away.
                                                if (Convert.ToInt32(item.DataCharView) == 0)
                                                {
                                                    code128.Baseline = Convert.ToSingle(-(Convert.ToInt32(fontsize) / 4));
                                                }
                                                else
                                                {
                                                    code128.Baseline = Convert.ToSingle(fontsize);
                                                }

                                                // 0, 1 and 2 select left, centre and right. Any
                                                // other number centres the text.
                                                switch (Convert.ToInt32(item.DataCharAlign))
                                                {
                                                    // DataCharAlign must convert to a whole number. A
                                                    // blank or non-numeric string throws, and the
                                                    // surrounding catch leaves the barcode off this
                                                    // copy.
                                                    case 0:
                                                        code128.TextAlignment = iTextSharp.text.Element.ALIGN_LEFT;
                                                        break;
                                                    case 1:
                                                        code128.TextAlignment = iTextSharp.text.Element.ALIGN_CENTER;
                                                        break;
                                                    case 2:
                                                        code128.TextAlignment = iTextSharp.text.Element.ALIGN_RIGHT;
                                                        break;
                                                    default:
                                                        code128.TextAlignment = iTextSharp.text.Element.ALIGN_CENTER;
                                                        break;
                                                }
                                            }

                                            // X is the width of the narrowest bar, taken straight
                                            // from the stored image width with no inch conversion.
                                            // The total barcode width grows with both this value
                                            // and the length of the text.
                                            code128.X = Convert.ToSingle(item.imgwidth);
                                            // Bars and text are both drawn black.
                                            iTextSharp.text.Image image = code128.CreateImageWithBarcode(cb, BaseColor.BLACK, BaseColor.BLACK);

                                            // Only the height is changed, to the converted image
                                            // height. The width stays as generated, which is why
                                            // image.Width below is still the drawn width.
                                            image.ScaleAbsolute(image.Width, (float)imgHeight);

                                            // LabelAlign "1" centres the barcode on the page. At 0
                                            // and 180 degrees it is centred across the width. At
                                            // 90 and 270 degrees the barcode's length runs up the
                                            // page, so it is centred along the height. Example: a
                                            // 100-unit barcode on a 384-unit-wide page starts at x
                                            // = 142. Other angles keep the template position.
                                            if (item.LabelAlign == "1")
                                            {
                                                // With LabelAlign "1" the orientation must be
                                                // numeric. A blank one throws, and the catch leaves
                                                // the barcode off.
                                                if ((Convert.ToSingle(item.orientation) == 0))
                                                {

                                                    image.SetAbsolutePosition((templateheaderWidth / 2f) - (image.Width / 2f), yposition);
                                                }
                                                else if (Convert.ToSingle(item.orientation) == 90)
                                                {
                                                    // Example at 90 degrees: a page height of 576 and a
                                                    // 120-unit barcode give y = 228, while x stays at
                                                    // the template position.
                                                    image.SetAbsolutePosition(xposition, (templateheaderHeight / 2f) - (image.Width / 2f));
                                                }
                                                else if (Convert.ToSingle(item.orientation) == 180)
                                                {
                                                    image.SetAbsolutePosition((templateheaderWidth / 2f) - (image.Width / 2f), yposition);
                                                }
                                                else if (Convert.ToSingle(item.orientation) == 270)
                                                {
                                                    image.SetAbsolutePosition(xposition, (templateheaderHeight / 2f) - (image.Width / 2f));
                                                }
                                                else
                                                {
                                                    image.SetAbsolutePosition(xposition, yposition);
                                                }
                                            }
                                            else
                                            {
                                                image.SetAbsolutePosition(xposition, yposition);
                                            }
                                            image.RotationDegrees = (item.orientation != "" ? Convert.ToSingle(item.orientation) : 0);
                                            cb.AddImage(image);
                                        }
                                    }
                                    catch (Exception)
                                    {
                                    }
                                    // Skips the remaining barcode-type checks for this element.
                                    continue;
                                }

                                // QR code. strData is created once, outside the line loop, so in
                                // delimited mode the values of every invoice line are collected
                                // into one text, joined by the delimiter. Example: two lines with
                                // fields A and B give "A1-B1-A2-B2". Without a delimiter the last
                                // line's value wins, as in the Code 128 branch.
                                if (item.barcodetype.ToString().ToLower() == "qrcode")
                                {
                                    string result1 = string.Empty;
                                    string text1 = string.Empty;
                                    StringBuilder strData = new System.Text.StringBuilder();
                                    int j = 0;
                                    // Each pass adds to strData in delimited mode, or replaces
                                    // text1 in single-field mode.
                                    while (j < objdatasource.Count)
                                    {
                                        // The delimiter test is repeated for each invoice line,
                                        // but it depends only on the element, so every line takes
                                        // the same path.
                                        if (!string.IsNullOrEmpty(item.delimiter))
                                        {
                                            pd = new List<string>();
                                            int j1 = 0;
                                            string delimiters = item.delimiter;
                                            // The same field list is split again for every line.
                                            // pd therefore always holds the list for the line in
                                            // progress.
                                            string itemdatasourcetext = item.datasource.Replace(item.delimiter, "~");
                                            pd = itemdatasourcetext.Split('~').ToList<string>();
                                            // Unlike the Code 128 branch, serial numbers, serial
                                            // quantity and sales price get no special case here.
                                            // Such tokens resolve as clsInvoiceLine properties or
                                            // as extension keys.
                                            foreach (String info in pd)
                                            {
                                                // As in the Code 128 branch, a name that is not a
                                                // clsInvoiceLine property gives a null prop. The
                                                // GetValue call below then throws into the extension
                                                // lookup.
                                                PropertyInfo prop = t.GetProperty(info.ToString().Replace(Environment.NewLine, string.Empty).Trim());

                                                try
                                                {
                                                    if (info.ToString().ToLower() == "static")
                                                    {
                                                        propVal = item.testdata.ToString();
                                                    }
                                                    else
                                                    {
                                                        if (info.ToString().ToLower() == ("Static1").ToLower())
                                                        {
                                                            string Text = (item.datasourcetext.Replace(item.delimiter, "~"));
                                                            List<string> staticData = Text.Split('~').ToList<string>();
                                                            int j2 = 0;
                                                            foreach (string strStaticText in staticData)
                                                            {
                                                                string[] strSplitText = strStaticText.Split('∬');
                                                                if (strSplitText.Length > 1)
                                                                {
                                                                    if (j2 == j1)
                                                                    {
                                                                        propVal = strSplitText[1];
                                                                        j1 = j1 + 1;
                                                                        break;
                                                                    }
                                                                    j2 = j2 + 1;
                                                                }
                                                            }
                                                        }
                                                        else if (info.ToString().ToLower() == "timestamp")
                                                        {
                                                            DateTime dtTimeStamp1 = DateTime.Now;
                                                            propVal = dtTimeStamp1.ToString(ModGlobal.TimeStamp);
                                                        }
                                                        else if (info.ToString().ToLower() == ("DateStamp").ToLower())
                                                        {
                                                            DateTime dtDateStamp1 = DateTime.Now;
                                                            dtDateStamp1 = dtDateStamp1.AddDays(ModGlobal.DateShift);
                                                            propVal = dtDateStamp1.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                        }
                                                        else if (info.ToString().ToLower() == "itemincrement")
                                                        {
                                                            // The copy number is text here, and with several
                                                            // invoice lines it is appended once per line.
                                                            // Example: two lines with "itemincrement" alone and
                                                            // "-" as delimiter give "1-1" on copy 1.
                                                            propVal = count.ToString();
                                                        }
                                                        else if (info.ToString().ToLower() == ("Item Name/Number").ToLower() && objConfig.GetLabelConfigSettings("SubItemOfBarcode") == "1" && !string.IsNullOrEmpty(((clsInvoiceLine)objdatasource[j]).SubItemof))
                                                        {
                                                            propVal = ((clsInvoiceLine)objdatasource[j]).SubItemof.ToString() + ":" + ((clsInvoiceLine)objdatasource[j]).InvoiceLineItemRefFullName.ToString();
                                                        }
                                                        else
                                                        {
                                                            // A property that returns null makes
                                                            // Convert.ToString give an empty string, so nothing
                                                            // is appended for that token.
                                                            propVal = prop.GetValue((clsInvoiceLine)objdatasource[j], null);                                                           
                                                        }
                                                    }

                                                    // The append sits inside the try, so a failing token
                                                    // adds nothing here. The catch below appends an
                                                    // extension value instead, keyed only by the token;
                                                    // the whole data source is not tried.
                                                    if (!String.IsNullOrEmpty(Convert.ToString(propVal)))
                                                    {
                                                        strData.Append(propVal);
                                                        strData.Append(delimiters);
                                                    }
                                                }
                                                catch (Exception)
                                                {
                                                    try
                                                    {
                                                        string trimEnabled = string.Empty;
                                                        if (lobjDataExtension.ContainsKey(info.Trim().ToUpper()))
                                                        {
                                                            lobjDataExtension.TryGetValue(info.Trim().ToUpper(), out trimEnabled);
                                                            propVal = trimEnabled;
                                                            if (!String.IsNullOrEmpty(Convert.ToString(propVal)))
                                                            {
                                                                strData.Append(propVal);
                                                                strData.Append(delimiters);
                                                            }
                                                        }
                                                    }
                                                    catch (Exception)
                                                    {
                                                        propVal = string.Empty;
                                                    }
                                                }
                                            }
                                            if (strData.Length != 0)
                                            {
                                                // This runs after every line on the text gathered so
                                                // far, so the last pass leaves the complete text
                                                // without its trailing delimiter.
                                                text1 = strData.ToString().Remove(strData.Length - item.delimiter.Length, item.delimiter.Length);
                                                text1 = text1.Replace("∬∬", "");
                                                text1 = text1.Replace("--", " ");

                                            }
                                        }
                                        else
                                        {
                                            PropertyInfo prop = t.GetProperty(item.datasourcetext.ToString().Replace(Environment.NewLine, string.Empty).Trim());

                                            try
                                            {

                                                if (item.datasourcetext.ToString().ToLower() == "static")
                                                {
                                                    propVal = item.testdata.ToString();
                                                }
                                                else if (item.datasourcetext.ToString().ToLower() == "itemincrement")
                                                {
                                                    propVal = count.ToString();
                                                }
                                                else if (item.datasourcetext.ToString().ToLower() == ("TimeStamp").ToLower())
                                                {
                                                    DateTime dtTimeStamp1 = DateTime.Now;
                                                    propVal = dtTimeStamp1.ToString(ModGlobal.TimeStamp);
                                                }
                                                else if (item.datasourcetext.ToString().ToLower() == ("DateStamp").ToLower())
                                                {
                                                    DateTime dtDateStamp1 = DateTime.Now;
                                                    dtDateStamp1 = dtDateStamp1.AddDays(ModGlobal.DateShift);
                                                    propVal = dtDateStamp1.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                }
                                                else if (item.datasourcetext.ToString().ToLower() == "serialquantity")
                                                {
                                                    propVal = "1";
                                                }
                                                else if (item.datasourcetext.ToString().ToLower() == "serialnumber")
                                                {
                                                    if (arrserialNoPart.Length != 0)
                                                    {
                                                        if (arrserialNoPart.ElementAtOrDefault(itemincrement) != null)
                                                        {
                                                            propVal = arrserialNoPart[itemincrement].ToString();
                                                        }
                                                        else
                                                        {
                                                            propVal = string.Empty;
                                                        }
                                                    }
                                                }
                                                else if (item.datasourcetext.ToLower() == "salesprice")
                                                {
                                                    propVal = prop.GetValue((clsInvoiceLine)objdatasource[j], null);
                                                    isNumeric = double.TryParse(propVal.ToString(), out invQty);
                                                    if (isNumeric)
                                                    {
                                                        propVal = Convert.ToDouble(propVal.ToString()).ToString("N2");
                                                    }
                                                    else
                                                    {
                                                        propVal = propVal.ToString();
                                                    }
                                                }
                                                else if (item.datasourcetext.ToString().ToLower() == ("InvoiceLineItemRefFullName").ToLower() && objConfig.GetLabelConfigSettings("SubItemOfBarcode") == "1" && !string.IsNullOrEmpty(((clsInvoiceLine)objdatasource[j]).SubItemof))
                                                {
                                                    propVal = ((clsInvoiceLine)objdatasource[j]).SubItemof.ToString() + ":" + ((clsInvoiceLine)objdatasource[j]).InvoiceLineItemRefFullName.ToString();
                                                }
                                                else
                                                {
                                                    propVal = prop.GetValue((clsInvoiceLine)objdatasource[j], null);
                                                }
                                            }
                                            catch (Exception)
                                            {
                                                propVal = string.Empty;
                                                try
                                                {
                                                    string trimEnabled = string.Empty;
                                                    if (lobjDataExtension.ContainsKey(item.datasourcetext.Trim().ToUpper()))
                                                    {
                                                        lobjDataExtension.TryGetValue(item.datasourcetext.Trim().ToUpper(), out trimEnabled);
                                                        propVal = trimEnabled;
                                                    }
                                                    else if (lobjDataExtension.ContainsKey(item.datasource.Trim().ToUpper()))
                                                    {
                                                        lobjDataExtension.TryGetValue(item.datasource.Trim().ToUpper(), out trimEnabled);
                                                        propVal = trimEnabled;
                                                    }
                                                }
                                                catch (Exception)
                                                {
                                                    propVal = string.Empty;
                                                }
                                            }
                                            // text1 takes each line's value in turn, so after the
                                            // loop it holds the last line's value. An empty value
                                            // on the last line leaves the QR code off.
                                            text1 = Convert.ToString(propVal);
                                        }
                                        j = j + 1;
                                    }

                                    try
                                    {
                                        // Blank text draws no QR code.
                                        if (!string.IsNullOrWhiteSpace(text1))
                                        {
                                            double width;
                                            // The requested side is the stored width plus a
                                            // quarter inch, converted to page units and rounded.
                                            // Example: 1 inch gives 1.25 / 0.010416 ≈ 120.01,
                                            // rounded to 120. The same number is passed as both
                                            // width and height.
                                            width = Convert.ToDouble(item.imgwidth) + 0.25;
                                            double? widthInPoints = item.imgwidth != "" ? (width / inch) : 0;

                                            // Math.Round on a decimal rounds halves to the nearest
                                            // even number. Example: 120.5 becomes 120 and 121.5
                                            // becomes 122.
                                            int imgwidthforscale = Convert.ToInt32(Math.Round(Convert.ToDecimal(widthInPoints)));


                                            // The cleanup is repeated here because text taken
                                            // without a delimiter has not been through it.
                                            text1 = text1.Replace("∬∬", "");
                                            text1 = text1.Replace("--", " ");
                                            // Null hints leave error correction and character set
                                            // at iTextSharp's defaults.
                                            BarcodeQRCode qrcode = new BarcodeQRCode(text1, imgwidthforscale, imgwidthforscale, null);
                                            iTextSharp.text.Image image = qrcode.GetImage();

                                            // Same centring rules as the Code 128 branch.
                                            if (item.LabelAlign == "1")
                                            {
                                                if ((Convert.ToSingle(item.orientation) == 0))
                                                {
                                                    // QR centring uses image.Width for both axes, and
                                                    // because the same number was requested for width
                                                    // and height, that value also stands for the height.
                                                    image.SetAbsolutePosition((templateheaderWidth / 2f) - (image.Width / 2f), yposition);
                                                }
                                                else if (Convert.ToSingle(item.orientation) == 90)
                                                {
                                                    image.SetAbsolutePosition(xposition, (templateheaderHeight / 2f) - (image.Width / 2f));
                                                }
                                                else if (Convert.ToSingle(item.orientation) == 180)
                                                {
                                                    image.SetAbsolutePosition((templateheaderWidth / 2f) - (image.Width / 2f), yposition);
                                                }
                                                else if (Convert.ToSingle(item.orientation) == 270)
                                                {
                                                    image.SetAbsolutePosition(xposition, (templateheaderHeight / 2f) - (image.Width / 2f));
                                                }
                                                else
                                                {
                                                    image.SetAbsolutePosition(xposition, yposition);
                                                }

                                            }
                                            else
                                            {
                                                image.SetAbsolutePosition(xposition, yposition);
                                            }
                                            image.RotationDegrees = (item.orientation != "" ? Convert.ToSingle(item.orientation) : 0);
                                            // The QR image is added after the whole line loop, so
                                            // one symbol per element is drawn on each copy.
                                            cb.AddImage(image);
                                        }
                                    }
                                    catch (Exception)
                                    {
                                    }

                                    
                                    continue;

                                }
                                // Data Matrix. Text is gathered the same way as for the QR code,
                                // across all invoice lines in delimited mode.
                                if (item.barcodetype.ToString().ToLower() == "datamatrix")
                                {
                                    string result1 = string.Empty;
                                    string text1 = string.Empty;

                                    // strData lives for the whole element on this copy, so in
                                    // delimited mode every invoice line's values are appended into
                                    // one text.
                                    StringBuilder strData = new System.Text.StringBuilder();
                                    int j = 0;
                                    while (j < objdatasource.Count)
                                    {
                                        if (!string.IsNullOrEmpty(item.delimiter))
                                        {
                                            pd = new List<string>();
                                            int j1 = 0;
                                            string delimiters = item.delimiter;
                                            string itemdatasourcetext = item.datasource.Replace(item.delimiter, "~");
                                            pd = itemdatasourcetext.Split('~').ToList<string>();
                                            foreach (String info in pd)
                                            {
                                                PropertyInfo prop = t.GetProperty(info.ToString().Replace(Environment.NewLine, string.Empty).Trim());

                                                try
                                                {
                                                    if (info.ToString().ToLower() == "static")
                                                    {
                                                        propVal = item.testdata.ToString();
                                                    }
                                                    else
                                                    {
                                                        if (info.ToString().ToLower() == ("Static1").ToLower())
                                                        {
                                                            string Text = (item.datasourcetext.Replace(item.delimiter, "~"));
                                                            List<string> staticData = Text.Split('~').ToList<string>();
                                                            int j2 = 0;
                                                            foreach (string strStaticText in staticData)
                                                            {
                                                                string[] strSplitText = strStaticText.Split('∬');
                                                                if (strSplitText.Length > 1)
                                                                {
                                                                    if (j2 == j1)
                                                                    {
                                                                        propVal = strSplitText[1];
                                                                        j1 = j1 + 1;
                                                                        break;
                                                                    }
                                                                    j2 = j2 + 1;
                                                                }
                                                            }
                                                        }
                                                        else if (info.ToString().ToLower() == "timestamp")
                                                        {
                                                            DateTime dtTimeStamp1 = DateTime.Now;
                                                            propVal = dtTimeStamp1.ToString(ModGlobal.TimeStamp);
                                                        }
                                                        else if (info.ToString().ToLower() == ("DateStamp").ToLower())
                                                        {
                                                            DateTime dtDateStamp1 = DateTime.Now;
                                                            dtDateStamp1 = dtDateStamp1.AddDays(ModGlobal.DateShift);
                                                            propVal = dtDateStamp1.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                        }
                                                        else if (info.ToString().ToLower() == "itemincrement")
                                                        {
                                                            propVal = count.ToString();
                                                        }
                                                        else if (info.ToString().ToLower() == ("Item Name/Number").ToLower() && objConfig.GetLabelConfigSettings("SubItemOfBarcode") == "1" && !string.IsNullOrEmpty(((clsInvoiceLine)objdatasource[j]).SubItemof))
                                                        {
                                                            propVal = ((clsInvoiceLine)objdatasource[j]).SubItemof.ToString() + ":" + ((clsInvoiceLine)objdatasource[j]).InvoiceLineItemRefFullName.ToString();
                                                        }
                                                        else
                                                        {
                                                            propVal = prop.GetValue((clsInvoiceLine)objdatasource[j], null);
                                                        }
                                                    }

                                                    // The value is appended only when it is non-empty,
                                                    // so a line whose tokens all resolve empty adds
                                                    // nothing.
                                                    if (!String.IsNullOrEmpty(Convert.ToString(propVal)))
                                                    {
                                                        strData.Append(propVal);
                                                        strData.Append(delimiters);
                                                    }
                                                }
                                                catch (Exception)
                                                {
                                                    try
                                                    {
                                                        string trimEnabled = string.Empty;
                                                        if (lobjDataExtension.ContainsKey(info.Trim().ToUpper()))
                                                        {
                                                            lobjDataExtension.TryGetValue(info.Trim().ToUpper(), out trimEnabled);
                                                            propVal = trimEnabled;
                                                            if (!String.IsNullOrEmpty(Convert.ToString(propVal)))
                                                            {
                                                                strData.Append(propVal);
                                                                strData.Append(delimiters);
                                                            }
                                                        }
                                                    }
                                                    catch (Exception)
                                                    {
                                                        propVal = string.Empty;
                                                    }
                                                }
                                            }
                                            if (strData.Length != 0)
                                            {
                                                // Runs after every line, as in the QR branch, so the
                                                // last pass holds the full text.
                                                text1 = strData.ToString().Remove(strData.Length - item.delimiter.Length, item.delimiter.Length);
                                                // The "∬∬" cleanup runs on the text of every line
                                                // gathered so far, so the last pass cleans the
                                                // combined text.
                                                text1 = text1.Replace("∬∬", "");
                                                text1 = text1.Replace("--", " ");

                                            }
                                        }
                                        else
                                        {
                                            PropertyInfo prop = t.GetProperty(item.datasourcetext.ToString().Replace(Environment.NewLine, string.Empty).Trim());
                                            try
                                            {
                                                if (item.datasourcetext.ToString().ToLower() == "static")
                                                {
                                                    propVal = item.testdata.ToString();
                                                }
                                                else if (item.datasourcetext.ToString().ToLower() == "itemincrement")
                                                {
                                                    propVal = count.ToString();
                                                }
                                                else if (item.datasourcetext.ToString().ToLower() == ("TimeStamp").ToLower())
                                                {
                                                    DateTime dtTimeStamp1 = DateTime.Now;
                                                    propVal = dtTimeStamp1.ToString(ModGlobal.TimeStamp);
                                                }
                                                else if (item.datasourcetext.ToString().ToLower() == ("DateStamp").ToLower())
                                                {
                                                    DateTime dtDateStamp1 = DateTime.Now;
                                                    dtDateStamp1 = dtDateStamp1.AddDays(ModGlobal.DateShift);
                                                    propVal = dtDateStamp1.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                }
                                                else if (item.datasourcetext.ToString().ToLower() == "serialquantity")
                                                {
                                                    propVal = "1";
                                                }
                                                else if (item.datasourcetext.ToLower() == "serialnumber")
                                                {
                                                    if (arrserialNoPart.Length != 0)
                                                    {
                                                        if (arrserialNoPart.ElementAtOrDefault(itemincrement) != null)
                                                        {
                                                            propVal = arrserialNoPart[itemincrement].ToString();
                                                        }
                                                        else
                                                        {
                                                            propVal = string.Empty;
                                                        }
                                                    }
                                                }
                                                else if (item.datasourcetext.ToLower() == "salesprice")
                                                {
                                                    propVal = prop.GetValue((clsInvoiceLine)objdatasource[j], null);
                                                    isNumeric = double.TryParse(propVal.ToString(), out invQty);
                                                    if (isNumeric)
                                                    {
                                                        propVal = Convert.ToDouble(propVal.ToString()).ToString("N2");
                                                    }
                                                    else
                                                    {
                                                        propVal = propVal.ToString();
                                                    }
                                                }
                                                else if (item.datasourcetext.ToString().ToLower() == ("InvoiceLineItemRefFullName").ToLower() && objConfig.GetLabelConfigSettings("SubItemOfBarcode") == "1" && !string.IsNullOrEmpty(((clsInvoiceLine)objdatasource[j]).SubItemof))
                                                {
                                                    propVal = ((clsInvoiceLine)objdatasource[j]).SubItemof.ToString() + ":" + ((clsInvoiceLine)objdatasource[j]).InvoiceLineItemRefFullName.ToString();
                                                }
                                                else
                                                { 
                                                    propVal = prop.GetValue((clsInvoiceLine)objdatasource[j], null);
                                                }                                              
                                            }
                                            catch (Exception)
                                            {
                                                propVal = string.Empty;
                                                try
                                                {
                                                    string trimEnabled = string.Empty;
                                                    if (lobjDataExtension.ContainsKey(item.datasourcetext.Trim().ToUpper()))
                                                    {
                                                        lobjDataExtension.TryGetValue(item.datasourcetext.Trim().ToUpper(), out trimEnabled);
                                                        propVal = trimEnabled;
                                                    }
                                                    else if (lobjDataExtension.ContainsKey(item.datasource.Trim().ToUpper()))
                                                    {
                                                        lobjDataExtension.TryGetValue(item.datasource.Trim().ToUpper(), out trimEnabled);
                                                        propVal = trimEnabled;
                                                    }
                                                }
                                                catch (Exception)
                                                {
                                                    propVal = string.Empty;
                                                }
                                            }
                                            // Without a delimiter, the last invoice line's value
                                            // is the one encoded.
                                            text1 = Convert.ToString(propVal);
                                        }
                                        // j advances here for both modes, so the delimited text
                                        // grows by one line's values per pass.
                                        j = j + 1;
                                    }

                                    try
                                    {
                                        // Blank text draws no Data Matrix.
                                        if (!string.IsNullOrWhiteSpace(text1))
                                        {
                                            int width;
                                            int height;
                                            // Width and height both come from the stored image
                                            // width as whole pixels, not converted from inches. A
                                            // value with a decimal point, such as "1.5", makes
                                            // Convert.ToInt32 throw, and the catch leaves the code
                                            // off.
                                            width = Convert.ToInt32(item.imgwidth);
                                            height = Convert.ToInt32(item.imgwidth);
                                            // No quiet zone is added around the symbol.
                                            int margin = 0;
                                            // Only Width, Height and Margin are set on the options
                                            // object, even though its type is the QR code options
                                            // class.
                                            ZXing.BarcodeWriterPixelData barcodeWriter = new ZXing.BarcodeWriterPixelData()
                                            {
                                                Format = ZXing.BarcodeFormat.DATA_MATRIX,
                                                Options = new ZXing.QrCode.QrCodeEncodingOptions
                                                {
                                                    Height = height,
                                                    Width = width,
                                                    Margin = margin
                                                }
                                            };

                                            ZXing.BarcodeWriterPixelData barcode = barcodeWriter;
                                            // Write encodes text1 into pixel data. Any exception
                                            // from encoding or from the conversions below is
                                            // swallowed by the catch, which leaves this copy
                                            // without the symbol.
                                            ZXing.Rendering.PixelData barcodevalue = barcode.Write(text1);

                                            iTextSharp.text.Image image = iTextSharp.text.Image.GetInstance(barcodevalue.ToBitmap(), BaseColor.BLACK);
                                            // Position and rotation follow the same rules as the
                                            // other barcodes.
                                            if (image != null)
                                            {
                                                // Same centring rules as the Code 128 branch.
                                                if (item.LabelAlign == "1")
                                                {
                                                    if ((Convert.ToSingle(item.orientation) == 0))
                                                    {
                                                        // Example at 0 degrees with LabelAlign "1": a
                                                        // 384-unit page and a 90-unit symbol start at x =
                                                        // 147.
                                                        image.SetAbsolutePosition((templateheaderWidth / 2f) - (image.Width / 2f), yposition);
                                                    }
                                                    else if (Convert.ToSingle(item.orientation) == 90)
                                                    {
                                                        image.SetAbsolutePosition(xposition, (templateheaderHeight / 2f) - (image.Width / 2f));
                                                    }
                                                    else if (Convert.ToSingle(item.orientation) == 180)
                                                    {
                                                        image.SetAbsolutePosition((templateheaderWidth / 2f) - (image.Width / 2f), yposition);
                                                    }
                                                    else if (Convert.ToSingle(item.orientation) == 270)
                                                    {
                                                        image.SetAbsolutePosition(xposition, (templateheaderHeight / 2f) - (image.Width / 2f));
                                                    }
                                                    else
                                                    {
                                                        image.SetAbsolutePosition(xposition, yposition);
                                                    }

                                                }
                                                else
                                                {
                                                    image.SetAbsolutePosition(xposition, yposition);
                                                }
                                                // A blank orientation here rotates nothing, but with
                                                // LabelAlign "1" the checks above would already have
                                                // thrown.
                                                image.RotationDegrees = (item.orientation != "" ? Convert.ToSingle(item.orientation) : 0);
                                                cb.AddImage(image);
                                            }
                                        }
                                    }
                                    catch (Exception)
                                    {
                                    }

                                   
                                    continue;

                                }
                                // UPC-A. Only a single field from datasourcetext is read; a
                                // delimited field list is not used here.
                                if (item.barcodetype.ToString().ToLower() == "upc-a")
                                {
                                    // Each element and copy gets a new BarcodeEAN, whose Code is
                                    // replaced only by values that pass the check below. The UPC-A
                                    // standard encodes twelve digits, including the check digit.
                                    iTextSharp.text.pdf.BarcodeEAN code39 = new iTextSharp.text.pdf.BarcodeEAN();
                                    int j = 0;
                                    while (j < objdatasource.Count)
                                    {
                                        // The property lookup depends only on the element, yet it
                                        // runs again for every invoice line.
                                        PropertyInfo prop = t.GetProperty(item.datasourcetext.ToString().Replace(Environment.NewLine, string.Empty).Trim());

                                        try
                                        {

                                            if (item.datasourcetext.ToString().ToLower() == "static")
                                            {
                                                propVal = item.testdata.ToString();
                                            }
                                            else if (item.datasourcetext.ToString().ToLower() == "itemincrement")
                                            {
                                                propVal = count.ToString();
                                            }
                                            else if (item.datasourcetext.ToString().ToLower() == ("TimeStamp").ToLower())
                                            {
                                                DateTime dtTimeStamp1 = DateTime.Now;
                                                propVal = dtTimeStamp1.ToString(ModGlobal.TimeStamp);
                                            }
                                            else if (item.datasourcetext.ToString().ToLower() == ("DateStamp").ToLower())
                                            {
                                                DateTime dtDateStamp1 = DateTime.Now;
                                                dtDateStamp1 = dtDateStamp1.AddDays(ModGlobal.DateShift);
                                                propVal = dtDateStamp1.ToString(Convert.ToString(ModGlobal.DataStamp));
                                            }
                                            else if (item.datasourcetext.ToString().ToLower() == "serialquantity")
                                            {
                                                propVal = "1";
                                            }
                                            else if (item.datasourcetext.ToString().ToLower() == "serialnumber")
                                            {
                                                if (arrserialNoPart.Length != 0)
                                                {
                                                    if (arrserialNoPart.ElementAtOrDefault(itemincrement) != null)
                                                    {
                                                        propVal = arrserialNoPart[itemincrement].ToString();
                                                    }
                                                    else
                                                    {
                                                        propVal = string.Empty;
                                                    }
                                                }
                                            }
                                            else if (item.datasourcetext.ToLower() == "salesprice")
                                            {
                                                propVal = prop.GetValue((clsInvoiceLine)objdatasource[j], null);
                                                isNumeric = double.TryParse(propVal.ToString(), out invQty);
                                                if (isNumeric)
                                                {
                                                    propVal = Convert.ToDouble(propVal.ToString()).ToString("N2");
                                                }
                                                else
                                                {
                                                    propVal = propVal.ToString();
                                                }
                                            }
                                            else if (item.datasourcetext.ToString().ToLower() == ("InvoiceLineItemRefFullName").ToLower() && objConfig.GetLabelConfigSettings("SubItemOfBarcode") == "1" && !string.IsNullOrEmpty(((clsInvoiceLine)objdatasource[j]).SubItemof))
                                            {
                                                propVal = ((clsInvoiceLine)objdatasource[j]).SubItemof.ToString() + ":" + ((clsInvoiceLine)objdatasource[j]).InvoiceLineItemRefFullName.ToString();
                                            }

                                            else
                                            {
                                                // The value comes from the current line. A null
                                                // result makes Convert.ToString give an empty string
                                                // before GetUPCDigit is called.
                                                propVal = prop.GetValue((clsInvoiceLine)objdatasource[j], null);
                                            }
                                        }
                                        catch (Exception)
                                        {
                                            propVal = string.Empty;
                                            try
                                            {
                                                string trimEnabled = string.Empty;
                                                if (lobjDataExtension.ContainsKey(item.datasourcetext.Trim().ToUpper()))
                                                {
                                                    lobjDataExtension.TryGetValue(item.datasourcetext.Trim().ToUpper(), out trimEnabled);
                                                    propVal = trimEnabled;
                                                }
                                                else if (lobjDataExtension.ContainsKey(item.datasource.Trim().ToUpper()))
                                                {
                                                    lobjDataExtension.TryGetValue(item.datasource.Trim().ToUpper(), out trimEnabled);
                                                    propVal = trimEnabled;
                                                }
                                            }
                                            catch (Exception)
                                            {
                                                propVal = string.Empty;
                                            }
                                        }
                                        // The digit returned by GetUPCDigit for the current value
                                        // is appended before validation.
                                        propVal = propVal + GetUPCDigit(Convert.ToString(propVal), openWith);
                                        // The code is taken only when the checksum validates or
                                        // the "Digit" entry of openWith is set. Otherwise
                                        // code39.Code keeps the value accepted for an earlier
                                        // line, or stays null so that nothing is drawn.
                                        if (ValidateChecksumDigit(Convert.ToString(propVal)) || openWith["Digit"])
                                        {
                                            if (item.datasourcetext.ToLower().Trim() == "salesprice")
                                            {
                                                isNumeric = double.TryParse(item.testdata.Trim(), out invQty);
                                                if (isNumeric)
                                                {
                                                    code39.Code = Convert.ToDouble(propVal.ToString()).ToString("N2");
                                                }
                                                else
                                                {
                                                    code39.Code = (propVal != null ? propVal.ToString() : string.Empty);
                                                }
                                            }
                                            else
                                            {
                                                // Code is replaced only when a line passes the
                                                // check, so the last passing line decides the
                                                // encoded value.
                                                code39.Code = (propVal != null ? propVal.ToString() : string.Empty);
                                            }

                                        }
                                        j = j + 1;
                                    }
                                    // These settings apply to whichever Code survived the line
                                    // loop.
                                    code39.StartStopText = false;
                                    code39.CodeType = iTextSharp.text.pdf.BarcodeEAN.UPCA;
                                    // Extended is set here too, though the value passed the digit
                                    // check before it was used.
                                    code39.Extended = true;


                                    try
                                    {
                                        // An empty or null Code draws nothing for this element on
                                        // this copy.
                                        if (code39.Code != null && code39.Code != String.Empty)
                                        {
                                            // Unlike the Code 128 and Code 39 branches, a zero
                                            // font size does not hide the text here. Only
                                            // barcharvisible does.
                                            code39.Font = BaseFont.CreateFont(BaseFont.HELVETICA, BaseFont.CP1252, false);
                                            // Size is set before the visibility check but matters
                                            // only when the font is kept.
                                            code39.Size = fontsize;

                                            // barcharvisible must be "True" or "False" in any
                                            // case. Other text throws, and the catch leaves the
                                            // barcode off.
                                            if (!Convert.ToBoolean(item.barcharvisible))//added Barcharvisible
                                            {
                                                code39.Font = null;
                                            }
                                            else
                                            {
                                                if (Convert.ToInt32(item.DataCharView) == 0)
                                                {
                                                    // Same baseline rule as Code 128: DataCharView 0
                                                    // puts the text above the bars.
                                                    code39.Baseline = Convert.ToSingle(-(Convert.ToInt32(fontsize) / 4));
                                                }
                                                else
                                                {
                                                    code39.Baseline = Convert.ToSingle(fontsize);
                                                }

                                                switch (Convert.ToInt32(item.DataCharAlign))
                                                {

                                                    case 0:
                                                        code39.TextAlignment = iTextSharp.text.Element.ALIGN_LEFT;
                                                        break;
                                                    case 1:
                                                        code39.TextAlignment = iTextSharp.text.Element.ALIGN_CENTER;
                                                        break;
                                                    case 2:
                                                        code39.TextAlignment = iTextSharp.text.Element.ALIGN_RIGHT;
                                                        break;
                                                    default:
                                                        code39.TextAlignment = iTextSharp.text.Element.ALIGN_CENTER;
                                                        break;
                                                }
                                            }

                                            // Narrowest-bar width from the stored image width, as
                                            // for Code 128.
                                            code39.X = Convert.ToSingle(item.imgwidth);
                                            iTextSharp.text.Image image = code39.CreateImageWithBarcode(cb, BaseColor.BLACK, BaseColor.BLACK);

                                            // The generated width is kept and only the height
                                            // becomes imgHeight. A zero imgHeight from a blank
                                            // imgheight scales the bars to no height.
                                            image.ScaleAbsolute(image.Width, (float)imgHeight);

                                            if (item.LabelAlign == "1")
                                            {

                                                if ((Convert.ToSingle(item.orientation) == 0))
                                                {
                                                    image.SetAbsolutePosition((templateheaderWidth / 2f) - (image.Width / 2f), yposition);
                                                }
                                                else if (Convert.ToSingle(item.orientation) == 90)
                                                {
                                                    image.SetAbsolutePosition(xposition, (templateheaderHeight / 2f) - (image.Width / 2f));
                                                }
                                                else if (Convert.ToSingle(item.orientation) == 180)
                                                {
                                                    image.SetAbsolutePosition((templateheaderWidth / 2f) - (image.Width / 2f), yposition);
                                                }
                                                else if (Convert.ToSingle(item.orientation) == 270)
                                                {
                                                    image.SetAbsolutePosition(xposition, (templateheaderHeight / 2f) - (image.Width / 2f));
                                                }
                                                else
                                                {
                                                    image.SetAbsolutePosition(xposition, yposition);
                                                }

                                            }
                                            else
                                            {
                                                image.SetAbsolutePosition(xposition, yposition);
                                            }
                                            // The rotation applies after positioning, as for the
                                            // other barcodes.
                                            image.RotationDegrees = (item.orientation != "" ? Convert.ToSingle(item.orientation) : 0);
                                            cb.AddImage(image);
                                        }
                                    }
                                    catch (Exception)
                                    {
                                    }
                                    continue;
                                }
                                // Code 39. Each line's value replaces the previous one, so the
                                // last invoice line decides the encoded text, as with Code 128.
                                if (item.barcodetype.ToString().ToLower() == "code39")
                                {
                                    // Barcode39 draws Code 39. Each element and copy gets a new
                                    // instance, and its Code is replaced on every invoice line.
                                    iTextSharp.text.pdf.Barcode39 code39 = new iTextSharp.text.pdf.Barcode39();
                                    int j = 0;
                                    while (j < objdatasource.Count)
                                    {
                                        string result1 = string.Empty;
                                        string text1 = string.Empty;


                                        // strData is created again for each line, so values of
                                        // different lines are not joined, unlike the QR and Data
                                        // Matrix branches.
                                        StringBuilder strData = new System.Text.StringBuilder();
                                        // Same token rules as Code 128, including serial numbers
                                        // and serial quantity.
                                        if (!string.IsNullOrEmpty(item.delimiter))
                                        {
                                            pd = new List<string>();
                                            int j1 = 0;
                                            string delimiters = item.delimiter;
                                            string itemdatasourcetext = item.datasource.Replace(item.delimiter, "~");
                                            pd = itemdatasourcetext.Split('~').ToList<string>();
                                            foreach (String info in pd)
                                            {
                                                PropertyInfo prop = t.GetProperty(info.ToString().Replace(Environment.NewLine, string.Empty).Trim());
                                                try
                                                {
                                                    if (info.ToString().ToLower() == "static")
                                                    {
                                                        propVal = item.testdata.ToString();
                                                    }
                                                    else
                                                    {
                                                        if (info.ToString().ToLower() == ("Static1").ToLower())
                                                        {
                                                            string Text = (item.datasourcetext.Replace(item.delimiter, "~"));
                                                            List<string> staticData = Text.Split('~').ToList<string>();
                                                            int j2 = 0;
                                                            foreach (string strStaticText in staticData)
                                                            {
                                                                string[] strSplitText = strStaticText.Split('∬');
                                                                if (strSplitText.Length > 1)
                                                                {
                                                                    if (j2 == j1)
                                                                    {
                                                                        propVal = strSplitText[1];
                                                                        j1 = j1 + 1;
                                                                        break;
                                                                    }
                                                                    j2 = j2 + 1;
                                                                }
                                                            }
                                                        }
                                                        else if (info.ToString().ToLower() == "itemincrement")
                                                        {
                                                            // The copy number as text, the same on every invoice
                                                            // line of one copy.
                                                            propVal = count.ToString();
                                                        }
                                                        else if (info.ToString().ToLower() == "serialquantity")
                                                        {
                                                            propVal = "1";
                                                        }
                                                        else if (info.ToString().ToLower() == ("TimeStamp").ToLower())
                                                        {
                                                            DateTime dtTimeStamp1 = DateTime.Now;
                                                            propVal = dtTimeStamp1.ToString(ModGlobal.TimeStamp);
                                                        }
                                                        else if (info.ToString().ToLower() == ("DateStamp").ToLower())
                                                        {
                                                            DateTime dtDateStamp1 = DateTime.Now;
                                                            dtDateStamp1 = dtDateStamp1.AddDays(ModGlobal.DateShift);
                                                            propVal = dtDateStamp1.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                        }
                                                        else if (info.ToString().ToLower() == "serialnumber")
                                                        {
                                                            if (arrserialNoPart.Length != 0)
                                                            {
                                                                if (arrserialNoPart.ElementAtOrDefault(itemincrement) != null)
                                                                {
                                                                    propVal = arrserialNoPart[itemincrement].ToString();
                                                                }
                                                                else
                                                                {
                                                                    propVal = string.Empty;
                                                                }
                                                            }
                                                        }
                                                        else if (info.ToString().ToLower() == ("Item Name/Number").ToLower() && objConfig.GetLabelConfigSettings("SubItemOfBarcode") == "1" && !string.IsNullOrEmpty(((clsInvoiceLine)objdatasource[j]).SubItemof))
                                                        {
                                                            propVal = ((clsInvoiceLine)objdatasource[j]).SubItemof.ToString() + ":" + ((clsInvoiceLine)objdatasource[j]).InvoiceLineItemRefFullName.ToString();
                                                        }
                                                        else
                                                        {
                                                            propVal = prop.GetValue((clsInvoiceLine)objdatasource[j], null);
                                                        }
                                                    }
                                                }
                                                catch (Exception)
                                                {
                                                    // The catch tries the token as a key first and then
                                                    // the whole datasource, as in the Code 128 branch.
                                                    propVal = string.Empty;
                                                    try
                                                    {
                                                        string trimEnabled = string.Empty;
                                                        if (lobjDataExtension.ContainsKey(info.Trim().ToUpper()))
                                                        {
                                                            lobjDataExtension.TryGetValue(info.Trim().ToUpper(), out trimEnabled);
                                                            propVal = trimEnabled;
                                                        }
                                                        else if (lobjDataExtension.ContainsKey(item.datasource.Trim().ToUpper()))
                                                        {
                                                            lobjDataExtension.TryGetValue(item.datasource.Trim().ToUpper(), out trimEnabled);
                                                            propVal = trimEnabled;
                                                        }
                                                    }
                                                    catch (Exception)
                                                    {
                                                        propVal = string.Empty;
                                                    }
                                                }
                                                // Only non-empty values are appended with their
                                                // delimiter.
                                                if (!String.IsNullOrEmpty(Convert.ToString(propVal)))
                                                {
                                                    strData.Append(propVal);
                                                    strData.Append(delimiters);
                                                }
                                            }
                                            if (strData.Length != 0)
                                            {
                                                // Trailing delimiter cut and "∬∬" and "--" cleanup,
                                                // as in the Code 128 branch.
                                                propVal = strData.ToString().Remove(strData.Length - item.delimiter.Length, item.delimiter.Length);
                                                propVal = propVal.ToString().Replace("∬∬", "");
                                                propVal = propVal.ToString().Replace("--", " ");

                                            }
                                        }
                                        else
                                        {
                                            PropertyInfo prop = t.GetProperty(item.datasourcetext.ToString().Replace(Environment.NewLine, string.Empty).Trim());

                                            try
                                            {

                                                if (item.datasourcetext.ToString().ToLower() == "static")
                                                {
                                                    propVal = item.testdata.ToString();
                                                }
                                                else if (item.datasourcetext.ToString().ToLower() == "itemincrement")
                                                {
                                                    propVal = count.ToString();
                                                }
                                                else if (item.datasourcetext.ToString().ToLower() == "serialquantity")
                                                {
                                                    propVal = "1";
                                                }
                                                else if (item.datasourcetext.ToString().ToLower() == ("TimeStamp").ToLower())
                                                {
                                                    DateTime dtTimeStamp1 = DateTime.Now;
                                                    propVal = dtTimeStamp1.ToString(ModGlobal.TimeStamp);
                                                }
                                                else if (item.datasourcetext.ToString().ToLower() == ("DateStamp").ToLower())
                                                {
                                                    DateTime dtDateStamp1 = DateTime.Now;
                                                    dtDateStamp1 = dtDateStamp1.AddDays(ModGlobal.DateShift);
                                                    propVal = dtDateStamp1.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                }
                                                else if (item.datasourcetext.ToString().ToLower() == "serialnumber")
                                                {
                                                    if (arrserialNoPart.Length != 0)
                                                    {
                                                        if (arrserialNoPart.ElementAtOrDefault(itemincrement) != null)
                                                        {
                                                            propVal = arrserialNoPart[itemincrement].ToString();
                                                        }
                                                        else
                                                        {
                                                            propVal = string.Empty;
                                                        }
                                                    }
                                                }
                                                else if (item.datasourcetext.ToLower() == "salesprice")
                                                {
                                                    propVal = prop.GetValue((clsInvoiceLine)objdatasource[j], null);
                                                    isNumeric = double.TryParse(propVal.ToString(), out invQty);
                                                    if (isNumeric)
                                                    {
                                                        propVal = Convert.ToDouble(propVal.ToString()).ToString("N2");
                                                    }
                                                    else
                                                    {
                                                        propVal = propVal.ToString();
                                                    }
                                                }
                                                else if (item.datasourcetext.ToString().ToLower() == ("InvoiceLineItemRefFullName").ToLower() && objConfig.GetLabelConfigSettings("SubItemOfBarcode") == "1" && !string.IsNullOrEmpty(((clsInvoiceLine)objdatasource[j]).SubItemof))
                                                {
                                                    propVal = ((clsInvoiceLine)objdatasource[j]).SubItemof.ToString() + ":" + ((clsInvoiceLine)objdatasource[j]).InvoiceLineItemRefFullName.ToString();
                                                }

                                                else
                                                {
                                                    propVal = prop.GetValue((clsInvoiceLine)objdatasource[j], null);
                                                }
                                            }
                                            catch (Exception)
                                            {
                                                propVal = string.Empty;
                                                try
                                                {
                                                    string trimEnabled = string.Empty;
                                                    if (lobjDataExtension.ContainsKey(item.datasourcetext.Trim().ToUpper()))
                                                    {
                                                        lobjDataExtension.TryGetValue(item.datasourcetext.Trim().ToUpper(), out trimEnabled);
                                                        propVal = trimEnabled;
                                                    }
                                                    else if (lobjDataExtension.ContainsKey(item.datasource.Trim().ToUpper()))
                                                    {
                                                        lobjDataExtension.TryGetValue(item.datasource.Trim().ToUpper(), out trimEnabled);
                                                        propVal = trimEnabled;
                                                    }
                                                }
                                                catch (Exception)
                                                {
                                                    propVal = string.Empty;
                                                }
                                            }
                                        }

                                        if (item.datasourcetext.ToLower() == "salesprice" & propVal != null)
                                        {
                                            isNumeric = double.TryParse(propVal.ToString(), out invQty);
                                            if (isNumeric)
                                            {
                                                // Sales prices become N2 text, so the symbol
                                                // includes the group separator and decimal point.
                                                // Extended mode can encode both characters.
                                                code39.Code = Convert.ToDouble(propVal.ToString()).ToString("N2");
                                            }
                                            else
                                            {
                                                code39.Code = (propVal != null ? propVal.ToString() : string.Empty);
                                            }
                                        }
                                        else
                                        {
                                            // An empty value on the last line leaves Code empty,
                                            // and the check below then draws nothing.
                                            code39.Code = (propVal != null ? propVal.ToString() : string.Empty);
                                        }
                                        j = j + 1;
                                    }
                                    // StartStopText and Extended are set once, after the loop, on
                                    // the last value chosen.
                                    code39.StartStopText = false;
                                    // Extended mode encodes full ASCII, so lower-case letters and
                                    // punctuation can be used. StartStopText false keeps the "*"
                                    // start and stop characters out of the human-readable text.
                                    code39.Extended = true;
                                    try
                                    {
                                        if (code39.Code != null && code39.Code != String.Empty)
                                        {

                                            // Same visibility rule as Code 128: a zero font size
                                            // or barcharvisible "False" hides the text.
                                            if (fontsize == 0 || !Convert.ToBoolean(item.barcharvisible)) //added Barcharvisible
                                            {
                                                code39.Font = null;
                                            }
                                            else
                                            {
                                                code39.Font = BaseFont.CreateFont(BaseFont.HELVETICA, BaseFont.CP1252, false);
                                                code39.Size = fontsize;
                                                if (Convert.ToInt32(item.DataCharView) == 0)
                                                {
                                                    // Same baseline rule as Code 128.
                                                    code39.Baseline = Convert.ToSingle(-(Convert.ToInt32(fontsize) / 4));
                                                }
                                                else
                                                {
                                                    code39.Baseline = Convert.ToSingle(fontsize);
                                                }

                                                switch (Convert.ToInt32(item.DataCharAlign))
                                                {
                                                    case 0:
                                                        code39.TextAlignment = iTextSharp.text.Element.ALIGN_LEFT;
                                                        break;
                                                    case 1:
                                                        code39.TextAlignment = iTextSharp.text.Element.ALIGN_CENTER;
                                                        break;
                                                    case 2:
                                                        code39.TextAlignment = iTextSharp.text.Element.ALIGN_RIGHT;
                                                        break;
                                                    default:
                                                        code39.TextAlignment = iTextSharp.text.Element.ALIGN_CENTER;
                                                        break;
                                                }
                                            }

                                            // X, the width of the narrowest bar, comes from
                                            // imgwidth, and a non-numeric value throws into the
                                            // catch below.
                                            code39.X = Convert.ToSingle(item.imgwidth);
                                            iTextSharp.text.Image image = code39.CreateImageWithBarcode(cb, BaseColor.BLACK, BaseColor.BLACK);

                                            // Only the height changes, as for Code 128.
                                            image.ScaleAbsolute(image.Width, (float)imgHeight);
                                            if (item.LabelAlign == "1")
                                            {
                                                if ((Convert.ToSingle(item.orientation) == 0))
                                                {
                                                    image.SetAbsolutePosition((templateheaderWidth / 2f) - (image.Width / 2f), yposition);
                                                }
                                                else if (Convert.ToSingle(item.orientation) == 90)
                                                {
                                                    image.SetAbsolutePosition(xposition, (templateheaderHeight / 2f) - (image.Width / 2f));
                                                }
                                                else if (Convert.ToSingle(item.orientation) == 180)
                                                {
                                                    image.SetAbsolutePosition((templateheaderWidth / 2f) - (image.Width / 2f), yposition);
                                                }
                                                else if (Convert.ToSingle(item.orientation) == 270)
                                                {
                                                    image.SetAbsolutePosition(xposition, (templateheaderHeight / 2f) - (image.Width / 2f));
                                                }
                                                else
                                                {
                                                    image.SetAbsolutePosition(xposition, yposition);
                                                }

                                            }
                                            else
                                            {
                                                image.SetAbsolutePosition(xposition, yposition);
                                            }
                                            image.RotationDegrees = (item.orientation != "" ? Convert.ToSingle(item.orientation) : 0);
                                            // Code 39 has no continue after it, because it is the
                                            // last barcode check.
                                            cb.AddImage(image);
                                        }
                                    }
                                    catch (Exception)
                                    {
                                    }
                                }
                            }
                            else
                            {

                                //Font and Size should dynamically change.

                                bool IsTextWrap = false;
                                // IsMultiLineData and IsTextWrap start false for each text element
                                // and can only be set to true inside the line loop, so later lines
                                // of the element see the same flags.
                                bool IsMultiLineData = false;
                                string strfontspath = "Helvetica";
                                // A missing font type or colour falls back to "0", which is
                                // Helvetica in black. Unknown codes get the same defaults.
                                String fonttype = (item.FontType) == null ? "0" : item.FontType;
                                BaseColor bccolor = BaseColor.BLACK;
                                // A null FontColor selects black.
                                String sfontcolor = (item.FontColor) == null ? "0" : item.FontColor;
                                // These are names of the standard PDF base fonts, which
                                // FontFactory resolves without any font file.
                                switch (fonttype.ToString())
                                {
                                    case "0":
                                        strfontspath = "Helvetica";
                                        break;
                                    case "1":
                                        strfontspath = "Helvetica-Bold";
                                        break;
                                    case "2":
                                        strfontspath = "Helvetica-BoldOblique";
                                        break;
                                    case "3":
                                        strfontspath = "Helvetica-Oblique";
                                        break;
                                    case "4":
                                        strfontspath = "Courier";
                                        break;
                                    case "5":
                                        strfontspath = "Courier-Bold";
                                        break;
                                    case "6":
                                        strfontspath = "Courier-BoldOblique";
                                        break;
                                    case "7":
                                        strfontspath = "Courier-Oblique";
                                        break;
                                    case "8":
                                        strfontspath = "Times-Roman";
                                        break;
                                    case "9":
                                        strfontspath = "Times-Bold";
                                        break;
                                    case "10":
                                        strfontspath = "Times-BoldItalic";
                                        break;
                                    case "11":
                                        strfontspath = "Times-Italic";
                                        break;
                                    case "12":
                                        strfontspath = "Symbol";
                                        break;
                                    case "13":
                                        strfontspath = "ZapfDingbats";
                                        break;
                                    default:
                                        strfontspath = "Helvetica";
                                        break;
                                }

                                switch (sfontcolor.ToString())
                                {
                                    case "0":
                                        bccolor = BaseColor.BLACK;
                                        break;
                                    case "1":
                                        bccolor = BaseColor.GREEN;
                                        break;
                                    case "2":
                                        bccolor = BaseColor.WHITE;
                                        break;
                                    case "3":
                                        bccolor = BaseColor.MAGENTA;
                                        break;
                                    case "4":
                                        bccolor = BaseColor.PINK;
                                        break;
                                    case "5":
                                        bccolor = BaseColor.GRAY;
                                        break;
                                    case "6":
                                        bccolor = BaseColor.BLUE;
                                        break;
                                    case "7":
                                        bccolor = BaseColor.CYAN;
                                        break;
                                    case "8":
                                        bccolor = BaseColor.DARK_GRAY;
                                        break;
                                    case "9":
                                        bccolor = BaseColor.LIGHT_GRAY;
                                        break;
                                    case "10":
                                        bccolor = BaseColor.ORANGE;
                                        break;
                                    case "11":
                                        bccolor = BaseColor.RED;
                                        break;
                                    case "12":
                                        bccolor = BaseColor.YELLOW;
                                        break;
                                    default:
                                        bccolor = BaseColor.BLACK;
                                        break;
                                }
                                // The fill colour stays in effect for later text on the page until
                                // another text element sets its own.
                                cb.SetColorFill(bccolor);
                                // Each text element opens and closes its own text block. Every
                                // ShowTextAligned call must stay between BeginText and EndText.
                                cb.BeginText();
                                // GetFont resolves the standard font by name, and its BaseFont
                                // carries the glyph metrics that ShowTextAligned uses for
                                // alignment. A blank fontsize gives size 0, and text drawn at that
                                // size is not visible.
                                cb.SetFontAndSize(FontFactory.GetFont(strfontspath).BaseFont, fontsize);
                                // ShowTextAligned sets its own position for each string, so every
                                // call below overrides this starting point.
                                cb.SetTextMatrix(xposition, yposition);

                                // With an empty objdatasource the loop below never runs, so a text
                                // element draws nothing, even static text, while BeginText and
                                // EndText still enclose an empty text block.
                                int j = 0;
                                // Every invoice line is drawn at the same position on the page.
                                while (j < objdatasource.Count)
                                {

                                  
                                    // result and propVal both get the value: the wrap and
                                    // rotated layouts draw result, the plain layout propVal.
                                    result = string.Empty;
                                    // strData is created again for each invoice line, and each
                                    // line draws its own value.
                                    StringBuilder strData = new System.Text.StringBuilder();
                                    if (!string.IsNullOrEmpty(item.delimiter))
                                    {
                                        pd = new List<string>();
                                        int j1 = 0;
                                        string delimiters = item.delimiter;
                                        string itemdatasourcetext = item.datasource.Replace(item.delimiter, "~");
                                        pd = itemdatasourcetext.Split('~').ToList<string>();
                                        foreach (String info in pd)
                                        {
                                            PropertyInfo prop = t.GetProperty(info.ToString().Replace(Environment.NewLine, string.Empty).Trim());

                                            try
                                            {
                                                if (info.ToString().ToLower() == "static")
                                                {
                                                    propVal = item.testdata.ToString();
                                                }
                                                else
                                                {
                                                    if (info.ToString().ToLower() == ("Static1").ToLower())
                                                    {
                                                        string Text = (item.datasourcetext.Replace(item.delimiter, "~"));
                                                        List<string> staticData = Text.Split('~').ToList<string>();
                                                        int j2 = 0;
                                                        foreach (string strStaticText in staticData)
                                                        {
                                                            string[] strSplitText = strStaticText.Split('∬');
                                                            if (strSplitText.Length > 1)
                                                            {
                                                                if (j2 == j1)
                                                                {
                                                                    propVal = strSplitText[1];
                                                                    j1 = j1 + 1;
                                                                    break;
                                                                }
                                                                j2 = j2 + 1;
                                                            }
                                                        }
                                                    }
                                                    else if (info.ToString().ToLower() == "itemincrement")
                                                    {
                                                        // The copy number is stored as an int here.
                                                        // Convert.ToString in the append below turns it into
                                                        // digits.
                                                        propVal = count;
                                                    }
                                                    else if (info.ToString().ToLower() == ("TimeStamp").ToLower())
                                                    {
                                                        DateTime dtTimeStamp1 = DateTime.Now;
                                                        propVal = dtTimeStamp1.ToString(ModGlobal.TimeStamp);
                                                    }
                                                    else if (info.ToString().ToLower() == ("DateStamp").ToLower())
                                                    {
                                                        DateTime dtDateStamp1 = DateTime.Now;
                                                        dtDateStamp1 = dtDateStamp1.AddDays(ModGlobal.DateShift);
                                                        propVal = dtDateStamp1.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                    }


                                                    else if (info.ToString() == "InvoiceLineDesc" && editDesc != null)
                                                    {
                                                        //Newly added code for LineDescription trim
                                                        if (item.trimTextValue != null && item.trimTextValue != "")
                                                        {
                                                            // An edited description in editDesc replaces the
                                                            // line description; the field name is matched
                                                            // case-sensitively. With a trim marker set,
                                                            // "trimbefore" keeps the text before the first
                                                            // marker and "trimafter" keeps the text between the
                                                            // first and second markers. Example: "A|B|C" with
                                                            // marker "|" gives "A" or "B". If the first marker
                                                            // is absent, trimTextValue1 is tried. If neither
                                                            // marker is found, the whole text is used.
                                                            string trimEnabled = item.trimTextValue;
                                                            // A null second marker counts as none, so only the
                                                            // first marker is tried.
                                                            string trimEnabled1 = item.trimTextValue1 != null ? item.trimTextValue1 : "";
                                                            string trimSelection = item.trimSelection;

                                                            string[] sItemIDArr; string[] sRemainingArr1;

                                                            sItemIDArr = new string[] { trimEnabled };
                                                            if (trimEnabled != null)
                                                            {
                                                                // Splitting on a string separator keeps empty parts.
                                                                // Example: "|B|C" with marker "|" gives "", "B" and
                                                                // "C", so trimbefore yields an empty value that the
                                                                // append skips.
                                                                sRemainingArr1 = editDesc.ToString().Split(sItemIDArr, StringSplitOptions.None);
                                                            }
                                                            else
                                                            {
                                                                sRemainingArr1 = editDesc.ToString().Split(sItemIDArr, StringSplitOptions.None);
                                                            }

                                                            // More than one part means the marker was found at
                                                            // least once.
                                                            int textBefore = sRemainingArr1.Count();

                                                            if (textBefore > 1)
                                                            {
                                                                if (trimSelection == "trimafter")
                                                                {
                                                                    // With a single marker, trimafter takes everything
                                                                    // after it. Example: "Part: X9" with marker ": "
                                                                    // gives "X9".
                                                                    propVal = sRemainingArr1[1].ToString();
                                                                }
                                                                else if (trimSelection == "trimbefore")
                                                                {
                                                                    propVal = sRemainingArr1[0].ToString();
                                                                }
                                                                else
                                                                {
                                                                    // Any trimSelection other than the two names prints
                                                                    // the whole edited description.
                                                                    propVal = editDesc.ToString();
                                                                }
                                                            }
                                                            else if (trimEnabled1 != "")
                                                            {
                                                                // The second marker is tried only when the first is
                                                                // absent and the second is not empty.
                                                                sItemIDArr = new string[] { trimEnabled1 };
                                                                if (trimEnabled1 != null)
                                                                {
                                                                    sRemainingArr1 = editDesc.ToString().Split(sItemIDArr, StringSplitOptions.None);
                                                                }
                                                                else
                                                                {
                                                                    sRemainingArr1 = editDesc.ToString().Split(sItemIDArr, StringSplitOptions.None);
                                                                }

                                                                int textBefore1 = sRemainingArr1.Count();

                                                                if (textBefore1 > 1)
                                                                {
                                                                    if (trimSelection == "trimafter")
                                                                    {
                                                                        propVal = sRemainingArr1[1].ToString();
                                                                    }
                                                                    else if (trimSelection == "trimbefore")
                                                                    {
                                                                        propVal = sRemainingArr1[0].ToString();
                                                                    }
                                                                    else
                                                                    {
                                                                        propVal = editDesc.ToString();
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    propVal = editDesc.ToString();
                                                                }
                                                            }
                                                            else
                                                            {
                                                                propVal = editDesc.ToString();
                                                            }
                                                        }
                                                        else
                                                        {
                                                            // Because editDesc is one string for the whole call,
                                                            // every invoice line prints the same edited
                                                            // description.
                                                            propVal = editDesc.ToString();
                                                        }
                                                    }
                                                    else if (info.ToString().ToLower() == ("PrintLblQty").ToLower())
                                                    {
                                                        // Prints the number of copies requested for this
                                                        // run.
                                                        propVal = Convert.ToInt32(InvoiceQuantity);
                                                    }
                                                    else if (info.ToString().ToLower() == "serialquantity")
                                                    {
                                                        // Each copy stands for one unit, as in the barcode
                                                        // branches.
                                                        propVal = "1";
                                                    }
                                                    else if (info.ToString().ToLower() == "entryone")
                                                    {
                                                        // entryone and entrytwo print pstrdecnumber and
                                                        // pstrcarrier. Blank arguments print nothing.
                                                        propVal = (!string.IsNullOrWhiteSpace(pstrdecnumber)) ? pstrdecnumber : "";
                                                    }
                                                    else if (info.ToString().ToLower() == "entrytwo")
                                                    {
                                                        // A blank pstrcarrier prints nothing, and its
                                                        // delimiter is skipped with it.
                                                        propVal = (!string.IsNullOrWhiteSpace(pstrcarrier)) ? pstrcarrier : "";
                                                    }

                                                    else if (info.ToString().ToLower() == "serialnumber")
                                                    {
                                                        if (arrserialNoPart.Length != 0)
                                                        {
                                                            if (arrserialNoPart.ElementAtOrDefault(itemincrement) != null)
                                                            {
                                                                propVal = arrserialNoPart[itemincrement].ToString();
                                                            }
                                                            else
                                                            {
                                                                propVal = string.Empty;
                                                            }
                                                        }
                                                    }
                                                    else if (item.datasourcetext.ToLower() == "salesprice")
                                                    {
                                                        propVal = prop.GetValue((clsInvoiceLine)objdatasource[j], null);
                                                        isNumeric = double.TryParse(propVal.ToString(), out invQty);
                                                        if (isNumeric)
                                                        {
                                                            propVal = Convert.ToDouble(propVal.ToString()).ToString("N2");
                                                        }
                                                        else
                                                        {
                                                            propVal = propVal.ToString();
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // The value may be of any type. Convert.ToString in
                                                        // the append below turns it into text with the
                                                        // current culture.
                                                        propVal = prop.GetValue((clsInvoiceLine)objdatasource[j], null);
                                                    }
                                                }
                                            }
                                            catch (Exception)
                                            {
                                                // Failures fall back to an extension value keyed by
                                                // the token. There is no fallback to the whole data
                                                // source in this path.
                                                propVal = string.Empty;
                                                try
                                                {
                                                    string trimEnabled = string.Empty;
                                                    // Only the token is tried as a key here, and the
                                                    // second test repeats the first.
                                                    if (lobjDataExtension.ContainsKey(info.Trim().ToUpper()))
                                                    {
                                                        lobjDataExtension.TryGetValue(info.Trim().ToUpper(), out trimEnabled);
                                                        propVal = trimEnabled;
                                                    }
                                                    else if (lobjDataExtension.ContainsKey(info.Trim().ToUpper()))
                                                    {
                                                        lobjDataExtension.TryGetValue(info.Trim().ToUpper(), out trimEnabled);
                                                        propVal = trimEnabled;
                                                    }
                                                    else
                                                    {
                                                        propVal = string.Empty;
                                                    }
                                                }
                                                catch (Exception)
                                                {
                                                    propVal = string.Empty;
                                                }
                                            }
                                            // The delimiter follows every non-empty value. Empty
                                            // ones are skipped with their delimiter, as in the
                                            // barcode branches.
                                            if (!String.IsNullOrEmpty(Convert.ToString(propVal)))
                                            {
                                                strData.Append(propVal);
                                                strData.Append(delimiters);
                                            }
                                        }
                                        if (strData.Length != 0)
                                        {
                                            // Cuts the trailing delimiter and applies the same
                                            // "∬∬" and "--" cleanup as the barcode branches.
                                            propVal = strData.ToString().Remove(strData.Length - item.delimiter.Length, item.delimiter.Length);
                                            // result and propVal receive the same cleaned text, so
                                            // whichever layout runs draws it.
                                            result = propVal.ToString().Replace("∬∬", "");
                                            result = result.ToString().Replace("--", " ");
                                            propVal = propVal.ToString().Replace("∬∬", "");
                                            propVal = propVal.ToString().Replace("--", " ");

                                        }
                                    }
                                    else
                                    {
                                        PropertyInfo prop = t.GetProperty(item.datasourcetext.ToString().Replace(Environment.NewLine, string.Empty).Trim());

                                        try
                                        {

                                            if (item.datasourcetext.ToString().ToLower() == "static")
                                            {
                                                propVal = item.testdata.ToString();
                                            }
                                            else if (item.datasourcetext.ToString().ToLower() == "itemincrement")
                                            {
                                                // As in the delimited form, the copy number is
                                                // stored as an int.
                                                propVal = count;
                                            }
                                            else if (item.datasourcetext.ToString().ToLower() == ("TimeStamp").ToLower())
                                            {
                                                DateTime dtTimeStamp1 = DateTime.Now;
                                                propVal = dtTimeStamp1.ToString(ModGlobal.TimeStamp);
                                            }
                                            else if (item.datasourcetext.ToString().ToLower() == ("DateStamp").ToLower())
                                            {
                                                DateTime dtDateStamp1 = DateTime.Now;
                                                dtDateStamp1 = dtDateStamp1.AddDays(ModGlobal.DateShift);
                                                propVal = dtDateStamp1.ToString(Convert.ToString(ModGlobal.DataStamp));
                                            }

                                            else if (item.datasourcetext.ToString() == "InvoiceLineDesc" && editDesc != null)
                                            {
                                                //Newly added code for LineDescription trim
                                                if (item.trimTextValue != null && item.trimTextValue != "")
                                                {
                                                    // Same trim rules as in the delimited path, applied
                                                    // when the single field is InvoiceLineDesc.
                                                    string trimEnabled = item.trimTextValue;
                                                    string trimEnabled1 = item.trimTextValue1 != null ? item.trimTextValue1 : "";
                                                    string trimSelection = item.trimSelection;

                                                    string[] sItemIDArr; string[] sRemainingArr1;

                                                    sItemIDArr = new string[] { trimEnabled };
                                                    if (trimEnabled != null)
                                                    {
                                                        // With the marker set, the single-field form applies
                                                        // the same split and selection.
                                                        sRemainingArr1 = editDesc.ToString().Split(sItemIDArr, StringSplitOptions.None);
                                                    }
                                                    else
                                                    {
                                                        sRemainingArr1 = editDesc.ToString().Split(sItemIDArr, StringSplitOptions.None);
                                                    }

                                                    int textBefore = sRemainingArr1.Count();

                                                    if (textBefore > 1)
                                                    {
                                                        if (trimSelection == "trimafter")
                                                        {
                                                            propVal = sRemainingArr1[1].ToString();
                                                        }
                                                        else if (trimSelection == "trimbefore")
                                                        {
                                                            propVal = sRemainingArr1[0].ToString();
                                                        }
                                                        else
                                                        {
                                                            propVal = editDesc.ToString();
                                                        }
                                                    }
                                                    else if (trimEnabled1 != "")
                                                    {
                                                        sItemIDArr = new string[] { trimEnabled1 };
                                                        if (trimEnabled1 != null)
                                                        {
                                                            sRemainingArr1 = editDesc.ToString().Split(sItemIDArr, StringSplitOptions.None);
                                                        }
                                                        else
                                                        {
                                                            sRemainingArr1 = editDesc.ToString().Split(sItemIDArr, StringSplitOptions.None);
                                                        }

                                                        int textBefore1 = sRemainingArr1.Count();

                                                        if (textBefore1 > 1)
                                                        {
                                                            if (trimSelection == "trimafter")
                                                            {
                                                                propVal = sRemainingArr1[1].ToString();
                                                            }
                                                            else if (trimSelection == "trimbefore")
                                                            {
                                                                propVal = sRemainingArr1[0].ToString();
                                                            }
                                                            else
                                                            {
                                                                propVal = editDesc.ToString();
                                                            }
                                                        }
                                                        else
                                                        {
                                                            propVal = editDesc.ToString();
                                                        }
                                                    }
                                                    else
                                                    {
                                                        propVal = editDesc.ToString();
                                                    }
                                                }
                                                else
                                                {
                                                    propVal = editDesc.ToString();
                                                }
                                            }
                                            else if (item.datasourcetext.ToString().ToLower() == ("PrintLblQty").ToLower())
                                            {
                                                // Prints the copy count requested for this run.
                                                propVal = Convert.ToInt32(InvoiceQuantity);
                                            }
                                            else if (item.datasourcetext.ToString().ToLower() == "serialquantity")
                                            {
                                                propVal = "1";
                                            }
                                            else if (item.datasourcetext.ToString().ToLower() == "entryone")
                                            {
                                                // A blank pstrdecnumber prints nothing.
                                                propVal = (!string.IsNullOrWhiteSpace(pstrdecnumber)) ? pstrdecnumber : "";
                                            }
                                            else if (item.datasourcetext.ToString().ToLower() == "entrytwo")
                                            {
                                                propVal = (!string.IsNullOrWhiteSpace(pstrcarrier)) ? pstrcarrier : "";
                                            }

                                            else if (item.datasourcetext.ToString().ToLower() == "serialnumber")
                                            {
                                                if (arrserialNoPart.Length != 0)
                                                {
                                                    if (arrserialNoPart.ElementAtOrDefault(itemincrement) != null)
                                                    {
                                                        propVal = arrserialNoPart[itemincrement].ToString();
                                                    }
                                                    else
                                                    {
                                                        propVal = string.Empty;
                                                    }
                                                }
                                            }
                                            else if (item.datasourcetext.ToLower() == "salesprice")
                                            {
                                                propVal = prop.GetValue((clsInvoiceLine)objdatasource[j], null);
                                                isNumeric = double.TryParse(propVal.ToString(), out invQty);
                                                if (isNumeric)
                                                {
                                                    propVal = Convert.ToDouble(propVal.ToString()).ToString("N2");
                                                }
                                                else
                                                {
                                                    propVal = propVal.ToString();
                                                }
                                            }
                                            else
                                            {
                                                // A null property value would reach the copy into
                                                // result below.
                                                propVal = prop.GetValue((clsInvoiceLine)objdatasource[j], null);
                                            }
                                        }
                                        catch (Exception)
                                        {
                                            // Both datasourcetext and datasource are tried as
                                            // keys, and with neither present the value is empty.
                                            propVal = string.Empty;
                                            try
                                            {
                                                string trimEnabled = string.Empty;
                                                if (lobjDataExtension.ContainsKey(item.datasourcetext.Trim().ToUpper()))
                                                {
                                                    lobjDataExtension.TryGetValue(item.datasourcetext.Trim().ToUpper(), out trimEnabled);
                                                    propVal = trimEnabled;
                                                }
                                                else if (lobjDataExtension.ContainsKey(item.datasource.Trim().ToUpper()))
                                                {
                                                    lobjDataExtension.TryGetValue(item.datasource.Trim().ToUpper(), out trimEnabled);
                                                    propVal = trimEnabled;
                                                }
                                                else
                                                {
                                                    propVal = string.Empty;
                                                }
                                            }
                                            catch (Exception)
                                            {
                                                propVal = string.Empty;
                                            }
                                        }
                                        // The single-field value is copied to result, which the
                                        // wrap and line-break layouts below draw from.
                                        result = (propVal).ToString();

                                    }
                                    // A field whose data source mentions "desc", in any case, for
                                    // example InvoiceLineDesc, may keep its own line breaks.
                                    if (item.datasource.ToString().ToLower().Contains("desc") || item.datasourcetext.ToString().ToLower().Contains("desc"))
                                    {
                                        // datasource and datasourcetext must not be null here,
                                        // because ToString on null throws and the outer catch ends
                                        // the run.
                                        IsMultiLineData = true;
                                    }

                                    // Line breaks in the data are honoured only when
                                    // LineBreakEnable is "1". The setting is read again for each
                                    // invoice line.
                                    if (objConfig.GetLabelConfigSettings("LineBreakEnable").ToString() == "1")
                                    {
                                        // IsTextWrap gates only the multi-line layout. The
                                        // wrap-width layout runs whatever LineBreakEnable says.
                                        IsTextWrap = true;
                                    }

                                    // Ensures the plain layout below can call ToString on propVal.
                                    if ((propVal) == null)
                                    {
                                        propVal = "";
                                    }

                                    // Text layouts are tried in this order: a wrap width above
                                    // zero, then multi-line data with its own breaks, then any
                                    // rotation, then a break character, and only then a single
                                    // plain line. wordwrap must be a whole number; a null one
                                    // counts as zero.
                                    if (Convert.ToInt32(item.wordwrap) > 0 && result != null)
                                    {
                                        string wordwrap = string.Empty;
                                        // wordwrap holds the wrapped sample text from the
                                        // template, not the real value. It is used only to measure
                                        // width for centring, so centring follows the size of the
                                        // sample.
                                        wordwrap = WordWrap(item.testdata.ToString(), Convert.ToInt32(item.wordwrap), fontsize);


                                        // The real value is wrapped to the wrap width. wordwrap
                                        // above holds the wrapped sample, which is used only for
                                        // measuring.
                                        text = WordWrap(result.ToString(), Convert.ToInt32(item.wordwrap), fontsize);
                                        // The wrapped output is split on CRLF into the lines drawn
                                        // below.
                                        string[] TestString1 = text.Split(new string[] { "\r\n" }, StringSplitOptions.None);

                                        // orientation must be numeric here, because a blank string
                                        // makes Convert.ToSingle throw and ends the run. An angle
                                        // other than 0, 30, 45, 60, 90, 180, 270 or 360 matches no
                                        // case, and the element draws nothing.
                                        if (Convert.ToSingle(item.orientation) == 30)
                                        {
                                            ln = 0;
                                            Y = 0;
                                            foreach (string data in TestString1)
                                            {

                                                if (!string.IsNullOrWhiteSpace(data))
                                                {
                                                    // ShowTextAligned takes 0, 1 and 2 for left, centre
                                                    // and right. textAlign 3 means centring on the page
                                                    // and is passed as 0 here. A blank textAlign draws
                                                    // left-aligned.
                                                    cb.ShowTextAligned((!string.IsNullOrWhiteSpace(item.textAlign)) ? (Convert.ToInt16(item.textAlign) != 3 ? Convert.ToInt16(item.textAlign) : 0) : 0, data, xposition + ln, yposition - Y, (item.orientation != "" ? Convert.ToSingle(item.orientation) : 0));
                                                }
                                                // At 30 degrees each next line starts 5 units right
                                                // and 8 units lower, so the third line begins at (x
                                                // + 10, y - 16). Blank lines still move the
                                                // position, which leaves a gap.
                                                ln = ln + 5f;
                                                Y = Y + 8f;

                                            }
                                        }
                                        else if (Convert.ToSingle(item.orientation) == 60)
                                        {
                                            // Example at 60 degrees: the third line starts at (x +
                                            // 16, y - 12).
                                            ln = 0;
                                            Y = 0;
                                            foreach (string data in TestString1)
                                            {

                                                if (!string.IsNullOrWhiteSpace(data))
                                                {
                                                    cb.ShowTextAligned((!string.IsNullOrWhiteSpace(item.textAlign)) ? (Convert.ToInt16(item.textAlign) != 3 ? Convert.ToInt16(item.textAlign) : 0) : 0, data, xposition + ln, yposition - Y, (item.orientation != "" ? Convert.ToSingle(item.orientation) : 0));
                                                }
                                                // At 60 degrees each line steps 8 units right and 6
                                                // units down.
                                                ln = ln + 8f;
                                                Y = Y + 6f;

                                            }
                                        }
                                        else if (Convert.ToSingle(item.orientation) == 90)
                                        {
                                            // Text at 90 degrees reads upward, so lines stack to
                                            // the right. The first line sits one font size right
                                            // of x, and each further line one font size further.
                                            ln = Convert.ToInt16(item.fontsize);
                                            Y = 0;
                                            if (!string.IsNullOrWhiteSpace(item.textAlign))
                                            {
                                                if (Convert.ToInt16(item.textAlign) == 3)
                                                {
                                                    foreach (string data in TestString1)
                                                    {

                                                        if (!string.IsNullOrWhiteSpace(data))
                                                        {
                                                            // textAlign 3 centres every line on the middle of
                                                            // the page height.
                                                            cb.ShowTextAligned(1, data, xposition + ln, templateheaderHeight / 2f, 90);
                                                        }
                                                        // Line spacing uses the font size as a whole number.
                                                        // A size such as "10.5" makes Convert.ToInt32 throw
                                                        // and ends the run, although SetFontAndSize accepts
                                                        // it.
                                                        ln = ln + Convert.ToInt32(item.fontsize);
                                                        Y = Y + 0f;
                                                    }
                                                }
                                                else if (!string.IsNullOrWhiteSpace(item.LabelAlign) && Convert.ToInt16(item.LabelAlign) == 1)
                                                {
                                                    // The form is used only to get a Graphics for
                                                    // MeasureString. The width comes back in screen
                                                    // pixels for Arial Bold at the given size, whatever
                                                    // font the element uses. It matches the
                                                    // 96-units-per-inch page only on a 96 DPI display.
                                                    Form f1 = new Form();

                                                    System.Drawing.Graphics g = f1.CreateGraphics();
                                                    System.Drawing.Font font = new System.Drawing.Font("Arial", fontsize, System.Drawing.FontStyle.Bold);

                                                    // For text with several lines, MeasureString returns
                                                    // the width of the widest line, and ToSize truncates
                                                    // to whole pixels.
                                                    var size = g.MeasureString(wordwrap.ToString(), font).ToSize();
                                                    font.Dispose();
                                                    g.Dispose();
                                                    f1.Dispose();

                                                    // size.Width is an int, so the halving is integer
                                                    // division. Example: a width of 101 gives 50.
                                                    float valw = size.Width / 2;

                                                    // Upward-reading text that starts half the sample
                                                    // width below the middle of the page ends the same
                                                    // distance above it. Example: a height of 576 and a
                                                    // width of 100 start the text at y = 238.
                                                    valw = templateheaderHeight / 2f - valw;

                                                    foreach (string data in TestString1)
                                                    {

                                                        if (!string.IsNullOrWhiteSpace(data))
                                                        {
                                                            // Each line is drawn left-aligned from the computed
                                                            // start, one font size further right per line.
                                                            cb.ShowTextAligned(0, data, xposition + ln, valw, 90);
                                                        }
                                                        ln = ln + Convert.ToInt32(item.fontsize);
                                                        Y = Y + 0f;
                                                    }
                                                }
                                            }
                                            // With LabelAlign 0 and textAlign 1, the text is
                                            // centred on a point half the sample width past the
                                            // anchor. A block as long as the sample therefore
                                            // starts at the template position, and each line is
                                            // centred inside that block. Example: an anchor of 50
                                            // and a sample width of 80 centre on 90, so a 40-unit
                                            // line covers 70 to 110.
                                            if (!string.IsNullOrWhiteSpace(item.textAlign) && !string.IsNullOrWhiteSpace(item.LabelAlign) && Convert.ToInt16(item.LabelAlign) == 0 && Convert.ToInt16(item.textAlign) == 1)
                                            {
                                                // Box centring at 90 degrees measures the sample the
                                                // same way.
                                                Form f1 = new Form();

                                                System.Drawing.Graphics g = f1.CreateGraphics();
                                                System.Drawing.Font font = new System.Drawing.Font("Arial", fontsize, System.Drawing.FontStyle.Bold);

                                                var size = g.MeasureString(wordwrap.ToString(), font).ToSize();
                                                font.Dispose();
                                                g.Dispose();
                                                f1.Dispose();

                                                float valw = size.Width / 2;

                                                valw = yposition + valw;

                                                foreach (string data in TestString1)
                                                {

                                                    if (!string.IsNullOrWhiteSpace(data))
                                                    {
                                                        cb.ShowTextAligned(1, data, xposition + ln, valw, 90);
                                                    }
                                                    ln = ln + Convert.ToInt32(item.fontsize);
                                                    Y = Y + 0f;
                                                }
                                            }

                                            // When textAlign is set and LabelAlign is 0 or 1,
                                            // exactly one path draws the text: the page-centred
                                            // one, the label-centred one, the centred-in-box one,
                                            // or this default. A LabelAlign other than 0 or 1
                                            // combined with textAlign 1 matches none of the paths
                                            // and draws nothing.
                                            if (string.IsNullOrWhiteSpace(item.textAlign) || (Convert.ToInt16(item.textAlign) != 3 && (string.IsNullOrWhiteSpace(item.LabelAlign) || Convert.ToInt16(item.LabelAlign) != 1) && Convert.ToInt16(item.textAlign) != 1))
                                            {
                                                foreach (string data in TestString1)
                                                {

                                                    if (!string.IsNullOrWhiteSpace(data))
                                                    {

                                                        // With Y held at 0, every line starts at the
                                                        // template y, and only ln moves the lines apart.
                                                        cb.ShowTextAligned((!string.IsNullOrWhiteSpace(item.textAlign)) ? (Convert.ToInt16(item.textAlign) != 3 ? Convert.ToInt16(item.textAlign) : 0) : 0, data, xposition + ln, yposition + Y, (item.orientation != "" ? Convert.ToSingle(item.orientation) : 0));
                                                    }
                                                    ln = ln + Convert.ToInt32(item.fontsize);
                                                    Y = Y + 0f;

                                                }
                                            }

                                        }
                                        else if (Convert.ToSingle(item.orientation) == 180)
                                        {
                                            // At 180 degrees lines stack downward by one font size
                                            // each, starting 2 units left of x.
                                            ln = -2;
                                            // Y grows by one font size per line at 180 degrees.
                                            Y = 0;
                                            if (!string.IsNullOrWhiteSpace(item.textAlign))
                                            {
                                                if (Convert.ToInt16(item.textAlign) == 3)
                                                {
                                                    foreach (string data in TestString1)
                                                    {

                                                        if (!string.IsNullOrWhiteSpace(data))
                                                        {
                                                            // textAlign 3 centres every upside-down line on the
                                                            // middle of the page width.
                                                            cb.ShowTextAligned(1, data, templateheaderWidth / 2f, yposition - Y, 180);
                                                        }
                                                        ln = ln + 0;
                                                        Y = Y + Convert.ToInt32(item.fontsize);
                                                    }
                                                }
                                                else if (!string.IsNullOrWhiteSpace(item.LabelAlign) && Convert.ToInt16(item.LabelAlign) == 1)
                                                {

                                                    Form f1 = new Form();

                                                    System.Drawing.Graphics g = f1.CreateGraphics();
                                                    System.Drawing.Font font = new System.Drawing.Font("Arial", fontsize, System.Drawing.FontStyle.Bold);

                                                    // The sample is measured for page centring of the
                                                    // upside-down text.
                                                    var size = g.MeasureString(wordwrap.ToString(), font).ToSize();
                                                    font.Dispose();
                                                    g.Dispose();
                                                    f1.Dispose();

                                                    // Integer division, as at 90 degrees.
                                                    float valw = size.Width / 2;

                                                    // Upside-down text runs toward smaller x, so
                                                    // starting half the sample width right of the page
                                                    // middle centres it. Example: a page width of 384
                                                    // and a sample width of 100 start at x = 242, and
                                                    // the text ends near 142.
                                                    valw = templateheaderWidth / 2f + valw;

                                                    foreach (string data in TestString1)
                                                    {

                                                        if (!string.IsNullOrWhiteSpace(data))
                                                        {
                                                            // Lines are drawn from the computed start in their
                                                            // original order, since the reversal comes later.
                                                            cb.ShowTextAligned(0, data, valw, yposition - Y, 180);
                                                        }
                                                        ln = ln + 0;
                                                        Y = Y + Convert.ToInt32(item.fontsize);
                                                    }
                                                }

                                            }

                                            // The first line then ends up lowest on the page,
                                            // which reads first once the label is turned. Only the
                                            // two layouts below see the reversed order; the
                                            // page-centred and label-centred layouts above have
                                            // already drawn.
                                            Array.Reverse(TestString1);

                                            if (!string.IsNullOrWhiteSpace(item.textAlign) && !string.IsNullOrWhiteSpace(item.LabelAlign) && Convert.ToInt16(item.LabelAlign) == 0 && Convert.ToInt16(item.textAlign) == 1)
                                            {
                                                Form f1 = new Form();

                                                System.Drawing.Graphics g = f1.CreateGraphics();
                                                System.Drawing.Font font = new System.Drawing.Font("Arial", fontsize, System.Drawing.FontStyle.Bold);

                                                var size = g.MeasureString(wordwrap.ToString(), font).ToSize();
                                                font.Dispose();
                                                g.Dispose();
                                                f1.Dispose();

                                                // Half the sample width sets the box centre.
                                                float valw = size.Width / 2;

                                                // The upside-down block runs from the anchor toward
                                                // smaller x, so its centre is half the sample width
                                                // to the left.
                                                valw = xposition - valw;

                                                foreach (string data in TestString1)
                                                {

                                                    if (!string.IsNullOrWhiteSpace(data))
                                                    {
                                                        // Each reversed line is centred on the box centre
                                                        // and moves down one font size per line.
                                                        cb.ShowTextAligned(1, data, valw, yposition - Y, 180);
                                                    }
                                                    ln = ln + 0;
                                                    Y = Y + Convert.ToInt32(item.fontsize);
                                                }
                                            }

                                            if (string.IsNullOrWhiteSpace(item.textAlign) || (Convert.ToInt16(item.textAlign) != 3 && (string.IsNullOrWhiteSpace(item.LabelAlign) || Convert.ToInt16(item.LabelAlign) != 1) && Convert.ToInt16(item.textAlign) != 1))
                                            {
                                                foreach (string data in TestString1)
                                                {

                                                    if (!string.IsNullOrWhiteSpace(data))
                                                    {

                                                        // The default drawing uses the reversed order, 2
                                                        // units left of x, and moves each line one font size
                                                        // down from the template y.
                                                        cb.ShowTextAligned((!string.IsNullOrWhiteSpace(item.textAlign)) ? (Convert.ToInt16(item.textAlign) != 3 ? Convert.ToInt16(item.textAlign) : 0) : 0, data, xposition + ln, yposition - Y, (item.orientation != "" ? Convert.ToSingle(item.orientation) : 0));
                                                    }
                                                    ln = ln + 0;
                                                    Y = Y + Convert.ToInt32(item.fontsize);

                                                }
                                            }
                                        }
                                        else if (Convert.ToSingle(item.orientation) == 270)
                                        {
                                            // At 270 degrees text reads downward and lines stack
                                            // to the left. The first line starts 18 units left of
                                            // x, and each further line moves one more font size
                                            // left.
                                            ln = 18;
                                            // Y stays 0 at 270 degrees, and lines move left only.
                                            Y = 0;
                                            if (!string.IsNullOrWhiteSpace(item.textAlign))
                                            {
                                                if (Convert.ToInt16(item.textAlign) == 3)
                                                {
                                                    foreach (string data in TestString1)
                                                    {

                                                        if (!string.IsNullOrWhiteSpace(data))
                                                        {
                                                            // textAlign 3 centres every line on the middle of
                                                            // the page height.
                                                            cb.ShowTextAligned(1, data, xposition - ln, templateheaderHeight / 2f, 270);
                                                        }
                                                        ln = ln + Convert.ToInt32(item.fontsize);
                                                        Y = Y + 0f;
                                                    }
                                                }
                                                else if (!string.IsNullOrWhiteSpace(item.LabelAlign) && Convert.ToInt16(item.LabelAlign) == 1)
                                                {
                                                    Form f1 = new Form();

                                                    System.Drawing.Graphics g = f1.CreateGraphics();
                                                    System.Drawing.Font font = new System.Drawing.Font("Arial", fontsize, System.Drawing.FontStyle.Bold);

                                                    var size = g.MeasureString(wordwrap.ToString(), font).ToSize();
                                                    font.Dispose();
                                                    g.Dispose();
                                                    f1.Dispose();

                                                    // Integer division, as at 90 degrees.
                                                    float valw = size.Width / 2;

                                                    // Downward-reading text that starts half the sample
                                                    // width above the middle of the page ends the same
                                                    // distance below it.
                                                    valw = templateheaderHeight / 2f + valw;

                                                    foreach (string data in TestString1)
                                                    {

                                                        if (!string.IsNullOrWhiteSpace(data))
                                                        {
                                                            // Example: a page height of 576 and a sample width
                                                            // of 60 start the text at y = 318, and the text
                                                            // reads downward from there.
                                                            cb.ShowTextAligned(0, data, xposition - ln, valw, 270);
                                                        }
                                                        ln = ln + Convert.ToInt32(item.fontsize);
                                                        Y = Y + 0f;
                                                    }
                                                }

                                            }

                                            if (!string.IsNullOrWhiteSpace(item.textAlign) && !string.IsNullOrWhiteSpace(item.LabelAlign) && Convert.ToInt16(item.LabelAlign) == 0 && Convert.ToInt16(item.textAlign) == 1)
                                            {
                                                Form f1 = new Form();

                                                System.Drawing.Graphics g = f1.CreateGraphics();
                                                System.Drawing.Font font = new System.Drawing.Font("Arial", fontsize, System.Drawing.FontStyle.Bold);

                                                // The sample width sets the box length along the
                                                // downward reading direction.
                                                var size = g.MeasureString(wordwrap.ToString(), font).ToSize();
                                                font.Dispose();
                                                g.Dispose();
                                                f1.Dispose();

                                                float valw = size.Width / 2;

                                                // The block runs down from the anchor, so its centre
                                                // is half the sample width below it.
                                                valw = yposition - valw;

                                                foreach (string data in TestString1)
                                                {

                                                    if (!string.IsNullOrWhiteSpace(data))
                                                    {
                                                        // Lines are centred on the box centre, moving left
                                                        // by one font size per line.
                                                        cb.ShowTextAligned(1, data, xposition - ln, valw, 270);
                                                    }
                                                    ln = ln + Convert.ToInt32(item.fontsize);
                                                    Y = Y + 0f;
                                                }
                                            }

                                            if (string.IsNullOrWhiteSpace(item.textAlign) || (Convert.ToInt16(item.textAlign) != 3 && (string.IsNullOrWhiteSpace(item.LabelAlign) || Convert.ToInt16(item.LabelAlign) != 1) && Convert.ToInt16(item.textAlign) != 1))
                                            {
                                                foreach (string data in TestString1)
                                                {

                                                    if (!string.IsNullOrWhiteSpace(data))
                                                    {

                                                        // Example: x = 300 and size 12 put the lines at 282,
                                                        // 270 and 258.
                                                        cb.ShowTextAligned((!string.IsNullOrWhiteSpace(item.textAlign)) ? (Convert.ToInt16(item.textAlign) != 3 ? Convert.ToInt16(item.textAlign) : 0) : 0, data, xposition - ln, yposition - Y, (item.orientation != "" ? Convert.ToSingle(item.orientation) : 0));
                                                    }
                                                    ln = ln + Convert.ToInt32(item.fontsize);
                                                    Y = Y + 0f;

                                                }
                                            }
                                        }
                                        else if (Convert.ToSingle(item.orientation) == 45)
                                        {
                                            ln = 0;
                                            Y = 0;
                                            // Example at 45 degrees: the third line starts at (x +
                                            // 14, y - 14).
                                            foreach (string data in TestString1)
                                            {

                                                if (!string.IsNullOrWhiteSpace(data))
                                                {
                                                    cb.ShowTextAligned((!string.IsNullOrWhiteSpace(item.textAlign)) ? (Convert.ToInt16(item.textAlign) != 3 ? Convert.ToInt16(item.textAlign) : 0) : 0, data, xposition + ln, yposition - Y, (item.orientation != "" ? Convert.ToSingle(item.orientation) : 0));
                                                }
                                                // At 45 degrees each line steps 7 units right and 7
                                                // units down.
                                                ln = ln + 7f;
                                                Y = Y + 7f;

                                            }
                                        }
                                        else if (Convert.ToSingle(item.orientation) == 360 || Convert.ToSingle(item.orientation) == 0)
                                        {
                                            // 0 and 360 degrees are treated alike: lines go down
                                            // one font size each.
                                            ln = 0;
                                            Y = 0;
                                            if (!string.IsNullOrWhiteSpace(item.textAlign))
                                            {
                                                if (Convert.ToInt16(item.textAlign) == 3)
                                                {
                                                    // Lines move down one font size each, all centred on
                                                    // the page width.
                                                    foreach (string data in TestString1)
                                                    {

                                                        if (!string.IsNullOrWhiteSpace(data))
                                                        {
                                                            // textAlign 3 centres every line on the middle of
                                                            // the page width.
                                                            cb.ShowTextAligned(1, data, templateheaderWidth / 2f, yposition - Y, 0);
                                                        }
                                                        ln = ln + 0;
                                                        Y = Y + Convert.ToInt32(item.fontsize);
                                                    }
                                                }
                                                else if (!string.IsNullOrWhiteSpace(item.LabelAlign) && Convert.ToInt16(item.LabelAlign) == 1)
                                                {

                                                    Form f1 = new Form();

                                                    System.Drawing.Graphics g = f1.CreateGraphics();
                                                    System.Drawing.Font font = new System.Drawing.Font("Arial", fontsize, System.Drawing.FontStyle.Bold);

                                                    // The sample is measured for centring on the page.
                                                    var size = g.MeasureString(wordwrap.ToString(), font).ToSize();
                                                    font.Dispose();
                                                    g.Dispose();
                                                    f1.Dispose();

                                                    float valw = size.Width / 2;

                                                    // Left-aligned text starting half the sample width
                                                    // left of centre. Example: a page width of 384 and a
                                                    // sample width of 100 start at x = 142.
                                                    float valWidth = templateheaderWidth / 2f - (valw);

                                                    foreach (string data in TestString1)
                                                    {

                                                        if (!string.IsNullOrWhiteSpace(data))
                                                        {
                                                            // Every line starts at the same computed x.
                                                            cb.ShowTextAligned(0, data, valWidth, yposition - Y, 0);
                                                        }
                                                        ln = ln + 0;
                                                        Y = Y + Convert.ToInt32(item.fontsize);
                                                    }
                                                }
                                            }

                                            if (!string.IsNullOrWhiteSpace(item.textAlign) && !string.IsNullOrWhiteSpace(item.LabelAlign) && Convert.ToInt16(item.LabelAlign) == 0 && Convert.ToInt16(item.textAlign) == 1)
                                            {
                                                Form f1 = new Form();

                                                System.Drawing.Graphics g = f1.CreateGraphics();
                                                System.Drawing.Font font = new System.Drawing.Font("Arial", fontsize, System.Drawing.FontStyle.Bold);

                                                var size = g.MeasureString(wordwrap.ToString(), font).ToSize();
                                                font.Dispose();
                                                g.Dispose();
                                                f1.Dispose();

                                                float valw = size.Width / 2;

                                                // Example: x = 40 and a sample width of 81, halved
                                                // to 40, centre the lines on x = 80.
                                                valw = xposition + valw;

                                                foreach (string data in TestString1)
                                                {

                                                    if (!string.IsNullOrWhiteSpace(data))
                                                    {
                                                        // Each line is centred on that point, moving down
                                                        // one font size per line.
                                                        cb.ShowTextAligned(1, data, valw, yposition - Y, 0);
                                                    }
                                                    ln = ln + 0;
                                                    Y = Y + Convert.ToInt32(item.fontsize);
                                                }
                                            }

                                            if (string.IsNullOrWhiteSpace(item.textAlign) || (Convert.ToInt16(item.textAlign) != 3 && (string.IsNullOrWhiteSpace(item.LabelAlign) || Convert.ToInt16(item.LabelAlign) != 1) && Convert.ToInt16(item.textAlign) != 1))
                                            {
                                                foreach (string data in TestString1)
                                                {

                                                    if (!string.IsNullOrWhiteSpace(data))
                                                    {

                                                        // Example at 0 degrees: y = 500 and size 10 give
                                                        // baselines at 500, 490 and 480.
                                                        cb.ShowTextAligned((!string.IsNullOrWhiteSpace(item.textAlign)) ? (Convert.ToInt16(item.textAlign) != 3 ? Convert.ToInt16(item.textAlign) : 0) : 0, data, xposition + ln, yposition - Y, (item.orientation != "" ? Convert.ToSingle(item.orientation) : 0));
                                                    }
                                                    ln = ln + 0;
                                                    Y = Y + Convert.ToInt32(item.fontsize);

                                                }
                                            }
                                        }

                                    }
                                    else if (IsMultiLineData && IsTextWrap != false && propVal != null && propVal.ToString().Contains("\n"))
                                    {
                                        // Multi-line data is broken at its own newlines rather
                                        // than wrapped by width. propVal is used here, so
                                        // delimited values are included.
                                        text = LineBreakByChar(Convert.ToString(propVal), "\n", fontsize);

                                        // LineBreakByChar receives the raw newline as its break
                                        // character, and its output is then split on CRLF like the
                                        // wrapped text.
                                        string[] TestString1 = text.Split(new string[] { "\r\n" }, StringSplitOptions.None);

                                        // orientation must be numeric, and unlisted angles draw
                                        // nothing, as in the wrapped layout.
                                        if (Convert.ToSingle(item.orientation) == 30)
                                        {
                                            ln = 0;
                                            Y = 0;
                                            foreach (string data in TestString1)
                                            {

                                                if (!string.IsNullOrWhiteSpace(data))
                                                {
                                                    cb.ShowTextAligned((!string.IsNullOrWhiteSpace(item.textAlign)) ? (Convert.ToInt16(item.textAlign) != 3 ? Convert.ToInt16(item.textAlign) : 0) : 0, data, xposition + ln, yposition - Y, (item.orientation != "" ? Convert.ToSingle(item.orientation) : 0));
                                                }
                                                ln = ln + 5f;
                                                Y = Y + 8f;

                                            }
                                        }
                                        else if (Convert.ToSingle(item.orientation) == 60)
                                        {
                                            ln = 0;
                                            Y = 0;
                                            foreach (string data in TestString1)
                                            {

                                                if (!string.IsNullOrWhiteSpace(data))
                                                {
                                                    cb.ShowTextAligned((!string.IsNullOrWhiteSpace(item.textAlign)) ? (Convert.ToInt16(item.textAlign) != 3 ? Convert.ToInt16(item.textAlign) : 0) : 0, data, xposition + ln, yposition - Y, (item.orientation != "" ? Convert.ToSingle(item.orientation) : 0));
                                                }
                                                ln = ln + 8f;
                                                Y = Y + 6f;

                                            }
                                        }
                                        else if (Convert.ToSingle(item.orientation) == 90)
                                        {
                                            // The first line sits one font size right of x, as in
                                            // the wrapped layout.
                                            ln = Convert.ToInt16(item.fontsize);
                                            Y = 0;
                                            // Page centring (textAlign 3) is not applied in this
                                            // layout; such text is drawn left-aligned. Only
                                            // textAlign 1 adjusts the position.
                                            if (!string.IsNullOrWhiteSpace(item.textAlign) && Convert.ToInt16(item.textAlign) == 1)
                                            {

                                                // frmgetsize measures the text. Its valH and valW
                                                // are read after the form has been shown and hidden,
                                                // and they must be whole numbers for
                                                // Convert.ToInt16. A quarter of the measured height
                                                // is added to the y position.
                                                frmgetsize fs = new frmgetsize(text, item.fontsize);
                                                // The form is shown and hidden at once, and only its
                                                // valH and valW are read afterwards.
                                                fs.Show();
                                                fs.Hide();
                                                // valH must be a whole number for Convert.ToInt16
                                                // below.
                                                string s = fs.valH;
                                                // yposition keeps this shift until the next element
                                                // recomputes it.
                                                yposition = yposition + (Convert.ToInt16(s) / 4f);
                                                // Because this runs inside the invoice-line loop,
                                                // each further line of the same element adds the
                                                // quarter-height shift again to the already shifted
                                                // yposition.
                                                fs.Close();
                                                Y = 0;
                                            }

                                            foreach (string data in TestString1)
                                            {

                                                if (!string.IsNullOrWhiteSpace(data))
                                                {
                                                    // textAlign 3 is passed as 0, so the text is drawn
                                                    // left-aligned.
                                                    cb.ShowTextAligned((!string.IsNullOrWhiteSpace(item.textAlign)) ? (Convert.ToInt16(item.textAlign) != 3 ? Convert.ToInt16(item.textAlign) : 0) : 0, data, xposition + ln, yposition - Y, (item.orientation != "" ? Convert.ToSingle(item.orientation) : 0));
                                                }
                                                ln = ln + Convert.ToInt32(item.fontsize);
                                                Y = Y + 0f;

                                            }
                                        }
                                        else if (Convert.ToSingle(item.orientation) == 180)
                                        {
                                            // Lines start 2 units left of x at 180 degrees.
                                            ln = -2;
                                            Y = 0;
                                            if (!string.IsNullOrWhiteSpace(item.textAlign) && Convert.ToInt16(item.textAlign) == 1)
                                            {

                                                frmgetsize fs = new frmgetsize(text, item.fontsize);
                                                fs.Show();
                                                fs.Hide();
                                                string s = fs.valW;

                                                // At 180 degrees x moves left by a quarter of the
                                                // measured height.
                                                xposition = xposition - (Convert.ToInt16(fs.valH) / 4f);
                                                // Y stays 0, so the shift applies only to x.
                                                Y = 0;
                                                fs.Close();
                                            }

                                            // Here every line is drawn in reversed order, whatever
                                            // the alignment.
                                            Array.Reverse(TestString1);
                                            foreach (string data in TestString1)
                                            {

                                                if (!string.IsNullOrWhiteSpace(data))
                                                {
                                                    // Each reversed line moves down one font size.
                                                    cb.ShowTextAligned((!string.IsNullOrWhiteSpace(item.textAlign)) ? (Convert.ToInt16(item.textAlign) != 3 ? Convert.ToInt16(item.textAlign) : 0) : 0, data, xposition + ln, yposition - Y, (item.orientation != "" ? Convert.ToSingle(item.orientation) : 0));
                                                }
                                                ln = ln + 0;
                                                Y = Y + Convert.ToInt32(item.fontsize);

                                            }
                                        }
                                        else if (Convert.ToSingle(item.orientation) == 270)
                                        {
                                            // Lines start 18 units left of x at 270 degrees.
                                            ln = 18;
                                            Y = 0;
                                            if (!string.IsNullOrWhiteSpace(item.textAlign) && Convert.ToInt16(item.textAlign) == 1)
                                            {
                                                ln = 18;
                                                frmgetsize fs = new frmgetsize(text, item.fontsize);
                                                fs.Show();
                                                fs.Hide();
                                                // valH must be a whole number.
                                                string s = fs.valH;
                                                // At 270 degrees y moves down by a quarter of the
                                                // measured height, and Y = 5 drops the first line 5
                                                // more units.
                                                yposition = yposition - (Convert.ToInt16(s) / 4f);
                                                fs.Close();
                                                Y = 5;
                                            }

                                            foreach (string data in TestString1)
                                            {

                                                if (!string.IsNullOrWhiteSpace(data))
                                                {
                                                    // Lines move left by one font size per line.
                                                    cb.ShowTextAligned((!string.IsNullOrWhiteSpace(item.textAlign)) ? (Convert.ToInt16(item.textAlign) != 3 ? Convert.ToInt16(item.textAlign) : 0) : 0, data, xposition - ln, yposition - Y, (item.orientation != "" ? Convert.ToSingle(item.orientation) : 0));
                                                }
                                                ln = ln + Convert.ToInt32(item.fontsize);
                                                Y = Y + 0f;

                                            }
                                        }
                                        else if (Convert.ToSingle(item.orientation) == 45)
                                        {
                                            // Each line steps 7 units right and 7 units down.
                                            ln = 0;
                                            Y = 0;
                                            foreach (string data in TestString1)
                                            {

                                                if (!string.IsNullOrWhiteSpace(data))
                                                {
                                                    cb.ShowTextAligned((!string.IsNullOrWhiteSpace(item.textAlign)) ? (Convert.ToInt16(item.textAlign) != 3 ? Convert.ToInt16(item.textAlign) : 0) : 0, data, xposition + ln, yposition - Y, (item.orientation != "" ? Convert.ToSingle(item.orientation) : 0));
                                                }
                                                ln = ln + 7f;
                                                Y = Y + 7f;

                                            }
                                        }
                                        else if (Convert.ToSingle(item.orientation) == 360 || Convert.ToSingle(item.orientation) == 0)
                                        {
                                            // 0 and 360 degrees are treated alike.
                                            ln = 0;
                                            Y = 0;
                                            if (!string.IsNullOrWhiteSpace(item.textAlign) && Convert.ToInt16(item.textAlign) == 1)
                                            {

                                                // Measured only for the textAlign 1 shift.
                                                frmgetsize fs = new frmgetsize(text, item.fontsize);
                                                fs.Show();
                                                fs.Hide();
                                                string s = fs.valW;

                                                // At 0 degrees x moves right by the measured height
                                                // divided by 3.5, and Y = -3 raises the first line
                                                // by 3 units.
                                                xposition = xposition + (Convert.ToInt16(fs.valH) / 3.5f);
                                                Y = -3;
                                                fs.Close();
                                            }

                                            foreach (string data in TestString1)
                                            {

                                                if (!string.IsNullOrWhiteSpace(data))
                                                {
                                                    // Lines move down one font size each.
                                                    cb.ShowTextAligned((!string.IsNullOrWhiteSpace(item.textAlign)) ? (Convert.ToInt16(item.textAlign) != 3 ? Convert.ToInt16(item.textAlign) : 0) : 0, data, xposition + ln, yposition - Y, (item.orientation != "" ? Convert.ToSingle(item.orientation) : 0));
                                                }
                                                ln = ln + 0;
                                                Y = Y + Convert.ToInt32(item.fontsize);

                                            }
                                        }
                                        
                                    }
                                    else if (!string.IsNullOrWhiteSpace(item.orientation) && Convert.ToInt32(item.orientation) > 0 && result != null)
                                    {
                                        // Rotated text with no wrap width above zero. It uses the
                                        // same per-angle placement as the wrapped layout, with the
                                        // wrap width as given.
                                        string wordwrap = string.Empty;
                                        // The branch test needs orientation to be a whole number,
                                        // so "45.0" makes Convert.ToInt32 throw and ends the run.
                                        // A null wordwrap converts to 0 and is passed on as the
                                        // width.
                                        wordwrap = WordWrap(item.testdata.ToString(), Convert.ToInt32(item.wordwrap), fontsize);


                                        // The real value is wrapped with the same width as the
                                        // sample.
                                        text = WordWrap(result.ToString(), Convert.ToInt32(item.wordwrap), fontsize);
                                        string[] TestString1 = text.Split(new string[] { "\r\n" }, StringSplitOptions.None);

                                        // The same per-angle placement as the wrapped layout.
                                        if (Convert.ToSingle(item.orientation) == 30)
                                        {
                                            ln = 0;
                                            Y = 0;
                                            foreach (string data in TestString1)
                                            {

                                                if (!string.IsNullOrWhiteSpace(data))
                                                {
                                                    cb.ShowTextAligned((!string.IsNullOrWhiteSpace(item.textAlign)) ? (Convert.ToInt16(item.textAlign) != 3 ? Convert.ToInt16(item.textAlign) : 0) : 0, data, xposition + ln, yposition - Y, (item.orientation != "" ? Convert.ToSingle(item.orientation) : 0));
                                                }
                                                ln = ln + 5f;
                                                Y = Y + 8f;

                                            }
                                        }
                                        else if (Convert.ToSingle(item.orientation) == 60)
                                        {
                                            // Each line steps 8 units right and 6 units down.
                                            ln = 0;
                                            Y = 0;
                                            foreach (string data in TestString1)
                                            {

                                                if (!string.IsNullOrWhiteSpace(data))
                                                {
                                                    cb.ShowTextAligned((!string.IsNullOrWhiteSpace(item.textAlign)) ? (Convert.ToInt16(item.textAlign) != 3 ? Convert.ToInt16(item.textAlign) : 0) : 0, data, xposition + ln, yposition - Y, (item.orientation != "" ? Convert.ToSingle(item.orientation) : 0));
                                                }
                                                ln = ln + 8f;
                                                Y = Y + 6f;

                                            }
                                        }
                                        else if (Convert.ToSingle(item.orientation) == 90)
                                        {
                                            // The first line sits one font size right of x.
                                            ln = Convert.ToInt16(item.fontsize);
                                            Y = 0;
                                            if (!string.IsNullOrWhiteSpace(item.textAlign))
                                            {
                                                if (Convert.ToInt16(item.textAlign) == 3)
                                                {
                                                    foreach (string data in TestString1)
                                                    {

                                                        if (!string.IsNullOrWhiteSpace(data))
                                                        {
                                                            // Every line is centred on the middle of the page
                                                            // height.
                                                            cb.ShowTextAligned(1, data, xposition + ln, templateheaderHeight / 2f, 90);
                                                        }
                                                        ln = ln + Convert.ToInt32(item.fontsize);
                                                        Y = Y + 0f;
                                                    }
                                                }
                                                else if (!string.IsNullOrWhiteSpace(item.LabelAlign) && Convert.ToInt16(item.LabelAlign) == 1)
                                                {
                                                    Form f1 = new Form();

                                                    System.Drawing.Graphics g = f1.CreateGraphics();
                                                    System.Drawing.Font font = new System.Drawing.Font("Arial", fontsize, System.Drawing.FontStyle.Bold);

                                                    var size = g.MeasureString(wordwrap.ToString(), font).ToSize();
                                                    font.Dispose();
                                                    g.Dispose();
                                                    f1.Dispose();

                                                    float valw = size.Width / 2;

                                                    // Example: a page height of 576 and a sample width
                                                    // of 101, halved to 50, start the text at y = 238.
                                                    valw = templateheaderHeight / 2f - valw;

                                                    foreach (string data in TestString1)
                                                    {

                                                        if (!string.IsNullOrWhiteSpace(data))
                                                        {
                                                            cb.ShowTextAligned(0, data, xposition + ln, valw, 90);
                                                        }
                                                        ln = ln + Convert.ToInt32(item.fontsize);
                                                        Y = Y + 0f;
                                                    }
                                                }
                                            }

                                            if (!string.IsNullOrWhiteSpace(item.textAlign) && !string.IsNullOrWhiteSpace(item.LabelAlign) && Convert.ToInt16(item.LabelAlign) == 0 && Convert.ToInt16(item.textAlign) == 1)
                                            {
                                                Form f1 = new Form();

                                                System.Drawing.Graphics g = f1.CreateGraphics();
                                                System.Drawing.Font font = new System.Drawing.Font("Arial", fontsize, System.Drawing.FontStyle.Bold);

                                                var size = g.MeasureString(wordwrap.ToString(), font).ToSize();
                                                font.Dispose();
                                                g.Dispose();
                                                f1.Dispose();

                                                float valw = size.Width / 2;

                                                // The block centre is half the sample width above
                                                // the anchor.
                                                valw = yposition + valw;

                                                foreach (string data in TestString1)
                                                {

                                                    if (!string.IsNullOrWhiteSpace(data))
                                                    {
                                                        cb.ShowTextAligned(1, data, xposition + ln, valw, 90);
                                                    }
                                                    ln = ln + Convert.ToInt32(item.fontsize);
                                                    Y = Y + 0f;
                                                }
                                            }

                                            if (string.IsNullOrWhiteSpace(item.textAlign) || (Convert.ToInt16(item.textAlign) != 3 && (string.IsNullOrWhiteSpace(item.LabelAlign) || Convert.ToInt16(item.LabelAlign) != 1) && Convert.ToInt16(item.textAlign) != 1))
                                            {
                                                foreach (string data in TestString1)
                                                {

                                                    if (!string.IsNullOrWhiteSpace(data))
                                                    {

                                                        // With Y at 0, every line starts at the template y.
                                                        cb.ShowTextAligned((!string.IsNullOrWhiteSpace(item.textAlign)) ? (Convert.ToInt16(item.textAlign) != 3 ? Convert.ToInt16(item.textAlign) : 0) : 0, data, xposition + ln, yposition + Y, (item.orientation != "" ? Convert.ToSingle(item.orientation) : 0));
                                                    }
                                                    ln = ln + Convert.ToInt32(item.fontsize);
                                                    Y = Y + 0f;

                                                }
                                            }

                                        }
                                        else if (Convert.ToSingle(item.orientation) == 180)
                                        {
                                            // Same as the wrapped layout at 180 degrees, including
                                            // the reversal that only the last two paths see.
                                            ln = -2;
                                            Y = 0;
                                            if (!string.IsNullOrWhiteSpace(item.textAlign))
                                            {
                                                if (Convert.ToInt16(item.textAlign) == 3)
                                                {
                                                    foreach (string data in TestString1)
                                                    {

                                                        if (!string.IsNullOrWhiteSpace(data))
                                                        {
                                                            // Each upside-down line is centred on the page
                                                            // width, moving down one font size per line.
                                                            cb.ShowTextAligned(1, data, templateheaderWidth / 2f, yposition - Y, 180);
                                                        }
                                                        ln = ln + 0;
                                                        Y = Y + Convert.ToInt32(item.fontsize);
                                                    }
                                                }
                                                else if (!string.IsNullOrWhiteSpace(item.LabelAlign) && Convert.ToInt16(item.LabelAlign) == 1)
                                                {

                                                    Form f1 = new Form();

                                                    System.Drawing.Graphics g = f1.CreateGraphics();
                                                    System.Drawing.Font font = new System.Drawing.Font("Arial", fontsize, System.Drawing.FontStyle.Bold);

                                                    var size = g.MeasureString(wordwrap.ToString(), font).ToSize();
                                                    font.Dispose();
                                                    g.Dispose();
                                                    f1.Dispose();

                                                    float valw = size.Width / 2;

                                                    // Example: a page width of 384 and a sample width of
                                                    // 101, halved to 50, start the text at x = 242.
                                                    valw = templateheaderWidth / 2f + valw;

                                                    foreach (string data in TestString1)
                                                    {

                                                        if (!string.IsNullOrWhiteSpace(data))
                                                        {
                                                            cb.ShowTextAligned(0, data, valw, yposition - Y, 180);
                                                        }
                                                        ln = ln + 0;
                                                        Y = Y + Convert.ToInt32(item.fontsize);
                                                    }
                                                }

                                            }

                                            Array.Reverse(TestString1);

                                            if (!string.IsNullOrWhiteSpace(item.textAlign) && !string.IsNullOrWhiteSpace(item.LabelAlign) && Convert.ToInt16(item.LabelAlign) == 0 && Convert.ToInt16(item.textAlign) == 1)
                                            {
                                                Form f1 = new Form();

                                                System.Drawing.Graphics g = f1.CreateGraphics();
                                                System.Drawing.Font font = new System.Drawing.Font("Arial", fontsize, System.Drawing.FontStyle.Bold);

                                                var size = g.MeasureString(wordwrap.ToString(), font).ToSize();
                                                font.Dispose();
                                                g.Dispose();
                                                f1.Dispose();

                                                float valw = size.Width / 2;

                                                // The block centre is half the sample width left of
                                                // the anchor.
                                                valw = xposition - valw;

                                                foreach (string data in TestString1)
                                                {

                                                    if (!string.IsNullOrWhiteSpace(data))
                                                    {
                                                        cb.ShowTextAligned(1, data, valw, yposition - Y, 180);
                                                    }
                                                    ln = ln + 0;
                                                    Y = Y + Convert.ToInt32(item.fontsize);
                                                }
                                            }

                                            if (string.IsNullOrWhiteSpace(item.textAlign) || (Convert.ToInt16(item.textAlign) != 3 && (string.IsNullOrWhiteSpace(item.LabelAlign) || Convert.ToInt16(item.LabelAlign) != 1) && Convert.ToInt16(item.textAlign) != 1))
                                            {
                                                foreach (string data in TestString1)
                                                {

                                                    if (!string.IsNullOrWhiteSpace(data))
                                                    {

                                                        // The default path draws the reversed lines downward
                                                        // from the template y.
                                                        cb.ShowTextAligned((!string.IsNullOrWhiteSpace(item.textAlign)) ? (Convert.ToInt16(item.textAlign) != 3 ? Convert.ToInt16(item.textAlign) : 0) : 0, data, xposition + ln, yposition - Y, (item.orientation != "" ? Convert.ToSingle(item.orientation) : 0));
                                                    }
                                                    ln = ln + 0;
                                                    Y = Y + Convert.ToInt32(item.fontsize);

                                                }
                                            }
                                        }
                                        else if (Convert.ToSingle(item.orientation) == 270)
                                        {
                                            // Same as the wrapped layout at 270 degrees, starting
                                            // 18 units left of x.
                                            ln = 18;
                                            Y = 0;
                                            if (!string.IsNullOrWhiteSpace(item.textAlign))
                                            {
                                                if (Convert.ToInt16(item.textAlign) == 3)
                                                {
                                                    foreach (string data in TestString1)
                                                    {

                                                        if (!string.IsNullOrWhiteSpace(data))
                                                        {
                                                            // Every line is centred on the middle of the page
                                                            // height.
                                                            cb.ShowTextAligned(1, data, xposition - ln, templateheaderHeight / 2f, 270);
                                                        }
                                                        ln = ln + Convert.ToInt32(item.fontsize);
                                                        Y = Y + 0f;
                                                    }
                                                }
                                                else if (!string.IsNullOrWhiteSpace(item.LabelAlign) && Convert.ToInt16(item.LabelAlign) == 1)
                                                {
                                                    Form f1 = new Form();

                                                    System.Drawing.Graphics g = f1.CreateGraphics();
                                                    System.Drawing.Font font = new System.Drawing.Font("Arial", fontsize, System.Drawing.FontStyle.Bold);

                                                    var size = g.MeasureString(wordwrap.ToString(), font).ToSize();
                                                    font.Dispose();
                                                    g.Dispose();
                                                    f1.Dispose();

                                                    float valw = size.Width / 2;

                                                    // Example: a page height of 576 and a sample width
                                                    // of 60 start the downward text at y = 318.
                                                    valw = templateheaderHeight / 2f + valw;

                                                    foreach (string data in TestString1)
                                                    {

                                                        if (!string.IsNullOrWhiteSpace(data))
                                                        {
                                                            cb.ShowTextAligned(0, data, xposition - ln, valw, 270);
                                                        }
                                                        ln = ln + Convert.ToInt32(item.fontsize);
                                                        Y = Y + 0f;
                                                    }
                                                }

                                            }

                                            if (!string.IsNullOrWhiteSpace(item.textAlign) && !string.IsNullOrWhiteSpace(item.LabelAlign) && Convert.ToInt16(item.LabelAlign) == 0 && Convert.ToInt16(item.textAlign) == 1)
                                            {
                                                Form f1 = new Form();

                                                System.Drawing.Graphics g = f1.CreateGraphics();
                                                System.Drawing.Font font = new System.Drawing.Font("Arial", fontsize, System.Drawing.FontStyle.Bold);

                                                var size = g.MeasureString(wordwrap.ToString(), font).ToSize();
                                                font.Dispose();
                                                g.Dispose();
                                                f1.Dispose();

                                                float valw = size.Width / 2;

                                                // The block centre is half the sample width below
                                                // the anchor.
                                                valw = yposition - valw;

                                                foreach (string data in TestString1)
                                                {

                                                    if (!string.IsNullOrWhiteSpace(data))
                                                    {
                                                        cb.ShowTextAligned(1, data, xposition - ln, valw, 270);
                                                    }
                                                    ln = ln + Convert.ToInt32(item.fontsize);
                                                    Y = Y + 0f;
                                                }
                                            }

                                            if (string.IsNullOrWhiteSpace(item.textAlign) || (Convert.ToInt16(item.textAlign) != 3 && (string.IsNullOrWhiteSpace(item.LabelAlign) || Convert.ToInt16(item.LabelAlign) != 1) && Convert.ToInt16(item.textAlign) != 1))
                                            {
                                                foreach (string data in TestString1)
                                                {

                                                    if (!string.IsNullOrWhiteSpace(data))
                                                    {

                                                        // Lines move left from x - 18 by one font size each.
                                                        cb.ShowTextAligned((!string.IsNullOrWhiteSpace(item.textAlign)) ? (Convert.ToInt16(item.textAlign) != 3 ? Convert.ToInt16(item.textAlign) : 0) : 0, data, xposition - ln, yposition - Y, (item.orientation != "" ? Convert.ToSingle(item.orientation) : 0));
                                                    }
                                                    ln = ln + Convert.ToInt32(item.fontsize);
                                                    Y = Y + 0f;

                                                }
                                            }
                                        }
                                        else if (Convert.ToSingle(item.orientation) == 45)
                                        {
                                            // Each line steps 7 units right and 7 units down.
                                            ln = 0;
                                            Y = 0;
                                            foreach (string data in TestString1)
                                            {

                                                if (!string.IsNullOrWhiteSpace(data))
                                                {
                                                    cb.ShowTextAligned((!string.IsNullOrWhiteSpace(item.textAlign)) ? (Convert.ToInt16(item.textAlign) != 3 ? Convert.ToInt16(item.textAlign) : 0) : 0, data, xposition + ln, yposition - Y, (item.orientation != "" ? Convert.ToSingle(item.orientation) : 0));
                                                }
                                                ln = ln + 7f;
                                                Y = Y + 7f;

                                            }
                                        }
                                        else if (Convert.ToSingle(item.orientation) == 360 || Convert.ToSingle(item.orientation) == 0)
                                        {
                                            // This branch needs an orientation above 0, so only
                                            // 360 reaches this case.
                                            ln = 0;
                                            Y = 0;
                                            if (!string.IsNullOrWhiteSpace(item.textAlign))
                                            {
                                                if (Convert.ToInt16(item.textAlign) == 3)
                                                {
                                                    foreach (string data in TestString1)
                                                    {

                                                        if (!string.IsNullOrWhiteSpace(data))
                                                        {
                                                            // Every line is centred on the middle of the page
                                                            // width.
                                                            cb.ShowTextAligned(1, data, templateheaderWidth / 2f, yposition - Y, 0);
                                                        }
                                                        ln = ln + 0;
                                                        Y = Y + Convert.ToInt32(item.fontsize);
                                                    }
                                                }
                                                else if (!string.IsNullOrWhiteSpace(item.LabelAlign) && Convert.ToInt16(item.LabelAlign) == 1)
                                                {

                                                    Form f1 = new Form();

                                                    System.Drawing.Graphics g = f1.CreateGraphics();
                                                    System.Drawing.Font font = new System.Drawing.Font("Arial", fontsize, System.Drawing.FontStyle.Bold);

                                                    var size = g.MeasureString(wordwrap.ToString(), font).ToSize();
                                                    font.Dispose();
                                                    g.Dispose();
                                                    f1.Dispose();

                                                    float valw = size.Width / 2;

                                                    // Example: a page width of 384 and a sample width of
                                                    // 100 start each line at x = 142.
                                                    float valWidth = templateheaderWidth / 2f - (valw);

                                                    foreach (string data in TestString1)
                                                    {

                                                        if (!string.IsNullOrWhiteSpace(data))
                                                        {
                                                            cb.ShowTextAligned(0, data, valWidth, yposition - Y, 0);
                                                        }
                                                        ln = ln + 0;
                                                        Y = Y + Convert.ToInt32(item.fontsize);
                                                    }
                                                }
                                            }

                                            if (!string.IsNullOrWhiteSpace(item.textAlign) && !string.IsNullOrWhiteSpace(item.LabelAlign) && Convert.ToInt16(item.LabelAlign) == 0 && Convert.ToInt16(item.textAlign) == 1)
                                            {
                                                Form f1 = new Form();

                                                System.Drawing.Graphics g = f1.CreateGraphics();
                                                System.Drawing.Font font = new System.Drawing.Font("Arial", fontsize, System.Drawing.FontStyle.Bold);

                                                var size = g.MeasureString(wordwrap.ToString(), font).ToSize();
                                                font.Dispose();
                                                g.Dispose();
                                                f1.Dispose();

                                                float valw = size.Width / 2;

                                                // The box centre is half the sample width right of
                                                // x.
                                                valw = xposition + valw;

                                                foreach (string data in TestString1)
                                                {

                                                    if (!string.IsNullOrWhiteSpace(data))
                                                    {
                                                        cb.ShowTextAligned(1, data, valw, yposition - Y, 0);
                                                    }
                                                    ln = ln + 0;
                                                    Y = Y + Convert.ToInt32(item.fontsize);
                                                }
                                            }

                                            if (string.IsNullOrWhiteSpace(item.textAlign) || (Convert.ToInt16(item.textAlign) != 3 && (string.IsNullOrWhiteSpace(item.LabelAlign) || Convert.ToInt16(item.LabelAlign) != 1) && Convert.ToInt16(item.textAlign) != 1))
                                            {
                                                foreach (string data in TestString1)
                                                {

                                                    if (!string.IsNullOrWhiteSpace(data))
                                                    {

                                                        // Lines move down one font size each.
                                                        cb.ShowTextAligned((!string.IsNullOrWhiteSpace(item.textAlign)) ? (Convert.ToInt16(item.textAlign) != 3 ? Convert.ToInt16(item.textAlign) : 0) : 0, data, xposition + ln, yposition - Y, (item.orientation != "" ? Convert.ToSingle(item.orientation) : 0));
                                                    }
                                                    ln = ln + 0;
                                                    Y = Y + Convert.ToInt32(item.fontsize);

                                                }
                                            }
                                        }

                                    }
                                    else if (!string.IsNullOrWhiteSpace(item.linebreak) || !string.IsNullOrWhiteSpace(item.orientation) && Convert.ToInt32(item.orientation) > 0 && result != null)
                                    {
                                        // && binds tighter than ||, so this branch runs when a
                                        // break character is set, or when the text is rotated and
                                        // result is not null. Rotated text with a result is
                                        // already taken by the branch above, so in practice this
                                        // branch serves break characters. All whitespace, spaces
                                        // and newlines included, is removed before breaking.
                                        // Example: "AB 12;CD" with ";" becomes "AB12;CD" first.
                                        text = LineBreakByChar(System.Text.RegularExpressions.Regex.Replace(Convert.ToString(result), @"\s", ""), Convert.ToString(item.linebreak), fontsize);

                                        // The text is split on CRLF, as in the other layouts.
                                        string[] TestString1 = text.Split(new string[] { "\r\n" }, StringSplitOptions.None);

                                        // Same per-angle placement and textAlign 1 adjustments as
                                        // the multi-line layout.
                                        if (Convert.ToSingle(item.orientation) == 30)
                                        {
                                            // orientation must be numeric, because a blank string
                                            // here throws and ends the run, even though the break
                                            // character is set.
                                            ln = 0;
                                            Y = 0;
                                            foreach (string data in TestString1)
                                            {

                                                if (!string.IsNullOrWhiteSpace(data))
                                                {
                                                    cb.ShowTextAligned((!string.IsNullOrWhiteSpace(item.textAlign)) ? (Convert.ToInt16(item.textAlign) != 3 ? Convert.ToInt16(item.textAlign) : 0) : 0, data, xposition + ln, yposition - Y, (item.orientation != "" ? Convert.ToSingle(item.orientation) : 0));
                                                }
                                                ln = ln + 5f;
                                                Y = Y + 8f;

                                            }
                                        }
                                        else if (Convert.ToSingle(item.orientation) == 60)
                                        {
                                            ln = 0;
                                            Y = 0;
                                            foreach (string data in TestString1)
                                            {

                                                if (!string.IsNullOrWhiteSpace(data))
                                                {
                                                    cb.ShowTextAligned((!string.IsNullOrWhiteSpace(item.textAlign)) ? (Convert.ToInt16(item.textAlign) != 3 ? Convert.ToInt16(item.textAlign) : 0) : 0, data, xposition + ln, yposition - Y, (item.orientation != "" ? Convert.ToSingle(item.orientation) : 0));
                                                }
                                                ln = ln + 8f;
                                                Y = Y + 6f;

                                            }
                                        }
                                        else if (Convert.ToSingle(item.orientation) == 90)
                                        {
                                            // The first line sits one font size right of x.
                                            ln = Convert.ToInt16(item.fontsize);
                                            Y = 0;
                                            if (!string.IsNullOrWhiteSpace(item.textAlign) && Convert.ToInt16(item.textAlign) == 1)
                                            {

                                                frmgetsize fs = new frmgetsize(text, item.fontsize);
                                                fs.Show();
                                                fs.Hide();
                                                string s = fs.valH;
                                                // This shift accumulates over the invoice lines of
                                                // the element, as in the multi-line layout.
                                                yposition = yposition + (Convert.ToInt16(s) / 4f);
                                                fs.Close();
                                                Y = 0;
                                            }

                                            foreach (string data in TestString1)
                                            {

                                                if (!string.IsNullOrWhiteSpace(data))
                                                {
                                                    cb.ShowTextAligned((!string.IsNullOrWhiteSpace(item.textAlign)) ? (Convert.ToInt16(item.textAlign) != 3 ? Convert.ToInt16(item.textAlign) : 0) : 0, data, xposition + ln, yposition - Y, (item.orientation != "" ? Convert.ToSingle(item.orientation) : 0));
                                                }
                                                ln = ln + Convert.ToInt32(item.fontsize);
                                                Y = Y + 0f;

                                            }
                                        }
                                        else if (Convert.ToSingle(item.orientation) == 180)
                                        {
                                            // Lines start 2 units left of x.
                                            ln = -2;
                                            Y = 0;
                                            if (!string.IsNullOrWhiteSpace(item.textAlign) && Convert.ToInt16(item.textAlign) == 1)
                                            {

                                                frmgetsize fs = new frmgetsize(text, item.fontsize);
                                                fs.Show();
                                                fs.Hide();
                                                string s = fs.valW;

                                                // x moves left by a quarter of the measured height.
                                                xposition = xposition - (Convert.ToInt16(fs.valH) / 4f);
                                                Y = 0;
                                                fs.Close();
                                            }

                                            // Lines are reversed for every alignment here, as in
                                            // the multi-line layout.
                                            Array.Reverse(TestString1);
                                            foreach (string data in TestString1)
                                            {

                                                if (!string.IsNullOrWhiteSpace(data))
                                                {
                                                    cb.ShowTextAligned((!string.IsNullOrWhiteSpace(item.textAlign)) ? (Convert.ToInt16(item.textAlign) != 3 ? Convert.ToInt16(item.textAlign) : 0) : 0, data, xposition + ln, yposition - Y, (item.orientation != "" ? Convert.ToSingle(item.orientation) : 0));
                                                }
                                                ln = ln + 0;
                                                Y = Y + Convert.ToInt32(item.fontsize);

                                            }
                                        }
                                        else if (Convert.ToSingle(item.orientation) == 270)
                                        {
                                            // Lines start 18 units left of x.
                                            ln = 18;
                                            Y = 0;
                                            if (!string.IsNullOrWhiteSpace(item.textAlign) && Convert.ToInt16(item.textAlign) == 1)
                                            {
                                                ln = 18;
                                                frmgetsize fs = new frmgetsize(text, item.fontsize);
                                                fs.Show();
                                                fs.Hide();
                                                string s = fs.valH;
                                                // y moves down by a quarter of the measured height.
                                                yposition = yposition - (Convert.ToInt16(s) / 4f);
                                                fs.Close();
                                                Y = 5;
                                            }

                                            foreach (string data in TestString1)
                                            {

                                                if (!string.IsNullOrWhiteSpace(data))
                                                {
                                                    cb.ShowTextAligned((!string.IsNullOrWhiteSpace(item.textAlign)) ? (Convert.ToInt16(item.textAlign) != 3 ? Convert.ToInt16(item.textAlign) : 0) : 0, data, xposition - ln, yposition - Y, (item.orientation != "" ? Convert.ToSingle(item.orientation) : 0));
                                                }
                                                ln = ln + Convert.ToInt32(item.fontsize);
                                                Y = Y + 0f;

                                            }
                                        }
                                        else if (Convert.ToSingle(item.orientation) == 45)
                                        {
                                            // Each line steps 7 units right and 7 units down.
                                            ln = 0;
                                            Y = 0;
                                            foreach (string data in TestString1)
                                            {

                                                if (!string.IsNullOrWhiteSpace(data))
                                                {
                                                    cb.ShowTextAligned((!string.IsNullOrWhiteSpace(item.textAlign)) ? (Convert.ToInt16(item.textAlign) != 3 ? Convert.ToInt16(item.textAlign) : 0) : 0, data, xposition + ln, yposition - Y, (item.orientation != "" ? Convert.ToSingle(item.orientation) : 0));
                                                }
                                                ln = ln + 7f;
                                                Y = Y + 7f;

                                            }
                                        }
                                        else if (Convert.ToSingle(item.orientation) == 360 || Convert.ToSingle(item.orientation) == 0)
                                        {
                                            // Lines move down one font size each.
                                            ln = 0;
                                            Y = 0;
                                            if (!string.IsNullOrWhiteSpace(item.textAlign) && Convert.ToInt16(item.textAlign) == 1)
                                            {

                                                frmgetsize fs = new frmgetsize(text, item.fontsize);
                                                fs.Show();
                                                fs.Hide();
                                                string s = fs.valW;

                                                // Example: a measured height of 14 moves x right by
                                                // 4.
                                                xposition = xposition + (Convert.ToInt16(fs.valH) / 3.5f);
                                                Y = -3;
                                                fs.Close();
                                            }

                                            foreach (string data in TestString1)
                                            {

                                                if (!string.IsNullOrWhiteSpace(data))
                                                {
                                                    // textAlign 3 is passed as 0.
                                                    cb.ShowTextAligned((!string.IsNullOrWhiteSpace(item.textAlign)) ? (Convert.ToInt16(item.textAlign) != 3 ? Convert.ToInt16(item.textAlign) : 0) : 0, data, xposition + ln, yposition - Y, (item.orientation != "" ? Convert.ToSingle(item.orientation) : 0));
                                                }
                                                ln = ln + 0;
                                                Y = Y + Convert.ToInt32(item.fontsize);

                                            }
                                        }
                                    }
                                    else
                                    {
                                        // In the plain layout a blank textAlign falls through to
                                        // the default drawing below.
                                        if (!string.IsNullOrWhiteSpace(item.textAlign))
                                        {
                                            // One plain line. textAlign 3 centres it on the page
                                            // width at the template y, without rotation.
                                            if (Convert.ToInt16(item.textAlign) == 3)
                                            {
                                                // propVal holds either the single value or the
                                                // joined delimited value.
                                                cb.ShowTextAligned(1, (propVal).ToString(), templateheaderWidth / 2f, yposition, 0);
                                            }
                                            else if (!string.IsNullOrWhiteSpace(item.LabelAlign) && Convert.ToInt16(item.LabelAlign) == 1)
                                            {
                                                // The sample text is measured for page centring.
                                                Form f1 = new Form();

                                                System.Drawing.Graphics g = f1.CreateGraphics();
                                                System.Drawing.Font font = new System.Drawing.Font("Arial", fontsize, System.Drawing.FontStyle.Bold);

                                                // Centring measures the template's sample text, not
                                                // the value that is printed.
                                                var size = g.MeasureString(item.testdata.ToString(), font).ToSize();
                                                font.Dispose();
                                                g.Dispose();
                                                f1.Dispose();

                                                float valw = size.Width / 2;

                                                // Example: a page width of 384 and a sample width of
                                                // 100 start the value at x = 142.
                                                float valWidth = templateheaderWidth / 2f - (valw);
                                                // The value is drawn left-aligned from that start,
                                                // without rotation.
                                                cb.ShowTextAligned(0, (propVal).ToString(), valWidth, yposition, 0);
                                            }

                                        }

                                        // Same centred-in-a-box rule as the wrapped layouts: a box
                                        // as wide as the sample starts at x, and the value is
                                        // centred in it.
                                        if (!string.IsNullOrWhiteSpace(item.textAlign) && (string.IsNullOrWhiteSpace(item.LabelAlign) || Convert.ToInt16(item.LabelAlign) == 0) && Convert.ToInt16(item.textAlign) == 1)
                                        {
                                            // The sample is measured for the box.
                                            Form f1 = new Form();

                                            System.Drawing.Graphics g = f1.CreateGraphics();
                                            System.Drawing.Font font = new System.Drawing.Font("Arial", fontsize, System.Drawing.FontStyle.Bold);

                                            var size = g.MeasureString(item.testdata.ToString(), font).ToSize();
                                            font.Dispose();
                                            g.Dispose();
                                            f1.Dispose();

                                            float valw = size.Width / 2;

                                            // Example: x = 40 and a sample width of 61, halved to
                                            // 30 by integer division, centre the value on x = 70.
                                            valw = xposition + valw;
                                            // The value is drawn centred on that point, without
                                            // rotation.
                                            cb.ShowTextAligned(1, (propVal).ToString(), valw, yposition, 0);
                                        }

                                        // Default: drawn at the template position with its own
                                        // alignment and rotation.
                                        if (string.IsNullOrWhiteSpace(item.textAlign) || (Convert.ToInt16(item.textAlign) != 3 && (string.IsNullOrWhiteSpace(item.LabelAlign) || Convert.ToInt16(item.LabelAlign) != 1) && Convert.ToInt16(item.textAlign) != 1))
                                            cb.ShowTextAligned((!string.IsNullOrWhiteSpace(item.textAlign)) ? (Convert.ToInt16(item.textAlign) != 3 ? Convert.ToInt16(item.textAlign) : 0) : 0, (propVal).ToString(), xposition, yposition, (item.orientation != "" ? Convert.ToSingle(item.orientation) : 0));

                                    }
                                    // j advances after the layout, so the next invoice line
                                    // resolves every token afresh, including stamps and the
                                    // Static1 counter.
                                    j = j + 1;

                                }
                                // Closes the text block opened for this element, after all invoice
                                // lines have been drawn.
                                cb.EndText();

                            }
                        }
                        // A new page is started only between copies, so the last copy leaves no
                        // blank page.
                        if (count < InvoiceQuantity)
                        {
                            document.NewPage();
                        }
                        // count moves to the next copy number.
                        count++;
                        // itemincrement moves to the next serial index.
                        itemincrement++;
                    }
                }

                // Closing the document writes out the complete PDF. It must happen before the file
                // is handed on below.
                document.Close();
                // After both closes the PDF file is complete and released.
                writer.Close();

                //If there is no reocrds in created template, zpl/cpcl/image object won't call.
                if (objtemplatedetailslist.Count > 0)
                {
                    // These recompute the same page size as above from the unchanged header
                    // strings.
                    templateheaderWidth = Convert.ToSingle(templateheaderwidth) * 96;
                    templateheaderHeight = Convert.ToSingle(templateheaderheight) * 96;
                    // Passes on the finished PDF by template name, with the page size in the same
                    // 96-per-inch units and the target printer.
                    ConvertPdfToPrintMultipleImageCopies(Templatename, templateheaderWidth, templateheaderHeight, printerName, "");
                }
            }
            catch (Exception)
            {
                // Rethrowing with throw alone keeps the original stack trace.
                throw;
            }
            // The result is empty on success; a failure reaches the caller.
            return string.Empty;
        }
    }
 }
