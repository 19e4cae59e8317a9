/*
 * Builds a PDF of sales-order labels with iTextSharp, one page per copy, then passes it to
 * ConvertPdfToPrintMultipleImageCopies for printing. Old output for the template is removed first,
 * and the page is sized from the template's inch values. A comma-separated serial list from the
 * rows is spread across copies by writing into the caller's row objects. On each copy every
 * template element is drawn as a picture, a barcode or text. Values come from reserved names, from
 * clsSalesOrderLine properties by reflection, or from lobjDataExtension when reflection fails. One
 * testdata variable carries values between elements and rows, and the document must be closed
 * before conversion reads the file.
 */
using LabelConnector;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Xml.Linq;
using ALLALIO;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.Web.UI.WebControls;
using System.Text;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web.UI;


namespace LabelConnector
{
    public partial class clsTemplateLabelXmlwork
    {
        #region For some templates printing will be done here
        /// <summary>
        /// Lays out one PDF page per copy for a sales-order template, then hands the file to
        /// ConvertPdfToPrintMultipleImageCopies for printerName. Field values come from
        /// objdatasource rows by reflection over clsSalesOrderLine property names. Names that are
        /// not properties are looked up in lobjDataExtension. Reserved names take their values from
        /// the parameters, the clock or the copy counter. Linear barcodes encode the last row; QR
        /// and Data Matrix with a delimiter join all rows; text draws every row. The rows'
        /// SerialNumber values are overwritten per copy. Every exception reaches the caller.
        /// </summary>
        public String PrintTemplateForSalesOrderIncrementCounter(string Templatename, string templateheaderwidth, string templateheaderheight, string TransType, Int32 SalesOrderQuantity, Int32 SoQuantity, List<clsTemplateLabelXmlwork> objtemplatedetailslist, ArrayList objdatasource, string pstrQtyContainerCheck, string pstrdecnumber, string qtypercontianerField, string pstrbarcodevalue, string pstrcarrier, Dictionary<string, string> lobjDataExtension, string editDesc, string printerName)
        {
            // Each of these starting values is overwritten before it is read. The page size is set
            // from the template below, the image size is recomputed just before conversion, and
            // every text angle block sets the two offsets at its start, so 48 never reaches the
            // output.
            float vPageHeight = 48f;
            float vPageWidth = 48f;
            float vImageHeight = 48f;
            float vImageWidth = 48f;
            // decreasewidth and decreaseheight are the per-line offsets for multi-line text. They
            // are declared outside all loops, so they survive between rows and elements, and each
            // angle block sets its own starting offsets before stepping them line by line.
            float decreasewidth = 48f;
            float decreaseheight = 48f;
            // filepath never holds a path in this method. It receives the multi-line text returned
            // by WordWrap or LineBreakByChar, which is then split on "\r\n" and, in the
            // description-centring paths, handed to frmgetsize. It is shared by all elements and
            // rows and is overwritten before each use.
            string filepath = string.Empty;
            // pLines receives the field names split out of an element's datasource. Every
            // delimited path assigns a fresh list before reading it, so nothing leaks from one
            // element to the next.
            List<string> pLines = null;
            // Settings are read through this object each time they are needed rather than cached.
            // Within one call the image folder, the Excel sync settings, SubItemOfBarcode and
            // LineBreakEnable are fetched again for every element or row that uses them.
            QBConfiguration objQBc = new QBConfiguration();

            // Both paths start empty and are built right below under %appdata%, so output goes to
            // the current Windows user's roaming profile.
            string outputPdfPath = "";
            string destinationTiffPath = "";
            // Both paths are built from Templatename alone, so every job for the same template
            // writes to and deletes the same two files.
            destinationTiffPath = Environment.ExpandEnvironmentVariables(@"%appdata%\QuickBooks Label Connector\PdfPrintImagesList\" + Templatename + @"\" + Templatename + ".Tiff");
            // Templatename goes into both paths unchanged. A name containing characters that
            // Windows forbids in file names makes the FileStream below throw, and the job ends
            // with nothing printed.
            outputPdfPath = Environment.ExpandEnvironmentVariables(@"%appdata%\QuickBooks Label Connector\ZPLPrint\" + Templatename + ".pdf");

            // The catch at the end only rethrows. Any failure therefore skips the remaining steps,
            // including the print conversion, and reaches the caller as an exception.
            try
            {
                // Removing the old PDF first means that a failure before the new file is created
                // leaves no earlier PDF under this template's name.
                if (File.Exists(outputPdfPath))
                {
                    // A run that threw before the writer was closed can leave its FileStream
                    // unreferenced but still open. Forcing a collection and waiting for finalizers
                    // releases that handle, so File.Delete does not fail on a sharing conflict. If
                    // another process holds the file, Delete throws, the outer catch passes it on,
                    // and nothing is printed.
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                    File.Delete(outputPdfPath);
                }
                // The TIFF sits in a per-template subfolder under PdfPrintImagesList. Only the
                // file is removed here; the folder itself is left in place.
                if (File.Exists(destinationTiffPath))
                {
                    // Same handle release before removing this template's old TIFF. This method
                    // only deletes the TIFF; it never writes one.
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                    File.Delete(destinationTiffPath);
                }


                clsSalesOrderLine obj = null;
                // prop is reassigned by GetProperty before every lookup. It is null when the name
                // matches no public property of clsSalesOrderLine, and that null is what sends
                // unknown names into the extension-lookup catch blocks.
                System.Reflection.PropertyInfo prop;

                // testdata is shared across elements, rows and copies. Every path that reads it
                // relies on an assignment made earlier on the same path.
                object testdata = null;

                obj = new clsSalesOrderLine();

                // Only the type of this object is used. All property lookups below go against
                // clsSalesOrderLine.
                Type type = obj.GetType();

                // Recomputes the same path that was built before the try, so outputPdfPath keeps
                // its value.
                outputPdfPath = Environment.ExpandEnvironmentVariables(@"%appdata%\QuickBooks Label Connector\ZPLPrint\" + Templatename + ".pdf");

                // The directory must exist before the FileStream below opens the file. Only the
                // PDF folder is created here.
                if (!Directory.Exists(Environment.ExpandEnvironmentVariables(@"%appdata%\QuickBooks Label Connector\ZPLPrint")))
                {
                    // CreateDirectory also creates any missing parent folders, so this works even
                    // when the application folder under %appdata% does not exist yet.
                    Directory.CreateDirectory(Environment.ExpandEnvironmentVariables(@"%appdata%\QuickBooks Label Connector\ZPLPrint"));
                }

                // The template size is in inches and becomes page units at 96 per inch, so 4 by 6
                // gives a 384 by 576 page. Convert.ToSingle parses with the current culture, so
                // the decimal separator in the stored size must match the machine's locale. A
                // blank or non-numeric size throws FormatException, and the outer catch ends the
                // job with nothing printed.
                vPageWidth = Convert.ToSingle(templateheaderwidth) * 96;
                vPageHeight = Convert.ToSingle(templateheaderheight) * 96;

                // Zero margins let the absolute positions map straight onto the page edges.
                iTextSharp.text.Document document = new iTextSharp.text.Document(new iTextSharp.text.Rectangle(vPageWidth, vPageHeight), 0, 0, 0, 0);
                // FileMode.Create replaces any earlier file with this name. The writer keeps the
                // stream and closes it when the document closes.
                iTextSharp.text.pdf.PdfWriter writer = iTextSharp.text.pdf.PdfWriter.GetInstance(document, new FileStream(outputPdfPath, System.IO.FileMode.Create));
                // The document must be open before anything is drawn. DirectContent is fetched
                // only after this call.
                document.Open();
                // The direct content layer places everything at absolute page coordinates, outside
                // iText's flowing layout. That is why every element below positions itself and
                // nothing depends on margins.
                iTextSharp.text.pdf.PdfContentByte content = writer.DirectContent;
                // With zero margins this rectangle is the full page.
                iTextSharp.text.Rectangle rect = new iTextSharp.text.Rectangle(document.PageSize);
                rect.Left += document.LeftMargin;
                rect.Right -= document.RightMargin;
                rect.Top -= document.TopMargin;
                rect.Bottom += document.BottomMargin;



                //for serial number count Condition
                string serialnumber = "";
                string strSerialnumber = "";
                // Starts as an empty array so the indexing below never meets null. It is filled
                // only when the serial text contains a comma.
                string[] serialnumberAr = new string[0];
                // serialnolength stays 0 unless a comma was found. Both per-copy blocks below
                // decide what to do by comparing it with the copy number.
                int serialnolength = 0;
                // The last non-empty SerialNumber across all rows is the one taken as the list.
                // Every row with a serial then receives the same per-copy value. foreach casts
                // each element to clsSalesOrderLine. An element of any other type throws
                // InvalidCastException, and the outer catch ends the job with nothing printed.
                foreach (clsSalesOrderLine oData in objdatasource)
                {
                    if (oData.SerialNumber != null)
                    {
                        if (oData.SerialNumber != "")
                        {
                            strSerialnumber = oData.SerialNumber;
                        }
                    }
                }

                // Only a comma-separated value is treated as a list; "A,B,C" gives 3 serials, one
                // per copy. A lone value with no comma leaves serialnolength at 0, and that same
                // serial repeats on every copy. A trailing comma, as in "A,", counts an empty
                // second serial.
                if (strSerialnumber.Contains(","))
                {
                    // Split keeps spaces, so "A, B" yields "A" and " B", and the second copy
                    // prints the leading space.
                    serialnumberAr = strSerialnumber.Split(',');
                    // Split always returns at least one piece, so this test holds whenever a comma
                    // was found, and serialnolength becomes the number of pieces.
                    if (serialnumberAr.Length != 0)
                    {
                        serialnolength = serialnumberAr.Length;
                    }
                }
                // With no template elements nothing is drawn, and the document close at the end
                // throws because no page has content.
                if (objtemplatedetailslist.Count > 0)
                {
                    // One page per copy. mm is the 1-based copy number used by itemincrement and
                    // the serial list. A quantity of zero or less draws no pages.
                    for (int mm = 1; mm <= SalesOrderQuantity; mm++)
                    {
                        // This handles copies at or past the end of the serial list. Walkthrough
                        // for "A,B,C" and 5 copies: copies 1 and 2 go through the block further
                        // down and get A and B. Copy 3 lands here with index 2 and gets C. Copy 4
                        // has index 3, which is past the list, so the row's serial is blanked.
                        // Copy 5 then finds an empty serial, skips the row, and also prints with
                        // no serial. With a single serial and no comma, serialnolength is 0 and
                        // every copy keeps that one serial.
                        if (serialnolength <= mm)
                        {
                            // This pass over the rows runs once per copy, before any element is
                            // drawn. Every element on the page therefore sees the serial chosen
                            // for that copy.
                            foreach (clsSalesOrderLine oData in objdatasource)
                            {
                                if (oData.SerialNumber != null)
                                {
                                    if (oData.SerialNumber != "")
                                    {
                                        // index is the zero-based position of this copy in the
                                        // serial list, so copy 3 reads serialnumberAr[2].
                                        int index = mm - 1;
                                        if (index < serialnolength)
                                        {
                                            serialnumber = serialnumberAr[index];
                                            oData.SerialNumber = serialnumber;
                                        }
                                        else if (oData.SerialNumber != "")
                                        {
                                            // When serialnolength is 0 there was no comma and
                                            // every index lies past the list. The row then keeps
                                            // its own single serial on every copy.
                                            if (serialnolength == 0)
                                            {
                                                serialnumber = oData.SerialNumber;
                                            }
                                            else
                                            {
                                                // With a real list, this copy lies beyond its end,
                                                // so the row's serial is cleared. From then on the
                                                // row holds an empty serial and both blocks skip it.
                                                serialnumber = "";
                                                oData.SerialNumber = serialnumber;
                                            }
                                        }
                                        else
                                        {
                                            serialnumber = "";
                                            oData.SerialNumber = serialnumber;
                                        }
                                    }
                                }
                            }
                        }
                        // This handles copies before the end of the list. Here index is always
                        // inside the array, so copy mm gets the mm-th serial. The row's
                        // SerialNumber is overwritten in the caller's own objects. The reflected
                        // SerialNumber field later reads that value, which is how the serial
                        // reaches the label. After return, the caller's rows still hold the last
                        // value written.
                        if (serialnolength > mm)
                        {
                            // This block and the one above test serialnolength against mm from
                            // opposite sides, so exactly one of them runs for each copy.
                            foreach (clsSalesOrderLine oData in objdatasource)
                            {
                                if (oData.SerialNumber != null)
                                {
                                    if (oData.SerialNumber != "")
                                    {
                                        int index = mm - 1;
                                        if (index < serialnolength)
                                        {
                                            serialnumber = serialnumberAr[index];
                                            oData.SerialNumber = serialnumber;
                                        }
                                        else
                                        {
                                            serialnumber = "";
                                            oData.SerialNumber = serialnumber;
                                        }
                                    }
                                }
                            }
                        }
                        // Elements are drawn in template order, so a later element paints over an
                        // earlier one where they overlap.
                        foreach (clsTemplateLabelXmlwork itemdetailslist in objtemplatedetailslist)
                        {
                            // These values are recomputed from the element's text fields for every
                            // element on every copy; none of them carries over from the previous
                            // element.
                            float vXposition, vYposition, vFontSize, vImgheightNH, vImgheight, vImgwidth, vImageNewWidth;
                            // Dividing by 0.010416 (about 1/96) turns inches into the same
                            // 96-per-inch units as the page, so 0.5 gives 48.0. Positions are used
                            // as PDF coordinates, with y counted up from the bottom edge of the
                            // page. A blank position throws FormatException and ends the job; a
                            // blank image size gives 0.
                            vXposition = Convert.ToSingle(itemdetailslist.xposition) / 0.010416F;
                            vYposition = Convert.ToSingle(itemdetailslist.yposition) / 0.010416F;
                            // Font size is taken as given, without the inch conversion. A blank
                            // font size gives 0, which hides barcode text and draws text at size
                            // 0.
                            vFontSize = (itemdetailslist.fontsize != "") ? Convert.ToSingle(itemdetailslist.fontsize) : 0F;
                            vImgheightNH = Convert.ToSingle((itemdetailslist.imgheight != "") ? Convert.ToSingle(itemdetailslist.imgheight) / 0.010416F : 0F);
                            // Casting a float to float? never yields null, so vImgheight always
                            // equals vImgheightNH.
                            vImgheight = (float?)vImgheightNH ?? 0;
                            vImgwidth = Convert.ToSingle((itemdetailslist.imgwidth != "") ? Convert.ToSingle(itemdetailslist.imgwidth) / 0.010416F : 0F);
                            vImageNewWidth = (itemdetailslist.imgnewwidth != "") ? Convert.ToSingle(itemdetailslist.imgnewwidth) / 0.010416F : 0F;


                            // fieldtype is compared lower-cased and trimmed. "image" and "line"
                            // share the picture path, barcodes come next, and any other type is
                            // drawn as text. A null fieldtype throws and the outer catch ends the
                            // job.
                            if ((itemdetailslist.fieldtype.ToLower().Trim() == "image") || (itemdetailslist.fieldtype.ToLower().Trim() == "line"))
                            {
                                // A datasourcetext of "0" or blank means a fixed picture, either
                                // embedded base64 or default.png. Any other value names a field
                                // whose value is an image file name.
                                if (itemdetailslist.datasourcetext == "0" || string.IsNullOrWhiteSpace(itemdetailslist.datasourcetext))
                                {
                                    // A non-blank imagestring is decoded as base64 and drawn
                                    // directly. A blank one falls back to the default.png file.
                                    if (!string.IsNullOrWhiteSpace(itemdetailslist.imagestring))
                                    {
                                        // Invalid base64 throws FormatException with no local
                                        // catch, which ends the whole job.
                                        byte[] sImage = Convert.FromBase64String(itemdetailslist.imagestring);
                                        // iText works out the image format from the decoded bytes.
                                        // Bytes it cannot read throw, and because this branch has
                                        // no local catch the job ends.
                                        iTextSharp.text.Image image = iTextSharp.text.Image.GetInstance(sImage);
                                        // ScaleAbsolute replaces the result of ScaleToFit, so the
                                        // final size is exactly half the raw imgwidth and
                                        // imgheight. The 96-per-inch values computed above are not
                                        // used. imgwidth 200 and imgheight 100 give a 100 by 50
                                        // image. A blank width or height throws FormatException
                                        // and ends the job.
                                        image.ScaleToFit(Convert.ToSingle(itemdetailslist.imgwidth) / 2, Convert.ToSingle(itemdetailslist.imgheight) / 2);
                                        image.ScaleAbsolute(Convert.ToSingle(itemdetailslist.imgwidth) / 2, Convert.ToSingle(itemdetailslist.imgheight) / 2);
                                        // SetAbsolutePosition places the image's lower-left corner
                                        // at the element's x and y, so the picture extends up and
                                        // to the right from that point.
                                        image.SetAbsolutePosition(vXposition, vYposition);
                                        // A blank orientation means no rotation. Any other
                                        // non-numeric text throws here and ends the job, because
                                        // pictures have no local catch.
                                        image.RotationDegrees = (itemdetailslist.orientation != "") ? Convert.ToSingle(itemdetailslist.orientation) : 0;
                                        // The picture goes onto the current copy's page at the
                                        // position and rotation set above.
                                        content.AddImage(image);
                                    }
                                    else
                                    {
                                        // Used when the element has no embedded picture. A missing
                                        // default.png throws and ends the job.
                                        iTextSharp.text.Image image = iTextSharp.text.Image.GetInstance(Environment.ExpandEnvironmentVariables(@"%appdata%\QuickBooks Label Connector\Images\default.png"));
                                        // The default picture uses the raw imgwidth and imgheight
                                        // without halving. The same template size therefore draws
                                        // it twice as large as an embedded picture.
                                        image.ScaleToFit(Convert.ToSingle(itemdetailslist.imgwidth), Convert.ToSingle(itemdetailslist.imgheight));
                                        // Because ScaleAbsolute overrides ScaleToFit, the default
                                        // picture ends up exactly imgwidth by imgheight, so 200
                                        // and 100 give 200 by 100.
                                        image.ScaleAbsolute(Convert.ToSingle(itemdetailslist.imgwidth), Convert.ToSingle(itemdetailslist.imgheight));
                                        image.SetAbsolutePosition(vXposition, vYposition);
                                        image.RotationDegrees = (itemdetailslist.orientation != "") ? Convert.ToSingle(itemdetailslist.orientation) : 0;
                                        content.AddImage(image);
                                    }

                                }
                                else
                                {
                                    try
                                    {
                                        // sKey receives the image file name from the extension
                                        // dictionary. It stays empty when neither key matches.
                                        string sKey = "";
                                        // The image file name comes only from lobjDataExtension,
                                        // first by datasourcetext, then by datasource. With no
                                        // match the name is empty, the path ends in a backslash,
                                        // and the file check below fails.
                                        if (lobjDataExtension.ContainsKey(itemdetailslist.datasourcetext.Trim().ToUpper()))
                                        {
                                            // ContainsKey has just matched, so TryGetValue always
                                            // finds the key here. The stored value can still be
                                            // empty.
                                            lobjDataExtension.TryGetValue(itemdetailslist.datasourcetext.Trim().ToUpper(), out sKey);
                                            testdata = sKey;
                                        }
                                        else if (lobjDataExtension.ContainsKey(itemdetailslist.datasource.Trim().ToUpper()))
                                        {
                                            lobjDataExtension.TryGetValue(itemdetailslist.datasource.Trim().ToUpper(), out sKey);
                                            testdata = sKey;
                                        }
                                        else
                                        {
                                            testdata = string.Empty;
                                        }
                                    }
                                    catch (Exception)
                                    {

                                        // Reached when datasourcetext has no key and datasource is
                                        // null, since Trim then throws, or when lobjDataExtension
                                        // is null. Either way the element gets an empty file name
                                        // and the existence check skips it.
                                        testdata = string.Empty;
                                    }

                                    // The file name is joined to the configured custom image
                                    // folder, so a value of bolt.png becomes that folder followed
                                    // by \bolt.png.
                                    string path = objQBc.GetLabelConfigSettings("SelectedCustomImageDirectoryPath").ToString();
                                    string root = Convert.ToString(path) + "\\" + (testdata != null ? testdata.ToString() : null);
                                    // When sales-order data is synced from Excel and an Excel path
                                    // is set, image files are looked up in the Excel file's folder
                                    // instead.
                                    if ((objQBc.GetLabelConfigSettings("SOSyncExcelData").ToString() == "1") && (objQBc.GetLabelConfigSettings("SelectedExcelDirectoryPath").ToString() != ""))
                                    {
                                        string excelfilePath = objQBc.GetLabelConfigSettings("SelectedExcelDirectoryPath").ToString();
                                        if ((excelfilePath != null) && (excelfilePath != ""))
                                        {
                                            // GetDirectoryName drops the last path segment, so the
                                            // setting is treated as the Excel file's full path and
                                            // images are looked for beside that file. A setting
                                            // that names a folder instead would send the search to
                                            // that folder's parent.
                                            string excelfileFolderpath = System.IO.Path.GetDirectoryName(excelfilePath);
                                            root = excelfileFolderpath + "\\" + (testdata != null ? testdata.ToString() : null);
                                        }
                                    }
                                    // A missing image file leaves the element out without any
                                    // error.
                                    if (System.IO.File.Exists(root))
                                    {
                                        // File.Exists above does not expand environment variables.
                                        // A folder setting written with %...% therefore fails that
                                        // check and never reaches this expansion.
                                        iTextSharp.text.Image image = iTextSharp.text.Image.GetInstance(Environment.ExpandEnvironmentVariables(root));
                                        // Same halving as for embedded pictures: the file image is
                                        // drawn at half the raw imgwidth and imgheight.
                                        image.ScaleToFit(Convert.ToSingle(itemdetailslist.imgwidth) / 2, Convert.ToSingle(itemdetailslist.imgheight) / 2);
                                        image.ScaleAbsolute(Convert.ToSingle(itemdetailslist.imgwidth) / 2, Convert.ToSingle(itemdetailslist.imgheight) / 2);
                                        image.SetAbsolutePosition(vXposition, vYposition);
                                        image.RotationDegrees = (itemdetailslist.orientation != "") ? Convert.ToSingle(itemdetailslist.orientation) : 0;
                                        content.AddImage(image);
                                    }
                                }
                            }
                            else if (itemdetailslist.fieldtype.ToLower().Trim() == "barcode")
                            {
                                // barcodetype is matched lower-cased. An unrecognised type draws
                                // nothing, and a null type throws and ends the job.
                                if (itemdetailslist.barcodetype.ToString().ToLower() == "code128")
                                {
                                    // A new Barcode128 is built for every element on every copy,
                                    // so settings such as font, size and baseline never carry over
                                    // between elements.
                                    iTextSharp.text.pdf.Barcode128 code128 = new iTextSharp.text.pdf.Barcode128();

                                    // Code is overwritten on every row, so only the last row's
                                    // value is encoded. The builder and Sourceinput are recreated
                                    // per row, so values do not carry over from earlier rows as
                                    // they do in the QR and Data Matrix paths. With no rows, Code
                                    // stays null and no barcode is drawn.
                                    for (int introw = 0; introw < objdatasource.Count; introw++)
                                    {
                                        string Sourceinput = string.Empty;
                                        StringBuilder source = new StringBuilder();
                                        // A non-empty delimiter turns the element into a joined
                                        // list of fields named in datasource. An empty or null
                                        // delimiter reads one field named by datasourcetext.
                                        if (!string.IsNullOrEmpty(itemdetailslist.delimiter))
                                        {
                                            pLines = new List<string>();
                                            // countonstatic counts how many Static1 names in this
                                            // row's list have already taken a value; each match
                                            // moves it on by one.
                                            int countonstatic = 0;
                                            // The delimiter that splits the field list is also
                                            // placed between the joined values, so the list
                                            // "Name|Qty" encodes as "Bolt|4".
                                            string delimiter = itemdetailslist.delimiter;
                                            // datasource holds field names joined by the
                                            // delimiter. The delimiter is swapped for "~" before
                                            // splitting, so "Name|Qty" with "|" gives Name and
                                            // Qty. A field name that itself contains "~" is also
                                            // split there.
                                            string separateddata = itemdetailslist.datasource.Replace(itemdetailslist.delimiter, "~");
                                            // Empty pieces survive the split. A doubled delimiter
                                            // therefore gives an empty name, which matches no
                                            // property and falls through to the extension lookup.
                                            pLines = separateddata.Split('~').ToList();
                                            foreach (string item in pLines)
                                            {
                                                // Newlines and surrounding spaces are removed only
                                                // for the property lookup. The reserved-name tests
                                                // below compare the item as it stands.
                                                prop = type.GetProperty(item.ToString().Replace(Environment.NewLine, string.Empty).Trim());
                                                try
                                                {
                                                    // Reserved names: entryone and entrytwo take
                                                    // pstrdecnumber and pstrcarrier, with blank becoming
                                                    // empty. static takes the element's sample text, and
                                                    // barcodevalue takes pstrbarcodevalue. These never
                                                    // read the row.
                                                    if (item.ToString().ToLower() == "entryone")
                                                    {
                                                        // A blank pstrdecnumber becomes an empty value,
                                                        // which the append step then skips together with its
                                                        // delimiter.
                                                        testdata = !string.IsNullOrWhiteSpace(pstrdecnumber) ? pstrdecnumber : "";
                                                    }
                                                    else if (item.ToString().ToLower() == "entrytwo")
                                                    {
                                                        // pstrcarrier is treated the same way, so a blank
                                                        // carrier adds nothing to the joined value.
                                                        testdata = !string.IsNullOrWhiteSpace(pstrcarrier) ? pstrcarrier : "";
                                                    }
                                                    else if (item.ToString().ToLower() == "static")
                                                    {
                                                        // A null sample text throws on ToString, and the
                                                        // catch then looks up "STATIC" in lobjDataExtension.
                                                        testdata = itemdetailslist.testdata.ToString();
                                                    }
                                                    else if (item.ToString().ToLower() == "Static1".ToLower())
                                                    {
                                                        // Static1 values come from datasourcetext, split
                                                        // with the same delimiter as the field list, and
                                                        // never from the row.
                                                        string separateddataforstatic1 = itemdetailslist.datasourcetext.Replace(itemdetailslist.delimiter, "~");
                                                        List<string> pLinesforstaticKeys1 = separateddataforstatic1.Split('~').ToList();
                                                        int count1static1 = 0;
                                                        foreach (string itemforstatic1 in pLinesforstaticKeys1)
                                                        {
                                                            // Each "∬"-separated pair in datasourcetext supplies
                                                            // one Static1 value. The n-th Static1 in the field
                                                            // list takes the second part of the n-th pair, so
                                                            // datasourcetext "A∬x|B∬y" with two Static1 entries
                                                            // gives x, then y. Pieces without "∬" are not
                                                            // counted, and the count restarts for every row.
                                                            string[] arrForStatic1 = itemforstatic1.Split('∬');
                                                            if (arrForStatic1.Length > 1)
                                                            {
                                                                if (count1static1 == countonstatic)
                                                                {
                                                                    testdata = arrForStatic1[1];
                                                                    countonstatic++;
                                                                    break;
                                                                }
                                                                else
                                                                {
                                                                    count1static1++;
                                                                }
                                                            }
                                                        }
                                                    }
                                                    else if (item.ToString().ToLower() == "TimeStamp".ToLower())
                                                    {
                                                        // The clock is read when each copy is drawn, so
                                                        // copies in one job can carry different times.
                                                        DateTime dt = DateTime.Now;
                                                        // ModGlobal.TimeStamp is the format string. Names
                                                        // and separators follow the machine's current
                                                        // culture.
                                                        testdata = dt.ToString(ModGlobal.TimeStamp);
                                                    }
                                                    else if (item.ToString().ToLower() == "DateStamp".ToLower())
                                                    {
                                                        DateTime dt = DateTime.Now;
                                                        // The date is shifted by ModGlobal.DateShift days
                                                        // before formatting with ModGlobal.DataStamp.
                                                        dt = dt.AddDays((double)ModGlobal.DateShift);
                                                        // A negative DateShift moves the printed date back,
                                                        // and zero prints today's date.
                                                        testdata = dt.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                    }
                                                    else if (item.ToString().ToLower() == "itemincrement")
                                                    {
                                                        // itemincrement is the 1-based copy number, so copy
                                                        // 3 of 10 prints 3.
                                                        testdata = mm.ToString();
                                                    }
                                                    else if (item.ToString().ToLower() == "barcodevalue")
                                                    {
                                                        // pstrbarcodevalue is the same for every row and
                                                        // copy. A null value is skipped by the append step.
                                                        testdata = pstrbarcodevalue;
                                                    }
                                                    else if (item.ToString().ToLower() == "Item Name/Number".ToLower() && objQBc.GetLabelConfigSettings("SubItemOfBarcode") == "1" && !string.IsNullOrEmpty(((ALLALIO.clsSalesOrderLine)objdatasource[introw]).SubItemof))
                                                    {
                                                        // With SubItemOfBarcode set to "1" and a sub-item on
                                                        // the current row, that row's SalesORderItemName
                                                        // is used.
                                                        testdata = ((ALLALIO.clsSalesOrderLine)objdatasource[introw]).SalesORderItemName.ToString();
                                                    }
                                                    else
                                                    {
                                                        // A name that matches no property of
                                                        // clsSalesOrderLine leaves prop null, so GetValue
                                                        // throws NullReferenceException. The catch below
                                                        // then looks the name up in lobjDataExtension. That
                                                        // exception is the normal route for extension
                                                        // fields. GetProperty is case-sensitive, so a field
                                                        // name must match the property's casing exactly to
                                                        // be read from the row.
                                                        testdata = prop.GetValue(objdatasource[introw]);
                                                    }
                                                }
                                                catch (Exception)
                                                {
                                                    // Extension keys are matched trimmed and
                                                    // upper-cased, so lobjDataExtension must hold
                                                    // upper-case keys. The second lookup uses the whole
                                                    // datasource string, delimiters included, so it only
                                                    // matches a key stored under that full combined
                                                    // name. No match leaves the value empty, and the
                                                    // item is then skipped.
                                                    testdata = string.Empty;
                                                    // The dictionary lookups have their own try. A null
                                                    // lobjDataExtension or a null datasource therefore
                                                    // gives an empty value instead of ending the job.
                                                    try
                                                    {
                                                        var str = string.Empty;
                                                        if (lobjDataExtension.ContainsKey(item.Trim().ToUpper()))
                                                        {
                                                            // ContainsKey has just matched, so TryGetValue
                                                            // always succeeds here.
                                                            lobjDataExtension.TryGetValue(item.Trim().ToUpper(), out str);
                                                            testdata = str;
                                                        }
                                                        else if (lobjDataExtension.ContainsKey(itemdetailslist.datasource.Trim().ToUpper()))
                                                        {
                                                            lobjDataExtension.TryGetValue(itemdetailslist.datasource.Trim().ToUpper(), out str);
                                                            testdata = str;
                                                        }
                                                        else
                                                        {
                                                            testdata = string.Empty;
                                                        }
                                                    }
                                                    catch (Exception)
                                                    {
                                                        testdata = string.Empty;

                                                    }
                                                }
                                                // Empty values are skipped together with their
                                                // delimiter, so values Bolt, empty and 4 join as
                                                // "Bolt|4" with no doubled separator.
                                                if (!string.IsNullOrEmpty(Convert.ToString(testdata)))
                                                {
                                                    // Append(object) calls the value's ToString. Numbers
                                                    // and dates therefore enter the join in their
                                                    // default current-culture form, not in any template
                                                    // format.
                                                    source.Append(testdata);
                                                    source.Append(delimiter);
                                                }
                                            }
                                            if (source.Length != 0)
                                            {
                                                // Removes the delimiter appended after the last
                                                // value, so "Bolt|4|" becomes "Bolt|4". If every
                                                // value was empty the builder stays empty, testdata
                                                // is left empty, and no barcode is drawn.
                                                testdata = source.ToString().Remove(source.Length - itemdetailslist.delimiter.Length, itemdetailslist.delimiter.Length);
                                                // After joining, "∬∬" is removed and "--" becomes a
                                                // space.
                                                testdata = testdata.ToString().Replace("∬∬", "");
                                                testdata = testdata.ToString().Replace("--", " ");

                                            }
                                        }
                                        else
                                        {
                                            // Without a delimiter, only datasourcetext names the
                                            // field. Static1 is not recognised here, so as a
                                            // single name it goes to reflection and then to the
                                            // extension lookup.
                                            prop = type.GetProperty(itemdetailslist.datasourcetext.ToString().Replace(Environment.NewLine, string.Empty).Trim());
                                            try
                                            {
                                                // These are the same reserved names as in the
                                                // delimited list, tested against the whole
                                                // datasourcetext in lower case.
                                                if (itemdetailslist.datasourcetext.ToString().ToLower() == "entryone")
                                                {
                                                    testdata = !string.IsNullOrWhiteSpace(pstrdecnumber) ? pstrdecnumber : "";
                                                }
                                                else if (itemdetailslist.datasourcetext.ToString().ToLower() == "entrytwo")
                                                {
                                                    testdata = !string.IsNullOrWhiteSpace(pstrcarrier) ? pstrcarrier : "";
                                                }
                                                else if (itemdetailslist.datasourcetext.ToString().ToLower() == "static")
                                                {
                                                    testdata = itemdetailslist.testdata.ToString();
                                                }
                                                else if (itemdetailslist.datasourcetext.ToString().ToLower() == "TimeStamp".ToLower())
                                                {
                                                    DateTime dt = DateTime.Now;
                                                    testdata = dt.ToString(ModGlobal.TimeStamp);
                                                }
                                                else if (itemdetailslist.datasourcetext.ToString().ToLower() == "DateStamp".ToLower())
                                                {
                                                    DateTime dt = DateTime.Now;
                                                    dt = dt.AddDays((double)ModGlobal.DateShift);
                                                    testdata = dt.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                }
                                                else if (itemdetailslist.datasourcetext.ToString().ToLower() == "itemincrement")
                                                {
                                                    testdata = mm.ToString();
                                                }
                                                else if (itemdetailslist.datasourcetext.ToString().ToLower() == "barcodevalue")
                                                {
                                                    testdata = pstrbarcodevalue;
                                                }
                                                else if (itemdetailslist.datasourcetext.ToLower() == "salesprice")
                                                {
                                                    // salesprice is formatted to two decimals with group
                                                    // separators in the current culture, so 1234.5
                                                    // becomes "1,234.50" under en-US. A value that does
                                                    // not parse is kept as text. A null price throws on
                                                    // ToString, and the catch below falls back to the
                                                    // extension lookup.
                                                    testdata = prop.GetValue(objdatasource[introw]);
                                                    bool b_value = double.TryParse(testdata.ToString(), out double num2Double);
                                                    if (b_value)
                                                    {
                                                        testdata = Convert.ToDouble(testdata.ToString()).ToString("N2");
                                                    }
                                                    else
                                                    {
                                                        testdata = testdata.ToString();
                                                    }
                                                }
                                                else if (itemdetailslist.datasourcetext.ToLower() == "SalesOrderLineItemRefFullName".ToLower() && objQBc.GetLabelConfigSettings("SubItemOfBarcode") == "1" && !string.IsNullOrEmpty(((ALLALIO.clsSalesOrderLine)objdatasource[introw]).SubItemof))
                                                {
                                                    // Without a delimiter the sub-item swap is keyed to
                                                    // SalesOrderLineItemRefFullName, while the delimited
                                                    // list keys it to "Item Name/Number". The setting
                                                    // and the SubItemof test are the same in both.
                                                    testdata = ((ALLALIO.clsSalesOrderLine)objdatasource[introw]).SalesORderItemName.ToString();

                                                }
                                                else
                                                {
                                                    testdata = prop.GetValue(objdatasource[introw]);
                                                }
                                            }
                                            catch (Exception)
                                            {
                                                // Reflection and formatting failures land here. The
                                                // fallback tries datasourcetext first, then the
                                                // whole datasource string, both trimmed and
                                                // upper-cased.
                                                testdata = string.Empty;
                                                try
                                                {
                                                    var str = string.Empty;
                                                    if (lobjDataExtension.ContainsKey(itemdetailslist.datasourcetext.Trim().ToUpper()))
                                                    {
                                                        lobjDataExtension.TryGetValue(itemdetailslist.datasourcetext.Trim().ToUpper(), out str);
                                                        testdata = str;
                                                    }
                                                    else if (lobjDataExtension.ContainsKey(itemdetailslist.datasource.Trim().ToUpper()))
                                                    {
                                                        lobjDataExtension.TryGetValue(itemdetailslist.datasource.Trim().ToUpper(), out str);
                                                        testdata = str;
                                                    }
                                                    else
                                                    {
                                                        testdata = string.Empty;
                                                    }
                                                }
                                                catch (Exception)
                                                {
                                                    testdata = string.Empty;

                                                }
                                            }
                                        }
                                        // Parsing the formatted text again accepts the group
                                        // separators and gives the same two-decimal text.
                                        if (itemdetailslist.datasourcetext.ToLower().Trim() == "salesprice" && testdata != null)
                                        {
                                            bool b_value = double.TryParse(testdata.ToString(), out double num2Double);
                                            if (b_value)
                                            {
                                                code128.Code = Convert.ToDouble(testdata.ToString()).ToString("N2");
                                            }
                                            else
                                            {
                                                code128.Code = testdata != null ? testdata.ToString() : string.Empty;
                                            }
                                        }
                                        else
                                        {
                                            code128.Code = testdata != null ? testdata.ToString() : string.Empty;
                                        }
                                    }
                                    code128.StartStopText = false; // it is wrongly implemented in iTextSharp
                                    code128.CodeType = 1;
                                    code128.ChecksumText = true;
                                    code128.GenerateChecksum = true;
                                    code128.Extended = true;
                                    // The local catch is empty. Any failure while building or
                                    // placing this barcode drops only this element, and the rest
                                    // of the page and the job go on.
                                    try
                                    {
                                        // An empty or null Code draws nothing and raises no error.
                                        if ((code128.Code != null) && (code128.Code != string.Empty))
                                        {
                                            // Convert.ToBoolean accepts only "True" or "False" in
                                            // any case, and null counts as false. Any other string
                                            // throws, and the catch below drops the whole barcode.
                                            if (vFontSize == 0 || !Convert.ToBoolean(itemdetailslist.barcharvisible))
                                                code128.Font = null;
                                            else
                                            {
                                                // Helvetica is one of the PDF standard fonts, so
                                                // passing false for embedding leaves it out of the
                                                // file without changing how it looks.
                                                code128.Font = iTextSharp.text.pdf.BaseFont.CreateFont("Helvetica", "Cp1252", false);
                                                // Size is the font size of the human-readable text
                                                // in PDF units, the same scale that text elements
                                                // use.
                                                code128.Size = vFontSize;
                                                // Convert.ToInt32 returns 0 for null, so a missing
                                                // DataCharView puts the text above the bars. Text
                                                // that is not a whole number throws and drops the
                                                // barcode.
                                                if(Convert.ToInt32(itemdetailslist.DataCharView) == 0)
                                                {
                                                    // In iText a zero or negative baseline puts the text
                                                    // above the bars, and a positive one puts it that
                                                    // far below. The division is integer, so font size
                                                    // 10 gives 10/4 = 2 and a baseline of -2, and 7
                                                    // gives -1.
                                                    code128.Baseline = Convert.ToSingle(-(Convert.ToInt32(vFontSize) / 4));
                                                }
                                                else
                                                {
                                                    // With a non-zero DataCharView the text sits one
                                                    // font size below the bars, so size 10 leaves a gap
                                                    // of 10 units.
                                                    code128.Baseline = Convert.ToSingle(vFontSize);
                                                }                                               
                                                // 0, 1 and 2 match iText's left, centre and right
                                                // alignment. Any other number centres the text, and
                                                // a non-number throws and drops the barcode.
                                                switch (Convert.ToInt32(itemdetailslist.DataCharAlign))
                                                {
                                                    case 0:
                                                        code128.TextAlignment = 0;
                                                        break;
                                                    case 1:
                                                        code128.TextAlignment = 1;
                                                        break;
                                                    case 2:
                                                        code128.TextAlignment = 2;
                                                        break;
                                                    default:
                                                        code128.TextAlignment = 1;
                                                        break;
                                                }
                                            }

                                            // For the linear barcodes, X is the width of one bar
                                            // module, taken straight from imgwidth. The total
                                            // width follows from the length and content of the
                                            // data, so a longer value gives a wider barcode at the
                                            // same setting.
                                            code128.X = Convert.ToSingle(itemdetailslist.imgwidth);
                                            // Bars and human-readable text are both black. The
                                            // element's FontColor is not used for barcodes.
                                            iTextSharp.text.Image image128 = code128.CreateImageWithBarcode(content, iTextSharp.text.BaseColor.BLACK, iTextSharp.text.BaseColor.BLACK);
                                            // The generated width is kept and only the height is
                                            // forced, to the template height in 96-per-inch units.
                                            // An imgheight of 0.5 gives a bar height of 48.
                                            image128.ScaleAbsolute(image128.Width, (float)vImgheight);
                                            // LabelAlign "1" centres the barcode on the page. At 0
                                            // and 180 degrees x is set so the width straddles the
                                            // page's middle: a 384-wide page and a 200-wide
                                            // barcode give x = 92. At 90 and 270 degrees the width
                                            // runs up the page, so the same offset is applied to y
                                            // instead. A blank or non-numeric orientation throws
                                            // and drops the barcode.
                                            if (itemdetailslist.LabelAlign == "1")
                                            {
                                                if (Convert.ToSingle(itemdetailslist.orientation) == 0f)
                                                {
                                                    image128.SetAbsolutePosition((vPageWidth / 2) - (image128.Width / 2), vYposition);
                                                }
                                                else if (Convert.ToSingle(itemdetailslist.orientation) == 90f)
                                                {
                                                    // At 90 and 270 degrees x stays at the element's
                                                    // position and only y is centred. A 576-tall page
                                                    // and a 200-wide barcode give y = 188.
                                                    image128.SetAbsolutePosition(vXposition, (vPageHeight / 2) - (image128.Width / 2));
                                                }
                                                else if (Convert.ToSingle(itemdetailslist.orientation) == 180f)
                                                {
                                                    image128.SetAbsolutePosition((vPageWidth / 2) - (image128.Width / 2), vYposition);
                                                }
                                                else if (Convert.ToSingle(itemdetailslist.orientation) == 270f)
                                                {
                                                    image128.SetAbsolutePosition(vXposition, (vPageHeight / 2) - (image128.Width / 2));
                                                }
                                                else
                                                {
                                                    // Angles other than 0, 90, 180 and 270 keep the
                                                    // element's own position even when centring is
                                                    // requested.
                                                    image128.SetAbsolutePosition(vXposition, vYposition);
                                                }
                                            }
                                            else
                                            {
                                                image128.SetAbsolutePosition(vXposition, vYposition);
                                            }
                                            // A blank orientation draws unrotated.
                                            image128.RotationDegrees = (itemdetailslist.orientation != "") ? Convert.ToSingle(itemdetailslist.orientation) : 0;

                                            content.AddImage(image128);

                                        }
                                    }
                                    catch (Exception)
                                    {
                                    }

                                }
                                else if (itemdetailslist.barcodetype.ToString().ToLower() == "qrcode")
                                {
                                    // The builder is created once per element, outside the row
                                    // loop, so with a delimiter every row's values pile into one
                                    // buffer and Sourceinput is rebuilt from the whole buffer on
                                    // each pass. With the field list "Name|Qty" and rows Bolt/4
                                    // and Nut/6, the QR code ends up holding "Bolt|4|Nut|6".
                                    // Without a delimiter only the last row's value survives,
                                    // because Sourceinput is overwritten on each row.
                                    string Sourceinput = string.Empty;
                                    // sanitizedSource holds the content after the "∬∬" and "--"
                                    // clean-up, just before it is encoded.
                                    string sanitizedSource = string.Empty;
                                    StringBuilder source = new StringBuilder();
                                    // With no rows this loop is skipped, Sourceinput stays empty,
                                    // and no QR code is drawn.
                                    for (int introw = 0; introw < objdatasource.Count; introw++)
                                    {
                                        if (!string.IsNullOrEmpty(itemdetailslist.delimiter))
                                        {
                                            pLines = new List<string>();
                                            // The Static1 counter restarts for every row, even
                                            // though the builder keeps growing across rows.
                                            int countonstatic = 0;
                                            string delimiter = itemdetailslist.delimiter;
                                            string separateddata = itemdetailslist.datasource.Replace(itemdetailslist.delimiter, "~");
                                            pLines = separateddata.Split('~').ToList();
                                            foreach (string item in pLines)
                                            {
                                                prop = type.GetProperty(item.ToString().Replace(Environment.NewLine, string.Empty).Trim());
                                                try
                                                {
                                                    if (item.ToString().ToLower() == "entryone")
                                                    {
                                                        testdata = !string.IsNullOrWhiteSpace(pstrdecnumber) ? pstrdecnumber : "";
                                                    }
                                                    else if (item.ToString().ToLower() == "entrytwo")
                                                    {
                                                        testdata = !string.IsNullOrWhiteSpace(pstrcarrier) ? pstrcarrier : "";
                                                    }
                                                    else if (item.ToString().ToLower() == "static")
                                                    {
                                                        testdata = itemdetailslist.testdata.ToString();
                                                    }
                                                    else if (item.ToString().ToLower() == "Static1".ToLower())
                                                    {
                                                        string separateddataforstatic1 = itemdetailslist.datasourcetext.Replace(itemdetailslist.delimiter, "~");
                                                        List<string> pLinesforstaticKeys1 = separateddataforstatic1.Split('~').ToList();
                                                        int count1static1 = 0;
                                                        foreach (string itemforstatic1 in pLinesforstaticKeys1)
                                                        {
                                                            string[] arrForStatic1 = itemforstatic1.Split('∬');
                                                            if (arrForStatic1.Length > 1)
                                                            {
                                                                if (count1static1 == countonstatic)
                                                                {
                                                                    testdata = arrForStatic1[1];
                                                                    countonstatic++;
                                                                    break;
                                                                }
                                                                else
                                                                {
                                                                    count1static1++;
                                                                }
                                                            }
                                                        }
                                                    }
                                                    else if (item.ToString().ToLower() == "timestamp")
                                                    {
                                                        DateTime dt = DateTime.Now;
                                                        testdata = dt.ToString(ModGlobal.TimeStamp);
                                                    }
                                                    else if (item.ToString().ToLower() == "DateStamp".ToLower())
                                                    {
                                                        DateTime dt = DateTime.Now;
                                                        dt = dt.AddDays((double)ModGlobal.DateShift);
                                                        testdata = dt.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                    }
                                                    else if (item.ToString().ToLower() == "itemincrement")
                                                    {
                                                        testdata = mm.ToString();
                                                    }
                                                    else if (item.ToString().ToLower() == "barcodevalue")
                                                    {
                                                        testdata = pstrbarcodevalue;
                                                    }
                                                    else if (item.ToString().ToLower() == "Item Name/Number".ToLower() && objQBc.GetLabelConfigSettings("SubItemOfBarcode") == "1" && !string.IsNullOrEmpty(((ALLALIO.clsSalesOrderLine)objdatasource[introw]).SubItemof))
                                                    {
                                                        testdata = ((ALLALIO.clsSalesOrderLine)objdatasource[introw]).SalesORderItemName.ToString();
                                                    }
                                                    else
                                                    {
                                                        testdata = prop.GetValue(objdatasource[introw]);
                                                    }

                                                    // In the QR path the append sits inside the try, so
                                                    // only values resolved without an exception go
                                                    // straight in. The catch below appends only when the
                                                    // item itself is an extension key. Unlike Code 128
                                                    // and Code 39, there is no second lookup by the
                                                    // whole datasource string.
                                                    if (!string.IsNullOrEmpty(Convert.ToString(testdata)))
                                                    {
                                                        source.Append(testdata);
                                                        source.Append(delimiter);
                                                    }
                                                }
                                                catch (Exception)
                                                {

                                                    // A failed lookup leaves testdata as set before the
                                                    // exception. Nothing is appended for this item, so
                                                    // it leaves no empty separator.
                                                    try
                                                    {
                                                        var str = string.Empty;
                                                        if (lobjDataExtension.ContainsKey(item.ToString().Trim().ToUpper()))
                                                        {
                                                            lobjDataExtension.TryGetValue(item.ToString().Trim().ToUpper(), out str);
                                                            testdata = str;
                                                            // An empty extension value is skipped like an empty
                                                            // row value, so it leaves no doubled separator.
                                                            if (!string.IsNullOrEmpty(Convert.ToString(testdata)))
                                                            {
                                                                source.Append(testdata);
                                                                source.Append(delimiter);
                                                            }
                                                        }
                                                    }
                                                    catch (Exception)
                                                    {
                                                        testdata = string.Empty;

                                                    }
                                                }
                                            }
                                            // Because the buffer spans rows, this test holds from
                                            // the first row that yields any value. Each later row
                                            // then rebuilds Sourceinput from everything gathered
                                            // so far, and the last row's pass gives the final
                                            // text.
                                            if (source.Length != 0)
                                            {
                                                Sourceinput = source.ToString().Remove(source.Length - itemdetailslist.delimiter.Length, itemdetailslist.delimiter.Length);
                                                Sourceinput = Sourceinput.Replace("∬∬", "");
                                                Sourceinput = Sourceinput.Replace("--", " ");
                                            }
                                        }
                                        else
                                        {
                                            // Without a delimiter, QR content comes from
                                            // datasourcetext alone, with the same reserved names,
                                            // salesprice formatting and sub-item swap as Code 128.
                                            prop = type.GetProperty(itemdetailslist.datasourcetext.ToString().Replace(Environment.NewLine, string.Empty).Trim());
                                            try
                                            {
                                                if (itemdetailslist.datasourcetext.ToString().ToLower() == "entryone")
                                                {
                                                    testdata = !string.IsNullOrWhiteSpace(pstrdecnumber) ? pstrdecnumber : "";
                                                }
                                                else if (itemdetailslist.datasourcetext.ToString().ToLower() == "entrytwo")
                                                {
                                                    testdata = !string.IsNullOrWhiteSpace(pstrcarrier) ? pstrcarrier : "";
                                                }
                                                else if (itemdetailslist.datasourcetext.ToString().ToLower() == "static")
                                                {
                                                    testdata = itemdetailslist.testdata.ToString();
                                                }
                                                else if (itemdetailslist.datasourcetext.ToString().ToLower() == "TimeStamp".ToLower())
                                                {
                                                    DateTime dt = DateTime.Now;
                                                    testdata = dt.ToString(ModGlobal.TimeStamp);
                                                }
                                                else if (itemdetailslist.datasourcetext.ToString().ToLower() == "DateStamp".ToLower())
                                                {
                                                    DateTime dt = DateTime.Now;
                                                    dt = dt.AddDays((double)ModGlobal.DateShift);
                                                    testdata = dt.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                }
                                                else if (itemdetailslist.datasourcetext.ToString().ToLower() == "itemincrement")
                                                {
                                                    testdata = mm.ToString();
                                                }
                                                else if (itemdetailslist.datasourcetext.ToString().ToLower() == "barcodevalue")
                                                {
                                                    testdata = pstrbarcodevalue;
                                                }
                                                else if (itemdetailslist.datasourcetext.ToLower() == "salesprice")
                                                {
                                                    testdata = prop.GetValue(objdatasource[introw]);
                                                    bool b_value = double.TryParse(testdata.ToString(), out double num2Double);
                                                    if (b_value)
                                                    {
                                                        testdata = Convert.ToDouble(testdata.ToString()).ToString("N2");
                                                    }
                                                    else
                                                    {
                                                        testdata = testdata.ToString();
                                                    }
                                                }
                                                else if (itemdetailslist.datasourcetext.ToLower() == "SalesOrderLineItemRefFullName".ToLower() && objQBc.GetLabelConfigSettings("SubItemOfBarcode") == "1" && !string.IsNullOrEmpty(((ALLALIO.clsSalesOrderLine)objdatasource[introw]).SubItemof))
                                                {
                                                    testdata = ((ALLALIO.clsSalesOrderLine)objdatasource[introw]).SalesORderItemName.ToString();
                                                }
                                                else
                                                {
                                                    testdata = prop.GetValue(objdatasource[introw]);
                                                }
                                            }
                                            catch (Exception)
                                            {
                                                testdata = string.Empty;
                                                try
                                                {
                                                    var str = string.Empty;
                                                    if (lobjDataExtension.ContainsKey(itemdetailslist.datasourcetext.Trim().ToUpper()))
                                                    {
                                                        lobjDataExtension.TryGetValue(itemdetailslist.datasourcetext.Trim().ToUpper(), out str);
                                                        testdata = str;
                                                    }
                                                    else if (lobjDataExtension.ContainsKey(itemdetailslist.datasource.Trim().ToUpper()))
                                                    {
                                                        lobjDataExtension.TryGetValue(itemdetailslist.datasource.Trim().ToUpper(), out str);
                                                        testdata = str;
                                                    }
                                                    else
                                                    {
                                                        testdata = string.Empty;
                                                    }
                                                }
                                                catch (Exception)
                                                {
                                                    testdata = string.Empty;

                                                }
                                            }
                                            // A null value read from the row becomes empty
                                            // text here, so no QR code is drawn for it.
                                            Sourceinput = Convert.ToString(testdata);
                                        }
                                    }
                                    // Errors while building or placing the QR code are swallowed,
                                    // so a bad size or orientation drops only this element.
                                    try
                                    {
                                        // Blank content draws no QR code.
                                        if (!string.IsNullOrWhiteSpace(Sourceinput)) //QRcode condition added for no data
                                        {
                                            double qrcodewidth = Convert.ToDouble(itemdetailslist.imgwidth) + 0.25;
                                            double? qrwidth = (itemdetailslist.imgwidth != "") ? qrcodewidth / 0.010416F : 0F;
                                            // Math.Round on a decimal rounds halves to the even
                                            // neighbour, so 120.5 would give 120.
                                            int scalewidth = (int)Math.Round(Convert.ToDecimal(qrwidth));

                                            // Repeated here because values taken without a
                                            // delimiter never passed through the joining step.
                                            sanitizedSource = Sourceinput.Replace("∬∬", "");
                                            sanitizedSource = sanitizedSource.Replace("--", " ");
                                            // No encoding hints are given, so iText's defaults
                                            // apply. The image is scalewidth units on each side.
                                            iTextSharp.text.pdf.BarcodeQRCode qrcode = new iTextSharp.text.pdf.BarcodeQRCode(sanitizedSource, scalewidth, scalewidth, null);
                                            // GetImage returns the symbol as an image whose Width
                                            // drives the centring below. No ScaleAbsolute is
                                            // applied, so imgheight has no effect on QR codes.
                                            iTextSharp.text.Image image128 = qrcode.GetImage();
                                            if (itemdetailslist.LabelAlign == "1")
                                            {
                                                if (Convert.ToSingle(itemdetailslist.orientation) == 0f)
                                                {
                                                    image128.SetAbsolutePosition((vPageWidth / 2) - (image128.Width / 2), vYposition);
                                                }
                                                else if (Convert.ToSingle(itemdetailslist.orientation) == 90f)
                                                {
                                                    image128.SetAbsolutePosition(vXposition, (vPageHeight / 2) - (image128.Width / 2));
                                                }
                                                else if (Convert.ToSingle(itemdetailslist.orientation) == 180f)
                                                {
                                                    image128.SetAbsolutePosition((vPageWidth / 2) - (image128.Width / 2), vYposition);
                                                }
                                                else if (Convert.ToSingle(itemdetailslist.orientation) == 270f)
                                                {
                                                    image128.SetAbsolutePosition(vXposition, (vPageHeight / 2) - (image128.Width / 2));
                                                }
                                                else
                                                {
                                                    image128.SetAbsolutePosition(vXposition, vYposition);
                                                }
                                            }
                                            else
                                            {
                                                image128.SetAbsolutePosition(vXposition, vYposition);
                                            }
                                            // A blank orientation leaves the QR code unrotated.
                                            // When LabelAlign is "1", however, the centring tests
                                            // above parse orientation first, so a blank value
                                            // there throws and the catch drops the element.
                                            image128.RotationDegrees = (itemdetailslist.orientation != "") ? Convert.ToSingle(itemdetailslist.orientation) : 0;
                                            content.AddImage(image128);
                                        }
                                    }
                                    catch (Exception)
                                    {
                                    }
                                }
                                else if (itemdetailslist.barcodetype.ToString().ToLower() == "datamatrix")
                                {
                                    string Sourceinput = string.Empty;
                                    string sanitizedSource = string.Empty;
                                    // As for the QR code, the builder lives outside the row loop.
                                    // With a delimiter the Data Matrix joins the values of every
                                    // row, for example "Bolt|4|Nut|6" for two rows. Without a
                                    // delimiter it holds only the last row's value.
                                    StringBuilder source = new StringBuilder();
                                    // With no rows the loop is skipped, Sourceinput stays empty,
                                    // and nothing is drawn.
                                    for (int introw = 0; introw < objdatasource.Count; introw++)
                                    {
                                        if (!string.IsNullOrEmpty(itemdetailslist.delimiter))
                                        {
                                            pLines = new List<string>();
                                            int countonstatic = 0;
                                            string delimiter = itemdetailslist.delimiter;
                                            string separateddata = itemdetailslist.datasource.Replace(itemdetailslist.delimiter, "~");
                                            pLines = separateddata.Split('~').ToList();
                                            foreach (string item in pLines)
                                            {
                                                prop = type.GetProperty(item.ToString().Replace(Environment.NewLine, string.Empty).Trim());
                                                try
                                                {
                                                    if (item.ToString().ToLower() == "entryone")
                                                    {
                                                        testdata = !string.IsNullOrWhiteSpace(pstrdecnumber) ? pstrdecnumber : "";
                                                    }
                                                    else if (item.ToString().ToLower() == "entrytwo")
                                                    {
                                                        testdata = !string.IsNullOrWhiteSpace(pstrcarrier) ? pstrcarrier : "";
                                                    }
                                                    else if (item.ToString().ToLower() == "static")
                                                    {
                                                        testdata = itemdetailslist.testdata.ToString();
                                                    }
                                                    else if (item.ToString().ToLower() == "Static1".ToLower())
                                                    {
                                                        string separateddataforstatic1 = itemdetailslist.datasourcetext.Replace(itemdetailslist.delimiter, "~");
                                                        List<string> pLinesforstaticKeys1 = separateddataforstatic1.Split('~').ToList();
                                                        int count1static1 = 0;
                                                        foreach (string itemforstatic1 in pLinesforstaticKeys1)
                                                        {
                                                            string[] arrForStatic1 = itemforstatic1.Split('∬');
                                                            if (arrForStatic1.Length > 1)
                                                            {
                                                                if (count1static1 == countonstatic)
                                                                {
                                                                    testdata = arrForStatic1[1];
                                                                    countonstatic++;
                                                                    break;
                                                                }
                                                                else
                                                                {
                                                                    count1static1++;
                                                                }
                                                            }
                                                        }
                                                    }
                                                    else if (item.ToString().ToLower() == "timestamp")
                                                    {
                                                        DateTime dt = DateTime.Now;
                                                        testdata = dt.ToString(ModGlobal.TimeStamp);
                                                    }
                                                    else if (item.ToString().ToLower() == "DateStamp".ToLower())
                                                    {
                                                        DateTime dt = DateTime.Now;
                                                        dt = dt.AddDays((double)ModGlobal.DateShift);
                                                        testdata = dt.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                    }
                                                    else if (item.ToString().ToLower() == "itemincrement")
                                                    {
                                                        testdata = mm.ToString();
                                                    }
                                                    else if (item.ToString().ToLower() == "barcodevalue")
                                                    {
                                                        testdata = pstrbarcodevalue;
                                                    }
                                                    else if (item.ToString().ToLower() == "Item Name/Number".ToLower() && objQBc.GetLabelConfigSettings("SubItemOfBarcode") == "1" && !string.IsNullOrEmpty(((ALLALIO.clsSalesOrderLine)objdatasource[introw]).SubItemof))
                                                    {
                                                        testdata = ((ALLALIO.clsSalesOrderLine)objdatasource[introw]).SalesORderItemName.ToString();
                                                    }
                                                    else
                                                    {
                                                        testdata = prop.GetValue(objdatasource[introw]);
                                                    }

                                                    // As in the QR path, the append sits inside the try.
                                                    // A value is added only when it resolved without an
                                                    // exception or, in the catch, when it is found under
                                                    // the item's own name in lobjDataExtension.
                                                    if (!string.IsNullOrEmpty(Convert.ToString(testdata)))
                                                    {
                                                        source.Append(testdata);
                                                        source.Append(delimiter);
                                                    }
                                                }
                                                catch (Exception)
                                                {

                                                    try
                                                    {
                                                        var str = string.Empty;
                                                        if (lobjDataExtension.ContainsKey(item.ToString().Trim().ToUpper()))
                                                        {
                                                            lobjDataExtension.TryGetValue(item.ToString().Trim().ToUpper(), out str);
                                                            testdata = str;
                                                            if (!string.IsNullOrEmpty(Convert.ToString(testdata)))
                                                            {
                                                                source.Append(testdata);
                                                                source.Append(delimiter);
                                                            }
                                                        }
                                                    }
                                                    catch (Exception)
                                                    {
                                                        testdata = string.Empty;

                                                    }
                                                }
                                            }
                                            if (source.Length != 0)
                                            {
                                                Sourceinput = source.ToString().Remove(source.Length - itemdetailslist.delimiter.Length, itemdetailslist.delimiter.Length);
                                                Sourceinput = Sourceinput.Replace("∬∬", "");
                                                Sourceinput = Sourceinput.Replace("--", " ");
                                            }
                                        }
                                        else
                                        {
                                            // Without a delimiter, Data Matrix content is resolved
                                            // exactly as for the QR code, from datasourcetext
                                            // alone.
                                            prop = type.GetProperty(itemdetailslist.datasourcetext.ToString().Replace(Environment.NewLine, string.Empty).Trim());
                                            try
                                            {
                                                if (itemdetailslist.datasourcetext.ToString().ToLower() == "entryone")
                                                {
                                                    testdata = !string.IsNullOrWhiteSpace(pstrdecnumber) ? pstrdecnumber : "";
                                                }
                                                else if (itemdetailslist.datasourcetext.ToString().ToLower() == "entrytwo")
                                                {
                                                    testdata = !string.IsNullOrWhiteSpace(pstrcarrier) ? pstrcarrier : "";
                                                }
                                                else if (itemdetailslist.datasourcetext.ToString().ToLower() == "static")
                                                {
                                                    testdata = itemdetailslist.testdata.ToString();
                                                }
                                                else if (itemdetailslist.datasourcetext.ToString().ToLower() == "TimeStamp".ToLower())
                                                {
                                                    DateTime dt = DateTime.Now;
                                                    testdata = dt.ToString(ModGlobal.TimeStamp);
                                                }
                                                else if (itemdetailslist.datasourcetext.ToString().ToLower() == "DateStamp".ToLower())
                                                {
                                                    DateTime dt = DateTime.Now;
                                                    dt = dt.AddDays((double)ModGlobal.DateShift);
                                                    testdata = dt.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                }
                                                else if (itemdetailslist.datasourcetext.ToString().ToLower() == "itemincrement")
                                                {
                                                    testdata = mm.ToString();
                                                }
                                                else if (itemdetailslist.datasourcetext.ToString().ToLower() == "barcodevalue")
                                                {
                                                    testdata = pstrbarcodevalue;
                                                }
                                                else if (itemdetailslist.datasourcetext.ToLower() == "salesprice")
                                                {
                                                    testdata = prop.GetValue(objdatasource[introw]);
                                                    bool b_value = double.TryParse(testdata.ToString(), out double num2Double);
                                                    if (b_value)
                                                    {
                                                        testdata = Convert.ToDouble(testdata.ToString()).ToString("N2");
                                                    }
                                                    else
                                                    {
                                                        testdata = testdata.ToString();
                                                    }
                                                }
                                                else if (itemdetailslist.datasourcetext.ToLower() == "SalesOrderLineItemRefFullName".ToLower() && objQBc.GetLabelConfigSettings("SubItemOfBarcode") == "1" && !string.IsNullOrEmpty(((ALLALIO.clsSalesOrderLine)objdatasource[introw]).SubItemof))
                                                {
                                                    testdata = ((ALLALIO.clsSalesOrderLine)objdatasource[introw]).SalesORderItemName.ToString();
                                                }
                                                else
                                                {
                                                    testdata = prop.GetValue(objdatasource[introw]);
                                                }
                                            }
                                            catch (Exception)
                                            {
                                                testdata = string.Empty;
                                                try
                                                {
                                                    var str = string.Empty;
                                                    if (lobjDataExtension.ContainsKey(itemdetailslist.datasourcetext.Trim().ToUpper()))
                                                    {
                                                        lobjDataExtension.TryGetValue(itemdetailslist.datasourcetext.Trim().ToUpper(), out str);
                                                        testdata = str;
                                                    }
                                                    else if (lobjDataExtension.ContainsKey(itemdetailslist.datasource.Trim().ToUpper()))
                                                    {
                                                        lobjDataExtension.TryGetValue(itemdetailslist.datasource.Trim().ToUpper(), out str);
                                                        testdata = str;
                                                    }
                                                    else
                                                    {
                                                        testdata = string.Empty;
                                                    }
                                                }
                                                catch (Exception)
                                                {
                                                    testdata = string.Empty;

                                                }
                                            }
                                            // As in the QR path, a null row value becomes empty
                                            // text here, so no symbol is drawn for it.
                                            Sourceinput = Convert.ToString(testdata);
                                        }
                                    }
                                    // Errors from ZXing or iText here drop only the Data Matrix
                                    // element, since the catch is empty.
                                    try
                                    {
                                        if (!string.IsNullOrWhiteSpace(Sourceinput)) //QRcode condition added for no data
                                        {
                                            // imgwidth is used directly as the pixel size for both
                                            // sides, with no inch conversion, so the symbol is
                                            // always square and imgheight is ignored. A decimal
                                            // such as "1.5" throws in ToInt32 and drops the
                                            // element. A margin of 0 adds no quiet zone around it.
                                            int qrX = Convert.ToInt32(itemdetailslist.imgwidth);
                                            int qrY = Convert.ToInt32(itemdetailslist.imgwidth);
                                            int qrmargin = 0;
                                            // The writer is set to Data Matrix but configured
                                            // through QR encoding options. Only the Width, Height
                                            // and Margin values shared by all encoding options are
                                            // set.
                                            var barcodeWriter = new ZXing.BarcodeWriterPixelData()
                                            {
                                                Format = ZXing.BarcodeFormat.DATA_MATRIX,
                                                Options = new ZXing.QrCode.QrCodeEncodingOptions
                                                {
                                                    Height = qrY,
                                                    Width = qrX,
                                                    Margin = qrmargin
                                                }
                                            };
                                            // Write receives Sourceinput as it stands, unlike the
                                            // QR path. A value read without a delimiter therefore
                                            // keeps any "∬∬" or "--", because only the delimited
                                            // path applied that clean-up.
                                            var pixelData = barcodeWriter.Write(Sourceinput);
                                            // The pixel data becomes an iText image, placed with
                                            // the same centring rules as the other barcodes.
                                            var image128 = iTextSharp.text.Image.GetInstance(pixelData.ToBitmap(),iTextSharp.text.BaseColor.BLACK);
                                            if (image128 != null)
                                            {
                                                if (itemdetailslist.LabelAlign == "1")
                                                {
                                                    if (Convert.ToSingle(itemdetailslist.orientation) == 0f)
                                                    {
                                                        image128.SetAbsolutePosition((vPageWidth / 2) - (image128.Width / 2), vYposition);
                                                    }
                                                    else if (Convert.ToSingle(itemdetailslist.orientation) == 90f)
                                                    {
                                                        image128.SetAbsolutePosition(vXposition, (vPageHeight / 2) - (image128.Width / 2));
                                                    }
                                                    else if (Convert.ToSingle(itemdetailslist.orientation) == 180f)
                                                    {
                                                        image128.SetAbsolutePosition((vPageWidth / 2) - (image128.Width / 2), vYposition);
                                                    }
                                                    else if (Convert.ToSingle(itemdetailslist.orientation) == 270f)
                                                    {
                                                        image128.SetAbsolutePosition(vXposition, (vPageHeight / 2) - (image128.Width / 2));
                                                    }
                                                    else
                                                    {
                                                        image128.SetAbsolutePosition(vXposition, vYposition);
                                                    }
                                                }
                                                else
                                                {
                                                    image128.SetAbsolutePosition(vXposition, vYposition);
                                                }
                                                image128.RotationDegrees = (itemdetailslist.orientation != "") ? Convert.ToSingle(itemdetailslist.orientation) : 0;
                                                content.AddImage(image128);

                                            }

                                        }
                                    }
                                    catch (Exception)
                                    {
                                    }
                                }
                                //Added for UPCA Barcode Type
                                else if (itemdetailslist.barcodetype.ToString().ToLower() == "upc-a")
                                {
                                    // Declared as code128 but built as a BarcodeEAN. Its CodeType
                                    // is switched to UPC-A further down.
                                    iTextSharp.text.pdf.BarcodeEAN code128 = new iTextSharp.text.pdf.BarcodeEAN();

                                    // Only the last row that passes the digit check sets Code. A
                                    // row that fails the check leaves the previous row's Code in
                                    // place. If no row sets it, Code stays null and nothing is
                                    // drawn.
                                    for (int introw = 0; introw < objdatasource.Count; introw++)
                                    {

                                        // UPC-A always reads a single field from datasourcetext;
                                        // the delimiter setting is not used here.
                                        prop = type.GetProperty(itemdetailslist.datasourcetext.ToString().Replace(Environment.NewLine, string.Empty).Trim());
                                        // Each row runs the single-field lookup on datasourcetext.
                                        // Static1 is not recognised, because it is handled only in
                                        // delimited lists.
                                        try
                                        {
                                            if (itemdetailslist.datasourcetext.ToString().ToLower() == "entryone")
                                            {
                                                testdata = !string.IsNullOrWhiteSpace(pstrdecnumber) ? pstrdecnumber : "";
                                            }
                                            else if (itemdetailslist.datasourcetext.ToString().ToLower() == "entrytwo")
                                            {
                                                testdata = !string.IsNullOrWhiteSpace(pstrcarrier) ? pstrcarrier : "";
                                            }
                                            else if (itemdetailslist.datasourcetext.ToString().ToLower() == "static")
                                            {
                                                testdata = itemdetailslist.testdata.ToString();
                                            }
                                            else if (itemdetailslist.datasourcetext.ToString().ToLower() == "TimeStamp".ToLower())
                                            {
                                                DateTime dt = DateTime.Now;
                                                testdata = dt.ToString(ModGlobal.TimeStamp);
                                            }
                                            else if (itemdetailslist.datasourcetext.ToString().ToLower() == "DateStamp".ToLower())
                                            {
                                                DateTime dt = DateTime.Now;
                                                dt = dt.AddDays((double)ModGlobal.DateShift);
                                                testdata = dt.ToString(Convert.ToString(ModGlobal.DataStamp));
                                            }
                                            else if (itemdetailslist.datasourcetext.ToString().ToLower() == "itemincrement")
                                            {
                                                testdata = mm.ToString();
                                            }
                                            else if (itemdetailslist.datasourcetext.ToString().ToLower() == "barcodevalue")
                                            {
                                                // barcodevalue supplies pstrbarcodevalue, and
                                                // GetUPCDigit then works on that text.
                                                testdata = pstrbarcodevalue;
                                            }
                                            else if (itemdetailslist.datasourcetext.ToLower() == "salesprice")
                                            {
                                                testdata = prop.GetValue(objdatasource[introw]);
                                                bool b_value = double.TryParse(testdata.ToString(), out double num2Double);
                                                if (b_value)
                                                {
                                                    testdata = Convert.ToDouble(testdata.ToString()).ToString("N2");
                                                }
                                                else
                                                {
                                                    testdata = testdata.ToString();
                                                }
                                            }
                                            else if (itemdetailslist.datasourcetext.ToLower() == "SalesOrderLineItemRefFullName".ToLower() && objQBc.GetLabelConfigSettings("SubItemOfBarcode") == "1" && !string.IsNullOrEmpty(((ALLALIO.clsSalesOrderLine)objdatasource[introw]).SubItemof))
                                            {
                                                testdata = ((ALLALIO.clsSalesOrderLine)objdatasource[introw]).SalesORderItemName.ToString();
                                            }
                                            else
                                            {
                                                testdata = prop.GetValue(objdatasource[introw]);
                                            }
                                        }
                                        catch (Exception)
                                        {
                                            testdata = string.Empty;
                                            try
                                            {
                                                var str = string.Empty;
                                                if (lobjDataExtension.ContainsKey(itemdetailslist.datasourcetext.Trim().ToUpper()))
                                                {
                                                    lobjDataExtension.TryGetValue(itemdetailslist.datasourcetext.Trim().ToUpper(), out str);
                                                    testdata = str;
                                                }
                                                else if (lobjDataExtension.ContainsKey(itemdetailslist.datasource.Trim().ToUpper()))
                                                {
                                                    lobjDataExtension.TryGetValue(itemdetailslist.datasource.Trim().ToUpper(), out str);
                                                    testdata = str;
                                                }
                                                else
                                                {
                                                    testdata = string.Empty;
                                                }
                                            }
                                            catch (Exception)
                                            {
                                                testdata = string.Empty;

                                            }
                                        }

                                        //code added to include UPC digit 
                                        testdata = testdata + (GetUPCDigit(Convert.ToString(testdata), openWith));

                                        // testdata already carries the digit appended by
                                        // GetUPCDigit just above. Code is set only when
                                        // ValidateChecksumDigit accepts the value or
                                        // openWith["Digit"] is true. Otherwise this row changes
                                        // nothing.
                                        if ((ValidateChecksumDigit(Convert.ToString(testdata)) || openWith["Digit"]))
                                        {
                                            if (itemdetailslist.datasourcetext.ToLower().Trim() == "salesprice")
                                            {
                                                // The number test reads the element's sample text,
                                                // while the formatting uses the live value. A null
                                                // sample text, or a live value that does not parse
                                                // when the sample does, throws here. No local catch
                                                // surrounds this row loop, so the outer catch passes
                                                // the exception on and the job ends.
                                                bool b_value = double.TryParse(itemdetailslist.testdata.Trim(), out double num2Double);
                                                if (b_value)
                                                {
                                                    code128.Code = Convert.ToDouble(testdata.ToString()).ToString("N2");
                                                }
                                                else
                                                {
                                                    code128.Code = testdata != null ? testdata.ToString() : string.Empty;
                                                }
                                            }
                                            else
                                            {
                                                code128.Code = testdata != null ? testdata.ToString() : string.Empty;
                                            }
                                        }

                                    }
                                    code128.StartStopText = false; // it is wrongly implemented in iTextSharp
                                    // The code must be something iText can encode as UPC-A. A
                                    // value it cannot encode throws when the image is created, and
                                    // the catch drops the element.
                                    code128.CodeType = iTextSharp.text.pdf.Barcode.UPCA;
                                    code128.Extended = true;
                                    // As for Code 128, any failure in building or placing the
                                    // UPC-A image is swallowed and drops only this element.
                                    try
                                    {
                                        if ((code128.Code != null) && (code128.Code != string.Empty))
                                        {
                                            if (vFontSize == 0 || !Convert.ToBoolean(itemdetailslist.barcharvisible))
                                                code128.Font = null;
                                            else
                                            {
                                                code128.Font = iTextSharp.text.pdf.BaseFont.CreateFont("Helvetica", "Cp1252", false);
                                                code128.Size = vFontSize;
                                                if (Convert.ToInt32(itemdetailslist.DataCharView) == 0)
                                                {
                                                    code128.Baseline = Convert.ToSingle(-(Convert.ToInt32(vFontSize) / 4));
                                                }
                                                else
                                                {
                                                    code128.Baseline = Convert.ToSingle(vFontSize);
                                                }
                                                switch (Convert.ToInt32(itemdetailslist.DataCharAlign))
                                                {
                                                    case 0:
                                                        code128.TextAlignment = 0;
                                                        break;
                                                    case 1:
                                                        code128.TextAlignment = 1;
                                                        break;
                                                    case 2:
                                                        code128.TextAlignment = 2;
                                                        break;
                                                    default:
                                                        code128.TextAlignment = 1;
                                                        break;
                                                }
                                            }

                                            // X is the width of one bar module, read straight from
                                            // imgwidth as for Code 128.
                                            code128.X = Convert.ToSingle(itemdetailslist.imgwidth);
                                            iTextSharp.text.Image image128 = code128.CreateImageWithBarcode(content, iTextSharp.text.BaseColor.BLACK, iTextSharp.text.BaseColor.BLACK);
                                            image128.ScaleAbsolute(image128.Width, (float)vImgheight);
                                            if (itemdetailslist.LabelAlign == "1")
                                            {
                                                if (Convert.ToSingle(itemdetailslist.orientation) == 0f)
                                                {
                                                    image128.SetAbsolutePosition((vPageWidth / 2) - (image128.Width / 2), vYposition);
                                                }
                                                else if (Convert.ToSingle(itemdetailslist.orientation) == 90f)
                                                {
                                                    image128.SetAbsolutePosition(vXposition, (vPageHeight / 2) - (image128.Width / 2));
                                                }
                                                else if (Convert.ToSingle(itemdetailslist.orientation) == 180f)
                                                {
                                                    image128.SetAbsolutePosition((vPageWidth / 2) - (image128.Width / 2), vYposition);
                                                }
                                                else if (Convert.ToSingle(itemdetailslist.orientation) == 270f)
                                                {
                                                    image128.SetAbsolutePosition(vXposition, (vPageHeight / 2) - (image128.Width / 2));
                                                }
                                                else
                                                {
                                                    image128.SetAbsolutePosition(vXposition, vYposition);
                                                }
                                            }
                                            else
                                            {
                                                image128.SetAbsolutePosition(vXposition, vYposition);
                                            }
                                            image128.RotationDegrees = (itemdetailslist.orientation != "") ? Convert.ToSingle(itemdetailslist.orientation) : 0;

                                            content.AddImage(image128);

                                        }
                                    }
                                    catch (Exception)
                                    {
                                    }
                                    //End to include UPC-A Barcode Type
                                }
                                else if (itemdetailslist.barcodetype.ToString().ToLower() == "code39")
                                {
                                    // Barcode39 is built fresh for each element and copy. Unlike
                                    // Code 128, no checksum or CodeType setting is made, so
                                    // iText's own Code 39 defaults apply.
                                    iTextSharp.text.pdf.Barcode39 code39 = new iTextSharp.text.pdf.Barcode39();
                                    // Code is replaced on every row, so only the last row's value
                                    // is encoded. The builder is per row, so earlier rows leave
                                    // nothing behind.
                                    for (int introw = 0; introw < objdatasource.Count; introw++)
                                    {
                                        string Sourceinput = string.Empty;
                                        StringBuilder source = new StringBuilder();
                                        if (!string.IsNullOrEmpty(itemdetailslist.delimiter))
                                        {
                                            pLines = new List<string>();
                                            int countonstatic = 0;
                                            string delimiter = itemdetailslist.delimiter;
                                            string separateddata = itemdetailslist.datasource.Replace(itemdetailslist.delimiter, "~");
                                            pLines = separateddata.Split('~').ToList();
                                            foreach (string item in pLines)
                                            {
                                                prop = type.GetProperty(item.ToString().Replace(Environment.NewLine, string.Empty).Trim());
                                                try
                                                {
                                                    if (item.ToString().ToLower() == "entryone")
                                                    {
                                                        testdata = !string.IsNullOrWhiteSpace(pstrdecnumber) ? pstrdecnumber : "";
                                                    }
                                                    else if (item.ToString().ToLower() == "entrytwo")
                                                    {
                                                        testdata = !string.IsNullOrWhiteSpace(pstrcarrier) ? pstrcarrier : "";
                                                    }
                                                    else if (item.ToString().ToLower() == "static")
                                                    {
                                                        testdata = itemdetailslist.testdata.ToString();
                                                    }
                                                    else if (item.ToString().ToLower() == "Static1".ToLower())
                                                    {
                                                        string separateddataforstatic1 = itemdetailslist.datasourcetext.Replace(itemdetailslist.delimiter, "~");
                                                        List<string> pLinesforstaticKeys1 = separateddataforstatic1.Split('~').ToList();
                                                        int count1static1 = 0;
                                                        foreach (string itemforstatic1 in pLinesforstaticKeys1)
                                                        {
                                                            string[] arrForStatic1 = itemforstatic1.Split('∬');
                                                            if (arrForStatic1.Length > 1)
                                                            {
                                                                if (count1static1 == countonstatic)
                                                                {
                                                                    testdata = arrForStatic1[1];
                                                                    countonstatic++;
                                                                    break;
                                                                }
                                                                else
                                                                {
                                                                    count1static1++;
                                                                }
                                                            }
                                                        }
                                                    }
                                                    else if (item.ToString().ToLower() == "TimeStamp".ToLower())
                                                    {
                                                        DateTime dt = DateTime.Now;
                                                        testdata = dt.ToString(ModGlobal.TimeStamp);
                                                    }
                                                    else if (item.ToString().ToLower() == "DateStamp".ToLower())
                                                    {
                                                        DateTime dt = DateTime.Now;
                                                        dt = dt.AddDays((double)ModGlobal.DateShift);
                                                        testdata = dt.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                    }
                                                    else if (item.ToString().ToLower() == "itemincrement")
                                                    {
                                                        testdata = mm.ToString();
                                                    }
                                                    else if (item.ToString().ToLower() == "barcodevalue")
                                                    {
                                                        testdata = pstrbarcodevalue;
                                                    }
                                                    else if (item.ToString().ToLower() == "Item Name/Number".ToLower() && objQBc.GetLabelConfigSettings("SubItemOfBarcode") == "1" && !string.IsNullOrEmpty(((ALLALIO.clsSalesOrderLine)objdatasource[introw]).SubItemof))
                                                    {
                                                        testdata = ((ALLALIO.clsSalesOrderLine)objdatasource[introw]).SalesORderItemName.ToString();
                                                    }
                                                    else
                                                    {
                                                        testdata = prop.GetValue(objdatasource[introw]);
                                                    }
                                                }
                                                catch (Exception)
                                                {
                                                    testdata = string.Empty;
                                                    try
                                                    {
                                                        var str = string.Empty;
                                                        // Fallback keys are tried in this order: the item's
                                                        // own name, then the whole datasource string, both
                                                        // trimmed and upper-cased.
                                                        if (lobjDataExtension.ContainsKey(item.Trim().ToUpper()))
                                                        {
                                                            lobjDataExtension.TryGetValue(item.Trim().ToUpper(), out str);
                                                            testdata = str;
                                                        }
                                                        else if (lobjDataExtension.ContainsKey(itemdetailslist.datasource.Trim().ToUpper()))
                                                        {
                                                            lobjDataExtension.TryGetValue(itemdetailslist.datasource.Trim().ToUpper(), out str);
                                                            testdata = str;
                                                        }
                                                        else
                                                        {
                                                            testdata = string.Empty;
                                                        }
                                                    }
                                                    catch (Exception)
                                                    {
                                                        testdata = string.Empty;

                                                    }
                                                }

                                                if (!string.IsNullOrEmpty(Convert.ToString(testdata)))
                                                {
                                                    source.Append(testdata);
                                                    source.Append(delimiter);
                                                }
                                            }
                                            if (source.Length != 0)
                                            {
                                                testdata = source.ToString().Remove(source.Length - itemdetailslist.delimiter.Length, itemdetailslist.delimiter.Length);
                                                testdata = testdata.ToString().Replace("∬∬", "");
                                                testdata = testdata.ToString().Replace("--", " ");

                                            }
                                        }
                                        else
                                        {
                                            prop = type.GetProperty(itemdetailslist.datasourcetext.ToString().Replace(Environment.NewLine, string.Empty).Trim());
                                            try
                                            {
                                                if (itemdetailslist.datasourcetext.ToString().ToLower() == "entryone")
                                                {
                                                    testdata = !string.IsNullOrWhiteSpace(pstrdecnumber) ? pstrdecnumber : "";
                                                }
                                                else if (itemdetailslist.datasourcetext.ToString().ToLower() == "entrytwo")
                                                {
                                                    testdata = !string.IsNullOrWhiteSpace(pstrcarrier) ? pstrcarrier : "";
                                                }
                                                else if (itemdetailslist.datasourcetext.ToString().ToLower() == "static")
                                                {
                                                    testdata = itemdetailslist.testdata.ToString();
                                                }
                                                else if (itemdetailslist.datasourcetext.ToString().ToLower() == "TimeStamp".ToLower())
                                                {
                                                    DateTime dt = DateTime.Now;
                                                    testdata = dt.ToString(ModGlobal.TimeStamp);
                                                }
                                                else if (itemdetailslist.datasourcetext.ToString().ToLower() == "DateStamp".ToLower())
                                                {
                                                    DateTime dt = DateTime.Now;
                                                    dt = dt.AddDays((double)ModGlobal.DateShift);
                                                    testdata = dt.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                }
                                                else if (itemdetailslist.datasourcetext.ToString().ToLower() == "itemincrement")
                                                {
                                                    testdata = mm.ToString();
                                                }
                                                else if (itemdetailslist.datasourcetext.ToString().ToLower() == "barcodevalue")
                                                {
                                                    testdata = pstrbarcodevalue;
                                                }
                                                else if (itemdetailslist.datasourcetext.ToLower() == "salesprice")
                                                {
                                                    testdata = prop.GetValue(objdatasource[introw]);
                                                    bool b_value = double.TryParse(testdata.ToString(), out double num2Double);
                                                    if (b_value)
                                                    {
                                                        testdata = Convert.ToDouble(testdata.ToString()).ToString("N2");
                                                    }
                                                    else
                                                    {
                                                        testdata = testdata.ToString();
                                                    }
                                                }
                                                else if (itemdetailslist.datasourcetext.ToLower() == "SalesOrderLineItemRefFullName".ToLower() && objQBc.GetLabelConfigSettings("SubItemOfBarcode") == "1" && !string.IsNullOrEmpty(((ALLALIO.clsSalesOrderLine)objdatasource[introw]).SubItemof))
                                                {
                                                    testdata = ((ALLALIO.clsSalesOrderLine)objdatasource[introw]).SalesORderItemName.ToString();
                                                }
                                                else
                                                {
                                                    testdata = prop.GetValue(objdatasource[introw]);
                                                }
                                            }
                                            catch (Exception)
                                            {
                                                testdata = string.Empty;
                                                try
                                                {
                                                    var str = string.Empty;
                                                    if (lobjDataExtension.ContainsKey(itemdetailslist.datasourcetext.Trim().ToUpper()))
                                                    {
                                                        lobjDataExtension.TryGetValue(itemdetailslist.datasourcetext.Trim().ToUpper(), out str);
                                                        testdata = str;
                                                    }
                                                    else if (lobjDataExtension.ContainsKey(itemdetailslist.datasource.Trim().ToUpper()))
                                                    {
                                                        lobjDataExtension.TryGetValue(itemdetailslist.datasource.Trim().ToUpper(), out str);
                                                        testdata = str;
                                                    }
                                                    else
                                                    {
                                                        testdata = string.Empty;
                                                    }
                                                }
                                                catch (Exception)
                                                {
                                                    testdata = string.Empty;

                                                }
                                            }

                                        }
                                        // Unlike Code 128, this salesprice test does not trim
                                        // datasourcetext, so a name with surrounding spaces skips
                                        // the N2 formatting here.
                                        if (itemdetailslist.datasourcetext.ToLower() == "salesprice" && testdata != null)
                                        {
                                            bool b_value = double.TryParse(testdata.ToString(), out double num2Double);
                                            if (b_value)
                                            {
                                                code39.Code = Convert.ToDouble(testdata.ToString()).ToString("N2");
                                            }
                                            else
                                            {
                                                code39.Code = testdata != null ? testdata.ToString() : string.Empty;
                                            }
                                        }
                                        else
                                        {
                                            code39.Code = testdata != null ? testdata.ToString() : string.Empty;
                                        }
                                    }
                                    // The human-readable text, baseline and alignment rules below
                                    // are the same as for Code 128.
                                    code39.StartStopText = false; // it is wrongly implemented in iTextSharp
                                    // Extended mode lets Code 39 carry lower-case letters and
                                    // punctuation as character pairs. Without it, iText rejects
                                    // characters outside the basic set.
                                    code39.Extended = true;
                                    try
                                    {
                                        // An empty Code, from having no rows or no resolved value,
                                        // draws nothing.
                                        if ((code39.Code != null) && (code39.Code != string.Empty))
                                        {
                                            if (vFontSize == 0 || !Convert.ToBoolean(itemdetailslist.barcharvisible))
                                                code39.Font = null;
                                            else
                                            {
                                                code39.Font = iTextSharp.text.pdf.BaseFont.CreateFont("Helvetica", "Cp1252", false);
                                                code39.Size = vFontSize;
                                                if (Convert.ToInt32(itemdetailslist.DataCharView) == 0)
                                                {
                                                    code39.Baseline = Convert.ToSingle(-(Convert.ToInt32(vFontSize) / 4));
                                                }
                                                else
                                                {
                                                    code39.Baseline = Convert.ToSingle(vFontSize);
                                                }
                                                switch (Convert.ToInt32(itemdetailslist.DataCharAlign))
                                                {
                                                    case 0:
                                                        code39.TextAlignment = 0;
                                                        break;
                                                    case 1:
                                                        code39.TextAlignment = 1;
                                                        break;
                                                    case 2:
                                                        code39.TextAlignment = 2;
                                                        break;
                                                    default:
                                                        code39.TextAlignment = 1;
                                                        break;
                                                }
                                            }

                                            code39.X = Convert.ToSingle(itemdetailslist.imgwidth);
                                            iTextSharp.text.Image image128 = code39.CreateImageWithBarcode(content, iTextSharp.text.BaseColor.BLACK, iTextSharp.text.BaseColor.BLACK);
                                            image128.ScaleAbsolute(image128.Width, (float)vImgheight);
                                            if (itemdetailslist.LabelAlign == "1")
                                            {
                                                if (Convert.ToSingle(itemdetailslist.orientation) == 0f)
                                                {
                                                    image128.SetAbsolutePosition((vPageWidth / 2) - (image128.Width / 2), vYposition);
                                                }
                                                else if (Convert.ToSingle(itemdetailslist.orientation) == 90f)
                                                {
                                                    image128.SetAbsolutePosition(vXposition, (vPageHeight / 2) - (image128.Width / 2));
                                                }
                                                else if (Convert.ToSingle(itemdetailslist.orientation) == 180f)
                                                {
                                                    image128.SetAbsolutePosition((vPageWidth / 2) - (image128.Width / 2), vYposition);
                                                }
                                                else if (Convert.ToSingle(itemdetailslist.orientation) == 270f)
                                                {
                                                    image128.SetAbsolutePosition(vXposition, (vPageHeight / 2) - (image128.Width / 2));
                                                }
                                                else
                                                {
                                                    image128.SetAbsolutePosition(vXposition, vYposition);
                                                }
                                            }
                                            else
                                            {
                                                image128.SetAbsolutePosition(vXposition, vYposition);
                                            }
                                            image128.RotationDegrees = (itemdetailslist.orientation != "") ? Convert.ToSingle(itemdetailslist.orientation) : 0;

                                            content.AddImage(image128);

                                        }
                                    }
                                    catch (Exception)
                                    {
                                       
                                    }

                                }
                            }
                            else
                            {
                                // Text elements share one path. The font and colour are fixed per
                                // element before any row is drawn.
                                bool StartNewLine = false;
                                // Both flags start false for each text element and are only ever
                                // switched on inside the row loop.
                                bool isdescription = false;
                                // bodyFontFamily is replaced by the FontType switch below, and
                                // Helvetica remains for any code the switch does not list.
                                string bodyFontFamily = "Helvetica";

                                // A missing FontType or FontColor falls back to "0", which is
                                // Helvetica and black. Unknown codes fall back the same way. All
                                // names are iText's built-in standard fonts.
                                string fontType = itemdetailslist.FontType ?? "0";
                                iTextSharp.text.BaseColor bodyFontColor = iTextSharp.text.BaseColor.BLACK;
                                string fontColor = itemdetailslist.FontColor ?? "0";

                                // Codes are compared as exact strings, so " 1" or "01" fall to the
                                // Helvetica default.
                                switch (fontType)
                                {
                                    case "0":
                                        bodyFontFamily = "Helvetica";
                                        break;
                                    case "1":
                                        bodyFontFamily = "Helvetica-Bold";
                                        break;
                                    case "2":
                                        bodyFontFamily = "Helvetica-BoldOblique";
                                        break;
                                    case "3":
                                        bodyFontFamily = "Helvetica-Oblique";
                                        break;
                                    case "4":
                                        bodyFontFamily = "Courier";
                                        break;
                                    case "5":
                                        bodyFontFamily = "Courier-Bold";
                                        break;
                                    case "6":
                                        bodyFontFamily = "Courier-BoldOblique";
                                        break;
                                    case "7":
                                        bodyFontFamily = "Courier-Oblique";
                                        break;
                                    case "8":
                                        bodyFontFamily = "Times-Roman";
                                        break;
                                    case "9":
                                        bodyFontFamily = "Times-Bold";
                                        break;
                                    case "10":
                                        bodyFontFamily = "Times-BoldItalic";
                                        break;
                                    case "11":
                                        bodyFontFamily = "Times-Italic";
                                        break;
                                    case "12":
                                        bodyFontFamily = "Symbol";
                                        break;
                                    case "13":
                                        bodyFontFamily = "ZapfDingbats";
                                        break;
                                    default:
                                        bodyFontFamily = "Helvetica";
                                        break;
                                }
                                // An unknown colour code draws black.
                                switch (fontColor)
                                {
                                    case "0":
                                        bodyFontColor = iTextSharp.text.BaseColor.BLACK;
                                        break;
                                    case "1":
                                        bodyFontColor = iTextSharp.text.BaseColor.GREEN;
                                        break;
                                    case "2":
                                        bodyFontColor = iTextSharp.text.BaseColor.WHITE;
                                        break;
                                    case "3":
                                        bodyFontColor = iTextSharp.text.BaseColor.MAGENTA;
                                        break;
                                    case "4":
                                        bodyFontColor = iTextSharp.text.BaseColor.PINK;
                                        break;
                                    case "5":
                                        bodyFontColor = iTextSharp.text.BaseColor.GRAY;
                                        break;
                                    case "6":
                                        bodyFontColor = iTextSharp.text.BaseColor.BLUE;
                                        break;
                                    case "7":
                                        bodyFontColor = iTextSharp.text.BaseColor.CYAN;
                                        break;
                                    case "8":
                                        bodyFontColor = iTextSharp.text.BaseColor.DARK_GRAY;
                                        break;
                                    case "9":
                                        bodyFontColor = iTextSharp.text.BaseColor.LIGHT_GRAY;
                                        break;
                                    case "10":
                                        bodyFontColor = iTextSharp.text.BaseColor.ORANGE;
                                        break;
                                    case "11":
                                        bodyFontColor = iTextSharp.text.BaseColor.RED;
                                        break;
                                    case "12":
                                        bodyFontColor = iTextSharp.text.BaseColor.YELLOW;
                                        break;
                                    default:
                                        bodyFontColor = iTextSharp.text.BaseColor.BLACK;
                                        break;
                                }

                                // The fill colour set before BeginText applies to all text drawn
                                // for this element until EndText. Only text drawing happens in
                                // between.
                                content.SetColorFill(bodyFontColor);
                                // One text block spans the whole element across all rows. Font,
                                // size and every ShowTextAligned call must come before the
                                // matching EndText.
                                content.BeginText();
                                // The font size comes straight from the template, and a blank size
                                // draws at 0.
                                content.SetFontAndSize(iTextSharp.text.FontFactory.GetFont(bodyFontFamily).BaseFont, Convert.ToSingle(vFontSize));
                                // This moves the text origin to the element's position, but each
                                // ShowTextAligned call below supplies its own coordinates and
                                // angle, so the drawing never depends on this origin.
                                content.SetTextMatrix(vXposition, vYposition);
                                // Text is drawn inside the row loop at the same coordinates for
                                // every row, so with several rows the values print on top of each
                                // other. The builder is per row, so values do not accumulate as in
                                // the QR path. Shifts to vXposition or vYposition made by the
                                // centred-description paths below stay in effect for the later
                                // rows of this element.
                                for (int introw = 0; introw < objdatasource.Count; introw++)
                                {
                                    string Sourceinput = string.Empty;
                                    // The builder is per row, so joined values never mix rows in
                                    // text elements.
                                    StringBuilder source = new StringBuilder();
                                    if (!string.IsNullOrEmpty(itemdetailslist.delimiter))
                                    {

                                        pLines = new List<string>();

                                        // countonstatic restarts for every row, so the n-th
                                        // Static1 takes the same pair on every row.
                                        int countonstatic = 0;
                                        string delimiter = itemdetailslist.delimiter;
                                        // The split works as in the barcode paths: the delimiter
                                        // becomes "~" and the list is split there.
                                        string separateddata = itemdetailslist.datasource.Replace(itemdetailslist.delimiter, "~");
                                        pLines = separateddata.Split('~').ToList();

                                        foreach (string item in pLines)
                                        {
                                            prop = type.GetProperty(item.ToString().Replace(Environment.NewLine, string.Empty).Trim());
                                            try
                                            {

                                                // Values are resolved only when
                                                // pstrQtyContainerCheck is "1" or "0". For any other
                                                // value nothing is assigned, so testdata keeps what
                                                // the previous element or row left in it, and that
                                                // is what gets appended and drawn.
                                                if (pstrQtyContainerCheck == "1" || pstrQtyContainerCheck == "0")
                                                {
                                                    if (item.ToString().ToLower() == "entryone")
                                                    {
                                                        testdata = !string.IsNullOrWhiteSpace(pstrdecnumber) ? pstrdecnumber : "";

                                                    }
                                                    else if (item.ToString().ToLower() == "entrytwo")
                                                    {
                                                        testdata = !string.IsNullOrWhiteSpace(pstrcarrier) ? pstrcarrier : "";
                                                    }

                                                    else if (item.ToString().ToLower() == "itemincrement")
                                                    {
                                                        // The copy number is stored as an int;
                                                        // Convert.ToString turns it into text for the
                                                        // builder.
                                                        testdata = mm;
                                                    }
                                                    else if (item.ToString().ToLower() == "SalesOrderLineDesc".ToLower() && editDesc != null)
                                                    {
                                                        // The edited description replaces the row's own only
                                                        // when editDesc is not null. Trimming applies only
                                                        // when trimTextValue is set.
                                                        if (itemdetailslist.trimTextValue != null && itemdetailslist.trimTextValue != "")
                                                        {
                                                            // trimSelection is compared exactly. Null or any
                                                            // other value matches neither choice, so the whole
                                                            // description is used.
                                                            string trimbeforeafter = itemdetailslist.trimTextValue;
                                                            // trimTextValue1 is the fallback separator, and null
                                                            // counts as not set.
                                                            string trimbeforeafter1 = itemdetailslist.trimTextValue1 != null ? itemdetailslist.trimTextValue1 : "";
                                                            string trimselection = itemdetailslist.trimSelection;
                                                            string[] stringSeparators = new string[] { trimbeforeafter };
                                                            string[] result;
                                                            // editDesc is a single value for the whole call, so
                                                            // every row and copy shows the same description
                                                            // wherever this field appears.
                                                            result = editDesc.ToString().Split(stringSeparators, StringSplitOptions.None);
                                                            // Split returns every piece, so trimafter yields
                                                            // only the text between the first and second
                                                            // occurrence of the separator, not the whole
                                                            // remainder. "A-B-C" split on "-" gives A, B and C,
                                                            // and trimafter yields "B". trimbefore yields the
                                                            // text before the first occurrence. Any other
                                                            // trimSelection keeps the whole description. The
                                                            // selection values must match "trimafter" and
                                                            // "trimbefore" exactly, including case.
                                                            if (result.Count() > 1)
                                                            {
                                                                if (trimselection == "trimafter")
                                                                {
                                                                    testdata = result[1].ToString();
                                                                }
                                                                else if (trimselection == "trimbefore")
                                                                {
                                                                    testdata = result[0].ToString();
                                                                }
                                                                else
                                                                {
                                                                    testdata = editDesc.ToString();
                                                                }
                                                            }
                                                            else if (trimbeforeafter1 != "")
                                                            {
                                                                // The second separator is tried only when the first
                                                                // one does not occur in the description at all. When
                                                                // neither occurs, the full description is used.
                                                                string[] stringSeparators1 = new string[] { trimbeforeafter1 };
                                                                string[] result1;
                                                                result1 = editDesc.ToString().Split(stringSeparators1, StringSplitOptions.None);
                                                                if (result1.Count() > 1)
                                                                {
                                                                    if (trimselection == "trimafter")
                                                                    {
                                                                        testdata = result1[1].ToString();
                                                                    }
                                                                    else if (trimselection == "trimbefore")
                                                                    {
                                                                        testdata = result1[0].ToString();
                                                                    }
                                                                    else
                                                                    {
                                                                        testdata = editDesc.ToString();
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    testdata = editDesc.ToString();
                                                                }
                                                            }
                                                            else
                                                            {
                                                                testdata = editDesc.ToString();
                                                            }
                                                        }
                                                        else
                                                        {
                                                            testdata = editDesc.ToString();
                                                        }
                                                    }
                                                    else if (item.ToString().ToLower() == "PrintLblQty".ToLower())
                                                    {
                                                        // PrintLblQty prints the total number of copies in
                                                        // this job.
                                                        testdata = Convert.ToInt32(SalesOrderQuantity);
                                                    }
                                                    else if (item.ToString().ToLower() == "barcodevalue")
                                                    {
                                                        testdata = pstrbarcodevalue;
                                                    }
                                                    else if (item.ToString().ToLower() == "static")
                                                    {
                                                        testdata = itemdetailslist.testdata.ToString();
                                                    }
                                                    else if (item.ToString().ToLower() == "Static1".ToLower())
                                                    {
                                                        string separateddataforstatic1 = itemdetailslist.datasourcetext.Replace(itemdetailslist.delimiter, "~");
                                                        List<string> pLinesforstaticKeys1 = separateddataforstatic1.Split('~').ToList();
                                                        int count1static1 = 0;
                                                        foreach (string itemforstatic1 in pLinesforstaticKeys1)
                                                        {
                                                            string[] arrForStatic1 = itemforstatic1.Split('∬');
                                                            if (arrForStatic1.Length > 1)
                                                            {
                                                                if (count1static1 == countonstatic)
                                                                {
                                                                    testdata = arrForStatic1[1];
                                                                    countonstatic++;
                                                                    break;
                                                                }
                                                                else
                                                                {
                                                                    count1static1++;
                                                                }
                                                            }
                                                        }
                                                    }
                                                    else if (item.ToString().ToLower() == "TimeStamp".ToLower())
                                                    {
                                                        DateTime dt = DateTime.Now;
                                                        testdata = dt.ToString(ModGlobal.TimeStamp);
                                                    }
                                                    else if (item.ToString().ToLower() == "DateStamp".ToLower())
                                                    {
                                                        DateTime dt = DateTime.Now;
                                                        dt = dt.AddDays((double)ModGlobal.DateShift);
                                                        testdata = dt.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                    }
                                                    else
                                                    {
                                                        // The delimited text list has no salesprice
                                                        // formatting and no sub-item swap, so those names
                                                        // are read from the row as they are.
                                                        testdata = prop.GetValue(objdatasource[introw]);
                                                    }
                                                }
                                            }
                                            catch (Exception)
                                            {
                                                testdata = string.Empty;
                                                try
                                                {
                                                    var str = string.Empty;
                                                    // The fallback order matches the barcode paths: the
                                                    // item's own name first, then the whole datasource
                                                    // string.
                                                    if (lobjDataExtension.ContainsKey(item.Trim().ToUpper()))
                                                    {
                                                        lobjDataExtension.TryGetValue(item.Trim().ToUpper(), out str);
                                                        testdata = str;
                                                    }
                                                    else if (lobjDataExtension.ContainsKey(itemdetailslist.datasource.Trim().ToUpper()))
                                                    {
                                                        lobjDataExtension.TryGetValue(itemdetailslist.datasource.Trim().ToUpper(), out str);
                                                        testdata = str;
                                                    }
                                                    else
                                                    {
                                                        testdata = string.Empty;
                                                    }
                                                }
                                                catch (Exception)
                                                {
                                                    testdata = string.Empty;

                                                }
                                            }
                                            if (!string.IsNullOrEmpty(Convert.ToString(testdata)))
                                            {
                                                // Values joined for text keep their raw form, so an
                                                // int copy number is appended as its digits.
                                                source.Append(testdata);
                                                source.Append(delimiter);
                                            }
                                        }
                                        if (source.Length != 0)
                                        {
                                            testdata = source.ToString().Remove(source.Length - itemdetailslist.delimiter.Length, itemdetailslist.delimiter.Length);

                                            testdata = testdata.ToString().Replace("∬∬", "");
                                            testdata = testdata.ToString().Replace("--", " ");
                                        }
                                    }
                                    else
                                    {
                                        // As for barcodes, a single text field is named by
                                        // datasourcetext, and Static1 is not recognised without a
                                        // delimiter.
                                        prop = type.GetProperty(itemdetailslist.datasourcetext.ToString().Replace(Environment.NewLine, string.Empty).Trim());
                                        try
                                        {
                                            // Same gate as the delimiter path. Any value other
                                            // than "1" or "0" leaves testdata holding the previous
                                            // element's or row's value.
                                            if (pstrQtyContainerCheck == "1" || pstrQtyContainerCheck == "0")
                                            {
                                                if (itemdetailslist.datasourcetext.ToString().ToLower() == "entryone")
                                                {
                                                    testdata = !string.IsNullOrWhiteSpace(pstrdecnumber) ? pstrdecnumber : "";
                                                }
                                                else if (itemdetailslist.datasourcetext.ToString().ToLower() == "entrytwo")
                                                {
                                                    testdata = !string.IsNullOrWhiteSpace(pstrcarrier) ? pstrcarrier : "";
                                                }
                                                else if (itemdetailslist.datasourcetext.ToString().ToLower() == "itemincrement")
                                                {
                                                    testdata = mm;
                                                }
                                                else if (itemdetailslist.datasourcetext.ToString().ToLower() == "SalesOrderLineDesc".ToLower() && editDesc != null)
                                                {
                                                    if (itemdetailslist.trimTextValue != null && itemdetailslist.trimTextValue != "")
                                                    {
                                                        string trimbeforeafter = itemdetailslist.trimTextValue;
                                                        string trimbeforeafter1 = itemdetailslist.trimTextValue1 != null ? itemdetailslist.trimTextValue1 : "";
                                                        string trimselection = itemdetailslist.trimSelection;
                                                        string[] stringSeparators = new string[] { trimbeforeafter };
                                                        string[] result;
                                                        // Same trimming rules as in the delimiter path:
                                                        // "A-B-C" with separator "-" and trimafter yields
                                                        // "B", and trimbefore yields "A". The second
                                                        // separator is tried only when the first is absent.
                                                        result = editDesc.ToString().Split(stringSeparators, StringSplitOptions.None);
                                                        if (result.Count() > 1)
                                                        {
                                                            if (trimselection == "trimafter")
                                                            {
                                                                testdata = result[1].ToString();
                                                            }
                                                            else if (trimselection == "trimbefore")
                                                            {
                                                                testdata = result[0];
                                                            }
                                                            else
                                                            {
                                                                testdata = editDesc.ToString();
                                                            }
                                                        }
                                                        else if (trimbeforeafter1 != "")
                                                        {
                                                            string[] stringSeparators1 = new string[] { trimbeforeafter1 };
                                                            string[] result1;
                                                            result1 = editDesc.ToString().Split(stringSeparators1, StringSplitOptions.None);
                                                            if (result1.Count() > 1)
                                                            {
                                                                if (trimselection == "trimafter")
                                                                {
                                                                    testdata = result1[1].ToString();
                                                                }
                                                                else if (trimselection == "trimbefore")
                                                                {
                                                                    testdata = result1[0].ToString();
                                                                }
                                                                else
                                                                {
                                                                    testdata = editDesc.ToString();
                                                                }
                                                            }
                                                            else
                                                            {
                                                                testdata = editDesc.ToString();
                                                            }
                                                        }
                                                        else
                                                        {
                                                            testdata = editDesc.ToString();
                                                        }
                                                    }
                                                    else
                                                    {
                                                        testdata = editDesc.ToString();
                                                    }
                                                }
                                                else if (itemdetailslist.datasourcetext.ToString().ToLower() == "PrintLblQty".ToLower())
                                                {
                                                    testdata = Convert.ToInt32(SalesOrderQuantity);
                                                }
                                                else if (itemdetailslist.datasourcetext.ToString().ToLower() == "barcodevalue")
                                                {
                                                    testdata = pstrbarcodevalue;
                                                }
                                                else if (itemdetailslist.datasourcetext.ToString().ToLower() == "static")
                                                {
                                                    testdata = itemdetailslist.testdata.ToString();
                                                }
                                                else if (itemdetailslist.datasourcetext.ToString().ToLower() == "TimeStamp".ToLower())
                                                {
                                                    DateTime dt = DateTime.Now;
                                                    testdata = dt.ToString(ModGlobal.TimeStamp);
                                                }
                                                else if (itemdetailslist.datasourcetext.ToString().ToLower() == "DateStamp".ToLower())
                                                {
                                                    DateTime dt = DateTime.Now;
                                                    dt = dt.AddDays((double)ModGlobal.DateShift);
                                                    testdata = dt.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                }
                                                else if (itemdetailslist.datasourcetext.ToLower() == "salesprice")
                                                {
                                                    // Only the non-delimited text path formats
                                                    // salesprice with N2. In a delimited list the price
                                                    // is printed as the raw property value.
                                                    testdata = prop.GetValue(objdatasource[introw]);
                                                    bool b_value = double.TryParse(testdata.ToString(), out double num2Double);
                                                    if (b_value)
                                                    {
                                                        testdata = Convert.ToDouble(testdata.ToString()).ToString("N2");
                                                    }
                                                    else
                                                    {
                                                        testdata = testdata.ToString();
                                                    }
                                                }
                                                else
                                                {
                                                    testdata = prop.GetValue(objdatasource[introw]);
                                                }
                                            }
                                        }
                                        catch (Exception)
                                        {
                                            // The fallback for a single text field tries
                                            // datasourcetext first, then datasource, as in the
                                            // barcode paths.
                                            testdata = string.Empty;
                                            try
                                            {
                                                var str = string.Empty;
                                                if (lobjDataExtension.ContainsKey(itemdetailslist.datasourcetext.Trim().ToUpper()))
                                                {
                                                    lobjDataExtension.TryGetValue(itemdetailslist.datasourcetext.Trim().ToUpper(), out str);
                                                    testdata = str;
                                                }
                                                else if (lobjDataExtension.ContainsKey(itemdetailslist.datasource.Trim().ToUpper()))
                                                {
                                                    lobjDataExtension.TryGetValue(itemdetailslist.datasource.Trim().ToUpper(), out str);
                                                    testdata = str;
                                                }
                                                else
                                                {
                                                    testdata = string.Empty;
                                                }
                                            }
                                            catch (Exception)
                                            {
                                                testdata = string.Empty;

                                            }
                                        }
                                    }

                                    // "desc" anywhere in either name, in any case, marks the
                                    // element as a description, as in SalesOrderLineDesc. Once
                                    // set, it stays true for the later rows of this element. A
                                    // null datasource throws and ends the job.
                                    if ((itemdetailslist.datasource.ToString().ToLower().Contains("desc")) || (itemdetailslist.datasourcetext.ToString().ToLower().Contains("desc")))
                                    {
                                        isdescription = true;
                                    }

                                    //for new line functionality condition
                                    if (objQBc.GetLabelConfigSettings("LineBreakEnable").ToString() == "1")
                                    {
                                        // The LineBreakEnable setting is read on every row.
                                        // Together with a description field, it routes values
                                        // containing newlines to the newline branch below.
                                        StartNewLine = true;
                                    }
                                    // Blank rather than null, so the ToString calls below do not
                                    // throw.
                                    if (testdata == null)
                                    {
                                        testdata = "";
                                    }


                                    // Convert.ToInt32 turns a null wordwrap into 0, but a blank or
                                    // decimal wordwrap throws and ends the job. Branches are tried
                                    // in this order: wrap width, description with newlines,
                                    // rotated text, linebreak string, then a single plain line.
                                    if (Convert.ToInt32(itemdetailslist.wordwrap) > 0 && testdata != null)
                                    {
                                        // The wrapped text is split only on "\r\n", so a bare "\n"
                                        // stays inside one line.
                                        filepath = WordWrap(testdata.ToString(), Convert.ToInt32(itemdetailslist.wordwrap), vFontSize);
                                        string sampletestdata = string.Empty;
                                        // The template's sample text, not the live value, is
                                        // wrapped and measured for centring. A live value of a
                                        // different length therefore sits off centre by half the
                                        // difference in width.
                                        sampletestdata = WordWrap(itemdetailslist.testdata.ToString(), Convert.ToInt32(itemdetailslist.wordwrap), vFontSize);
                                        // Every angle test below parses orientation with ToSingle.
                                        // A blank orientation throws and ends the job, while a
                                        // null one reads as 0 and uses the 0/360 block.
                                        String[] lines = filepath.Split(new[] { "\r\n" }, StringSplitOptions.None);

                                        // Only 30, 60, 90, 180, 270, 45, 0 and 360 degrees are
                                        // handled. Any other angle draws nothing in this branch.
                                        if (Convert.ToSingle(itemdetailslist.orientation) == 30f)
                                        {
                                            // The 30-degree steps start from the element's own
                                            // position, so the first line is drawn exactly at x
                                            // and y.
                                            decreaseheight = 0f;
                                            decreasewidth = 0f;
                                            // Each wrapped line steps 5 right and 8 down, so the
                                            // third line sits at x + 10, y - 16. Blank lines are
                                            // not drawn but still advance the step.
                                            foreach (var filevar in lines)
                                            {
                                                if (!string.IsNullOrWhiteSpace(filevar))
                                                {
                                                    // A textAlign of 3 is this code's page-centre
                                                    // setting, not an iText alignment, so it maps to
                                                    // left. 0, 1 and 2 go to iText as left, centre and
                                                    // right. A blank textAlign also means left.
                                                    content.ShowTextAligned(!string.IsNullOrWhiteSpace(itemdetailslist.textAlign) ? Convert.ToInt16(itemdetailslist.textAlign) != 3 ? Convert.ToInt16(itemdetailslist.textAlign) : iTextSharp.text.pdf.PdfContentByte.ALIGN_LEFT : iTextSharp.text.pdf.PdfContentByte.ALIGN_LEFT, filevar, vXposition + decreasewidth, vYposition - decreaseheight, (itemdetailslist.orientation != "") ? Convert.ToSingle(itemdetailslist.orientation) : 0);
                                                }
                                                // Both offsets grow after each line: the x offset
                                                // moves the next line to the right and the y offset
                                                // moves it down.
                                                decreasewidth = decreasewidth + 5; //width decrease 
                                                decreaseheight = decreaseheight + 8; //Height decrease
                                            }
                                        }
                                        else if (Convert.ToSingle(itemdetailslist.orientation) == 60f)
                                        {
                                            decreaseheight = 0f;
                                            decreasewidth = 0f;
                                            // At 60 degrees each line steps 8 right and 6 down, so
                                            // the third line sits at x + 16, y - 12.
                                            foreach (var filevar in lines)
                                            {
                                                if (!string.IsNullOrWhiteSpace(filevar))
                                                {
                                                    content.ShowTextAligned(!string.IsNullOrWhiteSpace(itemdetailslist.textAlign) ? Convert.ToInt16(itemdetailslist.textAlign) != 3 ? Convert.ToInt16(itemdetailslist.textAlign) : iTextSharp.text.pdf.PdfContentByte.ALIGN_LEFT : iTextSharp.text.pdf.PdfContentByte.ALIGN_LEFT, filevar, vXposition + decreasewidth, vYposition - decreaseheight, (itemdetailslist.orientation != "") ? Convert.ToSingle(itemdetailslist.orientation) : 0);
                                                }
                                                // At 60 degrees the x step is larger than the y
                                                // step, the reverse of the 30-degree block.
                                                decreasewidth = decreasewidth + 8; //width decrease 
                                                decreaseheight = decreaseheight + 6; //Height decrease
                                            }
                                        }
                                        else if (Convert.ToSingle(itemdetailslist.orientation) == 90f)
                                        {
                                            // At 90 degrees lines stack rightward by the font
                                            // size, starting one font size right of x. Font size
                                            // 10 puts the lines at x + 10, x + 20 and x + 30.
                                            // Convert.ToInt16 needs a whole-number font size, and
                                            // "10.5" throws and ends the job.
                                            decreasewidth = Convert.ToInt16(itemdetailslist.fontsize);
                                            decreaseheight = 0f;
                                            if (!string.IsNullOrWhiteSpace(itemdetailslist.textAlign))
                                            {
                                                // At 90 degrees, textAlign 3 centres each line on
                                                // the page's vertical middle, with each line one
                                                // font size further right.
                                                if (Convert.ToInt16(itemdetailslist.textAlign) == 3) //for center
                                                {
                                                    foreach (var filevar in lines)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(filevar))
                                                        {
                                                            // Text rotated 90 degrees runs up the page, so page
                                                            // centring uses half the page height.
                                                            content.ShowTextAligned(iTextSharp.text.pdf.PdfContentByte.ALIGN_CENTER, filevar, vXposition + decreasewidth, vPageHeight / 2, 90);
                                                        }
                                                        // The step uses ToInt32 of fontsize while the start
                                                        // used ToInt16, and both need whole-number text.
                                                        decreasewidth = decreasewidth + Convert.ToInt32(itemdetailslist.fontsize);
                                                        decreaseheight = decreaseheight + 0;
                                                    }
                                                }
                                                else if (!string.IsNullOrWhiteSpace(itemdetailslist.LabelAlign) && Convert.ToInt16(itemdetailslist.LabelAlign) == 1) //for center for barcode
                                                {
                                                    // A throwaway form supplies a screen Graphics so the
                                                    // sample text can be measured with GDI Arial Bold at
                                                    // the element's font size. Half the measured width
                                                    // is the offset from the centre. With a page height
                                                    // of 576 and a measured width of 120, the text
                                                    // starts at 288 - 60 = 228 and runs upward across
                                                    // the middle.
                                                    Form TempForm = new Form();
                                                    Graphics TempFormgraph = TempForm.CreateGraphics();
                                                    System.Drawing.Font TempFormfont = new System.Drawing.Font("Arial", vFontSize, System.Drawing.FontStyle.Bold);
                                                    // ToSize truncates the fractional part of the
                                                    // measured width, so the offset can be up to half a
                                                    // unit short.
                                                    System.Drawing.Size stringSize = TempFormgraph.MeasureString(sampletestdata.ToString(), TempFormfont).ToSize();
                                                    // The measuring font, graphics and form are released
                                                    // right after the measurement, and the form is never
                                                    // shown.
                                                    TempFormfont.Dispose();
                                                    TempFormgraph.Dispose();
                                                    TempForm.Dispose();
                                                    float width = (stringSize.Width) / 2;
                                                    width = (vPageHeight / 2) - width;
                                                    foreach (var filevar in lines)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(filevar))
                                                        {
                                                            // Each left-aligned line starts at the same computed
                                                            // height and moves right by one font size.
                                                            content.ShowTextAligned(iTextSharp.text.pdf.PdfContentByte.ALIGN_LEFT, filevar, vXposition + decreasewidth, width, 90);
                                                        }
                                                        decreasewidth = decreasewidth + Convert.ToInt32(itemdetailslist.fontsize);
                                                        decreaseheight = decreaseheight + 0;
                                                    }
                                                }
                                            }
                                            // LabelAlign 0 with textAlign 1 centres the text on
                                            // the element's own position. The centre point is y
                                            // plus half the sample width, so y = 100 and a
                                            // measured width of 120 give a centre of 160, with the
                                            // text spanning 100 to 220.
                                            if (!string.IsNullOrWhiteSpace(itemdetailslist.textAlign) && !string.IsNullOrWhiteSpace(itemdetailslist.LabelAlign) && Convert.ToInt16(itemdetailslist.LabelAlign) == 0 && Convert.ToInt16(itemdetailslist.textAlign) == 1)
                                            {
                                                // For textAlign 1, LabelAlign 1 was handled above
                                                // and LabelAlign 0 is handled here. With LabelAlign
                                                // blank or any other number, none of the three
                                                // placements in this angle block draws the lines.
                                                Form TempForm = new Form();
                                                Graphics TempFormgraph = TempForm.CreateGraphics();
                                                System.Drawing.Font TempFormfont = new System.Drawing.Font("Arial", vFontSize, System.Drawing.FontStyle.Bold);
                                                System.Drawing.Size stringSize = TempFormgraph.MeasureString(sampletestdata.ToString(), TempFormfont).ToSize();
                                                TempFormfont.Dispose();
                                                TempFormgraph.Dispose();
                                                TempForm.Dispose();
                                                float width = (stringSize.Width) / 2;
                                                width = vYposition + width;
                                                foreach (var filevar in lines)
                                                {
                                                    if (!string.IsNullOrWhiteSpace(filevar))
                                                    {
                                                        content.ShowTextAligned(iTextSharp.text.pdf.PdfContentByte.ALIGN_CENTER, filevar, vXposition + decreasewidth, width, 90);
                                                    }
                                                    decreasewidth = decreasewidth + Convert.ToInt32(itemdetailslist.fontsize);
                                                    decreaseheight = decreaseheight + 0;
                                                }
                                            }
                                            // This covers the remaining cases: textAlign 0, 2, null
                                            // or blank, with LabelAlign other than 1, and a blank
                                            // textAlign with any LabelAlign. A null or blank
                                            // LabelAlign reads as 0.
                                            if (string.IsNullOrWhiteSpace(itemdetailslist.textAlign) || (Convert.ToInt16(itemdetailslist.textAlign) != 3 && (string.IsNullOrWhiteSpace(itemdetailslist.LabelAlign) || Convert.ToInt16(itemdetailslist.LabelAlign) != 1) && Convert.ToInt16(itemdetailslist.textAlign) != 1))
                                            {
                                                // decreaseheight stays 0 at 90 degrees, so adding it
                                                // to y changes nothing, and each line only moves
                                                // right by the font size.
                                                foreach (var filevar in lines)
                                                {
                                                    if (!string.IsNullOrWhiteSpace(filevar))
                                                    {
                                                        content.ShowTextAligned(!string.IsNullOrWhiteSpace(itemdetailslist.textAlign) ? Convert.ToInt16(itemdetailslist.textAlign) != 3 ? Convert.ToInt16(itemdetailslist.textAlign) : iTextSharp.text.pdf.PdfContentByte.ALIGN_LEFT : iTextSharp.text.pdf.PdfContentByte.ALIGN_LEFT, filevar, vXposition + decreasewidth, vYposition + decreaseheight, (itemdetailslist.orientation != "") ? Convert.ToSingle(itemdetailslist.orientation) : 0);
                                                    }
                                                    decreasewidth = decreasewidth + Convert.ToInt32(itemdetailslist.fontsize);
                                                    decreaseheight = decreaseheight + 0;
                                                }
                                            }



                                        }
                                        else if (Convert.ToSingle(itemdetailslist.orientation) == 180f)
                                        {
                                            // At 180 degrees lines step downward by the font size,
                                            // starting 2 units left of x.
                                            decreasewidth = -2;
                                            decreaseheight = 0f;
                                            if (!string.IsNullOrWhiteSpace(itemdetailslist.textAlign))
                                            {
                                                // At 180 degrees, textAlign 3 centres each line on
                                                // the page's horizontal middle, stepping one font
                                                // size down the page per line.
                                                if (Convert.ToInt16(itemdetailslist.textAlign) == 3) //for center
                                                {
                                                    foreach (var filevar in lines)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(filevar))
                                                        {
                                                            // Centred on the page's horizontal middle.
                                                            content.ShowTextAligned(iTextSharp.text.pdf.PdfContentByte.ALIGN_CENTER, filevar, vPageWidth / 2, vYposition - decreaseheight, 180);
                                                        }
                                                        decreasewidth = decreasewidth + 0;
                                                        decreaseheight = decreaseheight + Convert.ToInt32(itemdetailslist.fontsize);
                                                    }
                                                }
                                                else if (!string.IsNullOrWhiteSpace(itemdetailslist.LabelAlign) && Convert.ToInt16(itemdetailslist.LabelAlign) == 1) //for center for barcode
                                                {
                                                    Form TempForm = new Form();
                                                    Graphics TempFormgraph = TempForm.CreateGraphics();
                                                    System.Drawing.Font TempFormfont = new System.Drawing.Font("Arial", vFontSize, System.Drawing.FontStyle.Bold);
                                                    System.Drawing.Size stringSize = TempFormgraph.MeasureString(sampletestdata.ToString(), TempFormfont).ToSize();
                                                    TempFormfont.Dispose();
                                                    TempFormgraph.Dispose();
                                                    TempForm.Dispose();
                                                    float width = (stringSize.Width) / 2;
                                                    // At 180 degrees, left-aligned text runs leftward
                                                    // from its point. Starting at the page centre plus
                                                    // half the width makes the text straddle the centre:
                                                    // a 384-wide page and a width of 120 give 252 down
                                                    // to 132.
                                                    width = (vPageWidth / 2) + width;
                                                    foreach (var filevar in lines)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(filevar))
                                                        {
                                                            content.ShowTextAligned(iTextSharp.text.pdf.PdfContentByte.ALIGN_LEFT, filevar, width, vYposition - decreaseheight, 180);//for alignment
                                                        }
                                                        decreasewidth = decreasewidth + 0;
                                                        decreaseheight = decreaseheight + Convert.ToInt32(itemdetailslist.fontsize);
                                                    }
                                                }
                                            }
                                            // Reversing puts the last wrapped line at the starting
                                            // y and the first line lowest on the page. When the
                                            // label is turned 180 degrees, the block then reads
                                            // top to bottom. The two centred paths above run
                                            // before this reversal and draw the lines in their
                                            // original order.
                                            Array.Reverse(lines);
                                            // Only LabelAlign 0 with textAlign 1 reaches this
                                            // centring, and it works on the reversed lines.
                                            if (!string.IsNullOrWhiteSpace(itemdetailslist.textAlign) && !string.IsNullOrWhiteSpace(itemdetailslist.LabelAlign) && Convert.ToInt16(itemdetailslist.LabelAlign) == 0 && Convert.ToInt16(itemdetailslist.textAlign) == 1)
                                            {
                                                Form TempForm = new Form();
                                                Graphics TempFormgraph = TempForm.CreateGraphics();
                                                System.Drawing.Font TempFormfont = new System.Drawing.Font("Arial", vFontSize, System.Drawing.FontStyle.Bold);
                                                System.Drawing.Size stringSize = TempFormgraph.MeasureString(sampletestdata.ToString(), TempFormfont).ToSize();
                                                TempFormfont.Dispose();
                                                TempFormgraph.Dispose();
                                                TempForm.Dispose();
                                                float width = (stringSize.Width) / 2;
                                                // Centred at x minus half the sample width.
                                                width = vXposition - width;
                                                foreach (var filevar in lines)
                                                {
                                                    if (!string.IsNullOrWhiteSpace(filevar))
                                                    {
                                                        // Each reversed line is centred on x minus half the
                                                        // sample width, so x = 200 and a measured width of
                                                        // 120 give a centre at 140.
                                                        content.ShowTextAligned(iTextSharp.text.pdf.PdfContentByte.ALIGN_CENTER, filevar, width, vYposition - decreaseheight, 180);
                                                    }
                                                    decreasewidth = decreasewidth + 0;
                                                    decreaseheight = decreaseheight + Convert.ToInt32(itemdetailslist.fontsize);
                                                }
                                            }
                                            // This fallback also works on the reversed lines, so
                                            // the last wrapped line is drawn at the starting y.
                                            if (string.IsNullOrWhiteSpace(itemdetailslist.textAlign) || (Convert.ToInt16(itemdetailslist.textAlign) != 3 && (string.IsNullOrWhiteSpace(itemdetailslist.LabelAlign) || Convert.ToInt16(itemdetailslist.LabelAlign) != 1) && Convert.ToInt16(itemdetailslist.textAlign) != 1))
                                            {
                                                foreach (var filevar in lines)
                                                {
                                                    if (!string.IsNullOrWhiteSpace(filevar))
                                                    {
                                                        // The x offset starts at -2 and never changes here,
                                                        // so every line is drawn at x - 2 while y steps down
                                                        // by the font size.
                                                        content.ShowTextAligned(!string.IsNullOrWhiteSpace(itemdetailslist.textAlign) ? Convert.ToInt16(itemdetailslist.textAlign) != 3 ? Convert.ToInt16(itemdetailslist.textAlign) : iTextSharp.text.pdf.PdfContentByte.ALIGN_LEFT : iTextSharp.text.pdf.PdfContentByte.ALIGN_LEFT, filevar, vXposition + decreasewidth, vYposition - decreaseheight, (itemdetailslist.orientation != "") ? Convert.ToSingle(itemdetailslist.orientation) : 0);
                                                    }
                                                    decreasewidth = decreasewidth + 0;
                                                    decreaseheight = decreaseheight + Convert.ToInt32(itemdetailslist.fontsize);
                                                }
                                            }
                                        }
                                        else if (Convert.ToSingle(itemdetailslist.orientation) == 270f)
                                        {
                                            // At 270 degrees lines stack leftward from x - 18, one
                                            // font size apart.
                                            decreasewidth = 18;
                                            decreaseheight = 0f;
                                            if (!string.IsNullOrWhiteSpace(itemdetailslist.textAlign))
                                            {
                                                if (Convert.ToInt16(itemdetailslist.textAlign) == 3) //for center
                                                {
                                                    foreach (var filevar in lines)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(filevar))
                                                        {
                                                            // At 270 degrees, textAlign 3 centres each line on
                                                            // the page's vertical middle, with lines moving left
                                                            // from x - 18.
                                                            content.ShowTextAligned(iTextSharp.text.pdf.PdfContentByte.ALIGN_CENTER, filevar, vXposition - decreasewidth, vPageHeight / 2, 270);
                                                        }
                                                        decreasewidth = decreasewidth + Convert.ToInt32(itemdetailslist.fontsize);
                                                        decreaseheight = decreaseheight + 0;
                                                    }
                                                }
                                                else if (!string.IsNullOrWhiteSpace(itemdetailslist.LabelAlign) && Convert.ToInt16(itemdetailslist.LabelAlign) == 1) //for center for barcode
                                                {
                                                    Form TempForm = new Form();
                                                    Graphics TempFormgraph = TempForm.CreateGraphics();
                                                    System.Drawing.Font TempFormfont = new System.Drawing.Font("Arial", vFontSize, System.Drawing.FontStyle.Bold);
                                                    System.Drawing.Size stringSize = TempFormgraph.MeasureString(sampletestdata.ToString(), TempFormfont).ToSize();
                                                    TempFormfont.Dispose();
                                                    TempFormgraph.Dispose();
                                                    TempForm.Dispose();
                                                    float width = (stringSize.Width) / 2;
                                                    // Text at 270 degrees runs down the page, so it
                                                    // starts half the width above the middle: 288 + 60 =
                                                    // 348, running down to 228.
                                                    width = (vPageHeight / 2) + width;
                                                    foreach (var filevar in lines)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(filevar))
                                                        {
                                                            content.ShowTextAligned(iTextSharp.text.pdf.PdfContentByte.ALIGN_LEFT, filevar, vXposition - decreasewidth, width, 270);
                                                        }
                                                        decreasewidth = decreasewidth + Convert.ToInt32(itemdetailslist.fontsize);
                                                        decreaseheight = decreaseheight + 0;
                                                    }
                                                }
                                            }
                                            if (!string.IsNullOrWhiteSpace(itemdetailslist.textAlign) && !string.IsNullOrWhiteSpace(itemdetailslist.LabelAlign) && Convert.ToInt16(itemdetailslist.LabelAlign) == 0 && Convert.ToInt16(itemdetailslist.textAlign) == 1)
                                            {
                                                Form TempForm = new Form();
                                                Graphics TempFormgraph = TempForm.CreateGraphics();
                                                System.Drawing.Font TempFormfont = new System.Drawing.Font("Arial", vFontSize, System.Drawing.FontStyle.Bold);
                                                System.Drawing.Size stringSize = TempFormgraph.MeasureString(sampletestdata.ToString(), TempFormfont).ToSize();
                                                TempFormfont.Dispose();
                                                TempFormgraph.Dispose();
                                                TempForm.Dispose();
                                                float width = (stringSize.Width) / 2;
                                                // Centred at y minus half the sample width.
                                                width = vYposition - width;
                                                foreach (var filevar in lines)
                                                {
                                                    if (!string.IsNullOrWhiteSpace(filevar))
                                                    {
                                                        // Each 270-degree line is centred at y minus half
                                                        // the sample width, one font size further left per
                                                        // line.
                                                        content.ShowTextAligned(iTextSharp.text.pdf.PdfContentByte.ALIGN_CENTER, filevar, vXposition - decreasewidth, width, 270);
                                                    }
                                                    decreasewidth = decreasewidth + Convert.ToInt32(itemdetailslist.fontsize);
                                                    decreaseheight = decreaseheight + 0;
                                                }
                                            }
                                            if (string.IsNullOrWhiteSpace(itemdetailslist.textAlign) || (Convert.ToInt16(itemdetailslist.textAlign) != 3 && (string.IsNullOrWhiteSpace(itemdetailslist.LabelAlign) || Convert.ToInt16(itemdetailslist.LabelAlign) != 1) && Convert.ToInt16(itemdetailslist.textAlign) != 1))
                                            {
                                                foreach (var filevar in lines)
                                                {
                                                    if (!string.IsNullOrWhiteSpace(filevar))
                                                    {
                                                        content.ShowTextAligned(!string.IsNullOrWhiteSpace(itemdetailslist.textAlign) ? Convert.ToInt16(itemdetailslist.textAlign) != 3 ? Convert.ToInt16(itemdetailslist.textAlign) : iTextSharp.text.pdf.PdfContentByte.ALIGN_LEFT : iTextSharp.text.pdf.PdfContentByte.ALIGN_LEFT, filevar, vXposition - decreasewidth, vYposition - decreaseheight, (itemdetailslist.orientation != "") ? Convert.ToSingle(itemdetailslist.orientation) : 0);
                                                    }
                                                    decreasewidth = decreasewidth + Convert.ToInt32(itemdetailslist.fontsize);
                                                    decreaseheight = decreaseheight + 0;
                                                }
                                            }
                                        }
                                        else if (Convert.ToSingle(itemdetailslist.orientation) == 45f)
                                        {
                                            decreaseheight = 0f;
                                            decreasewidth = 0f;
                                            // At 45 degrees each line steps 7 right and 7 down, so
                                            // the third line sits at x + 14, y - 14.
                                            foreach (var filevar in lines)
                                            {
                                                if (!string.IsNullOrWhiteSpace(filevar))
                                                {
                                                    content.ShowTextAligned(!string.IsNullOrWhiteSpace(itemdetailslist.textAlign) ? Convert.ToInt16(itemdetailslist.textAlign) != 3 ? Convert.ToInt16(itemdetailslist.textAlign) : iTextSharp.text.pdf.PdfContentByte.ALIGN_LEFT : iTextSharp.text.pdf.PdfContentByte.ALIGN_LEFT, filevar, vXposition + decreasewidth, vYposition - decreaseheight, (itemdetailslist.orientation != "") ? Convert.ToSingle(itemdetailslist.orientation) : 0);
                                                }
                                                decreasewidth = decreasewidth + 7; //width decrease 
                                                decreaseheight = decreaseheight + 7; //Height decrease
                                            }
                                        }
                                        else if (Convert.ToSingle(itemdetailslist.orientation) == 360f || Convert.ToSingle(itemdetailslist.orientation) == 0f)
                                        {
                                            // At 0 and 360 degrees lines step down by the font
                                            // size, so font size 10 gives y, y - 10, y - 20.
                                            decreasewidth = 0f;
                                            decreaseheight = 0f;
                                            if (!string.IsNullOrWhiteSpace(itemdetailslist.textAlign))
                                            {
                                                if (Convert.ToInt16(itemdetailslist.textAlign) == 3) //for center
                                                {
                                                    foreach (var filevar in lines)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(filevar))
                                                        {
                                                            // At 0 degrees, textAlign 3 centres each line on the
                                                            // page's horizontal middle.
                                                            content.ShowTextAligned(iTextSharp.text.pdf.PdfContentByte.ALIGN_CENTER, filevar, vPageWidth / 2, vYposition - decreaseheight, 0f);
                                                        }
                                                        decreasewidth = decreasewidth + 0;
                                                        decreaseheight = decreaseheight + Convert.ToInt32(itemdetailslist.fontsize);
                                                    }
                                                }
                                                else if (!string.IsNullOrWhiteSpace(itemdetailslist.LabelAlign) && Convert.ToInt16(itemdetailslist.LabelAlign) == 1) //for center for barcode
                                                {
                                                    Form TempForm = new Form();
                                                    Graphics TempFormgraph = TempForm.CreateGraphics();
                                                    System.Drawing.Font TempFormfont = new System.Drawing.Font("Arial", vFontSize, System.Drawing.FontStyle.Bold);
                                                    System.Drawing.Size stringSize = TempFormgraph.MeasureString(sampletestdata.ToString(), TempFormfont).ToSize();
                                                    TempFormfont.Dispose();
                                                    TempFormgraph.Dispose();
                                                    TempForm.Dispose();
                                                    float width = (stringSize.Width) / 2;
                                                    // The left edge is the page centre minus half the
                                                    // sample width, so 192 - 60 = 132 on a 384-wide
                                                    // page.
                                                    float newval = vPageWidth / 2 - width;
                                                    foreach (var filevar in lines)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(filevar))
                                                        {
                                                            content.ShowTextAligned(iTextSharp.text.pdf.PdfContentByte.ALIGN_LEFT, filevar, newval, vYposition - decreaseheight, 0f);
                                                        }
                                                        decreasewidth = decreasewidth + 0;
                                                        decreaseheight = decreaseheight + Convert.ToInt32(itemdetailslist.fontsize);
                                                    }
                                                }
                                            }
                                            if (!string.IsNullOrWhiteSpace(itemdetailslist.textAlign) && !string.IsNullOrWhiteSpace(itemdetailslist.LabelAlign) && Convert.ToInt16(itemdetailslist.LabelAlign) == 0 && Convert.ToInt16(itemdetailslist.textAlign) == 1)
                                            {
                                                Form TempForm = new Form();
                                                Graphics TempFormgraph = TempForm.CreateGraphics();
                                                System.Drawing.Font TempFormfont = new System.Drawing.Font("Arial", vFontSize, System.Drawing.FontStyle.Bold);
                                                System.Drawing.Size stringSize = TempFormgraph.MeasureString(sampletestdata.ToString(), TempFormfont).ToSize();
                                                TempFormfont.Dispose();
                                                TempFormgraph.Dispose();
                                                TempForm.Dispose();
                                                float width = (stringSize.Width) / 2;
                                                // The centre is placed at x plus half the sample
                                                // width, so vXposition acts as the left edge of the
                                                // sample text. x = 48 and a width of 120 give a
                                                // centre of 108, with the text spanning 48 to 168.
                                                float newval = vXposition + width;
                                                foreach (var filevar in lines)
                                                {
                                                    if (!string.IsNullOrWhiteSpace(filevar))
                                                    {
                                                        // textAlign is 1 in this block, so the nested test
                                                        // passes 1, which iText reads as centre, and each
                                                        // line is centred on newval.
                                                        content.ShowTextAligned(!string.IsNullOrWhiteSpace(itemdetailslist.textAlign) ? Convert.ToInt16(itemdetailslist.textAlign) != 3 ? Convert.ToInt16(itemdetailslist.textAlign) : iTextSharp.text.pdf.PdfContentByte.ALIGN_LEFT : iTextSharp.text.pdf.PdfContentByte.ALIGN_LEFT, filevar, newval, vYposition - decreaseheight, 0f);
                                                    }
                                                    decreasewidth = decreasewidth + 0;
                                                    decreaseheight = decreaseheight + Convert.ToInt32(itemdetailslist.fontsize);
                                                }
                                            }
                                            // Lines step down by the font size from the element's
                                            // position with no x shift, and the orientation, 0 or
                                            // 360, is passed to iText.
                                            if (string.IsNullOrWhiteSpace(itemdetailslist.textAlign) || (Convert.ToInt16(itemdetailslist.textAlign) != 3 && (string.IsNullOrWhiteSpace(itemdetailslist.LabelAlign) || Convert.ToInt16(itemdetailslist.LabelAlign) != 1) && Convert.ToInt16(itemdetailslist.textAlign) != 1))
                                            {
                                                foreach (var filevar in lines)
                                                {
                                                    if (!string.IsNullOrWhiteSpace(filevar))
                                                    {
                                                        content.ShowTextAligned(!string.IsNullOrWhiteSpace(itemdetailslist.textAlign) ? Convert.ToInt16(itemdetailslist.textAlign) != 3 ? Convert.ToInt16(itemdetailslist.textAlign) : iTextSharp.text.pdf.PdfContentByte.ALIGN_LEFT : iTextSharp.text.pdf.PdfContentByte.ALIGN_LEFT, filevar, vXposition + decreasewidth, vYposition - decreaseheight, (itemdetailslist.orientation != "") ? Convert.ToSingle(itemdetailslist.orientation) : 0);
                                                    }
                                                    decreasewidth = decreasewidth + 0;
                                                    decreaseheight = decreaseheight + Convert.ToInt32(itemdetailslist.fontsize);
                                                }
                                            }
                                        }
                                    }

                                    else if ((isdescription == true) && (StartNewLine != false) && (testdata != null && testdata.ToString().Contains("\n")))
                                    {
                                        // Reached only when wordwrap is 0, the field name contains
                                        // "desc", LineBreakEnable is "1" and the value holds a
                                        // newline. The value is split at its own newlines instead
                                        // of being wrapped.
                                        filepath = LineBreakByChar(Convert.ToString(testdata), "\n", vFontSize);

                                        // LineBreakByChar's result is split on "\r\n", the same
                                        // separator the wrapped branch uses.
                                        string[] linesDesc = filepath.Split(new[] { "\r\n" }, StringSplitOptions.None);
                                        // The description branch has no textAlign 3 page centring
                                        // and no LabelAlign centring. Only textAlign 1 changes the
                                        // position, through the frmgetsize measurement.
                                        if (Convert.ToSingle(itemdetailslist.orientation) == 30f)
                                        {
                                            decreaseheight = 0f;
                                            decreasewidth = 0f;
                                            foreach (var filevar in linesDesc)
                                            {
                                                if (!string.IsNullOrWhiteSpace(filevar))
                                                {
                                                    content.ShowTextAligned(!string.IsNullOrWhiteSpace(itemdetailslist.textAlign) ? Convert.ToInt16(itemdetailslist.textAlign) != 3 ? Convert.ToInt16(itemdetailslist.textAlign) : iTextSharp.text.pdf.PdfContentByte.ALIGN_LEFT : iTextSharp.text.pdf.PdfContentByte.ALIGN_LEFT, filevar, vXposition + decreasewidth, vYposition - decreaseheight, (itemdetailslist.orientation != "") ? Convert.ToSingle(itemdetailslist.orientation) : 0);
                                                }
                                                decreasewidth = decreasewidth + 5; //width decrease 
                                                decreaseheight = decreaseheight + 8; //Height decrease
                                            }
                                        }
                                        else if (Convert.ToSingle(itemdetailslist.orientation) == 60f)
                                        {
                                            decreaseheight = 0f;
                                            decreasewidth = 0f;
                                            foreach (var filevar in linesDesc)
                                            {
                                                if (!string.IsNullOrWhiteSpace(filevar))
                                                {
                                                    content.ShowTextAligned(!string.IsNullOrWhiteSpace(itemdetailslist.textAlign) ? Convert.ToInt16(itemdetailslist.textAlign) != 3 ? Convert.ToInt16(itemdetailslist.textAlign) : iTextSharp.text.pdf.PdfContentByte.ALIGN_LEFT : iTextSharp.text.pdf.PdfContentByte.ALIGN_LEFT, filevar, vXposition + decreasewidth, vYposition - decreaseheight, (itemdetailslist.orientation != "") ? Convert.ToSingle(itemdetailslist.orientation) : 0);
                                                }
                                                decreasewidth = decreasewidth + 8; //width decrease 
                                                decreaseheight = decreaseheight + 6; //Height decrease
                                            }
                                        }
                                        else if (Convert.ToSingle(itemdetailslist.orientation) == 90f)
                                        {
                                            decreasewidth = Convert.ToInt16(itemdetailslist.fontsize);
                                            decreaseheight = 0f;
                                            // Only textAlign 1 triggers the size-based shift.
                                            // Other values draw straight from the element's
                                            // position.
                                            if (!string.IsNullOrWhiteSpace(itemdetailslist.textAlign) && Convert.ToInt16(itemdetailslist.textAlign) == 1) //for center for desc
                                            {
                                                // frmgetsize receives the broken text and the font
                                                // size as text. valH is read after Show and Hide,
                                                // and the form is then closed.
                                                frmgetsize sizeForm = new frmgetsize(filepath, itemdetailslist.fontsize);
                                                sizeForm.Show();
                                                sizeForm.Hide();
                                                string wide = sizeForm.valH;
                                                // valH must be a whole-number string, otherwise
                                                // Convert.ToInt16 throws and ends the job. A valH of
                                                // 80 moves y up by 20. The new y stays in effect for
                                                // the later rows of this element.
                                                vYposition = vYposition + (Convert.ToInt16(wide) / 4f);
                                                sizeForm.Close();
                                                decreaseheight = 0f;
                                            }
                                            foreach (var filevar in linesDesc)
                                            {
                                                if (!string.IsNullOrWhiteSpace(filevar))
                                                {
                                                    content.ShowTextAligned(!string.IsNullOrWhiteSpace(itemdetailslist.textAlign) ? Convert.ToInt16(itemdetailslist.textAlign) != 3 ? Convert.ToInt16(itemdetailslist.textAlign) : iTextSharp.text.pdf.PdfContentByte.ALIGN_LEFT : iTextSharp.text.pdf.PdfContentByte.ALIGN_LEFT, filevar, vXposition + decreasewidth, vYposition - decreaseheight, (itemdetailslist.orientation != "") ? Convert.ToSingle(itemdetailslist.orientation) : 0);
                                                }
                                                decreasewidth = decreasewidth + Convert.ToInt32(itemdetailslist.fontsize);
                                                decreaseheight = decreaseheight + 0;
                                            }
                                        }
                                        else if (Convert.ToSingle(itemdetailslist.orientation) == 180f)
                                        {
                                            decreasewidth = -2;
                                            decreaseheight = 0f;
                                            if (!string.IsNullOrWhiteSpace(itemdetailslist.textAlign) && Convert.ToInt16(itemdetailslist.textAlign) == 1) //for center for desc
                                            {
                                                frmgetsize sizeForm = new frmgetsize(filepath, itemdetailslist.fontsize);
                                                sizeForm.Show();
                                                sizeForm.Hide();
                                                string wide = sizeForm.valW;
                                                // x moves left by a quarter of valH, so 80 gives 20.
                                                // The change carries over to the later rows of this
                                                // element.
                                                vXposition = vXposition - ((Convert.ToInt16(sizeForm.valH)) / 4f);
                                                sizeForm.Close();
                                                decreaseheight = 0f;
                                            }
                                            // Lines are reversed before drawing so the first line
                                            // sits lowest on the page and reads first when the
                                            // label is turned 180 degrees.
                                            Array.Reverse(linesDesc);
                                            foreach (var filevar in linesDesc)
                                            {
                                                if (!string.IsNullOrWhiteSpace(filevar))
                                                {
                                                    content.ShowTextAligned(!string.IsNullOrWhiteSpace(itemdetailslist.textAlign) ? Convert.ToInt16(itemdetailslist.textAlign) != 3 ? Convert.ToInt16(itemdetailslist.textAlign) : iTextSharp.text.pdf.PdfContentByte.ALIGN_LEFT : iTextSharp.text.pdf.PdfContentByte.ALIGN_LEFT, filevar, vXposition + decreasewidth, vYposition - decreaseheight, (itemdetailslist.orientation != "") ? Convert.ToSingle(itemdetailslist.orientation) : 0);
                                                }
                                                decreasewidth = decreasewidth + 0;
                                                decreaseheight = decreaseheight + Convert.ToInt32(itemdetailslist.fontsize);
                                            }
                                        }
                                        else if (Convert.ToSingle(itemdetailslist.orientation) == 270f)
                                        {
                                            decreasewidth = 18;
                                            decreaseheight = 0f;
                                            if (!string.IsNullOrWhiteSpace(itemdetailslist.textAlign) && Convert.ToInt16(itemdetailslist.textAlign) == 1) //for center for desc
                                            {
                                                // Starts 18 left of x and 5 below y, after y has
                                                // moved down by a quarter of valH.
                                                decreasewidth = 18;
                                                frmgetsize sizeForm = new frmgetsize(filepath, itemdetailslist.fontsize);
                                                sizeForm.Show();
                                                sizeForm.Hide();
                                                string wide = sizeForm.valH;
                                                // y moves down by a quarter of valH, so 80 gives 20.
                                                // Like the other shifts, this stays in effect for
                                                // the element's later rows.
                                                vYposition = vYposition - (Convert.ToInt16(wide) / 4f);
                                                sizeForm.Close();
                                                decreaseheight = 5;
                                            }
                                            foreach (var filevar in linesDesc)
                                            {
                                                if (!string.IsNullOrWhiteSpace(filevar))
                                                {
                                                    content.ShowTextAligned(!string.IsNullOrWhiteSpace(itemdetailslist.textAlign) ? Convert.ToInt16(itemdetailslist.textAlign) != 3 ? Convert.ToInt16(itemdetailslist.textAlign) : iTextSharp.text.pdf.PdfContentByte.ALIGN_LEFT : iTextSharp.text.pdf.PdfContentByte.ALIGN_LEFT, filevar, vXposition - decreasewidth, vYposition - decreaseheight, (itemdetailslist.orientation != "") ? Convert.ToSingle(itemdetailslist.orientation) : 0);
                                                }
                                                decreasewidth = decreasewidth + Convert.ToInt32(itemdetailslist.fontsize);
                                                decreaseheight = decreaseheight + 0;
                                            }
                                        }
                                        else if (Convert.ToSingle(itemdetailslist.orientation) == 45f)
                                        {
                                            decreaseheight = 0f;
                                            decreasewidth = 0f;
                                            foreach (var filevar in linesDesc)
                                            {
                                                if (!string.IsNullOrWhiteSpace(filevar))
                                                {
                                                    content.ShowTextAligned(!string.IsNullOrWhiteSpace(itemdetailslist.textAlign) ? Convert.ToInt16(itemdetailslist.textAlign) != 3 ? Convert.ToInt16(itemdetailslist.textAlign) : iTextSharp.text.pdf.PdfContentByte.ALIGN_LEFT : iTextSharp.text.pdf.PdfContentByte.ALIGN_LEFT, filevar, vXposition + decreasewidth, vYposition - decreaseheight, (itemdetailslist.orientation != "") ? Convert.ToSingle(itemdetailslist.orientation) : 0);
                                                }
                                                decreasewidth = decreasewidth + 7; //width decrease 
                                                decreaseheight = decreaseheight + 7; //Height decrease
                                            }
                                        }
                                        else if (Convert.ToSingle(itemdetailslist.orientation) == 360f || Convert.ToSingle(itemdetailslist.orientation) == 0f)
                                        {
                                            decreasewidth = 0f;
                                            decreaseheight = 0f;
                                            if (!string.IsNullOrWhiteSpace(itemdetailslist.textAlign) && Convert.ToInt16(itemdetailslist.textAlign) == 1) //for center for desc
                                            {
                                                frmgetsize sizeForm = new frmgetsize(filepath, itemdetailslist.fontsize);
                                                sizeForm.Show();
                                                sizeForm.Hide();
                                                string wide = sizeForm.valW;

                                                // x moves right by valH / 3.5, so 70 gives 20. A
                                                // starting offset of -3 puts the first line 3 units
                                                // above y.
                                                vXposition = vXposition + (Convert.ToInt16(sizeForm.valH) / 3.5f);
                                                sizeForm.Close();
                                                decreaseheight = -3;
                                            }
                                            foreach (var filevar in linesDesc)
                                            {
                                                if (!string.IsNullOrWhiteSpace(filevar))
                                                {
                                                    // With textAlign 1, iText centres each line on the
                                                    // shifted x; other values draw from that point as
                                                    // given.
                                                    content.ShowTextAligned(!string.IsNullOrWhiteSpace(itemdetailslist.textAlign) ? Convert.ToInt16(itemdetailslist.textAlign) != 3 ? Convert.ToInt16(itemdetailslist.textAlign) : iTextSharp.text.pdf.PdfContentByte.ALIGN_LEFT : iTextSharp.text.pdf.PdfContentByte.ALIGN_LEFT, filevar, vXposition + decreasewidth, vYposition - decreaseheight, (itemdetailslist.orientation != "") ? Convert.ToSingle(itemdetailslist.orientation) : 0);
                                                }
                                                decreasewidth = decreasewidth + 0;
                                                decreaseheight = decreaseheight + Convert.ToInt32(itemdetailslist.fontsize);
                                            }
                                        }

                                    }
                                    //for NEW line functionality
                                    else if (!string.IsNullOrWhiteSpace(itemdetailslist.orientation) && Convert.ToInt32(itemdetailslist.orientation) > 0 && testdata != null)
                                    {
                                        // wordwrap is 0 or less here, because positive values were
                                        // taken by the first branch. Only whole-number
                                        // orientations above zero arrive, so among the angle cases
                                        // below only 360 reaches the 0/360 block. A blank or
                                        // decimal orientation throws in ToInt32 and ends the job.
                                        filepath = WordWrap(testdata.ToString(), Convert.ToInt32(itemdetailslist.wordwrap), vFontSize);
                                        string sampletestdata = string.Empty;
                                        // The sample text is wrapped too, but only the centring
                                        // blocks read it. A null sample text throws on ToString
                                        // and ends the job.
                                        sampletestdata = WordWrap(itemdetailslist.testdata.ToString(), Convert.ToInt32(itemdetailslist.wordwrap), vFontSize);
                                        String[] lines = filepath.Split(new[] { "\r\n" }, StringSplitOptions.None);

                                        // The angle handling from here down matches the wrapped
                                        // branch block for block. Only the wrap width given to
                                        // WordWrap differs.
                                        if (Convert.ToSingle(itemdetailslist.orientation) == 30f)
                                        {
                                            decreaseheight = 0f;
                                            decreasewidth = 0f;
                                            foreach (var filevar in lines)
                                            {
                                                if (!string.IsNullOrWhiteSpace(filevar))
                                                {
                                                    content.ShowTextAligned(!string.IsNullOrWhiteSpace(itemdetailslist.textAlign) ? Convert.ToInt16(itemdetailslist.textAlign) != 3 ? Convert.ToInt16(itemdetailslist.textAlign) : iTextSharp.text.pdf.PdfContentByte.ALIGN_LEFT : iTextSharp.text.pdf.PdfContentByte.ALIGN_LEFT, filevar, vXposition + decreasewidth, vYposition - decreaseheight, (itemdetailslist.orientation != "") ? Convert.ToSingle(itemdetailslist.orientation) : 0);
                                                }
                                                decreasewidth = decreasewidth + 5; //width decrease 
                                                decreaseheight = decreaseheight + 8; //Height decrease
                                            }
                                        }
                                        else if (Convert.ToSingle(itemdetailslist.orientation) == 60f)
                                        {
                                            decreaseheight = 0f;
                                            decreasewidth = 0f;
                                            foreach (var filevar in lines)
                                            {
                                                if (!string.IsNullOrWhiteSpace(filevar))
                                                {
                                                    content.ShowTextAligned(!string.IsNullOrWhiteSpace(itemdetailslist.textAlign) ? Convert.ToInt16(itemdetailslist.textAlign) != 3 ? Convert.ToInt16(itemdetailslist.textAlign) : iTextSharp.text.pdf.PdfContentByte.ALIGN_LEFT : iTextSharp.text.pdf.PdfContentByte.ALIGN_LEFT, filevar, vXposition + decreasewidth, vYposition - decreaseheight, (itemdetailslist.orientation != "") ? Convert.ToSingle(itemdetailslist.orientation) : 0);
                                                }
                                                decreasewidth = decreasewidth + 8; //width decrease 
                                                decreaseheight = decreaseheight + 6; //Height decrease
                                            }
                                        }
                                        else if (Convert.ToSingle(itemdetailslist.orientation) == 90f)
                                        {
                                            decreasewidth = Convert.ToInt16(itemdetailslist.fontsize);
                                            decreaseheight = 0f;
                                            if (!string.IsNullOrWhiteSpace(itemdetailslist.textAlign))
                                            {
                                                if (Convert.ToInt16(itemdetailslist.textAlign) == 3) //for center
                                                {
                                                    foreach (var filevar in lines)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(filevar))
                                                        {
                                                            content.ShowTextAligned(iTextSharp.text.pdf.PdfContentByte.ALIGN_CENTER, filevar, vXposition + decreasewidth, vPageHeight / 2, 90);
                                                        }
                                                        decreasewidth = decreasewidth + Convert.ToInt32(itemdetailslist.fontsize);
                                                        decreaseheight = decreaseheight + 0;
                                                    }
                                                }
                                                else if (!string.IsNullOrWhiteSpace(itemdetailslist.LabelAlign) && Convert.ToInt16(itemdetailslist.LabelAlign) == 1) //for center for barcode
                                                {
                                                    Form TempForm = new Form();
                                                    Graphics TempFormgraph = TempForm.CreateGraphics();
                                                    System.Drawing.Font TempFormfont = new System.Drawing.Font("Arial", vFontSize, System.Drawing.FontStyle.Bold);
                                                    System.Drawing.Size stringSize = TempFormgraph.MeasureString(sampletestdata.ToString(), TempFormfont).ToSize();
                                                    TempFormfont.Dispose();
                                                    TempFormgraph.Dispose();
                                                    TempForm.Dispose();
                                                    float width = (stringSize.Width) / 2;
                                                    width = (vPageHeight / 2) - width;
                                                    foreach (var filevar in lines)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(filevar))
                                                        {
                                                            content.ShowTextAligned(iTextSharp.text.pdf.PdfContentByte.ALIGN_LEFT, filevar, vXposition + decreasewidth, width, 90);
                                                        }
                                                        decreasewidth = decreasewidth + Convert.ToInt32(itemdetailslist.fontsize);
                                                        decreaseheight = decreaseheight + 0;
                                                    }
                                                }
                                            }
                                            if (!string.IsNullOrWhiteSpace(itemdetailslist.textAlign) && !string.IsNullOrWhiteSpace(itemdetailslist.LabelAlign) && Convert.ToInt16(itemdetailslist.LabelAlign) == 0 && Convert.ToInt16(itemdetailslist.textAlign) == 1)
                                            {
                                                Form TempForm = new Form();
                                                Graphics TempFormgraph = TempForm.CreateGraphics();
                                                System.Drawing.Font TempFormfont = new System.Drawing.Font("Arial", vFontSize, System.Drawing.FontStyle.Bold);
                                                System.Drawing.Size stringSize = TempFormgraph.MeasureString(sampletestdata.ToString(), TempFormfont).ToSize();
                                                TempFormfont.Dispose();
                                                TempFormgraph.Dispose();
                                                TempForm.Dispose();
                                                float width = (stringSize.Width) / 2;
                                                width = vYposition + width;
                                                foreach (var filevar in lines)
                                                {
                                                    if (!string.IsNullOrWhiteSpace(filevar))
                                                    {
                                                        content.ShowTextAligned(iTextSharp.text.pdf.PdfContentByte.ALIGN_CENTER, filevar, vXposition + decreasewidth, width, 90);
                                                    }
                                                    decreasewidth = decreasewidth + Convert.ToInt32(itemdetailslist.fontsize);
                                                    decreaseheight = decreaseheight + 0;
                                                }
                                            }
                                            if (string.IsNullOrWhiteSpace(itemdetailslist.textAlign) || (Convert.ToInt16(itemdetailslist.textAlign) != 3 && (string.IsNullOrWhiteSpace(itemdetailslist.LabelAlign) || Convert.ToInt16(itemdetailslist.LabelAlign) != 1) && Convert.ToInt16(itemdetailslist.textAlign) != 1))
                                            {
                                                foreach (var filevar in lines)
                                                {
                                                    if (!string.IsNullOrWhiteSpace(filevar))
                                                    {
                                                        content.ShowTextAligned(!string.IsNullOrWhiteSpace(itemdetailslist.textAlign) ? Convert.ToInt16(itemdetailslist.textAlign) != 3 ? Convert.ToInt16(itemdetailslist.textAlign) : iTextSharp.text.pdf.PdfContentByte.ALIGN_LEFT : iTextSharp.text.pdf.PdfContentByte.ALIGN_LEFT, filevar, vXposition + decreasewidth, vYposition + decreaseheight, (itemdetailslist.orientation != "") ? Convert.ToSingle(itemdetailslist.orientation) : 0);
                                                    }
                                                    decreasewidth = decreasewidth + Convert.ToInt32(itemdetailslist.fontsize);
                                                    decreaseheight = decreaseheight + 0;
                                                }
                                            }


                                        }
                                        else if (Convert.ToSingle(itemdetailslist.orientation) == 180f)
                                        {
                                            decreasewidth = -2;
                                            decreaseheight = 0f;
                                            if (!string.IsNullOrWhiteSpace(itemdetailslist.textAlign))
                                            {
                                                if (Convert.ToInt16(itemdetailslist.textAlign) == 3) //for center
                                                {
                                                    foreach (var filevar in lines)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(filevar))
                                                        {
                                                            content.ShowTextAligned(iTextSharp.text.pdf.PdfContentByte.ALIGN_CENTER, filevar, vPageWidth / 2, vYposition - decreaseheight, 180);
                                                        }
                                                        decreasewidth = decreasewidth + 0;
                                                        decreaseheight = decreaseheight + Convert.ToInt32(itemdetailslist.fontsize);
                                                    }
                                                }
                                                else if (!string.IsNullOrWhiteSpace(itemdetailslist.LabelAlign) && Convert.ToInt16(itemdetailslist.LabelAlign) == 1) //for center for barcode
                                                {
                                                    Form TempForm = new Form();
                                                    Graphics TempFormgraph = TempForm.CreateGraphics();
                                                    System.Drawing.Font TempFormfont = new System.Drawing.Font("Arial", vFontSize, System.Drawing.FontStyle.Bold);
                                                    System.Drawing.Size stringSize = TempFormgraph.MeasureString(sampletestdata.ToString(), TempFormfont).ToSize();
                                                    TempFormfont.Dispose();
                                                    TempFormgraph.Dispose();
                                                    TempForm.Dispose();
                                                    float width = (stringSize.Width) / 2;
                                                    width = (vPageWidth / 2) + width;
                                                    foreach (var filevar in lines)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(filevar))
                                                        {
                                                            content.ShowTextAligned(iTextSharp.text.pdf.PdfContentByte.ALIGN_LEFT, filevar, width, vYposition - decreaseheight, 180);//for alignment
                                                        }
                                                        decreasewidth = decreasewidth + 0;
                                                        decreaseheight = decreaseheight + Convert.ToInt32(itemdetailslist.fontsize);
                                                    }
                                                }
                                            }
                                            // Same reversal as in the wrapped branch. The centred
                                            // paths above have already drawn in the original
                                            // order, and only the two paths below see the reversed
                                            // lines.
                                            Array.Reverse(lines);
                                            if (!string.IsNullOrWhiteSpace(itemdetailslist.textAlign) && !string.IsNullOrWhiteSpace(itemdetailslist.LabelAlign) && Convert.ToInt16(itemdetailslist.LabelAlign) == 0 && Convert.ToInt16(itemdetailslist.textAlign) == 1)
                                            {
                                                Form TempForm = new Form();
                                                Graphics TempFormgraph = TempForm.CreateGraphics();
                                                System.Drawing.Font TempFormfont = new System.Drawing.Font("Arial", vFontSize, System.Drawing.FontStyle.Bold);
                                                System.Drawing.Size stringSize = TempFormgraph.MeasureString(sampletestdata.ToString(), TempFormfont).ToSize();
                                                TempFormfont.Dispose();
                                                TempFormgraph.Dispose();
                                                TempForm.Dispose();
                                                float width = (stringSize.Width) / 2;
                                                width = vXposition - width;
                                                foreach (var filevar in lines)
                                                {
                                                    if (!string.IsNullOrWhiteSpace(filevar))
                                                    {
                                                        content.ShowTextAligned(iTextSharp.text.pdf.PdfContentByte.ALIGN_CENTER, filevar, width, vYposition - decreaseheight, 180);
                                                    }
                                                    decreasewidth = decreasewidth + 0;
                                                    decreaseheight = decreaseheight + Convert.ToInt32(itemdetailslist.fontsize);
                                                }
                                            }
                                            if (string.IsNullOrWhiteSpace(itemdetailslist.textAlign) || (Convert.ToInt16(itemdetailslist.textAlign) != 3 && (string.IsNullOrWhiteSpace(itemdetailslist.LabelAlign) || Convert.ToInt16(itemdetailslist.LabelAlign) != 1) && Convert.ToInt16(itemdetailslist.textAlign) != 1))
                                            {
                                                foreach (var filevar in lines)
                                                {
                                                    if (!string.IsNullOrWhiteSpace(filevar))
                                                    {
                                                        content.ShowTextAligned(!string.IsNullOrWhiteSpace(itemdetailslist.textAlign) ? Convert.ToInt16(itemdetailslist.textAlign) != 3 ? Convert.ToInt16(itemdetailslist.textAlign) : iTextSharp.text.pdf.PdfContentByte.ALIGN_LEFT : iTextSharp.text.pdf.PdfContentByte.ALIGN_LEFT, filevar, vXposition + decreasewidth, vYposition - decreaseheight, (itemdetailslist.orientation != "") ? Convert.ToSingle(itemdetailslist.orientation) : 0);
                                                    }
                                                    decreasewidth = decreasewidth + 0;
                                                    decreaseheight = decreaseheight + Convert.ToInt32(itemdetailslist.fontsize);
                                                }
                                            }
                                        }
                                        else if (Convert.ToSingle(itemdetailslist.orientation) == 270f)
                                        {
                                            decreasewidth = 18;
                                            decreaseheight = 0f;
                                            if (!string.IsNullOrWhiteSpace(itemdetailslist.textAlign))
                                            {
                                                if (Convert.ToInt16(itemdetailslist.textAlign) == 3) //for center
                                                {
                                                    foreach (var filevar in lines)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(filevar))
                                                        {
                                                            content.ShowTextAligned(iTextSharp.text.pdf.PdfContentByte.ALIGN_CENTER, filevar, vXposition - decreasewidth, vPageHeight / 2, 270);
                                                        }
                                                        decreasewidth = decreasewidth + Convert.ToInt32(itemdetailslist.fontsize);
                                                        decreaseheight = decreaseheight + 0;
                                                    }
                                                }
                                                else if (!string.IsNullOrWhiteSpace(itemdetailslist.LabelAlign) && Convert.ToInt16(itemdetailslist.LabelAlign) == 1) //for center for barcode
                                                {
                                                    Form TempForm = new Form();
                                                    Graphics TempFormgraph = TempForm.CreateGraphics();
                                                    System.Drawing.Font TempFormfont = new System.Drawing.Font("Arial", vFontSize, System.Drawing.FontStyle.Bold);
                                                    System.Drawing.Size stringSize = TempFormgraph.MeasureString(sampletestdata.ToString(), TempFormfont).ToSize();
                                                    TempFormfont.Dispose();
                                                    TempFormgraph.Dispose();
                                                    TempForm.Dispose();
                                                    float width = (stringSize.Width) / 2;
                                                    width = (vPageHeight / 2) + width;
                                                    foreach (var filevar in lines)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(filevar))
                                                        {
                                                            content.ShowTextAligned(iTextSharp.text.pdf.PdfContentByte.ALIGN_LEFT, filevar, vXposition - decreasewidth, width, 270);
                                                        }
                                                        decreasewidth = decreasewidth + Convert.ToInt32(itemdetailslist.fontsize);
                                                        decreaseheight = decreaseheight + 0;
                                                    }
                                                }
                                            }
                                            if (!string.IsNullOrWhiteSpace(itemdetailslist.textAlign) && !string.IsNullOrWhiteSpace(itemdetailslist.LabelAlign) && Convert.ToInt16(itemdetailslist.LabelAlign) == 0 && Convert.ToInt16(itemdetailslist.textAlign) == 1)
                                            {
                                                Form TempForm = new Form();
                                                Graphics TempFormgraph = TempForm.CreateGraphics();
                                                System.Drawing.Font TempFormfont = new System.Drawing.Font("Arial", vFontSize, System.Drawing.FontStyle.Bold);
                                                System.Drawing.Size stringSize = TempFormgraph.MeasureString(sampletestdata.ToString(), TempFormfont).ToSize();
                                                TempFormfont.Dispose();
                                                TempFormgraph.Dispose();
                                                TempForm.Dispose();
                                                float width = (stringSize.Width) / 2;
                                                width = vYposition - width;
                                                foreach (var filevar in lines)
                                                {
                                                    if (!string.IsNullOrWhiteSpace(filevar))
                                                    {
                                                        content.ShowTextAligned(iTextSharp.text.pdf.PdfContentByte.ALIGN_CENTER, filevar, vXposition - decreasewidth, width, 270);
                                                    }
                                                    decreasewidth = decreasewidth + Convert.ToInt32(itemdetailslist.fontsize);
                                                    decreaseheight = decreaseheight + 0;
                                                }
                                            }
                                            if (string.IsNullOrWhiteSpace(itemdetailslist.textAlign) || (Convert.ToInt16(itemdetailslist.textAlign) != 3 && (string.IsNullOrWhiteSpace(itemdetailslist.LabelAlign) || Convert.ToInt16(itemdetailslist.LabelAlign) != 1) && Convert.ToInt16(itemdetailslist.textAlign) != 1))
                                            {
                                                foreach (var filevar in lines)
                                                {
                                                    if (!string.IsNullOrWhiteSpace(filevar))
                                                    {
                                                        content.ShowTextAligned(!string.IsNullOrWhiteSpace(itemdetailslist.textAlign) ? Convert.ToInt16(itemdetailslist.textAlign) != 3 ? Convert.ToInt16(itemdetailslist.textAlign) : iTextSharp.text.pdf.PdfContentByte.ALIGN_LEFT : iTextSharp.text.pdf.PdfContentByte.ALIGN_LEFT, filevar, vXposition - decreasewidth, vYposition - decreaseheight, (itemdetailslist.orientation != "") ? Convert.ToSingle(itemdetailslist.orientation) : 0);
                                                    }
                                                    decreasewidth = decreasewidth + Convert.ToInt32(itemdetailslist.fontsize);
                                                    decreaseheight = decreaseheight + 0;
                                                }
                                            }
                                        }
                                        else if (Convert.ToSingle(itemdetailslist.orientation) == 45f)
                                        {
                                            decreaseheight = 0f;
                                            decreasewidth = 0f;
                                            foreach (var filevar in lines)
                                            {
                                                if (!string.IsNullOrWhiteSpace(filevar))
                                                {
                                                    content.ShowTextAligned(!string.IsNullOrWhiteSpace(itemdetailslist.textAlign) ? Convert.ToInt16(itemdetailslist.textAlign) != 3 ? Convert.ToInt16(itemdetailslist.textAlign) : iTextSharp.text.pdf.PdfContentByte.ALIGN_LEFT : iTextSharp.text.pdf.PdfContentByte.ALIGN_LEFT, filevar, vXposition + decreasewidth, vYposition - decreaseheight, (itemdetailslist.orientation != "") ? Convert.ToSingle(itemdetailslist.orientation) : 0);
                                                }
                                                decreasewidth = decreasewidth + 7; //width decrease 
                                                decreaseheight = decreaseheight + 7; //Height decrease
                                            }
                                        }
                                        else if (Convert.ToSingle(itemdetailslist.orientation) == 360f || Convert.ToSingle(itemdetailslist.orientation) == 0f)
                                        {
                                            decreasewidth = 0f;
                                            decreaseheight = 0f;
                                            if (!string.IsNullOrWhiteSpace(itemdetailslist.textAlign))
                                            {
                                                if (Convert.ToInt16(itemdetailslist.textAlign) == 3) //for center
                                                {
                                                    foreach (var filevar in lines)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(filevar))
                                                        {
                                                            content.ShowTextAligned(iTextSharp.text.pdf.PdfContentByte.ALIGN_CENTER, filevar, vPageWidth / 2, vYposition - decreaseheight, 0f);
                                                        }
                                                        decreasewidth = decreasewidth + 0;
                                                        decreaseheight = decreaseheight + Convert.ToInt32(itemdetailslist.fontsize);
                                                    }
                                                }
                                                else if (!string.IsNullOrWhiteSpace(itemdetailslist.LabelAlign) && Convert.ToInt16(itemdetailslist.LabelAlign) == 1) //for center for barcode
                                                {
                                                    Form TempForm = new Form();
                                                    Graphics TempFormgraph = TempForm.CreateGraphics();
                                                    System.Drawing.Font TempFormfont = new System.Drawing.Font("Arial", vFontSize, System.Drawing.FontStyle.Bold);
                                                    System.Drawing.Size stringSize = TempFormgraph.MeasureString(sampletestdata.ToString(), TempFormfont).ToSize();
                                                    TempFormfont.Dispose();
                                                    TempFormgraph.Dispose();
                                                    TempForm.Dispose();
                                                    float width = (stringSize.Width) / 2;
                                                    float newval = vPageWidth / 2 - width;
                                                    foreach (var filevar in lines)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(filevar))
                                                        {
                                                            content.ShowTextAligned(iTextSharp.text.pdf.PdfContentByte.ALIGN_LEFT, filevar, newval, vYposition - decreaseheight, 0f);
                                                        }
                                                        decreasewidth = decreasewidth + 0;
                                                        decreaseheight = decreaseheight + Convert.ToInt32(itemdetailslist.fontsize);
                                                    }
                                                }
                                            }
                                            if (!string.IsNullOrWhiteSpace(itemdetailslist.textAlign) && !string.IsNullOrWhiteSpace(itemdetailslist.LabelAlign) && Convert.ToInt16(itemdetailslist.LabelAlign) == 0 && Convert.ToInt16(itemdetailslist.textAlign) == 1)
                                            {
                                                Form TempForm = new Form();
                                                Graphics TempFormgraph = TempForm.CreateGraphics();
                                                System.Drawing.Font TempFormfont = new System.Drawing.Font("Arial", vFontSize, System.Drawing.FontStyle.Bold);
                                                System.Drawing.Size stringSize = TempFormgraph.MeasureString(sampletestdata.ToString(), TempFormfont).ToSize();
                                                TempFormfont.Dispose();
                                                TempFormgraph.Dispose();
                                                TempForm.Dispose();
                                                float width = (stringSize.Width) / 2;
                                                float newval = vXposition + width;
                                                foreach (var filevar in lines)
                                                {
                                                    if (!string.IsNullOrWhiteSpace(filevar))
                                                    {
                                                        content.ShowTextAligned(!string.IsNullOrWhiteSpace(itemdetailslist.textAlign) ? Convert.ToInt16(itemdetailslist.textAlign) != 3 ? Convert.ToInt16(itemdetailslist.textAlign) : iTextSharp.text.pdf.PdfContentByte.ALIGN_LEFT : iTextSharp.text.pdf.PdfContentByte.ALIGN_LEFT, filevar, newval, vYposition - decreaseheight, 0f);
                                                    }
                                                    decreasewidth = decreasewidth + 0;
                                                    decreaseheight = decreaseheight + Convert.ToInt32(itemdetailslist.fontsize);
                                                }
                                            }
                                            if (string.IsNullOrWhiteSpace(itemdetailslist.textAlign) || (Convert.ToInt16(itemdetailslist.textAlign) != 3 && (string.IsNullOrWhiteSpace(itemdetailslist.LabelAlign) || Convert.ToInt16(itemdetailslist.LabelAlign) != 1) && Convert.ToInt16(itemdetailslist.textAlign) != 1))
                                            {
                                                foreach (var filevar in lines)
                                                {
                                                    if (!string.IsNullOrWhiteSpace(filevar))
                                                    {
                                                        content.ShowTextAligned(!string.IsNullOrWhiteSpace(itemdetailslist.textAlign) ? Convert.ToInt16(itemdetailslist.textAlign) != 3 ? Convert.ToInt16(itemdetailslist.textAlign) : iTextSharp.text.pdf.PdfContentByte.ALIGN_LEFT : iTextSharp.text.pdf.PdfContentByte.ALIGN_LEFT, filevar, vXposition + decreasewidth, vYposition - decreaseheight, (itemdetailslist.orientation != "") ? Convert.ToSingle(itemdetailslist.orientation) : 0);
                                                    }
                                                    decreasewidth = decreasewidth + 0;
                                                    decreaseheight = decreaseheight + Convert.ToInt32(itemdetailslist.fontsize);
                                                }
                                            }
                                        }

                                    }
                                    else if (!string.IsNullOrWhiteSpace(itemdetailslist.linebreak) || !string.IsNullOrWhiteSpace(itemdetailslist.orientation) && Convert.ToInt32(itemdetailslist.orientation) > 0 && testdata != null)
                                    {
                                        // && binds tighter than ||, so this test reads: a
                                        // linebreak is set, OR (orientation is above zero AND
                                        // testdata is not null). Whole-number orientations above
                                        // zero were already taken by the previous branch. In
                                        // practice this branch therefore runs when a linebreak
                                        // string is set and the orientation is zero or null. All
                                        // whitespace, including spaces inside words, is removed
                                        // before LineBreakByChar sees the value, so "12 34"
                                        // becomes "1234".
                                        filepath = LineBreakByChar(Regex.Replace(Convert.ToString(testdata), @"\s", ""), Convert.ToString(itemdetailslist.linebreak), vFontSize);

                                        // Lines come from LineBreakByChar using the element's
                                        // linebreak string and are split on "\r\n".
                                        String[] lines = filepath.Split(new[] { "\r\n" }, StringSplitOptions.None);

                                        // The orientation reaching this branch is null, zero,
                                        // negative or blank. Null reads as 0 and uses the 0/360
                                        // block. A negative angle matches no block and draws
                                        // nothing. A blank string throws in ToSingle and ends the
                                        // job.
                                        if (Convert.ToSingle(itemdetailslist.orientation) == 30f)
                                        {
                                            decreaseheight = 0f;
                                            decreasewidth = 0f;
                                            foreach (var filevar in lines)
                                            {
                                                if (!string.IsNullOrWhiteSpace(filevar))
                                                {
                                                    content.ShowTextAligned(!string.IsNullOrWhiteSpace(itemdetailslist.textAlign) ? Convert.ToInt16(itemdetailslist.textAlign) != 3 ? Convert.ToInt16(itemdetailslist.textAlign) : iTextSharp.text.pdf.PdfContentByte.ALIGN_LEFT : iTextSharp.text.pdf.PdfContentByte.ALIGN_LEFT, filevar, vXposition + decreasewidth, vYposition - decreaseheight, (itemdetailslist.orientation != "") ? Convert.ToSingle(itemdetailslist.orientation) : 0);
                                                }
                                                decreasewidth = decreasewidth + 5; //width decrease 
                                                decreaseheight = decreaseheight + 8; //Height decrease
                                            }
                                        }
                                        else if (Convert.ToSingle(itemdetailslist.orientation) == 60f)
                                        {
                                            decreaseheight = 0f;
                                            decreasewidth = 0f;
                                            foreach (var filevar in lines)
                                            {
                                                if (!string.IsNullOrWhiteSpace(filevar))
                                                {
                                                    content.ShowTextAligned(!string.IsNullOrWhiteSpace(itemdetailslist.textAlign) ? Convert.ToInt16(itemdetailslist.textAlign) != 3 ? Convert.ToInt16(itemdetailslist.textAlign) : iTextSharp.text.pdf.PdfContentByte.ALIGN_LEFT : iTextSharp.text.pdf.PdfContentByte.ALIGN_LEFT, filevar, vXposition + decreasewidth, vYposition - decreaseheight, (itemdetailslist.orientation != "") ? Convert.ToSingle(itemdetailslist.orientation) : 0);
                                                }
                                                decreasewidth = decreasewidth + 8; //width decrease 
                                                decreaseheight = decreaseheight + 6; //Height decrease
                                            }
                                        }
                                        else if (Convert.ToSingle(itemdetailslist.orientation) == 90f)
                                        {
                                            decreasewidth = Convert.ToInt16(itemdetailslist.fontsize);
                                            decreaseheight = 0f;
                                            // Only textAlign 1 applies the frmgetsize shift, with
                                            // the same offsets as in the description branch above.
                                            if (!string.IsNullOrWhiteSpace(itemdetailslist.textAlign) && Convert.ToInt16(itemdetailslist.textAlign) == 1) //for center for desc
                                            {
                                                frmgetsize sizeForm = new frmgetsize(filepath, itemdetailslist.fontsize);
                                                sizeForm.Show();
                                                sizeForm.Hide();
                                                string wide = sizeForm.valH;
                                                vYposition = vYposition + (Convert.ToInt16(wide) / 4f);
                                                sizeForm.Close();
                                                decreaseheight = 0f;
                                            }
                                            foreach (var filevar in lines)
                                            {
                                                if (!string.IsNullOrWhiteSpace(filevar))
                                                {
                                                    content.ShowTextAligned(!string.IsNullOrWhiteSpace(itemdetailslist.textAlign) ? Convert.ToInt16(itemdetailslist.textAlign) != 3 ? Convert.ToInt16(itemdetailslist.textAlign) : iTextSharp.text.pdf.PdfContentByte.ALIGN_LEFT : iTextSharp.text.pdf.PdfContentByte.ALIGN_LEFT, filevar, vXposition + decreasewidth, vYposition - decreaseheight, (itemdetailslist.orientation != "") ? Convert.ToSingle(itemdetailslist.orientation) : 0);
                                                }
                                                decreasewidth = decreasewidth + Convert.ToInt32(itemdetailslist.fontsize);
                                                decreaseheight = decreaseheight + 0;
                                            }
                                        }
                                        else if (Convert.ToSingle(itemdetailslist.orientation) == 180f)
                                        {
                                            decreasewidth = -2;
                                            decreaseheight = 0f;
                                            if (!string.IsNullOrWhiteSpace(itemdetailslist.textAlign) && Convert.ToInt16(itemdetailslist.textAlign) == 1) //for center for desc
                                            {
                                                frmgetsize sizeForm = new frmgetsize(filepath, itemdetailslist.fontsize);
                                                sizeForm.Show();
                                                sizeForm.Hide();
                                                string wide = sizeForm.valW;
                                                vXposition = vXposition - ((Convert.ToInt16(sizeForm.valH)) / 4f);
                                                sizeForm.Close();
                                                decreaseheight = 0f;
                                            }
                                            // Reversed so the first line reads first on a label
                                            // turned 180 degrees.
                                            Array.Reverse(lines);
                                            foreach (var filevar in lines)
                                            {
                                                if (!string.IsNullOrWhiteSpace(filevar))
                                                {
                                                    content.ShowTextAligned(!string.IsNullOrWhiteSpace(itemdetailslist.textAlign) ? Convert.ToInt16(itemdetailslist.textAlign) != 3 ? Convert.ToInt16(itemdetailslist.textAlign) : iTextSharp.text.pdf.PdfContentByte.ALIGN_LEFT : iTextSharp.text.pdf.PdfContentByte.ALIGN_LEFT, filevar, vXposition + decreasewidth, vYposition - decreaseheight, (itemdetailslist.orientation != "") ? Convert.ToSingle(itemdetailslist.orientation) : 0);
                                                }
                                                decreasewidth = decreasewidth + 0;
                                                decreaseheight = decreaseheight + Convert.ToInt32(itemdetailslist.fontsize);
                                            }
                                        }
                                        else if (Convert.ToSingle(itemdetailslist.orientation) == 270f)
                                        {
                                            decreasewidth = 18;
                                            decreaseheight = 0f;
                                            if (!string.IsNullOrWhiteSpace(itemdetailslist.textAlign) && Convert.ToInt16(itemdetailslist.textAlign) == 1) //for center for desc
                                            {
                                                decreasewidth = 18;
                                                frmgetsize sizeForm = new frmgetsize(filepath, itemdetailslist.fontsize);
                                                sizeForm.Show();
                                                sizeForm.Hide();
                                                string wide = sizeForm.valH;
                                                vYposition = vYposition - (Convert.ToInt16(wide) / 4f);
                                                sizeForm.Close();
                                                decreaseheight = 5;
                                            }
                                            foreach (var filevar in lines)
                                            {
                                                if (!string.IsNullOrWhiteSpace(filevar))
                                                {
                                                    content.ShowTextAligned(!string.IsNullOrWhiteSpace(itemdetailslist.textAlign) ? Convert.ToInt16(itemdetailslist.textAlign) != 3 ? Convert.ToInt16(itemdetailslist.textAlign) : iTextSharp.text.pdf.PdfContentByte.ALIGN_LEFT : iTextSharp.text.pdf.PdfContentByte.ALIGN_LEFT, filevar, vXposition - decreasewidth, vYposition - decreaseheight, (itemdetailslist.orientation != "") ? Convert.ToSingle(itemdetailslist.orientation) : 0);
                                                }
                                                decreasewidth = decreasewidth + Convert.ToInt32(itemdetailslist.fontsize);
                                                decreaseheight = decreaseheight + 0;
                                            }
                                        }
                                        else if (Convert.ToSingle(itemdetailslist.orientation) == 45f)
                                        {
                                            decreaseheight = 0f;
                                            decreasewidth = 0f;
                                            foreach (var filevar in lines)
                                            {
                                                if (!string.IsNullOrWhiteSpace(filevar))
                                                {
                                                    content.ShowTextAligned(!string.IsNullOrWhiteSpace(itemdetailslist.textAlign) ? Convert.ToInt16(itemdetailslist.textAlign) != 3 ? Convert.ToInt16(itemdetailslist.textAlign) : iTextSharp.text.pdf.PdfContentByte.ALIGN_LEFT : iTextSharp.text.pdf.PdfContentByte.ALIGN_LEFT, filevar, vXposition + decreasewidth, vYposition - decreaseheight, (itemdetailslist.orientation != "") ? Convert.ToSingle(itemdetailslist.orientation) : 0);
                                                }
                                                decreasewidth = decreasewidth + 7; //width decrease 
                                                decreaseheight = decreaseheight + 7; //Height decrease
                                            }
                                        }
                                        else if (Convert.ToSingle(itemdetailslist.orientation) == 360f || Convert.ToSingle(itemdetailslist.orientation) == 0f)
                                        {
                                            decreasewidth = 0f;
                                            decreaseheight = 0f;
                                            if (!string.IsNullOrWhiteSpace(itemdetailslist.textAlign) && Convert.ToInt16(itemdetailslist.textAlign) == 1) //for center for desc
                                            {
                                                frmgetsize sizeForm = new frmgetsize(filepath, itemdetailslist.fontsize);
                                                sizeForm.Show();
                                                sizeForm.Hide();
                                                string wide = sizeForm.valW;

                                                vXposition = vXposition + (Convert.ToInt16(sizeForm.valH) / 3.5f);
                                                sizeForm.Close();
                                                decreaseheight = -3;
                                            }
                                            foreach (var filevar in lines)
                                            {
                                                if (!string.IsNullOrWhiteSpace(filevar))
                                                {
                                                    content.ShowTextAligned(!string.IsNullOrWhiteSpace(itemdetailslist.textAlign) ? Convert.ToInt16(itemdetailslist.textAlign) != 3 ? Convert.ToInt16(itemdetailslist.textAlign) : iTextSharp.text.pdf.PdfContentByte.ALIGN_LEFT : iTextSharp.text.pdf.PdfContentByte.ALIGN_LEFT, filevar, vXposition + decreasewidth, vYposition - decreaseheight, (itemdetailslist.orientation != "") ? Convert.ToSingle(itemdetailslist.orientation) : 0);
                                                }
                                                decreasewidth = decreasewidth + 0;
                                                decreaseheight = decreaseheight + Convert.ToInt32(itemdetailslist.fontsize);
                                            }
                                        }
                                    }
                                    //for NEW line functionality
                                    else
                                    {

                                        // A single line with no wrapping.
                                        if (!string.IsNullOrWhiteSpace(itemdetailslist.textAlign))
                                        {
                                            if (Convert.ToInt16(itemdetailslist.textAlign) == 3)
                                            {
                                                // Centred on the page at 0 degrees, whatever
                                                // orientation the element has.
                                                content.ShowTextAligned(iTextSharp.text.pdf.PdfContentByte.ALIGN_CENTER, testdata.ToString(), vPageWidth / 2, vYposition, 0);
                                            }
                                            else if (!string.IsNullOrWhiteSpace(itemdetailslist.LabelAlign) && Convert.ToInt16(itemdetailslist.LabelAlign) == 1)
                                            {
                                                // LabelAlign 1 with any textAlign other than 3
                                                // centres the single line on the page, using the
                                                // sample text's measured width.
                                                Form TempForm = new Form();
                                                Graphics TempFormgraph = TempForm.CreateGraphics();
                                                System.Drawing.Font TempFormfont = new System.Drawing.Font("Arial", vFontSize, System.Drawing.FontStyle.Bold);
                                                // The sample text, not the live value, is measured,
                                                // so a live value of a different length sits off
                                                // centre.
                                                System.Drawing.Size stringSize = TempFormgraph.MeasureString(itemdetailslist.testdata.ToString(), TempFormfont).ToSize();
                                                TempFormfont.Dispose();
                                                TempFormgraph.Dispose();
                                                TempForm.Dispose();
                                                float width = (stringSize.Width) / 2;
                                                // The left edge is the page centre minus half the
                                                // sample width.
                                                float newval = (vPageWidth / 2) - width;
                                                content.ShowTextAligned(iTextSharp.text.pdf.PdfContentByte.ALIGN_LEFT, testdata.ToString(), newval, vYposition, 0);
                                            }
                                        }
                                        // Unlike the multi-line branches, a blank LabelAlign
                                        // counts as 0 here, so textAlign 1 alone centres the line
                                        // on the sample text.
                                        if (!string.IsNullOrWhiteSpace(itemdetailslist.textAlign) && (string.IsNullOrWhiteSpace(itemdetailslist.LabelAlign) || Convert.ToInt16(itemdetailslist.LabelAlign) == 0) && Convert.ToInt16(itemdetailslist.textAlign) == 1)
                                        {
                                            Form TempForm = new Form();
                                            Graphics TempFormgraph = TempForm.CreateGraphics();
                                            System.Drawing.Font TempFormfont = new System.Drawing.Font("Arial", vFontSize, System.Drawing.FontStyle.Bold);
                                            System.Drawing.Size stringSize = TempFormgraph.MeasureString(itemdetailslist.testdata.ToString(), TempFormfont).ToSize();
                                            TempFormfont.Dispose();
                                            TempFormgraph.Dispose();
                                            TempForm.Dispose();
                                            float width = (stringSize.Width) / 2;
                                            // The centre is placed at x plus half the sample
                                            // width, so x acts as the sample text's left edge.
                                            width = vXposition + width;
                                            content.ShowTextAligned(iTextSharp.text.pdf.PdfContentByte.ALIGN_CENTER, testdata.ToString(), width, vYposition, 0);
                                        }
                                        if (string.IsNullOrWhiteSpace(itemdetailslist.textAlign) || (Convert.ToInt16(itemdetailslist.textAlign) != 3 && (string.IsNullOrWhiteSpace(itemdetailslist.LabelAlign) || Convert.ToInt16(itemdetailslist.LabelAlign) != 1) && Convert.ToInt16(itemdetailslist.textAlign) != 1))
                                        {
                                            // Only this path applies the element's orientation to
                                            // a single line.
                                            content.ShowTextAligned(!string.IsNullOrWhiteSpace(itemdetailslist.textAlign) ? Convert.ToInt16(itemdetailslist.textAlign) != 3 ? Convert.ToInt16(itemdetailslist.textAlign) : iTextSharp.text.pdf.PdfContentByte.ALIGN_LEFT : iTextSharp.text.pdf.PdfContentByte.ALIGN_LEFT, testdata.ToString(), vXposition, vYposition, (itemdetailslist.orientation != "") ? Convert.ToSingle(itemdetailslist.orientation) : 0);
                                        }

                                    }
                                }
                                // Closes the text block opened before the row loop. An exception
                                // in between skips this, and the outer catch ends the job.
                                content.EndText();

                            }

                        }
                        // NewPage starts the page for the next copy. iText does not add a page
                        // when nothing has been drawn on the current one, so the call after the
                        // last copy leaves no blank page. With a quantity of 1, the call is never
                        // made.
                        if (SalesOrderQuantity > 1)
                        {
                            document.NewPage();
                        }

                    }
                }

                // Closing the document writes the finished PDF and closes the FileStream opened
                // for it. This must happen before the conversion below, which reads the file. If
                // no page received any content, iText throws on Close, the outer catch ends the
                // job, and nothing prints. That happens with a quantity below 1 or with nothing
                // drawable.
                document.Close();
                writer.Close();



                // Conversion and printing run only when the template had elements. The size is
                // recomputed at the same 96 per inch.
                if (objtemplatedetailslist.Count > 0)
                {
                    vImageWidth = Convert.ToSingle(templateheaderwidth) * 96;
                    vImageHeight = Convert.ToSingle(templateheaderheight) * 96;
                    // The converter gets the template name, the page size in 96-per-inch units and
                    // the printer name. It locates the PDF written above through the template
                    // name.
                    ConvertPdfToPrintMultipleImageCopies(Templatename, vImageWidth, vImageHeight, printerName, "");
                }


            }
            catch (Exception)
            {
                // throw; rethrows the same exception with its original stack trace, so the caller
                // sees where the failure happened.
                throw;
            }
            // The result is always an empty string; a failure reaches the caller as an exception.
            return string.Empty;
        }
        #endregion

    }
}
