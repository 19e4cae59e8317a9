/*
 * Renders one label template into a single-page PDF whose size comes from the template header,
 * then passes that PDF to ConvertPdfToPrintImage. Each element in objtemplatedetailslist is read
 * once: its position and sizes are converted to PDF units, and its fieldtype selects a picture
 * (images and lines), one of five barcode kinds, or text. Values come from the objdatasource rows
 * by reflection on clsItemDetails, from each row's CustomItem dictionary when that lookup throws,
 * or from special source names such as static, TimeStamp, DateStamp, Static1 and the caller's lot,
 * Entry2 and custom columns. One object variable, sampletxt, carries the current value through
 * every branch, row and element.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.IO;
using ZXing;
using ZXing.Common;
using ZXing.QrCode;
using ZXing.Rendering;
using System.Xml.Linq;

using iTextSharp.text;
using iTextSharp.text.pdf;
using iTextSharp.text.pdf.qrcode;
using NReco.PdfRenderer;

namespace LabelConnector
{
    public partial class clsTemplateLabelXmlwork
    {
        /// <summary>
        /// Returns templateMethod, which is only ever assigned string.Empty, so a normal return
        /// always gives an empty string and the real output is the PDF on disk. objdatasource is
        /// walked as clsItemDetails objects: the loops cast each element to that type. The lot,
        /// Entry2 and custom column names are compared with lower-cased source names, so they only
        /// match when the caller passes them in lower case; a null name never matches.
        /// </summary>
        public string PrintTemplateForMultipleItems(string Templatename, string templateheaderwidth, string templateheaderheight, string TransType,
    int IdenticalCopyofLabel, string lstrlotno, string lotnocolumnname, string Entry2, string Entry2ColmnName, string lstrqtyonlable, string lstrcutsomcolumnvalue, string lstrconfigcustomfieldcoltext, List<clsTemplateLabelXmlwork> objtemplatedetailslist,
    ArrayList objdatasource, string PrinterName)
        {
            // These starting values are replaced from the header width and height before anything
            // is drawn. After that, Wemm and Hemm are the page size that every centering rule
            // below divides by two.
            float Hemm = 48, Wemm = 48;
            // Template positions and image heights are divided by pt to get PDF coordinates. An
            // xposition of "0.5" gives 0.5 / 0.010416 ≈ 48.0 and "1" gives about 96.0. x and y are
            // recomputed for each element, but several right-alignment steps in the text code
            // shift them further for the remaining rows of the same element.
            float pt = 0.010416F, x, y, fontsize;
            // Nullable in type only: each one is assigned for every element, 0 when the template
            // string is empty, so reading imgheight.Value in the barcode code never finds it
            // unset.
            float? imgheight, imgwidth, imgnewwidth;
            string gsPlayPath = string.Empty;

            // The method's return value. Its only assignments are string.Empty, here and at the
            // start of each Code 128 row, so nothing else is ever returned.
            string templateMethod = string.Empty;
            // Holds the current text after WordWrap or LineBreakByChar. Its "\r\n" breaks are what
            // divide it into the lines the text branches draw one by one.
            string formattedText = string.Empty;
            // sampletext, spelled without the x, holds the element's testdata after WordWrap.
            // Several centering steps measure this string, not the row value, so their offsets
            // depend on the sample text stored in the template.
            string sampletext = string.Empty;
            // Cursor for Static1 columns in a delimited source. It is reset to 0 at the start of
            // each delimited row and advanced each time a Static1 column takes a value, so the
            // first Static1 column reads the first ∬ entry, the second reads the second, and so
            // on.
            int location1 = 0;
            double number;
            double decimalnumber = 0;
            string trimValue = string.Empty;
            // QR code size in PDF units before it is rounded into imgWidth.
            double? trimvalone;
            bool result;
            // Running offsets between successive lines of multi-line text. Every orientation block
            // sets both before drawing and advances them per line, so the starting value of 48
            // never reaches a drawing call.
            float onnautto1Xmargin = 48;
            float onnautto1YMargin = 48;
            // Pixel size requested for a QR code. It is reset to 0 when a Code 128 element starts
            // and set from imgwidth for each QR element that has text.
            int imgWidth = 0;

            // Column names split out of a delimited datasource. The list is rebuilt for every row
            // of every delimited barcode or text element, so nothing carries over between them.
            List<string> lstBarCodeColms = null;
            string tempfilePath = string.Empty;
            string directory = string.Empty;

            // Settings reader used while rendering for SubItemOfBarcode, SOSyncExcelData,
            // SelectedCustomImageDirectoryPath, SelectedExcelDirectoryPath and LineBreakEnable.
            // Each value is fetched again at each use rather than kept in a local.
            QBConfiguration clsconfg = new QBConfiguration();

            // Path of the print image that belongs to this template, inside a subfolder named
            // after the template. Here it is only deleted when present.
            tempfilePath = System.Environment.ExpandEnvironmentVariables("%appdata%" + "\\QuickBooks Label Connector\\PdfPrintImagesList"
        + "\\" + Templatename + "\\" + Templatename + ".Tiff");
            // Output PDF path. serializationFile is later built from the same parts, so the two
            // variables name one file.
            directory = System.Environment.ExpandEnvironmentVariables("%appdata%" + "\\QuickBooks Label Connector\\ZPLPrint" + "\\" + Templatename + ".pdf");
            // Any exception anywhere below ends the render and reaches the caller. The PDF may then
            // be left unfinished, and ConvertPdfToPrintImage is not called.
            try
            {
                // A PDF left by an earlier render is removed before a new one is written under the
                // same name.
                if (System.IO.File.Exists(directory))
                {
                    // Forcing a collection and waiting for pending finalizers lets finalizable
                    // objects that still hold the file release their handles before File.Delete
                    // runs; without this a lingering handle can make the delete throw.
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                    System.IO.File.Delete(directory);
                }
                // The template's print image from an earlier render is removed as well, so no old
                // picture stays at that path while a new PDF is being produced.
                if (System.IO.File.Exists(tempfilePath))
                {
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                    System.IO.File.Delete(tempfilePath);
                }


                // citem exists only to obtain the clsItemDetails Type; no value of it is ever
                // read.
                clsItemDetails citem = null;
                citem = new clsItemDetails();
                // type is shared by every barcode and text branch. GetProperty on it is
                // case-sensitive, which is why each lookup below tries the name as written and
                // then again in lower case.
                System.Type type = citem.GetType();
                // Single object slot that carries the current value through every branch and row.
                // It can hold a string or a raw property value, and it is not cleared between
                // elements, so a branch that does not assign it first sees whatever the previous
                // element or row left there.
                object sampletxt = null;

                // Same path as directory; the FileStream opened below writes the PDF here.
                string serializationFile = System.Environment.ExpandEnvironmentVariables("%appdata%" + "\\QuickBooks Label Connector\\ZPLPrint" + "\\" + Templatename + ".pdf");
                // The ZPLPrint folder is created on first use, because opening the FileStream in a
                // missing folder throws.
                if (System.IO.Directory.Exists(System.Environment.ExpandEnvironmentVariables("%appdata%" + "\\QuickBooks Label Connector\\ZPLPrint")) == false)
                {
                    System.IO.Directory.CreateDirectory(System.Environment.ExpandEnvironmentVariables("%appdata%" + "\\QuickBooks Label Connector\\ZPLPrint"));
                }

                // Header sizes are multiplied by 96 to get the page size in PDF units: a width of
                // "2" gives 192 and a height of "1.25" gives 120. Convert.ToSingle reads the
                // strings with the current culture, so a decimal comma and a decimal point are
                // read differently depending on the machine's settings.
                Wemm = Convert.ToSingle(templateheaderwidth) * 96;
                Hemm = Convert.ToSingle(templateheaderheight) * 96;


                // The page is exactly Wemm by Hemm with all four margins 0, so every element
                // coordinate is measured from the page's lower-left corner.
                Document doc = new Document(new iTextSharp.text.Rectangle(Wemm, Hemm), 0, 0, 0, 0);
                // FileMode.Create creates the file or truncates an existing one. The writer keeps
                // the stream until the document is closed at the end.
                PdfWriter writer = PdfWriter.GetInstance(doc, new FileStream(serializationFile, FileMode.Create));
                // The document has to be open before DirectContent is taken and before anything is
                // drawn on it.
                doc.Open();
                // Every picture, barcode and text run goes straight onto this content layer at
                // absolute coordinates; nothing passes through the document's flowing layout.
                PdfContentByte cb = writer.DirectContent;
                Rectangle mod5 = new Rectangle(doc.PageSize);

                mod5.Left += doc.LeftMargin;
                mod5.Right -= doc.RightMargin;
                mod5.Top -= doc.TopMargin;
                mod5.Bottom += doc.BottomMargin;

                // With no elements the page stays empty and the print image step at the end is
                // skipped too.
                if (objtemplatedetailslist.Count > 0)
                {
                    // Elements are drawn in list order, so a later element paints over an earlier
                    // one where they overlap.
                    foreach (clsTemplateLabelXmlwork objtemplateEle in objtemplatedetailslist)
                    {
                        // The position strings are divided by pt; in PDF space y counts upward
                        // from the bottom edge of the page.
                        x = Convert.ToSingle(objtemplateEle.xposition) / pt;
                        y = Convert.ToSingle(objtemplateEle.yposition) / pt;
                        // An empty fontsize becomes 0. The barcode code reads 0 as "no
                        // human-readable text" and text drawn at size 0 has no visible height.
                        fontsize = (objtemplateEle.fontsize != "" ? Convert.ToSingle(objtemplateEle.fontsize) : 0);
                        // Image height in PDF units. The linear barcodes use it as their final bar
                        // height through ScaleAbsolute, so an empty imgheight draws them with zero
                        // height.
                        imgheight = (objtemplateEle.imgheight != "" ? Convert.ToSingle(objtemplateEle.imgheight) / pt : 0);
                        imgwidth = (objtemplateEle.imgwidth != "" ? Convert.ToSingle(objtemplateEle.imgwidth) / pt : 0);
                        imgnewwidth = (objtemplateEle.imgnewwidth != "" ? Convert.ToSingle(objtemplateEle.imgnewwidth) / pt : 0);
                        // Lines and images share one branch, so a "line" element is drawn as a
                        // picture: either a fixed one stored with the template or one named by a
                        // row's custom field.
                        if (objtemplateEle.fieldtype.ToLower().Trim() == "image" || objtemplateEle.fieldtype.ToLower().Trim() == "line")
                        {

                            // A datasourcetext of "0" or blank marks a fixed picture that belongs
                            // to the template rather than to any data row.
                            if (objtemplateEle.datasourcetext == "0" || String.IsNullOrWhiteSpace(objtemplateEle.datasourcetext))
                            {
                                if (!String.IsNullOrWhiteSpace(objtemplateEle.imagestring))
                                {
                                    // imagestring holds Base64 image data. FromBase64String throws
                                    // on malformed text, and nothing in this branch catches it, so
                                    // the outer handler ends the render.
                                    byte[] imageBytes = System.Convert.FromBase64String(objtemplateEle.imagestring);
                                    iTextSharp.text.Image imgs = iTextSharp.text.Image.GetInstance(imageBytes);
                                    // ScaleAbsolute overrides the ScaleToFit call before it, so
                                    // the picture is stretched to exactly half the stored imgwidth
                                    // and imgheight without keeping its aspect ratio. These are
                                    // the raw strings, not divided by pt: imgwidth "100" and
                                    // imgheight "60" give a 50 by 30 picture.
                                    imgs.ScaleToFit(Convert.ToSingle(objtemplateEle.imgwidth) / 2, Convert.ToSingle(objtemplateEle.imgheight) / 2);
                                    imgs.ScaleAbsolute(Convert.ToSingle(objtemplateEle.imgwidth) / 2, Convert.ToSingle(objtemplateEle.imgheight) / 2);
                                    // Positioned with the converted x and y, not the raw template
                                    // values.
                                    imgs.SetAbsolutePosition(x, y);
                                    // A blank orientation means no rotation; any other value must
                                    // parse as a number of degrees.
                                    imgs.RotationDegrees = (objtemplateEle.orientation != "" ? Convert.ToSingle(objtemplateEle.orientation) : 0);
                                    // Added directly to the content layer, on top of anything
                                    // drawn earlier.
                                    cb.AddImage(imgs);
                                }
                                else
                                {
                                    //Get Image from Default File
                                    iTextSharp.text.Image imgDefault = iTextSharp.text.Image.GetInstance
                                        (Environment.ExpandEnvironmentVariables("%appdata%" + "\\QuickBooks Label Connector\\Images\\" + "default.png"));
                                    // The fallback picture from the Images folder is sized at the
                                    // full imgwidth and imgheight, not halved as the stored
                                    // picture is: "100" and "60" draw it 100 by 60.
                                    imgDefault.ScaleToFit(Convert.ToSingle(objtemplateEle.imgwidth), Convert.ToSingle(objtemplateEle.imgheight));
                                    imgDefault.ScaleAbsolute(Convert.ToSingle(objtemplateEle.imgwidth), Convert.ToSingle(objtemplateEle.imgheight));

                                    imgDefault.SetAbsolutePosition(x, y);

                                    // Rotation follows the same rule as for the stored picture.
                                    imgDefault.RotationDegrees = (objtemplateEle.orientation != "" ? Convert.ToSingle(objtemplateEle.orientation) : 0);
                                    cb.AddImage(imgDefault);
                                }

                            }
                            else
                            {
                                try
                                {
                                    // Starts empty so a data set with no matching key produces an
                                    // empty file name.
                                    sampletxt = string.Empty;
                                    try
                                    {
                                        string str1 = string.Empty;
                                        // Every row is visited and each one overwrites sampletxt,
                                        // so the last row in objdatasource decides the file name.
                                        // If that row has neither key the name is empty even when
                                        // an earlier row matched.
                                        foreach (clsItemDetails objitem1 in objdatasource)
                                        {
                                            // CustomItem keys are looked up trimmed and in upper
                                            // case, so the dictionary is expected to hold
                                            // upper-case keys; "photo" in the template finds the
                                            // key "PHOTO".
                                            if (objitem1.CustomItem.ContainsKey(objtemplateEle.datasourcetext.ToString().Trim().ToUpper()))
                                            {
                                                objitem1.CustomItem.TryGetValue(objtemplateEle.datasourcetext.ToString().Trim().ToUpper(), out str1);
                                                sampletxt = str1;
                                            }
                                            else if (objitem1.CustomItem.ContainsKey(objtemplateEle.datasource.Trim().ToUpper()))
                                            {
                                                objitem1.CustomItem.TryGetValue(objtemplateEle.datasource.Trim().ToUpper(), out str1);
                                                sampletxt = str1;

                                            }
                                            else
                                            {
                                                sampletxt = string.Empty;
                                            }
                                        }
                                    }
                                    catch (Exception Ex)
                                    {
                                        // Any failure while reading the rows, such as an element
                                        // that is not a clsItemDetails, leaves the file name empty
                                        // instead of ending the render.
                                        sampletxt = string.Empty;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    sampletxt = string.Empty;
                                }
                                // Row pictures normally come from the configured custom image
                                // folder; sampletxt supplies the file name inside it.
                                string sFile1 = clsconfg.GetLabelConfigSettings("SelectedCustomImageDirectoryPath").ToString();
                                // For a folder C:\Img and a value "box.png" the path is
                                // C:\Img\box.png. An empty value gives the folder followed by a
                                // backslash, and File.Exists returns false for a folder, so
                                // nothing is drawn.
                                string ImgPath = sFile1 + "\\" + sampletxt;

                                // When Excel sync is set to "1" and an Excel path is configured,
                                // pictures are taken from the folder holding that file instead of
                                // the custom image folder.
                                if (clsconfg.GetLabelConfigSettings("SOSyncExcelData").ToString() == "1" && clsconfg.GetLabelConfigSettings("SelectedExcelDirectoryPath") != "")
                                {
                                    string sFile = clsconfg.GetLabelConfigSettings("SelectedExcelDirectoryPath").ToString();
                                    if (sFile != null && sFile != "")
                                    {
                                        // GetDirectoryName drops the file part: a setting of
                                        // C:\Data\items.xlsx gives C:\Data, and the picture path
                                        // becomes C:\Data\box.png.
                                        string directoryName = System.IO.Path.GetDirectoryName(sFile);
                                        ImgPath = directoryName + "\\" + sampletxt;
                                    }
                                }


                                // A missing file draws nothing for this element; unlike the
                                // fixed-picture case, no default picture is used.
                                if (File.Exists(ImgPath))
                                {
                                    // Any %variable% in the built path is expanded before the
                                    // picture is loaded.
                                    iTextSharp.text.Image imgs = iTextSharp.text.Image.GetInstance(
                                        Environment.ExpandEnvironmentVariables(ImgPath));
                                    // Data-bound pictures are drawn at half the stored width and
                                    // height, like the Base64 picture.
                                    imgs.ScaleToFit(Convert.ToSingle(objtemplateEle.imgwidth) / 2, Convert.ToSingle(objtemplateEle.imgheight) / 2);
                                    imgs.ScaleAbsolute(Convert.ToSingle(objtemplateEle.imgwidth) / 2, Convert.ToSingle(objtemplateEle.imgheight) / 2);
                                    imgs.SetAbsolutePosition(x, y);
                                    imgs.RotationDegrees = (objtemplateEle.orientation != "" ? Convert.ToSingle(objtemplateEle.orientation) : 0);
                                    cb.AddImage(imgs);
                                }
                            }
                        }
                        else
                        {
                            // Barcode elements dispatch on barcodetype in lower case: code128,
                            // qrcode, datamatrix, upc-a and code39. Any other type draws nothing
                            // for the element.
                            if (objtemplateEle.fieldtype.ToLower().Trim() == "barcode")
                            {
                                // Code 128 path: each row builds a text value, and the value from
                                // the last row is encoded once after the loop.
                                if (objtemplateEle.barcodetype.ToString().ToLower() == "code128")
                                {
                                    // One Barcode128 serves all rows of this element. Each row
                                    // overwrites its Code, and the appearance settings further
                                    // down are applied once after the row loop ends.
                                    Barcode128 code128 = new Barcode128();
                                    // Cleared here, though only the QR path later sets imgWidth.
                                    imgWidth = 0;

                                    // Because every pass assigns Code, the barcode drawn is the
                                    // one built from the last row of objdatasource. With no rows
                                    // Code is never set and nothing is drawn.
                                    for (int inew = 0; inew < objdatasource.Count; inew++)
                                    {
                                        templateMethod = string.Empty;
                                        // A fresh StringBuilder per row, so delimited values from
                                        // different rows are never joined into one Code 128
                                        // string.
                                        StringBuilder sb = new StringBuilder();

                                        // A non-empty delimiter means datasource lists several
                                        // columns whose values are joined, with the same
                                        // delimiter, into one barcode string.
                                        if (!string.IsNullOrEmpty(objtemplateEle.delimiter))
                                        {
                                            lstBarCodeColms = new List<string>();
                                            // Reset per row so the first Static1 column of each
                                            // row starts again at the first ∬ entry.
                                            location1 = 0;
                                            string tempDelim = objtemplateEle.delimiter;
                                            // Every delimiter occurrence becomes "~" before
                                            // splitting. datasource "ItemName|SalesPrice" with
                                            // delimiter "|" yields the columns ItemName and
                                            // SalesPrice; a "~" already present in datasource also
                                            // splits, whatever the delimiter is.
                                            string tmpdatasource = objtemplateEle.datasource.Replace(objtemplateEle.delimiter, "~");
                                            lstBarCodeColms = tmpdatasource.Split('~').ToList();
                                            foreach (string strcolnames in lstBarCodeColms)
                                            {
                                                // Property lookup by exact name after line breaks
                                                // are removed and the ends trimmed. Because
                                                // GetProperty is case-sensitive, "ItemName" and
                                                // "itemname" are different lookups.
                                                System.Reflection.PropertyInfo Td1 =
                         (type.GetProperty(strcolnames.ToString().Replace(Environment.NewLine, string.Empty).Trim()));

                                                // Second attempt with the lower-cased name. When
                                                // both fail Td1 stays null, and the GetValue call on
                                                // it further down throws, which moves control into
                                                // the CustomItem search in the catch block; that is
                                                // how custom fields are reached.
                                                if (Td1 == null)
                                                {
                                                    Td1 = (type.GetProperty(strcolnames.ToString().Replace(Environment.NewLine, string.Empty).Trim().ToLower()));
                                                }
                                                // Special names are checked before any property is
                                                // read, so a column called static or TimeStamp never
                                                // touches reflection.
                                                try
                                                {
                                                    // static uses the element's testdata as a literal
                                                    // value.
                                                    if (strcolnames.ToString().ToLower() == "static")
                                                    {
                                                        sampletxt = objtemplateEle.testdata.ToString();
                                                    }
                                                    else if (strcolnames.ToString().ToLower() == "Static1".ToLower())
                                                    {

                                                        string tmpErrDesc = objtemplateEle.datasourcetext.Replace(objtemplateEle.delimiter, "~");
                                                        List<string> lstErrDesc = tmpErrDesc.Split('~').ToList();
                                                        int counterInst = 0;
                                                        foreach (string strErrDesc in lstErrDesc)
                                                        {
                                                            // Example: datasourcetext "A∬red|B∬blue" with
                                                            // delimiter "|" and two Static1 columns gives "red"
                                                            // for the first and "blue" for the second.
                                                            string[] strVendorName = strErrDesc.Split('∬');
                                                            if (strVendorName.Length > 1)
                                                            {
                                                                // counterInst counts only pieces that contain ∬, so
                                                                // plain pieces do not use up a position. When there
                                                                // are fewer ∬ pieces than Static1 columns nothing is
                                                                // assigned and sampletxt keeps its previous value.
                                                                if (counterInst == location1)
                                                                {
                                                                    sampletxt = strVendorName[1];
                                                                    location1++;
                                                                    break;
                                                                }
                                                                else
                                                                    counterInst++;
                                                            }
                                                        }
                                                    }
                                                    //Add date and time stamping as data source into template designer
                                                    else if (strcolnames.ToString().ToLower() == "TimeStamp".ToLower())
                                                    {
                                                        // TimeStamp formats the current local time with the
                                                        // ModGlobal.TimeStamp format string; the clock is
                                                        // read separately for each element and row.
                                                        DateTime timenow = DateTime.Now;
                                                        sampletxt = timenow.ToString(ModGlobal.TimeStamp);
                                                    }
                                                    else if (strcolnames.ToString().ToLower() == "DateStamp".ToLower())
                                                    {
                                                        DateTime datenow = DateTime.Now;
                                                        // DateStamp adds ModGlobal.DateShift days to now and
                                                        // formats the result with ModGlobal.DataStamp. A
                                                        // DateShift of 7 prints the date a week ahead; a
                                                        // negative value moves back.
                                                        datenow = datenow.AddDays((double)ModGlobal.DateShift);
                                                        sampletxt = datenow.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                    }
                                                    else if (strcolnames.ToLower() == lstrconfigcustomfieldcoltext)
                                                    {
                                                        sampletxt = lstrcutsomcolumnvalue;
                                                    }
                                                    else if (strcolnames.ToLower() == lotnocolumnname)
                                                    {
                                                        sampletxt = lstrlotno;
                                                    }
                                                    else if (strcolnames.ToLower() == Entry2ColmnName)
                                                    {
                                                        sampletxt = Entry2;
                                                    }
                                                    else if (objtemplateEle.datasourcetext.ToLower() == "itemname".ToLower() && ((clsItemDetails)objdatasource[inew]).subitemof !=
null && clsconfg.GetLabelConfigSettings("SubItemOfBarcode") == "1")
                                                    { sampletxt = ((clsItemDetails)objdatasource[inew]).subitemof.ToString() + ":" + ((clsItemDetails)objdatasource[inew]).itemname.ToString(); }
                                                    else { sampletxt = Td1.GetValue((clsItemDetails)objdatasource[inew], null); }

                                                }
                                                catch (Exception ex)
                                                {
                                                    // Any failure above, including a column with no
                                                    // matching property, lands here; the value is
                                                    // cleared before the CustomItem search.
                                                    sampletxt = string.Empty;
                                                    try
                                                    {
                                                        string str1 = string.Empty;
                                                        // The search walks every row, not just the current
                                                        // one, and each row overwrites the result, so the
                                                        // last row's CustomItem decides what this column
                                                        // yields.
                                                        foreach (clsItemDetails objitem1 in objdatasource)
                                                        {
                                                            // The column name is trimmed and upper-cased to
                                                            // match the dictionary's keys.
                                                            if (objitem1.CustomItem.ContainsKey(strcolnames.ToString().Trim().ToUpper()))
                                                            {
                                                                objitem1.CustomItem.TryGetValue(strcolnames.ToString().Trim().ToUpper(), out str1);
                                                                sampletxt = str1;
                                                            }
                                                            else if (objitem1.CustomItem.ContainsKey(objtemplateEle.datasource.Trim().ToUpper()))
                                                            {
                                                                objitem1.CustomItem.TryGetValue(objtemplateEle.datasource.Trim().ToUpper(), out str1);
                                                                sampletxt = str1;

                                                            }
                                                            else
                                                            {
                                                                sampletxt = string.Empty;
                                                            }
                                                        }
                                                    }
                                                    catch (Exception ex1)
                                                    {
                                                        // A failure during the search gives an empty value,
                                                        // which the join then skips.
                                                        sampletxt = string.Empty;
                                                    }

                                                }
                                                // Null and empty values are left out entirely, so a
                                                // missing field produces neither an empty slot nor a
                                                // doubled delimiter.
                                                if (!String.IsNullOrEmpty(Convert.ToString(sampletxt)))
                                                {
                                                    sb.Append(sampletxt);
                                                    sb.Append(tempDelim);
                                                }
                                            }
                                            // The joined text only replaces sampletxt when
                                            // something was collected; otherwise sampletxt holds
                                            // the last column's null or empty result.
                                            if (sb.Length != 0)
                                            {
                                                // Removes the trailing delimiter. Values "ABC" and
                                                // "12.50" with "|" fill the builder with
                                                // "ABC|12.50|", and the result is "ABC|12.50".
                                                sampletxt = sb.ToString().Remove(sb.Length - objtemplateEle.delimiter.Length, objtemplateEle.delimiter.Length);

                                                // Any doubled ∬ left in the joined text is removed.
                                                sampletxt = sampletxt.ToString().Replace("∬∬", "");
                                                // Each "--" becomes one space, so "Red--XL" is
                                                // encoded as "Red XL".
                                                sampletxt = sampletxt.ToString().Replace("--", " ");

                                            }
                                        }
                                        else
                                        {
                                            // Single-field path: datasourcetext names one property
                                            // or special source, looked up the same two ways as a
                                            // delimited column.
                                            System.Reflection.PropertyInfo Td =
                                                 (type.GetProperty(objtemplateEle.datasourcetext.ToString().Replace(Environment.NewLine, string.Empty).Trim()));

                                            if (Td == null)
                                            {
                                                Td = (type.GetProperty(objtemplateEle.datasourcetext.ToString().Replace(Environment.NewLine, string.Empty).Trim().ToLower()));
                                            }

                                            try
                                            {
                                                // The special names here are static, the two stamps,
                                                // the caller's custom, lot and Entry2 columns,
                                                // salesprice and qtyonlabel, checked in that order.
                                                if (objtemplateEle.datasourcetext.ToString().ToLower() == "static")
                                                {
                                                    sampletxt = objtemplateEle.testdata.ToString();
                                                }
                                                else if (objtemplateEle.datasourcetext.ToString().ToLower() == "TimeStamp".ToLower())
                                                {
                                                    DateTime timenow = DateTime.Now;
                                                    sampletxt = timenow.ToString(ModGlobal.TimeStamp);
                                                }
                                                else if (objtemplateEle.datasourcetext.ToString().ToLower() == "DateStamp".ToLower())
                                                {
                                                    DateTime datenow = DateTime.Now;
                                                    datenow = datenow.AddDays((double)ModGlobal.DateShift);
                                                    sampletxt = datenow.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                }
                                                else if (objtemplateEle.datasourcetext.ToLower() == lstrconfigcustomfieldcoltext)
                                                {
                                                    sampletxt = lstrcutsomcolumnvalue;
                                                }
                                                else if (objtemplateEle.datasourcetext.ToLower() == lotnocolumnname)
                                                {
                                                    sampletxt = lstrlotno;
                                                }
                                                else if (objtemplateEle.datasourcetext.ToLower() == Entry2ColmnName)
                                                {
                                                    sampletxt = Entry2;
                                                }
                                                else if (objtemplateEle.datasourcetext.ToLower() == "salesprice")
                                                {
                                                    sampletxt = Td.GetValue((clsItemDetails)objdatasource[inew], null);
                                                    result = double.TryParse(sampletxt.ToString(), out number);
                                                    if (result)
                                                    {
                                                        // Non-numeric prices keep their text form unchanged.
                                                        sampletxt = Convert.ToDouble(sampletxt.ToString()).ToString("N2");
                                                    }
                                                    else
                                                    {
                                                        sampletxt = sampletxt.ToString();
                                                    }
                                                }
                                                else if (objtemplateEle.datasourcetext.ToLower() == "qtyonlabel")
                                                {
                                                    // qtyonlabel prints the caller's lstrqtyonlable for
                                                    // every row, whatever the row holds.
                                                    sampletxt = lstrqtyonlable;
                                                }

                                                else if (objtemplateEle.datasourcetext.ToLower() == "itemname".ToLower() && ((clsItemDetails)objdatasource[inew]).subitemof
    != null && clsconfg.GetLabelConfigSettings("SubItemOfBarcode") == "1")
                                                { sampletxt = ((clsItemDetails)objdatasource[inew]).subitemof.ToString() + ":" + ((clsItemDetails)objdatasource[inew]).itemname.ToString(); }

                                                else { sampletxt = Td.GetValue((clsItemDetails)objdatasource[inew], null); }

                                            }
                                            catch (Exception ex)
                                            {
                                                // Reached when the property is missing or its value
                                                // cannot be read or formatted; the search below
                                                // mirrors the delimited one, with datasourcetext as
                                                // the first key.
                                                sampletxt = string.Empty;
                                                try
                                                {
                                                    string str1 = string.Empty;
                                                    foreach (clsItemDetails objitem1 in objdatasource)
                                                    {
                                                        // datasourcetext is trimmed and upper-cased to match
                                                        // the CustomItem keys.
                                                        if (objitem1.CustomItem.ContainsKey(objtemplateEle.datasourcetext.ToString().Trim().ToUpper()))
                                                        {
                                                            objitem1.CustomItem.TryGetValue(objtemplateEle.datasourcetext.ToString().Trim().ToUpper(), out str1);
                                                            sampletxt = str1;
                                                        }
                                                        else if (objitem1.CustomItem.ContainsKey(objtemplateEle.datasource.Trim().ToUpper()))
                                                        {
                                                            objitem1.CustomItem.TryGetValue(objtemplateEle.datasource.Trim().ToUpper(), out str1);
                                                            sampletxt = str1;

                                                        }
                                                        else
                                                        {
                                                            sampletxt = string.Empty;
                                                        }

                                                    }
                                                }
                                                catch (Exception ex1)
                                                {
                                                    sampletxt = string.Empty;
                                                }
                                            }
                                        }

                                        //configure Sales Price to output as "N2" format on Barcode
                                        if (objtemplateEle.datasourcetext.ToLower().Trim() == "salesprice" && sampletxt != null)
                                        {
                                            // Sales price is checked again at encoding time. A
                                            // value already turned into "1,234.50" parses back to
                                            // 1234.5 under the same culture and stays "1,234.50";
                                            // non-numeric text is encoded as it is.
                                            result = double.TryParse(sampletxt.ToString(), out number);
                                            if (result)
                                            {
                                                code128.Code = Convert.ToDouble(sampletxt.ToString()).ToString("N2");
                                            }
                                            else
                                            {
                                                // sampletxt cannot be null inside this branch, so
                                                // this is always its text form.
                                                code128.Code = (sampletxt != null ? sampletxt.ToString() : string.Empty);
                                            }
                                        }
                                        else
                                        {
                                            // All other sources encode their text form; null
                                            // becomes an empty Code, which stops drawing below.
                                            code128.Code = (sampletxt != null ? sampletxt.ToString() : string.Empty);
                                        }
                                    }

                                    // Applied once to the single Barcode128 after the last row set
                                    // Code. GenerateChecksum makes iText add the check character,
                                    // and ChecksumText controls whether that character appears in
                                    // the printed text.
                                    code128.StartStopText = false;
                                    code128.ChecksumText = true;
                                    code128.GenerateChecksum = true;
                                    code128.CodeType = Barcode.EAN13;
                                    code128.Extended = true;
                                    // A failure while building or placing this barcode, such as a
                                    // non-numeric DataCharView, is caught by the empty handler
                                    // below: the element is skipped and rendering continues with
                                    // the next one.
                                    try
                                    {
                                        // An empty Code, including the case of no data rows, draws
                                        // nothing.
                                        if (code128.Code != null && code128.Code != string.Empty)
                                        {
                                            // Printed text is switched off when fontsize is 0 or
                                            // barcharvisible is false. Convert.ToBoolean accepts
                                            // "true" or "false" in any letter case and treats null
                                            // as false; any other text throws into the empty
                                            // handler.
                                            if (fontsize == 0 || !Convert.ToBoolean(objtemplateEle.barcharvisible))
                                            {
                                                code128.Font = null;
                                            }
                                            else
                                            {
                                                // DataCharView 0 puts the text above the bars with a
                                                // negative baseline; iText treats a positive
                                                // baseline as a distance below. Integer division
                                                // applies: fontsize 10 gives -(10 / 4) = -2 and
                                                // fontsize 3 gives 0, which iText also places above.
                                                if (Convert.ToInt32(objtemplateEle.DataCharView) == 0)
                                                {
                                                    code128.Baseline = Convert.ToSingle(-(Convert.ToInt32(fontsize) / 4));
                                                }
                                                else
                                                {
                                                    // Any other DataCharView puts the text below the
                                                    // bars, fontsize units down.
                                                    code128.Baseline = Convert.ToSingle(fontsize);
                                                }

                                                // DataCharAlign 0, 1 and 2 map to left, center and
                                                // right; any other number centers the text.
                                                switch (Convert.ToInt32(objtemplateEle.DataCharAlign))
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
                                                // Printed text always uses Helvetica with Cp1252
                                                // encoding, not embedded, at the element's fontsize.
                                                code128.Font = BaseFont.CreateFont("Helvetica", "Cp1252", false);
                                                code128.Size = fontsize;
                                            }
                                            // The narrowest bar width X is the raw imgwidth value,
                                            // not divided by pt, so "1" means bars one unit wide
                                            // and the total width grows with the length of Code.
                                            code128.X = Convert.ToSingle(objtemplateEle.imgwidth);
                                            // Bars and text are both drawn in black.
                                            iTextSharp.text.Image img128 = code128.CreateImageWithBarcode(cb, BaseColor.BLACK, BaseColor.BLACK);
                                            // The generated width is kept and the height forced to
                                            // imgheight, which is imgheight / pt; an empty
                                            // imgheight gives a flat barcode of height 0.
                                            img128.ScaleAbsolute(img128.Width, imgheight.Value);
                                            // LabelAlign "1" centers the barcode on the page along
                                            // its length: horizontally at 0 and 180 degrees,
                                            // vertically at 90 and 270. Other angles keep (x, y).
                                            if (objtemplateEle.LabelAlign == "1")
                                            {
                                                if (Convert.ToSingle(objtemplateEle.orientation) == 0)
                                                {
                                                    // Example: page width 192 and an image 100 wide put
                                                    // the left edge at 96 - 50 = 46, while y stays as
                                                    // set in the template.
                                                    img128.SetAbsolutePosition((Wemm / 2) - (img128.Width / 2), y);
                                                }
                                                else if (Convert.ToSingle(objtemplateEle.orientation) == 90)
                                                {
                                                    // At a quarter turn the barcode's length runs up the
                                                    // page, so its width is centered against Hemm while
                                                    // x is kept.
                                                    img128.SetAbsolutePosition(x, (Hemm / 2) - (img128.Width / 2));
                                                }
                                                else if (Convert.ToSingle(objtemplateEle.orientation) == 180)
                                                {
                                                    // Half turn: centered horizontally exactly as at 0
                                                    // degrees.
                                                    img128.SetAbsolutePosition((Wemm / 2) - (img128.Width / 2), y);
                                                }
                                                else if (Convert.ToSingle(objtemplateEle.orientation) == 270)
                                                {
                                                    // Three-quarter turn: centered vertically exactly as
                                                    // at 90 degrees.
                                                    img128.SetAbsolutePosition(x, (Hemm / 2) - (img128.Width / 2));
                                                }
                                                else
                                                {
                                                    img128.SetAbsolutePosition(x, y);
                                                }
                                            }
                                            else
                                            {
                                                img128.SetAbsolutePosition(x, y);
                                            }
                                            // Rotation is set after the position; a blank
                                            // orientation means 0 degrees.
                                            img128.RotationDegrees = (objtemplateEle.orientation != "" ? Convert.ToSingle(objtemplateEle.orientation) : 0);
                                            // Added to the content layer after the centering
                                            // decision.
                                            cb.AddImage(img128);
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                    }
                                }
                                else if (objtemplateEle.barcodetype.ToString().ToLower() == "qrcode")
                                {
                                    //To work on barcode with autoname
                                    string strFinalVal = string.Empty;
                                    string tmpValue = string.Empty;
                                    // For QR codes the StringBuilder is created once per element,
                                    // outside the row loop, so delimited values from all rows pile
                                    // up into one string before the trailing delimiter is removed.
                                    StringBuilder sb = new StringBuilder();
                                    // strFinalVal is rebuilt on each pass: after the loop it holds
                                    // the last row's value for a single source, or the join of
                                    // every row's values for a delimited source.
                                    for (int inew = 0; inew < objdatasource.Count; inew++)
                                    {
                                        if (!string.IsNullOrEmpty(objtemplateEle.delimiter))
                                        {
                                            lstBarCodeColms = new List<string>();
                                            // location1 restarts per row while the StringBuilder
                                            // does not, so each row's Static1 columns again start
                                            // at the first ∬ entry.
                                            location1 = 0;
                                            string tempDelim = objtemplateEle.delimiter;
                                            string tmpdatasource = objtemplateEle.datasource.Replace(objtemplateEle.delimiter, "~");
                                            // Column names come from datasource with the delimiter
                                            // mapped to "~", as in the Code 128 path.
                                            lstBarCodeColms = tmpdatasource.Split('~').ToList();
                                            foreach (string strcolnames in lstBarCodeColms)
                                            {
                                                // Same two-step property lookup: exact name, then
                                                // lower case; a null result throws on use and leads
                                                // to the catch path.
                                                System.Reflection.PropertyInfo Td1 =
                                                     (type.GetProperty(strcolnames.ToString().Replace(Environment.NewLine, string.Empty).Trim()));

                                                if (Td1 == null)
                                                {
                                                    Td1 = (type.GetProperty(strcolnames.ToString().Replace(Environment.NewLine, string.Empty).Trim().ToLower()));
                                                }
                                                try
                                                {
                                                    // The delimited QR path has no branches for the
                                                    // caller's custom, lot or Entry2 columns, so such
                                                    // columns resolve only through a property or the
                                                    // CustomItem search.
                                                    if (strcolnames.ToString().ToLower() == "static")
                                                    {
                                                        sampletxt = objtemplateEle.testdata.ToString();
                                                    }
                                                    else if (strcolnames.ToString().ToLower() == "Static1".ToLower())
                                                    {

                                                        // Static1 resolution matches the Code 128 path: the
                                                        // n-th Static1 column takes the text after ∬ in the
                                                        // n-th ∬-bearing piece of datasourcetext.
                                                        string tmpErrDesc = objtemplateEle.datasourcetext.Replace(objtemplateEle.delimiter, "~");
                                                        List<string> lstErrDesc = tmpErrDesc.Split('~').ToList();
                                                        int counterInst = 0;
                                                        foreach (string strErrDesc in lstErrDesc)
                                                        {
                                                            string[] strVendorName = strErrDesc.Split('∬');
                                                            if (strVendorName.Length > 1)
                                                            {
                                                                if (counterInst == location1)
                                                                {
                                                                    sampletxt = strVendorName[1];
                                                                    location1++;
                                                                    break;
                                                                }
                                                                else
                                                                    counterInst++;
                                                            }
                                                        }
                                                    }
                                                    //Add date and time stamping as data source into template designer
                                                    else if (strcolnames.ToString().ToLower() == "timestamp")
                                                    {
                                                        // TimeStamp uses ModGlobal.TimeStamp as the format
                                                        // string.
                                                        DateTime timenow = DateTime.Now;
                                                        sampletxt = timenow.ToString(ModGlobal.TimeStamp);
                                                    }
                                                    else if (strcolnames.ToString().ToLower() == "DateStamp".ToLower())
                                                    {
                                                        DateTime datenow = DateTime.Now;
                                                        // DateStamp shifts by ModGlobal.DateShift days
                                                        // before formatting with ModGlobal.DataStamp.
                                                        datenow = datenow.AddDays((double)ModGlobal.DateShift);
                                                        sampletxt = datenow.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                    }
                                                    //configure Sales Price to output as "N2" format on Barcode
                                                    else if (objtemplateEle.datasourcetext.ToLower() == "salesprice")
                                                    {
                                                        // This branch is chosen by datasourcetext, not by
                                                        // the column: when the element's source is
                                                        // salesprice, every column not caught above is read
                                                        // as a property and, if numeric, formatted with N2.
                                                        // A null Td1 throws here into the catch path.
                                                        sampletxt = Td1.GetValue((clsItemDetails)objdatasource[inew], null);
                                                        result = double.TryParse(sampletxt.ToString(), out number);
                                                        if (result)
                                                        {
                                                            sampletxt = Convert.ToDouble(sampletxt.ToString()).ToString("N2");
                                                        }
                                                        else
                                                        {
                                                            sampletxt = sampletxt.ToString();
                                                        }
                                                    }
                                                    else if (objtemplateEle.datasourcetext.ToLower() == "qtyonlabel")
                                                    {
                                                        // Also keyed on datasourcetext: a qtyonlabel element
                                                        // makes every remaining column yield lstrqtyonlable.
                                                        sampletxt = lstrqtyonlable;
                                                    }
                                                    else if (objtemplateEle.datasourcetext.ToLower() == "itemname".ToLower() && ((clsItemDetails)objdatasource[inew]).subitemof
    != null && clsconfg.GetLabelConfigSettings("SubItemOfBarcode") == "1")
                                                    { sampletxt = ((clsItemDetails)objdatasource[inew]).subitemof.ToString() + ":" + ((clsItemDetails)objdatasource[inew]).itemname.ToString(); }

                                                    else { sampletxt = Td1.GetValue((clsItemDetails)objdatasource[inew], null); }

                                                    // Appending happens inside the try, so a column that
                                                    // throws reaches the join only through the catch
                                                    // block below.
                                                    if (!String.IsNullOrEmpty(Convert.ToString(sampletxt)))
                                                    {
                                                        sb.Append(sampletxt);
                                                        sb.Append(tempDelim);
                                                    }
                                                }
                                                catch (Exception ex)
                                                {
                                                    // Here sampletxt is not cleared first, and every row
                                                    // whose CustomItem holds the column key appends its
                                                    // value, so a single column that fails can add one
                                                    // delimited value per matching row.
                                                    try
                                                    {
                                                        string str1 = string.Empty;
                                                        foreach (clsItemDetails objitem1 in objdatasource)
                                                        {
                                                            // Only the column's own key is tried; there is no
                                                            // fallback to the whole datasource string in this
                                                            // path.
                                                            if (objitem1.CustomItem.ContainsKey(strcolnames.ToString().Trim().ToUpper()))
                                                            {
                                                                objitem1.CustomItem.TryGetValue(strcolnames.ToString().Trim().ToUpper(), out str1);
                                                                sampletxt = str1;
                                                                if (!String.IsNullOrEmpty(Convert.ToString(sampletxt)))
                                                                {
                                                                    sb.Append(sampletxt);
                                                                    sb.Append(tempDelim);
                                                                }
                                                            }
                                                        }
                                                    }
                                                    catch (Exception ex1)
                                                    {
                                                        // On a failure in the search the value is cleared;
                                                        // anything appended before the failure stays in the
                                                        // builder.
                                                        sampletxt = string.Empty;
                                                    }
                                                }

                                            }
                                            // Checked after each row; since the builder only
                                            // grows, strFinalVal includes every earlier row's
                                            // values too.
                                            if (sb.Length != 0)
                                            {
                                                // Trailing delimiter removed from the accumulated
                                                // text: two rows giving "A","B" and "C","D" with "|"
                                                // produce "A|B|C|D".
                                                strFinalVal = sb.ToString().Remove(sb.Length - tempDelim.Length, tempDelim.Length);
                                                strFinalVal = strFinalVal.ToString().Replace("∬∬", "");
                                                strFinalVal = strFinalVal.ToString().Replace("--", " ");

                                            }
                                        }
                                        else
                                        {
                                            // Single-field path, looked up as in the Code 128
                                            // path.
                                            System.Reflection.PropertyInfo Td =
                                                 (type.GetProperty(objtemplateEle.datasourcetext.ToString().Replace(Environment.NewLine, string.Empty).Trim()));

                                            if (Td == null)
                                            {
                                                Td = (type.GetProperty(objtemplateEle.datasourcetext.ToString().Replace(Environment.NewLine, string.Empty).Trim().ToLower()));
                                            }

                                            try
                                            {
                                                // The single QR path has the full set of special
                                                // names, including the custom, lot and Entry2
                                                // columns that the delimited QR path lacks.
                                                if (objtemplateEle.datasourcetext.ToString().ToLower() == "static")
                                                {
                                                    sampletxt = objtemplateEle.testdata.ToString();
                                                }
                                                //Add date and time stamping as data source into template designer
                                                else if (objtemplateEle.datasourcetext.ToString().ToLower() == "TimeStamp".ToLower())
                                                {
                                                    DateTime timenow = DateTime.Now;
                                                    sampletxt = timenow.ToString(ModGlobal.TimeStamp);
                                                }
                                                else if (objtemplateEle.datasourcetext.ToString().ToLower() == "DateStamp".ToLower())
                                                {
                                                    DateTime datenow = DateTime.Now;
                                                    datenow = datenow.AddDays((double)ModGlobal.DateShift);
                                                    sampletxt = datenow.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                }
                                                else if (objtemplateEle.datasourcetext.ToLower() == lstrconfigcustomfieldcoltext)
                                                {
                                                    sampletxt = lstrcutsomcolumnvalue;
                                                }
                                                else if (objtemplateEle.datasourcetext.ToLower() == lotnocolumnname)
                                                {
                                                    sampletxt = lstrlotno;
                                                }
                                                else if (objtemplateEle.datasourcetext.ToLower() == Entry2ColmnName)
                                                {
                                                    sampletxt = Entry2;
                                                }
                                                #region Sales price and quantity on label
                                                //configure Sales Price to output as "N2" format on Barcode
                                                else if (objtemplateEle.datasourcetext.ToLower() == "salesprice")
                                                {
                                                    // Prices are formatted with N2 here and not again at
                                                    // encoding time.
                                                    sampletxt = Td.GetValue((clsItemDetails)objdatasource[inew], null);
                                                    result = double.TryParse(sampletxt.ToString(), out number);
                                                    if (result)
                                                    {
                                                        sampletxt = Convert.ToDouble(sampletxt.ToString()).ToString("N2");
                                                    }
                                                    else
                                                    {
                                                        sampletxt = sampletxt.ToString();
                                                    }
                                                }
                                                else if (objtemplateEle.datasourcetext.ToLower() == "qtyonlabel")
                                                {
                                                    sampletxt = lstrqtyonlable;
                                                }
                                                #endregion
                                                else if (objtemplateEle.datasourcetext.ToLower() == "itemname".ToLower() && ((clsItemDetails)objdatasource[inew]).subitemof
    != null && clsconfg.GetLabelConfigSettings("SubItemOfBarcode") == "1")
                                                { sampletxt = ((clsItemDetails)objdatasource[inew]).subitemof.ToString() + ":" + ((clsItemDetails)objdatasource[inew]).itemname.ToString(); }

                                                else { sampletxt = Td.GetValue((clsItemDetails)objdatasource[inew], null); }

                                            }
                                            catch (Exception ex)
                                            {
                                                // Failure path for a single QR source; the search
                                                // order is datasourcetext, then datasource, with the
                                                // last row deciding.
                                                sampletxt = string.Empty;
                                                try
                                                {
                                                    string str1 = string.Empty;
                                                    foreach (clsItemDetails objitem1 in objdatasource)
                                                    {
                                                        if (objitem1.CustomItem.ContainsKey(objtemplateEle.datasourcetext.ToString().Trim().ToUpper()))
                                                        {
                                                            objitem1.CustomItem.TryGetValue(objtemplateEle.datasourcetext.ToString().Trim().ToUpper(), out str1);
                                                            sampletxt = str1;
                                                        }
                                                        else if (objitem1.CustomItem.ContainsKey(objtemplateEle.datasource.Trim().ToUpper()))
                                                        {
                                                            objitem1.CustomItem.TryGetValue(objtemplateEle.datasource.Trim().ToUpper(), out str1);
                                                            sampletxt = str1;

                                                        }
                                                        else
                                                        {
                                                            sampletxt = string.Empty;
                                                        }
                                                    }
                                                }
                                                catch (Exception ex1)
                                                {
                                                    sampletxt = string.Empty;
                                                }
                                            }
                                            // Single-field result for this row; after the loop the
                                            // last row's value is the one encoded.
                                            // Convert.ToString turns null into an empty string.
                                            strFinalVal = Convert.ToString(sampletxt);
                                        }
                                    }

                                    try
                                    {
                                        // A blank or whitespace-only value draws no QR code.
                                        if (!string.IsNullOrWhiteSpace(strFinalVal))
                                        {
                                            // The size adds 0.25 to imgwidth before dividing by
                                            // pt: imgwidth "1" gives 1.25 / 0.010416 ≈ 120.0,
                                            // rounded to 120.
                                            double tempwidth = Convert.ToDouble(objtemplateEle.imgwidth) + 0.25;

                                            trimvalone = (objtemplateEle.imgwidth != "" ? tempwidth / pt : 0);

                                            // Math.Round on a decimal rounds halves to the even
                                            // neighbour, so 120.5 becomes 120 and 121.5 becomes
                                            // 122.
                                            imgWidth = (int)Math.Round(Convert.ToDecimal(trimvalone));
                                            // The same ∬∬ and "--" clean-up as the delimited join,
                                            // applied again to the final text so single-field
                                            // values get it too.
                                            strFinalVal = strFinalVal.Replace("∬∬", "");
                                            strFinalVal = strFinalVal.Replace("--", " ");

                                            // iText builds a square QR code of imgWidth by
                                            // imgWidth with no extra encoding hints.
                                            BarcodeQRCode qrcode = new BarcodeQRCode(strFinalVal, imgWidth, imgWidth, null);
                                            // Unlike the linear barcodes, the QR image is not
                                            // rescaled after creation; its size comes from the
                                            // request above.
                                            iTextSharp.text.Image gif = qrcode.GetImage();
                                            // Page-centering follows the Code 128 rules, using the
                                            // QR image width for both directions.
                                            if (objtemplateEle.LabelAlign == "1")
                                            {
                                                if (Convert.ToSingle(objtemplateEle.orientation) == 0)
                                                {
                                                    gif.SetAbsolutePosition((Wemm / 2) - (gif.Width / 2), y);
                                                }
                                                else if (Convert.ToSingle(objtemplateEle.orientation) == 90)
                                                {
                                                    gif.SetAbsolutePosition(x, (Hemm / 2) - (gif.Width / 2));
                                                }
                                                else if (Convert.ToSingle(objtemplateEle.orientation) == 180)
                                                {
                                                    gif.SetAbsolutePosition((Wemm / 2) - (gif.Width / 2), y);
                                                }
                                                else if (Convert.ToSingle(objtemplateEle.orientation) == 270)
                                                {
                                                    gif.SetAbsolutePosition(x, (Hemm / 2) - (gif.Width / 2));
                                                }
                                                else
                                                {
                                                    gif.SetAbsolutePosition(x, y);
                                                }
                                            }
                                            else
                                            {
                                                gif.SetAbsolutePosition(x, y);
                                            }
                                            // Rotation is set after the position; blank means 0
                                            // degrees.
                                            gif.RotationDegrees = (objtemplateEle.orientation != "" ? Convert.ToSingle(objtemplateEle.orientation) : 0);
                                            // Any failure here, such as an imgwidth that does not
                                            // parse, is swallowed by the empty handler below and
                                            // the element is skipped.
                                            cb.AddImage(gif);
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                    }
                                }
                                else if (objtemplateEle.barcodetype.ToString().ToLower() == "datamatrix")
                                {
                                    //To work on barcode with autoname
                                    string strFinalVal = string.Empty;
                                    string tmpValue = string.Empty;
                                    // As for QR, one StringBuilder collects delimited values
                                    // across all rows of the element.
                                    StringBuilder sb = new StringBuilder();
                                    // Row handling mirrors the QR path; only the encoder after the
                                    // loop differs.
                                    for (int inew = 0; inew < objdatasource.Count; inew++)
                                    {
                                        if (!string.IsNullOrEmpty(objtemplateEle.delimiter))
                                        {
                                            lstBarCodeColms = new List<string>();
                                            // Static1 cursor restarts for each row.
                                            location1 = 0;
                                            string tempDelim = objtemplateEle.delimiter;
                                            string tmpdatasource = objtemplateEle.datasource.Replace(objtemplateEle.delimiter, "~");
                                            lstBarCodeColms = tmpdatasource.Split('~').ToList();
                                            foreach (string strcolnames in lstBarCodeColms)
                                            {
                                                System.Reflection.PropertyInfo Td1 =
                                                     (type.GetProperty(strcolnames.ToString().Replace(Environment.NewLine, string.Empty).Trim()));

                                                if (Td1 == null)
                                                {
                                                    Td1 = (type.GetProperty(strcolnames.ToString().Replace(Environment.NewLine, string.Empty).Trim().ToLower()));
                                                }
                                                try
                                                {
                                                    // The delimited Data Matrix path lacks the custom,
                                                    // lot and Entry2 branches, as the delimited QR path
                                                    // does.
                                                    if (strcolnames.ToString().ToLower() == "static")
                                                    {
                                                        sampletxt = objtemplateEle.testdata.ToString();
                                                    }
                                                    else if (strcolnames.ToString().ToLower() == "Static1".ToLower())
                                                    {

                                                        // Static1 texts come from the ∬ pieces of
                                                        // datasourcetext, in order of the Static1 columns.
                                                        string tmpErrDesc = objtemplateEle.datasourcetext.Replace(objtemplateEle.delimiter, "~");
                                                        List<string> lstErrDesc = tmpErrDesc.Split('~').ToList();
                                                        int counterInst = 0;
                                                        foreach (string strErrDesc in lstErrDesc)
                                                        {
                                                            string[] strVendorName = strErrDesc.Split('∬');
                                                            if (strVendorName.Length > 1)
                                                            {
                                                                if (counterInst == location1)
                                                                {
                                                                    sampletxt = strVendorName[1];
                                                                    location1++;
                                                                    break;
                                                                }
                                                                else
                                                                    counterInst++;
                                                            }
                                                        }
                                                    }
                                                    //Add date and time stamping as data source into template designer
                                                    else if (strcolnames.ToString().ToLower() == "timestamp")
                                                    {
                                                        DateTime timenow = DateTime.Now;
                                                        sampletxt = timenow.ToString(ModGlobal.TimeStamp);
                                                    }
                                                    else if (strcolnames.ToString().ToLower() == "DateStamp".ToLower())
                                                    {
                                                        DateTime datenow = DateTime.Now;
                                                        datenow = datenow.AddDays((double)ModGlobal.DateShift);
                                                        sampletxt = datenow.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                    }
                                                    //configure Sales Price to output as "N2" format on Barcode
                                                    else if (objtemplateEle.datasourcetext.ToLower() == "salesprice")
                                                    {
                                                        // Keyed on datasourcetext, as in the QR path: a
                                                        // salesprice element reads every remaining column as
                                                        // a property and formats numbers with N2.
                                                        sampletxt = Td1.GetValue((clsItemDetails)objdatasource[inew], null);
                                                        result = double.TryParse(sampletxt.ToString(), out number);
                                                        if (result)
                                                        {
                                                            sampletxt = Convert.ToDouble(sampletxt.ToString()).ToString("N2");
                                                        }
                                                        else
                                                        {
                                                            sampletxt = sampletxt.ToString();
                                                        }
                                                    }
                                                    else if (objtemplateEle.datasourcetext.ToLower() == "qtyonlabel")
                                                    {
                                                        // A qtyonlabel element makes every remaining column
                                                        // yield lstrqtyonlable.
                                                        sampletxt = lstrqtyonlable;
                                                    }
                                                    else if (objtemplateEle.datasourcetext.ToLower() == "itemname".ToLower() && ((clsItemDetails)objdatasource[inew]).subitemof
    != null && clsconfg.GetLabelConfigSettings("SubItemOfBarcode") == "1")
                                                    { sampletxt = ((clsItemDetails)objdatasource[inew]).subitemof.ToString() + ":" + ((clsItemDetails)objdatasource[inew]).itemname.ToString(); }

                                                    else { sampletxt = Td1.GetValue((clsItemDetails)objdatasource[inew], null); }

                                                    // Values are appended inside the try, so a failing
                                                    // column only contributes through the catch below.
                                                    if (!String.IsNullOrEmpty(Convert.ToString(sampletxt)))
                                                    {
                                                        sb.Append(sampletxt);
                                                        sb.Append(tempDelim);
                                                    }
                                                }
                                                catch (Exception ex)
                                                {
                                                    // The fallback appends each row's matching
                                                    // CustomItem value, as in the QR path, without
                                                    // clearing sampletxt first.
                                                    try
                                                    {
                                                        string str1 = string.Empty;
                                                        foreach (clsItemDetails objitem1 in objdatasource)
                                                        {
                                                            if (objitem1.CustomItem.ContainsKey(strcolnames.ToString().Trim().ToUpper()))
                                                            {
                                                                objitem1.CustomItem.TryGetValue(strcolnames.ToString().Trim().ToUpper(), out str1);
                                                                sampletxt = str1;
                                                                if (!String.IsNullOrEmpty(Convert.ToString(sampletxt)))
                                                                {
                                                                    sb.Append(sampletxt);
                                                                    sb.Append(tempDelim);
                                                                }
                                                            }
                                                        }
                                                    }
                                                    catch (Exception ex1)
                                                    {
                                                        sampletxt = string.Empty;
                                                    }
                                                }

                                            }
                                            // The join is trimmed and cleaned only when something
                                            // was collected; otherwise strFinalVal keeps its
                                            // previous value, empty at first.
                                            if (sb.Length != 0)
                                            {
                                                strFinalVal = sb.ToString().Remove(sb.Length - tempDelim.Length, tempDelim.Length);
                                                strFinalVal = strFinalVal.ToString().Replace("∬∬", "");
                                                strFinalVal = strFinalVal.ToString().Replace("--", " ");

                                            }
                                        }
                                        else
                                        {
                                            System.Reflection.PropertyInfo Td =
                                                 (type.GetProperty(objtemplateEle.datasourcetext.ToString().Replace(Environment.NewLine, string.Empty).Trim()));

                                            if (Td == null)
                                            {
                                                Td = (type.GetProperty(objtemplateEle.datasourcetext.ToString().Replace(Environment.NewLine, string.Empty).Trim().ToLower()));
                                            }

                                            try
                                            {
                                                // The single Data Matrix path has the full set of
                                                // special names, like the single QR path.
                                                if (objtemplateEle.datasourcetext.ToString().ToLower() == "static")
                                                {
                                                    sampletxt = objtemplateEle.testdata.ToString();
                                                }
                                                //Add date and time stamping as data source into template designer
                                                else if (objtemplateEle.datasourcetext.ToString().ToLower() == "TimeStamp".ToLower())
                                                {
                                                    DateTime timenow = DateTime.Now;
                                                    sampletxt = timenow.ToString(ModGlobal.TimeStamp);
                                                }
                                                else if (objtemplateEle.datasourcetext.ToString().ToLower() == "DateStamp".ToLower())
                                                {
                                                    DateTime datenow = DateTime.Now;
                                                    datenow = datenow.AddDays((double)ModGlobal.DateShift);
                                                    sampletxt = datenow.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                }
                                                else if (objtemplateEle.datasourcetext.ToLower() == lstrconfigcustomfieldcoltext)
                                                {
                                                    sampletxt = lstrcutsomcolumnvalue;
                                                }
                                                else if (objtemplateEle.datasourcetext.ToLower() == lotnocolumnname)
                                                {
                                                    sampletxt = lstrlotno;
                                                }
                                                else if (objtemplateEle.datasourcetext.ToLower() == Entry2ColmnName)
                                                {
                                                    sampletxt = Entry2;
                                                }
                                                #region Sales price and quantity on label
                                                //configure Sales Price to output as "N2" format on Barcode
                                                else if (objtemplateEle.datasourcetext.ToLower() == "salesprice")
                                                {
                                                    // N2 formatting happens only here for Data Matrix.
                                                    sampletxt = Td.GetValue((clsItemDetails)objdatasource[inew], null);
                                                    result = double.TryParse(sampletxt.ToString(), out number);
                                                    if (result)
                                                    {
                                                        sampletxt = Convert.ToDouble(sampletxt.ToString()).ToString("N2");
                                                    }
                                                    else
                                                    {
                                                        sampletxt = sampletxt.ToString();
                                                    }
                                                }
                                                else if (objtemplateEle.datasourcetext.ToLower() == "qtyonlabel")
                                                {
                                                    sampletxt = lstrqtyonlable;
                                                }
                                                #endregion
                                                else if (objtemplateEle.datasourcetext.ToLower() == "itemname".ToLower() && ((clsItemDetails)objdatasource[inew]).subitemof
    != null && clsconfg.GetLabelConfigSettings("SubItemOfBarcode") == "1")
                                                { sampletxt = ((clsItemDetails)objdatasource[inew]).subitemof.ToString() + ":" + ((clsItemDetails)objdatasource[inew]).itemname.ToString(); }

                                                else { sampletxt = Td.GetValue((clsItemDetails)objdatasource[inew], null); }

                                            }
                                            catch (Exception ex)
                                            {
                                                // Failure path: datasourcetext is tried first as a
                                                // CustomItem key, then datasource, and the last row
                                                // decides.
                                                sampletxt = string.Empty;
                                                try
                                                {
                                                    string str1 = string.Empty;
                                                    foreach (clsItemDetails objitem1 in objdatasource)
                                                    {
                                                        if (objitem1.CustomItem.ContainsKey(objtemplateEle.datasourcetext.ToString().Trim().ToUpper()))
                                                        {
                                                            objitem1.CustomItem.TryGetValue(objtemplateEle.datasourcetext.ToString().Trim().ToUpper(), out str1);
                                                            sampletxt = str1;
                                                        }
                                                        else if (objitem1.CustomItem.ContainsKey(objtemplateEle.datasource.Trim().ToUpper()))
                                                        {
                                                            objitem1.CustomItem.TryGetValue(objtemplateEle.datasource.Trim().ToUpper(), out str1);
                                                            sampletxt = str1;

                                                        }
                                                        else
                                                        {
                                                            sampletxt = string.Empty;
                                                        }
                                                    }
                                                }
                                                catch (Exception ex1)
                                                {
                                                    sampletxt = string.Empty;
                                                }
                                            }
                                            // Convert.ToString turns a null property value into an
                                            // empty string, which stops drawing below.
                                            strFinalVal = Convert.ToString(sampletxt);
                                        }
                                    }

                                    try
                                    {

                                        // A blank or whitespace-only value draws no Data Matrix.
                                        if (!string.IsNullOrWhiteSpace(strFinalVal))
                                        {
                                            // imgwidth serves as both pixel width and height, not
                                            // converted by pt, and must be an integer string:
                                            // Convert.ToInt32 rejects "1.5", and that exception is
                                            // swallowed below.
                                            int imgWidthHeight = Convert.ToInt32(objtemplateEle.imgwidth);
                                            int height = Convert.ToInt32(objtemplateEle.imgwidth);
                                            // A margin of 0 asks ZXing for no quiet zone around
                                            // the symbol.
                                            int margin = 0;

                                            // ZXing encodes the text as Data Matrix into raw pixel
                                            // data; the QrCodeEncodingOptions object supplies the
                                            // Width, Height and Margin settings.
                                            var barcodeWriter = new BarcodeWriterPixelData
                                            {
                                                Format = BarcodeFormat.DATA_MATRIX,
                                                Options = new QrCodeEncodingOptions
                                                {
                                                    Height = height,
                                                    Width = imgWidthHeight,
                                                    Margin = margin,
                                                }
                                            };

                                            // Write returns the rendered pixels; text that cannot
                                            // be encoded throws into the empty handler.
                                            var pixelData = barcodeWriter.Write(strFinalVal);

                                            // The pixels become a System.Drawing bitmap, which
                                            // iText turns into a PDF image, with BaseColor.BLACK
                                            // passed for any transparent pixels.
                                            iTextSharp.text.Image datamatrix = iTextSharp.text.Image.GetInstance(pixelData.ToBitmap(), BaseColor.BLACK);
                                            if (datamatrix != null)
                                            {
                                                // Centering follows the same rules as the other
                                                // barcodes, using the image width in both
                                                // directions.
                                                if (objtemplateEle.LabelAlign == "1")
                                                {
                                                    if (Convert.ToSingle(objtemplateEle.orientation) == 0)
                                                    {
                                                        datamatrix.SetAbsolutePosition((Wemm / 2) - (datamatrix.Width / 2), y);
                                                    }
                                                    else if (Convert.ToSingle(objtemplateEle.orientation) == 90)
                                                    {
                                                        datamatrix.SetAbsolutePosition(x, (Hemm / 2) - (datamatrix.Width / 2));
                                                    }
                                                    else if (Convert.ToSingle(objtemplateEle.orientation) == 180)
                                                    {
                                                        datamatrix.SetAbsolutePosition((Wemm / 2) - (datamatrix.Width / 2), y);
                                                    }
                                                    else if (Convert.ToSingle(objtemplateEle.orientation) == 270)
                                                    {
                                                        datamatrix.SetAbsolutePosition(x, (Hemm / 2) - (datamatrix.Width / 2));
                                                    }
                                                    else
                                                    {
                                                        datamatrix.SetAbsolutePosition(x, y);
                                                    }
                                                }
                                                else
                                                {
                                                    datamatrix.SetAbsolutePosition(x, y);
                                                }
                                                
                                                // Rotation and drawing only happen when an image was
                                                // produced.
                                                datamatrix.RotationDegrees = (objtemplateEle.orientation != "" ? Convert.ToSingle(objtemplateEle.orientation) : 0);
                                                cb.AddImage(datamatrix);
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                    }
                                }
                                else if (objtemplateEle.barcodetype.ToString().ToLower() == "upc-a")
                                {
                                    // A single BarcodeEAN handles UPC-A. Code is set only on rows
                                    // that pass the check-digit test, so the last passing row
                                    // decides what is drawn.
                                    BarcodeEAN ean13 = new BarcodeEAN();
                                    // UPC-A has no delimiter handling: each row reads only the
                                    // single source named by datasourcetext.
                                    for (int inew = 0; inew < objdatasource.Count; inew++)
                                    {
                                        // Same two-step property lookup as the other barcode
                                        // types.
                                        System.Reflection.PropertyInfo Td =
                                                 (type.GetProperty(objtemplateEle.datasourcetext.ToString().Replace(Environment.NewLine, string.Empty).Trim()));

                                        if (Td == null)
                                        {
                                            Td = (type.GetProperty(objtemplateEle.datasourcetext.ToString().Replace(Environment.NewLine, string.Empty).Trim().ToLower()));
                                        }

                                        try
                                        {
                                            // UPC-A special names are static, the two stamps, the
                                            // custom column, salesprice and qtyonlabel; there are
                                            // no lot or Entry2 branches.
                                            if (objtemplateEle.datasourcetext.ToString().ToLower() == "static")
                                            {
                                                sampletxt = objtemplateEle.testdata.ToString();
                                            }
                                            //Add date and time stamping as data source into template designer
                                            else if (objtemplateEle.datasourcetext.ToString().ToLower() == "TimeStamp".ToLower())
                                            {
                                                DateTime timenow = DateTime.Now;
                                                sampletxt = timenow.ToString(ModGlobal.TimeStamp);
                                            }
                                            else if (objtemplateEle.datasourcetext.ToString().ToLower() == "DateStamp".ToLower())
                                            {
                                                DateTime datenow = DateTime.Now;
                                                datenow = datenow.AddDays((double)ModGlobal.DateShift);
                                                sampletxt = datenow.ToString(Convert.ToString(ModGlobal.DataStamp));
                                            }
                                            else if (objtemplateEle.datasourcetext.ToLower() == lstrconfigcustomfieldcoltext)
                                            {
                                                sampletxt = lstrcutsomcolumnvalue;
                                            }
                                            #region Sales price and quantity on label
                                            //configure Sales Price to output as "N2" format on Barcode
                                            else if (objtemplateEle.datasourcetext.ToLower() == "salesprice")
                                            {
                                                // A null price throws at ToString and falls into the
                                                // CustomItem search below.
                                                sampletxt = Td.GetValue((clsItemDetails)objdatasource[inew], null);
                                                result = double.TryParse(sampletxt.ToString(), out number);
                                                if (result)
                                                {
                                                    sampletxt = Convert.ToDouble(sampletxt.ToString()).ToString("N2");
                                                }
                                                else
                                                {
                                                    sampletxt = sampletxt.ToString();
                                                }
                                            }
                                            else if (objtemplateEle.datasourcetext.ToLower() == "qtyonlabel")
                                            {
                                                // qtyonlabel prints the caller's quantity for every
                                                // row.
                                                sampletxt = lstrqtyonlable;
                                            }
                                            #endregion
                                            else if (objtemplateEle.datasourcetext.ToLower() == "itemname".ToLower() && ((clsItemDetails)objdatasource[inew]).subitemof
!= null && clsconfg.GetLabelConfigSettings("SubItemOfBarcode") == "1")
                                            { sampletxt = ((clsItemDetails)objdatasource[inew]).subitemof.ToString() + ":" + ((clsItemDetails)objdatasource[inew]).itemname.ToString(); }

                                            else { sampletxt = Td.GetValue((clsItemDetails)objdatasource[inew], null); }
                                        }
                                        catch (Exception ex)
                                        {
                                            // Failure path: datasourcetext first, then datasource,
                                            // last row deciding.
                                            sampletxt = string.Empty;
                                            try
                                            {
                                                string str1 = string.Empty;
                                                foreach (clsItemDetails objitem1 in objdatasource)
                                                {
                                                    if (objitem1.CustomItem.ContainsKey(objtemplateEle.datasourcetext.ToString().Trim().ToUpper()))
                                                    {
                                                        objitem1.CustomItem.TryGetValue(objtemplateEle.datasourcetext.ToString().Trim().ToUpper(), out str1);
                                                        sampletxt = str1;
                                                    }
                                                    else if (objitem1.CustomItem.ContainsKey(objtemplateEle.datasource.Trim().ToUpper()))
                                                    {
                                                        objitem1.CustomItem.TryGetValue(objtemplateEle.datasource.Trim().ToUpper(), out str1);
                                                        sampletxt = str1;

                                                    }
                                                    else
                                                    {
                                                        sampletxt = string.Empty;
                                                    }
                                                }
                                            }
                                            catch (Exception ex1)
                                            {
                                                sampletxt = string.Empty;
                                            }
                                        }
                                        // GetUPCDigit receives the value and openWith, and its
                                        // result is appended. For a null value only GetUPCDigit's
                                        // result remains, since adding null to a string adds
                                        // nothing.
                                        sampletxt = (sampletxt != null ? sampletxt.ToString() : null) + GetUPCDigit(Convert.ToString(sampletxt), openWith);
                                        // Code is assigned only when ValidateChecksumDigit accepts
                                        // the extended value or openWith["Digit"] is true;
                                        // otherwise this row leaves the previous Code in place.
                                        if (ValidateChecksumDigit(Convert.ToString(sampletxt)) || openWith["Digit"])
                                        {
                                            if (objtemplateEle.datasourcetext.ToLower().Trim() == "salesprice")
                                            {
                                                // Here the parse test reads testdata, while the
                                                // value formatted with N2 is the row's sampletxt.
                                                result = double.TryParse(objtemplateEle.testdata.Trim(), out number);
                                                if (result)
                                                {
                                                    ean13.Code = Convert.ToDouble(sampletxt.ToString()).ToString("N2");
                                                }
                                                else
                                                {
                                                    ean13.Code = (sampletxt != null ? sampletxt.ToString() : string.Empty);
                                                }
                                            }
                                            else
                                            {
                                                // All other sources use the extended text as Code.
                                                ean13.Code = (sampletxt != null ? sampletxt.ToString() : string.Empty);
                                            }
                                        }
                                    }

                                    // Applied once after the row loop. CodeType UPCA makes iText
                                    // draw the 12-digit UPC-A form.
                                    ean13.StartStopText = false;
                                    ean13.CodeType = Barcode.UPCA;
                                    ean13.Extended = true;
                                    try
                                    {
                                        // Nothing is drawn unless some row set a non-empty Code.
                                        if (ean13.Code != null && ean13.Code != string.Empty)
                                        {
                                            // Printed text rules match Code 128: off for fontsize
                                            // 0 or barcharvisible false, and for DataCharView 0 a
                                            // negative baseline puts it above the bars.
                                            if (fontsize == 0 || !Convert.ToBoolean(objtemplateEle.barcharvisible))
                                            {
                                                ean13.Font = null;
                                            }
                                            else
                                            {
                                                if (Convert.ToInt32(objtemplateEle.DataCharView) == 0)
                                                {
                                                    // Integer division again: fontsize 9 gives -(9 / 4)
                                                    // = -2.
                                                    ean13.Baseline = Convert.ToSingle(-(Convert.ToInt32(fontsize) / 4));
                                                }
                                                else
                                                {
                                                    ean13.Baseline = Convert.ToSingle(fontsize);
                                                }

                                                // DataCharAlign 0, 1, 2 give left, center, right;
                                                // anything else centers.
                                                switch (Convert.ToInt32(objtemplateEle.DataCharAlign))
                                                {
                                                    case 0:
                                                        ean13.TextAlignment = Element.ALIGN_LEFT;
                                                        break;
                                                    case 1:
                                                        ean13.TextAlignment = Element.ALIGN_CENTER;
                                                        break;
                                                    case 2:
                                                        ean13.TextAlignment = Element.ALIGN_RIGHT;
                                                        break;
                                                    default:
                                                        ean13.TextAlignment = Element.ALIGN_CENTER;
                                                        break;

                                                }
                                                // Printed text uses Helvetica in Cp1252 at fontsize.
                                                ean13.Font = BaseFont.CreateFont("Helvetica", "Cp1252", false);
                                                ean13.Size = fontsize;
                                            }
                                            // The narrowest bar width comes straight from
                                            // imgwidth, not divided by pt.
                                            ean13.X = Convert.ToSingle(objtemplateEle.imgwidth);
                                            iTextSharp.text.Image img128 = ean13.CreateImageWithBarcode(cb, BaseColor.BLACK, BaseColor.BLACK);
                                            // The generated width is kept and the height forced to
                                            // imgheight in PDF units.
                                            img128.ScaleAbsolute(img128.Width, imgheight.Value);
                                            // Centering follows the Code 128 rules.
                                            if (objtemplateEle.LabelAlign == "1")
                                            {
                                                if (Convert.ToSingle(objtemplateEle.orientation) == 0)
                                                {
                                                    img128.SetAbsolutePosition((Wemm / 2) - (img128.Width / 2), y);
                                                }
                                                else if (Convert.ToSingle(objtemplateEle.orientation) == 90)
                                                {
                                                    img128.SetAbsolutePosition(x, (Hemm / 2) - (img128.Width / 2));
                                                }
                                                else if (Convert.ToSingle(objtemplateEle.orientation) == 180)
                                                {
                                                    img128.SetAbsolutePosition((Wemm / 2) - (img128.Width / 2), y);
                                                }
                                                else if (Convert.ToSingle(objtemplateEle.orientation) == 270)
                                                {
                                                    img128.SetAbsolutePosition(x, (Hemm / 2) - (img128.Width / 2));
                                                }
                                                else
                                                {
                                                    img128.SetAbsolutePosition(x, y);
                                                }
                                            }
                                            else
                                            {
                                                img128.SetAbsolutePosition(x, y);
                                            }
                                            // Blank orientation means no rotation.
                                            img128.RotationDegrees = (objtemplateEle.orientation != "" ? Convert.ToSingle(objtemplateEle.orientation) : 0);
                                            cb.AddImage(img128);
                                        }
                                    }
                                    catch (Exception ex)
                                    { }
                                }
                                else if (objtemplateEle.barcodetype.ToString().ToLower() == "code39")
                                {
                                    // One Barcode39 per element; Code is overwritten on every row,
                                    // so the last row wins.
                                    Barcode39 code39 = new Barcode39();
                                    for (int inew = 0; inew < objdatasource.Count; inew++)
                                    {
                                        string strFinalVal = string.Empty;
                                        // A fresh builder per row, as for Code 128, so rows are
                                        // never joined.
                                        StringBuilder sb = new StringBuilder();

                                        // Delimited columns are split and resolved as in the other
                                        // barcode paths.
                                        if (!string.IsNullOrEmpty(objtemplateEle.delimiter))
                                        {
                                            lstBarCodeColms = new List<string>();
                                            // Static1 cursor restarts for each row.
                                            location1 = 0;
                                            string tempDelim = objtemplateEle.delimiter;
                                            string tmpdatasource = objtemplateEle.datasource.Replace(objtemplateEle.delimiter, "~");
                                            lstBarCodeColms = tmpdatasource.Split('~').ToList();
                                            foreach (string strcolnames in lstBarCodeColms)
                                            {
                                                // Exact-name lookup, then lower case; a null result
                                                // throws on use and leads to the CustomItem search.
                                                System.Reflection.PropertyInfo Td1 =
                     (type.GetProperty(strcolnames.ToString().Replace(Environment.NewLine, string.Empty).Trim()));

                                                if (Td1 == null)
                                                {
                                                    Td1 = (type.GetProperty(strcolnames.ToString().Replace(Environment.NewLine, string.Empty).Trim().ToLower()));
                                                }
                                                try
                                                {
                                                    // static uses testdata literally.
                                                    if (strcolnames.ToString().ToLower() == "static")
                                                    {
                                                        sampletxt = objtemplateEle.testdata.ToString();
                                                    }
                                                    else if (strcolnames.ToString().ToLower() == "Static1".ToLower())
                                                    {

                                                        // Static1 texts come from the ∬ pieces of
                                                        // datasourcetext, one per Static1 column in order.
                                                        string tmpErrDesc = objtemplateEle.datasourcetext.Replace(objtemplateEle.delimiter, "~");
                                                        List<string> lstErrDesc = tmpErrDesc.Split('~').ToList();
                                                        int counterInst = 0;
                                                        foreach (string strErrDesc in lstErrDesc)
                                                        {
                                                            string[] strVendorName = strErrDesc.Split('∬');
                                                            if (strVendorName.Length > 1)
                                                            {
                                                                if (counterInst == location1)
                                                                {
                                                                    sampletxt = strVendorName[1];
                                                                    location1++;
                                                                    break;
                                                                }
                                                                else
                                                                    counterInst++;
                                                            }
                                                        }
                                                    }
                                                    //Add date and time stamping as data source into template designer
                                                    else if (strcolnames.ToString().ToLower() == "TimeStamp".ToLower())
                                                    {
                                                        DateTime timenow = DateTime.Now;
                                                        sampletxt = timenow.ToString(ModGlobal.TimeStamp);
                                                    }
                                                    else if (strcolnames.ToString().ToLower() == "DateStamp".ToLower())
                                                    {
                                                        DateTime datenow = DateTime.Now;
                                                        datenow = datenow.AddDays((double)ModGlobal.DateShift);
                                                        sampletxt = datenow.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                    }

                                                    else if (strcolnames.ToLower() == lstrconfigcustomfieldcoltext)
                                                    {
                                                        sampletxt = lstrcutsomcolumnvalue;
                                                    }

                                                    else if (objtemplateEle.datasourcetext.ToLower() == "itemname".ToLower() && ((clsItemDetails)objdatasource[inew]).subitemof
    != null && clsconfg.GetLabelConfigSettings("SubItemOfBarcode") == "1")
                                                    { sampletxt = ((clsItemDetails)objdatasource[inew]).subitemof.ToString() + ":" + ((clsItemDetails)objdatasource[inew]).itemname.ToString(); }

                                                    else { sampletxt = Td1.GetValue((clsItemDetails)objdatasource[inew], null); }

                                                }
                                                catch (Exception ex)
                                                {
                                                    // Failure path: cleared, then the column key and the
                                                    // whole datasource string are tried in each row's
                                                    // CustomItem, the last row deciding.
                                                    sampletxt = string.Empty;
                                                    try
                                                    {
                                                        string str1 = string.Empty;
                                                        foreach (clsItemDetails objitem1 in objdatasource)
                                                        {
                                                            if (objitem1.CustomItem.ContainsKey(strcolnames.ToString().Trim().ToUpper()))
                                                            {
                                                                objitem1.CustomItem.TryGetValue(strcolnames.ToString().Trim().ToUpper(), out str1);
                                                                sampletxt = str1;
                                                            }
                                                            else if (objitem1.CustomItem.ContainsKey(objtemplateEle.datasource.Trim().ToUpper()))
                                                            {
                                                                objitem1.CustomItem.TryGetValue(objtemplateEle.datasource.Trim().ToUpper(), out str1);
                                                                sampletxt = str1;

                                                            }
                                                            else
                                                            {
                                                                sampletxt = string.Empty;
                                                            }
                                                        }
                                                    }
                                                    catch (Exception ex1)
                                                    {
                                                        sampletxt = string.Empty;
                                                    }

                                                }
                                                // Empty values are skipped so no empty slot appears
                                                // between delimiters.
                                                if (!String.IsNullOrEmpty(Convert.ToString(sampletxt)))
                                                {
                                                    sb.Append(sampletxt);
                                                    sb.Append(tempDelim);
                                                }
                                            }
                                            if (sb.Length != 0)
                                            {
                                                // Trailing delimiter removed; the ∬∬ and "--"
                                                // clean-up follows.
                                                sampletxt = sb.ToString().Remove(sb.Length - objtemplateEle.delimiter.Length, objtemplateEle.delimiter.Length);

                                                sampletxt = sampletxt.ToString().Replace("∬∬", "");
                                                sampletxt = sampletxt.ToString().Replace("--", " ");
                                            }
                                        }
                                        else
                                        {
                                            // Single-field Code 39 path; unlike Code 128 it has no
                                            // lot or Entry2 branches.
                                            System.Reflection.PropertyInfo Td =
                                                 (type.GetProperty(objtemplateEle.datasourcetext.ToString().Replace(Environment.NewLine, string.Empty).Trim()));

                                            if (Td == null)
                                            {
                                                Td = (type.GetProperty(objtemplateEle.datasourcetext.ToString().Replace(Environment.NewLine, string.Empty).Trim().ToLower()));
                                            }

                                            try
                                            {
                                                if (objtemplateEle.datasourcetext.ToString().ToLower() == "static")
                                                {
                                                    sampletxt = objtemplateEle.testdata.ToString();
                                                }
                                                //Add date and time stamping as data source into template designer
                                                else if (objtemplateEle.datasourcetext.ToString().ToLower() == "TimeStamp".ToLower())
                                                {
                                                    DateTime timenow = DateTime.Now;
                                                    sampletxt = timenow.ToString(ModGlobal.TimeStamp);
                                                }
                                                else if (objtemplateEle.datasourcetext.ToString().ToLower() == "DateStamp".ToLower())
                                                {
                                                    DateTime datenow = DateTime.Now;
                                                    datenow = datenow.AddDays((double)ModGlobal.DateShift);
                                                    sampletxt = datenow.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                }
                                                else if (objtemplateEle.datasourcetext.ToLower() == lstrconfigcustomfieldcoltext)
                                                {
                                                    sampletxt = lstrcutsomcolumnvalue;
                                                }
                                                #region Sales price and quantity on label
                                                else if (objtemplateEle.datasourcetext.ToLower() == "salesprice")
                                                {
                                                    // A null price throws at ToString and falls into the
                                                    // catch path.
                                                    sampletxt = Td.GetValue((clsItemDetails)objdatasource[inew], null);
                                                    result = double.TryParse(sampletxt.ToString(), out number);
                                                    if (result)
                                                    {
                                                        sampletxt = Convert.ToDouble(sampletxt.ToString()).ToString("N2");
                                                    }
                                                    else
                                                    {
                                                        sampletxt = sampletxt.ToString();
                                                    }
                                                }
                                                else if (objtemplateEle.datasourcetext.ToLower() == "qtyonlabel")
                                                {
                                                    sampletxt = lstrqtyonlable;
                                                }
                                                #endregion
                                                else if (objtemplateEle.datasourcetext.ToLower() == "itemname".ToLower() && ((clsItemDetails)objdatasource[inew]).subitemof
    != null && clsconfg.GetLabelConfigSettings("SubItemOfBarcode") == "1")
                                                { sampletxt = ((clsItemDetails)objdatasource[inew]).subitemof.ToString() + ":" + ((clsItemDetails)objdatasource[inew]).itemname.ToString(); }

                                                else { sampletxt = Td.GetValue((clsItemDetails)objdatasource[inew], null); }

                                            }
                                            catch (Exception ex)
                                            {
                                                // Failure path: datasourcetext, then datasource,
                                                // last row deciding.
                                                sampletxt = string.Empty;
                                                try
                                                {
                                                    string str1 = string.Empty;
                                                    foreach (clsItemDetails objitem1 in objdatasource)
                                                    {
                                                        if (objitem1.CustomItem.ContainsKey(objtemplateEle.datasourcetext.ToString().Trim().ToUpper()))
                                                        {
                                                            objitem1.CustomItem.TryGetValue(objtemplateEle.datasourcetext.ToString().Trim().ToUpper(), out str1);
                                                            sampletxt = str1;
                                                        }
                                                        else if (objitem1.CustomItem.ContainsKey(objtemplateEle.datasource.Trim().ToUpper()))
                                                        {
                                                            objitem1.CustomItem.TryGetValue(objtemplateEle.datasource.Trim().ToUpper(), out str1);
                                                            sampletxt = str1;

                                                        }
                                                        else
                                                        {
                                                            sampletxt = string.Empty;
                                                        }
                                                    }
                                                }
                                                catch (Exception ex1)
                                                {
                                                    sampletxt = string.Empty;
                                                }
                                            }
                                        }

                                        //configure Sales Price to output as "N2" format on Barcode
                                        if (objtemplateEle.datasourcetext.ToLower() == "salesprice" && sampletxt != null)
                                        {
                                            // Sales price is formatted with N2 again before
                                            // encoding; other values go in as text, and null
                                            // becomes an empty Code.
                                            result = double.TryParse(sampletxt.ToString(), out number);
                                            if (result)
                                            {
                                                code39.Code = Convert.ToDouble(sampletxt.ToString()).ToString("N2");
                                            }
                                            else
                                            {
                                                code39.Code = (sampletxt != null ? sampletxt.ToString() : string.Empty);
                                            }
                                        }
                                        else
                                        {
                                            code39.Code = (sampletxt != null ? sampletxt.ToString() : string.Empty);
                                        }
                                    }

                                    // StartStopText false keeps the * start and stop characters
                                    // out of the printed text.
                                    code39.StartStopText = false;
                                    // Extended makes iText encode full ASCII, so lower-case
                                    // letters and punctuation can be used in Code.
                                    code39.Extended = true;
                                    try
                                    {
                                        // An empty Code draws nothing; text, baseline and
                                        // alignment follow the same rules as the other linear
                                        // barcodes.
                                        if (code39.Code != null && code39.Code != string.Empty)
                                        {
                                            if (fontsize == 0 || !Convert.ToBoolean(objtemplateEle.barcharvisible))
                                            {
                                                code39.Font = null;
                                            }
                                            else
                                            {
                                                if (Convert.ToInt32(objtemplateEle.DataCharView) == 0)
                                                {
                                                    // DataCharView 0 puts the text above the bars;
                                                    // fontsize 12 gives a baseline of -3.
                                                    code39.Baseline = Convert.ToSingle(-(Convert.ToInt32(fontsize) / 4));
                                                }
                                                else
                                                {
                                                    code39.Baseline = Convert.ToSingle(fontsize);
                                                }

                                                switch (Convert.ToInt32(objtemplateEle.DataCharAlign))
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
                                                code39.Font = BaseFont.CreateFont("Helvetica", "Cp1252", false);
                                                code39.Size = fontsize;
                                            }
                                            // Narrowest bar width from imgwidth, height forced to
                                            // imgheight / pt, then the same centering rules as
                                            // Code 128.
                                            code39.X = Convert.ToSingle(objtemplateEle.imgwidth);
                                            iTextSharp.text.Image img128 = code39.CreateImageWithBarcode(cb, BaseColor.BLACK, BaseColor.BLACK);
                                            img128.ScaleAbsolute(img128.Width, imgheight.Value);
                                            if (objtemplateEle.LabelAlign == "1")
                                            {
                                                if (Convert.ToSingle(objtemplateEle.orientation) == 0)
                                                {
                                                    img128.SetAbsolutePosition((Wemm / 2) - (img128.Width / 2), y);
                                                }
                                                else if (Convert.ToSingle(objtemplateEle.orientation) == 90)
                                                {
                                                    img128.SetAbsolutePosition(x, (Hemm / 2) - (img128.Width / 2));
                                                }
                                                else if (Convert.ToSingle(objtemplateEle.orientation) == 180)
                                                {
                                                    img128.SetAbsolutePosition((Wemm / 2) - (img128.Width / 2), y);
                                                }
                                                else if (Convert.ToSingle(objtemplateEle.orientation) == 270)
                                                {
                                                    img128.SetAbsolutePosition(x, (Hemm / 2) - (img128.Width / 2));
                                                }
                                                else
                                                {
                                                    img128.SetAbsolutePosition(x, y);
                                                }
                                            }
                                            else
                                            {
                                                img128.SetAbsolutePosition(x, y);
                                            }
                                            // Blank orientation means no rotation.
                                            img128.RotationDegrees = (objtemplateEle.orientation != "" ? Convert.ToSingle(objtemplateEle.orientation) : 0);
                                            cb.AddImage(img128);
                                        }
                                    }
                                    catch (Exception eee)
                                    {

                                    }
                                }
                            }

                            else
                            {
                                // Set from the LineBreakEnable setting on each row; once true it
                                // stays true for the rest of this element.
                                bool newlineFortext = false;
                                // Marks a description-like source. It is set per row and not
                                // cleared within the element.
                                bool TempIsDescEnable = false;
                                string fontName = "Helvetica";
                                // FontType is a code "0" to "13"; null counts as "0", and an
                                // unknown code falls back to Helvetica.
                                string tmpFont = objtemplateEle.FontType;
                                //To set Default  Font if there is not selected Font name and set a text Style
                                if (tmpFont == null)
                                    tmpFont = "0";
                                // FontColor is a code "0" to "12" choosing one of iText's
                                // BaseColor constants; null or an unknown code gives black.
                                BaseColor dynamiccolor = BaseColor.BLACK;
                                string _clr = objtemplateEle.FontColor;
                                if (_clr == null)
                                    _clr = "0";
                                // Codes 0 to 3 are the Helvetica family, 4 to 7 Courier, 8 to 11
                                // Times, 12 Symbol and 13 ZapfDingbats: the standard PDF fonts,
                                // which need no font files.
                                switch (tmpFont)
                                {
                                    case "0":
                                        fontName = "Helvetica";
                                        break;
                                    case "1":
                                        fontName = "Helvetica-Bold";
                                        break;
                                    case "2":
                                        fontName = "Helvetica-BoldOblique";
                                        break;
                                    case "3":
                                        fontName = "Helvetica-Oblique";
                                        break;
                                    case "4":
                                        fontName = "Courier";
                                        break;
                                    case "5":
                                        fontName = "Courier-Bold";
                                        break;
                                    case "6":
                                        fontName = "Courier-BoldOblique";
                                        break;
                                    case "7":
                                        fontName = "Courier-Oblique";
                                        break;
                                    case "8":
                                        fontName = "Times-Roman";
                                        break;
                                    case "9":
                                        fontName = "Times-Bold";
                                        break;
                                    case "10":
                                        fontName = "Times-BoldItalic";
                                        break;
                                    case "11":
                                        fontName = "Times-Italic";
                                        break;
                                    case "12":
                                        fontName = "Symbol";
                                        break;
                                    case "13":
                                        fontName = "ZapfDingbats";
                                        break;
                                    default:
                                        fontName = "Helvetica";
                                        break;

                                }
                                // Code "2" gives white, which only shows on a dark background
                                // drawn by an earlier element.
                                switch (_clr)
                                {
                                    case "0":
                                        dynamiccolor = BaseColor.BLACK;
                                        break;
                                    case "1":
                                        dynamiccolor = BaseColor.GREEN;
                                        break;
                                    case "2":
                                        dynamiccolor = BaseColor.WHITE;
                                        break;
                                    case "3":
                                        dynamiccolor = BaseColor.MAGENTA;
                                        break;
                                    case "4":
                                        dynamiccolor = BaseColor.PINK;
                                        break;
                                    case "5":
                                        dynamiccolor = BaseColor.GRAY;
                                        break;
                                    case "6":
                                        dynamiccolor = BaseColor.BLUE;
                                        break;
                                    case "7":
                                        dynamiccolor = BaseColor.CYAN;
                                        break;
                                    case "8":
                                        dynamiccolor = BaseColor.DARK_GRAY;
                                        break;
                                    case "9":
                                        dynamiccolor = BaseColor.LIGHT_GRAY;
                                        break;
                                    case "10":
                                        dynamiccolor = BaseColor.ORANGE;
                                        break;
                                    case "11":
                                        dynamiccolor = BaseColor.RED;
                                        break;
                                    case "12":
                                        dynamiccolor = BaseColor.YELLOW;
                                        break;
                                    default:
                                        dynamiccolor = BaseColor.BLACK;
                                        break;

                                }

                                // The fill colour applies to all text drawn for this element.
                                cb.SetColorFill(dynamiccolor);
                                // Everything up to EndText is one text object; ShowTextAligned has
                                // to be called inside it.
                                cb.BeginText();
                                // FontFactory maps the standard font name to its BaseFont; with
                                // fontsize 0 the text has no visible size.
                                cb.SetFontAndSize(FontFactory.GetFont(fontName).BaseFont, fontsize);
                                // Starting text position only; every ShowTextAligned call below
                                // passes its own coordinates.
                                cb.SetTextMatrix(x, y);
                                // Each data row is drawn in turn at the element's coordinates, so
                                // with several rows their texts land on top of each other unless
                                // an alignment step has moved x or y between rows.
                                for (int inew = 0; inew < objdatasource.Count; inew++)
                                {
                                    string strFinalVal = string.Empty;
                                    StringBuilder sb = new StringBuilder();
                                    // Delimited text joins several columns the same way as the
                                    // barcodes, with the description trimming rules added.
                                    if (!string.IsNullOrEmpty(objtemplateEle.delimiter))
                                    {
                                        lstBarCodeColms = new List<string>();
                                        // Static1 cursor restarts for each row.
                                        location1 = 0;
                                        string tempDelim = objtemplateEle.delimiter;
                                        string tmpdatasource = objtemplateEle.datasource.Replace(objtemplateEle.delimiter, "~");
                                        lstBarCodeColms = tmpdatasource.Split('~').ToList();
                                        foreach (string strcolnames in lstBarCodeColms)
                                        {
                                            System.Reflection.PropertyInfo Td1 =
     (type.GetProperty(strcolnames.ToString().Replace(Environment.NewLine, string.Empty).Trim()));

                                            if (Td1 == null)
                                            {
                                                Td1 = (type.GetProperty(strcolnames.ToString().Replace(Environment.NewLine, string.Empty).Trim().ToLower()));
                                            }
                                            try
                                            {
                                                // Special names are checked in order: static,
                                                // Static1, the stamps, the caller's custom, lot and
                                                // Entry2 columns, then description and purchasedesc.
                                                if (strcolnames.ToString().ToLower() == "static")
                                                {
                                                    sampletxt = objtemplateEle.testdata.ToString();
                                                }
                                                else if (strcolnames.ToString().ToLower() == "Static1".ToLower())
                                                {

                                                    // Static1 texts come from the ∬ pieces of
                                                    // datasourcetext, one per Static1 column.
                                                    string tmpErrDesc = objtemplateEle.datasourcetext.Replace(objtemplateEle.delimiter, "~");
                                                    List<string> lstErrDesc = tmpErrDesc.Split('~').ToList();
                                                    int counterInst = 0;
                                                    foreach (string strErrDesc in lstErrDesc)
                                                    {
                                                        string[] strVendorName = strErrDesc.Split('∬');
                                                        if (strVendorName.Length > 1)
                                                        {
                                                            if (counterInst == location1)
                                                            {
                                                                sampletxt = strVendorName[1];
                                                                location1++;
                                                                break;
                                                            }
                                                            else
                                                                counterInst++;
                                                        }
                                                    }
                                                }
                                                //Add date and time stamping as data source into template designer
                                                else if (strcolnames.ToString().ToLower() == "TimeStamp".ToLower())
                                                {
                                                    DateTime timenow = DateTime.Now;
                                                    sampletxt = timenow.ToString(ModGlobal.TimeStamp);
                                                }
                                                else if (strcolnames.ToString().ToLower() == "DateStamp".ToLower())
                                                {
                                                    DateTime datenow = DateTime.Now;
                                                    datenow = datenow.AddDays((double)ModGlobal.DateShift);
                                                    sampletxt = datenow.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                }

                                                else if (strcolnames.ToLower() == lstrconfigcustomfieldcoltext)
                                                {
                                                    // The caller's custom value, matched only when
                                                    // lstrconfigcustomfieldcoltext is lower case.
                                                    sampletxt = lstrcutsomcolumnvalue;
                                                }
                                                else if (strcolnames.ToLower() == lotnocolumnname)
                                                {
                                                    sampletxt = lstrlotno;
                                                }
                                                else if (strcolnames.ToLower() == Entry2ColmnName)
                                                {
                                                    sampletxt = Entry2;
                                                }
                                                else if (strcolnames.ToLower() == "description")
                                                {
                                                    //Item Decription
                                                    object desctmp = Td1.GetValue((clsItemDetails)objdatasource[inew], null);

                                                    // description reads the property and, when
                                                    // trimTextValue is set, cuts it at that marker,
                                                    // trying trimTextValue1 only if the first marker is
                                                    // absent.
                                                    if (objtemplateEle.trimTextValue != null && objtemplateEle.trimTextValue != "")
                                                    {
                                                        string trimText = objtemplateEle.trimTextValue;
                                                        // A null second marker becomes empty, which turns
                                                        // the second split off.
                                                        string trimText1 = objtemplateEle.trimTextValue1 != null ? objtemplateEle.trimTextValue1 : "";
                                                        string trimsSelection = objtemplateEle.trimSelection;
                                                        string[] split = { trimText };
                                                        if (desctmp != null && desctmp != "")
                                                        {
                                                            // The split uses the whole marker string and keeps
                                                            // empty pieces.
                                                            string[] ArrTrimValue = desctmp.ToString().Split(split, StringSplitOptions.None);

                                                            // With marker " - ", "Red Shirt - XL" gives "Red
                                                            // Shirt" and "XL"; trimafter keeps "XL" and
                                                            // trimbefore "Red Shirt". With two markers, "A - B -
                                                            // C" gives "B" for trimafter, the piece between the
                                                            // first and second marker.
                                                            if (ArrTrimValue.Count() > 1)
                                                            {
                                                                if (trimsSelection == "trimafter")
                                                                {
                                                                    sampletxt = ArrTrimValue[1].ToString();
                                                                }
                                                                else if (trimsSelection == "trimbefore")
                                                                {
                                                                    sampletxt = ArrTrimValue[0].ToString();
                                                                }
                                                                else
                                                                {
                                                                    // Any other trimSelection keeps the whole
                                                                    // description.
                                                                    sampletxt = desctmp.ToString();
                                                                }
                                                            }
                                                            else if (trimText1 != "")
                                                            {
                                                                // Second marker, used the same way when the first
                                                                // one was not found.
                                                                string[] split1 = { trimText1 };

                                                                string[] ArrTrimValue1 = desctmp.ToString().Split(split1, StringSplitOptions.None);

                                                                if (ArrTrimValue1.Count() > 1)
                                                                {
                                                                    if (trimsSelection == "trimafter")
                                                                    {
                                                                        sampletxt = ArrTrimValue1[1].ToString();
                                                                    }
                                                                    else if (trimsSelection == "trimbefore")
                                                                    {
                                                                        sampletxt = ArrTrimValue1[0].ToString();
                                                                    }
                                                                    else
                                                                    {
                                                                        sampletxt = desctmp.ToString();
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    // Neither marker found: the full description is
                                                                    // used.
                                                                    sampletxt = desctmp.ToString();
                                                                }

                                                            }
                                                            else
                                                            {
                                                                sampletxt = desctmp.ToString();
                                                            }
                                                        }
                                                        else
                                                        {
                                                            // A null description gives an empty value.
                                                            sampletxt = "";
                                                        }

                                                    }

                                                    else
                                                    {
                                                        // Without a marker the whole description is used; a
                                                        // null description throws here and the catch path
                                                        // takes over.
                                                        sampletxt = desctmp.ToString();
                                                    }

                                                }
                                                else if (strcolnames.ToLower() == "purchasedesc")
                                                {
                                                    //Item Purchase Decription
                                                    object desctmp = Td1.GetValue((clsItemDetails)objdatasource[inew], null);

                                                    // purchasedesc follows exactly the same trimming
                                                    // rules as description, with the same markers and
                                                    // selection values.
                                                    if (objtemplateEle.trimTextValue != null && objtemplateEle.trimTextValue != "")
                                                    {
                                                        string trimText = objtemplateEle.trimTextValue;
                                                        string trimText1 = objtemplateEle.trimTextValue1 != null ? objtemplateEle.trimTextValue1 : "";
                                                        string trimsSelection = objtemplateEle.trimSelection;
                                                        string[] split = { trimText };
                                                        if (desctmp != null && desctmp != "")
                                                        {
                                                            string[] ArrTrimValue = desctmp.ToString().Split(split, StringSplitOptions.None);

                                                            // More than one piece means the marker was found.
                                                            if (ArrTrimValue.Count() > 1)
                                                            {
                                                                if (trimsSelection == "trimafter")
                                                                {
                                                                    sampletxt = ArrTrimValue[1].ToString();
                                                                }
                                                                else if (trimsSelection == "trimbefore")
                                                                {
                                                                    sampletxt = ArrTrimValue[0].ToString();
                                                                }
                                                                else
                                                                {
                                                                    sampletxt = desctmp.ToString();
                                                                }
                                                            }
                                                            else if (trimText1 != "")
                                                            {
                                                                string[] split1 = { trimText1 };

                                                                string[] ArrTrimValue1 = desctmp.ToString().Split(split1, StringSplitOptions.None);

                                                                if (ArrTrimValue1.Count() > 1)
                                                                {
                                                                    if (trimsSelection == "trimafter")
                                                                    {
                                                                        sampletxt = ArrTrimValue1[1].ToString();
                                                                    }
                                                                    else if (trimsSelection == "trimbefore")
                                                                    {
                                                                        sampletxt = ArrTrimValue1[0].ToString();
                                                                    }
                                                                    else
                                                                    {
                                                                        sampletxt = desctmp.ToString();
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    sampletxt = desctmp.ToString();
                                                                }

                                                            }
                                                            else
                                                            {
                                                                sampletxt = desctmp.ToString();
                                                            }
                                                        }
                                                        else
                                                        {
                                                            sampletxt = "";
                                                        }

                                                    }

                                                    else
                                                    {
                                                        sampletxt = desctmp.ToString();
                                                    }
                                                }
                                                else
                                                {
                                                    // Other columns read the property directly; a null
                                                    // Td1 throws into the catch.
                                                    sampletxt = Td1.GetValue((clsItemDetails)objdatasource[inew], null);
                                                }

                                            }
                                            catch (Exception ex)
                                            {
                                                // The text fallback checks only the column name in
                                                // CustomItem, with no second key, and again the last
                                                // row decides.
                                                sampletxt = string.Empty;
                                                try
                                                {
                                                    string str1 = string.Empty;
                                                    foreach (clsItemDetails objitem1 in objdatasource)
                                                    {
                                                        if (objitem1.CustomItem.ContainsKey(strcolnames.ToString().Trim().ToUpper()))
                                                        {
                                                            objitem1.CustomItem.TryGetValue(strcolnames.ToString().Trim().ToUpper(), out str1);
                                                            sampletxt = str1;
                                                        }
                                                        else
                                                        {
                                                            sampletxt = string.Empty;
                                                        }
                                                    }
                                                }
                                                catch (Exception ex1)
                                                {
                                                    sampletxt = string.Empty;
                                                }
                                            }
                                            // Empty values are dropped before joining, as for
                                            // barcodes.
                                            if (!String.IsNullOrEmpty(Convert.ToString(sampletxt)))
                                            {
                                                sb.Append(sampletxt);
                                                sb.Append(tempDelim);
                                            }
                                        }
                                        if (sb.Length != 0)
                                        {
                                            // Trailing delimiter removed, then the ∬∬ and "--"
                                            // clean-up applied.
                                            sampletxt = sb.ToString().Remove(sb.Length - objtemplateEle.delimiter.Length, objtemplateEle.delimiter.Length);

                                            sampletxt = sampletxt.ToString().Replace("∬∬", "");
                                            sampletxt = sampletxt.ToString().Replace("--", " ");
                                        }
                                    }
                                    else
                                    {
                                        // Single-field text path: datasourcetext names one source.
                                        System.Reflection.PropertyInfo Td =
                                             (type.GetProperty(objtemplateEle.datasourcetext.ToString().Replace(Environment.NewLine, string.Empty).Trim()));

                                        if (Td == null)
                                        {
                                            Td = (type.GetProperty(objtemplateEle.datasourcetext.ToString().Replace(Environment.NewLine, string.Empty).Trim().ToLower()));
                                        }

                                        try
                                        {
                                            if (objtemplateEle.datasourcetext.ToString().ToLower() == "static")
                                            {
                                                sampletxt = objtemplateEle.testdata.ToString();
                                            }
                                            //Add date and time stamping as data source into template designer
                                            else if (objtemplateEle.datasourcetext.ToString().ToLower() == "TimeStamp".ToLower())
                                            {
                                                DateTime timenow = DateTime.Now;
                                                sampletxt = timenow.ToString(ModGlobal.TimeStamp);
                                            }
                                            else if (objtemplateEle.datasourcetext.ToString().ToLower() == "DateStamp".ToLower())
                                            {
                                                DateTime datenow = DateTime.Now;
                                                datenow = datenow.AddDays((double)ModGlobal.DateShift);
                                                sampletxt = datenow.ToString(Convert.ToString(ModGlobal.DataStamp));
                                            }

                                            else if (objtemplateEle.datasourcetext.ToLower() == lstrconfigcustomfieldcoltext)
                                            {
                                                // The caller's custom, lot and Entry2 columns are
                                                // matched lower-cased, as in the barcode paths.
                                                sampletxt = lstrcutsomcolumnvalue;
                                            }
                                            else if (objtemplateEle.datasourcetext.ToLower() == lotnocolumnname)
                                            {
                                                sampletxt = lstrlotno;
                                            }
                                            else if (objtemplateEle.datasourcetext.ToLower() == Entry2ColmnName)
                                            {
                                                sampletxt = Entry2;
                                            }
                                            #region Sales price and quantity on label
                                            else if (objtemplateEle.datasourcetext.ToLower() == "salesprice")
                                            {
                                                // Prices are formatted with N2 once here; text has
                                                // no second formatting step before drawing.
                                                sampletxt = Td.GetValue((clsItemDetails)objdatasource[inew], null);
                                                result = double.TryParse(sampletxt.ToString(), out number);
                                                if (result)
                                                {
                                                    sampletxt = Convert.ToDouble(sampletxt.ToString()).ToString("N2");
                                                }
                                                else
                                                {
                                                    sampletxt = sampletxt.ToString();
                                                }
                                            }
                                            else if (objtemplateEle.datasourcetext.ToLower() == "qtyonlabel")
                                            {
                                                // qtyonlabel prints the caller's quantity for every
                                                // row.
                                                sampletxt = lstrqtyonlable;
                                            }
                                            #endregion
                                            else if (objtemplateEle.datasourcetext.ToLower() == "description")
                                            {
                                                //Item Decription
                                                object desctmp = Td.GetValue((clsItemDetails)objdatasource[inew], null);

                                                // The same two-marker trimming for a single
                                                // description source.
                                                if (objtemplateEle.trimTextValue != null && objtemplateEle.trimTextValue != "")
                                                {
                                                    string trimText = objtemplateEle.trimTextValue;
                                                    string trimText1 = objtemplateEle.trimTextValue1 != null ? objtemplateEle.trimTextValue1 : "";
                                                    string trimsSelection = objtemplateEle.trimSelection;
                                                    string[] split = { trimText };
                                                    if (desctmp != null && desctmp != "")
                                                    {
                                                        string[] ArrTrimValue = desctmp.ToString().Split(split, StringSplitOptions.None);

                                                        if (ArrTrimValue.Count() > 1)
                                                        {
                                                            if (trimsSelection == "trimafter")
                                                            {
                                                                sampletxt = ArrTrimValue[1].ToString();
                                                            }
                                                            else if (trimsSelection == "trimbefore")
                                                            {
                                                                sampletxt = ArrTrimValue[0].ToString();
                                                            }
                                                            else
                                                            {
                                                                sampletxt = desctmp.ToString();
                                                            }
                                                        }
                                                        else if (trimText1 != "")
                                                        {
                                                            string[] split1 = { trimText1 };

                                                            string[] ArrTrimValue1 = desctmp.ToString().Split(split1, StringSplitOptions.None);

                                                            if (ArrTrimValue1.Count() > 1)
                                                            {
                                                                if (trimsSelection == "trimafter")
                                                                {
                                                                    sampletxt = ArrTrimValue1[1].ToString();
                                                                }
                                                                else if (trimsSelection == "trimbefore")
                                                                {
                                                                    sampletxt = ArrTrimValue1[0].ToString();
                                                                }
                                                                else
                                                                {
                                                                    sampletxt = desctmp.ToString();
                                                                }
                                                            }
                                                            else
                                                            {
                                                                sampletxt = desctmp.ToString();
                                                            }

                                                        }
                                                        else
                                                        {
                                                            sampletxt = desctmp.ToString();
                                                        }
                                                    }
                                                    else
                                                    {
                                                        sampletxt = "";
                                                    }

                                                }

                                                else
                                                {
                                                    sampletxt = desctmp.ToString();
                                                }

                                            }
                                            else if (objtemplateEle.datasourcetext.ToLower() == "purchasedesc")
                                            {
                                                //Item Purchase Decription
                                                object desctmp = Td.GetValue((clsItemDetails)objdatasource[inew], null);

                                                // purchasedesc uses the same markers as description.
                                                if (objtemplateEle.trimTextValue != null && objtemplateEle.trimTextValue != "")
                                                {
                                                    string trimText = objtemplateEle.trimTextValue;
                                                    string trimText1 = objtemplateEle.trimTextValue1 != null ? objtemplateEle.trimTextValue1 : "";
                                                    string trimsSelection = objtemplateEle.trimSelection;
                                                    string[] split = { trimText };
                                                    if (desctmp != null && desctmp != "")
                                                    {
                                                        string[] ArrTrimValue = desctmp.ToString().Split(split, StringSplitOptions.None);

                                                        if (ArrTrimValue.Count() > 1)
                                                        {
                                                            if (trimsSelection == "trimafter")
                                                            {
                                                                sampletxt = ArrTrimValue[1].ToString();
                                                            }
                                                            else if (trimsSelection == "trimbefore")
                                                            {
                                                                sampletxt = ArrTrimValue[0].ToString();
                                                            }
                                                            else
                                                            {
                                                                sampletxt = desctmp.ToString();
                                                            }
                                                        }
                                                        else if (trimText1 != "")
                                                        {
                                                            string[] split1 = { trimText1 };

                                                            string[] ArrTrimValue1 = desctmp.ToString().Split(split1, StringSplitOptions.None);

                                                            if (ArrTrimValue1.Count() > 1)
                                                            {
                                                                if (trimsSelection == "trimafter")
                                                                {
                                                                    sampletxt = ArrTrimValue1[1].ToString();
                                                                }
                                                                else if (trimsSelection == "trimbefore")
                                                                {
                                                                    sampletxt = ArrTrimValue1[0].ToString();
                                                                }
                                                                else
                                                                {
                                                                    sampletxt = desctmp.ToString();
                                                                }
                                                            }
                                                            else
                                                            {
                                                                sampletxt = desctmp.ToString();
                                                            }

                                                        }
                                                        else
                                                        {
                                                            sampletxt = desctmp.ToString();
                                                        }
                                                    }
                                                    else
                                                    {
                                                        sampletxt = "";
                                                    }

                                                }

                                                else
                                                {
                                                    sampletxt = desctmp.ToString();
                                                }

                                            }
                                            else
                                            {
                                                // Any other source reads the property; null stays
                                                // null here and becomes an empty string before
                                                // drawing.
                                                sampletxt = Td.GetValue((clsItemDetails)objdatasource[inew], null);
                                            }

                                        }
                                        catch (Exception ex)
                                        {
                                            // Failure path for single-field text: only
                                            // datasourcetext is tried as a CustomItem key, and the
                                            // last row decides.
                                            sampletxt = string.Empty;
                                            try
                                            {
                                                string str1 = string.Empty;
                                                foreach (clsItemDetails objitem1 in objdatasource)
                                                {
                                                    if (objitem1.CustomItem.ContainsKey(objtemplateEle.datasourcetext.ToString().Trim().ToUpper()))
                                                    {
                                                        objitem1.CustomItem.TryGetValue(objtemplateEle.datasourcetext.ToString().Trim().ToUpper(), out str1);
                                                        sampletxt = str1;
                                                    }
                                                    else
                                                    {
                                                        sampletxt = string.Empty;
                                                    }
                                                }
                                            }
                                            catch (Exception ex1)
                                            {
                                                sampletxt = string.Empty;
                                            }
                                        }
                                    }

                                    // A source whose name contains "desc", such as description or
                                    // purchasedesc, marks the element for newline handling.
                                    if (objtemplateEle.datasource.ToString().ToLower().Contains("desc") || objtemplateEle.datasourcetext.ToString().ToLower().Contains("desc"))
                                    { TempIsDescEnable = true; }


                                    // Newline handling also needs LineBreakEnable set to "1".
                                    if (clsconfg.GetLabelConfigSettings("LineBreakEnable").ToString() == "1")
                                    { newlineFortext = true; }


                                    // After this, one drawing branch runs per row, checked in
                                    // order: a positive wordwrap wraps the text; else a
                                    // description with line breaks enabled and a "\n" splits on
                                    // newlines; else a positive orientation wraps with the
                                    // wordwrap value as given; else a nonblank linebreak splits at
                                    // that text; anything else is drawn as one line.
                                    if (sampletxt == null)
                                    {
                                        sampletxt = "";
                                    }
                                    //Add word Wrap into Text Fonts in Label Connector Designer
                                    if (Convert.ToInt32(objtemplateEle.wordwrap) > 0 && sampletxt != null)
                                    {
                                        // WordWrap receives the value, the wrap width and
                                        // fontsize; its result is split on "\r\n" into the lines
                                        // drawn below.
                                        formattedText = WordWrap(sampletxt.ToString(), Convert.ToInt32(objtemplateEle.wordwrap), fontsize).ToString();
                                        // testdata is wrapped the same way into sampletext, which
                                        // the centering steps below measure.
                                        sampletext = WordWrap(objtemplateEle.testdata.ToString(), Convert.ToInt32(objtemplateEle.wordwrap), fontsize);

                                        // Empty pieces from consecutive breaks are kept and still
                                        // advance the line offsets, leaving a blank line.
                                        string[] subs = formattedText.Split(new string[] { "\r\n" }, StringSplitOptions.None);
                                        // Wrapped lines are laid out per orientation: 30, 60 and
                                        // 45 degrees step each line diagonally, 90 and 270 step
                                        // across the page, 180 and 0/360 step down. Any other
                                        // angle draws nothing for this row.
                                        if (Convert.ToSingle(objtemplateEle.orientation) == 30)
                                        {
                                            // At 30 degrees each next line moves 5 right and 8
                                            // down: lines start at (x, y), (x+5, y-8), (x+10,
                                            // y-16).
                                            onnautto1Xmargin = 0; onnautto1YMargin = 0;

                                            #region Right Alignment while Word wrap
                                            // The first test, (textAlign != null) !=
                                            // IsNullOrWhiteSpace(textAlign), is true for non-blank
                                            // text and also for null, false for empty or blank
                                            // text; null then converts to 0, so only textAlign "3"
                                            // with LabelAlign "1" enters.
                                            if (objtemplateEle.textAlign != null != string.IsNullOrWhiteSpace(objtemplateEle.textAlign)
                                                && objtemplateEle.LabelAlign != null && !string.IsNullOrWhiteSpace(objtemplateEle.LabelAlign) &&
                                                Convert.ToInt16(objtemplateEle.LabelAlign) == 1 && Convert.ToInt16(objtemplateEle.textAlign) == 3)
                                            {
                                                if (subs.Length > 0)
                                                {
                                                    // Finds the longest line; among equal lengths
                                                    // OrderBy keeps input order, so Last picks the later
                                                    // one.
                                                    var element = subs.Select((line, li) => new { Index = li, Length = line.Length })
                                                  .OrderBy(item => item.Length).Last();
                                                    // frmgetsize is created for that line and the
                                                    // fontsize string, shown and hidden, and its valH
                                                    // string is read before the form is closed.
                                                    frmgetsize lstfrmget = new frmgetsize(subs[element.Index].ToString(), objtemplateEle.fontsize);
                                                    lstfrmget.Show();
                                                    lstfrmget.Hide();
                                                    // x moves right by valH / 3.5: a valH of "70" adds
                                                    // 20. The shift stays in x for the remaining rows of
                                                    // this element.
                                                    x = x + (Convert.ToInt16(lstfrmget.valH) / 3.5f);
                                                    lstfrmget.Close();
                                                }
                                            }

                                            #endregion
                                            foreach (string str in subs)
                                            {
                                                if (!String.IsNullOrWhiteSpace(str))
                                                {
                                                    // The alignment passed to iText is textAlign itself,
                                                    // where 0, 1 and 2 mean left, center and right;
                                                    // blank and 3 both become left.
                                                    cb.ShowTextAligned(((!string.IsNullOrWhiteSpace(objtemplateEle.textAlign) && Convert.ToInt16(objtemplateEle.textAlign) != 3) ? Convert.ToInt16(objtemplateEle.textAlign) : 0), str, x + onnautto1Xmargin, y - onnautto1YMargin, (objtemplateEle.orientation != "" ? Convert.ToSingle(objtemplateEle.orientation) : 0));
                                                }
                                                // Offsets advance after every line, blank or not, so
                                                // an empty line leaves a gap.
                                                onnautto1Xmargin += 5; onnautto1YMargin += 8;

                                            }
                                        }
                                        else if (Convert.ToSingle(objtemplateEle.orientation) == 60)
                                        {
                                            // At 60 degrees each next line moves 8 right and 6
                                            // down.
                                            onnautto1Xmargin = 0; onnautto1YMargin = 0;
                                            #region Right Aligment while word wrap
                                            // The same right-alignment shift as at 30 degrees.
                                            if (objtemplateEle.textAlign != null != string.IsNullOrWhiteSpace(objtemplateEle.textAlign)
                                                          && objtemplateEle.LabelAlign != null && !string.IsNullOrWhiteSpace(objtemplateEle.LabelAlign) &&
                                                          Convert.ToInt16(objtemplateEle.LabelAlign) == 1 && Convert.ToInt16(objtemplateEle.textAlign) == 3)
                                            {
                                                if (subs.Length > 0)
                                                {
                                                    var element = subs.Select((line, li) => new { Index = li, Length = line.Length })
                                                  .OrderBy(item => item.Length).Last();
                                                    frmgetsize lstfrmget = new frmgetsize(subs[element.Index].ToString(), objtemplateEle.fontsize);
                                                    lstfrmget.Show();
                                                    lstfrmget.Hide();
                                                    x = x + (Convert.ToInt16(lstfrmget.valH) / 3.5f);
                                                    lstfrmget.Close();
                                                }
                                            }
                                            #endregion

                                            foreach (string str in subs)
                                            {
                                                if (!String.IsNullOrWhiteSpace(str))
                                                {
                                                    // Lines are drawn at the running offsets, rotated by
                                                    // the element's orientation.
                                                    cb.ShowTextAligned((!string.IsNullOrWhiteSpace(objtemplateEle.textAlign) && (Convert.ToInt16(objtemplateEle.textAlign) != 3) ? Convert.ToInt16(objtemplateEle.textAlign) : 0), str, x + onnautto1Xmargin, y - onnautto1YMargin, (objtemplateEle.orientation != "" ? Convert.ToSingle(objtemplateEle.orientation) : 0));
                                                }
                                                onnautto1Xmargin += 8; onnautto1YMargin += 6;

                                            }
                                        }
                                        else if (Convert.ToSingle(objtemplateEle.orientation) == 90)
                                        {
                                            // At 90 degrees lines stack across the page: the first
                                            // sits fontsize to the right of x and each next one
                                            // another fontsize further, so fontsize "10" puts
                                            // lines at x+10, x+20, x+30.
                                            onnautto1Xmargin = (int)Convert.ToInt16(objtemplateEle.fontsize); onnautto1YMargin = 0;
                                            // textAlign 3 centers each line along the page height
                                            // at Hemm / 2.
                                            if (objtemplateEle.textAlign != null != string.IsNullOrWhiteSpace(objtemplateEle.textAlign)
                                                              && Convert.ToInt16(objtemplateEle.textAlign) == 3)
                                            {
                                                foreach (string str in subs)
                                                {
                                                    if (!String.IsNullOrWhiteSpace(str))
                                                    {
                                                        cb.ShowTextAligned(Element.ALIGN_CENTER, str, x + onnautto1Xmargin, Hemm / 2, 90);
                                                    }
                                                    onnautto1Xmargin += Convert.ToInt32(objtemplateEle.fontsize); onnautto1YMargin += 0;
                                                }
                                            }
                                            else if (!string.IsNullOrWhiteSpace(objtemplateEle.textAlign) && !string.IsNullOrWhiteSpace(objtemplateEle.LabelAlign) && Convert.ToInt16(objtemplateEle.LabelAlign) == 1)
                                            {
                                                // LabelAlign 1 measures sampletext in bold Arial at
                                                // fontsize through a hidden Form's Graphics, then
                                                // uses half that width to center the block; form,
                                                // graphics and font are disposed straight after.
                                                System.Windows.Forms.Form frm = new System.Windows.Forms.Form();
                                                System.Drawing.Graphics g = frm.CreateGraphics();
                                                System.Drawing.Font f = new System.Drawing.Font("Arial", fontsize, System.Drawing.FontStyle.Bold);
                                                System.Drawing.Size sz = g.MeasureString(sampletext.ToString(), f).ToSize();
                                                f.Dispose();
                                                g.Dispose();
                                                frm.Dispose();
                                                float w = sz.Width / 2;
                                                // Start point is Hemm / 2 minus half the measured
                                                // width: Hemm 120 and a measured width of 60 give
                                                // 90.
                                                w = Hemm / 2 - w;
                                                foreach (string str in subs)
                                                {
                                                    if (!String.IsNullOrWhiteSpace(str))
                                                    {
                                                        // Lines are drawn left-aligned from that point,
                                                        // rotated 90 degrees.
                                                        cb.ShowTextAligned(Element.ALIGN_LEFT, str, x + onnautto1Xmargin, w, 90);
                                                    }
                                                    onnautto1Xmargin += Convert.ToInt32(objtemplateEle.fontsize); onnautto1YMargin += 0;
                                                }
                                            }
                                            #region Right aligment while Word Wrap
                                            // LabelAlign 0 with textAlign 1 centers each line on a
                                            // point half the measured width above y.
                                            if (objtemplateEle.textAlign != null && !string.IsNullOrWhiteSpace(objtemplateEle.textAlign)
                                                && objtemplateEle.LabelAlign != null && !string.IsNullOrWhiteSpace(objtemplateEle.LabelAlign) &&
                                                Convert.ToInt16(objtemplateEle.LabelAlign) == 0 && Convert.ToInt16(objtemplateEle.textAlign) == 1)
                                            {
                                                System.Windows.Forms.Form frm = new System.Windows.Forms.Form();
                                                System.Drawing.Graphics g = frm.CreateGraphics();
                                                System.Drawing.Font f = new System.Drawing.Font("Arial", fontsize, System.Drawing.FontStyle.Bold);
                                                System.Drawing.Size sz = g.MeasureString(sampletext.ToString(), f).ToSize();
                                                f.Dispose();
                                                g.Dispose();
                                                frm.Dispose();
                                                float w = sz.Width / 2;
                                                // Example: y 50 and a measured width of 40 give a
                                                // center point at 70.
                                                w = y + w;
                                                foreach (string str in subs)
                                                {
                                                    if (!String.IsNullOrWhiteSpace(str))
                                                    {
                                                        cb.ShowTextAligned(Element.ALIGN_CENTER, str, x + onnautto1Xmargin, w, 90);
                                                    }
                                                    onnautto1Xmargin += Convert.ToInt32(objtemplateEle.fontsize); onnautto1YMargin += 0;
                                                }
                                            }
                                            #endregion
                                            // A blank textAlign draws here, and a blank LabelAlign
                                            // reads as 0. With textAlign 0–3 and LabelAlign 0 or 1,
                                            // exactly one of the drawing passes in this
                                            // orientation runs.
                                            if (string.IsNullOrWhiteSpace(objtemplateEle.textAlign) || (Convert.ToInt16(objtemplateEle.textAlign) != 3 && (string.IsNullOrWhiteSpace(objtemplateEle.LabelAlign) || Convert.ToInt16(objtemplateEle.LabelAlign) != 1) && Convert.ToInt16(objtemplateEle.textAlign) != 1))
                                            {
                                                foreach (string str in subs)
                                                {
                                                    if (!String.IsNullOrWhiteSpace(str))
                                                    {
                                                        // Default pass at 90 degrees: each line at x plus
                                                        // the running offset, y unchanged, aligned by
                                                        // textAlign.
                                                        cb.ShowTextAligned((!string.IsNullOrWhiteSpace(objtemplateEle.textAlign) && Convert.ToInt16(objtemplateEle.textAlign) != 3 ? Convert.ToInt16(objtemplateEle.textAlign) : 0), str, x + onnautto1Xmargin, y + onnautto1YMargin, (objtemplateEle.orientation != "" ? Convert.ToSingle(objtemplateEle.orientation) : 0));
                                                    }
                                                    onnautto1Xmargin += Convert.ToInt32(objtemplateEle.fontsize); onnautto1YMargin += 0;
                                                }
                                            }
                                        }
                                        else if (Convert.ToSingle(objtemplateEle.orientation) == 180)
                                        {
                                            // At 180 degrees the x offset is -2 throughout, and
                                            // each line steps down by fontsize.
                                            onnautto1Xmargin = -2f; onnautto1YMargin = 0;
                                            #region Right Aligment while word wrap
                                            // textAlign 3 centers each line at Wemm / 2 while
                                            // stepping down.
                                            if (objtemplateEle.textAlign != null != string.IsNullOrWhiteSpace(objtemplateEle.textAlign) && Convert.ToInt16(objtemplateEle.textAlign) == 3)
                                            {
                                                foreach (string str in subs)
                                                {
                                                    if (!String.IsNullOrWhiteSpace(str))
                                                    {
                                                        cb.ShowTextAligned(Element.ALIGN_CENTER, str, Wemm / 2, y - onnautto1YMargin, 180);
                                                    }
                                                    onnautto1Xmargin += 0; onnautto1YMargin += Convert.ToInt32(objtemplateEle.fontsize);
                                                }
                                            }
                                            else if (!string.IsNullOrWhiteSpace(objtemplateEle.textAlign) && !string.IsNullOrWhiteSpace(objtemplateEle.LabelAlign) && Convert.ToInt16(objtemplateEle.LabelAlign) == 1)
                                            {
                                                System.Windows.Forms.Form frm = new System.Windows.Forms.Form();
                                                System.Drawing.Graphics g = frm.CreateGraphics();
                                                System.Drawing.Font f = new System.Drawing.Font("Arial", fontsize, System.Drawing.FontStyle.Bold);
                                                System.Drawing.Size sz = g.MeasureString(sampletext.ToString(), f).ToSize();
                                                f.Dispose();
                                                g.Dispose();
                                                frm.Dispose();
                                                float w = sz.Width / 2;
                                                // LabelAlign 1 starts lines at Wemm / 2 plus half
                                                // the measured width, because text rotated 180
                                                // degrees runs leftward from its start point.
                                                w = Wemm / 2 + w;
                                                foreach (string str in subs)
                                                {
                                                    if (!String.IsNullOrWhiteSpace(str))
                                                    {
                                                        cb.ShowTextAligned(Element.ALIGN_LEFT, str, w, y - onnautto1YMargin, 180);
                                                    }
                                                    onnautto1Xmargin += 0; onnautto1YMargin += Convert.ToInt32(objtemplateEle.fontsize);
                                                }
                                            }
                                            #endregion Right Aligment withen word wrap
                                            // Line order is reversed from here on, so the later
                                            // passes draw the last line highest; the textAlign 3
                                            // and LabelAlign 1 passes above used the original
                                            // order.
                                            Array.Reverse(subs);
                                            #region Right Aligment While Word Wrap
                                            if (objtemplateEle.textAlign != null && !string.IsNullOrWhiteSpace(objtemplateEle.textAlign)
                                                  && objtemplateEle.LabelAlign != null && !string.IsNullOrWhiteSpace(objtemplateEle.LabelAlign) &&
                                                  Convert.ToInt16(objtemplateEle.LabelAlign) == 0 && Convert.ToInt16(objtemplateEle.textAlign) == 1)
                                            {
                                                System.Windows.Forms.Form frm = new System.Windows.Forms.Form();
                                                System.Drawing.Graphics g = frm.CreateGraphics();
                                                System.Drawing.Font f = new System.Drawing.Font("Arial", fontsize, System.Drawing.FontStyle.Bold);
                                                System.Drawing.Size sz = g.MeasureString(sampletext.ToString(), f).ToSize();
                                                f.Dispose();
                                                g.Dispose();
                                                frm.Dispose();
                                                float w = sz.Width / 2;
                                                // Center point is x minus half the measured width.
                                                w = x - w;
                                                foreach (string str in subs)
                                                {
                                                    if (!String.IsNullOrWhiteSpace(str))
                                                    {
                                                        // Each line is centered on that point, rotated 180
                                                        // degrees, one fontsize lower than the last.
                                                        cb.ShowTextAligned(Element.ALIGN_CENTER, str, w, y - onnautto1YMargin, 180);
                                                    }
                                                    onnautto1Xmargin += 0; onnautto1YMargin += Convert.ToInt32(objtemplateEle.fontsize);
                                                }
                                            }
                                            #endregion
                                            // For textAlign 0 to 3 and LabelAlign 0 or 1, the four
                                            // passes at 180 degrees exclude each other by the same
                                            // conditions as at 90.
                                            if (string.IsNullOrWhiteSpace(objtemplateEle.textAlign) || (Convert.ToInt16(objtemplateEle.textAlign) != 3 && (string.IsNullOrWhiteSpace(objtemplateEle.LabelAlign) || Convert.ToInt16(objtemplateEle.LabelAlign) != 1) && Convert.ToInt16(objtemplateEle.textAlign) != 1))
                                            {
                                                foreach (string str in subs)
                                                {
                                                    if (!String.IsNullOrWhiteSpace(str))
                                                    {
                                                        cb.ShowTextAligned((!string.IsNullOrWhiteSpace(objtemplateEle.textAlign) && Convert.ToInt16(objtemplateEle.textAlign) != 3 ? Convert.ToInt16(objtemplateEle.textAlign) : 0), str, x + onnautto1Xmargin, y - onnautto1YMargin, (objtemplateEle.orientation != "" ? Convert.ToSingle(objtemplateEle.orientation) : 0));
                                                    }
                                                    // Lines step down by fontsize; x keeps the -2
                                                    // offset.
                                                    onnautto1Xmargin += 0; onnautto1YMargin += Convert.ToInt32(objtemplateEle.fontsize);
                                                }
                                            }
                                        }
                                        else if (Convert.ToSingle(objtemplateEle.orientation) == 270)
                                        {
                                            // At 270 degrees lines start 18 left of x and move
                                            // further left by fontsize each.
                                            onnautto1Xmargin = 18; onnautto1YMargin = 0;
                                            #region Right Aligmnet with word Wrap
                                            if (objtemplateEle.textAlign != null != string.IsNullOrWhiteSpace(objtemplateEle.textAlign) && Convert.ToInt16(objtemplateEle.textAlign) == 3)
                                            {
                                                foreach (string str in subs)
                                                {
                                                    if (!String.IsNullOrWhiteSpace(str))
                                                    {
                                                        // textAlign 3 centers each line at Hemm / 2.
                                                        cb.ShowTextAligned(Element.ALIGN_CENTER, str, x - onnautto1Xmargin, Hemm / 2, 270);
                                                    }
                                                    onnautto1Xmargin += Convert.ToInt32(objtemplateEle.fontsize); onnautto1YMargin += 0;
                                                }
                                            }
                                            else if (!string.IsNullOrWhiteSpace(objtemplateEle.textAlign) && !string.IsNullOrWhiteSpace(objtemplateEle.LabelAlign) && Convert.ToInt16(objtemplateEle.LabelAlign) == 1)
                                            {
                                                System.Windows.Forms.Form frm = new System.Windows.Forms.Form();
                                                System.Drawing.Graphics g = frm.CreateGraphics();
                                                System.Drawing.Font f = new System.Drawing.Font("Arial", fontsize, System.Drawing.FontStyle.Bold);
                                                System.Drawing.Size sz = g.MeasureString(sampletext.ToString(), f).ToSize();
                                                f.Dispose();
                                                g.Dispose();
                                                frm.Dispose();
                                                float w = sz.Width / 2;
                                                // LabelAlign 1 starts at Hemm / 2 plus half the
                                                // measured width, because text rotated 270 degrees
                                                // runs downward.
                                                w = Hemm / 2 + w;
                                                foreach (string str in subs)
                                                {
                                                    if (!String.IsNullOrWhiteSpace(str))
                                                    {
                                                        cb.ShowTextAligned(Element.ALIGN_LEFT, str, x - onnautto1Xmargin, w, 270);
                                                    }
                                                    onnautto1Xmargin += Convert.ToInt32(objtemplateEle.fontsize); onnautto1YMargin += 0;
                                                }
                                            }
                                            #endregion Right Aligment with word wrap
                                            #region Right Aligment with Word Wrap
                                            // Selects LabelAlign 0 with textAlign 1, using the
                                            // null-or-non-blank test described earlier.
                                            if (objtemplateEle.textAlign != null != string.IsNullOrWhiteSpace(objtemplateEle.textAlign)
                                                  && objtemplateEle.LabelAlign != null && !string.IsNullOrWhiteSpace(objtemplateEle.LabelAlign) &&
                                                  Convert.ToInt16(objtemplateEle.LabelAlign) == 0 && Convert.ToInt16(objtemplateEle.textAlign) == 1)
                                            {
                                                System.Windows.Forms.Form frm = new System.Windows.Forms.Form();
                                                System.Drawing.Graphics g = frm.CreateGraphics();
                                                System.Drawing.Font f = new System.Drawing.Font("Arial", fontsize, System.Drawing.FontStyle.Bold);
                                                System.Drawing.Size sz = g.MeasureString(sampletext.ToString(), f).ToSize();
                                                f.Dispose();
                                                g.Dispose();
                                                frm.Dispose();
                                                float w = sz.Width / 2;
                                                // Center point is y minus half the measured width.
                                                w = y - w;
                                                foreach (string str in subs)
                                                {
                                                    if (!String.IsNullOrWhiteSpace(str))
                                                    {
                                                        cb.ShowTextAligned(Element.ALIGN_CENTER, str, x - onnautto1Xmargin, w, 270);
                                                    }
                                                    onnautto1Xmargin += Convert.ToInt32(objtemplateEle.fontsize); onnautto1YMargin += 0;
                                                }
                                            }
                                            #endregion
                                            // Default pass at 270 degrees; exclusive with the
                                            // three passes above under the same conditions as at
                                            // 90.
                                            if (string.IsNullOrWhiteSpace(objtemplateEle.textAlign) || (Convert.ToInt16(objtemplateEle.textAlign) != 3 && (string.IsNullOrWhiteSpace(objtemplateEle.LabelAlign) || Convert.ToInt16(objtemplateEle.LabelAlign) != 1) && Convert.ToInt16(objtemplateEle.textAlign) != 1))
                                            {
                                                foreach (string str in subs)
                                                {
                                                    if (!String.IsNullOrWhiteSpace(str))
                                                    {
                                                        cb.ShowTextAligned((!string.IsNullOrWhiteSpace(objtemplateEle.textAlign) && Convert.ToInt16(objtemplateEle.textAlign) != 3 ? Convert.ToInt16(objtemplateEle.textAlign) : 0), str, x - onnautto1Xmargin, y - onnautto1YMargin, (objtemplateEle.orientation != "" ? Convert.ToSingle(objtemplateEle.orientation) : 0));
                                                    }
                                                    onnautto1Xmargin += Convert.ToInt32(objtemplateEle.fontsize); onnautto1YMargin += 0;
                                                }
                                            }
                                        }
                                        else if (Convert.ToSingle(objtemplateEle.orientation) == 45)
                                        {
                                            // At 45 degrees each next line moves 7 right and 7
                                            // down.
                                            onnautto1Xmargin = 0.0f; onnautto1YMargin = 0;
                                            #region Right Aligmnet wiht Word Wrap
                                            // Here a null textAlign is rejected outright; the
                                            // outcome matches the other angles since null converts
                                            // to 0 there.
                                            if (objtemplateEle.textAlign != null && !string.IsNullOrWhiteSpace(objtemplateEle.textAlign)
                                                  && objtemplateEle.LabelAlign != null && !string.IsNullOrWhiteSpace(objtemplateEle.LabelAlign) &&
                                                  Convert.ToInt16(objtemplateEle.LabelAlign) == 1 && Convert.ToInt16(objtemplateEle.textAlign) == 3)
                                            {
                                                if (subs.Length > 0)
                                                {
                                                    var element = subs.Select((line, li) => new { Index = li, Length = line.Length })
                                                  .OrderBy(item => item.Length).Last();
                                                    frmgetsize lstfrmget = new frmgetsize(subs[element.Index].ToString(), objtemplateEle.fontsize);
                                                    lstfrmget.Show();
                                                    lstfrmget.Hide();
                                                    x = x + (Convert.ToInt16(lstfrmget.valH) / 3.5f);
                                                    lstfrmget.Close();
                                                }
                                            }
                                            #endregion
                                            foreach (string str in subs)
                                            {
                                                if (!String.IsNullOrWhiteSpace(str))
                                                {
                                                    cb.ShowTextAligned(((!string.IsNullOrWhiteSpace(objtemplateEle.textAlign) && Convert.ToInt16(objtemplateEle.textAlign) != 3) ? Convert.ToInt16(objtemplateEle.textAlign) : 0), str, x + onnautto1Xmargin, y - onnautto1YMargin, (objtemplateEle.orientation != "" ? Convert.ToSingle(objtemplateEle.orientation) : 0));
                                                }
                                                onnautto1Xmargin += 7; onnautto1YMargin += 7;
                                            }
                                        }
                                        else if (Convert.ToSingle(objtemplateEle.orientation) == 360 || Convert.ToSingle(objtemplateEle.orientation) == 0)
                                        {
                                            // At 0 or 360 degrees lines stack downward by
                                            // fontsize: fontsize "10" gives y, y-10, y-20.
                                            onnautto1Xmargin = 0; onnautto1YMargin = 0;
                                            #region Right Aligmnet with Word Wrap
                                            // textAlign 3 centers each line horizontally at Wemm /
                                            // 2.
                                            if (objtemplateEle.textAlign != null != string.IsNullOrWhiteSpace(objtemplateEle.textAlign) && Convert.ToInt16(objtemplateEle.textAlign) == 3)
                                            {
                                                foreach (string str in subs)
                                                {
                                                    if (!String.IsNullOrWhiteSpace(str))
                                                    {
                                                        cb.ShowTextAligned(Element.ALIGN_CENTER, str, Wemm / 2, y - onnautto1YMargin, 0);
                                                    }
                                                    onnautto1Xmargin += 0; onnautto1YMargin += Convert.ToInt32(objtemplateEle.fontsize);
                                                }
                                            }
                                            else if (!string.IsNullOrWhiteSpace(objtemplateEle.textAlign) && !string.IsNullOrWhiteSpace(objtemplateEle.LabelAlign) && Convert.ToInt16(objtemplateEle.LabelAlign) == 1)
                                            {
                                                System.Windows.Forms.Form frm = new System.Windows.Forms.Form();
                                                System.Drawing.Graphics g = frm.CreateGraphics();
                                                System.Drawing.Font f = new System.Drawing.Font("Arial", fontsize, System.Drawing.FontStyle.Bold);
                                                System.Drawing.Size sz = g.MeasureString(sampletext.ToString(), f).ToSize();
                                                f.Dispose();
                                                g.Dispose();
                                                frm.Dispose();
                                                // Integer division here: a measured width of 101
                                                // gives 50, so on a 192-wide page lines start at 96
                                                // - 50 = 46.
                                                int w = sz.Width / 2;
                                                float xForLable = Wemm / 2 - w;
                                                foreach (string str in subs)
                                                {
                                                    if (!String.IsNullOrWhiteSpace(str))
                                                    {
                                                        cb.ShowTextAligned(Element.ALIGN_LEFT, str, xForLable, y - onnautto1YMargin, 0);
                                                    }
                                                    onnautto1Xmargin += 0; onnautto1YMargin += Convert.ToInt32(objtemplateEle.fontsize);
                                                }
                                            }
                                            #endregion
                                            #region Right Aligmnet wiht Word Wrap
                                            // LabelAlign 0 with textAlign 1 centers each line at x
                                            // plus half the measured width; yForLable is used as
                                            // the x coordinate.
                                            if (objtemplateEle.textAlign != null != string.IsNullOrWhiteSpace(objtemplateEle.textAlign)
                                                  && objtemplateEle.LabelAlign != null && !string.IsNullOrWhiteSpace(objtemplateEle.LabelAlign) &&
                                                  Convert.ToInt16(objtemplateEle.LabelAlign) == 0 && Convert.ToInt16(objtemplateEle.textAlign) == 1)
                                            {
                                                System.Windows.Forms.Form frm = new System.Windows.Forms.Form();
                                                System.Drawing.Graphics g = frm.CreateGraphics();
                                                System.Drawing.Font f = new System.Drawing.Font("Arial", fontsize, System.Drawing.FontStyle.Bold);
                                                System.Drawing.Size sz = g.MeasureString(sampletext.ToString(), f).ToSize();
                                                f.Dispose();
                                                g.Dispose();
                                                frm.Dispose();
                                                float w = sz.Width / 2;
                                                float yForLable = x + w;
                                                foreach (string str in subs)
                                                {
                                                    if (!String.IsNullOrWhiteSpace(str))
                                                    {
                                                        cb.ShowTextAligned(Element.ALIGN_CENTER, str, yForLable, y - onnautto1YMargin, 0);
                                                    }
                                                    onnautto1Xmargin += 0; onnautto1YMargin += Convert.ToInt32(objtemplateEle.fontsize);
                                                }
                                            }

                                            #endregion
                                            // Default pass at 0/360 degrees, with x plus the
                                            // running offset.
                                            if (string.IsNullOrWhiteSpace(objtemplateEle.textAlign) || (Convert.ToInt16(objtemplateEle.textAlign) != 3 && (string.IsNullOrWhiteSpace(objtemplateEle.LabelAlign) || Convert.ToInt16(objtemplateEle.LabelAlign) != 1) && Convert.ToInt16(objtemplateEle.textAlign) != 1))
                                            {
                                                foreach (string str in subs)
                                                {
                                                    if (!String.IsNullOrWhiteSpace(str))
                                                    {
                                                        cb.ShowTextAligned((!string.IsNullOrWhiteSpace(objtemplateEle.textAlign) && Convert.ToInt16(objtemplateEle.textAlign) != 3 ? Convert.ToInt16(objtemplateEle.textAlign) : 0), str, x + onnautto1Xmargin, y - onnautto1YMargin, (objtemplateEle.orientation != "" ? Convert.ToSingle(objtemplateEle.orientation) : 0));
                                                    }
                                                    onnautto1Xmargin += 0; onnautto1YMargin += Convert.ToInt32(objtemplateEle.fontsize);
                                                }
                                            }
                                        }
                                    }
                                    else if (TempIsDescEnable != false && newlineFortext != false && sampletxt != null && sampletxt.ToString().Contains("\n"))
                                    {
                                        // LineBreakByChar receives the text, "\n" as the break and
                                        // fontsize; its output is split on "\r\n" into lines.
                                        formattedText = LineBreakByChar(Convert.ToString(sampletxt), "\n", fontsize);
                                        string[] subs = formattedText.Split(new string[] { "\r\n" }, StringSplitOptions.None);
                                        // Same angles as the wrap branch, but here each angle
                                        // draws all lines in one pass after optional
                                        // right-alignment shifts.
                                        if (Convert.ToSingle(objtemplateEle.orientation) == 30)
                                        {
                                            // At 30 degrees: 5 right and 8 down per line.
                                            onnautto1Xmargin = 0; onnautto1YMargin = 0;
                                            #region Right Aligmnet with word wrap
                                            if (objtemplateEle.textAlign != null != string.IsNullOrWhiteSpace(objtemplateEle.textAlign)
                                                          && objtemplateEle.LabelAlign != null && !string.IsNullOrWhiteSpace(objtemplateEle.LabelAlign) &&
                                                          Convert.ToInt16(objtemplateEle.LabelAlign) == 1 && Convert.ToInt16(objtemplateEle.textAlign) == 3)
                                            {
                                                if (subs.Length > 0)
                                                {
                                                    var element = subs.Select((line, li) => new { Index = li, Length = line.Length })
                                                  .OrderBy(item => item.Length).Last();
                                                    frmgetsize lstfrmget = new frmgetsize(subs[element.Index].ToString(), objtemplateEle.fontsize);
                                                    lstfrmget.Show();
                                                    lstfrmget.Hide();
                                                    x = x + (Convert.ToInt16(lstfrmget.valH) / 3.5f);
                                                    lstfrmget.Close();
                                                }
                                            }
                                            #endregion
                                            foreach (string str in subs)
                                            {
                                                if (!String.IsNullOrWhiteSpace(str))
                                                {
                                                    cb.ShowTextAligned(((!string.IsNullOrWhiteSpace(objtemplateEle.textAlign) && Convert.ToInt16(objtemplateEle.textAlign) != 3) ? Convert.ToInt16(objtemplateEle.textAlign) : 0), str, x + onnautto1Xmargin, y - onnautto1YMargin, (objtemplateEle.orientation != "" ? Convert.ToSingle(objtemplateEle.orientation) : 0));
                                                }
                                                // The step is applied after each line, including
                                                // blank ones.
                                                onnautto1Xmargin += 5; onnautto1YMargin += 8;

                                            }
                                        }
                                        else if (Convert.ToSingle(objtemplateEle.orientation) == 60)
                                        {
                                            // At 60 degrees: 8 right and 6 down per line.
                                            onnautto1Xmargin = 0; onnautto1YMargin = 0;
                                            #region Right Aligmnet with word wrap
                                            if (objtemplateEle.textAlign != null != string.IsNullOrWhiteSpace(objtemplateEle.textAlign)
                                                          && objtemplateEle.LabelAlign != null && !string.IsNullOrWhiteSpace(objtemplateEle.LabelAlign) &&
                                                          Convert.ToInt16(objtemplateEle.LabelAlign) == 1 && Convert.ToInt16(objtemplateEle.textAlign) == 3)
                                            {
                                                if (subs.Length > 0)
                                                {
                                                    var element = subs.Select((line, li) => new { Index = li, Length = line.Length })
                                                  .OrderBy(item => item.Length).Last();
                                                    frmgetsize lstfrmget = new frmgetsize(subs[element.Index].ToString(), objtemplateEle.fontsize);
                                                    lstfrmget.Show();
                                                    lstfrmget.Hide();
                                                    x = x + (Convert.ToInt16(lstfrmget.valH) / 3.5f);
                                                    lstfrmget.Close();
                                                }
                                            }
                                            #endregion
                                            foreach (string str in subs)
                                            {
                                                if (!String.IsNullOrWhiteSpace(str))
                                                {
                                                    cb.ShowTextAligned((!string.IsNullOrWhiteSpace(objtemplateEle.textAlign) && (Convert.ToInt16(objtemplateEle.textAlign) != 3) ? Convert.ToInt16(objtemplateEle.textAlign) : 0), str, x + onnautto1Xmargin, y - onnautto1YMargin, (objtemplateEle.orientation != "" ? Convert.ToSingle(objtemplateEle.orientation) : 0));
                                                }
                                                // The step is applied after each line, including
                                                // blank ones.
                                                onnautto1Xmargin += 8; onnautto1YMargin += 6;

                                            }
                                        }
                                        else if (Convert.ToSingle(objtemplateEle.orientation) == 90)
                                        {
                                            // At 90 degrees lines stack across the page from x +
                                            // fontsize.
                                            onnautto1Xmargin = (int)Convert.ToInt16(objtemplateEle.fontsize); onnautto1YMargin = 0;
                                            #region Right Aligmnet
                                            // textAlign 3 raises y by a quarter of frmgetsize's
                                            // valH for the whole formatted text; a valH of "80"
                                            // adds 20.
                                            if (objtemplateEle.textAlign != null != string.IsNullOrWhiteSpace(objtemplateEle.textAlign) && Convert.ToInt16(objtemplateEle.textAlign) == 3)
                                            {
                                                frmgetsize lstfrmget = new frmgetsize(formattedText, objtemplateEle.fontsize);
                                                lstfrmget.Show();
                                                lstfrmget.Hide();
                                                string getwidth = lstfrmget.valH;
                                                y = y + (Convert.ToInt16(getwidth) / 4.0f);
                                                lstfrmget.Close();
                                                // The first line is drawn at the shifted y with no
                                                // extra offset.
                                                onnautto1YMargin = 0;
                                            }
                                            // When LabelAlign is also 1, a second shift based on
                                            // the longest line is added on top of the first.
                                            if (objtemplateEle.textAlign != null != string.IsNullOrWhiteSpace(objtemplateEle.textAlign)
                                                          && objtemplateEle.LabelAlign != null && !string.IsNullOrWhiteSpace(objtemplateEle.LabelAlign) &&
                                                          Convert.ToInt16(objtemplateEle.LabelAlign) == 1 && Convert.ToInt16(objtemplateEle.textAlign) == 3)
                                            {
                                                if (subs.Length > 0)
                                                {
                                                    var element = subs.Select((line, li) => new { Index = li, Length = line.Length })
                                                  .OrderBy(item => item.Length).Last();
                                                    frmgetsize lstfrmget = new frmgetsize(subs[element.Index].ToString(), objtemplateEle.fontsize);
                                                    lstfrmget.Show();
                                                    lstfrmget.Hide();
                                                    string getwidth = lstfrmget.valH;
                                                    lstfrmget.Close();
                                                    // This y stays shifted for the remaining rows of the
                                                    // element.
                                                    y = y + (Convert.ToInt16(getwidth) / 4.0f);
                                                }
                                            }
                                            #endregion
                                            foreach (string str in subs)
                                            {
                                                if (!String.IsNullOrWhiteSpace(str))
                                                {
                                                    // All lines are drawn in this single pass; textAlign
                                                    // 3 becomes left alignment after the shifts.
                                                    cb.ShowTextAligned((!string.IsNullOrWhiteSpace(objtemplateEle.textAlign) && Convert.ToInt16(objtemplateEle.textAlign) != 3 ? Convert.ToInt16(objtemplateEle.textAlign) : 0), str, x + onnautto1Xmargin, y - onnautto1YMargin, (objtemplateEle.orientation != "" ? Convert.ToSingle(objtemplateEle.orientation) : 0));
                                                }
                                                onnautto1Xmargin += Convert.ToInt32(objtemplateEle.fontsize); onnautto1YMargin += 0;
                                            }
                                        }
                                        else if (Convert.ToSingle(objtemplateEle.orientation) == 180)
                                        {
                                            // At 180 degrees: x offset -2, lines step down by
                                            // fontsize.
                                            onnautto1Xmargin = -2f; onnautto1YMargin = 0;
                                            #region Right Aligmnet
                                            // textAlign 3 moves x left by a quarter of valH for
                                            // the whole formatted text.
                                            if (objtemplateEle.textAlign != null != string.IsNullOrWhiteSpace(objtemplateEle.textAlign) && Convert.ToInt16(objtemplateEle.textAlign) == 3)
                                            {
                                                frmgetsize lstfrmget = new frmgetsize(formattedText, objtemplateEle.fontsize);
                                                lstfrmget.Show();
                                                lstfrmget.Hide();
                                                string getwidth = lstfrmget.valW;
                                                x = x - (Convert.ToInt16(lstfrmget.valH) / 4.0f);
                                                lstfrmget.Close();
                                                onnautto1YMargin = 0;
                                            }
                                            #endregion
                                            // Lines are reversed before drawing, so the last line
                                            // sits highest.
                                            Array.Reverse(subs);
                                            #region Right Aligmnet
                                            // With LabelAlign 1 as well, x moves left again by a
                                            // quarter of the longest line's valH.
                                            if (objtemplateEle.textAlign != null != string.IsNullOrWhiteSpace(objtemplateEle.textAlign)
                                                  && objtemplateEle.LabelAlign != null && !string.IsNullOrWhiteSpace(objtemplateEle.LabelAlign) &&
                                                  Convert.ToInt16(objtemplateEle.LabelAlign) == 1 && Convert.ToInt16(objtemplateEle.textAlign) == 3)
                                            {
                                                if (subs.Length > 0)
                                                {
                                                    var element = subs.Select((line, li) => new { Index = li, Length = line.Length })
                                                  .OrderBy(item => item.Length).Last();
                                                    frmgetsize lstfrmget = new frmgetsize(subs[element.Index].ToString(), objtemplateEle.fontsize);
                                                    lstfrmget.Show();
                                                    lstfrmget.Hide();
                                                    x = x - (Convert.ToInt16(lstfrmget.valH) / 4.0f);
                                                    lstfrmget.Close();
                                                }
                                            }
                                            #endregion
                                            foreach (string str in subs)
                                            {
                                                if (!String.IsNullOrWhiteSpace(str))
                                                {
                                                    cb.ShowTextAligned((!string.IsNullOrWhiteSpace(objtemplateEle.textAlign) && Convert.ToInt16(objtemplateEle.textAlign) != 3 ? Convert.ToInt16(objtemplateEle.textAlign) : 0), str, x + onnautto1Xmargin, y - onnautto1YMargin, (objtemplateEle.orientation != "" ? Convert.ToSingle(objtemplateEle.orientation) : 0));
                                                }
                                                onnautto1Xmargin += 0; onnautto1YMargin += Convert.ToInt32(objtemplateEle.fontsize);
                                            }
                                        }
                                        else if (Convert.ToSingle(objtemplateEle.orientation) == 270)
                                        {
                                            // At 270 degrees lines start 18 left of x and move
                                            // left by fontsize each.
                                            onnautto1Xmargin = 18; onnautto1YMargin = 0;
                                            #region Right Aligmnet
                                            if (objtemplateEle.textAlign != null != string.IsNullOrWhiteSpace(objtemplateEle.textAlign) && Convert.ToInt16(objtemplateEle.textAlign) == 3)
                                            {
                                                onnautto1Xmargin = 18;
                                                frmgetsize lstfrmget = new frmgetsize(formattedText, objtemplateEle.fontsize);
                                                lstfrmget.Show();
                                                lstfrmget.Hide();
                                                string getwidth = lstfrmget.valH;
                                                // textAlign 3 lowers y by a quarter of valH and sets
                                                // the y offset to 5, so drawing starts 5 below the
                                                // shifted y.
                                                y = y - (Convert.ToInt16(getwidth) / 4.0f);
                                                lstfrmget.Close();
                                                onnautto1YMargin = 5;
                                            }
                                            #endregion
                                            #region Right Aligmnet with word wrap
                                            if (objtemplateEle.textAlign != null != string.IsNullOrWhiteSpace(objtemplateEle.textAlign)
                                                  && objtemplateEle.LabelAlign != null && !string.IsNullOrWhiteSpace(objtemplateEle.LabelAlign) &&
                                                  Convert.ToInt16(objtemplateEle.LabelAlign) == 1 && Convert.ToInt16(objtemplateEle.textAlign) == 3)
                                            {
                                                if (subs.Length > 0)
                                                {
                                                    var element = subs.Select((line, li) => new { Index = li, Length = line.Length })
                                                  .OrderBy(item => item.Length).Last();
                                                    frmgetsize lstfrmget = new frmgetsize(subs[element.Index].ToString(), objtemplateEle.fontsize);
                                                    lstfrmget.Show();
                                                    lstfrmget.Hide();
                                                    string getwidth = lstfrmget.valH;
                                                    lstfrmget.Close();
                                                    // LabelAlign 1 adds a second downward shift from the
                                                    // longest line.
                                                    y = y - (Convert.ToInt16(getwidth) / 4.0f);
                                                }
                                            }
                                            #endregion
                                            foreach (string str in subs)
                                            {
                                                if (!String.IsNullOrWhiteSpace(str))
                                                {
                                                    // Lines are drawn at x minus the running offset,
                                                    // rotated 270 degrees.
                                                    cb.ShowTextAligned((!string.IsNullOrWhiteSpace(objtemplateEle.textAlign) && Convert.ToInt16(objtemplateEle.textAlign) != 3 ? Convert.ToInt16(objtemplateEle.textAlign) : 0), str, x - onnautto1Xmargin, y - onnautto1YMargin, (objtemplateEle.orientation != "" ? Convert.ToSingle(objtemplateEle.orientation) : 0));
                                                }
                                                onnautto1Xmargin += Convert.ToInt32(objtemplateEle.fontsize); onnautto1YMargin += 0;
                                            }
                                        }
                                        else if (Convert.ToSingle(objtemplateEle.orientation) == 45)
                                        {
                                            // At 45 degrees: 7 right and 7 down per line.
                                            onnautto1Xmargin = 0.0f; onnautto1YMargin = 0;
                                            #region Right Aligmnet with Word Wrap
                                            if (objtemplateEle.textAlign != null != string.IsNullOrWhiteSpace(objtemplateEle.textAlign)
                                                  && objtemplateEle.LabelAlign != null && !string.IsNullOrWhiteSpace(objtemplateEle.LabelAlign) &&
                                                  Convert.ToInt16(objtemplateEle.LabelAlign) == 1 && Convert.ToInt16(objtemplateEle.textAlign) == 3)
                                            {
                                                if (subs.Length > 0)
                                                {
                                                    var element = subs.Select((line, li) => new { Index = li, Length = line.Length })
                                                  .OrderBy(item => item.Length).Last();
                                                    frmgetsize lstfrmget = new frmgetsize(subs[element.Index].ToString(), objtemplateEle.fontsize);
                                                    lstfrmget.Show();
                                                    lstfrmget.Hide();
                                                    x = x + (Convert.ToInt16(lstfrmget.valH) / 3.5f);
                                                    lstfrmget.Close();
                                                }
                                            }
                                            #endregion
                                            foreach (string str in subs)
                                            {
                                                if (!String.IsNullOrWhiteSpace(str))
                                                {
                                                    cb.ShowTextAligned((!string.IsNullOrWhiteSpace(objtemplateEle.textAlign) && Convert.ToInt16(objtemplateEle.textAlign) != 3 ? Convert.ToInt16(objtemplateEle.textAlign) : 0), str, x + onnautto1Xmargin, y - onnautto1YMargin, (objtemplateEle.orientation != "" ? Convert.ToSingle(objtemplateEle.orientation) : 0));
                                                }
                                                onnautto1Xmargin += 7; onnautto1YMargin += 7;
                                            }
                                        }
                                        else if (Convert.ToSingle(objtemplateEle.orientation) == 360 || Convert.ToSingle(objtemplateEle.orientation) == 0)
                                        {
                                            // At 0 or 360 degrees lines stack downward by
                                            // fontsize.
                                            onnautto1Xmargin = 0; onnautto1YMargin = 0;
                                            #region Right Aligmnet
                                            if (objtemplateEle.textAlign != null != string.IsNullOrWhiteSpace(objtemplateEle.textAlign) && Convert.ToInt16(objtemplateEle.textAlign) == 3)
                                            {
                                                frmgetsize lstfrmget = new frmgetsize(formattedText, objtemplateEle.fontsize);
                                                lstfrmget.Show();
                                                lstfrmget.Hide();
                                                string getwidth = lstfrmget.valW;
                                                x = x + (Convert.ToInt16(lstfrmget.valH) / 3.5f);
                                                lstfrmget.Close();
                                                onnautto1YMargin = -3;
                                            }
                                            #endregion
                                            #region Right Aligmnet
                                            // LabelAlign 1 adds a second rightward shift from the
                                            // longest line.
                                            if (objtemplateEle.textAlign != null != string.IsNullOrWhiteSpace(objtemplateEle.textAlign)
                                                  && objtemplateEle.LabelAlign != null && !string.IsNullOrWhiteSpace(objtemplateEle.LabelAlign) &&
                                                  Convert.ToInt16(objtemplateEle.LabelAlign) == 1 && Convert.ToInt16(objtemplateEle.textAlign) == 3)
                                            {
                                                if (subs.Length > 0)
                                                {
                                                    var element = subs.Select((line, li) => new { Index = li, Length = line.Length })
                                                  .OrderBy(item => item.Length).Last();
                                                    frmgetsize lstfrmget = new frmgetsize(subs[element.Index].ToString(), objtemplateEle.fontsize);
                                                    lstfrmget.Show();
                                                    lstfrmget.Hide();
                                                    x = x + (Convert.ToInt16(lstfrmget.valH) / 3.5f);
                                                    lstfrmget.Close();
                                                }
                                            }
                                            #endregion
                                            foreach (string str in subs)
                                            {
                                                if (!String.IsNullOrWhiteSpace(str))
                                                {
                                                    cb.ShowTextAligned((!string.IsNullOrWhiteSpace(objtemplateEle.textAlign) && Convert.ToInt16(objtemplateEle.textAlign) != 3 ? Convert.ToInt16(objtemplateEle.textAlign) : 0), str, x + onnautto1Xmargin, y - onnautto1YMargin, (objtemplateEle.orientation != "" ? Convert.ToSingle(objtemplateEle.orientation) : 0));
                                                }
                                                // x stays put and each line steps down by fontsize.
                                                onnautto1Xmargin += 0; onnautto1YMargin += Convert.ToInt32(objtemplateEle.fontsize);
                                            }
                                        }

                                    }
                                    else if (!string.IsNullOrWhiteSpace(objtemplateEle.orientation) && Convert.ToInt32(objtemplateEle.orientation) > 0 && sampletxt != null)
                                    {
                                        // Reached with a positive orientation and a wordwrap of 0
                                        // or less; WordWrap still runs with that width, and the
                                        // lines are laid out by the same per-angle rules as the
                                        // wordwrap branch.
                                        formattedText = WordWrap(sampletxt.ToString(), Convert.ToInt32(objtemplateEle.wordwrap), fontsize).ToString();
                                        // testdata is wrapped into sampletext for the measuring
                                        // steps, as in the wordwrap branch.
                                        sampletext = WordWrap(objtemplateEle.testdata.ToString(), Convert.ToInt32(objtemplateEle.wordwrap), fontsize);

                                        string[] subs = formattedText.Split(new string[] { "\r\n" }, StringSplitOptions.None);
                                        // The angles and offsets repeat the wordwrap branch; the
                                        // tests differ only in rejecting a null textAlign
                                        // directly.
                                        if (Convert.ToSingle(objtemplateEle.orientation) == 30)
                                        {
                                            onnautto1Xmargin = 0; onnautto1YMargin = 0;
                                            if (!string.IsNullOrWhiteSpace(objtemplateEle.textAlign)
                                                && !string.IsNullOrWhiteSpace(objtemplateEle.LabelAlign) &&
                                                Convert.ToInt16(objtemplateEle.LabelAlign) == 1 && Convert.ToInt16(objtemplateEle.textAlign) == 3)
                                            {
                                                if (subs.Length > 0)
                                                {
                                                    var element = subs.Select((line, li) => new { Index = li, Length = line.Length })
                                                  .OrderBy(item => item.Length).Last();
                                                    frmgetsize lstfrmget = new frmgetsize(subs[element.Index].ToString(), objtemplateEle.fontsize);
                                                    lstfrmget.Show();
                                                    lstfrmget.Hide();
                                                    x = x + (Convert.ToInt16(lstfrmget.valH) / 3.5f);
                                                    lstfrmget.Close();
                                                }
                                            }
                                            foreach (string str in subs)
                                            {
                                                if (!String.IsNullOrWhiteSpace(str))
                                                {
                                                    cb.ShowTextAligned(((!string.IsNullOrWhiteSpace(objtemplateEle.textAlign) && Convert.ToInt16(objtemplateEle.textAlign) != 3) ? Convert.ToInt16(objtemplateEle.textAlign) : 0), str, x + onnautto1Xmargin, y - onnautto1YMargin, (objtemplateEle.orientation != "" ? Convert.ToSingle(objtemplateEle.orientation) : 0));
                                                }
                                                // At 30 degrees: 5 right and 8 down per line.
                                                onnautto1Xmargin += 5; onnautto1YMargin += 8;
                                            }
                                        }
                                        else if (Convert.ToSingle(objtemplateEle.orientation) == 60)
                                        {
                                            onnautto1Xmargin = 0; onnautto1YMargin = 0;
                                            if (!string.IsNullOrWhiteSpace(objtemplateEle.textAlign)
                                                && !string.IsNullOrWhiteSpace(objtemplateEle.LabelAlign) &&
                                                Convert.ToInt16(objtemplateEle.LabelAlign) == 1 && Convert.ToInt16(objtemplateEle.textAlign) == 3)
                                            {
                                                if (subs.Length > 0)
                                                {
                                                    var element = subs.Select((line, li) => new { Index = li, Length = line.Length })
                                                  .OrderBy(item => item.Length).Last();
                                                    frmgetsize lstfrmget = new frmgetsize(subs[element.Index].ToString(), objtemplateEle.fontsize);
                                                    lstfrmget.Show();
                                                    lstfrmget.Hide();
                                                    x = x + (Convert.ToInt16(lstfrmget.valH) / 3.5f);
                                                    lstfrmget.Close();
                                                }
                                            }
                                            foreach (string str in subs)
                                            {
                                                if (!String.IsNullOrWhiteSpace(str))
                                                {
                                                    cb.ShowTextAligned((!string.IsNullOrWhiteSpace(objtemplateEle.textAlign) && (Convert.ToInt16(objtemplateEle.textAlign) != 3) ? Convert.ToInt16(objtemplateEle.textAlign) : 0), str, x + onnautto1Xmargin, y - onnautto1YMargin, (objtemplateEle.orientation != "" ? Convert.ToSingle(objtemplateEle.orientation) : 0));
                                                }
                                                // At 60 degrees: 8 right and 6 down per line.
                                                onnautto1Xmargin += 8; onnautto1YMargin += 6;
                                            }
                                        }
                                        else if (Convert.ToSingle(objtemplateEle.orientation) == 90)
                                        {
                                            // At 90 degrees lines run from x + fontsize, stepping
                                            // right by fontsize.
                                            onnautto1Xmargin = (int)Convert.ToInt16(objtemplateEle.fontsize); onnautto1YMargin = 0;
                                            // textAlign 3 centers each line along Hemm / 2.
                                            if (!string.IsNullOrWhiteSpace(objtemplateEle.textAlign) && Convert.ToInt16(objtemplateEle.textAlign) == 3)
                                            {
                                                foreach (string str in subs)
                                                {
                                                    if (!String.IsNullOrWhiteSpace(str))
                                                    {
                                                        cb.ShowTextAligned(Element.ALIGN_CENTER, str, x + onnautto1Xmargin, Hemm / 2, 90);
                                                    }
                                                    onnautto1Xmargin += Convert.ToInt32(objtemplateEle.fontsize); onnautto1YMargin += 0;
                                                }
                                            }
                                            else if (!string.IsNullOrWhiteSpace(objtemplateEle.textAlign) && !string.IsNullOrWhiteSpace(objtemplateEle.LabelAlign) && Convert.ToInt16(objtemplateEle.LabelAlign) == 1)
                                            {
                                                // LabelAlign 1 centers using the measured width of
                                                // sampletext, starting at Hemm / 2 minus half of it.
                                                System.Windows.Forms.Form frm = new System.Windows.Forms.Form();
                                                System.Drawing.Graphics g = frm.CreateGraphics();
                                                System.Drawing.Font f = new System.Drawing.Font("Arial", fontsize, System.Drawing.FontStyle.Bold);
                                                System.Drawing.Size sz = g.MeasureString(sampletext.ToString(), f).ToSize();
                                                f.Dispose();
                                                g.Dispose();
                                                frm.Dispose();
                                                float w = sz.Width / 2;
                                                w = Hemm / 2 - w;
                                                foreach (string str in subs)
                                                {
                                                    if (!String.IsNullOrWhiteSpace(str))
                                                    {
                                                        cb.ShowTextAligned(Element.ALIGN_LEFT, str, x + onnautto1Xmargin, w, 90);
                                                    }
                                                    onnautto1Xmargin += Convert.ToInt32(objtemplateEle.fontsize); onnautto1YMargin += 0;
                                                }
                                            }
                                            // LabelAlign 0 with textAlign 1 centers each line on y
                                            // plus half the measured width.
                                            if (!string.IsNullOrWhiteSpace(objtemplateEle.textAlign)
                                                && !string.IsNullOrWhiteSpace(objtemplateEle.LabelAlign) &&
                                                Convert.ToInt16(objtemplateEle.LabelAlign) == 0 && Convert.ToInt16(objtemplateEle.textAlign) == 1)
                                            {
                                                System.Windows.Forms.Form frm = new System.Windows.Forms.Form();
                                                System.Drawing.Graphics g = frm.CreateGraphics();
                                                System.Drawing.Font f = new System.Drawing.Font("Arial", fontsize, System.Drawing.FontStyle.Bold);
                                                System.Drawing.Size sz = g.MeasureString(sampletext.ToString(), f).ToSize();
                                                f.Dispose();
                                                g.Dispose();
                                                frm.Dispose();
                                                float w = sz.Width / 2;
                                                w = y + w;
                                                foreach (string str in subs)
                                                {
                                                    if (!String.IsNullOrWhiteSpace(str))
                                                    {
                                                        cb.ShowTextAligned(Element.ALIGN_CENTER, str, x + onnautto1Xmargin, w, 90);
                                                    }
                                                    onnautto1Xmargin += Convert.ToInt32(objtemplateEle.fontsize); onnautto1YMargin += 0;
                                                }
                                            }
                                            // Default pass; the four tests at this angle exclude
                                            // each other as in the wordwrap branch.
                                            if (string.IsNullOrWhiteSpace(objtemplateEle.textAlign) || (Convert.ToInt16(objtemplateEle.textAlign) != 3 && (string.IsNullOrWhiteSpace(objtemplateEle.LabelAlign) || Convert.ToInt16(objtemplateEle.LabelAlign) != 1) && Convert.ToInt16(objtemplateEle.textAlign) != 1))
                                            {
                                                foreach (string str in subs)
                                                {
                                                    if (!String.IsNullOrWhiteSpace(str))
                                                    {
                                                        cb.ShowTextAligned((!string.IsNullOrWhiteSpace(objtemplateEle.textAlign) && Convert.ToInt16(objtemplateEle.textAlign) != 3 ? Convert.ToInt16(objtemplateEle.textAlign) : 0), str, x + onnautto1Xmargin, y + onnautto1YMargin, (objtemplateEle.orientation != "" ? Convert.ToSingle(objtemplateEle.orientation) : 0));
                                                    }
                                                    onnautto1Xmargin += Convert.ToInt32(objtemplateEle.fontsize); onnautto1YMargin += 0;
                                                }
                                            }
                                        }
                                        else if (Convert.ToSingle(objtemplateEle.orientation) == 180)
                                        {
                                            // At 180 degrees: x offset -2, lines step down by
                                            // fontsize.
                                            onnautto1Xmargin = -2f; onnautto1YMargin = 0;
                                            if (!string.IsNullOrWhiteSpace(objtemplateEle.textAlign) && Convert.ToInt16(objtemplateEle.textAlign) == 3)
                                            {
                                                foreach (string str in subs)
                                                {
                                                    if (!String.IsNullOrWhiteSpace(str))
                                                    {
                                                        cb.ShowTextAligned(Element.ALIGN_CENTER, str, Wemm / 2, y - onnautto1YMargin, 180);
                                                    }
                                                    onnautto1Xmargin += 0; onnautto1YMargin += Convert.ToInt32(objtemplateEle.fontsize);
                                                }
                                            }
                                            else if (!string.IsNullOrWhiteSpace(objtemplateEle.textAlign) && !string.IsNullOrWhiteSpace(objtemplateEle.LabelAlign) && Convert.ToInt16(objtemplateEle.LabelAlign) == 1)
                                            {
                                                System.Windows.Forms.Form frm = new System.Windows.Forms.Form();
                                                System.Drawing.Graphics g = frm.CreateGraphics();
                                                System.Drawing.Font f = new System.Drawing.Font("Arial", fontsize, System.Drawing.FontStyle.Bold);
                                                System.Drawing.Size sz = g.MeasureString(sampletext.ToString(), f).ToSize();
                                                f.Dispose();
                                                g.Dispose();
                                                frm.Dispose();
                                                float w = sz.Width / 2;
                                                w = Wemm / 2 + w;
                                                foreach (string str in subs)
                                                {
                                                    if (!String.IsNullOrWhiteSpace(str))
                                                    {
                                                        cb.ShowTextAligned(Element.ALIGN_LEFT, str, w, y - onnautto1YMargin, 180);
                                                    }
                                                    onnautto1Xmargin += 0; onnautto1YMargin += Convert.ToInt32(objtemplateEle.fontsize);
                                                }
                                            }
                                            // Reversal falls between the first two passes and the
                                            // last two, as in the wordwrap branch.
                                            Array.Reverse(subs);
                                            if (!string.IsNullOrWhiteSpace(objtemplateEle.textAlign)
                                                  && !string.IsNullOrWhiteSpace(objtemplateEle.LabelAlign) &&
                                                  Convert.ToInt16(objtemplateEle.LabelAlign) == 0 && Convert.ToInt16(objtemplateEle.textAlign) == 1)
                                            {
                                                System.Windows.Forms.Form frm = new System.Windows.Forms.Form();
                                                System.Drawing.Graphics g = frm.CreateGraphics();
                                                System.Drawing.Font f = new System.Drawing.Font("Arial", fontsize, System.Drawing.FontStyle.Bold);
                                                System.Drawing.Size sz = g.MeasureString(sampletext.ToString(), f).ToSize();
                                                f.Dispose();
                                                g.Dispose();
                                                frm.Dispose();
                                                float w = sz.Width / 2;
                                                w = x - w;
                                                foreach (string str in subs)
                                                {
                                                    if (!String.IsNullOrWhiteSpace(str))
                                                    {
                                                        cb.ShowTextAligned(Element.ALIGN_CENTER, str, w, y - onnautto1YMargin, 180);
                                                    }
                                                    onnautto1Xmargin += 0; onnautto1YMargin += Convert.ToInt32(objtemplateEle.fontsize);
                                                }
                                            }
                                            // Default pass over the reversed lines.
                                            if (string.IsNullOrWhiteSpace(objtemplateEle.textAlign) || (Convert.ToInt16(objtemplateEle.textAlign) != 3 && (string.IsNullOrWhiteSpace(objtemplateEle.LabelAlign) || Convert.ToInt16(objtemplateEle.LabelAlign) != 1) && Convert.ToInt16(objtemplateEle.textAlign) != 1))
                                            {
                                                foreach (string str in subs)
                                                {
                                                    if (!String.IsNullOrWhiteSpace(str))
                                                    {
                                                        cb.ShowTextAligned((!string.IsNullOrWhiteSpace(objtemplateEle.textAlign) && Convert.ToInt16(objtemplateEle.textAlign) != 3 ? Convert.ToInt16(objtemplateEle.textAlign) : 0), str, x + onnautto1Xmargin, y - onnautto1YMargin, (objtemplateEle.orientation != "" ? Convert.ToSingle(objtemplateEle.orientation) : 0));
                                                    }
                                                    onnautto1Xmargin += 0; onnautto1YMargin += Convert.ToInt32(objtemplateEle.fontsize);
                                                }
                                            }
                                        }
                                        else if (Convert.ToSingle(objtemplateEle.orientation) == 270)
                                        {
                                            // At 270 degrees: start 18 left of x, then fontsize
                                            // further left per line.
                                            onnautto1Xmargin = 18; onnautto1YMargin = 0;
                                            if (!string.IsNullOrWhiteSpace(objtemplateEle.textAlign) && Convert.ToInt16(objtemplateEle.textAlign) == 3)
                                            {
                                                foreach (string str in subs)
                                                {
                                                    if (!String.IsNullOrWhiteSpace(str))
                                                    {
                                                        cb.ShowTextAligned(Element.ALIGN_CENTER, str, x - onnautto1Xmargin, Hemm / 2, 270);
                                                    }
                                                    onnautto1Xmargin += Convert.ToInt32(objtemplateEle.fontsize); onnautto1YMargin += 0;
                                                }
                                            }
                                            else if (!string.IsNullOrWhiteSpace(objtemplateEle.textAlign) && !string.IsNullOrWhiteSpace(objtemplateEle.LabelAlign) && Convert.ToInt16(objtemplateEle.LabelAlign) == 1)
                                            {
                                                System.Windows.Forms.Form frm = new System.Windows.Forms.Form();
                                                System.Drawing.Graphics g = frm.CreateGraphics();
                                                System.Drawing.Font f = new System.Drawing.Font("Arial", fontsize, System.Drawing.FontStyle.Bold);
                                                System.Drawing.Size sz = g.MeasureString(sampletext.ToString(), f).ToSize();
                                                f.Dispose();
                                                g.Dispose();
                                                frm.Dispose();
                                                float w = sz.Width / 2;
                                                // Start point is Hemm / 2 plus half the measured
                                                // width.
                                                w = Hemm / 2 + w;
                                                foreach (string str in subs)
                                                {
                                                    if (!String.IsNullOrWhiteSpace(str))
                                                    {
                                                        cb.ShowTextAligned(Element.ALIGN_LEFT, str, x - onnautto1Xmargin, w, 270);
                                                    }
                                                    onnautto1Xmargin += Convert.ToInt32(objtemplateEle.fontsize); onnautto1YMargin += 0;
                                                }
                                            }
                                            if (!string.IsNullOrWhiteSpace(objtemplateEle.textAlign)
                                                  && !string.IsNullOrWhiteSpace(objtemplateEle.LabelAlign) &&
                                                  Convert.ToInt16(objtemplateEle.LabelAlign) == 0 && Convert.ToInt16(objtemplateEle.textAlign) == 1)
                                            {
                                                System.Windows.Forms.Form frm = new System.Windows.Forms.Form();
                                                System.Drawing.Graphics g = frm.CreateGraphics();
                                                System.Drawing.Font f = new System.Drawing.Font("Arial", fontsize, System.Drawing.FontStyle.Bold);
                                                System.Drawing.Size sz = g.MeasureString(sampletext.ToString(), f).ToSize();
                                                f.Dispose();
                                                g.Dispose();
                                                frm.Dispose();
                                                float w = sz.Width / 2;
                                                // Center point is y minus half the measured width.
                                                w = y - w;
                                                foreach (string str in subs)
                                                {
                                                    if (!String.IsNullOrWhiteSpace(str))
                                                    {
                                                        cb.ShowTextAligned(Element.ALIGN_CENTER, str, x - onnautto1Xmargin, w, 270);
                                                    }
                                                    onnautto1Xmargin += Convert.ToInt32(objtemplateEle.fontsize); onnautto1YMargin += 0;
                                                }
                                            }
                                            // Default pass at 270 degrees.
                                            if (string.IsNullOrWhiteSpace(objtemplateEle.textAlign) || (Convert.ToInt16(objtemplateEle.textAlign) != 3 && (string.IsNullOrWhiteSpace(objtemplateEle.LabelAlign) || Convert.ToInt16(objtemplateEle.LabelAlign) != 1) && Convert.ToInt16(objtemplateEle.textAlign) != 1))
                                            {
                                                foreach (string str in subs)
                                                {
                                                    if (!String.IsNullOrWhiteSpace(str))
                                                    {
                                                        cb.ShowTextAligned((!string.IsNullOrWhiteSpace(objtemplateEle.textAlign) && Convert.ToInt16(objtemplateEle.textAlign) != 3 ? Convert.ToInt16(objtemplateEle.textAlign) : 0), str, x - onnautto1Xmargin, y - onnautto1YMargin, (objtemplateEle.orientation != "" ? Convert.ToSingle(objtemplateEle.orientation) : 0));
                                                    }
                                                    onnautto1Xmargin += Convert.ToInt32(objtemplateEle.fontsize); onnautto1YMargin += 0;
                                                }
                                            }
                                        }
                                        else if (Convert.ToSingle(objtemplateEle.orientation) == 45)
                                        {
                                            // At 45 degrees: 7 right and 7 down per line.
                                            onnautto1Xmargin = 0.0f; onnautto1YMargin = 0;
                                            if (!string.IsNullOrWhiteSpace(objtemplateEle.textAlign)
                                                  && !string.IsNullOrWhiteSpace(objtemplateEle.LabelAlign) &&
                                                  Convert.ToInt16(objtemplateEle.LabelAlign) == 1 && Convert.ToInt16(objtemplateEle.textAlign) == 3)
                                            {
                                                if (subs.Length > 0)
                                                {
                                                    var element = subs.Select((line, li) => new { Index = li, Length = line.Length })
                                                  .OrderBy(item => item.Length).Last();
                                                    frmgetsize lstfrmget = new frmgetsize(subs[element.Index].ToString(), objtemplateEle.fontsize);
                                                    lstfrmget.Show();
                                                    lstfrmget.Hide();
                                                    x = x + (Convert.ToInt16(lstfrmget.valH) / 3.5f);
                                                    lstfrmget.Close();
                                                }
                                            }
                                            foreach (string str in subs)
                                            {
                                                if (!String.IsNullOrWhiteSpace(str))
                                                {
                                                    cb.ShowTextAligned(((!string.IsNullOrWhiteSpace(objtemplateEle.textAlign) && Convert.ToInt16(objtemplateEle.textAlign) != 3) ? Convert.ToInt16(objtemplateEle.textAlign) : 0), str, x + onnautto1Xmargin, y - onnautto1YMargin, (objtemplateEle.orientation != "" ? Convert.ToSingle(objtemplateEle.orientation) : 0));
                                                }
                                                onnautto1Xmargin += 7; onnautto1YMargin += 7;
                                            }
                                        }
                                        else if (Convert.ToSingle(objtemplateEle.orientation) == 360 || Convert.ToSingle(objtemplateEle.orientation) == 0)
                                        {
                                            // At 360 degrees lines stack down by fontsize.
                                            onnautto1Xmargin = 0; onnautto1YMargin = 0;
                                            if (!string.IsNullOrWhiteSpace(objtemplateEle.textAlign) && Convert.ToInt16(objtemplateEle.textAlign) == 3)
                                            {
                                                foreach (string str in subs)
                                                {
                                                    if (!String.IsNullOrWhiteSpace(str))
                                                    {
                                                        cb.ShowTextAligned(Element.ALIGN_CENTER, str, Wemm / 2, y - onnautto1YMargin, 0);
                                                    }
                                                    onnautto1Xmargin += 0; onnautto1YMargin += Convert.ToInt32(objtemplateEle.fontsize);
                                                }
                                            }
                                            else if (!string.IsNullOrWhiteSpace(objtemplateEle.textAlign) && !string.IsNullOrWhiteSpace(objtemplateEle.LabelAlign) && Convert.ToInt16(objtemplateEle.LabelAlign) == 1)
                                            {
                                                System.Windows.Forms.Form frm = new System.Windows.Forms.Form();
                                                System.Drawing.Graphics g = frm.CreateGraphics();
                                                System.Drawing.Font f = new System.Drawing.Font("Arial", fontsize, System.Drawing.FontStyle.Bold);
                                                System.Drawing.Size sz = g.MeasureString(sampletext.ToString(), f).ToSize();
                                                f.Dispose();
                                                g.Dispose();
                                                frm.Dispose();
                                                // Integer halving as in the wordwrap branch: a width
                                                // of 101 gives 50.
                                                int w = sz.Width / 2;
                                                float xForLable = Wemm / 2 - w;
                                                foreach (string str in subs)
                                                {
                                                    if (!String.IsNullOrWhiteSpace(str))
                                                    {
                                                        cb.ShowTextAligned(Element.ALIGN_LEFT, str, xForLable, y - onnautto1YMargin, 0);
                                                    }
                                                    onnautto1Xmargin += 0; onnautto1YMargin += Convert.ToInt32(objtemplateEle.fontsize);
                                                }
                                            }
                                            if (!string.IsNullOrWhiteSpace(objtemplateEle.textAlign)
                                                  && !string.IsNullOrWhiteSpace(objtemplateEle.LabelAlign) &&
                                                  Convert.ToInt16(objtemplateEle.LabelAlign) == 0 && Convert.ToInt16(objtemplateEle.textAlign) == 1)
                                            {
                                                System.Windows.Forms.Form frm = new System.Windows.Forms.Form();
                                                System.Drawing.Graphics g = frm.CreateGraphics();
                                                System.Drawing.Font f = new System.Drawing.Font("Arial", fontsize, System.Drawing.FontStyle.Bold);
                                                System.Drawing.Size sz = g.MeasureString(sampletext.ToString(), f).ToSize();
                                                f.Dispose();
                                                g.Dispose();
                                                frm.Dispose();
                                                float w = sz.Width / 2;
                                                // Center point at x plus half the measured width,
                                                // used as the x coordinate.
                                                float yForLable = x + w;
                                                foreach (string str in subs)
                                                {
                                                    if (!String.IsNullOrWhiteSpace(str))
                                                    {
                                                        cb.ShowTextAligned(Element.ALIGN_CENTER, str, yForLable, y - onnautto1YMargin, 0);
                                                    }
                                                    onnautto1Xmargin += 0; onnautto1YMargin += Convert.ToInt32(objtemplateEle.fontsize);
                                                }
                                            }
                                            // Default pass for this angle.
                                            if (string.IsNullOrWhiteSpace(objtemplateEle.textAlign) || (Convert.ToInt16(objtemplateEle.textAlign) != 3 && (string.IsNullOrWhiteSpace(objtemplateEle.LabelAlign) || Convert.ToInt16(objtemplateEle.LabelAlign) != 1) && Convert.ToInt16(objtemplateEle.textAlign) != 1))
                                            {
                                                foreach (string str in subs)
                                                {
                                                    if (!String.IsNullOrWhiteSpace(str))
                                                    {
                                                        cb.ShowTextAligned((!string.IsNullOrWhiteSpace(objtemplateEle.textAlign) && Convert.ToInt16(objtemplateEle.textAlign) != 3 ? Convert.ToInt16(objtemplateEle.textAlign) : 0), str, x + onnautto1Xmargin, y - onnautto1YMargin, (objtemplateEle.orientation != "" ? Convert.ToSingle(objtemplateEle.orientation) : 0));
                                                    }
                                                    onnautto1Xmargin += 0; onnautto1YMargin += Convert.ToInt32(objtemplateEle.fontsize);
                                                }
                                            }
                                        }
                                    }
                                    else if (!string.IsNullOrWhiteSpace(objtemplateEle.linebreak) || (!string.IsNullOrWhiteSpace(objtemplateEle.orientation) && Convert.ToInt32(objtemplateEle.orientation) > 0 && sampletxt != null))
                                    {
                                        // All whitespace, spaces and newlines included, is removed
                                        // before LineBreakByChar splits at the linebreak text: "A
                                        // B-C" with linebreak "-" is passed as "AB-C".
                                        formattedText = LineBreakByChar((System.Text.RegularExpressions.Regex.Replace(Convert.ToString(sampletxt), @"\s", "")), Convert.ToString(objtemplateEle.linebreak), fontsize);
                                        // The broken text is split on "\r\n" into the lines drawn
                                        // below.
                                        string[] subs = formattedText.Split(new string[] { "\r\n" }, StringSplitOptions.None);
                                        // Per-angle layout follows the "\n" branch: optional
                                        // shifts, then a single drawing pass.
                                        if (Convert.ToSingle(objtemplateEle.orientation) == 30)
                                        {
                                            // At 30 degrees: 5 right and 8 down per line.
                                            onnautto1Xmargin = 0; onnautto1YMargin = 0;
                                            #region Right Aligmnet
                                            if (objtemplateEle.textAlign != null != string.IsNullOrWhiteSpace(objtemplateEle.textAlign)
                                                          && objtemplateEle.LabelAlign != null && !string.IsNullOrWhiteSpace(objtemplateEle.LabelAlign) &&
                                                          Convert.ToInt16(objtemplateEle.LabelAlign) == 1 && Convert.ToInt16(objtemplateEle.textAlign) == 3)
                                            {
                                                if (subs.Length > 0)
                                                {
                                                    var element = subs.Select((line, li) => new { Index = li, Length = line.Length })
                                                  .OrderBy(item => item.Length).Last();
                                                    frmgetsize lstfrmget = new frmgetsize(subs[element.Index].ToString(), objtemplateEle.fontsize);
                                                    lstfrmget.Show();
                                                    lstfrmget.Hide();
                                                    x = x + (Convert.ToInt16(lstfrmget.valH) / 3.5f);
                                                    lstfrmget.Close();
                                                }
                                            }
                                            #endregion
                                            foreach (string str in subs)
                                            {
                                                if (!String.IsNullOrWhiteSpace(str))
                                                {
                                                    cb.ShowTextAligned((!string.IsNullOrWhiteSpace(objtemplateEle.textAlign) && Convert.ToInt16(objtemplateEle.textAlign) != 3 ? Convert.ToInt16(objtemplateEle.textAlign) : 0), str, x + onnautto1Xmargin, y - onnautto1YMargin, (objtemplateEle.orientation != "" ? Convert.ToSingle(objtemplateEle.orientation) : 0));
                                                }
                                                onnautto1Xmargin += 5; onnautto1YMargin += 8;
                                            }
                                        }
                                        else if (Convert.ToSingle(objtemplateEle.orientation) == 60)
                                        {
                                            // At 60 degrees: 8 right and 6 down per line.
                                            onnautto1Xmargin = 0; onnautto1YMargin = 0;
                                            #region Right Aligmnet
                                            if (objtemplateEle.textAlign != null != string.IsNullOrWhiteSpace(objtemplateEle.textAlign)
                                                          && objtemplateEle.LabelAlign != null && !string.IsNullOrWhiteSpace(objtemplateEle.LabelAlign) &&
                                                          Convert.ToInt16(objtemplateEle.LabelAlign) == 1 && Convert.ToInt16(objtemplateEle.textAlign) == 3)
                                            {
                                                if (subs.Length > 0)
                                                {
                                                    var element = subs.Select((line, li) => new { Index = li, Length = line.Length })
                                                  .OrderBy(item => item.Length).Last();
                                                    frmgetsize lstfrmget = new frmgetsize(subs[element.Index].ToString(), objtemplateEle.fontsize);
                                                    lstfrmget.Show();
                                                    lstfrmget.Hide();
                                                    x = x + (Convert.ToInt16(lstfrmget.valH) / 3.5f);
                                                    lstfrmget.Close();
                                                }
                                            }
                                            #endregion
                                            foreach (string str in subs)
                                            {
                                                if (!String.IsNullOrWhiteSpace(str))
                                                {
                                                    cb.ShowTextAligned((!string.IsNullOrWhiteSpace(objtemplateEle.textAlign) && Convert.ToInt16(objtemplateEle.textAlign) != 3 ? Convert.ToInt16(objtemplateEle.textAlign) : 0), str, x + onnautto1Xmargin, y - onnautto1YMargin, (objtemplateEle.orientation != "" ? Convert.ToSingle(objtemplateEle.orientation) : 0));
                                                }
                                                onnautto1Xmargin += 8; onnautto1YMargin += 6;
                                            }
                                        }
                                        else if (Convert.ToSingle(objtemplateEle.orientation) == 90)
                                        {
                                            // At 90 degrees lines start at x + fontsize and step
                                            // right.
                                            onnautto1Xmargin = (int)Convert.ToInt16(objtemplateEle.fontsize); onnautto1YMargin = 0;
                                            #region Right Aligmnet
                                            // textAlign 3 raises y by a quarter of valH for the
                                            // whole text.
                                            if (objtemplateEle.textAlign != null != string.IsNullOrWhiteSpace(objtemplateEle.textAlign) && Convert.ToInt16(objtemplateEle.textAlign) == 3)
                                            {
                                                frmgetsize lstfrmget = new frmgetsize(formattedText, objtemplateEle.fontsize);
                                                lstfrmget.Show();
                                                lstfrmget.Hide();
                                                string getwidth = lstfrmget.valH;
                                                y = y + (Convert.ToInt16(getwidth) / 4.0f);
                                                lstfrmget.Close();
                                                onnautto1YMargin = 0;
                                            }
                                            #endregion
                                            #region Right Aligmnet
                                            if (objtemplateEle.textAlign != null != string.IsNullOrWhiteSpace(objtemplateEle.textAlign)
                                                          && objtemplateEle.LabelAlign != null && !string.IsNullOrWhiteSpace(objtemplateEle.LabelAlign) &&
                                                          Convert.ToInt16(objtemplateEle.LabelAlign) == 1 && Convert.ToInt16(objtemplateEle.textAlign) == 3)
                                            {
                                                if (subs.Length > 0)
                                                {
                                                    var element = subs.Select((line, li) => new { Index = li, Length = line.Length })
                                                  .OrderBy(item => item.Length).Last();
                                                    frmgetsize lstfrmget = new frmgetsize(subs[element.Index].ToString(), objtemplateEle.fontsize);
                                                    lstfrmget.Show();
                                                    lstfrmget.Hide();
                                                    string getwidth = lstfrmget.valH;
                                                    lstfrmget.Close();
                                                    // A second upward shift when LabelAlign is 1 as
                                                    // well.
                                                    y = y + (Convert.ToInt16(getwidth) / 4.0f);
                                                }
                                            }
                                            #endregion
                                            foreach (string str in subs)
                                            {
                                                if (!String.IsNullOrWhiteSpace(str))
                                                {
                                                    cb.ShowTextAligned((!string.IsNullOrWhiteSpace(objtemplateEle.textAlign) && Convert.ToInt16(objtemplateEle.textAlign) != 3 ? Convert.ToInt16(objtemplateEle.textAlign) : 0), str, x + onnautto1Xmargin, y - onnautto1YMargin, (objtemplateEle.orientation != "" ? Convert.ToSingle(objtemplateEle.orientation) : 0));
                                                }
                                                onnautto1Xmargin += Convert.ToInt32(objtemplateEle.fontsize); onnautto1YMargin += 0;
                                            }
                                        }
                                        else if (Convert.ToSingle(objtemplateEle.orientation) == 180)
                                        {
                                            // At 180 degrees: x offset -2; textAlign 3 moves x
                                            // left by a quarter of valH.
                                            onnautto1Xmargin = -2f; onnautto1YMargin = 0;
                                            if (objtemplateEle.textAlign != null != string.IsNullOrWhiteSpace(objtemplateEle.textAlign) && Convert.ToInt16(objtemplateEle.textAlign) == 3)
                                            {
                                                frmgetsize lstfrmget = new frmgetsize(formattedText, objtemplateEle.fontsize);
                                                lstfrmget.Show();
                                                lstfrmget.Hide();
                                                string getwidth = lstfrmget.valW;
                                                x = x - (Convert.ToInt16(lstfrmget.valH) / 4.0f);
                                                lstfrmget.Close();
                                                onnautto1YMargin = 0;
                                            }

                                            // Lines reversed so the last one is drawn highest.
                                            Array.Reverse(subs);
                                            #region Right Aligmnet
                                            if (objtemplateEle.textAlign != null != string.IsNullOrWhiteSpace(objtemplateEle.textAlign)
                                                  && objtemplateEle.LabelAlign != null && !string.IsNullOrWhiteSpace(objtemplateEle.LabelAlign) &&
                                                  Convert.ToInt16(objtemplateEle.LabelAlign) == 1 && Convert.ToInt16(objtemplateEle.textAlign) == 3)
                                            {
                                                if (subs.Length > 0)
                                                {
                                                    var element = subs.Select((line, li) => new { Index = li, Length = line.Length })
                                                  .OrderBy(item => item.Length).Last();
                                                    frmgetsize lstfrmget = new frmgetsize(subs[element.Index].ToString(), objtemplateEle.fontsize);
                                                    lstfrmget.Show();
                                                    lstfrmget.Hide();
                                                    x = x - (Convert.ToInt16(lstfrmget.valH) / 4.0f);
                                                    lstfrmget.Close();
                                                }
                                            }
                                            #endregion
                                            foreach (string str in subs)
                                            {
                                                if (!String.IsNullOrWhiteSpace(str))
                                                {
                                                    cb.ShowTextAligned((!string.IsNullOrWhiteSpace(objtemplateEle.textAlign) && Convert.ToInt16(objtemplateEle.textAlign) != 3 ? Convert.ToInt16(objtemplateEle.textAlign) : 0), str, x + onnautto1Xmargin, y - onnautto1YMargin, (objtemplateEle.orientation != "" ? Convert.ToSingle(objtemplateEle.orientation) : 0));
                                                }
                                                onnautto1Xmargin += 0; onnautto1YMargin += Convert.ToInt32(objtemplateEle.fontsize);
                                            }
                                        }
                                        else if (Convert.ToSingle(objtemplateEle.orientation) == 270)
                                        {
                                            // At 270 degrees: start 18 left of x; textAlign 3
                                            // lowers y and starts 5 lower still.
                                            onnautto1Xmargin = 18; onnautto1YMargin = 0;
                                            #region Right Aligmnet
                                            if (objtemplateEle.textAlign != null != string.IsNullOrWhiteSpace(objtemplateEle.textAlign) && Convert.ToInt16(objtemplateEle.textAlign) == 3)
                                            {
                                                onnautto1Xmargin = 18; frmgetsize lstfrmget = new frmgetsize(formattedText, objtemplateEle.fontsize);
                                                lstfrmget.Show();
                                                lstfrmget.Hide();
                                                string getwidth = lstfrmget.valH;
                                                y = y - (Convert.ToInt16(getwidth) / 4.0f);
                                                lstfrmget.Close();
                                                onnautto1YMargin = 5;
                                            }
                                            #endregion
                                            #region Right Aligmnet
                                            if (objtemplateEle.textAlign != null != string.IsNullOrWhiteSpace(objtemplateEle.textAlign)
                                                  && objtemplateEle.LabelAlign != null && !string.IsNullOrWhiteSpace(objtemplateEle.LabelAlign) &&
                                                  Convert.ToInt16(objtemplateEle.LabelAlign) == 1 && Convert.ToInt16(objtemplateEle.textAlign) == 3)
                                            {
                                                if (subs.Length > 0)
                                                {
                                                    var element = subs.Select((line, li) => new { Index = li, Length = line.Length })
                                                  .OrderBy(item => item.Length).Last();
                                                    frmgetsize lstfrmget = new frmgetsize(subs[element.Index].ToString(), objtemplateEle.fontsize);
                                                    lstfrmget.Show();
                                                    lstfrmget.Hide();
                                                    string getwidth = lstfrmget.valH;
                                                    lstfrmget.Close();
                                                    y = y - (Convert.ToInt16(getwidth) / 4.0f);
                                                }
                                            }
                                            #endregion
                                            foreach (string str in subs)
                                            {
                                                if (!String.IsNullOrWhiteSpace(str))
                                                {
                                                    cb.ShowTextAligned((!string.IsNullOrWhiteSpace(objtemplateEle.textAlign) && Convert.ToInt16(objtemplateEle.textAlign) != 3 ? Convert.ToInt16(objtemplateEle.textAlign) : 0), str, x - onnautto1Xmargin, y - onnautto1YMargin, (objtemplateEle.orientation != "" ? Convert.ToSingle(objtemplateEle.orientation) : 0));
                                                }
                                                onnautto1Xmargin += Convert.ToInt32(objtemplateEle.fontsize); onnautto1YMargin += 0;
                                            }
                                        }
                                        else if (Convert.ToSingle(objtemplateEle.orientation) == 45)
                                        {
                                            // At 45 degrees: 7 right and 7 down per line.
                                            onnautto1Xmargin = 0.0f; onnautto1YMargin = 0;
                                            #region Right Aligmnet
                                            if (objtemplateEle.textAlign != null != string.IsNullOrWhiteSpace(objtemplateEle.textAlign)
                                                  && objtemplateEle.LabelAlign != null && !string.IsNullOrWhiteSpace(objtemplateEle.LabelAlign) &&
                                                  Convert.ToInt16(objtemplateEle.LabelAlign) == 1 && Convert.ToInt16(objtemplateEle.textAlign) == 3)
                                            {
                                                if (subs.Length > 0)
                                                {
                                                    var element = subs.Select((line, li) => new { Index = li, Length = line.Length })
                                                  .OrderBy(item => item.Length).Last();
                                                    frmgetsize lstfrmget = new frmgetsize(subs[element.Index].ToString(), objtemplateEle.fontsize);
                                                    lstfrmget.Show();
                                                    lstfrmget.Hide();
                                                    x = x + (Convert.ToInt16(lstfrmget.valH) / 3.5f);
                                                    lstfrmget.Close();
                                                }
                                            }
                                            #endregion
                                            foreach (string str in subs)
                                            {
                                                if (!String.IsNullOrWhiteSpace(str))
                                                {
                                                    cb.ShowTextAligned((!string.IsNullOrWhiteSpace(objtemplateEle.textAlign) && Convert.ToInt16(objtemplateEle.textAlign) != 3 ? Convert.ToInt16(objtemplateEle.textAlign) : 0), str, x + onnautto1Xmargin, y - onnautto1YMargin, (objtemplateEle.orientation != "" ? Convert.ToSingle(objtemplateEle.orientation) : 0));
                                                }
                                                onnautto1Xmargin += 7; onnautto1YMargin += 7;
                                            }
                                        }
                                        else if (Convert.ToSingle(objtemplateEle.orientation) == 360 || Convert.ToSingle(objtemplateEle.orientation) == 0)
                                        {
                                            // At 0 or 360 degrees: textAlign 3 shifts x right by
                                            // valH / 3.5 and raises the first line by 3.
                                            onnautto1Xmargin = 0; onnautto1YMargin = 0;
                                            #region Right Aligmnet
                                            if (objtemplateEle.textAlign != null != string.IsNullOrWhiteSpace(objtemplateEle.textAlign) && Convert.ToInt16(objtemplateEle.textAlign) == 3)
                                            {
                                                frmgetsize lstfrmget = new frmgetsize(formattedText, objtemplateEle.fontsize);
                                                lstfrmget.Show();
                                                lstfrmget.Hide();
                                                string getwidth = lstfrmget.valW;
                                                x = x + (Convert.ToInt16(lstfrmget.valH) / 3.5f);
                                                lstfrmget.Close();
                                                onnautto1YMargin = -3;
                                            }
                                            #endregion
                                            #region Right Aligmnet
                                            if (objtemplateEle.textAlign != null != string.IsNullOrWhiteSpace(objtemplateEle.textAlign)
                                                  && objtemplateEle.LabelAlign != null && !string.IsNullOrWhiteSpace(objtemplateEle.LabelAlign) &&
                                                  Convert.ToInt16(objtemplateEle.LabelAlign) == 1 && Convert.ToInt16(objtemplateEle.textAlign) == 3)
                                            {
                                                if (subs.Length > 0)
                                                {
                                                    var element = subs.Select((line, li) => new { Index = li, Length = line.Length })
                                                  .OrderBy(item => item.Length).Last();
                                                    frmgetsize lstfrmget = new frmgetsize(subs[element.Index].ToString(), objtemplateEle.fontsize);
                                                    lstfrmget.Show();
                                                    lstfrmget.Hide();
                                                    x = x + (Convert.ToInt16(lstfrmget.valH) / 3.5f);
                                                    lstfrmget.Close();
                                                }
                                            }
                                            #endregion
                                            foreach (string str in subs)
                                            {
                                                if (!String.IsNullOrWhiteSpace(str))
                                                {
                                                    cb.ShowTextAligned((!string.IsNullOrWhiteSpace(objtemplateEle.textAlign) && Convert.ToInt16(objtemplateEle.textAlign) != 3 ? Convert.ToInt16(objtemplateEle.textAlign) : 0), str, x + onnautto1Xmargin, y - onnautto1YMargin, (objtemplateEle.orientation != "" ? Convert.ToSingle(objtemplateEle.orientation) : 0));
                                                }
                                                // x stays put and each line steps down by fontsize.
                                                onnautto1Xmargin += 0; onnautto1YMargin += Convert.ToInt32(objtemplateEle.fontsize);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        //Implement text alignment (centered)
                                        if (!string.IsNullOrWhiteSpace(objtemplateEle.textAlign))
                                        {
                                            // Single-line drawing when none of the wrapping or
                                            // line-break branches applied; sampletxt is drawn as
                                            // one string.
                                            if (Convert.ToInt16(objtemplateEle.textAlign) == 3)
                                            {
                                                // textAlign 3 centers the text on the page width at
                                                // y, unrotated.
                                                cb.ShowTextAligned(Element.ALIGN_CENTER, sampletxt.ToString(), Wemm / 2, y, 0);
                                            }

                                            else if (!string.IsNullOrWhiteSpace(objtemplateEle.LabelAlign) && Convert.ToInt16(objtemplateEle.LabelAlign) == 1)
                                            {
                                                // LabelAlign 1 measures testdata, not the row value,
                                                // in bold Arial at fontsize, and draws the text
                                                // left-aligned from Wemm / 2 minus half that width.
                                                System.Windows.Forms.Form frm = new System.Windows.Forms.Form();
                                                System.Drawing.Graphics g = frm.CreateGraphics();
                                                System.Drawing.Font f = new System.Drawing.Font("Arial", fontsize, System.Drawing.FontStyle.Bold);
                                                System.Drawing.Size sz = g.MeasureString(objtemplateEle.testdata.ToString(), f).ToSize();
                                                f.Dispose();
                                                g.Dispose();
                                                frm.Dispose();
                                                // Example: page width 192 and a measured width of 80
                                                // start the text at 96 - 40 = 56.
                                                float w = sz.Width / 2;
                                                float xForLable = Wemm / 2 - w;
                                                cb.ShowTextAligned(Element.ALIGN_LEFT, sampletxt.ToString(), xForLable, y, 0);
                                            }
                                        }
                                        // A blank LabelAlign reads as 0 here, as a missing one does.
                                        if (!string.IsNullOrWhiteSpace(objtemplateEle.textAlign) && (string.IsNullOrWhiteSpace(objtemplateEle.LabelAlign) || Convert.ToInt16(objtemplateEle.LabelAlign) == 0) && Convert.ToInt16(objtemplateEle.textAlign) == 1)
                                        {
                                            System.Windows.Forms.Form frm = new System.Windows.Forms.Form();
                                            System.Drawing.Graphics g = frm.CreateGraphics();
                                            System.Drawing.Font f = new System.Drawing.Font("Arial", fontsize, System.Drawing.FontStyle.Bold);
                                            // testdata is measured again, here for a LabelAlign of
                                            // 0 or blank with textAlign 1.
                                            System.Drawing.Size sz = g.MeasureString(objtemplateEle.testdata.ToString(), f).ToSize();
                                            f.Dispose();
                                            g.Dispose();
                                            frm.Dispose();
                                            float w = sz.Width / 2;
                                            // Center point is x plus half the measured width;
                                            // yForLable is an x coordinate. x 20 and width 80
                                            // center the text at 60.
                                            float yForLable = x + w;
                                            cb.ShowTextAligned(Element.ALIGN_CENTER, sampletxt.ToString(), yForLable, y, 0);
                                        }

                                        // Default single-line draw when no centering rule above
                                        // applied; textAlign 0 and 2 align at (x, y), and a blank
                                        // one gives left.
                                        if (string.IsNullOrWhiteSpace(objtemplateEle.textAlign) || (Convert.ToInt16(objtemplateEle.textAlign) != 3 && (string.IsNullOrWhiteSpace(objtemplateEle.LabelAlign) || Convert.ToInt16(objtemplateEle.LabelAlign) != 1) && Convert.ToInt16(objtemplateEle.textAlign) != 1))
                                        {
                                            // Only this default call passes the element's
                                            // orientation; the centering calls above always draw
                                            // at 0 degrees.
                                            cb.ShowTextAligned((!string.IsNullOrWhiteSpace(objtemplateEle.textAlign) && Convert.ToInt16(objtemplateEle.textAlign) != 3 ? Convert.ToInt16(objtemplateEle.textAlign) : 0), sampletxt.ToString(), x, y, (objtemplateEle.orientation != "" ? Convert.ToSingle(objtemplateEle.orientation) : 0));
                                        }
                                    }
                                }
                                // Closes the text object opened before the row loop; it pairs with
                                // BeginText even when no row drew anything.
                                cb.EndText();
                            }

                        }

                    }
                }

                //Close doc
                doc.Close();
                // The document was closed just above, which finishes the PDF; closing the writer
                // then ends its hold on the output stream.
                writer.Close();

                //Generate templatename.tiff  to get size of template
                if (objtemplatedetailslist.Count > 0)
                {
                    // Recomputed from the same header values, so they equal the page size used
                    // above.
                    Wemm = Convert.ToSingle(templateheaderwidth) * 96;
                    Hemm = Convert.ToSingle(templateheaderheight) * 96;

                    // The finished PDF is handed on with the template name, page size, printer
                    // name and an empty final argument; an empty template never reaches this call.
                    ConvertPdfToPrintImage(Templatename, Wemm, Hemm, PrinterName, "");
                }

            }
            catch (Exception ex)
            {
                // throw; rethrows the caught exception with its original stack trace.
                throw;
            }


            return templateMethod;
        }

    }
}
