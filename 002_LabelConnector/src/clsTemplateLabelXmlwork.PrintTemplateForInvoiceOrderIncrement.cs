using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using System.IO;
using System.Windows.Forms;
using System.Xml.XPath;
using System.Drawing.Printing;
using System.Text.RegularExpressions;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.Drawing;
using ZXing.QrCode;
using ZXing.QrCode.Internal;
using ZXing;
using ZXing.Rendering;
using System.Management;
using System.Reflection;
using NReco;
using ALLALIO;
using Font = System.Drawing.Font;
using Image = iTextSharp.text.Image;
using Rectangle = iTextSharp.text.Rectangle;

/// <summary>
/// These code methods work with the print template xml
/// Assigning values from the database,Assigning font,xposition,yposition etc
/// </summary>
namespace LabelConnector
{
    public partial class clsTemplateLabelXmlwork
    {
        #region Send To Print Methods

        /// <summary>
        /// Builds and prints one label job. templateheaderwidth and templateheaderheight must be
        /// float text. otherPrintQty is both the number of copies and the value printed for
        /// PrintLblQty, and each item of objdatasource is read as a clsInvoiceLine.
        /// lobjDataExtension supplies values for names that cannot be read as properties. editDesc,
        /// when not null, replaces InvoiceLineDesc in text fields, and pstrdecnumber and
        /// pstrcarrier feed the entryone and entrytwo keywords. printerName is used only in the
        /// final conversion call, and every exception is rethrown to the caller.
        /// </summary>
        public string PrintTemplateForInvoiceOrderIncrement(string Templatename,
                string templateheaderwidth, string templateheaderheight,
                string TransType, int otherPrintQty, int InvQuantity, List<clsTemplateLabelXmlwork> objtemplatedetailslist,
                ArrayList objdatasource, Dictionary<string, string> lobjDataExtension, string editDesc, string printerName, string pstrdecnumber = "", string pstrcarrier = "")
        {
            // left and top are overwritten with the page width and height before anything is
            // drawn, and right gets a value only just before the conversion call, so these
            // starting values of 48 never reach the page.
            float left = 48;
            float right = 48;
            float top = 48;
            float bottom = 48;
            float? imgnewwidth;
            // Template positions and sizes are divided by this factor. Dividing by 0.010416 is the
            // same as multiplying by about 96.006, so an xposition of "1.25" becomes about 120.01,
            // close to the header's times-96 scale used for the page size.
            float dpiconvertor = 0.010416f;
            float xposition;
            float yposition;
            float? imageheight, imagewidth;
            float fontsize;
            string itemdetailnumbers = string.Empty;
            string templateoutput = string.Empty;
            string wordwrappedWord = string.Empty;
            string outputstr = string.Empty;
            int Barcode1Qty = 0;
            double? barcodedoubleheight;
            double dobInvQty;
            double barcodedoublewidth = 0;
            string PrintedQuantity = string.Empty;
            string PrintTemplate = string.Empty;
            int barcodewidth = 0;
            bool qty_float;
            // liner and linevalue are the running horizontal and vertical offsets of the current
            // line in the multi-line text layouts; every orientation case sets both before its
            // first line, so these starting values are not used for placement.
            float liner = 48;
            float linevalue = 48;
            string zpldirectoryPath = string.Empty;
            string zplfilePath = string.Empty;
            // Holds the parts of a delimited datasource; it is rebuilt for every row of every
            // delimited field, so nothing carries over between fields.
            List<string> DataSourceResList = null;
            // Created once per call and read only in the image branch, for the folder settings
            // that locate image files named by the data.
            QBConfiguration obj_QBConfiguration = new QBConfiguration();

            // The image path is a .Tiff named after the template, inside a folder of the same name
            // under PdfPrintImagesList in the application's %appdata% folder. The PDF path sits in
            // the ZPLPrint folder next to it. Both are built from Templatename, so two jobs with
            // the same template name share them.
            zpldirectoryPath = System.Environment.ExpandEnvironmentVariables(@"%appdata%\QuickBooks Label Connector\PdfPrintImagesList\" + Templatename + "\\" + Templatename
              + ".Tiff");
            zplfilePath = System.Environment.ExpandEnvironmentVariables(@"%appdata%\QuickBooks Label Connector\ZPLPrint\" + Templatename + ".pdf");
            try
            {
                if (File.Exists(zplfilePath))
                {
                    // Forcing a collection and waiting for pending finalizers lets any
                    // unreferenced object that still holds the old PDF open release its handle, so
                    // File.Delete does not fail on a file that is still locked.
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                    File.Delete(zplfilePath);
                }


                // The same collect-and-wait step is repeated for the image file, since the handle
                // on the image may belong to a different object than the one on the PDF.
                if (File.Exists(zpldirectoryPath))
                {

                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                    File.Delete(zpldirectoryPath);
                }

                clsInvoiceLine lobj_clsInvoiceLine = null;
                Type lobj_type;
                // invoiceText is one object reused by every field, row and copy; it can hold a
                // string or a boxed int (orderincrement), and every consumer turns it into text
                // with ToString or Convert.ToString.
                object invoiceText = null;
                lobj_clsInvoiceLine = new clsInvoiceLine();
                // Only the Type of clsInvoiceLine is kept. Each value is read with GetProperty on
                // this Type and GetValue on a row, so a datasource name must match a public
                // property name exactly, including letter case.
                lobj_type = lobj_clsInvoiceLine.GetType();
                outputstr = Environment.ExpandEnvironmentVariables(@"%appdata%\QuickBooks Label Connector\ZPLPrint\" + Templatename + ".pdf");
                // The ZPLPrint folder is created when missing so that the FileStream below can
                // create the PDF; outputstr is the same path as zplfilePath.
                if (!Directory.Exists(Environment.ExpandEnvironmentVariables(@"%appdata%\QuickBooks Label Connector\ZPLPrint")))
                {
                    Directory.CreateDirectory(Environment.ExpandEnvironmentVariables(@"%appdata%\QuickBooks Label Connector\ZPLPrint"));
                }



                // left becomes the page width and top the page height, and from here on left / 2
                // is the horizontal middle and top / 2 the vertical middle in every centring
                // calculation. A header of "3" by "2" gives a 288 by 192 page. Non-numeric header
                // text throws here and ends the job through the outer catch.
                left = Convert.ToSingle(templateheaderwidth) * 96;
                top = Convert.ToSingle(templateheaderheight) * 96;

                // All four margins are 0. Every field is placed at absolute coordinates on
                // DirectContent rather than through document flow, so the Document supplies only
                // the page size and page breaks.
                Document document = new Document(new iTextSharp.text.Rectangle(left, top), 0, 0, 0, 0);
                // FileMode.Create creates the PDF or truncates an existing one. The stream is
                // owned by the writer, and the file is complete only once the writer is closed at
                // the end.
                PdfWriter writer = PdfWriter.GetInstance(document, new FileStream(outputstr, FileMode.Create));
                document.Open();
                // All fields draw straight onto this content layer. PDF coordinates start at the
                // bottom-left corner of the page, so a larger yposition places a field higher on
                // the label.
                PdfContentByte content = writer.DirectContent;


                //PageSize & print Area
                Rectangle printArea = new Rectangle(document.PageSize);
                //set borders to print area
                printArea.Left += document.LeftMargin;
                // With all margins 0, these adjustments leave printArea equal to the full page
                // rectangle.
                printArea.Right -= document.RightMargin;
                printArea.Top -= document.TopMargin;
                printArea.Bottom += document.BottomMargin;

                // The copy counter is 1-based and is the value printed for itemincrement and
                // orderincrement, so with otherPrintQty 3 the three pages show 1, 2 and 3.
                int otherPrintAndLblQty = 1;

                // An empty field list draws nothing. It also skips the conversion and print step
                // after the document is closed.
                if (objtemplatedetailslist.Count > 0)
                {

                    // One pass per copy. An otherPrintQty of 0 or less draws no copy at all. Every
                    // pass redraws all fields from scratch, so copies differ only in counter and
                    // time-based values.
                    while (otherPrintAndLblQty <= otherPrintQty)
                    {

                        // Fields are drawn in list order, so where two fields overlap the later
                        // one paints over the earlier.
                        foreach (clsTemplateLabelXmlwork lobjtmplatedetaillist in objtemplatedetailslist)
                        {

                            // Positions are rescaled from the template strings for each field. A
                            // null converts to 0, but blank or non-numeric text makes
                            // Convert.ToSingle throw, and that ends the whole job in the outer
                            // catch. These values are recomputed for every field, which undoes any
                            // shift a text layout applied for the previous field.
                            xposition = Convert.ToSingle(lobjtmplatedetaillist.xposition) / (dpiconvertor);
                            yposition = Convert.ToSingle(lobjtmplatedetaillist.yposition) / (dpiconvertor);
                            // fontsize is used unscaled, unlike positions; a blank size becomes 0.
                            fontsize = lobjtmplatedetaillist.fontsize != "" ? Convert.ToSingle(lobjtmplatedetaillist.fontsize) : 0;
                            // Sizes are rescaled like positions, with a blank value becoming 0.
                            // imageheight is what the linear barcodes below use for their bar
                            // height.
                            imageheight = lobjtmplatedetaillist.imgheight != "" ? Convert.ToSingle(lobjtmplatedetaillist.imgheight) / (dpiconvertor) : 0;
                            imagewidth = lobjtmplatedetaillist.imgwidth != "" ? Convert.ToSingle(lobjtmplatedetaillist.imgwidth) / (dpiconvertor) : 0;
                            imgnewwidth = lobjtmplatedetaillist.imgnewwidth != "" ? Convert.ToSingle(lobjtmplatedetaillist.imgnewwidth) / (dpiconvertor) : 0;

                            // Field types are trimmed and lower-cased before comparing, so "Image
                            // " and "LINE" both match. Line fields take exactly the same path as
                            // image fields.
                            if (lobjtmplatedetaillist.fieldtype.ToLower().Trim() == "image" || lobjtmplatedetaillist.fieldtype.ToLower().Trim() == "line")
                            {
                                string imgFilename;
                                // A datasourcetext of "0" or blank means the picture is embedded
                                // in the template as imagestring or falls back to a default
                                // picture. Any other value names an entry in lobjDataExtension
                                // whose value is a file name.
                                if (lobjtmplatedetaillist.datasourcetext == "0" || string.IsNullOrWhiteSpace(lobjtmplatedetaillist.datasourcetext))
                                {
                                    if (!string.IsNullOrWhiteSpace(lobjtmplatedetaillist.imagestring))
                                    {
                                        // imagestring must be valid Base64. Invalid text throws
                                        // FormatException here, and since the image branch has no
                                        // catch of its own, the whole job ends.
                                        byte[] bytes = Convert.FromBase64String(lobjtmplatedetaillist.imagestring);  //Line Item Description Image
                                        Image imgbarcode = Image.GetInstance(bytes);
                                        // The box is half of the raw imgwidth and imgheight, not
                                        // the rescaled sizes: "200" by "100" gives a 100 by 50
                                        // image. ScaleAbsolute runs after ScaleToFit and sets the
                                        // final size, so the picture is stretched to exactly that
                                        // box whatever its aspect ratio.
                                        imgbarcode.ScaleToFit(System.Convert.ToSingle(lobjtmplatedetaillist.imgwidth) / 2, Convert.ToSingle(lobjtmplatedetaillist.imgheight) / 2);
                                        imgbarcode.ScaleAbsolute(System.Convert.ToSingle(lobjtmplatedetaillist.imgwidth) / 2, Convert.ToSingle(lobjtmplatedetaillist.imgheight) / 2);
                                        // The image's lower-left corner goes at the field
                                        // position, and RotationDegrees then turns it; a blank
                                        // orientation means no rotation.
                                        imgbarcode.SetAbsolutePosition(xposition, yposition);
                                        imgbarcode.RotationDegrees = lobjtmplatedetaillist.orientation != "" ? Convert.ToSingle(lobjtmplatedetaillist.orientation) : 0;
                                        content.AddImage(imgbarcode);
                                    }
                                    else
                                    {
                                        // The fallback picture comes from the Images folder under
                                        // the application's %appdata% folder and is drawn at the
                                        // full raw imgwidth by imgheight, twice the box used for
                                        // an embedded image. If default.png is missing,
                                        // GetInstance throws and the job ends.
                                        Image imgbarcode = Image.GetInstance(Environment.ExpandEnvironmentVariables(@"%appdata%\QuickBooks Label Connector\Images\default.png"));
                                        imgbarcode.ScaleToFit(System.Convert.ToSingle(lobjtmplatedetaillist.imgwidth), Convert.ToSingle(lobjtmplatedetaillist.imgheight));
                                        imgbarcode.ScaleAbsolute(System.Convert.ToSingle(lobjtmplatedetaillist.imgwidth), Convert.ToSingle(lobjtmplatedetaillist.imgheight));
                                        imgbarcode.SetAbsolutePosition(xposition, yposition);
                                        imgbarcode.RotationDegrees = lobjtmplatedetaillist.orientation != "" ? Convert.ToSingle(lobjtmplatedetaillist.orientation) : 0;
                                        content.AddImage(imgbarcode);
                                    }
                                }
                                else
                                {
                                    // The lookup tries datasourcetext first and datasource second,
                                    // both trimmed and upper-cased. An entry is found only under
                                    // an upper-case key unless the dictionary compares keys
                                    // without case. A missing key, or any exception here, leaves
                                    // an empty file name.
                                    try
                                    {
                                        imgFilename = string.Empty;
                                        if (lobjDataExtension.ContainsKey(lobjtmplatedetaillist.datasourcetext.Trim().ToUpper()))
                                        {
                                            lobjDataExtension.TryGetValue(lobjtmplatedetaillist.datasourcetext.Trim().ToUpper(), out imgFilename);
                                            invoiceText = imgFilename;
                                        }
                                        else if (lobjDataExtension.ContainsKey(lobjtmplatedetaillist.datasource.Trim().ToUpper()))
                                        {
                                            lobjDataExtension.TryGetValue(lobjtmplatedetaillist.datasource.Trim().ToUpper(), out imgFilename);
                                            invoiceText = imgFilename;
                                        }

                                        else
                                        {
                                            invoiceText = string.Empty;
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        invoiceText = string.Empty;
                                    }

                                    // The image folder comes from the label settings. A null
                                    // setting would make ToString throw and end the job.
                                    string imageURL1 = obj_QBConfiguration.GetLabelConfigSettings("SelectedCustomImageDirectoryPath").ToString();
                                    string paths = imageURL1 + @"\" + invoiceText;
                                    // When SOSyncExcelData is "1", images are looked up beside the
                                    // workbook instead. GetDirectoryName drops the last segment of
                                    // SelectedExcelDirectoryPath, so "Labels\items.xlsx" gives the
                                    // folder "Labels".
                                    if (obj_QBConfiguration.GetLabelConfigSettings("SOSyncExcelData").ToString() == "1")
                                    {
                                        imageURL1 = obj_QBConfiguration.GetLabelConfigSettings("SelectedExcelDirectoryPath").ToString();
                                        var dirName = Path.GetDirectoryName(imageURL1);
                                        paths = dirName + @"\" + invoiceText;
                                    }

                                    // A missing file draws nothing and raises no error. An empty
                                    // file name leaves only the folder path, for which File.Exists
                                    // is false, so it also draws nothing. A file that exists is
                                    // drawn at half the raw size, like an embedded image.
                                    if (File.Exists(paths))
                                    {
                                        Image imgbarcode = Image.GetInstance(Environment.ExpandEnvironmentVariables(paths));
                                        imgbarcode.ScaleToFit(System.Convert.ToSingle(lobjtmplatedetaillist.imgwidth) / 2, Convert.ToSingle(lobjtmplatedetaillist.imgheight) / 2);
                                        imgbarcode.ScaleAbsolute(System.Convert.ToSingle(lobjtmplatedetaillist.imgwidth) / 2, Convert.ToSingle(lobjtmplatedetaillist.imgheight) / 2);
                                        imgbarcode.SetAbsolutePosition(xposition, yposition);
                                        imgbarcode.RotationDegrees = lobjtmplatedetaillist.orientation != "" ? Convert.ToSingle(lobjtmplatedetaillist.orientation) : 0;
                                        content.AddImage(imgbarcode);
                                    }
                                }

                            }
                            else if (lobjtmplatedetaillist.fieldtype.ToLower().Trim() == "barcode")
                            {
                                // barcodetype is lower-cased but not trimmed, so a value with
                                // surrounding spaces matches none of the five kinds and the field
                                // is skipped without error.
                                if (lobjtmplatedetaillist.barcodetype.ToString().ToLower() == "code128")
                                {
                                    // One Barcode128 object serves all rows. Code is reassigned
                                    // for each row and the drawing happens once after the row
                                    // loop, so only the last row's value is encoded.
                                    Barcode128 barcode = new Barcode128();
                                    // Rows are the objects in objdatasource, each cast to
                                    // clsInvoiceLine when a property is read. A row of another
                                    // type throws InvalidCastException, which the catch handles
                                    // like a missing property.
                                    for (int i = 0; i < objdatasource.Count; i++)
                                    {
                                        string PrintBarcode = string.Empty;
                                        StringBuilder linxdata = new StringBuilder();

                                        // A non-empty delimiter means datasource lists several
                                        // sources to be joined. Otherwise datasourcetext names the
                                        // single source.
                                        if (!string.IsNullOrEmpty(lobjtmplatedetaillist.delimiter))
                                        {
                                            DataSourceResList = new List<string>();
                                            // lintStaticIndex is declared inside the row loop, so
                                            // every row's Static1 parts start again from the first
                                            // labelled value.
                                            int lintStaticIndex = 0;
                                            string lstrTextDel = lobjtmplatedetaillist.delimiter;
                                            // Splitting goes through "~": every delimiter
                                            // occurrence becomes "~" and the string is split on
                                            // that, so a "~" already in datasource also splits.
                                            // With delimiter "|", "ItemName|SalesPrice" yields the
                                            // parts ItemName and SalesPrice.
                                            string strplittedString = lobjtmplatedetaillist.datasource.Replace(lobjtmplatedetaillist.delimiter, "~");

                                            DataSourceResList = strplittedString.Split('~').ToList();

                                            foreach (string item in DataSourceResList)
                                            {
                                                // The property is looked up even for keyword parts.
                                                // For a name that matches no public property
                                                // GetProperty returns null, and the GetValue call in
                                                // the final branch then throws, sending the part to
                                                // the extension lookup in the catch. Keyword tests
                                                // use the part as it is, while the property lookup
                                                // trims it and removes line breaks, so " static"
                                                // with a leading space is treated as a property
                                                // name.
                                                PropertyInfo itemnumbermatchingProperty = lobj_type.GetProperty(item.ToString().Replace(Environment.NewLine, string.Empty).Trim());
                                                try
                                                {
                                                    #region Static String
                                                    // static prints the field's testdata; a null
                                                    // testdata makes ToString throw and sends the part
                                                    // to the catch.
                                                    if (item.ToString().ToLower() == "static")
                                                    {
                                                        invoiceText = lobjtmplatedetaillist.testdata.ToString();
                                                    }

                                                    else if (item.ToString().ToLower() == "Static1".ToLower())
                                                    {
                                                        // datasourcetext is split on the delimiter in the
                                                        // same way. Each piece is then split on '∬', and
                                                        // pieces without a second segment are passed over.
                                                        // The counter picks the next labelled piece for each
                                                        // Static1 part, so with datasourcetext "A∬x|B∬y" and
                                                        // delimiter "|", the first Static1 part yields x and
                                                        // the second yields y.
                                                        string strtextStaticJoin = lobjtmplatedetaillist.datasourcetext.Replace(lobjtmplatedetaillist.delimiter, "~");
                                                        List<string> lstFieldStatics = strtextStaticJoin.Split('~').ToList();
                                                        int index = 0;
                                                        foreach (string item1 in lstFieldStatics)
                                                        {

                                                            // Only the segment after the first '∬' is used;
                                                            // anything after a second '∬' in the same piece is
                                                            // ignored.
                                                            string[] strStaticFieldText = item1.Split('∬');

                                                            if (strStaticFieldText.Length > 1)
                                                            {
                                                                if (index == lintStaticIndex)
                                                                {
                                                                    invoiceText = strStaticFieldText[1];
                                                                    lintStaticIndex++;
                                                                    break;
                                                                }
                                                                index++;
                                                            }

                                                        }
                                                    }
                                                    #endregion
                                                    else if (item.ToString().ToLower() == "itemincrement")
                                                    {
                                                        // itemincrement stores the copy number as a string
                                                        // and orderincrement as a boxed int; both print the
                                                        // same digits.
                                                        invoiceText = otherPrintAndLblQty.ToString();
                                                    }
                                                    else if (item.ToString().ToLower() == "orderincrement")
                                                    {
                                                        invoiceText = otherPrintAndLblQty;
                                                    }
                                                    else if (item.ToString().ToLower() == "TimeStamp".ToLower())
                                                    {
                                                        // TimeStamp is the local time when this part is
                                                        // evaluated, formatted with the pattern in
                                                        // ModGlobal.TimeStamp, so copies drawn a moment
                                                        // apart can show different times.
                                                        DateTime timestampTime = System.DateTime.Now;
                                                        invoiceText = timestampTime.ToString(ModGlobal.TimeStamp);
                                                    }
                                                    else if (item.ToString().ToLower() == "DateStamp".ToLower())
                                                    {
                                                        // DateStamp shifts the current local date and time
                                                        // by ModGlobal.DateShift days, a negative value
                                                        // going back, and formats the result with
                                                        // ModGlobal.DataStamp; a shift of 2 prints the date
                                                        // two days ahead.
                                                        DateTime timestampTime = System.DateTime.Now;
                                                        timestampTime = timestampTime.AddDays(ModGlobal.DateShift);
                                                        invoiceText = timestampTime.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                    }
                                                    else
                                                    {
                                                        // A null property value gives a null invoiceText,
                                                        // which Convert.ToString below turns into an empty
                                                        // string, so the part is dropped from the join.
                                                        invoiceText = itemnumbermatchingProperty.GetValue((clsInvoiceLine)objdatasource[i], null);
                                                    }
                                                }
                                                catch (Exception ex)
                                                {
                                                    // A failed part is first blanked, then looked up in
                                                    // lobjDataExtension under its own upper-cased name
                                                    // and then under the whole upper-cased datasource
                                                    // string. If neither key exists, it stays empty.
                                                    invoiceText = string.Empty;
                                                    //For Extension Data Barcode
                                                    try
                                                    {
                                                        string extFilename = string.Empty;
                                                        // The key is the trimmed, upper-cased part, so the
                                                        // extension entries must be stored under upper-case
                                                        // names to be found.
                                                        if (lobjDataExtension.ContainsKey(item.Trim().ToUpper()))
                                                        {
                                                            lobjDataExtension.TryGetValue(item.Trim().ToUpper(), out extFilename);
                                                            invoiceText = extFilename;
                                                        }
                                                        else if (lobjDataExtension.ContainsKey(lobjtmplatedetaillist.datasource.Trim().ToUpper()))
                                                        {
                                                            lobjDataExtension.TryGetValue(lobjtmplatedetaillist.datasource.Trim().ToUpper(), out extFilename);
                                                            invoiceText = extFilename;
                                                        }
                                                    }
                                                    catch (Exception exx)
                                                    {
                                                        invoiceText = string.Empty;
                                                    }

                                                }
                                                // Only non-empty values are joined, each followed by
                                                // the delimiter, so an empty part leaves no gap:
                                                // values "", "A" and "B" with delimiter "|" leave
                                                // the builder holding "A|B|".
                                                if (!string.IsNullOrEmpty(Convert.ToString(invoiceText)))
                                                {
                                                    linxdata.Append(invoiceText);
                                                    linxdata.Append(lstrTextDel);
                                                }
                                            }
                                            if (linxdata.Length != 0)
                                            {
                                                // The trailing delimiter is cut off, turning "A|B|"
                                                // into "A|B". The builder is local to this row, so
                                                // each row's joined value stands alone. If no part
                                                // produced text, invoiceText keeps whatever the last
                                                // part set.
                                                invoiceText = linxdata.ToString().Remove(linxdata.Length - lobjtmplatedetaillist.delimiter.Length, lobjtmplatedetaillist.delimiter.Length);
                                                // Every "∬∬" is deleted and every "--" then becomes
                                                // one space, so "A--B" prints as "A B".
                                                invoiceText = invoiceText.ToString().Replace("∬∬", "");
                                                invoiceText = invoiceText.ToString().Replace("--", " ");
                                            }
                                        }

                                        else
                                        {
                                            // The single-source path reads datasourcetext.
                                            // datasource is consulted only as the second key in
                                            // the extension lookup of the catch.
                                            PropertyInfo itemnumbermatchingProperty = lobj_type.GetProperty(lobjtmplatedetaillist.datasourcetext.ToString().Replace(Environment.NewLine, string.Empty).Trim());
                                            try
                                            {
                                                if (lobjtmplatedetaillist.datasourcetext.ToString().ToLower() == "static")
                                                {
                                                    invoiceText = lobjtmplatedetaillist.testdata.ToString();
                                                }
                                                else if (lobjtmplatedetaillist.datasourcetext.ToString().ToLower() == "itemincrement")
                                                {
                                                    invoiceText = otherPrintAndLblQty.ToString();
                                                }
                                                else if (lobjtmplatedetaillist.datasourcetext.ToString().ToLower() == "orderincrement")
                                                {
                                                    invoiceText = otherPrintAndLblQty;
                                                }
                                                else if (lobjtmplatedetaillist.datasourcetext.ToString().ToLower() == "TimeStamp".ToLower())
                                                {
                                                    DateTime timestampTime = System.DateTime.Now;
                                                    invoiceText = timestampTime.ToString(ModGlobal.TimeStamp);
                                                }
                                                else if (lobjtmplatedetaillist.datasourcetext.ToString().ToLower() == "DateStamp".ToLower())
                                                {
                                                    DateTime timestampTime = System.DateTime.Now;
                                                    timestampTime = timestampTime.AddDays(ModGlobal.DateShift);
                                                    invoiceText = timestampTime.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                }
                                                else if (lobjtmplatedetaillist.datasourcetext.ToLower() == "salesprice")
                                                {
                                                    // A salesprice value that parses as a double under
                                                    // the current culture is reformatted with N2, giving
                                                    // two decimals and group separators: 1234.5 becomes
                                                    // "1,234.50" under an English culture. Other values
                                                    // pass through as text. A null value makes ToString
                                                    // throw and falls into the extension lookup.
                                                    invoiceText = itemnumbermatchingProperty.GetValue((clsInvoiceLine)objdatasource[i], null);
                                                    qty_float = double.TryParse(invoiceText.ToString(), out dobInvQty);
                                                    if (qty_float == true)
                                                        invoiceText = Convert.ToDouble(invoiceText.ToString()).ToString("N2");
                                                    else
                                                        invoiceText = invoiceText.ToString();
                                                }
                                                else
                                                {
                                                    invoiceText = itemnumbermatchingProperty.GetValue((clsInvoiceLine)objdatasource[i], null);
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                // The fallback for the single source tries
                                                // datasourcetext and then datasource, both
                                                // upper-cased; neither found leaves the value empty.
                                                invoiceText = string.Empty;
                                                //For Extension Data Barcode
                                                try
                                                {
                                                    string extFilename = string.Empty;
                                                    if (lobjDataExtension.ContainsKey(lobjtmplatedetaillist.datasourcetext.Trim().ToUpper()))
                                                    {
                                                        lobjDataExtension.TryGetValue(lobjtmplatedetaillist.datasourcetext.Trim().ToUpper(), out extFilename);
                                                        invoiceText = extFilename;
                                                    }
                                                    else if (lobjDataExtension.ContainsKey(lobjtmplatedetaillist.datasource.Trim().ToUpper()))
                                                    {
                                                        lobjDataExtension.TryGetValue(lobjtmplatedetaillist.datasource.Trim().ToUpper(), out extFilename);
                                                        invoiceText = extFilename;
                                                    }
                                                }

                                                catch (Exception exx)
                                                {
                                                    invoiceText = string.Empty;
                                                }

                                            }
                                        }
                                        // When Code is set, the salesprice test runs again on the
                                        // final text. An already formatted "1,234.50" parses back
                                        // under the same culture and comes out unchanged, while
                                        // extension text that does not parse is used as is.
                                        if (lobjtmplatedetaillist.datasourcetext.ToLower().Trim() == "salesprice" && invoiceText != null)
                                        {
                                            qty_float = double.TryParse(invoiceText.ToString(), out dobInvQty);
                                            if (qty_float == true)
                                                barcode.Code = Convert.ToDouble(invoiceText.ToString()).ToString("N2");
                                            else
                                                barcode.Code = invoiceText != null ? invoiceText.ToString() : string.Empty;

                                        }
                                        else
                                        {
                                            barcode.Code = invoiceText != null ? invoiceText.ToString() : string.Empty;
                                        }

                                    }
                                    // These settings are applied once after the row loop, so they
                                    // hold for whichever value Code ended with.
                                    barcode.StartStopText = false;
                                    barcode.CodeType = Barcode128.EAN13;
                                    barcode.ChecksumText = true;
                                    barcode.GenerateChecksum = true;
                                    barcode.Extended = true;
                                    try
                                    {
                                        // A null or empty value draws no barcode for this field.
                                        // Any exception from here to AddImage is caught below and
                                        // skips just this field; the copy carries on.
                                        if (barcode.Code != null && barcode.Code != string.Empty)
                                        {
                                            // The readable text is dropped when the font size is 0
                                            // or barcharvisible is not true. barcharvisible must
                                            // be "True" or "False" in any letter case, or null,
                                            // which counts as false; any other text throws
                                            // FormatException and skips the field.
                                            if (fontsize == 0 || !Convert.ToBoolean(lobjtmplatedetaillist.barcharvisible)) //CR #LBLF-362
                                                barcode.Font = null;

                                            else
                                            {
                                                barcode.Font = BaseFont.CreateFont(BaseFont.HELVETICA, BaseFont.CP1252, false);
                                                barcode.Size = fontsize;

                                                // DataCharView 0 gives a negative Baseline, and
                                                // iTextSharp draws the text above the bars for a
                                                // zero or negative Baseline and below them for a
                                                // positive one. The offset is integer division on
                                                // the rounded size, so fontsize 10 gives -2 and
                                                // fontsize 3 gives 0.
                                                if (Convert.ToInt32(lobjtmplatedetaillist.DataCharView) == 0)
                                                    barcode.Baseline = -Convert.ToSingle(Convert.ToInt32(fontsize) / 4);
                                                else
                                                    barcode.Baseline = Convert.ToSingle(fontsize);

                                                // DataCharAlign 0, 1 and 2 choose left, centre and
                                                // right, and any other number centres. A null value
                                                // converts to 0 and aligns left, while non-numeric
                                                // text throws and skips the field.
                                                switch (Convert.ToInt32(lobjtmplatedetaillist.DataCharAlign))
                                                {
                                                    case 0:
                                                        barcode.TextAlignment = Element.ALIGN_LEFT;
                                                        break;
                                                    case 1:
                                                        barcode.TextAlignment = Element.ALIGN_CENTER;
                                                        break;
                                                    case 2:
                                                        barcode.TextAlignment = Element.ALIGN_RIGHT;
                                                        break;
                                                    default:
                                                        barcode.TextAlignment = Element.ALIGN_CENTER;
                                                        break;
                                                }
                                            }

                                            barcode.X = Convert.ToSingle(lobjtmplatedetaillist.imgwidth);

                                            // Bars and text are both black. The image is built
                                            // against content so it can be placed on the same
                                            // page.
                                            Image imagebarcode = barcode.CreateImageWithBarcode(content, iTextSharp.text.BaseColor.BLACK, iTextSharp.text.BaseColor.BLACK); //Method to create image with barcode
                                            // The generated width is kept, and the height is
                                            // forced to the rescaled imgheight, so a blank
                                            // imgheight gives a barcode of zero height.
                                            imagebarcode.ScaleAbsolute(imagebarcode.Width, imageheight.Value);
                                            // LabelAlign "1" centres the code on the page along
                                            // its long axis. At 0 or 180 degrees x becomes half
                                            // the page width minus half the image width, so a
                                            // 288-wide page and a 100-wide image give x 94. At 90
                                            // or 270 the same is done on y with the page height.
                                            // orientation must parse here, so a blank value throws
                                            // and skips the field.
                                            if (lobjtmplatedetaillist.LabelAlign == "1")
                                            {
                                                if (Convert.ToSingle(lobjtmplatedetaillist.orientation) == 0)
                                                    imagebarcode.SetAbsolutePosition(left / 2 - imagebarcode.Width / 2, yposition);
                                                else if (Convert.ToSingle(lobjtmplatedetaillist.orientation) == 90)
                                                    imagebarcode.SetAbsolutePosition(xposition, top / 2 - imagebarcode.Width / 2);
                                                else if (Convert.ToSingle(lobjtmplatedetaillist.orientation) == 180)
                                                    imagebarcode.SetAbsolutePosition(left / 2 - imagebarcode.Width / 2, yposition);
                                                else if (Convert.ToSingle(lobjtmplatedetaillist.orientation) == 270)
                                                    imagebarcode.SetAbsolutePosition(xposition, top / 2 - imagebarcode.Width / 2);
                                                else
                                                    imagebarcode.SetAbsolutePosition(xposition, yposition);
                                            }
                                            else
                                            {
                                                // Any other LabelAlign, blank included, keeps the
                                                // template position.
                                                imagebarcode.SetAbsolutePosition(xposition, yposition);
                                            }

                                            // Rotation is applied after positioning.
                                            imagebarcode.RotationDegrees = lobjtmplatedetaillist.orientation != "" ? Convert.ToSingle(lobjtmplatedetaillist.orientation) : 0;

                                            content.AddImage(imagebarcode);
                                        }
                                    }
                                    catch (Exception)
                                    {
                                        // continue moves on to the next template field; remaining
                                        // fields and copies still draw.
                                        continue;
                                    }

                                }
                                else if (lobjtmplatedetaillist.barcodetype.ToString().ToLower() == "qrcode")
                                {

                                    // Unlike Code 128, the builder lives outside the row loop, so
                                    // in delimited mode every row's parts pile into one text. Two
                                    // rows giving "A1" and "A2" with delimiter "|" end as "A1|A2".
                                    // The single-source path instead overwrites the result per row
                                    // and keeps the last row's value.
                                    string PrintBarcode = string.Empty;
                                    string strFinalbarcodeResult = string.Empty;
                                    StringBuilder linxdata = new StringBuilder();
                                    // An empty objdatasource leaves strFinalbarcodeResult empty,
                                    // so the check after the loop draws no QR code.
                                    for (int i = 0; i < objdatasource.Count; i++)
                                    {
                                        if (!string.IsNullOrEmpty(lobjtmplatedetaillist.delimiter))
                                        {
                                            DataSourceResList = new List<string>();
                                            // intstaticindex restarts at 0 for each row, so every
                                            // row's Static1 parts begin again from the first
                                            // labelled value in datasourcetext.
                                            int intstaticindex = 0;
                                            string strplittedDelimiter = lobjtmplatedetaillist.delimiter;
                                            string strplittedString = lobjtmplatedetaillist.datasource.Replace(lobjtmplatedetaillist.delimiter, "~");
                                            DataSourceResList = strplittedString.Split('~').ToList();
                                            foreach (string item in DataSourceResList)
                                            {
                                                // As in Code 128, a part naming no public property
                                                // gets a null PropertyInfo, and the GetValue in the
                                                // final branch throws into the catch.
                                                PropertyInfo itemnumbermatchingProperty = lobj_type.GetProperty(item.ToString().Replace(Environment.NewLine, string.Empty).Trim());
                                                try
                                                {
                                                    if (item.ToString().ToLower() == "static")
                                                    {
                                                        invoiceText = lobjtmplatedetaillist.testdata.ToString();
                                                    }

                                                    else if (item.ToString().ToLower() == "Static1".ToLower())
                                                    {
                                                        string strtextStaticJoin = lobjtmplatedetaillist.datasourcetext.Replace(lobjtmplatedetaillist.delimiter, "~");
                                                        List<string> lstFieldStatics = strtextStaticJoin.Split('~').ToList();
                                                        int index = 0;
                                                        foreach (string item1 in lstFieldStatics)
                                                        {

                                                            string[] strStaticFieldText = item1.Split('∬');

                                                            if (strStaticFieldText.Length > 1)
                                                            {
                                                                if (index == intstaticindex)
                                                                {
                                                                    invoiceText = strStaticFieldText[1];
                                                                    intstaticindex++;
                                                                    break;
                                                                }
                                                                index++;
                                                            }

                                                        }
                                                    }
                                                    else if (item.ToString().ToLower() == "timestamp")
                                                    {
                                                        DateTime timestampTime = System.DateTime.Now;
                                                        invoiceText = timestampTime.ToString(ModGlobal.TimeStamp);
                                                    }
                                                    else if (item.ToString().ToLower() == "DateStamp".ToLower())
                                                    {
                                                        DateTime timestampTime = System.DateTime.Now;
                                                        timestampTime = timestampTime.AddDays(ModGlobal.DateShift);
                                                        invoiceText = timestampTime.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                    }
                                                    else if (item.ToString().ToLower() == "itemincrement")
                                                    {
                                                        invoiceText = otherPrintAndLblQty.ToString();
                                                    }
                                                    else if (item.ToString().ToLower() == "orderincrement")
                                                    {
                                                        invoiceText = otherPrintAndLblQty;
                                                    }
                                                    else
                                                    {
                                                        // In delimited mode salesprice is read as a plain
                                                        // property, without N2 formatting.
                                                        invoiceText = itemnumbermatchingProperty.GetValue((clsInvoiceLine)objdatasource[i], null);
                                                    }
                                                    // Here the append sits inside the try, so a part
                                                    // whose read throws is appended only if the catch
                                                    // finds a non-empty extension value.
                                                    if (!string.IsNullOrEmpty(Convert.ToString(invoiceText)))
                                                    {
                                                        linxdata.Append(invoiceText);
                                                        linxdata.Append(strplittedDelimiter);
                                                    }
                                                }
                                                catch (Exception ex)
                                                {
                                                    //For Extension Data QRcode
                                                    try
                                                    {
                                                        string extFilename = string.Empty;
                                                        // The QR catch looks up only the part's own
                                                        // upper-cased name, with no fallback to the whole
                                                        // datasource string, and appends a hit directly.
                                                        if (lobjDataExtension.ContainsKey(item.ToString().Trim().ToUpper()))
                                                        {
                                                            lobjDataExtension.TryGetValue(item.ToString().Trim().ToUpper(), out extFilename);
                                                            invoiceText = extFilename;

                                                            if (!string.IsNullOrEmpty(Convert.ToString(invoiceText)))
                                                            {
                                                                linxdata.Append(invoiceText);
                                                                linxdata.Append(strplittedDelimiter);
                                                            }
                                                        }

                                                    }
                                                    catch (Exception exx)
                                                    {
                                                        invoiceText = string.Empty;
                                                    }

                                                }
                                            }
                                            if (linxdata.Length != 0)
                                            {
                                                // The trailing delimiter is removed and the text
                                                // cleaned as for Code 128. The result is recomputed
                                                // after each row from the growing builder, so the
                                                // last row's pass holds all rows.
                                                strFinalbarcodeResult = linxdata.ToString().Remove(linxdata.Length - strplittedDelimiter.Length, strplittedDelimiter.Length);
                                                strFinalbarcodeResult = strFinalbarcodeResult.Replace("∬∬", "");
                                                strFinalbarcodeResult = strFinalbarcodeResult.Replace("--", " ");

                                            }
                                        }

                                        else
                                        {
                                            // The single-source path mirrors Code 128, including
                                            // N2 formatting for salesprice and the two-key
                                            // extension fallback.
                                            PropertyInfo itemnumbermatchingProperty = lobj_type.GetProperty(lobjtmplatedetaillist.datasourcetext.ToString().Replace(Environment.NewLine, string.Empty).Trim());
                                            try
                                            {
                                                if (lobjtmplatedetaillist.datasourcetext.ToString().ToLower() == "static")
                                                {
                                                    invoiceText = lobjtmplatedetaillist.testdata.ToString();
                                                }

                                                else if (lobjtmplatedetaillist.datasourcetext.ToString().ToLower() == "itemincrement")
                                                {
                                                    invoiceText = otherPrintAndLblQty.ToString();
                                                }
                                                else if (lobjtmplatedetaillist.datasourcetext.ToString().ToLower() == "orderincrement")
                                                {
                                                    invoiceText = otherPrintAndLblQty;
                                                }
                                                else if (lobjtmplatedetaillist.datasourcetext.ToString().ToLower() == "TimeStamp".ToLower())
                                                {
                                                    DateTime timestampTime = System.DateTime.Now;// you get DateTime
                                                    invoiceText = timestampTime.ToString(ModGlobal.TimeStamp);
                                                }
                                                else if (lobjtmplatedetaillist.datasourcetext.ToString().ToLower() == "DateStamp".ToLower())
                                                {
                                                    DateTime timestampTime = System.DateTime.Now; // you get DateTime
                                                    timestampTime = timestampTime.AddDays(ModGlobal.DateShift);
                                                    invoiceText = timestampTime.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                }
                                                else if (lobjtmplatedetaillist.datasourcetext.ToLower() == "salesprice")
                                                {
                                                    invoiceText = itemnumbermatchingProperty.GetValue((clsInvoiceLine)objdatasource[i], null);
                                                    qty_float = double.TryParse(invoiceText.ToString(), out dobInvQty);
                                                    if (qty_float == true)
                                                        invoiceText = Convert.ToDouble(invoiceText.ToString()).ToString("N2");
                                                    else
                                                        invoiceText = invoiceText.ToString();
                                                }
                                                else
                                                {
                                                    invoiceText = itemnumbermatchingProperty.GetValue((clsInvoiceLine)objdatasource[i], null);
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                //For Extension Data Barcode
                                                try
                                                {
                                                    invoiceText = string.Empty;
                                                    string extFilename = string.Empty;
                                                    if (lobjDataExtension.ContainsKey(lobjtmplatedetaillist.datasourcetext.Trim().ToUpper()))
                                                    {
                                                        lobjDataExtension.TryGetValue(lobjtmplatedetaillist.datasourcetext.Trim().ToUpper(), out extFilename);
                                                        invoiceText = extFilename;
                                                    }
                                                    else if (lobjDataExtension.ContainsKey(lobjtmplatedetaillist.datasource.Trim().ToUpper()))
                                                    {
                                                        lobjDataExtension.TryGetValue(lobjtmplatedetaillist.datasource.Trim().ToUpper(), out extFilename);
                                                        invoiceText = extFilename;
                                                    }
                                                }
                                                catch (Exception exx)
                                                {
                                                    invoiceText = string.Empty;
                                                }
                                            }
                                            // Convert.ToString turns null into an empty string,
                                            // which the check below treats as nothing to draw. An
                                            // int from orderincrement becomes its digits.
                                            strFinalbarcodeResult = Convert.ToString(invoiceText);
                                        }
                                    }
                                    try
                                    {
                                        // Empty or whitespace-only text draws no QR code.
                                        if (!string.IsNullOrWhiteSpace(strFinalbarcodeResult))
                                        {

                                            // The QR size is imgwidth plus 0.25, rescaled and
                                            // rounded: "1" gives 1.25 / 0.010416, about 120.008,
                                            // and then 120. Math.Round on a decimal rounds exact
                                            // halves to even. A blank or non-numeric imgwidth
                                            // throws at the first step and skips the field.
                                            barcodedoubleheight = Convert.ToDouble(lobjtmplatedetaillist.imgwidth) + 0.25;
                                            barcodedoublewidth = lobjtmplatedetaillist.imgwidth != "" ? (Convert.ToDouble(barcodedoubleheight) / (dpiconvertor)) : 0;
                                            barcodewidth = (int)Math.Round(Convert.ToDecimal(barcodedoublewidth));

                                            // The cleanup is repeated here because the
                                            // single-source value has not been cleaned yet.
                                            strFinalbarcodeResult = strFinalbarcodeResult.Replace("∬∬", "");
                                            strFinalbarcodeResult = strFinalbarcodeResult.Replace("--", " ");
                                            // Both size arguments are barcodewidth, so the symbol
                                            // is square, and null passes no encoding hints.
                                            BarcodeQRCode qrcode = new BarcodeQRCode(strFinalbarcodeResult, barcodewidth, barcodewidth, null);
                                            Image qrimage = qrcode.GetImage();
                                            // LabelAlign "1" centres the QR image on the page axis
                                            // that matches its rotation, the same way as for Code
                                            // 128.
                                            if (lobjtmplatedetaillist.LabelAlign == "1")
                                            {
                                                if (Convert.ToSingle(lobjtmplatedetaillist.orientation) == 0)
                                                    qrimage.SetAbsolutePosition(left / 2 - qrimage.Width / 2, yposition);
                                                else if (Convert.ToSingle(lobjtmplatedetaillist.orientation) == 90)
                                                    qrimage.SetAbsolutePosition(xposition, top / 2 - qrimage.Width / 2);
                                                else if (Convert.ToSingle(lobjtmplatedetaillist.orientation) == 180)
                                                    qrimage.SetAbsolutePosition(left / 2 - qrimage.Width / 2, yposition);
                                                else if (Convert.ToSingle(lobjtmplatedetaillist.orientation) == 270)
                                                    qrimage.SetAbsolutePosition(xposition, top / 2 - qrimage.Width / 2);
                                                else
                                                    qrimage.SetAbsolutePosition(xposition, yposition);
                                            }
                                            else
                                            {
                                                qrimage.SetAbsolutePosition(xposition, yposition);

                                            }
                                            qrimage.RotationDegrees = lobjtmplatedetaillist.orientation != "" ? Convert.ToSingle(lobjtmplatedetaillist.orientation) : 0;

                                            content.AddImage(qrimage);
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // A failure in encoding or placement skips only this QR
                                        // field.
                                        continue;
                                    }
                                }
                                else if (lobjtmplatedetaillist.barcodetype.ToString().ToLower() == "datamatrix")
                                {
                                    // Data Matrix follows the QR layout: one builder for all rows
                                    // in delimited mode, with the last row's pass holding every
                                    // row's parts, and the last row's value in single-source mode.
                                    string PrintBarcode = string.Empty;
                                    string strFinalbarcodeResult = string.Empty;
                                    StringBuilder linxdata = new StringBuilder();
                                    for (int i = 0; i < objdatasource.Count; i++)
                                    {
                                        if (!string.IsNullOrEmpty(lobjtmplatedetaillist.delimiter))
                                        {
                                            DataSourceResList = new List<string>();
                                            // The Static1 counter resets with every row.
                                            int intstaticindex = 0;
                                            string strplittedDelimiter = lobjtmplatedetaillist.delimiter;
                                            string strplittedString = lobjtmplatedetaillist.datasource.Replace(lobjtmplatedetaillist.delimiter, "~");
                                            DataSourceResList = strplittedString.Split('~').ToList();
                                            foreach (string item in DataSourceResList)
                                            {
                                                // Unknown part names again reach the catch through
                                                // the GetValue on a null PropertyInfo.
                                                PropertyInfo itemnumbermatchingProperty = lobj_type.GetProperty(item.ToString().Replace(Environment.NewLine, string.Empty).Trim());
                                                try
                                                {
                                                    if (item.ToString().ToLower() == "static")
                                                    {
                                                        invoiceText = lobjtmplatedetaillist.testdata.ToString();
                                                    }

                                                    else if (item.ToString().ToLower() == "Static1".ToLower())
                                                    {
                                                        string strtextStaticJoin = lobjtmplatedetaillist.datasourcetext.Replace(lobjtmplatedetaillist.delimiter, "~");
                                                        List<string> lstFieldStatics = strtextStaticJoin.Split('~').ToList();
                                                        int index = 0;
                                                        foreach (string item1 in lstFieldStatics)
                                                        {

                                                            string[] strStaticFieldText = item1.Split('∬');

                                                            if (strStaticFieldText.Length > 1)
                                                            {
                                                                if (index == intstaticindex)
                                                                {
                                                                    invoiceText = strStaticFieldText[1];
                                                                    intstaticindex++;
                                                                    break;
                                                                }
                                                                index++;
                                                            }

                                                        }
                                                    }
                                                    else if (item.ToString().ToLower() == "timestamp")
                                                    {
                                                        DateTime timestampTime = System.DateTime.Now;// you get DateTime
                                                        invoiceText = timestampTime.ToString(ModGlobal.TimeStamp);
                                                    }
                                                    else if (item.ToString().ToLower() == "DateStamp".ToLower())
                                                    {
                                                        DateTime timestampTime = System.DateTime.Now; // you get DateTime
                                                        timestampTime = timestampTime.AddDays(ModGlobal.DateShift);
                                                        invoiceText = timestampTime.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                    }

                                                    else if (item.ToString().ToLower() == "itemincrement")
                                                    {
                                                        invoiceText = otherPrintAndLblQty.ToString();
                                                    }
                                                    else if (item.ToString().ToLower() == "orderincrement")
                                                    {
                                                        invoiceText = otherPrintAndLblQty;
                                                    }
                                                    else
                                                    {
                                                        invoiceText = itemnumbermatchingProperty.GetValue((clsInvoiceLine)objdatasource[i], null);
                                                    }

                                                    // The append sits inside the try, as for QR.
                                                    if (!string.IsNullOrEmpty(Convert.ToString(invoiceText)))
                                                    {
                                                        linxdata.Append(invoiceText);
                                                        linxdata.Append(strplittedDelimiter);
                                                    }
                                                }
                                                catch (Exception ex)
                                                {
                                                    //For Extension Data Datamatrix
                                                    try
                                                    {
                                                        string extFilename = string.Empty;
                                                        // Only the part's own upper-cased name is looked up
                                                        // on failure.
                                                        if (lobjDataExtension.ContainsKey(item.ToString().Trim().ToUpper()))
                                                        {
                                                            lobjDataExtension.TryGetValue(item.ToString().Trim().ToUpper(), out extFilename);
                                                            invoiceText = extFilename;

                                                            if (!string.IsNullOrEmpty(Convert.ToString(invoiceText)))
                                                            {
                                                                linxdata.Append(invoiceText);
                                                                linxdata.Append(strplittedDelimiter);
                                                            }
                                                        }
                                                    }
                                                    catch (Exception exx)
                                                    {
                                                        invoiceText = string.Empty;
                                                    }

                                                }

                                            }
                                            if (linxdata.Length != 0)
                                            {
                                                // The final text is rebuilt after each row from the
                                                // accumulated builder.
                                                strFinalbarcodeResult = linxdata.ToString().Remove(linxdata.Length - strplittedDelimiter.Length, strplittedDelimiter.Length);
                                                strFinalbarcodeResult = strFinalbarcodeResult.Replace("∬∬", "");
                                                strFinalbarcodeResult = strFinalbarcodeResult.Replace("--", " ");
                                            }
                                        }

                                        else
                                        {
                                            PropertyInfo itemnumbermatchingProperty = lobj_type.GetProperty(lobjtmplatedetaillist.datasourcetext.ToString().Replace(Environment.NewLine, string.Empty).Trim());
                                            try
                                            {
                                                if (lobjtmplatedetaillist.datasourcetext.ToString().ToLower() == "static")
                                                {
                                                    invoiceText = lobjtmplatedetaillist.testdata.ToString();
                                                }

                                                else if (lobjtmplatedetaillist.datasourcetext.ToString().ToLower() == "itemincrement")
                                                {
                                                    invoiceText = otherPrintAndLblQty.ToString();
                                                }
                                                else if (lobjtmplatedetaillist.datasourcetext.ToString().ToLower() == "orderincrement")
                                                {
                                                    invoiceText = otherPrintAndLblQty;
                                                }
                                                else if (lobjtmplatedetaillist.datasourcetext.ToString().ToLower() == "TimeStamp".ToLower())
                                                {
                                                    DateTime timestampTime = System.DateTime.Now;// you get DateTime
                                                    invoiceText = timestampTime.ToString(ModGlobal.TimeStamp);
                                                }
                                                else if (lobjtmplatedetaillist.datasourcetext.ToString().ToLower() == "DateStamp".ToLower())
                                                {
                                                    DateTime timestampTime = System.DateTime.Now; // you get DateTime
                                                    timestampTime = timestampTime.AddDays(ModGlobal.DateShift);
                                                    invoiceText = timestampTime.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                }
                                                else if (lobjtmplatedetaillist.datasourcetext.ToLower() == "salesprice")
                                                {
                                                    invoiceText = itemnumbermatchingProperty.GetValue((clsInvoiceLine)objdatasource[i], null);
                                                    qty_float = double.TryParse(invoiceText.ToString(), out dobInvQty);
                                                    if (qty_float == true)
                                                        invoiceText = Convert.ToDouble(invoiceText.ToString()).ToString("N2");
                                                    else
                                                        invoiceText = invoiceText.ToString();

                                                }
                                                else
                                                {
                                                    invoiceText = itemnumbermatchingProperty.GetValue((clsInvoiceLine)objdatasource[i], null);
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                //For Extension Data Datamatrix
                                                try
                                                {
                                                    invoiceText = string.Empty;
                                                    string extFilename = string.Empty;
                                                    if (lobjDataExtension.ContainsKey(lobjtmplatedetaillist.datasourcetext.Trim().ToUpper()))
                                                    {
                                                        lobjDataExtension.TryGetValue(lobjtmplatedetaillist.datasourcetext.Trim().ToUpper(), out extFilename);
                                                        invoiceText = extFilename;
                                                    }
                                                    else if (lobjDataExtension.ContainsKey(lobjtmplatedetaillist.datasource.Trim().ToUpper()))
                                                    {
                                                        lobjDataExtension.TryGetValue(lobjtmplatedetaillist.datasource.Trim().ToUpper(), out extFilename);
                                                        invoiceText = extFilename;
                                                    }
                                                }
                                                catch (Exception exx)
                                                {
                                                    invoiceText = string.Empty;
                                                }
                                            }
                                            // Null becomes empty text here, which skips drawing.
                                            strFinalbarcodeResult = Convert.ToString(invoiceText);
                                        }
                                    }
                                    try
                                    {
                                        if (!string.IsNullOrWhiteSpace(strFinalbarcodeResult))
                                        {
                                            // Width and height are both the raw imgwidth as a
                                            // whole number, so "120" asks for a 120 by 120 pixel
                                            // symbol. Convert.ToInt32 on a string throws on "1.5",
                                            // so unlike QR and Code 128 the width must be integer
                                            // text here.
                                            int Barcodewidth = Convert.ToInt32(lobjtmplatedetaillist.imgwidth);
                                            int Barcodeheight = Convert.ToInt32(lobjtmplatedetaillist.imgwidth);
                                            // A margin of 0 leaves no quiet zone around the symbol
                                            // inside the generated bitmap.
                                            int Barcodemargin = 0;
                                            var barcodewriterpixeldata = new ZXing.BarcodeWriterPixelData
                                            {
                                                Format = ZXing.BarcodeFormat.DATA_MATRIX,
                                                Options = new ZXing.QrCode.QrCodeEncodingOptions
                                                {
                                                    Height = Barcodeheight,
                                                    Width = Barcodewidth,
                                                    Margin = Barcodemargin
                                                }
                                            };
                                            // Write encodes the text into pixel data; text that
                                            // cannot be encoded throws, and the catch below skips
                                            // the field.
                                            var pixeldata = barcodewriterpixeldata.Write(strFinalbarcodeResult);

                                            // The pixel data becomes a bitmap and then an
                                            // iTextSharp image; it gets no ScaleAbsolute call,
                                            // unlike the linear barcodes.
                                            Image imagedatamatrix = Image.GetInstance(pixeldata.ToBitmap(), BaseColor.BLACK);

                                            if (imagedatamatrix != null)
                                            {
                                                // Page centring for LabelAlign "1" uses the image
                                                // width on both axes, as for QR.
                                                if (lobjtmplatedetaillist.LabelAlign == "1")
                                                {
                                                    if (Convert.ToSingle(lobjtmplatedetaillist.orientation) == 0)
                                                        imagedatamatrix.SetAbsolutePosition(left / 2 - imagedatamatrix.Width / 2, yposition);
                                                    else if (Convert.ToSingle(lobjtmplatedetaillist.orientation) == 90)
                                                        imagedatamatrix.SetAbsolutePosition(xposition, top / 2 - imagedatamatrix.Width / 2);
                                                    else if (Convert.ToSingle(lobjtmplatedetaillist.orientation) == 180)
                                                        imagedatamatrix.SetAbsolutePosition(left / 2 - imagedatamatrix.Width / 2, yposition);
                                                    else if (Convert.ToSingle(lobjtmplatedetaillist.orientation) == 270)
                                                        imagedatamatrix.SetAbsolutePosition(xposition, top / 2 - imagedatamatrix.Width / 2);
                                                    else
                                                        imagedatamatrix.SetAbsolutePosition(xposition, yposition);
                                                }
                                                else
                                                {
                                                    imagedatamatrix.SetAbsolutePosition(xposition, yposition);
                                                }

                                                imagedatamatrix.RotationDegrees = lobjtmplatedetaillist.orientation != "" ? Convert.ToSingle(lobjtmplatedetaillist.orientation) : 0;

                                                content.AddImage(imagedatamatrix);
                                            }

                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // A failure skips only this Data Matrix field.
                                        continue;
                                    }
                                }
                                else if (lobjtmplatedetaillist.barcodetype.ToString().ToLower() == "upc-a")
                                {
                                    // UPC-A has no delimited mode and no Static1 source; only
                                    // datasourcetext is read. One object is reused for every row,
                                    // so the drawn code comes from the last row that passes the
                                    // check-digit test.
                                    BarcodeEAN barcodeUPCA = new BarcodeEAN();  //UPC A barcode
                                    for (int i = 0; i < objdatasource.Count; i++)
                                    {

                                        // Names that are not properties reach the catch through
                                        // GetValue on a null PropertyInfo, as elsewhere.
                                        PropertyInfo itemnumbermatchingProperty = lobj_type.GetProperty(lobjtmplatedetaillist.datasourcetext.ToString().Replace(Environment.NewLine, string.Empty).Trim());
                                        try
                                        {
                                            if (lobjtmplatedetaillist.datasourcetext.ToString().ToLower() == "static")
                                            {
                                                invoiceText = lobjtmplatedetaillist.testdata.ToString();
                                            }
                                            else if (lobjtmplatedetaillist.datasourcetext.ToString().ToLower() == "TimeStamp".ToLower())
                                            {
                                                DateTime timestampTime = System.DateTime.Now;// you get DateTime
                                                invoiceText = timestampTime.ToString(ModGlobal.TimeStamp);
                                            }
                                            else if (lobjtmplatedetaillist.datasourcetext.ToString().ToLower() == "DateStamp".ToLower())
                                            {
                                                DateTime timestampTime = System.DateTime.Now; // you get DateTime
                                                timestampTime = timestampTime.AddDays(ModGlobal.DateShift);
                                                invoiceText = timestampTime.ToString(Convert.ToString(ModGlobal.DataStamp));
                                            }
                                            else if (lobjtmplatedetaillist.datasourcetext.ToString().ToLower() == "itemincrement")
                                            {
                                                invoiceText = otherPrintAndLblQty.ToString();
                                            }
                                            else if (lobjtmplatedetaillist.datasourcetext.ToString().ToLower() == "orderincrement")
                                            {
                                                invoiceText = otherPrintAndLblQty;
                                            }
                                            else if (lobjtmplatedetaillist.datasourcetext.ToLower() == "salesprice")
                                            {
                                                invoiceText = itemnumbermatchingProperty.GetValue((clsInvoiceLine)objdatasource[i], null);
                                                qty_float = double.TryParse(invoiceText.ToString(), out dobInvQty);
                                                if (qty_float == true)
                                                    invoiceText = Convert.ToDouble(invoiceText.ToString()).ToString("N2");
                                                else
                                                    invoiceText = invoiceText.ToString();
                                            }
                                            else
                                            {
                                                invoiceText = itemnumbermatchingProperty.GetValue((clsInvoiceLine)objdatasource[i], null);
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            invoiceText = string.Empty;
                                            //For Extension Data UPC-A
                                            try
                                            {
                                                string extFilename = string.Empty;
                                                if (lobjDataExtension.ContainsKey(lobjtmplatedetaillist.datasourcetext.Trim().ToUpper()))
                                                {
                                                    lobjDataExtension.TryGetValue(lobjtmplatedetaillist.datasourcetext.Trim().ToUpper(), out extFilename);
                                                    invoiceText = extFilename;
                                                }
                                                else if (lobjDataExtension.ContainsKey(lobjtmplatedetaillist.datasource.Trim().ToUpper()))
                                                {
                                                    lobjDataExtension.TryGetValue(lobjtmplatedetaillist.datasource.Trim().ToUpper(), out extFilename);
                                                    invoiceText = extFilename;
                                                }
                                            }

                                            catch (Exception exx)
                                            {
                                                invoiceText = string.Empty;
                                            }
                                        }
                                        // The text from GetUPCDigit, given the value and openWith,
                                        // is appended to the value before validation. A null value
                                        // counts as an empty string in both the call and the
                                        // concatenation.
                                        invoiceText = invoiceText + GetUPCDigit(Convert.ToString(invoiceText), openWith);
                                        // Code is set only when ValidateChecksumDigit accepts the
                                        // combined text or the "Digit" entry of openWith is true;
                                        // otherwise this row leaves Code as it was.
                                        if (ValidateChecksumDigit(Convert.ToString(invoiceText)) || openWith["Digit"])
                                        {
                                            if (lobjtmplatedetaillist.datasourcetext.ToLower().Trim() == "salesprice")
                                            {
                                                qty_float = double.TryParse(lobjtmplatedetaillist.testdata.Trim(), out dobInvQty);
                                                if (qty_float == true)
                                                    barcodeUPCA.Code = Convert.ToDouble(invoiceText.ToString()).ToString("N2");
                                                else
                                                    barcodeUPCA.Code = invoiceText != null ? invoiceText.ToString() : string.Empty;
                                            }
                                            else
                                            {
                                                barcodeUPCA.Code = invoiceText != null ? invoiceText.ToString() : string.Empty;
                                            }

                                        }
                                    }
                                    barcodeUPCA.StartStopText = false;
                                    // UPCA selects the UPC-A encoding in BarcodeEAN.
                                    barcodeUPCA.CodeType = BarcodeEAN.UPCA;
                                    barcodeUPCA.Extended = true;

                                    try
                                    {
                                        if (barcodeUPCA.Code != null && barcodeUPCA.Code != string.Empty)
                                        {
                                            // The font is set before the visibility test and
                                            // dropped when barcharvisible is false. Unlike Code
                                            // 128 and Code 39, a font size of 0 does not hide the
                                            // text here.
                                            barcodeUPCA.Font = BaseFont.CreateFont(BaseFont.HELVETICA, BaseFont.CP1252, false);
                                            barcodeUPCA.Size = fontsize;

                                            // barcharvisible follows the same parsing rules as for
                                            // Code 128: null is false, and text other than True or
                                            // False throws and skips the field.
                                            if (!Convert.ToBoolean(lobjtmplatedetaillist.barcharvisible)) //CR #LBLF-365
                                                barcodeUPCA.Font = null;
                                            else
                                            {
                                                // The baseline rule matches Code 128: DataCharView 0
                                                // puts the text above the bars, offset by a quarter
                                                // of the rounded size.
                                                if (Convert.ToInt32(lobjtmplatedetaillist.DataCharView) == 0)
                                                    barcodeUPCA.Baseline = -Convert.ToSingle(Convert.ToInt32(fontsize) / 4);
                                                else
                                                    barcodeUPCA.Baseline = Convert.ToSingle(fontsize);

                                                switch (Convert.ToInt32(lobjtmplatedetaillist.DataCharAlign))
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
                                            barcodeUPCA.X = Convert.ToSingle(lobjtmplatedetaillist.imgwidth);

                                            Image imagebarcodeUPCA = barcodeUPCA.CreateImageWithBarcode(content, iTextSharp.text.BaseColor.BLACK, iTextSharp.text.BaseColor.BLACK); //Method to create image with barcode
                                            // Height comes from the rescaled imgheight and width
                                            // from the generated image, as for Code 128.
                                            imagebarcodeUPCA.ScaleAbsolute(imagebarcodeUPCA.Width, imageheight.Value);
                                            // Page centring for LabelAlign "1" follows the Code
                                            // 128 rule, and a blank orientation throws and skips
                                            // the field.
                                            if (lobjtmplatedetaillist.LabelAlign == "1")
                                            {
                                                if (Convert.ToSingle(lobjtmplatedetaillist.orientation) == 0)
                                                    imagebarcodeUPCA.SetAbsolutePosition(left / 2 - imagebarcodeUPCA.Width / 2, yposition);
                                                else if (Convert.ToSingle(lobjtmplatedetaillist.orientation) == 90)
                                                    imagebarcodeUPCA.SetAbsolutePosition(xposition, top / 2 - imagebarcodeUPCA.Width / 2);
                                                else if (Convert.ToSingle(lobjtmplatedetaillist.orientation) == 180)
                                                    imagebarcodeUPCA.SetAbsolutePosition(left / 2 - imagebarcodeUPCA.Width / 2, yposition);
                                                else if (Convert.ToSingle(lobjtmplatedetaillist.orientation) == 270)
                                                    imagebarcodeUPCA.SetAbsolutePosition(xposition, top / 2 - imagebarcodeUPCA.Width / 2);
                                                else
                                                    imagebarcodeUPCA.SetAbsolutePosition(xposition, yposition);
                                            }
                                            else
                                            {
                                                imagebarcodeUPCA.SetAbsolutePosition(xposition, yposition);
                                            }
                                            imagebarcodeUPCA.RotationDegrees = lobjtmplatedetaillist.orientation != "" ? Convert.ToSingle(lobjtmplatedetaillist.orientation) : 0;

                                            content.AddImage(imagebarcodeUPCA);
                                        }
                                    }
                                    catch (Exception)
                                    {
                                        // A failure skips only this UPC-A field.
                                        continue;
                                    }
                                }
                                else if (lobjtmplatedetaillist.barcodetype.ToString().ToLower() == "code39")
                                {
                                    // Code 39 mirrors Code 128. It uses a fresh builder per row, a
                                    // catch that tries the part name and then the whole
                                    // datasource, and one object whose Code ends with the last
                                    // row's value.
                                    Barcode39 barcode39 = new Barcode39();
                                    for (int i = 0; i < objdatasource.Count; i++)
                                    {
                                        string PrintBarcode = string.Empty;
                                        StringBuilder linxdata = new StringBuilder();
                                        // In delimited mode each row's parts are joined into one
                                        // value, and the next row replaces it.
                                        if (!string.IsNullOrEmpty(lobjtmplatedetaillist.delimiter))
                                        {
                                            DataSourceResList = new List<string>();
                                            int intstaticindex = 0;
                                            string strplittedDelimiter = lobjtmplatedetaillist.delimiter;
                                            string strplittedString = lobjtmplatedetaillist.datasource.Replace(lobjtmplatedetaillist.delimiter, "~");

                                            DataSourceResList = strplittedString.Split('~').ToList();

                                            foreach (string item in DataSourceResList)
                                            {
                                                // Unknown names throw at GetValue and fall to the
                                                // extension lookup, as in the other kinds.
                                                PropertyInfo itemnumbermatchingProperty = lobj_type.GetProperty(item.ToString().Replace(Environment.NewLine, string.Empty).Trim());
                                                try
                                                {
                                                    if (item.ToString().ToLower() == "static")
                                                    {
                                                        invoiceText = lobjtmplatedetaillist.testdata.ToString();
                                                    }

                                                    else if (item.ToString().ToLower() == "Static1".ToLower())
                                                    {
                                                        string strtextStaticJoin = lobjtmplatedetaillist.datasourcetext.Replace(lobjtmplatedetaillist.delimiter, "~");
                                                        List<string> lstFieldStatics = strtextStaticJoin.Split('~').ToList();
                                                        int index = 0;
                                                        foreach (string item1 in lstFieldStatics)
                                                        {

                                                            string[] strStaticFieldText = item1.Split('∬');

                                                            if (strStaticFieldText.Length > 1)
                                                            {
                                                                if (index == intstaticindex)
                                                                {
                                                                    invoiceText = strStaticFieldText[1];
                                                                    intstaticindex++;
                                                                    break;
                                                                }
                                                                index++;
                                                            }

                                                        }
                                                    }
                                                    else if (item.ToString().ToLower() == "TimeStamp".ToLower())
                                                    {
                                                        DateTime timestampTime = System.DateTime.Now;// you get DateTime
                                                        invoiceText = timestampTime.ToString(ModGlobal.TimeStamp);
                                                    }
                                                    else if (item.ToString().ToLower() == "DateStamp".ToLower())
                                                    {
                                                        DateTime timestampTime = System.DateTime.Now; // you get DateTime
                                                        timestampTime = timestampTime.AddDays(ModGlobal.DateShift);
                                                        invoiceText = timestampTime.ToString(Convert.ToString(ModGlobal.DataStamp)); 
                                                    }                                                   
                                                   
                                                    else if (item.ToString().ToLower() == "itemincrement")
                                                    {
                                                        invoiceText = otherPrintAndLblQty.ToString();
                                                    }
                                                    else if (item.ToString().ToLower() == "orderincrement")
                                                    {
                                                        invoiceText = otherPrintAndLblQty;
                                                    }
                                                    else
                                                    {
                                                        invoiceText = itemnumbermatchingProperty.GetValue((clsInvoiceLine)objdatasource[i], null);
                                                    }
                                                }
                                                catch (Exception ex)
                                                {
                                                    // The fallback tries the part's own upper-cased name
                                                    // first and then the whole datasource string.
                                                    invoiceText = string.Empty;
                                                    //For Extension Data Barcode39
                                                    try
                                                    {
                                                        string extFilename = string.Empty;
                                                        if (lobjDataExtension.ContainsKey(item.Trim().ToUpper()))
                                                        {
                                                            lobjDataExtension.TryGetValue(item.Trim().ToUpper(), out extFilename);
                                                            invoiceText = extFilename;
                                                        }
                                                        else if (lobjDataExtension.ContainsKey(lobjtmplatedetaillist.datasource.Trim().ToUpper()))
                                                        {
                                                            lobjDataExtension.TryGetValue(lobjtmplatedetaillist.datasource.Trim().ToUpper(), out extFilename);
                                                            invoiceText = extFilename;
                                                        }
                                                    }

                                                    catch (Exception exx)
                                                    {
                                                        invoiceText = string.Empty;
                                                    }

                                                }
                                                // Only non-empty values are joined, so missing parts
                                                // leave no doubled delimiters.
                                                if (!string.IsNullOrEmpty(Convert.ToString(invoiceText)))
                                                {
                                                    linxdata.Append(invoiceText);
                                                    linxdata.Append(strplittedDelimiter);
                                                }
                                            }
                                            if (linxdata.Length != 0)
                                            {
                                                // The trailing delimiter is stripped, "∬∬" removed
                                                // and "--" turned into a space.
                                                invoiceText = linxdata.ToString().Remove(linxdata.Length - lobjtmplatedetaillist.delimiter.Length, lobjtmplatedetaillist.delimiter.Length);
                                                invoiceText = invoiceText.ToString().Replace("∬∬", "");
                                                invoiceText = invoiceText.ToString().Replace("--", " ");
                                            }
                                        }

                                        else
                                        {
                                            // The single source supports static, time and date
                                            // stamps, both increments, N2-formatted salesprice and
                                            // plain properties.
                                            PropertyInfo itemnumbermatchingProperty = lobj_type.GetProperty(lobjtmplatedetaillist.datasourcetext.ToString().Replace(Environment.NewLine, string.Empty).Trim());
                                            try
                                            {
                                                if (lobjtmplatedetaillist.datasourcetext.ToString().ToLower() == "static")
                                                {
                                                    invoiceText = lobjtmplatedetaillist.testdata.ToString();
                                                }
                                                else if (lobjtmplatedetaillist.datasourcetext.ToString().ToLower() == "TimeStamp".ToLower())
                                                {
                                                    DateTime timestampTime = System.DateTime.Now;// you get DateTime
                                                    invoiceText = timestampTime.ToString(ModGlobal.TimeStamp);
                                                }
                                                else if (lobjtmplatedetaillist.datasourcetext.ToString().ToLower() == "DateStamp".ToLower())
                                                {
                                                    DateTime timestampTime = System.DateTime.Now; // you get DateTime
                                                    timestampTime = timestampTime.AddDays(ModGlobal.DateShift);
                                                    invoiceText = timestampTime.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                }
                                                else if (lobjtmplatedetaillist.datasourcetext.ToString().ToLower() == "itemincrement")
                                                {
                                                    invoiceText = otherPrintAndLblQty.ToString();
                                                }
                                                else if (lobjtmplatedetaillist.datasourcetext.ToString().ToLower() == "orderincrement")
                                                {
                                                    invoiceText = otherPrintAndLblQty;
                                                }
                                                else if (lobjtmplatedetaillist.datasourcetext.ToLower() == "salesprice")
                                                {
                                                    invoiceText = itemnumbermatchingProperty.GetValue((clsInvoiceLine)objdatasource[i], null);
                                                    qty_float = double.TryParse(invoiceText.ToString(), out dobInvQty);
                                                    if (qty_float == true)
                                                        invoiceText = Convert.ToDouble(invoiceText.ToString()).ToString("N2");
                                                    else
                                                        invoiceText = invoiceText.ToString();
                                                }
                                                else
                                                {
                                                    invoiceText = itemnumbermatchingProperty.GetValue((clsInvoiceLine)objdatasource[i], null);
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                invoiceText = string.Empty;
                                                //For Extension Data Barcode39
                                                try
                                                {
                                                    string extFilename = string.Empty;
                                                    if (lobjDataExtension.ContainsKey(lobjtmplatedetaillist.datasourcetext.Trim().ToUpper()))
                                                    {
                                                        lobjDataExtension.TryGetValue(lobjtmplatedetaillist.datasourcetext.Trim().ToUpper(), out extFilename);
                                                        invoiceText = extFilename;
                                                    }
                                                    else if (lobjDataExtension.ContainsKey(lobjtmplatedetaillist.datasource.Trim().ToUpper()))
                                                    {
                                                        lobjDataExtension.TryGetValue(lobjtmplatedetaillist.datasource.Trim().ToUpper(), out extFilename);
                                                        invoiceText = extFilename;
                                                    }
                                                }

                                                catch (Exception exx)
                                                {
                                                    invoiceText = string.Empty;
                                                }

                                            }
                                        }

                                        // The salesprice test is applied again when Code is set,
                                        // as for Code 128.
                                        if (lobjtmplatedetaillist.datasourcetext.ToLower() == "salesprice" && invoiceText != null)
                                        {
                                            qty_float = double.TryParse(invoiceText.ToString(), out dobInvQty);
                                            if (qty_float == true)
                                                barcode39.Code = Convert.ToDouble(invoiceText.ToString()).ToString("N2");
                                            else
                                                barcode39.Code = invoiceText != null ? invoiceText.ToString() : string.Empty;
                                        }
                                        else
                                        {
                                            barcode39.Code = invoiceText != null ? invoiceText.ToString() : string.Empty;
                                        }
                                    }
                                    // StartStopText false keeps the start and stop characters out
                                    // of the readable text under the bars.
                                    barcode39.StartStopText = false;
                                    // Extended selects full-ASCII Code 39, so characters such as
                                    // lower-case letters can be encoded.
                                    barcode39.Extended = true;

                                    // Any exception inside is swallowed by the empty catch, which
                                    // has the same effect as continue in the other kinds: this
                                    // field is skipped and drawing goes on.
                                    try
                                    {
                                        if (barcode39.Code != null && barcode39.Code != string.Empty)
                                        {
                                            // Text is hidden when the font size is 0 or
                                            // barcharvisible is false, the same rule as Code 128.
                                            if (fontsize == 0 || !Convert.ToBoolean(lobjtmplatedetaillist.barcharvisible)) //CR #LBLF-365
                                                barcode39.Font = null;

                                            else
                                            {
                                                barcode39.Font = BaseFont.CreateFont(BaseFont.HELVETICA, BaseFont.CP1252, false);
                                                barcode39.Size = fontsize;

                                                if (Convert.ToInt32(lobjtmplatedetaillist.DataCharView) == 0)
                                                    barcode39.Baseline = -Convert.ToSingle(Convert.ToInt32(fontsize) / 4);
                                                else
                                                    barcode39.Baseline = Convert.ToSingle(fontsize);

                                                switch (Convert.ToInt32(lobjtmplatedetaillist.DataCharAlign))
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

                                            barcode39.X = Convert.ToSingle(lobjtmplatedetaillist.imgwidth);

                                            Image imagebarcode39 = barcode39.CreateImageWithBarcode(content, iTextSharp.text.BaseColor.BLACK, iTextSharp.text.BaseColor.BLACK); //Method to create image with barcode
                                            // The bar height is set from the rescaled imgheight; a
                                            // blank imgheight flattens the code to zero height.
                                            imagebarcode39.ScaleAbsolute(imagebarcode39.Width, imageheight.Value);
                                            if (lobjtmplatedetaillist.LabelAlign == "1")
                                            {
                                                if (Convert.ToSingle(lobjtmplatedetaillist.orientation) == 0)
                                                    imagebarcode39.SetAbsolutePosition(left / 2 - imagebarcode39.Width / 2, yposition);
                                                else if (Convert.ToSingle(lobjtmplatedetaillist.orientation) == 90)
                                                    imagebarcode39.SetAbsolutePosition(xposition, top / 2 - imagebarcode39.Width / 2);
                                                else if (Convert.ToSingle(lobjtmplatedetaillist.orientation) == 180)
                                                    imagebarcode39.SetAbsolutePosition(left / 2 - imagebarcode39.Width / 2, yposition);
                                                else if (Convert.ToSingle(lobjtmplatedetaillist.orientation) == 270)
                                                    imagebarcode39.SetAbsolutePosition(xposition, top / 2 - imagebarcode39.Width / 2);
                                                else
                                                    imagebarcode39.SetAbsolutePosition(xposition, yposition);
                                            }
                                            else
                                            {
                                                imagebarcode39.SetAbsolutePosition(xposition, yposition);
                                            }
                                            imagebarcode39.RotationDegrees = lobjtmplatedetaillist.orientation != "" ? Convert.ToSingle(lobjtmplatedetaillist.orientation) : 0;

                                            content.AddImage(imagebarcode39);
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                    }

                                }
                            }
                            else
                            {
                                // Any field type other than image, line or barcode is drawn as
                                // text.
                                string basefonttype = "Helvetica";// (Helvetica and WinAnsiEncoding are * 'hard*-coded in itext)

                                // FontType codes "0" to "13" pick the fourteen standard PDF fonts
                                // by name. null counts as "0", and any other code falls back to
                                // Helvetica.
                                switch (lobjtmplatedetaillist.FontType ?? "0")
                                {
                                    case "0":
                                        basefonttype = "Helvetica";
                                        break;
                                    case "1":
                                        basefonttype = "Helvetica-Bold";
                                        break;
                                    case "2":
                                        basefonttype = "Helvetica-BoldOblique";
                                        break;
                                    case "3":
                                        basefonttype = "Helvetica-Oblique";
                                        break;
                                    case "4":
                                        basefonttype = "Courier";
                                        break;
                                    case "5":
                                        basefonttype = "Courier-Bold";
                                        break;
                                    case "6":
                                        basefonttype = "Courier-BoldOblique";
                                        break;
                                    case "7":
                                        basefonttype = "Courier-Oblique";
                                        break;
                                    case "8":
                                        basefonttype = "Times-Roman";
                                        break;
                                    case "9":
                                        basefonttype = "Times-Bold";
                                        break;
                                    case "10":
                                        basefonttype = "Times-BoldItalic";
                                        break;
                                    case "11":
                                        basefonttype = "Times-Italic";
                                        break;
                                    case "12":
                                        basefonttype = "Symbol";
                                        break;
                                    case "13":
                                        basefonttype = "ZapfDingbats";
                                        break;
                                    default:
                                        basefonttype = "Helvetica";
                                        break;
                                }


                                // BeginText opens a text block that stays open for every row of
                                // this field. ShowTextAligned must be called inside it, and
                                // EndText after the row loop closes it. An exception in between
                                // escapes to the outer catch and ends the job.
                                content.BeginText();
                                // FontFactory resolves the standard font name to its BaseFont. The
                                // size is the raw template fontsize, and 0 is passed on as it is.
                                content.SetFontAndSize(iTextSharp.text.FontFactory.GetFont(basefonttype).BaseFont, fontsize);
                                content.SetTextMatrix(xposition, yposition);

                                // Each row is drawn at the same field anchor, so when
                                // objdatasource holds several rows their texts print over one
                                // another.
                                for (int i = 0; i < objdatasource.Count; i++)
                                {
                                    // PrintfieldResult feeds the wrapped and line-broken layouts,
                                    // while invoiceText feeds the single-line layout; both end up
                                    // holding the same text.
                                    string PrintfieldResult = string.Empty;
                                    StringBuilder printdata = new StringBuilder();
                                    // Delimited text fields support every barcode keyword plus
                                    // InvoiceLineDesc, PrintLblQty, entryone and entrytwo.
                                    if (!string.IsNullOrEmpty(lobjtmplatedetaillist.delimiter))
                                    {
                                        DataSourceResList = new List<string>();
                                        // The Static1 counter is per row, as in the barcode paths.
                                        int intstaticindex = 0;
                                        string strplittedDelimiter = lobjtmplatedetaillist.delimiter;
                                        string strplittedString = lobjtmplatedetaillist.datasource.Replace(lobjtmplatedetaillist.delimiter, "~");
                                        DataSourceResList = strplittedString.Split('~').ToList();
                                        foreach (string item in DataSourceResList)
                                        {
                                            // Unknown part names reach the catch through GetValue
                                            // on a null PropertyInfo.
                                            PropertyInfo itemnumbermatchingProperty = lobj_type.GetProperty(item.ToString().Replace(Environment.NewLine, string.Empty).Trim());
                                            try
                                            {
                                                if (item.ToString().ToLower() == "static")
                                                {
                                                    invoiceText = lobjtmplatedetaillist.testdata.ToString();
                                                }

                                                else if (item.ToString().ToLower() == "Static1".ToLower())
                                                {
                                                    // Static1 splits datasourcetext by the delimiter and
                                                    // takes the text after '∬' from each labelled piece
                                                    // in turn.
                                                    string strtextStaticJoin = lobjtmplatedetaillist.datasourcetext.Replace(lobjtmplatedetaillist.delimiter, "~");
                                                    List<string> lstFieldStatics = strtextStaticJoin.Split('~').ToList();
                                                    int index = 0;
                                                    foreach (string item1 in lstFieldStatics)
                                                    {

                                                        string[] strStaticFieldText = item1.Split('∬');

                                                        if (strStaticFieldText.Length > 1)
                                                        {
                                                            if (index == intstaticindex)
                                                            {
                                                                invoiceText = strStaticFieldText[1];
                                                                intstaticindex++;
                                                                break;
                                                            }
                                                            index++;
                                                        }

                                                    }
                                                }
                                                else if (item.ToString().ToLower() == "TimeStamp".ToLower())
                                                {
                                                    DateTime timestampTime = System.DateTime.Now;// you get DateTime
                                                    invoiceText = timestampTime.ToString(ModGlobal.TimeStamp);
                                                }
                                                else if (item.ToString().ToLower() == "DateStamp".ToLower())
                                                {
                                                    DateTime timestampTime = System.DateTime.Now; // you get DateTime
                                                    timestampTime = timestampTime.AddDays(ModGlobal.DateShift);
                                                    invoiceText = timestampTime.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                }
                                                #region CodeHint #J1-145
                                                else if (item.ToString().ToLower() == "itemincrement")
                                                {
                                                    // In text fields itemincrement stores the int
                                                    // itself, like orderincrement; the printed digits
                                                    // are the same.
                                                    invoiceText = otherPrintAndLblQty;
                                                }
                                                else if (item.ToString().ToLower() == "orderincrement")
                                                {
                                                    invoiceText = otherPrintAndLblQty;
                                                }
                                                else if (item.ToString() == "InvoiceLineDesc" && editDesc != null)
                                                {
                                                    // InvoiceLineDesc is matched case-sensitively and
                                                    // only when editDesc is supplied, printing the
                                                    // caller's text instead of the row's property. With
                                                    // editDesc null the name falls through to the
                                                    // property read.
                                                    invoiceText = editDesc.ToString();
                                                }
                                                else if (item.ToString().ToLower() == "PrintLblQty".ToLower())
                                                {
                                                    // PrintLblQty prints the total number of copies, so
                                                    // a label can carry both its own number and the
                                                    // total.
                                                    invoiceText = Convert.ToInt32(otherPrintQty);
                                                }
                                                else if (item.ToString().ToLower() == "entryone")
                                                {
                                                    // entryone prints pstrdecnumber; a blank or
                                                    // whitespace-only value gives empty text, which
                                                    // drops out of the join.
                                                    invoiceText = (!string.IsNullOrWhiteSpace(pstrdecnumber)) ? pstrdecnumber : "";
                                                }

                                                else if (item.ToString().ToLower() == "entrytwo")
                                                {
                                                    // entrytwo prints pstrcarrier, with the same blank
                                                    // handling.
                                                    invoiceText = (!string.IsNullOrWhiteSpace(pstrcarrier)) ? pstrcarrier : "";
                                                }
                                                #endregion CodeHint #J1-145
                                                else
                                                {
                                                    // Any other part is read from the row's property by
                                                    // reflection.
                                                    invoiceText = itemnumbermatchingProperty.GetValue((clsInvoiceLine)objdatasource[i], null);
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                invoiceText = string.Empty; // Avoid printing the partial data
                                                //For Extension Data
                                                try
                                                {
                                                    // The lookup tries the part's own upper-cased name
                                                    // and then the whole datasource string, and the else
                                                    // clears the value when neither key exists.
                                                    string extFilename = string.Empty;
                                                    if (lobjDataExtension.ContainsKey(item.Trim().ToUpper()))
                                                    {
                                                        lobjDataExtension.TryGetValue(item.Trim().ToUpper(), out extFilename);
                                                        invoiceText = extFilename;
                                                    }
                                                    else if (lobjDataExtension.ContainsKey(lobjtmplatedetaillist.datasource.Trim().ToUpper()))
                                                    {
                                                        lobjDataExtension.TryGetValue(lobjtmplatedetaillist.datasource.Trim().ToUpper(), out extFilename);
                                                        invoiceText = extFilename;
                                                    }
                                                    else
                                                    { invoiceText = string.Empty; }
                                                }
                                                catch (Exception exx)
                                                {
                                                    invoiceText = string.Empty;
                                                }

                                            }
                                            // Non-empty values are joined with the delimiter
                                            // following each.
                                            if (!string.IsNullOrEmpty(Convert.ToString(invoiceText)))
                                            {
                                                printdata.Append(invoiceText);
                                                printdata.Append(strplittedDelimiter);
                                            }
                                        }
                                        if (printdata.Length != 0)
                                        {
                                            // The trailing delimiter is removed and the text
                                            // cleaned: "∬∬" deleted and "--" turned into one
                                            // space.
                                            PrintfieldResult = printdata.ToString().Remove(printdata.Length - lobjtmplatedetaillist.delimiter.Length, lobjtmplatedetaillist.delimiter.Length);
                                            PrintfieldResult = PrintfieldResult.ToString().Replace("∬∬", "");
                                            PrintfieldResult = PrintfieldResult.ToString().Replace("--", " ");

                                            // invoiceText gets the same cleaned join, so the
                                            // single-line layout prints exactly what the wrapped
                                            // layouts would.
                                            invoiceText = printdata.ToString().Remove(printdata.Length - lobjtmplatedetaillist.delimiter.Length, lobjtmplatedetaillist.delimiter.Length);
                                            invoiceText = invoiceText.ToString().Replace("∬∬", "");
                                            invoiceText = invoiceText.ToString().Replace("--", " ");
                                        }
                                    }

                                    else
                                    {
                                        // The single-source text path supports the same extra
                                        // keywords as the delimited path, matched on
                                        // datasourcetext.
                                        PropertyInfo itemnumbermatchingProperty = lobj_type.GetProperty(lobjtmplatedetaillist.datasourcetext.ToString().Replace(Environment.NewLine, string.Empty).Trim());
                                        try
                                        {
                                            if (lobjtmplatedetaillist.datasourcetext.ToString().ToLower() == "static")
                                            {
                                                invoiceText = lobjtmplatedetaillist.testdata.ToString();
                                            }
                                            else if (lobjtmplatedetaillist.datasourcetext.ToString().ToLower() == "TimeStamp".ToLower())
                                            {
                                                DateTime timestampTime = System.DateTime.Now;// you get DateTime
                                                invoiceText = timestampTime.ToString(ModGlobal.TimeStamp);
                                            }
                                            else if (lobjtmplatedetaillist.datasourcetext.ToString().ToLower() == "DateStamp".ToLower())
                                            {
                                                DateTime timestampTime = System.DateTime.Now; // you get DateTime
                                                timestampTime = timestampTime.AddDays(ModGlobal.DateShift);
                                                invoiceText = timestampTime.ToString(Convert.ToString(ModGlobal.DataStamp));
                                            }
                                            #region CodeHint #J1-145

                                            else if (lobjtmplatedetaillist.datasourcetext.ToString().ToLower() == "itemincrement")
                                            {
                                                invoiceText = otherPrintAndLblQty;
                                            }

                                            else if (lobjtmplatedetaillist.datasourcetext.ToString().ToLower() == "orderincrement")
                                            {
                                                invoiceText = otherPrintAndLblQty;
                                            }
                                            else if (lobjtmplatedetaillist.datasourcetext.ToString() == "InvoiceLineDesc" && editDesc != null)
                                            {
                                                // Case-sensitive, and used only when editDesc is not
                                                // null.
                                                invoiceText = editDesc.ToString();
                                            }
                                            else if (lobjtmplatedetaillist.datasourcetext.ToString().ToLower() == "PrintLblQty".ToLower())
                                            {
                                                invoiceText = Convert.ToInt32(otherPrintQty);
                                            }
                                            else if (lobjtmplatedetaillist.datasourcetext.ToString().ToLower() == "entryone")
                                            {
                                                invoiceText = (!string.IsNullOrWhiteSpace(pstrdecnumber)) ? pstrdecnumber : "";
                                            }

                                            else if (lobjtmplatedetaillist.datasourcetext.ToString().ToLower() == "entrytwo")
                                            {
                                                invoiceText = (!string.IsNullOrWhiteSpace(pstrcarrier)) ? pstrcarrier : "";
                                            }

                                            #endregion
                                            else if (lobjtmplatedetaillist.datasourcetext.ToLower() == "salesprice")
                                            {
                                                // salesprice gets N2 formatting when it parses under
                                                // the current culture.
                                                invoiceText = itemnumbermatchingProperty.GetValue((clsInvoiceLine)objdatasource[i], null);
                                                qty_float = double.TryParse(invoiceText.ToString(), out dobInvQty);
                                                if (qty_float == true)
                                                    invoiceText = Convert.ToDouble(invoiceText.ToString()).ToString("N2");
                                                else
                                                    invoiceText = invoiceText.ToString();
                                            }
                                            else
                                            {
                                                invoiceText = itemnumbermatchingProperty.GetValue((clsInvoiceLine)objdatasource[i], null);
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            invoiceText = string.Empty; //Avoid printing the partial data
                                            //For Extension Data
                                            try
                                            {
                                                string extFilename = string.Empty;
                                                // Fallback order: datasourcetext, then datasource,
                                                // otherwise empty.
                                                if (lobjDataExtension.ContainsKey(lobjtmplatedetaillist.datasourcetext.Trim().ToUpper()))
                                                {
                                                    lobjDataExtension.TryGetValue(lobjtmplatedetaillist.datasourcetext.Trim().ToUpper(), out extFilename);
                                                    invoiceText = extFilename;
                                                }
                                                else if (lobjDataExtension.ContainsKey(lobjtmplatedetaillist.datasource.Trim().ToUpper()))
                                                {
                                                    lobjDataExtension.TryGetValue(lobjtmplatedetaillist.datasource.Trim().ToUpper(), out extFilename);
                                                    invoiceText = extFilename;
                                                }
                                                else
                                                { invoiceText = string.Empty; }
                                            }
                                            catch (Exception exx)
                                            {
                                                invoiceText = string.Empty;
                                            }

                                        }
                                        // invoiceText.ToString throws on null, and the catch turns
                                        // that into an empty result.
                                        try
                                        {
                                            PrintfieldResult = invoiceText.ToString();
                                        }
                                        catch (Exception ex)
                                        {
                                            PrintfieldResult = "";
                                        }
                                    }

                                    // The single-line layout below calls ToString on invoiceText,
                                    // so null is replaced first.
                                    if (invoiceText == null)
                                        invoiceText = "";
                                    // Any positive wordwrap or any positive orientation takes the
                                    // multi-line path, so rotated text always goes through
                                    // WordWrap even when wrapping is off. Both values must be
                                    // whole-number text; null, and a blank orientation, count
                                    // as 0. An empty wordwrap makes Convert.ToInt32 throw. With
                                    // no catch around this branch, the whole job then ends in
                                    // the outer catch.
                                    if (Convert.ToInt32(lobjtmplatedetaillist.wordwrap) > 0 || (lobjtmplatedetaillist.orientation != "" ? Convert.ToInt32(lobjtmplatedetaillist.orientation) : 0) > 0)
                                    {
                                        if (PrintfieldResult != null)
                                        {
                                            // WordWrap gets the text, the wordwrap value and the
                                            // font size; its result is split on
                                            // Environment.NewLine, so the lines it returns must be
                                            // separated that way. A non-numeric wordwrap throws
                                            // here and ends the job.
                                            wordwrappedWord = WordWrap(PrintfieldResult.ToString(), Convert.ToInt32(lobjtmplatedetaillist.wordwrap), fontsize);
                                            string tempwordwrappedWord = string.Empty;
                                            // The field's testdata is wrapped the same way. That
                                            // sample, not the printed value, is what the centring
                                            // layouts measure. A null testdata throws and ends the
                                            // job.
                                            tempwordwrappedWord = WordWrap(lobjtmplatedetaillist.testdata.ToString(), Convert.ToInt32(lobjtmplatedetaillist.wordwrap), fontsize);

                                            // Splitting keeps empty entries; the drawing loops
                                            // skip blank lines but still advance their offsets for
                                            // them.
                                            var wordfont = wordwrappedWord.Split(new[] { Environment.NewLine }, StringSplitOptions.None);
                                            // orientation is read as a float here. 30, 60, 45, 90,
                                            // 180, 270, 0 and 360 each have a layout, and any
                                            // other angle draws nothing on this path.
                                            if (Convert.ToSingle(lobjtmplatedetaillist.orientation) == 30)
                                            {
                                                // At 30 degrees each line starts 5 to the right of
                                                // and 8 below the previous one, so the third line
                                                // starts at x + 10, y - 16.
                                                liner = 0;
                                                linevalue = 0;
                                                foreach (var line in wordfont)
                                                {
                                                    // The alignment argument is textAlign as a number,
                                                    // with 3 and blank both mapped to 0. So 1 centres
                                                    // each line on its anchor and 2 right-aligns to it,
                                                    // and the last argument rotates the text by the
                                                    // template angle.
                                                    if (!string.IsNullOrWhiteSpace(line)) { content.ShowTextAligned(!string.IsNullOrWhiteSpace(lobjtmplatedetaillist.textAlign) ? ((Convert.ToInt16(lobjtmplatedetaillist.textAlign) == 3) ? 0 : Convert.ToInt16(lobjtmplatedetaillist.textAlign)) : 0, line, xposition + liner, yposition - linevalue, lobjtmplatedetaillist.orientation != "" ? Convert.ToSingle(lobjtmplatedetaillist.orientation) : 0); }
                                                    liner = liner + 5;
                                                    linevalue = linevalue + 8;
                                                }
                                            }
                                            else if (Convert.ToSingle(lobjtmplatedetaillist.orientation) == 60)
                                            {
                                                // At 60 degrees each line moves 8 right and 6 down,
                                                // so the second line starts at x + 8, y - 6.
                                                liner = 0;
                                                linevalue = 0;
                                                foreach (var line in wordfont)
                                                {
                                                    if (!string.IsNullOrWhiteSpace(line)) { content.ShowTextAligned(!string.IsNullOrWhiteSpace(lobjtmplatedetaillist.textAlign) ? ((Convert.ToInt16(lobjtmplatedetaillist.textAlign) == 3) ? 0 : Convert.ToInt16(lobjtmplatedetaillist.textAlign)) : 0, line, xposition + liner, yposition - linevalue, lobjtmplatedetaillist.orientation != "" ? Convert.ToSingle(lobjtmplatedetaillist.orientation) : 0); }
                                                    liner = liner + 8;
                                                    linevalue = linevalue + 6;
                                                }
                                            }
                                            else if (Convert.ToSingle(lobjtmplatedetaillist.orientation) == 90)
                                            {
                                                // At 90 degrees lines stack to the right. The first
                                                // baseline is one font size right of xposition, and
                                                // each further line moves one more. fontsize goes
                                                // through Convert.ToInt16 here, so a fractional size
                                                // such as "10.5" throws and ends the job.
                                                liner = Convert.ToInt16(lobjtmplatedetaillist.fontsize);
                                                linevalue = 0;

                                                if (!string.IsNullOrWhiteSpace(lobjtmplatedetaillist.textAlign))
                                                {
                                                    // textAlign 3 centres each line on the page's
                                                    // vertical middle, top / 2, and ignores yposition.
                                                    if (Convert.ToInt16(lobjtmplatedetaillist.textAlign) == 3)
                                                    {
                                                        foreach (var line in wordfont)
                                                        {
                                                            if (!string.IsNullOrWhiteSpace(line))
                                                            { content.ShowTextAligned(Element.ALIGN_CENTER, line, xposition + liner, top / 2, 90f); }
                                                            liner = liner + Convert.ToInt32(lobjtmplatedetaillist.fontsize);
                                                            linevalue = linevalue + 0;
                                                        }
                                                    }
                                                    else if (!string.IsNullOrWhiteSpace(lobjtmplatedetaillist.LabelAlign) && Convert.ToInt16(lobjtmplatedetaillist.LabelAlign) == 1)
                                                    {
                                                        // LabelAlign 1 measures the wrapped sample with GDI+
                                                        // in bold Arial, whatever the PDF font, and starts
                                                        // every line half that width below the vertical
                                                        // middle, so the block is centred. A 288-high page
                                                        // and a 100-wide sample start the lines at y 94.
                                                        System.Windows.Forms.Form dummyFormForGraphics = new System.Windows.Forms.Form();
                                                        // Measuring needs a Graphics object. The form is
                                                        // never shown and is disposed right after, along
                                                        // with the font and the Graphics.
                                                        System.Drawing.Graphics factoryGraphics = dummyFormForGraphics.CreateGraphics();

                                                        Font font = new Font("Arial", fontsize, FontStyle.Bold);
                                                        Size size = factoryGraphics.MeasureString(tempwordwrappedWord.ToString(), font).ToSize();
                                                        font.Dispose();
                                                        factoryGraphics.Dispose();
                                                        dummyFormForGraphics.Dispose();
                                                        // ToSize truncates the measured size to whole units
                                                        // before it is halved.
                                                        float Datasourcefont = size.Width / 2;
                                                        Datasourcefont = top / 2 - Datasourcefont;
                                                        foreach (var line in wordfont)
                                                        {
                                                            if (!string.IsNullOrWhiteSpace(line))
                                                            { content.ShowTextAligned(Element.ALIGN_LEFT, line, xposition + liner, Datasourcefont, 90f); }
                                                            liner = liner + Convert.ToInt32(lobjtmplatedetaillist.fontsize);
                                                            linevalue = linevalue + 0;
                                                        }
                                                    }

                                                }
                                                // Taken together, the LabelAlign tests require a
                                                // non-blank value equal to 0, so this draw runs only
                                                // for textAlign 1 with LabelAlign 0. Each line is
                                                // centred at yposition plus half the measured sample
                                                // width, so a 100-wide sample at y 50 centres on y
                                                // 100.
                                                if (!string.IsNullOrWhiteSpace(lobjtmplatedetaillist.textAlign) && !string.IsNullOrWhiteSpace(lobjtmplatedetaillist.LabelAlign)
                                                  && (string.IsNullOrWhiteSpace(lobjtmplatedetaillist.LabelAlign) || Convert.ToInt16(lobjtmplatedetaillist.LabelAlign) == 0) && Convert.ToInt16(lobjtmplatedetaillist.textAlign) == 1)
                                                {
                                                    System.Windows.Forms.Form dummyFormForGraphics = new System.Windows.Forms.Form();
                                                    System.Drawing.Graphics factoryGraphics = dummyFormForGraphics.CreateGraphics();

                                                    Font font = new Font("Arial", fontsize, FontStyle.Bold);
                                                    Size size = factoryGraphics.MeasureString(tempwordwrappedWord.ToString(), font).ToSize();
                                                    font.Dispose();
                                                    factoryGraphics.Dispose();
                                                    dummyFormForGraphics.Dispose();
                                                    float Datasourcefont = size.Width / 2;
                                                    Datasourcefont = yposition + Datasourcefont;
                                                    foreach (var line in wordfont)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(line)) { content.ShowTextAligned(Element.ALIGN_CENTER, line, xposition + liner, Datasourcefont, 90f); }
                                                        liner = liner + Convert.ToInt32(lobjtmplatedetaillist.fontsize);
                                                        linevalue = linevalue + 0;
                                                    }
                                                }
                                                // The empty block skips the default draw whenever
                                                // textAlign is 3 or 1 or LabelAlign is 1. With
                                                // textAlign 1 and a blank LabelAlign, none of the
                                                // draws for this orientation runs.
                                                if (!string.IsNullOrWhiteSpace(lobjtmplatedetaillist.textAlign) && (Convert.ToInt16(lobjtmplatedetaillist.textAlign) == 3 || (!string.IsNullOrWhiteSpace(lobjtmplatedetaillist.LabelAlign) && Convert.ToInt16(lobjtmplatedetaillist.LabelAlign) == 1) || Convert.ToInt16(lobjtmplatedetaillist.textAlign) == 1)) { }
                                                else
                                                {
                                                    foreach (var line in wordfont)
                                                    {
                                                        // The default draw places each line at xposition
                                                        // plus the running offset, with the template
                                                        // alignment, rotated 90 degrees.
                                                        if (!string.IsNullOrWhiteSpace(line)) { content.ShowTextAligned(!string.IsNullOrWhiteSpace(lobjtmplatedetaillist.textAlign) ? ((Convert.ToInt16(lobjtmplatedetaillist.textAlign) == 3) ? 0 : Convert.ToInt16(lobjtmplatedetaillist.textAlign)) : 0, line, xposition + liner, yposition + linevalue, lobjtmplatedetaillist.orientation != "" ? Convert.ToSingle(lobjtmplatedetaillist.orientation) : 0); }
                                                        liner = liner + Convert.ToInt32(lobjtmplatedetaillist.fontsize);
                                                        linevalue = linevalue + 0;
                                                    }
                                                }
                                            }
                                            else if (Convert.ToSingle(lobjtmplatedetaillist.orientation) == 180)
                                            {
                                                // At 180 degrees lines stack downward by one font
                                                // size each, and the default draw anchors them 2
                                                // units left of xposition.
                                                liner = -2;
                                                linevalue = 0;
                                                if (!string.IsNullOrWhiteSpace(lobjtmplatedetaillist.textAlign))
                                                {
                                                    // textAlign 3 centres each line on the page's
                                                    // horizontal middle, left / 2.
                                                    if (Convert.ToInt16(lobjtmplatedetaillist.textAlign) == 3)
                                                    {
                                                        foreach (var line in wordfont)
                                                        {
                                                            if (!string.IsNullOrWhiteSpace(line))
                                                            { content.ShowTextAligned(Element.ALIGN_CENTER, line, left / 2, yposition - linevalue, 180f); }
                                                            liner = liner + 0;
                                                            linevalue = linevalue + Convert.ToInt32(lobjtmplatedetaillist.fontsize);
                                                        }
                                                    }
                                                    else if (!string.IsNullOrWhiteSpace(lobjtmplatedetaillist.LabelAlign) && Convert.ToInt16(lobjtmplatedetaillist.LabelAlign) == 1)
                                                    {
                                                        // LabelAlign 1 starts the upside-down lines half the
                                                        // measured sample width right of the middle, because
                                                        // text turned 180 degrees runs leftward from its
                                                        // anchor. A 288-wide page and a 100-wide sample give
                                                        // x 194.
                                                        System.Windows.Forms.Form dummyFormForGraphics = new System.Windows.Forms.Form();
                                                        System.Drawing.Graphics factoryGraphics = dummyFormForGraphics.CreateGraphics();

                                                        Font font = new Font("Arial", fontsize, FontStyle.Bold);
                                                        Size size = factoryGraphics.MeasureString(tempwordwrappedWord.ToString(), font).ToSize();
                                                        font.Dispose();
                                                        factoryGraphics.Dispose();
                                                        dummyFormForGraphics.Dispose();
                                                        float Datasourcefont = size.Width / 2;
                                                        // The start point stays the same for every line;
                                                        // only the vertical offset grows.
                                                        Datasourcefont = left / 2 + Datasourcefont;
                                                        foreach (var line in wordfont)
                                                        {
                                                            if (!string.IsNullOrWhiteSpace(line))
                                                            { content.ShowTextAligned(Element.ALIGN_LEFT, line, Datasourcefont, yposition - linevalue, 180f); }
                                                            liner = liner + 0;
                                                            linevalue = linevalue + Convert.ToInt32(lobjtmplatedetaillist.fontsize);
                                                        }
                                                    }

                                                }
                                                // Lines are reversed only after the two layouts
                                                // above have drawn. Those use the original order,
                                                // while the later ones put the last wrapped line at
                                                // yposition and earlier lines further down, which
                                                // reads top to bottom once the label is turned over.
                                                Array.Reverse(wordfont);
                                                // For textAlign 1 with LabelAlign 0, each line is
                                                // centred at xposition minus half the measured
                                                // sample width.
                                                if (!string.IsNullOrWhiteSpace(lobjtmplatedetaillist.textAlign) && !string.IsNullOrWhiteSpace(lobjtmplatedetaillist.LabelAlign)
                                                    && (string.IsNullOrWhiteSpace(lobjtmplatedetaillist.LabelAlign) || Convert.ToInt16(lobjtmplatedetaillist.LabelAlign) == 0) && Convert.ToInt16(lobjtmplatedetaillist.textAlign) == 1)
                                                {
                                                    System.Windows.Forms.Form dummyFormForGraphics = new System.Windows.Forms.Form();
                                                    System.Drawing.Graphics factoryGraphics = dummyFormForGraphics.CreateGraphics();

                                                    Font font = new Font("Arial", fontsize, FontStyle.Bold);
                                                    Size size = factoryGraphics.MeasureString(tempwordwrappedWord.ToString(), font).ToSize();
                                                    font.Dispose();
                                                    factoryGraphics.Dispose();
                                                    dummyFormForGraphics.Dispose();
                                                    float Datasourcefont = size.Width / 2;
                                                    Datasourcefont = xposition - Datasourcefont;
                                                    foreach (var line in wordfont)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(line)) { content.ShowTextAligned(Element.ALIGN_CENTER, line, Datasourcefont, yposition - linevalue, 180f); }
                                                        liner = liner + 0;
                                                        linevalue = linevalue + Convert.ToInt32(lobjtmplatedetaillist.fontsize);
                                                    }
                                                }
                                                // The skip rule matches the 90-degree case:
                                                // textAlign 3, textAlign 1 or LabelAlign 1 suppress
                                                // the default draw.
                                                if (!string.IsNullOrWhiteSpace(lobjtmplatedetaillist.textAlign) && (Convert.ToInt16(lobjtmplatedetaillist.textAlign) == 3 || (!string.IsNullOrWhiteSpace(lobjtmplatedetaillist.LabelAlign) && Convert.ToInt16(lobjtmplatedetaillist.LabelAlign) == 1) || Convert.ToInt16(lobjtmplatedetaillist.textAlign) == 1)) { }
                                                else
                                                {
                                                    foreach (var line in wordfont)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(line)) { content.ShowTextAligned(!string.IsNullOrWhiteSpace(lobjtmplatedetaillist.textAlign) ? ((Convert.ToInt16(lobjtmplatedetaillist.textAlign) == 3) ? 0 : Convert.ToInt16(lobjtmplatedetaillist.textAlign)) : 0, line, xposition + liner, yposition - linevalue, lobjtmplatedetaillist.orientation != "" ? Convert.ToSingle(lobjtmplatedetaillist.orientation) : 0); }
                                                        liner = liner + 0;
                                                        linevalue = linevalue + Convert.ToInt32(lobjtmplatedetaillist.fontsize);
                                                    }
                                                }
                                            }
                                            else if (Convert.ToSingle(lobjtmplatedetaillist.orientation) == 270)
                                            {
                                                // At 270 degrees the first line sits 18 units left
                                                // of xposition, and each further line one font size
                                                // further left.
                                                liner = 18;
                                                linevalue = 0;
                                                if (!string.IsNullOrWhiteSpace(lobjtmplatedetaillist.textAlign))
                                                {
                                                    // textAlign 3 centres each line on the page's
                                                    // vertical middle.
                                                    if (Convert.ToInt16(lobjtmplatedetaillist.textAlign) == 3)
                                                    {
                                                        foreach (var line in wordfont)
                                                        {
                                                            if (!string.IsNullOrWhiteSpace(line))
                                                            { content.ShowTextAligned(Element.ALIGN_CENTER, line, xposition - liner, top / 2, 270f); }
                                                            liner = liner + Convert.ToInt32(lobjtmplatedetaillist.fontsize);
                                                            linevalue = linevalue + 0;
                                                        }
                                                    }
                                                    else if (!string.IsNullOrWhiteSpace(lobjtmplatedetaillist.LabelAlign) && Convert.ToInt16(lobjtmplatedetaillist.LabelAlign) == 1)
                                                    {
                                                        // LabelAlign 1 starts each line half the measured
                                                        // sample width above the vertical middle, because
                                                        // text turned 270 degrees runs downward. A 288-high
                                                        // page and a 100-wide sample give y 194.
                                                        System.Windows.Forms.Form dummyFormForGraphics = new System.Windows.Forms.Form();
                                                        System.Drawing.Graphics factoryGraphics = dummyFormForGraphics.CreateGraphics();

                                                        Font font = new Font("Arial", fontsize, FontStyle.Bold);
                                                        Size size = factoryGraphics.MeasureString(tempwordwrappedWord.ToString(), font).ToSize();
                                                        font.Dispose();
                                                        factoryGraphics.Dispose();
                                                        dummyFormForGraphics.Dispose();
                                                        float Datasourcefont = size.Width / 2;
                                                        // That start point is shared by every line; lines
                                                        // step left by the font size.
                                                        Datasourcefont = top / 2 + Datasourcefont;
                                                        foreach (var line in wordfont)
                                                        {
                                                            if (!string.IsNullOrWhiteSpace(line))
                                                            { content.ShowTextAligned(Element.ALIGN_LEFT, line, xposition - liner, Datasourcefont, 270f); }
                                                            liner = liner + Convert.ToInt32(lobjtmplatedetaillist.fontsize);
                                                            linevalue = linevalue + 0;
                                                        }
                                                    }

                                                }
                                                // For textAlign 1 with LabelAlign 0, lines are
                                                // centred at yposition minus half the measured
                                                // sample width.
                                                if (!string.IsNullOrWhiteSpace(lobjtmplatedetaillist.textAlign) && !string.IsNullOrWhiteSpace(lobjtmplatedetaillist.LabelAlign)
                                                    && (string.IsNullOrWhiteSpace(lobjtmplatedetaillist.LabelAlign) || Convert.ToInt16(lobjtmplatedetaillist.LabelAlign) == 0) && Convert.ToInt16(lobjtmplatedetaillist.textAlign) == 1)
                                                {
                                                    System.Windows.Forms.Form dummyFormForGraphics = new System.Windows.Forms.Form();
                                                    System.Drawing.Graphics factoryGraphics = dummyFormForGraphics.CreateGraphics();

                                                    Font font = new Font("Arial", fontsize, FontStyle.Bold);
                                                    Size size = factoryGraphics.MeasureString(tempwordwrappedWord.ToString(), font).ToSize();
                                                    font.Dispose();
                                                    factoryGraphics.Dispose();
                                                    dummyFormForGraphics.Dispose();
                                                    float Datasourcefont = size.Width / 2;
                                                    Datasourcefont = yposition - Datasourcefont;
                                                    foreach (var line in wordfont)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(line)) { content.ShowTextAligned(Element.ALIGN_CENTER, line, xposition - liner, Datasourcefont, 270f); }
                                                        liner = liner + Convert.ToInt32(lobjtmplatedetaillist.fontsize);
                                                        linevalue = linevalue + 0;
                                                    }
                                                }
                                                // The same skip rule as the other right-angle
                                                // layouts decides whether the default draw runs.
                                                if (!string.IsNullOrWhiteSpace(lobjtmplatedetaillist.textAlign) && (Convert.ToInt16(lobjtmplatedetaillist.textAlign) == 3 || (!string.IsNullOrWhiteSpace(lobjtmplatedetaillist.LabelAlign) && Convert.ToInt16(lobjtmplatedetaillist.LabelAlign) == 1) || Convert.ToInt16(lobjtmplatedetaillist.textAlign) == 1)) { }
                                                else
                                                {
                                                    foreach (var line in wordfont)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(line)) { content.ShowTextAligned(!string.IsNullOrWhiteSpace(lobjtmplatedetaillist.textAlign) ? ((Convert.ToInt16(lobjtmplatedetaillist.textAlign) == 3) ? 0 : Convert.ToInt16(lobjtmplatedetaillist.textAlign)) : 0, line, xposition - liner, yposition - linevalue, lobjtmplatedetaillist.orientation != "" ? Convert.ToSingle(lobjtmplatedetaillist.orientation) : 0); }
                                                        liner = liner + Convert.ToInt32(lobjtmplatedetaillist.fontsize);
                                                        linevalue = linevalue + 0;
                                                    }
                                                }
                                            }
                                            else if (Convert.ToSingle(lobjtmplatedetaillist.orientation) == 45)
                                            {
                                                // At 45 degrees each line moves 7 right and 7 down,
                                                // so the third line starts at x + 14, y - 14.
                                                liner = 0;
                                                linevalue = 0;
                                                foreach (var line in wordfont)
                                                {
                                                    if (!string.IsNullOrWhiteSpace(line)) { content.ShowTextAligned(!string.IsNullOrWhiteSpace(lobjtmplatedetaillist.textAlign) ? ((Convert.ToInt16(lobjtmplatedetaillist.textAlign) == 3) ? 0 : Convert.ToInt16(lobjtmplatedetaillist.textAlign)) : 0, line, xposition + liner, yposition - linevalue, lobjtmplatedetaillist.orientation != "" ? Convert.ToSingle(lobjtmplatedetaillist.orientation) : 0); }
                                                    liner = liner + 7;
                                                    linevalue = linevalue + 7;
                                                }
                                            }
                                            else if (Convert.ToSingle(lobjtmplatedetaillist.orientation) == 0 || Convert.ToSingle(lobjtmplatedetaillist.orientation) == 360)
                                            {
                                                // Horizontal wrapped text drops one font size per
                                                // line from yposition. liner stays 0, so all lines
                                                // share the same horizontal anchor.
                                                liner = 0;
                                                linevalue = 0;
                                                if (!string.IsNullOrWhiteSpace(lobjtmplatedetaillist.textAlign))
                                                {
                                                    // textAlign 3 centres each line on the page's
                                                    // horizontal middle at its own height.
                                                    if (Convert.ToInt16(lobjtmplatedetaillist.textAlign) == 3)
                                                    {
                                                        foreach (var line in wordfont)
                                                        {
                                                            if (!string.IsNullOrWhiteSpace(line))
                                                            { content.ShowTextAligned(Element.ALIGN_CENTER, line, left / 2, yposition - linevalue, 0); }
                                                            liner = liner + 0;
                                                            linevalue = linevalue + Convert.ToInt32(lobjtmplatedetaillist.fontsize);
                                                        }
                                                    }
                                                    else if (!string.IsNullOrWhiteSpace(lobjtmplatedetaillist.LabelAlign) && Convert.ToInt16(lobjtmplatedetaillist.LabelAlign) == 1)
                                                    {
                                                        // LabelAlign 1 starts each line half the measured
                                                        // sample width left of the page middle. A 288-wide
                                                        // page and a 100-wide sample start it at x 94,
                                                        // left-aligned.
                                                        System.Windows.Forms.Form dummyFormForGraphics = new System.Windows.Forms.Form();
                                                        System.Drawing.Graphics factoryGraphics = dummyFormForGraphics.CreateGraphics();

                                                        Font font = new Font("Arial", fontsize, FontStyle.Bold);
                                                        Size size = factoryGraphics.MeasureString(tempwordwrappedWord.ToString(), font).ToSize();
                                                        font.Dispose();
                                                        factoryGraphics.Dispose();
                                                        dummyFormForGraphics.Dispose();
                                                        float Datasourcefont = size.Width / 2;
                                                        // The start is computed once from the sample and
                                                        // used for every line.
                                                        Datasourcefont = left / 2 - Datasourcefont;
                                                        foreach (var line in wordfont)
                                                        {
                                                            if (!string.IsNullOrWhiteSpace(line))
                                                            { content.ShowTextAligned(Element.ALIGN_LEFT, line, Datasourcefont, yposition - linevalue, 0); }
                                                            liner = liner + 0;
                                                            linevalue = linevalue + Convert.ToInt32(lobjtmplatedetaillist.fontsize);
                                                        }
                                                    }

                                                }
                                                // Only textAlign 1 with LabelAlign 0 reaches this
                                                // draw. The centre anchor is xposition plus half the
                                                // measured sample width, so xposition 50 and a
                                                // 100-wide sample centre each line on x 100.
                                                if (!string.IsNullOrWhiteSpace(lobjtmplatedetaillist.textAlign) && !string.IsNullOrWhiteSpace(lobjtmplatedetaillist.LabelAlign)
                                                    && (string.IsNullOrWhiteSpace(lobjtmplatedetaillist.LabelAlign) || Convert.ToInt16(lobjtmplatedetaillist.LabelAlign) == 0) && Convert.ToInt16(lobjtmplatedetaillist.textAlign) == 1)
                                                {
                                                    System.Windows.Forms.Form dummyFormForGraphics = new System.Windows.Forms.Form();
                                                    System.Drawing.Graphics factoryGraphics = dummyFormForGraphics.CreateGraphics();

                                                    Font font = new Font("Arial", fontsize, FontStyle.Bold);
                                                    Size size = factoryGraphics.MeasureString(tempwordwrappedWord.ToString(), font).ToSize();
                                                    font.Dispose();
                                                    factoryGraphics.Dispose();
                                                    dummyFormForGraphics.Dispose();
                                                    float Datasourcefont = size.Width / 2;
                                                    // Every line shares that centre and drops by one
                                                    // font size.
                                                    Datasourcefont = xposition + Datasourcefont;
                                                    foreach (var line in wordfont)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(line)) { content.ShowTextAligned(Element.ALIGN_CENTER, line, Datasourcefont, yposition - linevalue, 0); }
                                                        liner = liner + 0;
                                                        linevalue = linevalue + Convert.ToInt32(lobjtmplatedetaillist.fontsize);
                                                    }
                                                }
                                                // The default draw runs only when none of the
                                                // aligned layouts applies.
                                                if (!string.IsNullOrWhiteSpace(lobjtmplatedetaillist.textAlign) && (Convert.ToInt16(lobjtmplatedetaillist.textAlign) == 3 || (!string.IsNullOrWhiteSpace(lobjtmplatedetaillist.LabelAlign) && Convert.ToInt16(lobjtmplatedetaillist.LabelAlign) == 1) || Convert.ToInt16(lobjtmplatedetaillist.textAlign) == 1)) { }
                                                else
                                                {
                                                    foreach (var line in wordfont)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(line)) { content.ShowTextAligned(!string.IsNullOrWhiteSpace(lobjtmplatedetaillist.textAlign) ? ((Convert.ToInt16(lobjtmplatedetaillist.textAlign) == 3) ? 0 : Convert.ToInt16(lobjtmplatedetaillist.textAlign)) : 0, line, xposition + liner, yposition - linevalue, lobjtmplatedetaillist.orientation != "" ? Convert.ToSingle(lobjtmplatedetaillist.orientation) : 0); }
                                                        liner = liner + 0;
                                                        linevalue = linevalue + Convert.ToInt32(lobjtmplatedetaillist.fontsize);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    else if (!string.IsNullOrWhiteSpace(lobjtmplatedetaillist.linebreak) || (lobjtmplatedetaillist.orientation != "" ? Convert.ToInt32(lobjtmplatedetaillist.orientation) : 0) > 0)
                                    {
                                        // No positive orientation reaches this branch, since those
                                        // already took the wrapped layouts. So here a non-blank
                                        // linebreak leads in, with wordwrap at 0 or below.
                                        if (invoiceText != null)
                                        {
                                            // All whitespace is stripped before LineBreakByChar
                                            // breaks the text by the linebreak setting, so "AB 12"
                                            // becomes "AB12". The font size is passed along too,
                                            // and the result is split on Environment.NewLine.
                                            wordwrappedWord = LineBreakByChar(Regex.Replace(Convert.ToString(PrintfieldResult), @"\s", ""), Convert.ToString(lobjtmplatedetaillist.linebreak), fontsize);
                                            var wordfont = wordwrappedWord.Split(new[] { Environment.NewLine }, StringSplitOptions.None);

                                            // orientation is parsed as a float again, so a blank
                                            // value throws here and ends the job through the outer
                                            // catch.
                                            if (Convert.ToSingle(lobjtmplatedetaillist.orientation) == 30)
                                            {
                                                liner = 0;
                                                linevalue = 0;
                                                foreach (var line in wordfont)
                                                {
                                                    if (!string.IsNullOrWhiteSpace(line)) { content.ShowTextAligned(!string.IsNullOrWhiteSpace(lobjtmplatedetaillist.textAlign) ? ((Convert.ToInt16(lobjtmplatedetaillist.textAlign) == 3) ? 0 : Convert.ToInt16(lobjtmplatedetaillist.textAlign)) : 0, line, xposition + liner, yposition - linevalue, lobjtmplatedetaillist.orientation != "" ? Convert.ToSingle(lobjtmplatedetaillist.orientation) : 0); }
                                                    liner = liner + 5;
                                                    linevalue = linevalue + 8;
                                                }
                                            }
                                            else if (Convert.ToSingle(lobjtmplatedetaillist.orientation) == 60)
                                            {
                                                liner = 0;
                                                linevalue = 0;
                                                foreach (var line in wordfont)
                                                {
                                                    if (!string.IsNullOrWhiteSpace(line)) { content.ShowTextAligned(!string.IsNullOrWhiteSpace(lobjtmplatedetaillist.textAlign) ? ((Convert.ToInt16(lobjtmplatedetaillist.textAlign) == 3) ? 0 : Convert.ToInt16(lobjtmplatedetaillist.textAlign)) : 0, line, xposition + liner, yposition - linevalue, lobjtmplatedetaillist.orientation != "" ? Convert.ToSingle(lobjtmplatedetaillist.orientation) : 0); }
                                                    liner = liner + 8;
                                                    linevalue = linevalue + 6;
                                                }
                                            }
                                            else if (Convert.ToSingle(lobjtmplatedetaillist.orientation) == 90)
                                            {
                                                liner = Convert.ToInt16(lobjtmplatedetaillist.fontsize);
                                                linevalue = 0;
                                                if (!string.IsNullOrWhiteSpace(lobjtmplatedetaillist.textAlign) && Convert.ToInt16(lobjtmplatedetaillist.textAlign) == 1) // Centre
                                                {
                                                    frmgetsize ObjForm = new frmgetsize(wordwrappedWord, lobjtmplatedetaillist.fontsize);
                                                    ObjForm.Show();
                                                    ObjForm.Hide();
                                                    string ObjheightVal = ObjForm.valH;
                                                    yposition = yposition + Convert.ToInt16(ObjheightVal) / 4f;
                                                    ObjForm.Close();
                                                    linevalue = 0;
                                                }
                                                foreach (var line in wordfont)
                                                {
                                                    if (!string.IsNullOrWhiteSpace(line)) { content.ShowTextAligned(!string.IsNullOrWhiteSpace(lobjtmplatedetaillist.textAlign) ? ((Convert.ToInt16(lobjtmplatedetaillist.textAlign) == 3) ? 0 : Convert.ToInt16(lobjtmplatedetaillist.textAlign)) : 0, line, xposition + liner, yposition - linevalue, lobjtmplatedetaillist.orientation != "" ? Convert.ToSingle(lobjtmplatedetaillist.orientation) : 0); }
                                                    liner = liner + Convert.ToInt32(lobjtmplatedetaillist.fontsize);
                                                    linevalue = linevalue + 0;
                                                }
                                            }
                                            else if (Convert.ToSingle(lobjtmplatedetaillist.orientation) == 180)
                                            {
                                                liner = -2;
                                                linevalue = 0;
                                                if (!string.IsNullOrWhiteSpace(lobjtmplatedetaillist.textAlign) && Convert.ToInt16(lobjtmplatedetaillist.textAlign) == 1) // Centre
                                                {
                                                    frmgetsize ObjForm = new frmgetsize(wordwrappedWord, lobjtmplatedetaillist.fontsize);
                                                    ObjForm.Show();
                                                    ObjForm.Hide();
                                                    string ObjheightVal = ObjForm.valW;
                                                    xposition = xposition - Convert.ToInt16(ObjForm.valH) / 4f;
                                                    ObjForm.Close();
                                                    linevalue = 0;
                                                }
                                                Array.Reverse(wordfont);
                                                foreach (var line in wordfont)
                                                {
                                                    if (!string.IsNullOrWhiteSpace(line)) { content.ShowTextAligned(!string.IsNullOrWhiteSpace(lobjtmplatedetaillist.textAlign) ? ((Convert.ToInt16(lobjtmplatedetaillist.textAlign) == 3) ? 0 : Convert.ToInt16(lobjtmplatedetaillist.textAlign)) : 0, line, xposition + liner, yposition - linevalue, lobjtmplatedetaillist.orientation != "" ? Convert.ToSingle(lobjtmplatedetaillist.orientation) : 0); }
                                                    liner = liner + 0;
                                                    linevalue = linevalue + Convert.ToInt32(lobjtmplatedetaillist.fontsize);
                                                }
                                            }
                                            else if (Convert.ToSingle(lobjtmplatedetaillist.orientation) == 270)
                                            {
                                                liner = 18;
                                                linevalue = 0;
                                                if (!string.IsNullOrWhiteSpace(lobjtmplatedetaillist.textAlign) && Convert.ToInt16(lobjtmplatedetaillist.textAlign) == 1) // Centre
                                                {
                                                    liner = 18;
                                                    frmgetsize ObjForm = new frmgetsize(wordwrappedWord, lobjtmplatedetaillist.fontsize);
                                                    ObjForm.Show();
                                                    ObjForm.Hide();
                                                    string ObjheightVal = ObjForm.valH;
                                                    yposition = yposition - Convert.ToInt16(ObjheightVal) / 4f;
                                                    ObjForm.Close();
                                                    linevalue = 5;
                                                }
                                                foreach (var line in wordfont)
                                                {
                                                    if (!string.IsNullOrWhiteSpace(line)) { content.ShowTextAligned(!string.IsNullOrWhiteSpace(lobjtmplatedetaillist.textAlign) ? ((Convert.ToInt16(lobjtmplatedetaillist.textAlign) == 3) ? 0 : Convert.ToInt16(lobjtmplatedetaillist.textAlign)) : 0, line, xposition - liner, yposition - linevalue, lobjtmplatedetaillist.orientation != "" ? Convert.ToSingle(lobjtmplatedetaillist.orientation) : 0); }
                                                    liner = liner + Convert.ToInt32(lobjtmplatedetaillist.fontsize);
                                                    linevalue = linevalue + 0;
                                                }
                                            }
                                            else if (Convert.ToSingle(lobjtmplatedetaillist.orientation) == 45)
                                            {
                                                liner = 0;
                                                linevalue = 0;
                                                foreach (var line in wordfont)
                                                {
                                                    if (!string.IsNullOrWhiteSpace(line)) { content.ShowTextAligned(!string.IsNullOrWhiteSpace(lobjtmplatedetaillist.textAlign) ? ((Convert.ToInt16(lobjtmplatedetaillist.textAlign) == 3) ? 0 : Convert.ToInt16(lobjtmplatedetaillist.textAlign)) : 0, line, xposition + liner, yposition - linevalue, lobjtmplatedetaillist.orientation != "" ? Convert.ToSingle(lobjtmplatedetaillist.orientation) : 0); }
                                                    liner = liner + 7;
                                                    linevalue = linevalue + 7;
                                                }
                                            }
                                            else if (Convert.ToSingle(lobjtmplatedetaillist.orientation) == 360 || Convert.ToSingle(lobjtmplatedetaillist.orientation) == 0)
                                            {
                                                // Horizontal line-broken text drops one font size
                                                // per line.
                                                liner = 0;
                                                linevalue = 0;
                                                // For centred text, frmgetsize is built with the
                                                // broken text and the template font size, shown and
                                                // then hidden, and its valH is read. xposition grows
                                                // by valH / 3.5, so a valH of "35" adds 10, and
                                                // linevalue starts at -3 so the first line sits 3
                                                // units above yposition. valH must be whole-number
                                                // text for Convert.ToInt16.
                                                if (!string.IsNullOrWhiteSpace(lobjtmplatedetaillist.textAlign) && Convert.ToInt16(lobjtmplatedetaillist.textAlign) == 1) // Centre
                                                {
                                                    frmgetsize ObjForm = new frmgetsize(wordwrappedWord, lobjtmplatedetaillist.fontsize);
                                                    ObjForm.Show();
                                                    ObjForm.Hide();
                                                    string ObjheightVal = ObjForm.valW;
                                                    // The shift is stored in xposition itself, which is
                                                    // only reset per field, so with several rows each
                                                    // later row moves a further valH / 3.5 to the right.
                                                    xposition = xposition + Convert.ToInt16(ObjForm.valH) / 3.5f;
                                                    ObjForm.Close();
                                                    linevalue = -Convert.ToInt32(3);
                                                }
                                                foreach (var line in wordfont)
                                                {
                                                    // With textAlign 1 the alignment argument is 1, so
                                                    // each line is centred on the shifted xposition.
                                                    if (!string.IsNullOrWhiteSpace(line)) { content.ShowTextAligned(!string.IsNullOrWhiteSpace(lobjtmplatedetaillist.textAlign) ? ((Convert.ToInt16(lobjtmplatedetaillist.textAlign) == 3) ? 0 : Convert.ToInt16(lobjtmplatedetaillist.textAlign)) : 0, line, xposition + liner, yposition - linevalue, lobjtmplatedetaillist.orientation != "" ? Convert.ToSingle(lobjtmplatedetaillist.orientation) : 0); }
                                                    liner = liner + 0;
                                                    linevalue = linevalue + Convert.ToInt32(lobjtmplatedetaillist.fontsize);
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Single-line text has four cases. textAlign 3 centres on
                                        // the page middle, LabelAlign 1 left-aligns from a
                                        // computed start, textAlign 1 with LabelAlign 0 centres
                                        // half a sample width right of xposition, and anything
                                        // else is drawn once at the template anchor.
                                        if (!string.IsNullOrWhiteSpace(lobjtmplatedetaillist.textAlign))
                                        {
                                            // A non-numeric textAlign throws in this conversion
                                            // and ends the job.
                                            if (Convert.ToInt16(lobjtmplatedetaillist.textAlign) == 3)
                                            {
                                                // textAlign 3 centres the value horizontally on the
                                                // page at yposition, always unrotated.
                                                content.ShowTextAligned(Element.ALIGN_CENTER, invoiceText.ToString(), left / 2, yposition, 0);
                                            }

                                            else if (!string.IsNullOrWhiteSpace(lobjtmplatedetaillist.LabelAlign) && Convert.ToInt16(lobjtmplatedetaillist.LabelAlign) == 1)
                                            {
                                                // The sample testdata, not the value, is measured in
                                                // bold Arial. The value then starts half that width
                                                // left of the page middle, so a 288-wide page and an
                                                // 80-wide sample start it at x 104.
                                                System.Windows.Forms.Form dummyFormForGraphics = new System.Windows.Forms.Form();
                                                System.Drawing.Graphics factoryGraphics = dummyFormForGraphics.CreateGraphics();

                                                Font font = new Font("Arial", fontsize, FontStyle.Bold);
                                                Size size = factoryGraphics.MeasureString(lobjtmplatedetaillist.testdata.ToString(), font).ToSize();
                                                font.Dispose();
                                                factoryGraphics.Dispose();
                                                dummyFormForGraphics.Dispose();
                                                // ToSize truncates the measured width before it is
                                                // halved.
                                                float Datasourcefont = size.Width / 2;
                                                Datasourcefont = left / 2 - Datasourcefont;
                                                content.ShowTextAligned(Element.ALIGN_LEFT, invoiceText.ToString(), Datasourcefont, yposition, 0);
                                            }


                                        }
                                        // LabelAlign 0 with textAlign 1 moves the centre anchor
                                        // half the measured sample width right of xposition, so
                                        // the line starts at xposition. A blank setting skips
                                        // this draw.
                                        if (!string.IsNullOrWhiteSpace(lobjtmplatedetaillist.textAlign) && !string.IsNullOrWhiteSpace(lobjtmplatedetaillist.LabelAlign)
                                            && (string.IsNullOrWhiteSpace(lobjtmplatedetaillist.LabelAlign) || Convert.ToInt16(lobjtmplatedetaillist.LabelAlign) == 0) && Convert.ToInt16(lobjtmplatedetaillist.textAlign) == 1)
                                        {
                                            System.Windows.Forms.Form dummyFormForGraphics = new System.Windows.Forms.Form();
                                            System.Drawing.Graphics factoryGraphics = dummyFormForGraphics.CreateGraphics();

                                            Font font = new Font("Arial", fontsize, FontStyle.Bold);
                                            Size size = factoryGraphics.MeasureString(lobjtmplatedetaillist.testdata.ToString(), font).ToSize();
                                            font.Dispose();
                                            factoryGraphics.Dispose();
                                            dummyFormForGraphics.Dispose();
                                            float Datasourcefont = size.Width / 2;
                                            Datasourcefont = xposition + Datasourcefont;
                                            content.ShowTextAligned(Element.ALIGN_CENTER, invoiceText.ToString(), Datasourcefont, yposition, 0);
                                        }
                                        // This skip rule differs from the rotated layouts:
                                        // textAlign 1 suppresses the default draw only when
                                        // LabelAlign is non-blank. So textAlign 1 with a blank
                                        // LabelAlign is drawn here, centred on xposition.
                                        if (!string.IsNullOrWhiteSpace(lobjtmplatedetaillist.textAlign) && (Convert.ToInt16(lobjtmplatedetaillist.textAlign) == 3 || (!string.IsNullOrWhiteSpace(lobjtmplatedetaillist.LabelAlign) && (Convert.ToInt16(lobjtmplatedetaillist.LabelAlign) == 1 || Convert.ToInt16(lobjtmplatedetaillist.textAlign) == 1)))) { }
                                        else
                                        {
                                            // The default draw uses the template alignment and
                                            // rotates by orientation, with a blank orientation
                                            // meaning 0.
                                            content.ShowTextAligned(!string.IsNullOrWhiteSpace(lobjtmplatedetaillist.textAlign) ? ((Convert.ToInt16(lobjtmplatedetaillist.textAlign) == 3) ? 0 : Convert.ToInt16(lobjtmplatedetaillist.textAlign)) : 0, invoiceText.ToString(), xposition, yposition, lobjtmplatedetaillist.orientation != "" ? Convert.ToSingle(lobjtmplatedetaillist.orientation) : 0);
                                        }
                                    }
                                }
                                // Closes the text block for this field once all its rows are
                                // drawn.
                                content.EndText();
                            }
                        }
                        // The copy counter advances after all fields are drawn, so every field on
                        // one page shares the same number.
                        otherPrintAndLblQty = otherPrintAndLblQty + 1;
                        // NewPage is requested only when more than one copy is wanted, which gives
                        // each copy its own page; with one copy the document keeps a single page.
                        if (otherPrintQty > 1)
                            document.NewPage();
                    }
                }
                // Closing the document and the writer finishes the PDF at outputstr; the
                // conversion step runs only after this.
                document.Close();
                writer.Close();
                // As at the start, an empty field list skips the conversion and print step.
                if (objtemplatedetailslist.Count > 0)
                {
                    // top and right are recomputed as the header width and height times 96, the
                    // same numbers as the page size.
                    top = Convert.ToSingle(templateheaderwidth) * 96;
                    right = Convert.ToSingle(templateheaderheight) * 96;
                    // The template name, both sizes and printerName go to the conversion and print
                    // step, with an empty string as the last argument.
                    ConvertPdfToPrintMultipleImageCopies(Templatename, top, right,  printerName,"");
                }
            }

            catch (Exception ex)
            {
                // throw; rethrows the same exception with its original stack trace, so the caller
                // sees where a file, drawing or conversion error began.
                throw;
            }
            // templateoutput is never assigned, so the method returns an empty string on success;
            // a failure reaches the caller.
            return templateoutput;
        }
        #endregion
    }
}
