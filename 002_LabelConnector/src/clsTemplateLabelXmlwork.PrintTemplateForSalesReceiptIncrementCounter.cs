/*
 * Renders one label template for a sales receipt into a PDF, then passes it on for printing. Each
 * template element takes a drawing path by its field type: image or line, one of several barcode
 * types, or text. Its value comes from the receipt line objects in objdatasource by reflection,
 * from keyword tokens such as static, itemincrement or DateStamp, or from the lobjDataExtension
 * dictionary. iTextSharp then draws it at the template position, scaled by about 96. The element
 * list is drawn once per pass of a loop that raises printquantity until it passes
 * SalesReceiptQuantity, so counter tokens can differ by page. Afterwards
 * ConvertPdfToPrintMultipleImageCopies receives the template name, page size and printer name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using LabelConnector;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Text.RegularExpressions;
using System.Reflection;

namespace LabelConnector
{
    public partial class clsTemplateLabelXmlwork
    {
        /// <summary>
        /// Writes the label PDF as &lt;Templatename&gt;.pdf in a ZPLPrint folder inside the
        /// application's %appdata% folder, replacing any earlier file, then calls
        /// ConvertPdfToPrintMultipleImageCopies when the template has elements. Several parameters
        /// serve only as keyword values: pstrdecnumber for entryone, pstrcarrier for entrytwo,
        /// pstrbarcodevalue for barcodevalue, prntlblqty for PrintLblQty, QtyOnLabel for
        /// QtyOnLabel, and editDesc for salesreceiptlinedesc. printquantity is both the loop
        /// counter and the value itemincrement prints for Assembly items. Any exception not handled
        /// by an inner catch reaches the outer catch and goes back to the caller.
        /// </summary>
        public string PrintTemplateForSalesReceiptIncrementCounter(string Templatename,string templateheaderwidth, string templateheaderheight, string TransType, int SalesReceiptQuantity, int SoQuantity, List<clsTemplateLabelXmlwork> objtemplatedetailslist, ArrayList objdatasource, string pstrQtyContainerCheck, string pstrdecnumber, string qtypercontianerField, string pstrbarcodevalue, string pstrcarrier, Dictionary<string, string> lobjDataExtension, string editDesc, int prntlblqty, int printquantity, int QtyOnLabel, string ItemType, string printerName)
        {
            // Page width in PDF points. The starting 48 is replaced by the header width times 96
            // before the document is created. The barcode, QR, data matrix and text branches use
            // half of this width as the horizontal centre when they centre on the label.
            float iBarcodeWidth = 48;
            // Page height in PDF points, replaced by the header height times 96 before use. Half
            // of it is the vertical centre used for barcodes and text turned to 90 or 270 degrees.
            float iBarcodeHeight = 48;
            float iFontSize = 0;
            float NewImageWidth, XPos, YPos;
            // Roughly 1/96, so dividing a template value by it scales by about 96.006. An
            // xposition of 1.5 gives 1.5 / 0.010416 ≈ 144.01. The page itself is scaled by exactly
            // 96, so a position of 4 lands at about 384.02 on a page 4 wide, a drift that grows
            // with the value.
            float points = 0.010416F;
            // Element height in points (imgheight divided by points), recomputed for every
            // element. The Code 128, UPC-A and Code 39 branches force their image to this height;
            // a blank imgheight gives 0.
            float? QRCodes = null;
            float? fviewimagewidth = null;
            // Side length in points requested for a QR code, rounded from imgwidth plus 0.25 and
            // then scaled by points.
            int QRcodeSize = 0;

            double lsngnstrQRcode;
            double lsngQRSize = 0;
            // The method's return value. No statement assigns it again, so callers always receive
            // an empty string.
            string lstrPrintResult = string.Empty;
            // Holds the multi-line text produced by WordWrap or LineBreakByChar for the current
            // element. Each text branch splits it on CRLF into one string per printed line. The
            // line-break branches also hand it to frmgetsize.
            string lstrWordWrappedConcatFinalResult = string.Empty;
            float LabelImageWidth = 48;
            float LabelImageHeight = 48;
            string lstrHeaderDirectoryPath = string.Empty;
            string PDFhook = string.Empty;
            string imagehook = string.Empty;
            // Running offsets added to XPos and YPos for each successive printed line. Every
            // orientation block sets them before its first line, so the starting value of 48 never
            // reaches a drawing call.
            float TtextblockX = 48;
            float TtextblockY = 48;
            // Token list for delimited data sources. It is rebuilt for each receipt line in each
            // branch that uses it.
            List<string> splitArry = null;
            // Configuration reader queried by key inside the loops.
            // SelectedCustomImageDirectoryPath, SOSyncExcelData and SelectedExcelDirectoryPath
            // serve bound images, SubItemOfBarcode serves item name tokens, and LineBreakEnable
            // serves text. Each call reads the setting again, so settings are fetched per element
            // and per receipt line rather than once per job.
            QBConfiguration objQBConfiguration = new QBConfiguration();
            // Path of a .Tiff under PdfPrintImagesList\<Templatename>\ in the same %appdata%
            // folder. Within this method it is only deleted, before the new PDF is written.
            imagehook= System.Environment.ExpandEnvironmentVariables("%appdata%\\QuickBooks Label Connector\\PdfPrintImagesList\\" + Templatename + "\\" + Templatename + ".Tiff");
            // Same string as hook below, the PDF this call writes. Deleting it first means a run
            // that fails before the writer is created leaves no earlier label at this path.
            PDFhook= System.Environment.ExpandEnvironmentVariables("%appdata%\\QuickBooks Label Connector\\ZPLPrint\\" + Templatename + ".pdf");
            try
            {
                // A forced collection followed by a wait for finalizers releases file handles held
                // by objects that are no longer referenced, before File.Delete runs. If a live
                // handle still holds the file open, the delete throws and the whole job ends
                // through the outer catch.
                if(File.Exists(PDFhook))
                {
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                    File.Delete(PDFhook);
                }

                // The same release-then-delete order, applied to the .Tiff for this template.
                if(File.Exists(imagehook))
                {
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                    File.Delete(imagehook);
                }

                clsSalesReceiptLineItems objSalesReceiptLineItems = null;
                Type objType;
                object val = null;

                // This instance exists only to obtain its Type. Every later property lookup runs
                // against clsSalesReceiptLineItems, so each objdatasource entry is read as that
                // type. An entry of another type makes GetValue or the casts throw, and the value
                // catch blocks then turn that into a dictionary lookup or an empty value.
                objSalesReceiptLineItems = new clsSalesReceiptLineItems();
                objType = objSalesReceiptLineItems.GetType();

                // Same string as PDFhook. The PdfWriter below creates this file, or truncates it
                // if it exists.
                string hook = Environment.ExpandEnvironmentVariables("%appdata%\\QuickBooks Label Connector\\ZPLPrint\\" + Templatename + ".pdf");

                // FileMode.Create needs the folder to exist, so the ZPLPrint folder is created
                // first. CreateDirectory also builds any missing parent folders on the way.
                if (!Directory.Exists(Environment.ExpandEnvironmentVariables("%appdata%\\QuickBooks Label Connector\\ZPLPrint")))
                {
                    Directory.CreateDirectory(Environment.ExpandEnvironmentVariables("%appdata%\\QuickBooks Label Connector\\ZPLPrint"));
                }

                // Header size times 96 gives the page size in points: a 4 by 2 template becomes a
                // 384 by 192 page. A header value that is not a number in the current culture
                // throws here and ends the job.
                iBarcodeWidth = Convert.ToSingle(templateheaderwidth) * 96;
                iBarcodeHeight = Convert.ToSingle(templateheaderheight) * 96;
                
                // All four margins are 0, so drawing coordinates run from (0,0) at the bottom-left
                // corner of the page to (iBarcodeWidth, iBarcodeHeight) at the top right.
                Document doc = new Document(new iTextSharp.text.Rectangle(iBarcodeWidth, iBarcodeHeight), 0, 0, 0, 0);
                // The writer must be attached before doc.Open, so that opening the document starts
                // writing pages into this stream.
                iTextSharp.text.pdf.PdfWriter writer = iTextSharp.text.pdf.PdfWriter.GetInstance(doc, new FileStream(hook, FileMode.Create));
                doc.Open();
                // Direct content layer. Every element is drawn at absolute coordinates on it, with
                // no document flow or automatic layout.
                PdfContentByte cb = writer.DirectContent;
                // A copy of the page rectangle moved inwards by the margins. With all margins 0 it
                // equals the page.
                iTextSharp.text.Rectangle pageSize = new iTextSharp.text.Rectangle(doc.PageSize);
                pageSize.Left += doc.LeftMargin;
                pageSize.Right -= doc.RightMargin;
                pageSize.Top -= doc.TopMargin;
                pageSize.Bottom += doc.BottomMargin;
                // With no elements, nothing is drawn on the page and the conversion call at the
                // end is skipped, though the document is still opened and closed.
                if (objtemplatedetailslist.Count > 0)
                {
                    // One pass per page. printquantity rises by one at the end of each pass, so a
                    // start of 1 with SalesReceiptQuantity 3 gives passes 1, 2 and 3. A starting
                    // printquantity above SalesReceiptQuantity gives no pass at all.
                    while (printquantity <= SalesReceiptQuantity)
                    {
                        // Elements are drawn in list order, so a later element paints over an
                        // earlier one where the two overlap.
                        foreach (clsTemplateLabelXmlwork objtemplateparameters in objtemplatedetailslist)
                        {
                            // Template position scaled by about 96 (see points). Convert.ToSingle
                            // reads null as 0 but throws on blank or non-numeric text, which ends
                            // the whole job. The parse uses the current culture's decimal
                            // separator.
                            XPos = Convert.ToSingle(objtemplateparameters.xposition) / points;
                            YPos = Convert.ToSingle(objtemplateparameters.yposition) / points;
                            // A blank fontsize means size 0. The Code 128 and Code 39 branches
                            // then drop the human-readable text, and text fields are set at size
                            // 0.
                            iFontSize = objtemplateparameters.fontsize != "" ? Convert.ToSingle(objtemplateparameters.fontsize) : 0;

                            // A blank imgheight gives 0. An imgheight of 0.5 gives 0.5 / 0.010416
                            // ≈ 48.0 points of barcode height.
                            QRCodes = objtemplateparameters.imgheight != "" ? Convert.ToSingle(objtemplateparameters.imgheight) / points : 0;
                            fviewimagewidth = objtemplateparameters.imgwidth != "" ? Convert.ToSingle(objtemplateparameters.imgwidth) / points : 0;
                            NewImageWidth = objtemplateparameters.imgnewwidth != "" ? Convert.ToSingle(objtemplateparameters.imgnewwidth) / points : 0;

                            // Line elements share the image path. The barcode path is chosen next
                            // by barcodetype, and every other field type is drawn as text. The
                            // test trims and lower-cases, so "Image " and "IMAGE" both match.
                            if (objtemplateparameters.fieldtype.ToLower().Trim() == "image" ||
                                objtemplateparameters.fieldtype.ToLower().Trim() == "line")
                            {
                                // A datasourcetext of 0, or a blank one, means a fixed picture
                                // stored in the template. Otherwise the picture's file name comes
                                // from the data dictionary.
                                if (objtemplateparameters.datasourcetext == "0" || string.IsNullOrWhiteSpace(objtemplateparameters.datasourcetext))
                                {
                                    // imagestring holds the picture as base64 text. Invalid
                                    // base64, or bytes iTextSharp cannot read, throw outside any
                                    // inner catch and end the job.
                                    if (!string.IsNullOrWhiteSpace(objtemplateparameters.imagestring))
                                    {
                                        byte[] imageBytes = Convert.FromBase64String(objtemplateparameters.imagestring);
                                        iTextSharp.text.Image picture = iTextSharp.text.Image.GetInstance(imageBytes);

                                        // Stored pictures are sized to half the raw imgwidth and
                                        // imgheight, not scaled by points as the position is:
                                        // imgwidth 200 and imgheight 100 give a 100 by 50 image.
                                        // ScaleAbsolute sets the final size, so the picture is
                                        // stretched to that box whatever its aspect ratio.
                                        picture.ScaleToFit(Convert.ToSingle(objtemplateparameters.imgwidth) / 2, Convert.ToSingle(objtemplateparameters.imgheight) / 2);
                                        picture.ScaleAbsolute(Convert.ToSingle(objtemplateparameters.imgwidth) / 2, Convert.ToSingle(objtemplateparameters.imgheight) / 2);
                                        // The picture's lower-left corner goes at (XPos, YPos) in
                                        // page points.
                                        picture.SetAbsolutePosition(XPos, YPos);
                                        // Rotation in degrees, counter-clockwise. A blank
                                        // orientation means 0; non-numeric text throws and ends
                                        // the job.
                                        picture.RotationDegrees = objtemplateparameters.orientation != "" ? Convert.ToSingle(objtemplateparameters.orientation) : 0;
                                        cb.AddImage(picture);
                                    }
                                    else
                                    {
                                        // Fallback picture for an element with no stored bytes,
                                        // read from an Images folder in the same %appdata% folder.
                                        // Unlike a stored picture, it is sized to the full
                                        // imgwidth by imgheight. A missing default.png throws and
                                        // ends the job.
                                        iTextSharp.text.Image picture = iTextSharp.text.Image.GetInstance(Environment.ExpandEnvironmentVariables("%appdata%\\QuickBooks Label Connector\\Images\\default.png"));
                                        picture.ScaleToFit(Convert.ToSingle(objtemplateparameters.imgwidth), Convert.ToSingle(objtemplateparameters.imgheight));
                                        picture.ScaleAbsolute(Convert.ToSingle(objtemplateparameters.imgwidth), Convert.ToSingle(objtemplateparameters.imgheight));
                                        picture.SetAbsolutePosition(XPos, YPos);
                                        picture.RotationDegrees = objtemplateparameters.orientation != "" ? Convert.ToSingle(objtemplateparameters.orientation) : 0;
                                        cb.AddImage(picture);
                                    }
                                }
                                else
                                {                                  
                                    // Any failure while looking up the file name leaves an empty
                                    // name, so the element draws nothing rather than failing the
                                    // job.
                                    try
                                    {
                                        string imgData = string.Empty;

                                        // File name lookup order: first the trimmed, upper-cased
                                        // datasourcetext, then the trimmed, upper-cased
                                        // datasource, else an empty name. A null datasource makes
                                        // Trim throw, and the catch turns that into an empty name.
                                        if (lobjDataExtension.ContainsKey(objtemplateparameters.datasourcetext.Trim().ToUpper()))
                                        {
                                            lobjDataExtension.TryGetValue(objtemplateparameters.datasourcetext.Trim().ToUpper(), out imgData);
                                            val = imgData;
                                        }
                                        else if (lobjDataExtension.ContainsKey(objtemplateparameters.datasource.Trim().ToUpper()))
                                        {
                                            lobjDataExtension.TryGetValue(objtemplateparameters.datasource.Trim().ToUpper(), out imgData);
                                            val = imgData;
                                        }

                                        else
                                        {
                                            val = String.Empty;
                                        }
                                    }
                                    catch (Exception)
                                    {
                                        val = String.Empty;
                                    }
                                    // The default folder for bound pictures. The file name is
                                    // appended after a backslash.
                                    lstrHeaderDirectoryPath = objQBConfiguration.GetLabelConfigSettings("SelectedCustomImageDirectoryPath").ToString();
                                    string imagepath = lstrHeaderDirectoryPath + "\\" + val;
                                    // When SOSyncExcelData is 1 and an Excel path is set, pictures
                                    // are looked for next to that file. The folder part of
                                    // SelectedExcelDirectoryPath then replaces the custom image
                                    // folder.
                                    if (objQBConfiguration.GetLabelConfigSettings("SOSyncExcelData").ToString() == "1" && objQBConfiguration.GetLabelConfigSettings("SelectedExcelDirectoryPath").ToString() != "")
                                    {
                                        lstrHeaderDirectoryPath = objQBConfiguration.GetLabelConfigSettings("SelectedExcelDirectoryPath").ToString();
                                        if (lstrHeaderDirectoryPath != null && lstrHeaderDirectoryPath != "")
                                        {
                                            // GetDirectoryName drops the last path segment: a
                                            // setting of D:\labels\items.xlsx gives D:\labels, and
                                            // the picture path becomes D:\labels\<name>. If the
                                            // setting is itself a folder with no trailing
                                            // backslash, its parent folder is used.
                                            var directory = Path.GetDirectoryName(lstrHeaderDirectoryPath);
                                            imagepath = directory + "\\" + val;
                                        }
                                    }
                                    // A missing file draws nothing for this element. So does an
                                    // empty name, which leaves only the folder path, since
                                    // File.Exists is false for folders.
                                    if (File.Exists(imagepath))
                                    {
                                        iTextSharp.text.Image picture = iTextSharp.text.Image.GetInstance(Environment.ExpandEnvironmentVariables(imagepath));
                                        // Bound pictures get the same halved raw size as stored
                                        // pictures.
                                        picture.ScaleToFit(Convert.ToSingle(objtemplateparameters.imgwidth) / 2, Convert.ToSingle(objtemplateparameters.imgheight) / 2);
                                        picture.ScaleAbsolute(Convert.ToSingle(objtemplateparameters.imgwidth) / 2, Convert.ToSingle(objtemplateparameters.imgheight) / 2);
                                        picture.SetAbsolutePosition(XPos, YPos);
                                        picture.RotationDegrees = objtemplateparameters.orientation != "" ? Convert.ToSingle(objtemplateparameters.orientation) : 0;
                                        cb.AddImage(picture);
                                    }
                                }
                            }
                            else if (objtemplateparameters.fieldtype.ToLower().Trim() == "barcode")
                            {
                                // Code 128. One barcode object serves the whole element, and the
                                // loop over receipt lines overwrites its Code on each line. With
                                // several lines, the barcode shows the value of the last one.
                                if (objtemplateparameters.barcodetype.ToString().ToLower() == "code128")
                                {
                                    Barcode128 barcode = new Barcode128();
                                    // Every receipt line is resolved in turn; only the final Code
                                    // is drawn, after the loop ends.
                                    for (int i = 0; i < objdatasource.Count; i++)
                                    {
                                        string concatValue = string.Empty;
                                        StringBuilder strbldrSalesReceiptLine = new StringBuilder();
                                        // Delimited mode. datasource lists several tokens joined
                                        // by the delimiter; each resolved value is joined back
                                        // with the same delimiter into one barcode value.
                                        if (!string.IsNullOrEmpty(objtemplateparameters.delimiter))
                                        {
                                            splitArry = new List<string>();
                                            // Counts the Static1 tokens already filled on this
                                            // receipt line, so the n-th Static1 in datasource
                                            // takes the n-th ∬-tagged piece of datasourcetext. It
                                            // restarts at 0 for each line.
                                            int i1 = 0;
                                            var lstrbarcodedelimiter = objtemplateparameters.delimiter;
                                            // Each delimiter is swapped for ~ so one Split call
                                            // can cut the string, which means a ~ already inside
                                            // datasource also cuts a token. For datasource "Item
                                            // Name/Number|Static1" with delimiter "|", the tokens
                                            // are "Item Name/Number" and "Static1".
                                            var strSalesReceiptlinestring = objtemplateparameters.datasource.Replace(objtemplateparameters.delimiter, "~");
                                            splitArry = strSalesReceiptlinestring.Split('~').ToList();
                                            foreach (string split in splitArry)
                                            {
                                                {
                                                    // Property lookup by the token, with newlines
                                                    // removed and the result trimmed. GetProperty
                                                    // matches names case-sensitively and returns null
                                                    // when none matches; the later GetValue then throws,
                                                    // and the catch falls back to the dictionary. The
                                                    // keyword tests below compare the untrimmed token,
                                                    // so a token with stray spaces skips them.
                                                    PropertyInfo objProperty = objType.GetProperty(split.ToString().Replace(System.Environment.NewLine, string.Empty).Trim());
                                                    try
                                                    {
                                                        // Keywords are tested before any property read, so a
                                                        // receipt property named like a keyword is never
                                                        // reached through that token.
                                                        if (split.ToString().ToLower() == "static")
                                                            val = objtemplateparameters.testdata.ToString();
                                                        else if (split.ToString().ToLower() == "Static1".ToLower())
                                                        {
                                                            // Worked example: datasource "Static1|Item|Static1",
                                                            // datasourcetext "Static1∬AB|Item|Static1∬CD". The
                                                            // first Static1 has i1 = 0 and takes AB from the
                                                            // first tagged piece, and i1 becomes 1. The second
                                                            // skips "Static1∬AB" (i2 becomes 1), passes "Item",
                                                            // which has no ∬, and takes CD at i2 = 1. When there
                                                            // are fewer tagged pieces than Static1 tokens, val
                                                            // keeps its previous value.
                                                            var strSalesReceiptlinestring1 = objtemplateparameters.datasourcetext.Replace(objtemplateparameters.delimiter, "~");
                                                            var splitArry1 = strSalesReceiptlinestring1.Split('~').ToList();

                                                            int i2 = 0;
                                                            foreach (string split1 in splitArry1)
                                                            {
                                                                // Only the text after the first ∬ is used. A piece
                                                                // without ∬ is neither counted nor used.
                                                                string[] staticvalarray = split1.Split('∬');
                                                                if (staticvalarray.Length > 1)
                                                                {
                                                                    if (i2 == i1)
                                                                    {
                                                                        val = staticvalarray[1];
                                                                        i1++;
                                                                        break;
                                                                    }
                                                                    else
                                                                    {
                                                                        i2++;
                                                                    }
                                                                }

                                                            }
                                                        }
                                                        else if (split.ToString().ToLower() == "TimeStamp".ToLower())
                                                        {
                                                            // Current local time, formatted with the pattern
                                                            // held in ModGlobal.TimeStamp.
                                                            val = System.DateTime.Now.ToString(ModGlobal.TimeStamp);
                                                        }
                                                        else if (split.ToString().ToLower() == "DateStamp".ToLower())
                                                        {
                                                            // DateStamp is now, shifted by ModGlobal.DateShift
                                                            // days and formatted with ModGlobal.DataStamp. A
                                                            // shift of 2 prints the date two days ahead; a
                                                            // negative shift moves back.
                                                            var dateShift = System.DateTime.Now;
                                                            dateShift = dateShift.AddDays(ModGlobal.DateShift);
                                                            val = dateShift.ToString(System.Convert.ToString(ModGlobal.DataStamp));
                                                        }
                                                        else if (split.ToString().ToLower() == "itemincrement")
                                                        {
                                                            // itemincrement counts pages only for items whose
                                                            // ItemType is exactly "Assembly", compared
                                                            // case-sensitively: on passes 1, 2 and 3 they print
                                                            // 1, 2 and 3. Every other item type prints 1 on
                                                            // every page.
                                                            if (ItemType != "Assembly")
                                                            {
                                                                val = "1";
                                                            }
                                                            else
                                                            {
                                                                val = printquantity.ToString();
                                                            }
                                                        }
                                                        else if (split.ToString().ToLower() == "PrintLblQty".ToLower())
                                                        {
                                                            // PrintLblQty and QtyOnLabel are stored as integers;
                                                            // the append below writes their text form into the
                                                            // joined value.
                                                            val = Convert.ToInt32(prntlblqty);
                                                        }
                                                        else if (split.ToString().ToLower() == "QtyOnLabel".ToLower())
                                                        {
                                                            val = QtyOnLabel;
                                                        }
                                                        else if ((split.ToString().ToLower()) == ("Item Name/Number".ToLower()) && objQBConfiguration.GetLabelConfigSettings("SubItemOfBarcode") == "1" && !string.IsNullOrEmpty(((clsSalesReceiptLineItems)objdatasource[(int)i]).SubItemof))
                                                        {
                                                            // When SubItemOfBarcode is "1" and the current receipt
                                                            // line has a SubItemof value, the item name token
                                                            // uses that line's SalesReceiptItemName.
                                                            val = ((clsSalesReceiptLineItems)objdatasource[(int)i]).SalesReceiptItemName.ToString();
                                                        }
                                                        else
                                                            val = objProperty.GetValue((objdatasource[(int)i]), null);
                                                    }
                                                    catch (Exception)
                                                    {
                                                        // Any failure while resolving a token lands here,
                                                        // including a property that does not exist. val is
                                                        // cleared, then lobjDataExtension is tried with the
                                                        // trimmed, upper-cased token, then with the whole
                                                        // datasource string. If neither key exists, the
                                                        // token contributes nothing.
                                                        val = String.Empty;
                                                        try
                                                        {
                                                            string strval = string.Empty;
                                                            if (lobjDataExtension.ContainsKey(split.Trim().ToUpper()))
                                                            {
                                                                lobjDataExtension.TryGetValue(split.Trim().ToUpper(), out strval);
                                                                val = strval;
                                                            }
                                                            else if (lobjDataExtension.ContainsKey(objtemplateparameters.datasource.Trim().ToUpper()))
                                                            {
                                                                lobjDataExtension.TryGetValue(objtemplateparameters.datasource.Trim().ToUpper(), out strval);
                                                                val = strval;
                                                            }
                                                            else
                                                            {
                                                                val = String.Empty;
                                                            }
                                                        }
                                                        catch (Exception)
                                                        {
                                                            val = String.Empty;
                                                        }
                                                    }
                                                    // Null and empty values are skipped together with
                                                    // their delimiter, so a missing field leaves no
                                                    // empty slot: values A, empty and C give A|C.
                                                    if (!string.IsNullOrEmpty(Convert.ToString(val)))
                                                    {
                                                        strbldrSalesReceiptLine.Append(val);
                                                        strbldrSalesReceiptLine.Append(lstrbarcodedelimiter);
                                                    }
                                                }
                                            }
                                            // Every appended value is followed by the delimiter,
                                            // so removing delimiter.Length characters from the end
                                            // strips the last one: "A|B|" becomes "A|B". If
                                            // nothing was appended, val keeps the last token's
                                            // value, which can then only be null or empty.
                                            if (strbldrSalesReceiptLine.Length != 0)
                                            {
                                                val = strbldrSalesReceiptLine.ToString().Remove(strbldrSalesReceiptLine.Length - objtemplateparameters.delimiter.Length, objtemplateparameters.delimiter.Length);
                                                // Each "∬∬" pair is deleted from the joined value
                                                // and each "--" becomes one space, so "A--B" prints
                                                // as "A B".
                                                val = val.ToString().Replace("∬∬", "");
                                                val = val.ToString().Replace("--", " ");
                                            }
                                        }
                                        else
                                        {
                                            // Single-field mode. datasourcetext names one property
                                            // or keyword for the whole barcode value.
                                            PropertyInfo objProperty = objType.GetProperty(objtemplateparameters.datasourcetext.ToString().Replace(System.Environment.NewLine, string.Empty).Trim());

                                            try
                                            {
                                                // Same keyword order as the delimited case, plus
                                                // salesprice and the item reference name. Static1 is
                                                // not recognised in this mode.
                                                if (objtemplateparameters.datasourcetext.ToString().ToLower() == "static")
                                                    val = objtemplateparameters.testdata.ToString();
                                                else if (objtemplateparameters.datasourcetext.ToString().ToLower() == "TimeStamp".ToLower())
                                                {
                                                    val = System.DateTime.Now.ToString(ModGlobal.TimeStamp);
                                                }
                                                else if (objtemplateparameters.datasourcetext.ToString().ToLower() == "DateStamp".ToLower())
                                                {
                                                    var dateShift = System.DateTime.Now;
                                                    dateShift = dateShift.AddDays(ModGlobal.DateShift);
                                                    val = dateShift.ToString(System.Convert.ToString(ModGlobal.DataStamp));
                                                }
                                                else if (objtemplateparameters.datasourcetext.ToString().ToLower() == "itemincrement")
                                                {
                                                    if (ItemType != "Assembly")
                                                    {
                                                        val = "1";
                                                    }
                                                    else
                                                    {
                                                        val = printquantity.ToString();
                                                    }
                                                }
                                                else if (objtemplateparameters.datasourcetext.ToString().ToLower() == "PrintLblQty".ToLower())
                                                {
                                                    val = Convert.ToInt32(prntlblqty);

                                                }
                                                else if (objtemplateparameters.datasourcetext.ToString().ToLower() == "QtyOnLabel".ToLower())
                                                {
                                                    val = QtyOnLabel;
                                                }

                                                else if ((objtemplateparameters.datasourcetext.ToLower()) == ("salesprice"))
                                                {

                                                    // salesprice reads the property named by
                                                    // datasourcetext and formats it with two decimals
                                                    // when it parses as a number. A null property value
                                                    // makes val.ToString() throw, and the catch then
                                                    // tries the dictionary.
                                                    val = objProperty.GetValue((objdatasource[(int)i]), null);
                                                    double num;
                                                    bool isNum = Double.TryParse(val.ToString(), out num);
                                                    if (isNum)
                                                    {
                                                        // N2 follows the current culture: 1234.5 becomes
                                                        // 1,234.50 with a comma group separator, and 12
                                                        // becomes 12.00.
                                                        val = Convert.ToDouble(val.ToString()).ToString("N2");
                                                    }
                                                    else
                                                    {
                                                        val = val.ToString();
                                                    }
                                                }
                                                 else if ((objtemplateparameters.datasourcetext.ToLower()) == ("SalesReceiptLineItemRefFullName".ToLower()) && objQBConfiguration.GetLabelConfigSettings("SubItemOfBarcode") == "1" && !string.IsNullOrEmpty(((clsSalesReceiptLineItems)objdatasource[(int)i]).SubItemof))
                                                {
                                                    val = ((clsSalesReceiptLineItems)objdatasource[(int)i]).SalesReceiptItemName.ToString();
                                                }
                                                else
                                                    val = objProperty.GetValue((objdatasource[(int)i]), null);
                                            }
                                            catch (Exception)
                                            {
                                                // Fallback order in single-field mode: the trimmed,
                                                // upper-cased datasourcetext key, then the
                                                // datasource key, else an empty value.
                                                val = String.Empty;
                                                try
                                                {
                                                    string strval = string.Empty;
                                                    if (lobjDataExtension.ContainsKey(objtemplateparameters.datasourcetext.Trim().ToUpper()))
                                                    {
                                                        lobjDataExtension.TryGetValue(objtemplateparameters.datasourcetext.Trim().ToUpper(), out strval);
                                                        val = strval;
                                                    }
                                                    else if (lobjDataExtension.ContainsKey(objtemplateparameters.datasource.Trim().ToUpper()))
                                                    {
                                                        lobjDataExtension.TryGetValue(objtemplateparameters.datasource.Trim().ToUpper(), out strval);
                                                        val = strval;
                                                    }
                                                    else
                                                    {
                                                        val = String.Empty;
                                                    }
                                                }
                                                catch (Exception)
                                                {
                                                    val = String.Empty;
                                                }
                                            }
                                        }

                                        // A salesprice value is formatted with N2 once more for
                                        // the barcode. Double.TryParse accepts the group
                                        // separators N2 added, so 1,234.50 stays 1,234.50. Any
                                        // other value goes in as its text, and null becomes an
                                        // empty code.
                                        if (objtemplateparameters.datasourcetext.ToLower().Trim() == "salesprice" && val != null)
                                        {
                                            double num1;
                                            bool isNum1 = Double.TryParse(val.ToString(), out num1);
                                            if (isNum1)
                                            {
                                                barcode.Code = Convert.ToDouble(val.ToString()).ToString("N2");
                                            }
                                            else
                                            {
                                                barcode.Code = val != null ? val.ToString() : string.Empty;
                                            }
                                        }
                                        else
                                        {
                                            barcode.Code = val != null ? val.ToString() : string.Empty;
                                        }
                                    }
                                    // Rendering options are set once, after the line loop, on the
                                    // barcode that holds the final value.
                                    barcode.StartStopText = false;
                                    barcode.CodeType = Barcode128.EAN13;
                                    barcode.ChecksumText = true;
                                    barcode.GenerateChecksum = true;
                                    barcode.Extended = true;
                                    // Errors from drawing this barcode are caught below and skip
                                    // only this element.
                                    try
                                    {
                                        // A null or empty code draws nothing for this element.
                                        if (barcode.Code != null && barcode.Code != string.Empty)
                                        {
                                            // Human-readable text is shown only when the font size
                                            // is non-zero and barcharvisible converts to true.
                                            // Convert.ToBoolean reads null as false but throws on
                                            // text other than True or False, and the catch then
                                            // skips this element.
                                            if (iFontSize == 0 || !Convert.ToBoolean(objtemplateparameters.barcharvisible))
                                            {
                                                barcode.Font = null;
                                            }
                                            else
                                            {
                                                // Built-in Helvetica with CP1252 encoding, not
                                                // embedded. The text size follows the element's
                                                // fontsize.
                                                barcode.Font = BaseFont.CreateFont(BaseFont.HELVETICA, BaseFont.CP1252, false);
                                                barcode.Size = iFontSize;
                                                // DataCharView 0 gives a negative baseline, which
                                                // iTextSharp barcodes use to place the text above
                                                // the bars. The offset is the font size rounded to
                                                // an integer, then divided by 4 with integer
                                                // division: size 10 gives -2 and size 7 gives -1.
                                                // Any other value puts the text one font size below
                                                // the bars.
                                                if (Convert.ToInt32(objtemplateparameters.DataCharView) == 0)
                                                {
                                                    barcode.Baseline = Convert.ToSingle(-(Convert.ToInt32(iFontSize) / 4));
                                                }
                                                else
                                                {
                                                    barcode.Baseline = Convert.ToSingle(iFontSize);
                                                }
                                                // DataCharAlign 0, 1 and 2 select left, centre and
                                                // right for the text; any other number centres it.
                                                // Non-numeric text throws and skips the element.
                                                switch (Convert.ToInt32(objtemplateparameters.DataCharAlign))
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
                                            {
                                                // X is the width of the narrowest bar, taken from
                                                // the raw imgwidth without scaling by points. A
                                                // larger value widens the whole barcode in
                                                // proportion.
                                                barcode.X = Convert.ToSingle(objtemplateparameters.imgwidth);
                                                // Bars and text are both drawn in black.
                                                iTextSharp.text.Image image = barcode.CreateImageWithBarcode(cb, BaseColor.BLACK, BaseColor.BLACK);
                                                // Only the height is forced. The width stays as
                                                // generated, and the height becomes imgheight in
                                                // points with the text included, so an imgheight of
                                                // 0.5 gives an image 48 points tall.
                                                image.ScaleAbsolute(image.Width, (float)QRCodes);
                                                // LabelAlign "1" centres the barcode on the page
                                                // along the axis it runs on. Any other value keeps
                                                // the template position.
                                                if (objtemplateparameters.LabelAlign == "1")
                                                {
                                                    if (Convert.ToSingle(objtemplateparameters.orientation) == 0 || Convert.ToSingle(objtemplateparameters.orientation) == 180)
                                                    {
                                                        // Horizontal centring for upright or upside-down
                                                        // barcodes: on a 384-point page, a 120-point image
                                                        // starts at 192 - 60 = 132. A blank orientation
                                                        // fails Convert.ToSingle here and skips the element.
                                                        image.SetAbsolutePosition((iBarcodeWidth / 2) - (image.Width / 2), YPos);
                                                    }
                                                    else if (Convert.ToSingle(objtemplateparameters.orientation) == 90 || Convert.ToSingle(objtemplateparameters.orientation) == 270)
                                                    {
                                                        // At 90 and 270 degrees the image's width runs up
                                                        // the page, so it is centred on half the page height
                                                        // instead, with X kept at the template position.
                                                        image.SetAbsolutePosition(XPos, (iBarcodeHeight / 2) - (image.Width / 2));
                                                    }
                                                    else
                                                    {
                                                        image.SetAbsolutePosition(XPos, YPos);
                                                    }
                                                }
                                                else
                                                {

                                                    image.SetAbsolutePosition(XPos, YPos);
                                                }
                                                // iTextSharp turns the image counter-clockwise by
                                                // this many degrees. A blank orientation means 0.
                                                image.RotationDegrees = objtemplateparameters.orientation != "" ? Convert.ToSingle(objtemplateparameters.orientation) : 0;
                                                cb.AddImage(image);
                                            }
                                        }
                                    }
                                    catch (Exception)

                                    {
                                        // A failure while drawing skips only this element; the
                                        // loop moves on to the next one.
                                        continue;
                                    }
                                    // Ends this element, so none of the later barcode type checks
                                    // runs for it.
                                    continue;
                                }
                                #region QR code
                                // QR code. The value is gathered much as for Code 128, but into a
                                // string, and the QR code is drawn once after all receipt lines
                                // are read.
                                if (objtemplateparameters.barcodetype.ToString().ToLower() == "qrcode")
                                {
                                    string lstrvalbarcode = string.Empty;
                                    string lstrvalbarcode1 = string.Empty;
                                    // Declared outside the line loop, so in delimited mode the
                                    // values of every receipt line accumulate. Two lines that each
                                    // resolve to A|B give A|B|A|B|, which is trimmed to A|B|A|B.
                                    StringBuilder strbldrSalesReceiptLine = new StringBuilder();
                                    for (int i = 0; i < objdatasource.Count; i++)
                                    {
                                        // Delimited mode splits datasource into tokens exactly as
                                        // in the Code 128 branch.
                                        if (!string.IsNullOrEmpty(objtemplateparameters.delimiter))
                                        {
                                            splitArry = new List<string>();
                                            int i1 = 0;
                                            var lstrbarcodedelimiter = objtemplateparameters.delimiter;
                                            var strSalesReceiptlinestring = objtemplateparameters.datasource.Replace(objtemplateparameters.delimiter, "~");
                                            splitArry = strSalesReceiptlinestring.Split('~').ToList();
                                            foreach (string split in splitArry)
                                            {
                                                {
                                                    // Token resolution matches Code 128: the property
                                                    // name is the trimmed token, while keywords are
                                                    // compared against the untrimmed token.
                                                    PropertyInfo objProperty = objType.GetProperty(split.ToString().Replace(System.Environment.NewLine, string.Empty).Trim());
                                                    try
                                                    {
                                                        if (split.ToString().ToLower() == "static")
                                                            val = objtemplateparameters.testdata.ToString();
                                                        else if (split.ToString().ToLower() == "Static1".ToLower())
                                                        {
                                                            // Static1 pairing works as in Code 128; i1 restarts
                                                            // at 0 for each receipt line.
                                                            var strSalesReceiptlinestring1 = objtemplateparameters.datasourcetext.Replace(objtemplateparameters.delimiter, "~");
                                                            var splitArry1 = strSalesReceiptlinestring1.Split('~').ToList();

                                                            int i2 = 0;
                                                            foreach (string split1 in splitArry1)
                                                            {
                                                                string[] staticvalarray = split1.Split('∬');
                                                                if (staticvalarray.Length > 1)
                                                                {
                                                                    if (i2 == i1)
                                                                    {
                                                                        val = staticvalarray[1];
                                                                        i1++;
                                                                        break;
                                                                    }
                                                                    else
                                                                    {
                                                                        i2++;
                                                                    }
                                                                }

                                                            }
                                                        }
                                                        else if (split.ToString().ToLower() == "timestamp")
                                                        {
                                                            val = System.DateTime.Now.ToString(ModGlobal.TimeStamp);
                                                        }
                                                        else if (split.ToString().ToLower() == "DateStamp".ToLower())
                                                        {
                                                            var dateShift = System.DateTime.Now;
                                                            dateShift = dateShift.AddDays(ModGlobal.DateShift);
                                                            val = dateShift.ToString(System.Convert.ToString(ModGlobal.DataStamp));
                                                        }
                                                        else if (split.ToString().ToLower() == "itemincrement")
                                                        {
                                                            // itemincrement prints the page counter for Assembly
                                                            // items and 1 for all others.
                                                            if (ItemType != "Assembly")
                                                            {
                                                                val = "1";
                                                            }
                                                            else
                                                            {
                                                                val = printquantity.ToString();
                                                            }
                                                        }
                                                        else if (split.ToString().ToLower() == "QtyOnLabel".ToLower())
                                                        {
                                                            val = QtyOnLabel;
                                                        }
                                                        else if (split.ToString().ToLower() == "PrintLblQty".ToLower())
                                                        {
                                                            val = Convert.ToInt32(prntlblqty);
                                                        }
                                                        else if ((split.ToString().ToLower()) == ("Item Name/Number".ToLower()) && objQBConfiguration.GetLabelConfigSettings("SubItemOfBarcode") == "1" && !string.IsNullOrEmpty(((clsSalesReceiptLineItems)objdatasource[(int)i]).SubItemof))
                                                        {
                                                            // When SubItemOfBarcode is "1" and the line has a
                                                            // SubItemof value, the item name token takes
                                                            // SalesReceiptItemName.
                                                            val = ((clsSalesReceiptLineItems)objdatasource[(int)i]).SalesReceiptItemName.ToString();
                                                        }
                                                        else
                                                            val = objProperty.GetValue((objdatasource[(int)i]), null);

                                                        // Here the append sits inside the try, so a token
                                                        // whose lookup throws adds a value only if the catch
                                                        // finds it in the dictionary.
                                                        if (!string.IsNullOrEmpty(Convert.ToString(val)))
                                                        {
                                                            strbldrSalesReceiptLine.Append(val);
                                                            strbldrSalesReceiptLine.Append(lstrbarcodedelimiter);
                                                        }
                                                    }
                                                    catch (Exception)
                                                    {
                                                        // Unlike Code 128, this fallback tries only the
                                                        // token's own key, not the whole datasource string,
                                                        // and leaves val unchanged when the key is missing.
                                                        try
                                                        {
                                                            string strval = string.Empty;
                                                            if (lobjDataExtension.ContainsKey(split.ToString().Trim().ToUpper()))
                                                            {
                                                                lobjDataExtension.TryGetValue(split.ToString().Trim().ToUpper(), out strval);
                                                                val = strval;
                                                                if (!string.IsNullOrEmpty(Convert.ToString(val)))
                                                                {
                                                                    strbldrSalesReceiptLine.Append(val);
                                                                    strbldrSalesReceiptLine.Append(lstrbarcodedelimiter);
                                                                }
                                                            }

                                                        }
                                                        catch (Exception)
                                                        {
                                                            val = String.Empty;
                                                        }
                                                    }
                                                }
                                            }
                                            // lstrvalbarcode is rebuilt from the whole builder
                                            // after each line, so after the last line it holds the
                                            // joined values of every line.
                                            if (strbldrSalesReceiptLine.Length != 0)
                                            {
                                                lstrvalbarcode = strbldrSalesReceiptLine.ToString().Remove(strbldrSalesReceiptLine.Length - objtemplateparameters.delimiter.Length, objtemplateparameters.delimiter.Length);
                                                lstrvalbarcode = lstrvalbarcode.Replace("∬∬", "");
                                                lstrvalbarcode = lstrvalbarcode.Replace("--", " ");
                                            }
                                        }
                                        else
                                        {
                                            // Single-field QR value, resolved by the same keyword
                                            // list as single-field Code 128.
                                            PropertyInfo objProperty = objType.GetProperty(objtemplateparameters.datasourcetext.ToString().Replace(System.Environment.NewLine, string.Empty).Trim());
                                            try
                                            {
                                                if (objtemplateparameters.datasourcetext.ToString().ToLower() == "static")
                                                    val = objtemplateparameters.testdata.ToString();
                                                else if (objtemplateparameters.datasourcetext.ToString().ToLower() == "TimeStamp".ToLower())
                                                {
                                                    val = System.DateTime.Now.ToString(ModGlobal.TimeStamp);
                                                }
                                                else if (objtemplateparameters.datasourcetext.ToString().ToLower() == "DateStamp".ToLower())
                                                {
                                                    var dateShift = System.DateTime.Now;
                                                    dateShift = dateShift.AddDays(ModGlobal.DateShift);
                                                    val = dateShift.ToString(System.Convert.ToString(ModGlobal.DataStamp));
                                                }
                                                else if (objtemplateparameters.datasourcetext.ToString().ToLower() == "itemincrement")
                                                {
                                                    if (ItemType != "Assembly")
                                                    {
                                                        val = "1";
                                                    }
                                                    else
                                                    {
                                                        val = printquantity.ToString();
                                                    }
                                                }
                                                else if (objtemplateparameters.datasourcetext.ToString().ToLower() == "PrintLblQty".ToLower())
                                                {
                                                    val = Convert.ToInt32(prntlblqty);

                                                }
                                                else if (objtemplateparameters.datasourcetext.ToString().ToLower() == "QtyOnLabel".ToLower())
                                                {
                                                    val = QtyOnLabel;
                                                }

                                                else if ((objtemplateparameters.datasourcetext.ToLower()) == ("salesprice"))
                                                {

                                                    // salesprice is formatted with two decimals when it
                                                    // parses; a null property value throws, and the
                                                    // catch tries the dictionary.
                                                    val = objProperty.GetValue((objdatasource[(int)i]), null);
                                                    double num;
                                                    bool isNum = Double.TryParse(val.ToString(), out num);
                                                    if (isNum)
                                                    {
                                                        val = Convert.ToDouble(val.ToString()).ToString("N2");
                                                    }
                                                    else
                                                    {
                                                        val = val.ToString();
                                                    }
                                                }
                                                else if ((objtemplateparameters.datasourcetext.ToLower()) == ("SalesReceiptLineItemRefFullName".ToLower()) && objQBConfiguration.GetLabelConfigSettings("SubItemOfBarcode") == "1" && !string.IsNullOrEmpty(((clsSalesReceiptLineItems)objdatasource[(int)i]).SubItemof))
                                                {
                                                    val = ((clsSalesReceiptLineItems)objdatasource[(int)i]).SalesReceiptItemName.ToString();
                                                }

                                                else
                                                    val = objProperty.GetValue((objdatasource[(int)i]), null);
                                            }
                                            catch (Exception)
                                            {
                                                // Single-field fallback: the datasourcetext key,
                                                // then the datasource key, else empty.
                                                val = String.Empty;
                                                try
                                                {
                                                    string strval = string.Empty;
                                                    if (lobjDataExtension.ContainsKey(objtemplateparameters.datasourcetext.Trim().ToUpper()))
                                                    {
                                                        lobjDataExtension.TryGetValue(objtemplateparameters.datasourcetext.Trim().ToUpper(), out strval);
                                                        val = strval;
                                                    }
                                                    else if (lobjDataExtension.ContainsKey(objtemplateparameters.datasource.Trim().ToUpper()))
                                                    {
                                                        lobjDataExtension.TryGetValue(objtemplateparameters.datasource.Trim().ToUpper(), out strval);
                                                        val = strval;
                                                    }
                                                    else
                                                    {
                                                        val = String.Empty;
                                                    }
                                                }
                                                catch (Exception)
                                                {
                                                    val = String.Empty;
                                                }
                                            }
                                            // In single-field mode each line replaces the value,
                                            // so the last receipt line wins.
                                            lstrvalbarcode = Convert.ToString(val);
                                        }
                                    }

                                    // Any failure in building or placing the QR code skips only
                                    // this element.
                                    try
                                    {
                                        // A blank or whitespace value draws nothing.
                                        if (!string.IsNullOrWhiteSpace(lstrvalbarcode))
                                        {
                                            // Requested side = (imgwidth + 0.25) scaled by points
                                            // and rounded: imgwidth 1 gives 1.25 / 0.010416 ≈
                                            // 120.01, so 120. imgwidth is converted before the
                                            // blank check on the next line, so a blank imgwidth
                                            // throws here and skips the element.
                                            lsngQRSize = Convert.ToDouble(objtemplateparameters.imgwidth) + 0.25;
                                            lsngnstrQRcode = objtemplateparameters.imgwidth != "" ? lsngQRSize / points : 0;
                                            // Math.Round on a decimal rounds halves to the nearest
                                            // even number, so 120.5 becomes 120 and 121.5 becomes
                                            // 122.
                                            QRcodeSize = (Int32)Math.Round(Convert.ToDecimal(lsngnstrQRcode));
                                            // The same clean-up as the delimited join, so
                                            // single-field values lose "∬∬" and have "--" turned
                                            // into a space too.
                                            lstrvalbarcode = lstrvalbarcode.Replace("∬∬", "");
                                            lstrvalbarcode = lstrvalbarcode.Replace("--", " ");
                                            // No encoding hints are passed, so iTextSharp's
                                            // defaults apply.
                                            iTextSharp.text.pdf.BarcodeQRCode BarQR = new BarcodeQRCode(lstrvalbarcode, QRcodeSize, QRcodeSize, null);
                                            iTextSharp.text.Image img = BarQR.GetImage();

                                            // Same placement rule as the linear barcodes, using
                                            // the generated image's width.
                                            if (objtemplateparameters.LabelAlign == "1")
                                            {
                                                if (Convert.ToSingle(objtemplateparameters.orientation) == 0 || Convert.ToSingle(objtemplateparameters.orientation) == 180)
                                                {
                                                    // On a 384-point page, a 120-point QR image starts
                                                    // at x = 132.
                                                    img.SetAbsolutePosition((iBarcodeWidth / 2) - (img.Width / 2), YPos);
                                                }
                                                else if (Convert.ToSingle(objtemplateparameters.orientation) == 90 || Convert.ToSingle(objtemplateparameters.orientation) == 270)
                                                {
                                                    img.SetAbsolutePosition(XPos, (iBarcodeHeight / 2) - (img.Width / 2));
                                                }
                                                else
                                                {
                                                    img.SetAbsolutePosition(XPos, YPos);
                                                }
                                            }

                                            else
                                            {
                                                img.SetAbsolutePosition(XPos, YPos);
                                            }

                                            // Rotation counter-clockwise in degrees; a blank
                                            // orientation means 0.
                                            img.RotationDegrees = objtemplateparameters.orientation != "" ? Convert.ToSingle(objtemplateparameters.orientation) : 0;
                                            cb.AddImage(img);
                                        }
                                    }
                                    catch (Exception)
                                    {
                                        continue;
                                    }
                                    // Ends this element so the data matrix, UPC-A and Code 39
                                    // checks do not run for it.
                                    continue;

                                }
                                #endregion

                                #region datamatrix code
                                // Data matrix. Value gathering is identical to the QR branch,
                                // including the builder that spans all receipt lines; drawing goes
                                // through ZXing.
                                if (objtemplateparameters.barcodetype.ToString().ToLower() == "datamatrix")
                                {
                                    string lstrvalbarcode = string.Empty;
                                    string lstrvalbarcode1 = string.Empty;
                                    // Outside the line loop, so delimited values from every
                                    // receipt line accumulate, as in the QR branch.
                                    StringBuilder strbldrSalesReceiptLine = new StringBuilder();
                                    for (int i = 0; i < objdatasource.Count; i++)
                                    {
                                        if (!string.IsNullOrEmpty(objtemplateparameters.delimiter))
                                        {
                                            splitArry = new List<string>();
                                            int i1 = 0;
                                            var lstrbarcodedelimiter = objtemplateparameters.delimiter;
                                            var strSalesReceiptlinestring = objtemplateparameters.datasource.Replace(objtemplateparameters.delimiter, "~");
                                            splitArry = strSalesReceiptlinestring.Split('~').ToList();
                                            foreach (string split in splitArry)
                                            {
                                                {
                                                    // Same token resolution: the property name is the
                                                    // trimmed token, while keywords are compared against
                                                    // the untrimmed token.
                                                    PropertyInfo objProperty = objType.GetProperty(split.ToString().Replace(System.Environment.NewLine, string.Empty).Trim());
                                                    try
                                                    {
                                                        if (split.ToString().ToLower() == "static")
                                                            val = objtemplateparameters.testdata.ToString();
                                                        else if (split.ToString().ToLower() == "Static1".ToLower())
                                                        {
                                                            var strSalesReceiptlinestring1 = objtemplateparameters.datasourcetext.Replace(objtemplateparameters.delimiter, "~");
                                                            var splitArry1 = strSalesReceiptlinestring1.Split('~').ToList();

                                                            int i2 = 0;
                                                            foreach (string split1 in splitArry1)
                                                            {
                                                                string[] staticvalarray = split1.Split('∬');
                                                                if (staticvalarray.Length > 1)
                                                                {
                                                                    if (i2 == i1)
                                                                    {
                                                                        val = staticvalarray[1];
                                                                        i1++;
                                                                        break;
                                                                    }
                                                                    else
                                                                    {
                                                                        i2++;
                                                                    }
                                                                }

                                                            }
                                                        }
                                                        else if (split.ToString().ToLower() == "timestamp")
                                                        {
                                                            val = System.DateTime.Now.ToString(ModGlobal.TimeStamp);
                                                        }
                                                        else if (split.ToString().ToLower() == "DateStamp".ToLower())
                                                        {
                                                            var dateShift = System.DateTime.Now;
                                                            dateShift = dateShift.AddDays(ModGlobal.DateShift);
                                                            val = dateShift.ToString(System.Convert.ToString(ModGlobal.DataStamp));
                                                        }
                                                        else if (split.ToString().ToLower() == "itemincrement")
                                                        {
                                                            if (ItemType != "Assembly")
                                                            {
                                                                val = "1";
                                                            }
                                                            else
                                                            {
                                                                val = printquantity.ToString();
                                                            }
                                                        }
                                                        else if (split.ToString().ToLower() == "QtyOnLabel".ToLower())
                                                        {
                                                            val = QtyOnLabel;
                                                        }
                                                        else if (split.ToString().ToLower() == "PrintLblQty".ToLower())
                                                        {
                                                            val = Convert.ToInt32(prntlblqty);
                                                        }
                                                        else if ((split.ToString().ToLower()) == ("Item Name/Number".ToLower()) && objQBConfiguration.GetLabelConfigSettings("SubItemOfBarcode") == "1" && !string.IsNullOrEmpty(((clsSalesReceiptLineItems)objdatasource[(int)i]).SubItemof))
                                                        {
                                                            val = ((clsSalesReceiptLineItems)objdatasource[(int)i]).SalesReceiptItemName.ToString();
                                                        }
                                                        else
                                                            val = objProperty.GetValue((objdatasource[(int)i]), null);

                                                        if (!string.IsNullOrEmpty(Convert.ToString(val)))
                                                        {
                                                            // Only values resolved without an exception are
                                                            // appended here.
                                                            strbldrSalesReceiptLine.Append(val);
                                                            strbldrSalesReceiptLine.Append(lstrbarcodedelimiter);
                                                        }
                                                    }
                                                    catch (Exception)
                                                    {
                                                        // The fallback tries only the token's own dictionary
                                                        // key and appends what it finds.
                                                        try
                                                        {
                                                            string strval = string.Empty;
                                                            if (lobjDataExtension.ContainsKey(split.ToString().Trim().ToUpper()))
                                                            {
                                                                lobjDataExtension.TryGetValue(split.ToString().Trim().ToUpper(), out strval);
                                                                val = strval;
                                                                if (!string.IsNullOrEmpty(Convert.ToString(val)))
                                                                {
                                                                    strbldrSalesReceiptLine.Append(val);
                                                                    strbldrSalesReceiptLine.Append(lstrbarcodedelimiter);
                                                                }
                                                            }

                                                        }
                                                        catch (Exception)
                                                        {
                                                            val = String.Empty;
                                                        }
                                                    }
                                                }
                                            }
                                            if (strbldrSalesReceiptLine.Length != 0)
                                            {
                                                // After the last line this holds all lines' values
                                                // joined by the delimiter, with "∬∬" removed and
                                                // "--" turned into a space.
                                                lstrvalbarcode = strbldrSalesReceiptLine.ToString().Remove(strbldrSalesReceiptLine.Length - objtemplateparameters.delimiter.Length, objtemplateparameters.delimiter.Length);
                                                lstrvalbarcode = lstrvalbarcode.Replace("∬∬", "");
                                                lstrvalbarcode = lstrvalbarcode.Replace("--", " ");
                                            }
                                        }
                                        else
                                        {
                                            // Single-field data matrix value, resolved like
                                            // single-field Code 128.
                                            PropertyInfo objProperty = objType.GetProperty(objtemplateparameters.datasourcetext.ToString().Replace(System.Environment.NewLine, string.Empty).Trim());
                                            try
                                            {
                                                if (objtemplateparameters.datasourcetext.ToString().ToLower() == "static")
                                                    val = objtemplateparameters.testdata.ToString();
                                                else if (objtemplateparameters.datasourcetext.ToString().ToLower() == "TimeStamp".ToLower())
                                                {
                                                    val = System.DateTime.Now.ToString(ModGlobal.TimeStamp);
                                                }
                                                else if (objtemplateparameters.datasourcetext.ToString().ToLower() == "DateStamp".ToLower())
                                                {
                                                    var dateShift = System.DateTime.Now;
                                                    dateShift = dateShift.AddDays(ModGlobal.DateShift);
                                                    val = dateShift.ToString(System.Convert.ToString(ModGlobal.DataStamp));
                                                }
                                                else if (objtemplateparameters.datasourcetext.ToString().ToLower() == "itemincrement")
                                                {
                                                    if (ItemType != "Assembly")
                                                    {
                                                        val = "1";
                                                    }
                                                    else
                                                    {
                                                        val = printquantity.ToString();
                                                    }
                                                }
                                                else if (objtemplateparameters.datasourcetext.ToString().ToLower() == "PrintLblQty".ToLower())
                                                {
                                                    val = Convert.ToInt32(prntlblqty);

                                                }
                                                else if (objtemplateparameters.datasourcetext.ToString().ToLower() == "QtyOnLabel".ToLower())
                                                {
                                                    val = QtyOnLabel;
                                                }

                                                else if ((objtemplateparameters.datasourcetext.ToLower()) == ("salesprice"))
                                                {

                                                    val = objProperty.GetValue((objdatasource[(int)i]), null);
                                                    double num;
                                                    bool isNum = Double.TryParse(val.ToString(), out num);
                                                    if (isNum)
                                                    {
                                                        val = Convert.ToDouble(val.ToString()).ToString("N2");
                                                    }
                                                    else
                                                    {
                                                        val = val.ToString();
                                                    }
                                                }
                                                else if ((objtemplateparameters.datasourcetext.ToLower()) == ("SalesReceiptLineItemRefFullName".ToLower()) && objQBConfiguration.GetLabelConfigSettings("SubItemOfBarcode") == "1" && !string.IsNullOrEmpty(((clsSalesReceiptLineItems)objdatasource[(int)i]).SubItemof))
                                                {
                                                    val = ((clsSalesReceiptLineItems)objdatasource[(int)i]).SalesReceiptItemName.ToString();
                                                }

                                                else
                                                    val = objProperty.GetValue((objdatasource[(int)i]), null);
                                            }
                                            catch (Exception)
                                            {
                                                val = String.Empty;
                                                try
                                                {
                                                    string strval = string.Empty;
                                                    if (lobjDataExtension.ContainsKey(objtemplateparameters.datasourcetext.Trim().ToUpper()))
                                                    {
                                                        lobjDataExtension.TryGetValue(objtemplateparameters.datasourcetext.Trim().ToUpper(), out strval);
                                                        val = strval;
                                                    }
                                                    else if (lobjDataExtension.ContainsKey(objtemplateparameters.datasource.Trim().ToUpper()))
                                                    {
                                                        lobjDataExtension.TryGetValue(objtemplateparameters.datasource.Trim().ToUpper(), out strval);
                                                        val = strval;
                                                    }
                                                    else
                                                    {
                                                        val = String.Empty;
                                                    }
                                                }
                                                catch (Exception)
                                                {
                                                    val = String.Empty;
                                                }
                                            }
                                            // Each line replaces the value, so the last receipt
                                            // line is encoded.
                                            lstrvalbarcode = Convert.ToString(val);
                                        }
                                    }

                                    try
                                    {
                                        // A blank value draws nothing.
                                        if (!string.IsNullOrWhiteSpace(lstrvalbarcode))
                                        {
                                            // Width and height both come from imgwidth, as a whole
                                            // number sent to ZXing without scaling by points,
                                            // unlike the QR branch. Text with a decimal point,
                                            // such as 1.5, makes Convert.ToInt32 throw and skips
                                            // the element.
                                            int width = Convert.ToInt32(objtemplateparameters.imgwidth);
                                            int height = Convert.ToInt32(objtemplateparameters.imgwidth);
                                            int margin = 0;
                                            // ZXing renders a DATA_MATRIX symbol into raw pixel
                                            // data at the requested size with a margin of 0. The
                                            // options object is a QrCodeEncodingOptions, of which
                                            // only Width, Height and Margin are set.
                                            ZXing.BarcodeWriterPixelData BarQR = new ZXing.BarcodeWriterPixelData
                                            {
                                                Format = (ZXing.BarcodeFormat.DATA_MATRIX),

                                                Options = new ZXing.QrCode.QrCodeEncodingOptions
                                                {
                                                    Height = height,
                                                    Width = width,
                                                    Margin = margin,
                                                }
                                            }; ZXing.Rendering.PixelData pixelData = BarQR.Write(lstrvalbarcode);
                                            // The pixel data becomes a bitmap and then an
                                            // iTextSharp image, passed BaseColor.BLACK.
                                            iTextSharp.text.Image img = iTextSharp.text.Image.GetInstance(pixelData.ToBitmap(),BaseColor.BLACK);

                                            // Only a created image is placed and drawn.
                                            if (img != null)
                                            {
                                                if (objtemplateparameters.LabelAlign == "1")
                                                {
                                                    if (Convert.ToSingle(objtemplateparameters.orientation) == 0 || Convert.ToSingle(objtemplateparameters.orientation) == 180)
                                                    {
                                                        // Centred on the page width for 0 and 180 degrees,
                                                        // using the image's width.
                                                        img.SetAbsolutePosition((iBarcodeWidth / 2) - (img.Width / 2), YPos);
                                                    }
                                                    else if (Convert.ToSingle(objtemplateparameters.orientation) == 90 || Convert.ToSingle(objtemplateparameters.orientation) == 270)
                                                    {
                                                        img.SetAbsolutePosition(XPos, (iBarcodeHeight / 2) - (img.Width / 2));
                                                    }
                                                    else
                                                    {
                                                        img.SetAbsolutePosition(XPos, YPos);
                                                    }
                                                }

                                                else
                                                {
                                                    img.SetAbsolutePosition(XPos, YPos);
                                                }

                                                // Rotation as for the other barcodes; a blank
                                                // orientation means 0.
                                                img.RotationDegrees = objtemplateparameters.orientation != "" ? Convert.ToSingle(objtemplateparameters.orientation) : 0;
                                                cb.AddImage(img);
                                            }
                                        }
                                    }
                                    catch (Exception)
                                    {
                                        // A failure skips only this element.
                                        continue;
                                    }
                                    continue;

                                }
                                #endregion
                                // UPC-A. Single-field only: datasource tokens and delimiters are
                                // not used in this branch.
                                if (objtemplateparameters.barcodetype.ToString().ToLower() == "upc-a")
                                {
                                    // A BarcodeEAN switched to the UPC-A layout after the loop;
                                    // each line's value gets a check digit before it is accepted.
                                    BarcodeEAN barcode = new BarcodeEAN();
                                    for (int i = 0; i < objdatasource.Count; i++)
                                    {
                                        // Property lookup by the trimmed datasourcetext; a missing
                                        // property throws at GetValue and the catch tries the
                                        // dictionary.
                                        PropertyInfo objProperty = objType.GetProperty(objtemplateparameters.datasourcetext.ToString().Replace(System.Environment.NewLine, string.Empty).Trim());
                                        try
                                        {
                                            // Keyword order differs from Code 128: static,
                                            // itemincrement, timestamp, DateStamp, QtyOnLabel,
                                            // PrintLblQty, then salesprice and the item reference
                                            // name.
                                            if (objtemplateparameters.datasourcetext.ToString().ToLower() == "static")
                                            {
                                                val = objtemplateparameters.testdata.ToString();
                                            }
                                            else if (objtemplateparameters.datasourcetext.ToString().ToLower() == "itemincrement")
                                            {
                                                // Assembly items print the page counter; all others
                                                // print 1.
                                                if (ItemType != "Assembly")
                                                {
                                                    val = "1";
                                                }
                                                else
                                                {
                                                    val = printquantity.ToString();
                                                }
                                            }
                                            else if (objtemplateparameters.datasourcetext.ToString().ToLower() == "timestamp")
                                            {
                                                val = System.DateTime.Now.ToString(ModGlobal.TimeStamp);
                                            }
                                            else if (objtemplateparameters.datasourcetext.ToString().ToLower() == "DateStamp".ToLower())
                                            {
                                                var dateShift = System.DateTime.Now;
                                                dateShift = dateShift.AddDays(ModGlobal.DateShift);
                                                val = dateShift.ToString(System.Convert.ToString(ModGlobal.DataStamp));
                                            }
                                            else if (objtemplateparameters.datasourcetext.ToString().ToLower() == "QtyOnLabel".ToLower())
                                            {
                                                val = QtyOnLabel;
                                            }
                                            else if (objtemplateparameters.datasourcetext.ToString().ToLower() == "PrintLblQty".ToLower())
                                            {
                                                val = Convert.ToInt32(prntlblqty);

                                            }
                                            else if ((objtemplateparameters.datasourcetext.ToLower()) == ("salesprice"))
                                            {

                                                // salesprice with two decimals when it parses; a
                                                // null value throws and falls back to the
                                                // dictionary.
                                                val = objProperty.GetValue((objdatasource[(int)i]), null);
                                                double num;
                                                bool isNum = Double.TryParse(val.ToString(), out num);
                                                if (isNum)
                                                {
                                                    val = Convert.ToDouble(val.ToString()).ToString("N2");
                                                }
                                                else
                                                {
                                                    val = val.ToString();
                                                }
                                            }
                                            else if ((objtemplateparameters.datasourcetext.ToLower()) == ("SalesReceiptLineItemRefFullName".ToLower()) && objQBConfiguration.GetLabelConfigSettings("SubItemOfBarcode") == "1" && !string.IsNullOrEmpty(((clsSalesReceiptLineItems)objdatasource[(int)i]).SubItemof))
                                            {
                                                val = ((clsSalesReceiptLineItems)objdatasource[(int)i]).SalesReceiptItemName.ToString();
                                            }

                                            else
                                                val = objProperty.GetValue((objdatasource[(int)i]), null);
                                        }
                                        catch (Exception)
                                        {
                                            // Fallback: the datasourcetext key, then the
                                            // datasource key, else empty.
                                            val = String.Empty;
                                            try
                                            {
                                                string strval = string.Empty;
                                                if (lobjDataExtension.ContainsKey(objtemplateparameters.datasourcetext.Trim().ToUpper()))
                                                {
                                                    lobjDataExtension.TryGetValue(objtemplateparameters.datasourcetext.Trim().ToUpper(), out strval);
                                                    val = strval;
                                                }
                                                else if (lobjDataExtension.ContainsKey(objtemplateparameters.datasource.Trim().ToUpper()))
                                                {
                                                    lobjDataExtension.TryGetValue(objtemplateparameters.datasource.Trim().ToUpper(), out strval);
                                                    val = strval;
                                                }
                                                else
                                                {
                                                    val = String.Empty;
                                                }
                                            }
                                            catch (Exception)
                                            {
                                                val = String.Empty;
                                            }
                                        }

                                        // UPC-A check digit
                                        val = (val != null ? val.ToString() : null) + GetUPCDigit(Convert.ToString(val), openWith);

                                        // The value with its appended digit must pass
                                        // ValidateChecksumDigit, unless openWith["Digit"] is true.
                                        // Otherwise Code is not set from this line and keeps what
                                        // an earlier line set, or its starting value.
                                        bool ChecksumChk = ValidateChecksumDigit(Convert.ToString(val));
                                        if (ChecksumChk == true || openWith["Digit"] == true)
                                        {
                                            if (objtemplateparameters.datasourcetext.ToLower().Trim() == "salesprice")
                                            {
                                                double num2;
                                                // For salesprice, whether to use N2 is decided by
                                                // testdata, not by val. When testdata is numeric,
                                                // the whole value with its check digit is
                                                // reformatted as a two-decimal number.
                                                bool isNum2 = Double.TryParse(objtemplateparameters.testdata.Trim(), out num2);
                                                if (isNum2)
                                                {
                                                    barcode.Code = Convert.ToDouble(val.ToString()).ToString("N2");
                                                }
                                                else
                                                {
                                                    barcode.Code = val != null ? val.ToString() : string.Empty;
                                                }
                                            }
                                            else
                                            {
                                                barcode.Code = val != null ? val.ToString() : string.Empty;
                                            }
                                        }
                                    }
                                    // Set after the line loop, on the barcode holding the last
                                    // accepted value.
                                    barcode.StartStopText = false;
                                    // The UPCA constant selects the 12-digit UPC-A layout for this
                                    // BarcodeEAN.
                                    barcode.CodeType = Barcode128.UPCA;
                                    barcode.Extended = true;
                                    try
                                    {
                                        if (barcode.Code != null && barcode.Code != string.Empty)
                                        {
                                            // Sets a Helvetica font and the element's size on the
                                            // page content. The barcode's own digits keep the
                                            // BarcodeEAN font and size, since neither is assigned
                                            // here.
                                            BaseFont bfvalue = BaseFont.CreateFont(BaseFont.HELVETICA, BaseFont.CP1252, false);
                                            cb.SetFontAndSize(bfvalue, iFontSize);
                                            {
                                                // Only barcharvisible hides the digits in this
                                                // branch; a font size of 0 does not. An unparseable
                                                // barcharvisible throws and skips the element.
                                                if (!Convert.ToBoolean(objtemplateparameters.barcharvisible))
                                                {
                                                    barcode.Font = null;
                                                }
                                                else
                                                {
                                                    // DataCharView 0 raises the digits above the bars by
                                                    // a quarter of the rounded font size using integer
                                                    // division (size 10 gives -2); any other value puts
                                                    // them one font size below.
                                                    if (Convert.ToInt32(objtemplateparameters.DataCharView) == 0)
                                                    {
                                                        barcode.Baseline = Convert.ToSingle(-(Convert.ToInt32(iFontSize) / 4));
                                                    }
                                                    else
                                                    {
                                                        barcode.Baseline = Convert.ToSingle(iFontSize);
                                                    }

                                                    // DataCharAlign 0, 1, 2 map to left, centre and
                                                    // right; anything else centres.
                                                    switch (Convert.ToInt32(objtemplateparameters.DataCharAlign))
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
                                            }
                                            // Module width from the raw imgwidth, as in Code 128.
                                            barcode.X = Convert.ToSingle(objtemplateparameters.imgwidth);
                                            iTextSharp.text.Image image = barcode.CreateImageWithBarcode(cb, BaseColor.BLACK, BaseColor.BLACK);
                                            // The height is forced to imgheight in points, and the
                                            // width stays as generated.
                                            image.ScaleAbsolute(image.Width, (float)QRCodes);

                                            // LabelAlign "1" centres on the page along the
                                            // barcode's running axis; a blank orientation throws
                                            // here and skips the element.
                                            if (objtemplateparameters.LabelAlign == "1")
                                            {
                                                if (Convert.ToSingle(objtemplateparameters.orientation) == 0 || Convert.ToSingle(objtemplateparameters.orientation) == 180)
                                                {
                                                    image.SetAbsolutePosition((iBarcodeWidth / 2) - (image.Width / 2), YPos);
                                                }
                                                else if (Convert.ToSingle(objtemplateparameters.orientation) == 90 || Convert.ToSingle(objtemplateparameters.orientation) == 270)
                                                {
                                                    image.SetAbsolutePosition(XPos, (iBarcodeHeight / 2) - (image.Width / 2));
                                                }
                                                else
                                                {
                                                    image.SetAbsolutePosition(XPos, YPos);
                                                }
                                            }

                                            else
                                            {
                                                image.SetAbsolutePosition(XPos, YPos);
                                            }
                                            image.RotationDegrees = objtemplateparameters.orientation != "" ? Convert.ToSingle(objtemplateparameters.orientation) : 0;
                                            cb.AddImage(image);
                                        }
                                    }
                                    catch (Exception)
                                    {
                                        // A failure skips only this element.
                                        continue;
                                    }
                                    // Ends this element so the Code 39 check does not run.
                                    continue;
                                }
                                #region code 39
                                // Code 39. Gathering matches Code 128: one value per receipt line,
                                // with the last line kept. PrintLblQty has no keyword here, so
                                // that token goes through the property lookup and its fallbacks.
                                if (objtemplateparameters.barcodetype.ToString().ToLower() == "code39")
                                {
                                    Barcode39 barcode = new Barcode39();
                                    // Each receipt line overwrites Code, so only the last line's
                                    // value is drawn.
                                    for (int i = 0; i < objdatasource.Count; i++)
                                    {
                                        string concatValue = string.Empty;
                                        StringBuilder strbldrSalesReceiptLine = new StringBuilder();
                                        // Delimited mode: tokens from datasource are resolved and
                                        // rejoined with the delimiter.
                                        if (!string.IsNullOrEmpty(objtemplateparameters.delimiter))
                                        {
                                            splitArry = new List<string>();
                                            int i1 = 0;
                                            var lstrbarcodedelimiter = objtemplateparameters.delimiter;
                                            var strSalesReceiptlinestring = objtemplateparameters.datasource.Replace(objtemplateparameters.delimiter, "~");
                                            splitArry = strSalesReceiptlinestring.Split('~').ToList();
                                            foreach (string split in splitArry)
                                            {
                                                {
                                                    // The property name is the trimmed token; keyword
                                                    // tests compare the untrimmed token.
                                                    PropertyInfo objProperty = objType.GetProperty(split.ToString().Replace(System.Environment.NewLine, string.Empty).Trim());
                                                    try
                                                    {
                                                        if (split.ToString().ToLower() == "static")
                                                            val = objtemplateparameters.testdata.ToString();
                                                        else if (split.ToString().ToLower() == "Static1".ToLower())
                                                        {
                                                            // Static1 takes the next ∬-tagged piece of
                                                            // datasourcetext, counted by i1 for this line.
                                                            var strSalesReceiptlinestring1 = objtemplateparameters.datasourcetext.Replace(objtemplateparameters.delimiter, "~");
                                                            var splitArry1 = strSalesReceiptlinestring1.Split('~').ToList();

                                                            int i2 = 0;
                                                            foreach (string split1 in splitArry1)
                                                            {
                                                                string[] staticvalarray = split1.Split('∬');
                                                                if (staticvalarray.Length > 1)
                                                                {
                                                                    if (i2 == i1)
                                                                    {
                                                                        val = staticvalarray[1];
                                                                        i1++;
                                                                        break;
                                                                    }
                                                                    else
                                                                    {
                                                                        i2++;
                                                                    }
                                                                }

                                                            }
                                                        }
                                                        else if (split.ToString().ToLower() == "timestamp")
                                                        {
                                                            val = System.DateTime.Now.ToString(ModGlobal.TimeStamp);
                                                        }
                                                        else if (split.ToString().ToLower() == "DateStamp".ToLower())
                                                        {
                                                            var dateShift = System.DateTime.Now;
                                                            dateShift = dateShift.AddDays(ModGlobal.DateShift);
                                                            val = dateShift.ToString(System.Convert.ToString(ModGlobal.DataStamp));
                                                        }
                                                        else if (split.ToString().ToLower() == "QtyOnLabel".ToLower())
                                                        {
                                                            // QtyOnLabel is tested before itemincrement here;
                                                            // the order does not change results, since the
                                                            // tokens differ.
                                                            val = QtyOnLabel;
                                                        }
                                                        else if (split.ToString().ToLower() == "itemincrement")
                                                        {
                                                            if (ItemType != "Assembly")
                                                            {
                                                                val = "1";
                                                            }
                                                            else
                                                            {
                                                                val = printquantity.ToString();
                                                            }
                                                        }
                                                        else if ((split.ToString().ToLower()) == ("Item Name/Number".ToLower()) && objQBConfiguration.GetLabelConfigSettings("SubItemOfBarcode") == "1" && !string.IsNullOrEmpty(((clsSalesReceiptLineItems)objdatasource[(int)i]).SubItemof))
                                                        {
                                                            // With SubItemOfBarcode "1" and a parent set on the
                                                            // line, the item name token prints
                                                            // SalesReceiptItemName.
                                                            val = ((clsSalesReceiptLineItems)objdatasource[(int)i]).SalesReceiptItemName.ToString();
                                                        }
                                                        else
                                                            val = objProperty.GetValue((objdatasource[(int)i]), null);
                                                    }
                                                    catch (Exception)
                                                    {
                                                        // Falls back to the token's key, then the whole
                                                        // datasource key, as in Code 128.
                                                        val = String.Empty;
                                                        try
                                                        {
                                                            string strval = string.Empty;
                                                            if (lobjDataExtension.ContainsKey(split.Trim().ToUpper()))
                                                            {
                                                                lobjDataExtension.TryGetValue(split.Trim().ToUpper(), out strval);
                                                                val = strval;
                                                            }
                                                            else if (lobjDataExtension.ContainsKey(objtemplateparameters.datasource.Trim().ToUpper()))
                                                            {
                                                                lobjDataExtension.TryGetValue(objtemplateparameters.datasource.Trim().ToUpper(), out strval);
                                                                val = strval;
                                                            }
                                                            else
                                                            {
                                                                val = String.Empty;
                                                            }
                                                        }
                                                        catch (Exception)
                                                        {
                                                            val = String.Empty;
                                                        }
                                                    }
                                                    // Null and empty values are skipped along with their
                                                    // delimiter.
                                                    if (!string.IsNullOrEmpty(Convert.ToString(val)))
                                                    {
                                                        strbldrSalesReceiptLine.Append(val);
                                                        strbldrSalesReceiptLine.Append(lstrbarcodedelimiter);
                                                    }
                                                }
                                            }
                                            // Strips the trailing delimiter, then removes "∬∬" and
                                            // turns "--" into a space.
                                            if (strbldrSalesReceiptLine.Length != 0)
                                            {
                                                val = strbldrSalesReceiptLine.ToString().Remove(strbldrSalesReceiptLine.Length - objtemplateparameters.delimiter.Length, objtemplateparameters.delimiter.Length);
                                                val = val.ToString().Replace("∬∬", "");
                                                val = val.ToString().Replace("--", " ");
                                            }
                                        }
                                        else
                                        {
                                            // Single-field Code 39: datasourcetext names one
                                            // property or keyword.
                                            PropertyInfo objProperty = objType.GetProperty(objtemplateparameters.datasourcetext.ToString().Replace(System.Environment.NewLine, string.Empty).Trim());
                                            try
                                            {
                                                if (objtemplateparameters.datasourcetext.ToString().ToLower() == "static")
                                                    val = objtemplateparameters.testdata.ToString();
                                                else if (objtemplateparameters.datasourcetext.ToString().ToLower() == "timestamp")
                                                {
                                                    val = System.DateTime.Now.ToString(ModGlobal.TimeStamp);
                                                }
                                                else if (objtemplateparameters.datasourcetext.ToString().ToLower() == "DateStamp".ToLower())
                                                {
                                                    var dateShift = System.DateTime.Now;
                                                    dateShift = dateShift.AddDays(ModGlobal.DateShift);
                                                    val = dateShift.ToString(System.Convert.ToString(ModGlobal.DataStamp));
                                                }

                                                else if (objtemplateparameters.datasourcetext.ToString().ToLower() == "QtyOnLabel".ToLower())
                                                {
                                                    val = QtyOnLabel;
                                                }
                                                else if (objtemplateparameters.datasourcetext.ToString().ToLower() == "itemincrement")
                                                {
                                                    if (ItemType != "Assembly")
                                                    {
                                                        val = "1";
                                                    }
                                                    else
                                                    {
                                                        val = printquantity.ToString();
                                                    }
                                                }
                                                else if ((objtemplateparameters.datasourcetext.ToLower()) == ("salesprice"))
                                                {

                                                    // salesprice with two decimals when numeric; a null
                                                    // value throws into the fallback.
                                                    val = objProperty.GetValue((objdatasource[(int)i]), null);
                                                    double num;
                                                    bool isNum = Double.TryParse(val.ToString(), out num);
                                                    if (isNum)
                                                    {
                                                        val = Convert.ToDouble(val.ToString()).ToString("N2");
                                                    }
                                                    else
                                                    {
                                                        val = val.ToString();
                                                    }
                                                }
                                                else if ((objtemplateparameters.datasourcetext.ToLower()) == ("SalesReceiptLineItemRefFullName".ToLower()) && objQBConfiguration.GetLabelConfigSettings("SubItemOfBarcode") == "1" && !string.IsNullOrEmpty(((clsSalesReceiptLineItems)objdatasource[(int)i]).SubItemof))
                                                {
                                                    val = ((clsSalesReceiptLineItems)objdatasource[(int)i]).SalesReceiptItemName.ToString();
                                                }

                                                else
                                                    val = objProperty.GetValue((objdatasource[(int)i]), null);
                                            }
                                            catch (Exception)
                                            {
                                                // Fallback: the datasourcetext key, then the
                                                // datasource key, else empty.
                                                val = String.Empty;
                                                try
                                                {
                                                    string strval = string.Empty;
                                                    if (lobjDataExtension.ContainsKey(objtemplateparameters.datasourcetext.Trim().ToUpper()))
                                                    {
                                                        lobjDataExtension.TryGetValue(objtemplateparameters.datasourcetext.Trim().ToUpper(), out strval);
                                                        val = strval;
                                                    }
                                                    else if (lobjDataExtension.ContainsKey(objtemplateparameters.datasource.Trim().ToUpper()))
                                                    {
                                                        lobjDataExtension.TryGetValue(objtemplateparameters.datasource.Trim().ToUpper(), out strval);
                                                        val = strval;
                                                    }
                                                    else
                                                    {
                                                        val = String.Empty;
                                                    }
                                                }
                                                catch (Exception)
                                                {
                                                    val = String.Empty;
                                                }
                                            }
                                        }
                                        // salesprice goes through N2 again; 1,234.50 parses back
                                        // and stays the same.
                                        if (objtemplateparameters.datasourcetext.ToLower() == "salesprice" && val != null)
                                        {

                                            double num1;
                                            bool isNum1 = Double.TryParse(val.ToString(), out num1);
                                            if (isNum1)
                                            {
                                                barcode.Code = Convert.ToDouble(val.ToString()).ToString("N2");
                                            }
                                            else
                                            {
                                                barcode.Code = val != null ? val.ToString() : string.Empty;
                                            }

                                        }
                                        else
                                        {
                                            barcode.Code = val != null ? val.ToString() : string.Empty;
                                        }
                                    }
                                    // Extended mode lets Code 39 encode full ASCII by pairing
                                    // symbols. No checksum option is set in this branch.
                                    barcode.StartStopText = false;
                                    barcode.Extended = true;
                                    // Errors here are swallowed. With no continue, control leaves
                                    // the barcode branch and the loop moves to the next element.
                                    try
                                    {
                                        if (barcode.Code != null && barcode.Code != string.Empty)
                                        {
                                            // The text is hidden for a font size of 0 or when
                                            // barcharvisible is false.
                                            if (iFontSize == 0 || !Convert.ToBoolean(objtemplateparameters.barcharvisible))
                                            {
                                                barcode.Font = null;
                                            }
                                            else
                                            {
                                                // Helvetica, CP1252, not embedded, at the element's
                                                // font size.
                                                barcode.Font = BaseFont.CreateFont(BaseFont.HELVETICA, BaseFont.CP1252, false);
                                                barcode.Size = iFontSize;
                                                if (Convert.ToInt32(objtemplateparameters.DataCharView) == 0)
                                                {
                                                    // A negative baseline places the text above the
                                                    // bars; size 12 gives -3.
                                                    barcode.Baseline = Convert.ToSingle(-(Convert.ToInt32(iFontSize) / 4));
                                                }
                                                else
                                                {
                                                    barcode.Baseline = Convert.ToSingle(iFontSize);
                                                }

                                                // DataCharAlign picks left, centre or right; other
                                                // numbers centre.
                                                switch (Convert.ToInt32(objtemplateparameters.DataCharAlign))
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

                                            // Narrowest bar width from the raw imgwidth.
                                            barcode.X = Convert.ToSingle(objtemplateparameters.imgwidth);
                                            iTextSharp.text.Image image = barcode.CreateImageWithBarcode(cb, BaseColor.BLACK, BaseColor.BLACK);
                                            // The height is forced to imgheight in points, text
                                            // included.
                                            image.ScaleAbsolute(image.Width, (float)QRCodes);
                                            // LabelAlign "1" centres along the running axis; other
                                            // values keep the template position.
                                            if (objtemplateparameters.LabelAlign == "1")
                                            {
                                                if (Convert.ToSingle(objtemplateparameters.orientation) == 0 || Convert.ToSingle(objtemplateparameters.orientation) == 180)
                                                {
                                                    image.SetAbsolutePosition((iBarcodeWidth / 2) - (image.Width / 2), YPos);
                                                }
                                                else if (Convert.ToSingle(objtemplateparameters.orientation) == 90 || Convert.ToSingle(objtemplateparameters.orientation) == 270)
                                                {
                                                    image.SetAbsolutePosition(XPos, (iBarcodeHeight / 2) - (image.Width / 2));
                                                }
                                                else
                                                {
                                                    image.SetAbsolutePosition(XPos, YPos);
                                                }
                                            }

                                            else
                                            {
                                                image.SetAbsolutePosition(XPos, YPos);
                                            }
                                            // Rotation counter-clockwise; a blank orientation
                                            // means 0.
                                            image.RotationDegrees = objtemplateparameters.orientation != "" ? Convert.ToSingle(objtemplateparameters.orientation) : 0;
                                            cb.AddImage(image);
                                        }
                                    }
                                    catch (Exception)
                                    {
                                    }
                                }
                                #endregion
                            }
                            else
                            {
                                // Per-element flags. lstrDesc marks a description-like field, and
                                // lbooflinebreak the line-break setting. Both start false for each
                                // element and only turn true inside the line loop.
                                bool lstrDesc = false;
                                bool lbooflinebreak = false;
                                string FontName = "Helvetica";
                                // A null FontType or FontColor reads as "0", which means Helvetica
                                // and black.
                                string FontTypecode = objtemplateparameters.FontType ?? "0";
                                BaseColor Colorcode = BaseColor.BLACK;
                                string FontColor = objtemplateparameters.FontColor ?? "0";

                                // Codes 0 to 13 map to the 14 standard PDF fonts, which need no
                                // embedding; any other code falls back to Helvetica.
                                switch (FontTypecode)
                                {
                                    case "0":
                                        FontName = "Helvetica";
                                        break;
                                    case "1":
                                        FontName = "Helvetica-Bold";
                                        break;
                                    case "2":
                                        FontName = "Helvetica-BoldOblique";
                                        break;
                                    case "3":
                                        FontName = "Helvetica-Oblique";
                                        break;
                                    case "4":
                                        FontName = "Courier";
                                        break;
                                    case "5":
                                        FontName = "Courier-Bold";
                                        break;
                                    case "6":
                                        FontName = "Courier-BoldOblique";
                                        break;
                                    case "7":
                                        FontName = "Courier-Oblique";
                                        break;
                                    case "8":
                                        FontName = "Times-Roman";
                                        break;
                                    case "9":
                                        FontName = "Times-Bold";
                                        break;
                                    case "10":
                                        FontName = "Times-BoldItalic";
                                        break;
                                    case "11":
                                        FontName = "Times-Italic";
                                        break;
                                    case "12":
                                        FontName = "Symbol";
                                        break;
                                    case "13":
                                        FontName = "ZapfDingbats";
                                        break;
                                    default:
                                        FontName = "Helvetica";
                                        break;
                                }
                                // Codes 0 to 12 map to iTextSharp's named colours; any other code
                                // gives black.
                                switch (FontColor)
                                {
                                    case "0":
                                        Colorcode = BaseColor.BLACK;
                                        break;
                                    case "1":
                                        Colorcode = BaseColor.GREEN;
                                        break;
                                    case "2":
                                        Colorcode = BaseColor.WHITE;
                                        break;
                                    case "3":
                                        Colorcode = BaseColor.MAGENTA;
                                        break;
                                    case "4":
                                        Colorcode = BaseColor.PINK;
                                        break;
                                    case "5":
                                        Colorcode = BaseColor.GRAY;
                                        break;
                                    case "6":
                                        Colorcode = BaseColor.BLUE;
                                        break;
                                    case "7":
                                        Colorcode = BaseColor.CYAN;
                                        break;
                                    case "8":
                                        Colorcode = BaseColor.DARK_GRAY;
                                        break;
                                    case "9":
                                        Colorcode = BaseColor.LIGHT_GRAY;
                                        break;
                                    case "10":
                                        Colorcode = BaseColor.ORANGE;
                                        break;
                                    case "11":
                                        Colorcode = BaseColor.RED;
                                        break;
                                    case "12":
                                        Colorcode = BaseColor.YELLOW;
                                        break;
                                    default:
                                        Colorcode = BaseColor.BLACK;
                                        break;
                                }
                            
                                // The fill colour governs the text drawn in this block.
                                cb.SetColorFill(Colorcode);
                                // Opens the text object. Every ShowTextAligned call below sits
                                // between this and the EndText after the line loop, so the begin
                                // and end operators pair up.
                                cb.BeginText();
                               
                                // FontFactory resolves the standard font name to its BaseFont. A
                                // size of 0 from a blank fontsize is passed on as is.
                                cb.SetFontAndSize(FontFactory.GetFont(FontName).BaseFont, iFontSize);

                                cb.SetTextMatrix(XPos, YPos);
                                // Each receipt line is resolved and drawn in turn at the same
                                // template position, so with several lines the values print over
                                // one another. Only the text branch draws once per line.
                                for (int i = 0; i < objdatasource.Count; i++)
                                {
                                    string concatValue = string.Empty;
                                    StringBuilder strbldrSalesReceiptLine = new StringBuilder();
                                    // Delimited text: tokens from datasource are resolved and
                                    // joined back with the delimiter.
                                    if (!string.IsNullOrEmpty(objtemplateparameters.delimiter))
                                    {
                                        splitArry = new List<string>();
                                        int i1 = 0;
                                        var lstrbarcodedelimiter = objtemplateparameters.delimiter;
                                        var strSalesReceiptlinestring = objtemplateparameters.datasource.Replace(objtemplateparameters.delimiter, "~");
                                        splitArry = strSalesReceiptlinestring.Split('~').ToList();
                                        foreach (string split in splitArry)
                                        {
                                            {
                                                // The property name is the trimmed token, while the
                                                // keyword tests use the untrimmed token.
                                                PropertyInfo objProperty = objType.GetProperty(split.ToString().Replace(System.Environment.NewLine, string.Empty).Trim());
                                                try
                                                {
                                                    // Values are resolved only when
                                                    // pstrQtyContainerCheck is "0" or "1". For any other
                                                    // value nothing is assigned, val keeps what it held
                                                    // from earlier in this call, and the join repeats
                                                    // that value for each token.
                                                    if ((pstrQtyContainerCheck == "1")
                                                        || pstrQtyContainerCheck == "0")
                                                    {
                                                        if (split.ToString().ToLower() == "entryone")
                                                        {
                                                            // entryone and entrytwo print pstrdecnumber and
                                                            // pstrcarrier; blank or whitespace inputs print
                                                            // nothing.
                                                            val = !string.IsNullOrWhiteSpace(pstrdecnumber) ? pstrdecnumber : "";
                                                        }
                                                        else if (split.ToString().ToLower() == "entrytwo")
                                                        {
                                                            val = !string.IsNullOrWhiteSpace(pstrcarrier) ? pstrcarrier : "";
                                                        }
                                                        else if (split.ToString().ToLower() == "itemincrement")
                                                        {
                                                            if (ItemType != "Assembly")
                                                            {
                                                                val = "1";
                                                            }
                                                            else
                                                            {
                                                                // For Assembly items, the page counter is stored as
                                                                // an int and printed as its text.
                                                                val = printquantity;
                                                            }
                                                        }
                                                        else if (split.ToString().ToLower() == "timestamp")
                                                        {
                                                            // TimeStamp uses the ModGlobal.TimeStamp pattern.
                                                            val = System.DateTime.Now.ToString(ModGlobal.TimeStamp);
                                                        }
                                                        else if (split.ToString().ToLower() == "DateStamp".ToLower())
                                                        {
                                                            // DateStamp is shifted by ModGlobal.DateShift days.
                                                            var dateShift = System.DateTime.Now;
                                                            dateShift = dateShift.AddDays(ModGlobal.DateShift);
                                                            val = dateShift.ToString(System.Convert.ToString(ModGlobal.DataStamp));
                                                        }
                                                        else if (split.ToString().ToLower() == "PrintLblQty".ToLower())
                                                        {
                                                            // PrintLblQty prints prntlblqty.
                                                            val = Convert.ToInt32(prntlblqty);
                                                        }
                                                        else if (split.ToString().ToLower() == "barcodevalue")
                                                        {
                                                            // barcodevalue prints pstrbarcodevalue as passed in.
                                                            val = pstrbarcodevalue;
                                                        }
                                                        else if (split.ToString().ToLower() == "QtyOnLabel".ToLower())
                                                        {
                                                            // QtyOnLabel prints the QtyOnLabel argument.
                                                            val = QtyOnLabel;
                                                        }
                                                        else if (split.ToString().ToLower() == "static")
                                                            val = objtemplateparameters.testdata.ToString();

                                                        else if (split.ToString().ToLower() == "salesreceiptlinedesc" && editDesc != null)
                                                        {
                                                            
                                                            // Description trimming with a marker in
                                                            // trimTextValue: trimafter keeps the text after the
                                                            // first marker, and trimbefore keeps the text before
                                                            // it. For "Red Shirt - Large" with marker " - ",
                                                            // trimafter gives "Large" and trimbefore "Red
                                                            // Shirt". Any other trimSelection keeps the whole
                                                            // description. When editDesc is null, this token
                                                            // falls through to the later checks.
                                                            if (objtemplateparameters.trimTextValue != null && objtemplateparameters.trimTextValue != "")
                                                            {
                                                                var trimTextValue = objtemplateparameters.trimTextValue;
                                                                var trimTextValue1 = objtemplateparameters.trimTextValue1 != null ? objtemplateparameters.trimTextValue1 : "";
                                                                var trimSelection = objtemplateparameters.trimSelection;

                                                                string[] str = { trimTextValue };
                                                                // Split keeps every piece, so with two markers
                                                                // trimafter keeps only the middle piece: "A-B-C"
                                                                // with marker "-" gives "B".
                                                                string[] result = editDesc.ToString().Split(str, StringSplitOptions.None);

                                                                // More than one piece means the marker occurs at
                                                                // least once.
                                                                if (result.Count() > 1)
                                                                {
                                                                    if (trimSelection == "trimafter")
                                                                    {
                                                                        val = result[1].ToString();
                                                                    }
                                                                    else if (trimSelection == "trimbefore")
                                                                    {
                                                                        val = result[0].ToString();
                                                                    }
                                                                    else
                                                                    {
                                                                        val = editDesc.ToString();
                                                                    }
                                                                }

                                                                else if (trimTextValue1 != "")
                                                                {
                                                                    // trimTextValue1 is a second marker, tried only when
                                                                    // the first does not occur. If neither occurs, or
                                                                    // the second is empty, the whole description is
                                                                    // printed.
                                                                    string[] str1 = { trimTextValue1 };
                                                                    string[] result1 = editDesc.ToString().Split(str1, StringSplitOptions.None);

                                                                    if (result1.Count() > 1)
                                                                    {
                                                                        if (trimSelection == "trimafter")
                                                                        {
                                                                            val = result1[1].ToString();
                                                                        }
                                                                        else if (trimSelection == "trimbefore")
                                                                        {
                                                                            val = result1[0].ToString();
                                                                        }
                                                                        else
                                                                        {
                                                                            val = editDesc.ToString();
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        val = editDesc.ToString();
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    val = editDesc.ToString();
                                                                }
                                                            }
                                                            else
                                                            {
                                                                val = editDesc.ToString();
                                                            }
                                                        }

                                                        else if (split.ToString().ToLower() == "Static1".ToLower())
                                                        {
                                                            // Same Static1 pairing as in the barcode branches,
                                                            // counted by i1 for this line.
                                                            var strSalesReceiptlinestring1 = objtemplateparameters.datasourcetext.Replace(objtemplateparameters.delimiter, "~");
                                                            var splitArry1 = strSalesReceiptlinestring1.Split('~').ToList();

                                                            int i2 = 0;
                                                            foreach (string split1 in splitArry1)
                                                            {
                                                                string[] staticvalarray = split1.Split('∬');
                                                                if (staticvalarray.Length > 1)
                                                                {
                                                                    if (i2 == i1)
                                                                    {
                                                                        val = staticvalarray[1];
                                                                        i1++;
                                                                        break;
                                                                    }
                                                                    else
                                                                    {
                                                                        i2++;
                                                                    }
                                                                }

                                                            }
                                                        }
                                                        else
                                                            val = objProperty.GetValue((objdatasource[(int)i]), null);
                                                    }
                                                }
                                                catch (Exception)
                                                {
                                                    // Token fallback: the token's key, then the whole
                                                    // datasource key, else nothing.
                                                    val = String.Empty;

                                                    try
                                                    {
                                                        string strval = string.Empty;
                                                        if (lobjDataExtension.ContainsKey(split.Trim().ToUpper()))
                                                        {
                                                            lobjDataExtension.TryGetValue(split.Trim().ToUpper(), out strval);
                                                            val = strval;
                                                        }
                                                        else if (lobjDataExtension.ContainsKey(objtemplateparameters.datasource.Trim().ToUpper()))
                                                        {
                                                            lobjDataExtension.TryGetValue(objtemplateparameters.datasource.Trim().ToUpper(), out strval);
                                                            val = strval;
                                                        }
                                                        else
                                                        {
                                                            val = String.Empty;
                                                        }
                                                    }
                                                    catch (Exception)
                                                    {
                                                        val = String.Empty;
                                                    }

                                                }

                                                // Empty results are skipped along with their
                                                // delimiter, as in the barcode join.
                                                if (!string.IsNullOrEmpty(Convert.ToString(val)))
                                                {
                                                    strbldrSalesReceiptLine.Append(val);
                                                    strbldrSalesReceiptLine.Append(lstrbarcodedelimiter);
                                                }
                                            }
                                        }
                                        if (strbldrSalesReceiptLine.Length != 0)
                                        {
                                            // Drops the trailing delimiter, then removes "∬∬" and
                                            // turns "--" into a space.
                                            val = strbldrSalesReceiptLine.ToString().Remove(strbldrSalesReceiptLine.Length - objtemplateparameters.delimiter.Length, objtemplateparameters.delimiter.Length);
                                            val = val.ToString().Replace("∬∬", "");
                                            val = val.ToString().Replace("--", " ");
                                        }
                                    }
                                    else
                                    {
                                        // Single-field text: datasourcetext names one keyword or
                                        // property.
                                        PropertyInfo objProperty = objType.GetProperty(objtemplateparameters.datasourcetext.ToString().Replace(System.Environment.NewLine, string.Empty).Trim());
                                        
                                        {
                                            try
                                            {
                                                // The same pstrQtyContainerCheck gate as in the
                                                // delimited case; other values leave val unchanged.
                                                if ((pstrQtyContainerCheck == "1")
                                                    || pstrQtyContainerCheck == "0")
                                                {
                                                    if (objtemplateparameters.datasourcetext.ToString().ToLower() == "entryone")
                                                    {
                                                        // A blank pstrdecnumber prints as an empty string.
                                                        val = !string.IsNullOrWhiteSpace(pstrdecnumber) ? pstrdecnumber : "";

                                                    }

                                                    else if (objtemplateparameters.datasourcetext.ToString().ToLower() == "entrytwo")
                                                    {
                                                        val = !string.IsNullOrWhiteSpace(pstrcarrier) ? pstrcarrier : "";
                                                    }
                                                    else if (objtemplateparameters.datasourcetext.ToString().ToLower() == "itemincrement")
                                                    {
                                                        if (ItemType != "Assembly")
                                                        {
                                                            val = "1";
                                                        }
                                                        else
                                                        {
                                                            // Assembly items print the page counter as an int.
                                                            val = printquantity;
                                                        }
                                                    }
                                                    else if (objtemplateparameters.datasourcetext.ToString().ToLower() == "timestamp")
                                                    {
                                                        val = System.DateTime.Now.ToString(ModGlobal.TimeStamp);
                                                    }
                                                    else if (objtemplateparameters.datasourcetext.ToString().ToLower() == "DateStamp".ToLower())
                                                    {
                                                        var dateShift = System.DateTime.Now;
                                                        dateShift = dateShift.AddDays(ModGlobal.DateShift);
                                                        val = dateShift.ToString(System.Convert.ToString(ModGlobal.DataStamp));
                                                    }
                                                    else if (objtemplateparameters.datasourcetext.ToString().ToLower() == "PrintLblQty".ToLower())
                                                    {
                                                        val = Convert.ToInt32(prntlblqty);
                                                    }
                                                    else if (objtemplateparameters.datasourcetext.ToString().ToLower() == "barcodevalue")
                                                    {
                                                        // barcodevalue prints pstrbarcodevalue.
                                                        val = pstrbarcodevalue;
                                                    }

                                                    else if (objtemplateparameters.datasourcetext.ToString().ToLower() == "salesreceiptlinedesc" && editDesc != null)
                                                    {
                                            
                                                        // The same two-marker trimming as in the delimited
                                                        // case.
                                                        if (objtemplateparameters.trimTextValue != null && objtemplateparameters.trimTextValue != "")
                                                        {
                                                            var trimTextValue = objtemplateparameters.trimTextValue;
                                                            var trimTextValue1 = objtemplateparameters.trimTextValue1 != null ? objtemplateparameters.trimTextValue1 : "";
                                                            var trimSelection = objtemplateparameters.trimSelection;

                                                            string[] str = { trimTextValue };
                                                            string[] result = editDesc.ToString().Split(str, StringSplitOptions.None);

                                                            if (result.Count() > 1)
                                                            {
                                                                if (trimSelection == "trimafter")
                                                                {
                                                                    val = result[1].ToString();
                                                                }
                                                                else if (trimSelection == "trimbefore")
                                                                {
                                                                    val = result[0].ToString();
                                                                }
                                                                else
                                                                {
                                                                    val = editDesc.ToString();
                                                                }
                                                            }

                                                            else if(trimTextValue1 != "")
                                                            {
                                                                string[] str1 = { trimTextValue1 };
                                                                string[] result1 = editDesc.ToString().Split(str1, StringSplitOptions.None);

                                                                if (result1.Count() > 1)
                                                                {
                                                                    if (trimSelection == "trimafter")
                                                                    {
                                                                        val = result1[1].ToString();
                                                                    }
                                                                    else if (trimSelection == "trimbefore")
                                                                    {
                                                                        val = result1[0].ToString();
                                                                    }
                                                                    else
                                                                    {
                                                                        val = editDesc.ToString();
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    val = editDesc.ToString();
                                                                }
                                                            }
                                                            else
                                                            {
                                                                val = editDesc.ToString();
                                                            }
                                                        }
                                                        else
                                                        {
                                                            val = editDesc.ToString();
                                                        }
                                                    }
                                                    else if (objtemplateparameters.datasourcetext.ToString().ToLower() == "QtyOnLabel".ToLower())
                                                    {
                                                        val = QtyOnLabel;
                                                    }
                                                    else if (objtemplateparameters.datasourcetext.ToString().ToLower() == "static")
                                                    {
                                                        val = objtemplateparameters.testdata.ToString();
                                                    }
                                                    else if ((objtemplateparameters.datasourcetext.ToLower()) == ("salesprice"))
                                                    {
                                                        // salesprice is formatted with N2 when numeric. A
                                                        // null property value stays null here, and later
                                                        // prints as an empty string.
                                                        val = objProperty.GetValue((objdatasource[(int)i]), null);
                                                        if (val != null)
                                                        {
                                                            double num;
                                                            bool isNum = Double.TryParse(val.ToString(), out num);
                                                            if (isNum)
                                                            {
                                                                val = Convert.ToDouble(val.ToString()).ToString("N2");
                                                            }
                                                            else
                                                            {
                                                                val = val.ToString();
                                                            }
                                                        }
                                                    }

                                                else
                                                        val = objProperty.GetValue((objdatasource[(int)i]), null);
                                                }
                                            }
                                            catch (Exception)
                                            {
                                                val = String.Empty;

                                                try
                                                {
                                                    string strval = string.Empty;
                                                    if (lobjDataExtension.ContainsKey(objtemplateparameters.datasourcetext.Trim().ToUpper()))
                                                    {
                                                        lobjDataExtension.TryGetValue(objtemplateparameters.datasourcetext.Trim().ToUpper(), out strval);
                                                        val = strval;
                                                    }
                                                    else if (lobjDataExtension.ContainsKey(objtemplateparameters.datasource.Trim().ToUpper()))
                                                    {
                                                        lobjDataExtension.TryGetValue(objtemplateparameters.datasource.Trim().ToUpper(), out strval);
                                                        val = strval;
                                                    }
                                                    else
                                                    {
                                                        val = String.Empty;
                                                    }
                                                }
                                                catch (Exception)
                                                {
                                                    val = String.Empty;
                                                }

                                            }
                                        }
                                    }

                                    // Fields whose datasource or datasourcetext contains "desc",
                                    // in any case, count as descriptions for the line-break
                                    // branch.
                                    if (objtemplateparameters.datasource.ToString().ToLower().Contains("desc") || objtemplateparameters.datasourcetext.ToString().ToLower().Contains("desc"))
                                    {
                                        lstrDesc = true;
                                    }

                                    // LineBreakEnable "1" lets descriptions that contain newline
                                    // characters be split at them.
                                    if (objQBConfiguration.GetLabelConfigSettings("LineBreakEnable").ToString() == "1")
                                    {
                                        lbooflinebreak = true;
                                    }
                                    // A null value prints as an empty string.
                                    if ((val) == null)
                                    {
                                        val = "";
                                    }
               
                                    // The order of these branches matters. A positive wordwrap
                                    // wins over everything else. Next comes a description
                                    // containing real newlines when line breaks are enabled. Then
                                    // a positive orientation, then a non-blank
                                    // linebreak text. Anything else is drawn as one line.
                                    // Convert.ToInt32 accepts only whole-number text, or null,
                                    // which reads as 0, so wordwrap must hold one of those.
                                    if (Convert.ToInt32(objtemplateparameters.wordwrap) > 0 && val != null)
                                    {
                                        // WordWrap receives the value, the wordwrap number and the
                                        // font size. Its result is then split on CRLF into printed
                                        // lines.
                                        lstrWordWrappedConcatFinalResult = WordWrap((val).ToString(),Convert.ToInt32(objtemplateparameters.wordwrap),iFontSize);
                                        string txt = string.Empty;
                                        // The sample testdata is wrapped the same way. Its
                                        // measured width, not the value's, drives the centring
                                        // cases below.
                                        txt = WordWrap((objtemplateparameters.testdata).ToString(), Convert.ToInt32(objtemplateparameters.wordwrap), iFontSize);
                                        // Empty pieces stay in the array, and the loops skip
                                        // drawing them while still advancing the offsets, so a
                                        // blank line leaves a gap. An orientation other than 0,
                                        // 30, 45, 60, 90, 180, 270 or 360 matches no block and
                                        // draws nothing.
                                        string[] split1 = lstrWordWrappedConcatFinalResult.Split(new string[] { "\r\n" }, StringSplitOptions.None);
                                        {
                                            // Fixed steps of (+5, -8) points per line, about 9.4
                                            // points apart whatever the font size, set each line
                                            // roughly below the previous one along text turned 30
                                            // degrees. Three lines start at (X, Y), (X+5, Y-8) and
                                            // (X+10, Y-16).
                                            if ((Convert.ToSingle(objtemplateparameters.orientation) == 30))
                                            {
                                                TtextblockX = 0; TtextblockY = 0;
                                                foreach (string tmpResult in split1)
                                                {
                                                    if (!string.IsNullOrWhiteSpace(tmpResult))
                                                    {
                                                        // Alignment: a blank textAlign means left (0), 3
                                                        // also means left, and 1 and 2 give centre and
                                                        // right; other numbers fall through to left. The
                                                        // rotation is the orientation in degrees,
                                                        // counter-clockwise.
                                                        cb.ShowTextAligned(!string.IsNullOrWhiteSpace(objtemplateparameters.textAlign) ? (Convert.ToInt16(objtemplateparameters.textAlign) != 3 ? Convert.ToInt16(objtemplateparameters.textAlign) : 0) : 0, "" + tmpResult + "",
                                                            XPos + TtextblockX, YPos - TtextblockY, objtemplateparameters.orientation != "" ? Convert.ToSingle(objtemplateparameters.orientation) : 0);
                                                    }
                                                    TtextblockX = TtextblockX + 5;
                                                    TtextblockY = TtextblockY + 8;
                                                }
                                            }
                                            else if ((Convert.ToSingle(objtemplateparameters.orientation) == 60))
                                            {
                                                // At 60 degrees each line moves (+8, -6), which is
                                                // 10 points per step.
                                                TtextblockX = 0; TtextblockY = 0;
                                                foreach (string tmpResult in split1)
                                                {
                                                    if (!string.IsNullOrWhiteSpace(tmpResult))
                                                    {
                                                        cb.ShowTextAligned(!string.IsNullOrWhiteSpace(objtemplateparameters.textAlign) ? (Convert.ToInt16(objtemplateparameters.textAlign) != 3 ? Convert.ToInt16(objtemplateparameters.textAlign) : 0) : 0, "" + tmpResult + "",
                                                            XPos + TtextblockX, YPos - TtextblockY, objtemplateparameters.orientation != "" ? Convert.ToSingle(objtemplateparameters.orientation) : 0);
                                                    }
                                                    TtextblockX = TtextblockX + 8;
                                                    TtextblockY = TtextblockY + 6;
                                                }
                                            }
                                            else if ((Convert.ToSingle(objtemplateparameters.orientation) == 90))
                                            {
                                                // At 90 degrees text runs up the page, and each
                                                // following line moves right by the font size. The
                                                // first line starts one font size right of XPos, so
                                                // its glyphs, which extend to the left of the
                                                // baseline, begin near XPos. fontsize must be
                                                // whole-number text here; 10.5 throws and ends the
                                                // job.
                                                TtextblockX = Convert.ToInt16(objtemplateparameters.fontsize);
                                                TtextblockY = 0;
                                                
                                                if (!string.IsNullOrWhiteSpace(objtemplateparameters.textAlign))
                                                {
                                                    // textAlign 3 centres each line on half the page
                                                    // height. With fontsize 10 and XPos 50, the lines
                                                    // sit at x = 60, 70 and 80, each centred at y =
                                                    // iBarcodeHeight / 2.
                                                    if (Convert.ToInt16(objtemplateparameters.textAlign) == 3)
                                                    {
                                                        foreach (string tmpResult in split1)
                                                        {
                                                            if (!string.IsNullOrWhiteSpace(tmpResult))
                                                            {
                                                                cb.ShowTextAligned(1, "" + tmpResult + "",
                                                                    XPos + TtextblockX, (iBarcodeHeight / 2), 90);
                                                            }
                                                            TtextblockX = TtextblockX + Convert.ToInt32(objtemplateparameters.fontsize);
                                                            TtextblockY = TtextblockY + 0;
                                                        }
                                                    }
                                                    else if (!string.IsNullOrWhiteSpace(objtemplateparameters.LabelAlign) && Convert.ToInt16(objtemplateparameters.LabelAlign) == 1)
                                                    {
                                                        // A temporary Form supplies a Graphics object for
                                                        // measuring with GDI+; font, graphics and form are
                                                        // disposed right after. The measurement uses bold
                                                        // Arial at the element size, which can differ from
                                                        // the PDF font chosen above.
                                                        System.Windows.Forms.Form f = new System.Windows.Forms.Form();
                                                        Graphics g = f.CreateGraphics();
                                                        System.Drawing.Font drawFont = new System.Drawing.Font("Arial", iFontSize, System.Drawing.FontStyle.Bold);
                                                        // MeasureString returns a SizeF, and ToSize
                                                        // truncates it to whole units.
                                                        Size textSize = g.MeasureString(txt.ToString(), drawFont).ToSize();
                                                        drawFont.Dispose();
                                                        g.Dispose();
                                                        f.Dispose();
                                                        // textSize.Width is an int, so the half width uses
                                                        // integer division: a measured width of 81 gives 40.
                                                        float widthCenter = textSize.Width/2 ;
                                                        // Start point for left-aligned text running up the
                                                        // page, so that the sample is centred on the page
                                                        // height: a page height of 192 and a width of 80
                                                        // give 96 - 40 = 56, and the text spans 56 to 136.
                                                        widthCenter = iBarcodeHeight / 2 - widthCenter;

                                                        foreach (string tmpResult in split1)
                                                        {
                                                            if (!string.IsNullOrWhiteSpace(tmpResult))
                                                            {
                                                                cb.ShowTextAligned(0, "" + tmpResult + "",
                                                                    XPos+TtextblockX, widthCenter, 90);                                                        
                                                            }
                                                            TtextblockX = TtextblockX + Convert.ToInt32(objtemplateparameters.fontsize);    
                                                            TtextblockY = TtextblockY + 0; 
                                                        }
                                                    }
                                                }

                                                // LabelAlign 0 with textAlign 1 centres each line at
                                                // YPos plus half the sample width, so a value as
                                                // wide as the sample starts at YPos. This test needs
                                                // both fields non-blank, so textAlign 1 with a blank
                                                // LabelAlign, or with a LabelAlign other than 0 or
                                                // 1, draws nothing at this angle.
                                                if ((!string.IsNullOrWhiteSpace(objtemplateparameters.textAlign)) && (!string.IsNullOrWhiteSpace(objtemplateparameters.LabelAlign)) && (Convert.ToInt16(objtemplateparameters.LabelAlign) == 0) && (Convert.ToInt16(objtemplateparameters.textAlign) == 1))
                                                {
                                                    System.Windows.Forms.Form f = new System.Windows.Forms.Form();
                                                    Graphics g = f.CreateGraphics();
                                                    System.Drawing.Font drawFont = new System.Drawing.Font("Arial", iFontSize, System.Drawing.FontStyle.Bold);
                                                    Size textSize = g.MeasureString(txt.ToString(), drawFont).ToSize();
                                                    drawFont.Dispose();
                                                    g.Dispose();
                                                    f.Dispose();
                                                    float widthCenter = textSize.Width / 2;
                                                    widthCenter = YPos + widthCenter;

                                                    foreach (string tmpResult in split1)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(tmpResult))
                                                        {
                                                            cb.ShowTextAligned(1, "" + tmpResult + "",
                                                                XPos + TtextblockX, widthCenter, 90);
                                                        }
                                                    
                                                        TtextblockX = TtextblockX + Convert.ToInt32(objtemplateparameters.fontsize);
                                                        TtextblockY = TtextblockY + 0; 
                                                    }
                                                }
                                          
                                                // A blank textAlign draws here; a blank or missing
                                                // LabelAlign reads as 0, and text
                                                // errors end the job. TtextblockY stays 0 at this
                                                // angle, so lines differ only in X.
                                                if (string.IsNullOrWhiteSpace(objtemplateparameters.textAlign) || ((Convert.ToInt16(objtemplateparameters.textAlign) != 3) && (string.IsNullOrWhiteSpace(objtemplateparameters.LabelAlign) || Convert.ToInt16(objtemplateparameters.LabelAlign) != 1) && (Convert.ToInt16(objtemplateparameters.textAlign) != 1)))
                                                {
                                                    foreach (string tmpResult in split1)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(tmpResult))
                                                        {
                                                            cb.ShowTextAligned(!string.IsNullOrWhiteSpace(objtemplateparameters.textAlign) ? (Convert.ToInt16(objtemplateparameters.textAlign) != 3 ? Convert.ToInt16(objtemplateparameters.textAlign) : 0) : 0, "" + tmpResult + "",
                                                        XPos + TtextblockX, YPos + TtextblockY, objtemplateparameters.orientation != "" ? Convert.ToSingle(objtemplateparameters.orientation) : 0);
                                                        }
                                                        TtextblockX = TtextblockX + Convert.ToInt32(objtemplateparameters.fontsize);

                                                        TtextblockY = TtextblockY + 0;
                                                    }
                                                }
                                            }
                                            else if ((Convert.ToSingle(objtemplateparameters.orientation) == 180))
                                            {
                                                // At 180 degrees the text is upside down. Each
                                                // following line steps down the page by the font
                                                // size, and the default case nudges X 2 points to
                                                // the left.
                                                TtextblockX = -2;
                                                TtextblockY = 0;

                                                if (!string.IsNullOrWhiteSpace(objtemplateparameters.textAlign))
                                                {
                                                    if (Convert.ToInt16(objtemplateparameters.textAlign) == 3)
                                                    {
                                                        foreach (string tmpResult in split1)
                                                        {
                                                            if (!string.IsNullOrWhiteSpace(tmpResult))
                                                            {
                                                                // textAlign 3 centres each upside-down line on half
                                                                // the page width, ignoring XPos.
                                                                cb.ShowTextAligned(1, "" + tmpResult + "",
                                                                iBarcodeWidth / 2, YPos - TtextblockY, 180);
                                                            }
                                                            TtextblockX = TtextblockX + 0;
                                                            TtextblockY = TtextblockY + Convert.ToInt32(objtemplateparameters.fontsize);
                                                        }
                                                    }
                                                    else if (!string.IsNullOrWhiteSpace(objtemplateparameters.LabelAlign) && Convert.ToInt16(objtemplateparameters.LabelAlign) == 1)
                                                    {
                                                        System.Windows.Forms.Form f = new System.Windows.Forms.Form();
                                                        Graphics g = f.CreateGraphics();
                                                        System.Drawing.Font drawFont = new System.Drawing.Font("Arial", iFontSize, System.Drawing.FontStyle.Bold);
                                                        Size textSize = g.MeasureString(txt.ToString(), drawFont).ToSize();
                                                        drawFont.Dispose();
                                                        g.Dispose();
                                                        f.Dispose();
                                                        float widthCenter = textSize.Width/2 ;
                                                        // Upside-down text runs leftwards from its start
                                                        // point, so starting half the sample width right of
                                                        // the page centre centres the sample: page width 384
                                                        // and width 80 give 232.
                                                        widthCenter = iBarcodeWidth / 2 + widthCenter;
                                                        foreach (string tmpResult in split1)
                                                        {
                                                            if (!string.IsNullOrWhiteSpace(tmpResult))
                                                            {
                                                                cb.ShowTextAligned(0, "" + tmpResult + "",
                                                                widthCenter, YPos - TtextblockY, 180);
                                                            }
                                                            TtextblockX = TtextblockX + 0;   
                                                            TtextblockY = TtextblockY + Convert.ToInt32(objtemplateparameters.fontsize); 
                                                        }
                                                    }
                                                }

                                                // Reversed only at this point, so the two blocks
                                                // above draw the lines in their original order,
                                                // while the two below draw the last line at YPos and
                                                // the first lowest. Read with the label turned over,
                                                // the first line then comes first.
                                                Array.Reverse(split1);
                                                if ((!string.IsNullOrWhiteSpace(objtemplateparameters.textAlign)) && (!string.IsNullOrWhiteSpace(objtemplateparameters.LabelAlign)) && (Convert.ToInt16(objtemplateparameters.LabelAlign) == 0) && (Convert.ToInt16(objtemplateparameters.textAlign) == 1))
                                                {
                                                    System.Windows.Forms.Form f = new System.Windows.Forms.Form();
                                                    Graphics g = f.CreateGraphics();
                                                    System.Drawing.Font drawFont = new System.Drawing.Font("Arial", iFontSize, System.Drawing.FontStyle.Bold);
                                                    Size textSize = g.MeasureString(txt.ToString(), drawFont).ToSize();
                                                    drawFont.Dispose();
                                                    g.Dispose();
                                                    f.Dispose();
                                                    float widthCenter = textSize.Width/2 ;
                                                    // Centred at XPos minus half the sample width, so an
                                                    // upside-down value as wide as the sample starts at
                                                    // XPos and runs left.
                                                    widthCenter = XPos - widthCenter;
                                                    foreach (string tmpResult in split1)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(tmpResult))
                                                        {
                                                            cb.ShowTextAligned(1, "" + tmpResult + "",
                                                            widthCenter ,YPos - TtextblockY, 180);
                                                        }
                                                        TtextblockX = TtextblockX + 0;   
                                                        TtextblockY = TtextblockY + Convert.ToInt32(objtemplateparameters.fontsize); 
                                                    }

                                                }
                                                // Default at 180 degrees: alignment per textAlign,
                                                // the first drawn line at (XPos - 2, YPos), and each
                                                // later one a font size lower.
                                                if (string.IsNullOrWhiteSpace(objtemplateparameters.textAlign) || ((Convert.ToInt16(objtemplateparameters.textAlign) != 3)  && (string.IsNullOrWhiteSpace(objtemplateparameters.LabelAlign) || Convert.ToInt16(objtemplateparameters.LabelAlign)!=1) && (Convert.ToInt16(objtemplateparameters.textAlign) != 1)))
                                                {
                                                   
                                                    foreach (string tmpResult in split1)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(tmpResult))
                                                        {
                                                            cb.ShowTextAligned(!string.IsNullOrWhiteSpace(objtemplateparameters.textAlign) ? (Convert.ToInt16(objtemplateparameters.textAlign) != 3 ? Convert.ToInt16(objtemplateparameters.textAlign) : 0) : 0, "" + tmpResult + "",
                                                        XPos + TtextblockX, YPos - TtextblockY, objtemplateparameters.orientation != "" ? Convert.ToSingle(objtemplateparameters.orientation) : 0);
                                                        }
                                                        TtextblockX = TtextblockX + 0;
                                                        TtextblockY = TtextblockY + Convert.ToInt32(objtemplateparameters.fontsize);
                                                    }
                                                }
                                            }
                                            else if ((Convert.ToSingle(objtemplateparameters.orientation) == 270))
                                            {
                                                // At 270 degrees text runs down the page, and each
                                                // following line moves left by the font size. The
                                                // first line starts a fixed 18 points left of XPos,
                                                // an offset not tied to the font size.
                                                TtextblockX = 18; 
                                                TtextblockY = 0;
                                                if (!string.IsNullOrWhiteSpace(objtemplateparameters.textAlign))
                                                {
                                                    if (Convert.ToInt16(objtemplateparameters.textAlign) == 3)
                                                    {
                                                        foreach (string tmpResult in split1)
                                                        {
                                                            if (!string.IsNullOrWhiteSpace(tmpResult))
                                                            {
                                                                // textAlign 3 centres each line on half the page
                                                                // height.
                                                                cb.ShowTextAligned(1, "" + tmpResult + "",
                                                                XPos - TtextblockX, (iBarcodeHeight / 2), 270);
                                                            }
                                                            TtextblockX = TtextblockX + Convert.ToInt32(objtemplateparameters.fontsize);   
                                                            TtextblockY = TtextblockY + 0;   
                                                        }
                                                    }
                                                    else if (!string.IsNullOrWhiteSpace(objtemplateparameters.LabelAlign) && Convert.ToInt16(objtemplateparameters.LabelAlign) == 1)
                                                    {
                                                        System.Windows.Forms.Form f = new System.Windows.Forms.Form();
                                                        Graphics g = f.CreateGraphics();
                                                        System.Drawing.Font drawFont = new System.Drawing.Font("Arial", iFontSize, System.Drawing.FontStyle.Bold);
                                                        Size textSize = g.MeasureString(txt.ToString(), drawFont).ToSize();
                                                        drawFont.Dispose();
                                                        g.Dispose();
                                                        f.Dispose();
                                                        float widthCenter = textSize.Width/2 ;
                                                        // Text running downwards starts above the centre by
                                                        // half the sample width: page height 192 and width
                                                        // 80 give 136.
                                                        widthCenter = iBarcodeHeight / 2 + widthCenter;

                                                        foreach (string tmpResult in split1)
                                                        {
                                                            if (!string.IsNullOrWhiteSpace(tmpResult))
                                                            {
                                                                cb.ShowTextAligned(0, "" + tmpResult + "",
                                                                XPos - TtextblockX, widthCenter, 270);
                                                            }

                                                            TtextblockX = TtextblockX + Convert.ToInt32(objtemplateparameters.fontsize);    
                                                            TtextblockY = TtextblockY + 0;   

                                                        }
                                                    }
                                                }

                                                if ((!string.IsNullOrWhiteSpace(objtemplateparameters.textAlign)) && (!string.IsNullOrWhiteSpace(objtemplateparameters.LabelAlign)) && (Convert.ToInt16(objtemplateparameters.LabelAlign) == 0) && ((Convert.ToInt16(objtemplateparameters.textAlign) == 1)))
                                                {
                                                    System.Windows.Forms.Form f = new System.Windows.Forms.Form();
                                                    Graphics g = f.CreateGraphics();
                                                    System.Drawing.Font drawFont = new System.Drawing.Font("Arial", iFontSize, System.Drawing.FontStyle.Bold);
                                                    Size textSize = g.MeasureString(txt.ToString(), drawFont).ToSize();
                                                    drawFont.Dispose();
                                                    g.Dispose();
                                                    f.Dispose();
                                                    float widthCenter = textSize.Width/2 ;
                                                    // Centred at YPos minus half the sample width, so a
                                                    // value as wide as the sample starts at YPos and
                                                    // runs down.
                                                    widthCenter = YPos - widthCenter;
                                                    foreach (string tmpResult in split1)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(tmpResult))
                                                        {
                                                            cb.ShowTextAligned(1, "" + tmpResult + "",
                                                            XPos - TtextblockX, widthCenter, 270);
                                                        }
                                                        TtextblockX = TtextblockX + Convert.ToInt32(objtemplateparameters.fontsize);    
                                                        TtextblockY = TtextblockY + 0;   
                                                    }
                                                }

                                                // Default at 270 degrees: the first line at (XPos -
                                                // 18, YPos), and later lines one font size further
                                                // left.
                                                if (string.IsNullOrWhiteSpace(objtemplateparameters.textAlign) || ((Convert.ToInt16(objtemplateparameters.textAlign) != 3) && (string.IsNullOrWhiteSpace(objtemplateparameters.LabelAlign) || Convert.ToInt16(objtemplateparameters.LabelAlign)!=1) && (Convert.ToInt16(objtemplateparameters.textAlign) != 1))) 
                                                {
                                                    foreach (string tmpResult in split1)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(tmpResult))
                                                        {
                                                            cb.ShowTextAligned(!string.IsNullOrWhiteSpace(objtemplateparameters.textAlign) ? (Convert.ToInt16(objtemplateparameters.textAlign) != 3 ? Convert.ToInt16(objtemplateparameters.textAlign) : 0) : 0, "" + tmpResult + "",
                                                        XPos - TtextblockX, YPos - TtextblockY, objtemplateparameters.orientation != "" ? Convert.ToSingle(objtemplateparameters.orientation) : 0);
                                                        }
                                                        TtextblockX = TtextblockX + Convert.ToInt32(objtemplateparameters.fontsize);
                                                        TtextblockY = TtextblockY + 0;
                                                    }
                                                }
                                            }
                                            else if ((Convert.ToSingle(objtemplateparameters.orientation) == 45))
                                            {
                                                // At 45 degrees lines step (+7, -7), about 9.9
                                                // points apart.
                                                TtextblockX = 0; TtextblockY = 0;
                                                foreach (string tmpResult in split1)
                                                {
                                                    if (!string.IsNullOrWhiteSpace(tmpResult))
                                                    {
                                                        cb.ShowTextAligned(!string.IsNullOrWhiteSpace(objtemplateparameters.textAlign) ? (Convert.ToInt16(objtemplateparameters.textAlign) != 3 ? Convert.ToInt16(objtemplateparameters.textAlign) : 0) : 0, "" + tmpResult + "",
                                                            XPos + TtextblockX, YPos - TtextblockY, objtemplateparameters.orientation != "" ? Convert.ToSingle(objtemplateparameters.orientation) : 0);
                                                    }
                                                    TtextblockX = TtextblockX + 7;
                                                    TtextblockY = TtextblockY + 7;
                                                }
                                            }
                                            else if (Convert.ToSingle(objtemplateparameters.orientation) == 360 || Convert.ToSingle(objtemplateparameters.orientation) == 0)
                                            {
                                                // Upright text (0 or 360 degrees): lines step down
                                                // by the font size from YPos.
                                                TtextblockX = 0; TtextblockY = 0;
                                                if (!string.IsNullOrWhiteSpace(objtemplateparameters.textAlign))
                                                {
                                                    if (Convert.ToInt16(objtemplateparameters.textAlign) == 3)
                                                    {
                                                        foreach (string tmpResult in split1)
                                                        {
                                                            if (!string.IsNullOrWhiteSpace(tmpResult))
                                                            {
                                                                // textAlign 3 centres every line on the page width,
                                                                // ignoring XPos: on a 384-point page, at x = 192.
                                                                cb.ShowTextAligned(1, "" + tmpResult + "",
                                                                                (iBarcodeWidth / 2), YPos - TtextblockY, 0);

                                                            }
                                                            TtextblockX = TtextblockX + 0;
                                                            TtextblockY = TtextblockY + Convert.ToInt32(objtemplateparameters.fontsize);
                                                        }
                                                    }
                                                    else if (!string.IsNullOrWhiteSpace(objtemplateparameters.LabelAlign) && Convert.ToInt16(objtemplateparameters.LabelAlign) == 1)
                                                    {
                                                        System.Windows.Forms.Form f = new System.Windows.Forms.Form();
                                                        Graphics g = f.CreateGraphics();
                                                        System.Drawing.Font drawFont = new System.Drawing.Font("Arial", iFontSize, System.Drawing.FontStyle.Bold);
                                                        Size textSize = g.MeasureString(txt.ToString(), drawFont).ToSize();
                                                        drawFont.Dispose();
                                                        g.Dispose();
                                                        f.Dispose();
                                                        float widthCenter = textSize.Width / 2;
                                                        // Left start that centres the sample on the page:
                                                        // page width 384 and sample width 80 give 152.
                                                        float TextCenter = iBarcodeWidth / 2 - widthCenter;

                                                        foreach (string tmpResult in split1)
                                                        {
                                                            if (!string.IsNullOrWhiteSpace(tmpResult))
                                                            {
                                                                cb.ShowTextAligned(0, "" + tmpResult + "",
                                                                TextCenter, YPos - TtextblockY, 0);
                                                            }
                                                            TtextblockX = TtextblockX + 0;
                                                            TtextblockY = TtextblockY + Convert.ToInt32(objtemplateparameters.fontsize);
                                                        }
                                                    }
                                                }

                                                if ((!string.IsNullOrWhiteSpace(objtemplateparameters.textAlign)) && (!string.IsNullOrWhiteSpace(objtemplateparameters.LabelAlign)) && (Convert.ToInt16(objtemplateparameters.LabelAlign) == 0) && (Convert.ToInt16(objtemplateparameters.textAlign) == 1))
                                                {
                                                    System.Windows.Forms.Form f = new System.Windows.Forms.Form();
                                                    Graphics g = f.CreateGraphics();
                                                    System.Drawing.Font drawFont = new System.Drawing.Font("Arial", iFontSize, System.Drawing.FontStyle.Bold);
                                                    Size textSize = g.MeasureString(txt.ToString(), drawFont).ToSize();
                                                    drawFont.Dispose();
                                                    g.Dispose();
                                                    f.Dispose();
                                                    float widthCenter = textSize.Width/2 ;
                                                    // Centre point half the sample width right of XPos,
                                                    // so a value as wide as the sample starts at XPos.
                                                    widthCenter = XPos + widthCenter;
                                                    foreach (string tmpResult in split1)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(tmpResult))
                                                        {
                                                            cb.ShowTextAligned(1, "" + tmpResult + "",
                                                            widthCenter , YPos - TtextblockY, 0);
                                                        }
                                                        TtextblockX = TtextblockX + 0;
                                                        TtextblockY = TtextblockY + Convert.ToInt32(objtemplateparameters.fontsize);
                                                    }
                                                }

                                                // Default upright case: alignment per textAlign at
                                                // XPos, one font size lower per line. With fontsize
                                                // 10 the lines sit at YPos, YPos - 10 and YPos - 20.
                                                if (string.IsNullOrWhiteSpace(objtemplateparameters.textAlign) || ((Convert.ToInt16(objtemplateparameters.textAlign) != 3) && (string.IsNullOrWhiteSpace(objtemplateparameters.LabelAlign) || Convert.ToInt16(objtemplateparameters.LabelAlign) != 1) && (Convert.ToInt16(objtemplateparameters.textAlign) != 1)))
                                                {
                                                    foreach (string tmpResult in split1)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(tmpResult))
                                                        {
                                                            cb.ShowTextAligned(!string.IsNullOrWhiteSpace(objtemplateparameters.textAlign) ? (Convert.ToInt16(objtemplateparameters.textAlign) != 3 ? Convert.ToInt16(objtemplateparameters.textAlign) : 0) : 0, "" + tmpResult + "",
                                                        XPos + TtextblockX, YPos - TtextblockY, objtemplateparameters.orientation != "" ? Convert.ToSingle(objtemplateparameters.orientation) : 0);
                                                        }
                                                        TtextblockX = TtextblockX + 0;  
                                                        TtextblockY = TtextblockY + Convert.ToInt32(objtemplateparameters.fontsize);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    else if ((lstrDesc) && (lbooflinebreak) && (val) != null && (val).ToString().Contains("\n"))
                                    {
                                        // A description containing newlines is broken at \n by
                                        // LineBreakByChar, and the result is split on CRLF. This
                                        // branch does no WordWrap and no sample measurement.
                                        lstrWordWrappedConcatFinalResult = LineBreakByChar(Convert.ToString(val), "\n", iFontSize);

                                        // The same CRLF split as the wrap branch; blank pieces
                                        // still advance the offsets.
                                        string[] wordresultarray = lstrWordWrappedConcatFinalResult.Split(new string[] { "\r\n" }, StringSplitOptions.None);

                                        // The orientation is parsed with no blank check here, so a
                                        // blank orientation throws and ends the job.
                                        if ((Convert.ToSingle(objtemplateparameters.orientation) == 30))
                                        {
                                            TtextblockX = 0; TtextblockY = 0;
                                            foreach (string tmpResult in wordresultarray)
                                            {
                                                if (!string.IsNullOrWhiteSpace(tmpResult))
                                                {
                                                    cb.ShowTextAligned(!string.IsNullOrWhiteSpace(objtemplateparameters.textAlign) ? (Convert.ToInt16(objtemplateparameters.textAlign) != 3 ? Convert.ToInt16(objtemplateparameters.textAlign) : 0) : 0, "" + tmpResult + "",
                                                        XPos + TtextblockX, YPos - TtextblockY, objtemplateparameters.orientation != "" ? Convert.ToSingle(objtemplateparameters.orientation) : 0);
                                                }
                                                TtextblockX = TtextblockX + 5;
                                                TtextblockY = TtextblockY + 8;
                                            }
                                        }
                                        else if ((Convert.ToSingle(objtemplateparameters.orientation) == 60))
                                        {
                                            TtextblockX = 0; TtextblockY = 0;
                                            foreach (string tmpResult in wordresultarray)
                                            {
                                                if (!string.IsNullOrWhiteSpace(tmpResult))
                                                {
                                                    cb.ShowTextAligned(!string.IsNullOrWhiteSpace(objtemplateparameters.textAlign) ? (Convert.ToInt16(objtemplateparameters.textAlign) != 3 ? Convert.ToInt16(objtemplateparameters.textAlign) : 0) : 0, "" + tmpResult + "",
                                                        XPos + TtextblockX, YPos - TtextblockY, objtemplateparameters.orientation != "" ? Convert.ToSingle(objtemplateparameters.orientation) : 0);
                                                }
                                                TtextblockX = TtextblockX + 8;
                                                TtextblockY = TtextblockY + 6;
                                            }
                                        }
                                        else if ((Convert.ToSingle(objtemplateparameters.orientation) == 90))
                                        {
                                            // At 90 degrees the first line sits one font size
                                            // right of XPos, and each later line one more font
                                            // size to the right.
                                            TtextblockX = Convert.ToInt16(objtemplateparameters.fontsize); TtextblockY = 0;

                                            if (!string.IsNullOrWhiteSpace(objtemplateparameters.textAlign) && Convert.ToInt16(objtemplateparameters.textAlign) == 1)
                                            {
                                                // For centred text, a frmgetsize form is built from
                                                // the broken text and the font size, shown and
                                                // hidden at once, and its valH is read before the
                                                // form is closed. The shift changes YPos itself,
                                                // which is recomputed only for the next element, so
                                                // each further receipt line in this element moves by
                                                // another valH / 4.
                                                frmgetsize hf = new frmgetsize(lstrWordWrappedConcatFinalResult,objtemplateparameters.fontsize);
                                                hf.Show();
                                                hf.Hide();
                                                string c = hf.valH;
                                                // valH is parsed as a 16-bit integer: 40 moves YPos
                                                // up by 10.
                                                YPos = YPos + Convert.ToInt16(c) / 4f;
                                                hf.Close();
                                                TtextblockY = 0;
                                            }
                                            foreach (string tmpResult in wordresultarray)
                                            {
                                                if (!string.IsNullOrWhiteSpace(tmpResult))
                                                {
                                                    cb.ShowTextAligned(!string.IsNullOrWhiteSpace(objtemplateparameters.textAlign) ? (Convert.ToInt16(objtemplateparameters.textAlign) != 3 ? Convert.ToInt16(objtemplateparameters.textAlign) : 0) : 0, "" + tmpResult + "",
                                                        XPos + TtextblockX, YPos - TtextblockY, objtemplateparameters.orientation != "" ? Convert.ToSingle(objtemplateparameters.orientation) : 0);

                                                }
                                                TtextblockX = TtextblockX + Convert.ToInt32(objtemplateparameters.fontsize);
                                                TtextblockY = TtextblockY + 0;
                                                   
                                            }
                                        }
                                        else if ((Convert.ToSingle(objtemplateparameters.orientation) == 180))
                                        {
                                            // Upside-down lines start 2 points left of XPos and
                                            // step down by the font size, in reverse order.
                                            TtextblockX = -2; 
                                            TtextblockY = 0;

                                            if (!string.IsNullOrWhiteSpace(objtemplateparameters.textAlign) && Convert.ToInt16(objtemplateparameters.textAlign) == 1)
                                            {
                                                frmgetsize hf = new frmgetsize(lstrWordWrappedConcatFinalResult, objtemplateparameters.fontsize);
                                                hf.Show();
                                                hf.Hide();
                                                string c = hf.valW;
                                                // Centred text moves XPos left by a quarter of valH
                                                // (40 gives 10). As at 90 degrees, the change
                                                // carries over to later receipt lines of this
                                                // element.
                                                XPos = XPos - (Convert.ToInt16(hf.valH) / 4f);
                                                hf.Close();
                                                TtextblockY = 0;
                                            }

                                            // Reversed so that, read with the label turned over,
                                            // the first line comes first.
                                            Array.Reverse(wordresultarray);
                                            foreach (string tmpResult in wordresultarray)
                                            {
                                                if (!string.IsNullOrWhiteSpace(tmpResult))
                                                {
                                                    cb.ShowTextAligned(!string.IsNullOrWhiteSpace(objtemplateparameters.textAlign) ? (Convert.ToInt16(objtemplateparameters.textAlign) != 3 ? Convert.ToInt16(objtemplateparameters.textAlign) : 0) : 0, "" + tmpResult + "",
                                                        XPos + TtextblockX, YPos - TtextblockY, objtemplateparameters.orientation != "" ? Convert.ToSingle(objtemplateparameters.orientation) : 0);
                                                }
                                                // Only Y advances at 180 degrees in this branch.
                                                TtextblockY = TtextblockY + Convert.ToInt32(objtemplateparameters.fontsize);
                                            }
                                        }
                                        else if ((Convert.ToSingle(objtemplateparameters.orientation) == 270))
                                        {
                                            // At 270 degrees the lines start 18 points left of
                                            // XPos and move further left by the font size.
                                            TtextblockX = 18; TtextblockY = 0;
                                            if (!string.IsNullOrWhiteSpace(objtemplateparameters.textAlign) && Convert.ToInt16(objtemplateparameters.textAlign) == 1)
                                            {
                                                TtextblockX = 18;
                                                frmgetsize hf = new frmgetsize(lstrWordWrappedConcatFinalResult, objtemplateparameters.fontsize);
                                                hf.Show();
                                                hf.Hide();
                                                string c = hf.valH;
                                                // Centred text moves YPos down by a quarter of valH
                                                // (40 gives 10).
                                                YPos = YPos - Convert.ToInt16(c) / 4f;
                                                hf.Close();
                                                // The first centred line then sits 5 points lower
                                                // still, since TtextblockY is subtracted from YPos.
                                                TtextblockY = 5;
                                            }
                                            foreach (string tmpResult in wordresultarray)
                                            {
                                                if (!string.IsNullOrWhiteSpace(tmpResult))
                                                {
                                                    cb.ShowTextAligned(!string.IsNullOrWhiteSpace(objtemplateparameters.textAlign) ? (Convert.ToInt16(objtemplateparameters.textAlign) != 3 ? Convert.ToInt16(objtemplateparameters.textAlign) : 0) : 0, "" + tmpResult + "",
                                                        XPos - TtextblockX, YPos - TtextblockY, objtemplateparameters.orientation != "" ? Convert.ToSingle(objtemplateparameters.orientation) : 0);
                                                }
                                                TtextblockX = TtextblockX + Convert.ToInt32(objtemplateparameters.fontsize);
                                                TtextblockY = TtextblockY + 0;
                                            }
                                        }
                                        else if ((Convert.ToSingle(objtemplateparameters.orientation) == 45))
                                        {
                                            // At 45 degrees, steps of (+7, -7) per line.
                                            TtextblockX = 0; TtextblockY = 0;
                                            foreach (string tmpResult in wordresultarray)
                                            {
                                                if (!string.IsNullOrWhiteSpace(tmpResult))
                                                {
                                                    cb.ShowTextAligned(!string.IsNullOrWhiteSpace(objtemplateparameters.textAlign) ? (Convert.ToInt16(objtemplateparameters.textAlign) != 3 ? Convert.ToInt16(objtemplateparameters.textAlign) : 0) : 0, "" + tmpResult + "",
                                                        XPos + TtextblockX, YPos - TtextblockY, objtemplateparameters.orientation != "" ? Convert.ToSingle(objtemplateparameters.orientation) : 0);
                                                }
                                                TtextblockX = TtextblockX + 7;
                                                TtextblockY = TtextblockY + 7;
                                            }
                                        }
                                        else if (Convert.ToSingle(objtemplateparameters.orientation) == 360 || Convert.ToSingle(objtemplateparameters.orientation) == 0)
                                        {
                                            // Upright broken text steps down by the font size from
                                            // YPos.
                                            TtextblockX = 0; TtextblockY = 0;
                                            if (!string.IsNullOrWhiteSpace(objtemplateparameters.textAlign) && Convert.ToInt16(objtemplateparameters.textAlign) == 1)
                                            {
                                                frmgetsize hf = new frmgetsize(lstrWordWrappedConcatFinalResult, objtemplateparameters.fontsize);
                                                hf.Show();
                                                hf.Hide();
                                                string c = hf.valW;
                                                // Centred text shifts XPos right by valH / 3.5 (35
                                                // gives 10).
                                                XPos = XPos + Convert.ToInt16(hf.valH) / 3.5f;
                                                hf.Close();
                                                TtextblockY = -3;
                                            }

                                            foreach (string tmpResult in wordresultarray)
                                            {
                                                if (!string.IsNullOrWhiteSpace(tmpResult))
                                                {
                                                    cb.ShowTextAligned(!string.IsNullOrWhiteSpace(objtemplateparameters.textAlign) ? (Convert.ToInt16(objtemplateparameters.textAlign) != 3 ? Convert.ToInt16(objtemplateparameters.textAlign) : 0) : 0, "" + tmpResult + "",
                                                     XPos + TtextblockX, YPos - TtextblockY, objtemplateparameters.orientation != "" ? Convert.ToSingle(objtemplateparameters.orientation) : 0);
                                                }
                                                TtextblockX = TtextblockX + 0;
                                                TtextblockY = TtextblockY + Convert.ToInt32(objtemplateparameters.fontsize);
                                            }
                                        }
                                    }

                                    else if ((objtemplateparameters.orientation != "" ? Convert.ToSingle(objtemplateparameters.orientation) : 0) > 0 && val != null)
                                    {
                                        // Reached only when wordwrap is not positive and the
                                        // orientation is positive. The value goes
                                        // through WordWrap and is drawn exactly as in the first
                                        // branch.
                                        lstrWordWrappedConcatFinalResult = WordWrap((val).ToString(), Convert.ToInt32(objtemplateparameters.wordwrap), iFontSize);
                                        string txt = string.Empty;
                                        // The sample is wrapped with the same arguments, for the
                                        // centring cases.
                                        txt = WordWrap((objtemplateparameters.testdata).ToString(), Convert.ToInt32(objtemplateparameters.wordwrap), iFontSize);
                                        string[] split1 = lstrWordWrappedConcatFinalResult.Split(new string[] { "\r\n" }, StringSplitOptions.None);
                                        {
                                            // At 30 degrees, four lines start at offsets (0, 0),
                                            // (5, -8), (10, -16) and (15, -24).
                                            if ((Convert.ToSingle(objtemplateparameters.orientation) == 30))
                                            {
                                                TtextblockX = 0; TtextblockY = 0;
                                                foreach (string tmpResult in split1)
                                                {
                                                    if (!string.IsNullOrWhiteSpace(tmpResult))
                                                    {
                                                        cb.ShowTextAligned(!string.IsNullOrWhiteSpace(objtemplateparameters.textAlign) ? (Convert.ToInt16(objtemplateparameters.textAlign) != 3 ? Convert.ToInt16(objtemplateparameters.textAlign) : 0) : 0, "" + tmpResult + "",
                                                            XPos + TtextblockX, YPos - TtextblockY, objtemplateparameters.orientation != "" ? Convert.ToSingle(objtemplateparameters.orientation) : 0);
                                                    }
                                                    TtextblockX = TtextblockX + 5;
                                                    TtextblockY = TtextblockY + 8;
                                                }
                                            }
                                            else if ((Convert.ToSingle(objtemplateparameters.orientation) == 60))
                                            {
                                                TtextblockX = 0; TtextblockY = 0;
                                                foreach (string tmpResult in split1)
                                                {
                                                    if (!string.IsNullOrWhiteSpace(tmpResult))
                                                    {
                                                        cb.ShowTextAligned(!string.IsNullOrWhiteSpace(objtemplateparameters.textAlign) ? (Convert.ToInt16(objtemplateparameters.textAlign) != 3 ? Convert.ToInt16(objtemplateparameters.textAlign) : 0) : 0, "" + tmpResult + "",
                                                            XPos + TtextblockX, YPos - TtextblockY, objtemplateparameters.orientation != "" ? Convert.ToSingle(objtemplateparameters.orientation) : 0);
                                                    }
                                                    TtextblockX = TtextblockX + 8;
                                                    TtextblockY = TtextblockY + 6;
                                                }
                                            }
                                            else if ((Convert.ToSingle(objtemplateparameters.orientation) == 90))
                                            {
                                                // At 90 degrees with fontsize 12, lines sit at XPos
                                                // + 12, + 24, + 36.
                                                TtextblockX = Convert.ToInt16(objtemplateparameters.fontsize);
                                                TtextblockY = 0;

                                                if (!string.IsNullOrWhiteSpace(objtemplateparameters.textAlign))
                                                {
                                                    // textAlign 3 centres on half the page height,
                                                    // whatever YPos is.
                                                    if (Convert.ToInt16(objtemplateparameters.textAlign) == 3)
                                                    {
                                                        foreach (string tmpResult in split1)
                                                        {
                                                            if (!string.IsNullOrWhiteSpace(tmpResult))
                                                            {
                                                                cb.ShowTextAligned(1, "" + tmpResult + "",
                                                                    XPos + TtextblockX, (iBarcodeHeight / 2), 90);
                                                            }
                                                            TtextblockX = TtextblockX + Convert.ToInt32(objtemplateparameters.fontsize);
                                                            TtextblockY = TtextblockY + 0;
                                                        }
                                                    }
                                                    else if (!string.IsNullOrWhiteSpace(objtemplateparameters.LabelAlign) && Convert.ToInt16(objtemplateparameters.LabelAlign) == 1)
                                                    {
                                                        System.Windows.Forms.Form f = new System.Windows.Forms.Form();
                                                        Graphics g = f.CreateGraphics();
                                                        System.Drawing.Font drawFont = new System.Drawing.Font("Arial", iFontSize, System.Drawing.FontStyle.Bold);
                                                        Size textSize = g.MeasureString(txt.ToString(), drawFont).ToSize();
                                                        drawFont.Dispose();
                                                        g.Dispose();
                                                        f.Dispose();
                                                        float widthCenter = textSize.Width / 2;
                                                        // Start below the page's vertical centre by half the
                                                        // sample width, so the upward text is centred.
                                                        widthCenter = iBarcodeHeight / 2 - widthCenter;

                                                        foreach (string tmpResult in split1)
                                                        {
                                                            if (!string.IsNullOrWhiteSpace(tmpResult))
                                                            {
                                                                cb.ShowTextAligned(0, "" + tmpResult + "",
                                                                    XPos + TtextblockX, widthCenter, 90);
                                                            }
                                                            TtextblockX = TtextblockX + Convert.ToInt32(objtemplateparameters.fontsize);
                                                            TtextblockY = TtextblockY + 0;
                                                        }
                                                    }
                                                }

                                                if ((!string.IsNullOrWhiteSpace(objtemplateparameters.textAlign)) && (!string.IsNullOrWhiteSpace(objtemplateparameters.LabelAlign)) && (Convert.ToInt16(objtemplateparameters.LabelAlign) == 0) && (Convert.ToInt16(objtemplateparameters.textAlign) == 1))
                                                {
                                                    System.Windows.Forms.Form f = new System.Windows.Forms.Form();
                                                    Graphics g = f.CreateGraphics();
                                                    System.Drawing.Font drawFont = new System.Drawing.Font("Arial", iFontSize, System.Drawing.FontStyle.Bold);
                                                    Size textSize = g.MeasureString(txt.ToString(), drawFont).ToSize();
                                                    drawFont.Dispose();
                                                    g.Dispose();
                                                    f.Dispose();
                                                    float widthCenter = textSize.Width / 2;
                                                    // The centre lies half the sample width above YPos,
                                                    // so a value as wide as the sample starts at YPos.
                                                    widthCenter = YPos + widthCenter;

                                                    foreach (string tmpResult in split1)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(tmpResult))
                                                        {
                                                            cb.ShowTextAligned(1, "" + tmpResult + "",
                                                                XPos + TtextblockX, widthCenter, 90);
                                                        }
                                                        TtextblockX = TtextblockX + Convert.ToInt32(objtemplateparameters.fontsize);
                                                        TtextblockY = TtextblockY + 0;
                                                    }
                                                }

                                                // The default 90-degree case, reached for a blank
                                                // textAlign or any textAlign other than 1 and 3
                                                // whose LabelAlign is not 1.
                                                if (string.IsNullOrWhiteSpace(objtemplateparameters.textAlign) || ((Convert.ToInt16(objtemplateparameters.textAlign) != 3) && (string.IsNullOrWhiteSpace(objtemplateparameters.LabelAlign) || Convert.ToInt16(objtemplateparameters.LabelAlign) != 1) && (Convert.ToInt16(objtemplateparameters.textAlign) != 1)))
                                                {
                                                    foreach (string tmpResult in split1)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(tmpResult))
                                                        {
                                                            cb.ShowTextAligned(!string.IsNullOrWhiteSpace(objtemplateparameters.textAlign) ? (Convert.ToInt16(objtemplateparameters.textAlign) != 3 ? Convert.ToInt16(objtemplateparameters.textAlign) : 0) : 0, "" + tmpResult + "",
                                                        XPos + TtextblockX, YPos + TtextblockY, objtemplateparameters.orientation != "" ? Convert.ToSingle(objtemplateparameters.orientation) : 0);
                                                        }
                                                        TtextblockX = TtextblockX + Convert.ToInt32(objtemplateparameters.fontsize);
                                                        TtextblockY = TtextblockY + 0;
                                                    }
                                                }
                                            }
                                            else if ((Convert.ToSingle(objtemplateparameters.orientation) == 180))
                                            {
                                                // At 180 degrees lines step down by the font size,
                                                // with X shifted 2 points left in the default case.
                                                TtextblockX = -2;
                                                TtextblockY = 0;

                                                if (!string.IsNullOrWhiteSpace(objtemplateparameters.textAlign))
                                                {
                                                    if (Convert.ToInt16(objtemplateparameters.textAlign) == 3)
                                                    {
                                                        foreach (string tmpResult in split1)
                                                        {
                                                            if (!string.IsNullOrWhiteSpace(tmpResult))
                                                            {
                                                                cb.ShowTextAligned(1, "" + tmpResult + "",
                                                                iBarcodeWidth / 2, YPos - TtextblockY, 180);
                                                            }
                                                            TtextblockX = TtextblockX + 0;
                                                            TtextblockY = TtextblockY + Convert.ToInt32(objtemplateparameters.fontsize);
                                                        }
                                                    }
                                                    else if (!string.IsNullOrWhiteSpace(objtemplateparameters.LabelAlign) && Convert.ToInt16(objtemplateparameters.LabelAlign) == 1)
                                                    {
                                                        System.Windows.Forms.Form f = new System.Windows.Forms.Form();
                                                        Graphics g = f.CreateGraphics();
                                                        System.Drawing.Font drawFont = new System.Drawing.Font("Arial", iFontSize, System.Drawing.FontStyle.Bold);
                                                        Size textSize = g.MeasureString(txt.ToString(), drawFont).ToSize();
                                                        drawFont.Dispose();
                                                        g.Dispose();
                                                        f.Dispose();
                                                        float widthCenter = textSize.Width / 2;
                                                        // Page centre plus half the sample width, as the
                                                        // start of the leftward-running text.
                                                        widthCenter = iBarcodeWidth / 2 + widthCenter;
                                                        foreach (string tmpResult in split1)
                                                        {
                                                            if (!string.IsNullOrWhiteSpace(tmpResult))
                                                            {
                                                                cb.ShowTextAligned(0, "" + tmpResult + "",
                                                                widthCenter, YPos - TtextblockY, 180);
                                                            }
                                                            TtextblockX = TtextblockX + 0;
                                                            TtextblockY = TtextblockY + Convert.ToInt32(objtemplateparameters.fontsize);
                                                        }
                                                    }
                                                }

                                                // Reversal affects only the two blocks below, as in
                                                // the wrap branch.
                                                Array.Reverse(split1);
                                                if ((!string.IsNullOrWhiteSpace(objtemplateparameters.textAlign)) && (!string.IsNullOrWhiteSpace(objtemplateparameters.LabelAlign)) && (Convert.ToInt16(objtemplateparameters.LabelAlign) == 0) && (Convert.ToInt16(objtemplateparameters.textAlign) == 1))
                                                {
                                                    System.Windows.Forms.Form f = new System.Windows.Forms.Form();
                                                    Graphics g = f.CreateGraphics();
                                                    System.Drawing.Font drawFont = new System.Drawing.Font("Arial", iFontSize, System.Drawing.FontStyle.Bold);
                                                    Size textSize = g.MeasureString(txt.ToString(), drawFont).ToSize();
                                                    drawFont.Dispose();
                                                    g.Dispose();
                                                    f.Dispose();
                                                    float widthCenter = textSize.Width / 2;
                                                    // Centre at XPos minus half the sample width, so the
                                                    // upside-down value starts at XPos.
                                                    widthCenter = XPos - widthCenter;
                                                    foreach (string tmpResult in split1)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(tmpResult))
                                                        {
                                                            cb.ShowTextAligned(1, "" + tmpResult + "",
                                                            widthCenter, YPos - TtextblockY, 180);
                                                        }
                                                        TtextblockX = TtextblockX + 0;
                                                        TtextblockY = TtextblockY + Convert.ToInt32(objtemplateparameters.fontsize);
                                                    }
                                                }
                                                // Default at 180 degrees, reversed lines from (XPos
                                                // - 2, YPos) downwards.
                                                if (string.IsNullOrWhiteSpace(objtemplateparameters.textAlign) || ((Convert.ToInt16(objtemplateparameters.textAlign) != 3) && (string.IsNullOrWhiteSpace(objtemplateparameters.LabelAlign) || Convert.ToInt16(objtemplateparameters.LabelAlign) != 1) && (Convert.ToInt16(objtemplateparameters.textAlign) != 1)))
                                                {
                                                    foreach (string tmpResult in split1)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(tmpResult))
                                                        {
                                                            cb.ShowTextAligned(!string.IsNullOrWhiteSpace(objtemplateparameters.textAlign) ? (Convert.ToInt16(objtemplateparameters.textAlign) != 3 ? Convert.ToInt16(objtemplateparameters.textAlign) : 0) : 0, "" + tmpResult + "",
                                                        XPos + TtextblockX, YPos - TtextblockY, objtemplateparameters.orientation != "" ? Convert.ToSingle(objtemplateparameters.orientation) : 0);
                                                        }
                                                        TtextblockX = TtextblockX + 0;
                                                        TtextblockY = TtextblockY + Convert.ToInt32(objtemplateparameters.fontsize);
                                                    }
                                                }
                                            }
                                            else if ((Convert.ToSingle(objtemplateparameters.orientation) == 270))
                                            {
                                                // At 270 degrees lines start 18 points left of XPos
                                                // and step left by the font size.
                                                TtextblockX = 18;
                                                TtextblockY = 0;
                                                if (!string.IsNullOrWhiteSpace(objtemplateparameters.textAlign))
                                                {
                                                    if (Convert.ToInt16(objtemplateparameters.textAlign) == 3)
                                                    {
                                                        foreach (string tmpResult in split1)
                                                        {
                                                            if (!string.IsNullOrWhiteSpace(tmpResult))
                                                            {
                                                                cb.ShowTextAligned(1, "" + tmpResult + "",
                                                                XPos - TtextblockX, (iBarcodeHeight / 2), 270);
                                                            }
                                                            TtextblockX = TtextblockX + Convert.ToInt32(objtemplateparameters.fontsize);
                                                            TtextblockY = TtextblockY + 0;
                                                        }
                                                    }
                                                    else if (!string.IsNullOrWhiteSpace(objtemplateparameters.LabelAlign) && Convert.ToInt16(objtemplateparameters.LabelAlign) == 1)
                                                    {
                                                        System.Windows.Forms.Form f = new System.Windows.Forms.Form();
                                                        Graphics g = f.CreateGraphics();
                                                        System.Drawing.Font drawFont = new System.Drawing.Font("Arial", iFontSize, System.Drawing.FontStyle.Bold);
                                                        Size textSize = g.MeasureString(txt.ToString(), drawFont).ToSize();
                                                        drawFont.Dispose();
                                                        g.Dispose();
                                                        f.Dispose();
                                                        float widthCenter = textSize.Width / 2;
                                                        // Page centre plus half the sample width, where the
                                                        // downward text starts.
                                                        widthCenter = iBarcodeHeight / 2 + widthCenter;

                                                        foreach (string tmpResult in split1)
                                                        {
                                                            if (!string.IsNullOrWhiteSpace(tmpResult))
                                                            {
                                                                cb.ShowTextAligned(0, "" + tmpResult + "",
                                                                XPos - TtextblockX, widthCenter, 270);
                                                            }
                                                            TtextblockX = TtextblockX + Convert.ToInt32(objtemplateparameters.fontsize);
                                                            TtextblockY = TtextblockY + 0;
                                                        }
                                                    }
                                                }

                                                if ((!string.IsNullOrWhiteSpace(objtemplateparameters.textAlign)) && (!string.IsNullOrWhiteSpace(objtemplateparameters.LabelAlign)) && (Convert.ToInt16(objtemplateparameters.LabelAlign) == 0) && ((Convert.ToInt16(objtemplateparameters.textAlign) == 1)))
                                                {
                                                    System.Windows.Forms.Form f = new System.Windows.Forms.Form();
                                                    Graphics g = f.CreateGraphics();
                                                    System.Drawing.Font drawFont = new System.Drawing.Font("Arial", iFontSize, System.Drawing.FontStyle.Bold);
                                                    Size textSize = g.MeasureString(txt.ToString(), drawFont).ToSize();
                                                    drawFont.Dispose();
                                                    g.Dispose();
                                                    f.Dispose();
                                                    float widthCenter = textSize.Width / 2;
                                                    // Half the sample width below YPos, so a sample-wide
                                                    // value starts at YPos.
                                                    widthCenter = YPos - widthCenter;
                                                    foreach (string tmpResult in split1)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(tmpResult))
                                                        {
                                                            cb.ShowTextAligned(1, "" + tmpResult + "",
                                                            XPos - TtextblockX, widthCenter, 270);
                                                        }
                                                        TtextblockX = TtextblockX + Convert.ToInt32(objtemplateparameters.fontsize);
                                                        TtextblockY = TtextblockY + 0;
                                                    }
                                                }

                                                // Default at 270 degrees: lines at XPos - 18, XPos -
                                                // 18 - fontsize, and so on.
                                                if (string.IsNullOrWhiteSpace(objtemplateparameters.textAlign) || ((Convert.ToInt16(objtemplateparameters.textAlign) != 3) && (string.IsNullOrWhiteSpace(objtemplateparameters.LabelAlign) || Convert.ToInt16(objtemplateparameters.LabelAlign) != 1) && (Convert.ToInt16(objtemplateparameters.textAlign) != 1)))
                                                {
                                                    foreach (string tmpResult in split1)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(tmpResult))
                                                        {
                                                            cb.ShowTextAligned(!string.IsNullOrWhiteSpace(objtemplateparameters.textAlign) ? (Convert.ToInt16(objtemplateparameters.textAlign) != 3 ? Convert.ToInt16(objtemplateparameters.textAlign) : 0) : 0, "" + tmpResult + "",
                                                        XPos - TtextblockX, YPos - TtextblockY, objtemplateparameters.orientation != "" ? Convert.ToSingle(objtemplateparameters.orientation) : 0);
                                                        }
                                                        TtextblockX = TtextblockX + Convert.ToInt32(objtemplateparameters.fontsize);
                                                        TtextblockY = TtextblockY + 0;
                                                    }
                                                }
                                            }
                                            else if ((Convert.ToSingle(objtemplateparameters.orientation) == 45))
                                            {
                                                // At 45 degrees, steps of (+7, -7) per line.
                                                TtextblockX = 0; TtextblockY = 0;
                                                foreach (string tmpResult in split1)
                                                {
                                                    if (!string.IsNullOrWhiteSpace(tmpResult))
                                                    {
                                                        cb.ShowTextAligned(!string.IsNullOrWhiteSpace(objtemplateparameters.textAlign) ? (Convert.ToInt16(objtemplateparameters.textAlign) != 3 ? Convert.ToInt16(objtemplateparameters.textAlign) : 0) : 0, "" + tmpResult + "",
                                                            XPos + TtextblockX, YPos - TtextblockY, objtemplateparameters.orientation != "" ? Convert.ToSingle(objtemplateparameters.orientation) : 0);
                                                    }
                                                    TtextblockX = TtextblockX + 7;
                                                    TtextblockY = TtextblockY + 7;
                                                }
                                            }
                                            else if (Convert.ToSingle(objtemplateparameters.orientation) == 360 || Convert.ToSingle(objtemplateparameters.orientation) == 0)
                                            {
                                                // Upright lines step down by the font size; this
                                                // block serves 360 degrees here.
                                                TtextblockX = 0; TtextblockY = 0;
                                                if (!string.IsNullOrWhiteSpace(objtemplateparameters.textAlign))
                                                {
                                                    if (Convert.ToInt16(objtemplateparameters.textAlign) == 3)
                                                    {
                                                        foreach (string tmpResult in split1)
                                                        {
                                                            if (!string.IsNullOrWhiteSpace(tmpResult))
                                                            {
                                                                cb.ShowTextAligned(1, "" + tmpResult + "",
                                                                                (iBarcodeWidth / 2), YPos - TtextblockY, 0);
                                                            }
                                                            TtextblockX = TtextblockX + 0;
                                                            TtextblockY = TtextblockY + Convert.ToInt32(objtemplateparameters.fontsize);
                                                        }
                                                    }
                                                    else if (!string.IsNullOrWhiteSpace(objtemplateparameters.LabelAlign) && Convert.ToInt16(objtemplateparameters.LabelAlign) == 1)
                                                    {
                                                        System.Windows.Forms.Form f = new System.Windows.Forms.Form();
                                                        Graphics g = f.CreateGraphics();
                                                        System.Drawing.Font drawFont = new System.Drawing.Font("Arial", iFontSize, System.Drawing.FontStyle.Bold);
                                                        Size textSize = g.MeasureString(txt.ToString(), drawFont).ToSize();
                                                        drawFont.Dispose();
                                                        g.Dispose();
                                                        f.Dispose();
                                                        float widthCenter = textSize.Width / 2;
                                                        // Left start that centres the sample on the page
                                                        // width.
                                                        float TextCenter = iBarcodeWidth / 2 - widthCenter;

                                                        foreach (string tmpResult in split1)
                                                        {
                                                            if (!string.IsNullOrWhiteSpace(tmpResult))
                                                            {
                                                                cb.ShowTextAligned(0, "" + tmpResult + "",
                                                                TextCenter, YPos - TtextblockY, 0);
                                                            }
                                                            TtextblockX = TtextblockX + 0;
                                                            TtextblockY = TtextblockY + Convert.ToInt32(objtemplateparameters.fontsize);
                                                        }
                                                    }
                                                }

                                                if ((!string.IsNullOrWhiteSpace(objtemplateparameters.textAlign)) && (!string.IsNullOrWhiteSpace(objtemplateparameters.LabelAlign)) && (Convert.ToInt16(objtemplateparameters.LabelAlign) == 0) && (Convert.ToInt16(objtemplateparameters.textAlign) == 1))
                                                {
                                                    System.Windows.Forms.Form f = new System.Windows.Forms.Form();
                                                    Graphics g = f.CreateGraphics();
                                                    System.Drawing.Font drawFont = new System.Drawing.Font("Arial", iFontSize, System.Drawing.FontStyle.Bold);
                                                    Size textSize = g.MeasureString(txt.ToString(), drawFont).ToSize();
                                                    drawFont.Dispose();
                                                    g.Dispose();
                                                    f.Dispose();
                                                    float widthCenter = textSize.Width / 2;
                                                    // Centre half the sample width right of XPos.
                                                    widthCenter = XPos + widthCenter;
                                                    foreach (string tmpResult in split1)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(tmpResult))
                                                        {
                                                            cb.ShowTextAligned(1, "" + tmpResult + "",
                                                            widthCenter, YPos - TtextblockY, 0);
                                                        }
                                                        TtextblockX = TtextblockX + 0;
                                                        TtextblockY = TtextblockY + Convert.ToInt32(objtemplateparameters.fontsize);
                                                    }
                                                }

                                                // Default upright case: alignment per textAlign at
                                                // XPos, stepping down by the font size.
                                                if (string.IsNullOrWhiteSpace(objtemplateparameters.textAlign) || ((Convert.ToInt16(objtemplateparameters.textAlign) != 3) && (string.IsNullOrWhiteSpace(objtemplateparameters.LabelAlign) || Convert.ToInt16(objtemplateparameters.LabelAlign) != 1) && (Convert.ToInt16(objtemplateparameters.textAlign) != 1)))
                                                {
                                                    foreach (string tmpResult in split1)
                                                    {
                                                        if (!string.IsNullOrWhiteSpace(tmpResult))
                                                        {
                                                            cb.ShowTextAligned(!string.IsNullOrWhiteSpace(objtemplateparameters.textAlign) ? (Convert.ToInt16(objtemplateparameters.textAlign) != 3 ? Convert.ToInt16(objtemplateparameters.textAlign) : 0) : 0, "" + tmpResult + "",
                                                        XPos + TtextblockX, YPos - TtextblockY, objtemplateparameters.orientation != "" ? Convert.ToSingle(objtemplateparameters.orientation) : 0);
                                                        }
                                                        TtextblockX = TtextblockX + 0;
                                                        TtextblockY = TtextblockY + Convert.ToInt32(objtemplateparameters.fontsize);
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    else if (!string.IsNullOrWhiteSpace(objtemplateparameters.linebreak) || ((objtemplateparameters.orientation != "" ? Convert.ToSingle(objtemplateparameters.orientation) : 0) > 0 && val!=null))
                                    {
                                        // Here the value first loses all whitespace (\s covers
                                        // spaces, tabs and newlines), then LineBreakByChar breaks
                                        // it at the linebreak text: "AB CD" is handled as "ABCD".
                                        lstrWordWrappedConcatFinalResult = LineBreakByChar(Regex.Replace(Convert.ToString(val), @"\s", ""), Convert.ToString(objtemplateparameters.linebreak), iFontSize);
                                        // Each CRLF-separated piece becomes one printed line.
                                        string[] wordresultarray = lstrWordWrappedConcatFinalResult.Split(new string[] { "\r\n" }, StringSplitOptions.None);
                                      

                                        // The orientation is parsed with no blank check, so a
                                        // blank orientation throws here and ends the job.
                                        if ((Convert.ToSingle(objtemplateparameters.orientation) == 30))
                                        {
                                            TtextblockX = 0; TtextblockY = 0;
                                            foreach (string tmpResult in wordresultarray)
                                            {
                                                if (!string.IsNullOrWhiteSpace(tmpResult))
                                                {
                                                    cb.ShowTextAligned(!string.IsNullOrWhiteSpace(objtemplateparameters.textAlign) ? (Convert.ToInt16(objtemplateparameters.textAlign) != 3 ? Convert.ToInt16(objtemplateparameters.textAlign) : 0) : 0, "" + tmpResult+ "",
                                                        XPos + TtextblockX, YPos - TtextblockY, objtemplateparameters.orientation != "" ? Convert.ToSingle(objtemplateparameters.orientation) : 0);
                                                }
                                                TtextblockX = TtextblockX + 5;
                                                TtextblockY = TtextblockY + 8;
                                            }
                                        }
                                        else if ((Convert.ToSingle(objtemplateparameters.orientation) == 60))
                                        {
                                            TtextblockX = 0; TtextblockY = 0;
                                            foreach (string tmpResult in wordresultarray)
                                            {
                                                if (!string.IsNullOrWhiteSpace(tmpResult))
                                                {
                                                    cb.ShowTextAligned(!string.IsNullOrWhiteSpace(objtemplateparameters.textAlign) ? (Convert.ToInt16(objtemplateparameters.textAlign) != 3 ? Convert.ToInt16(objtemplateparameters.textAlign) : 0) : 0, "" + tmpResult+ "",
                                                        XPos + TtextblockX, YPos - TtextblockY, objtemplateparameters.orientation != "" ? Convert.ToSingle(objtemplateparameters.orientation) : 0);
                                                }
                                                TtextblockX = TtextblockX + 8;
                                                TtextblockY = TtextblockY + 6;
                                            }
                                        }
                                        else if ((Convert.ToSingle(objtemplateparameters.orientation) == 90))
                                        {
                                            TtextblockX = Convert.ToInt16(objtemplateparameters.fontsize); TtextblockY = 0;
                                            if (!string.IsNullOrWhiteSpace(objtemplateparameters.textAlign) && Convert.ToInt16(objtemplateparameters.textAlign) == 1)
                                            {
                                                frmgetsize hf = new frmgetsize(lstrWordWrappedConcatFinalResult, objtemplateparameters.fontsize);
                                                hf.Show();
                                                hf.Hide();
                                                string c = hf.valH;
                                                YPos = YPos + Convert.ToInt16(c) / 4f;
                                                hf.Close();
                                                TtextblockY = 0;
                                            }
                                            foreach (string tmpResult in wordresultarray)
                                            {
                                                if (!string.IsNullOrWhiteSpace(tmpResult))
                                                {
                                                    cb.ShowTextAligned(!string.IsNullOrWhiteSpace(objtemplateparameters.textAlign) ? (Convert.ToInt16(objtemplateparameters.textAlign) != 3 ? Convert.ToInt16(objtemplateparameters.textAlign) : 0) : 0, "" + tmpResult + "",
                                                        XPos +TtextblockX, YPos -TtextblockY, objtemplateparameters.orientation != "" ? Convert.ToSingle(objtemplateparameters.orientation) : 0);

                                                }

                                                TtextblockX = TtextblockX + Convert.ToInt32(objtemplateparameters.fontsize);
                                                TtextblockY = TtextblockY + 0;
                                            }
                                        }
                                         
                                        else if ((Convert.ToSingle(objtemplateparameters.orientation) == 180))
                                        {
                                            TtextblockX = -2; TtextblockY = 0;
                                            if (!string.IsNullOrWhiteSpace(objtemplateparameters.textAlign) && Convert.ToInt16(objtemplateparameters.textAlign) == 1)
                                            {
                                                frmgetsize hf = new frmgetsize(lstrWordWrappedConcatFinalResult, objtemplateparameters.fontsize);
                                                hf.Show();
                                                hf.Hide();
                                                string c = hf.valW;
                                                XPos = XPos - (Convert.ToInt16(hf.valH) / 4f);
                                                hf.Close();
                                                TtextblockY = 0;
                                            }

                                            Array.Reverse(wordresultarray);
                                            foreach (string tmpResult in wordresultarray)
                                            {
                                                if (!string.IsNullOrWhiteSpace(tmpResult))
                                                {
                                                    cb.ShowTextAligned(!string.IsNullOrWhiteSpace(objtemplateparameters.textAlign) ? (Convert.ToInt16(objtemplateparameters.textAlign) != 3 ? Convert.ToInt16(objtemplateparameters.textAlign) : 0) : 0, "" + tmpResult + "",
                                                        XPos + TtextblockX, YPos - TtextblockY, objtemplateparameters.orientation != "" ? Convert.ToSingle(objtemplateparameters.orientation) : 0);
                                                }
                                                TtextblockY = TtextblockY + Convert.ToInt32(objtemplateparameters.fontsize);
                                            }
                                        }
                                        else if ((Convert.ToSingle(objtemplateparameters.orientation) == 270))
                                        {
                                            TtextblockX = 18;
                                            TtextblockY = 0;

                                            if (!string.IsNullOrWhiteSpace(objtemplateparameters.textAlign) && Convert.ToInt16(objtemplateparameters.textAlign) == 1)
                                            {
                                                TtextblockX = 18;
                                                frmgetsize hf = new frmgetsize(lstrWordWrappedConcatFinalResult, objtemplateparameters.fontsize);
                                                hf.Show();
                                                hf.Hide();
                                                string c = hf.valH;
                                                YPos = YPos - Convert.ToInt16(c) / 4f;
                                                hf.Close();
                                                TtextblockY = 5;
                                            }
                                           
                                            foreach (string tmpResult in wordresultarray)
                                            {
                                                if (!string.IsNullOrWhiteSpace(tmpResult))
                                                {
                                                    cb.ShowTextAligned(!string.IsNullOrWhiteSpace(objtemplateparameters.textAlign) ? (Convert.ToInt16(objtemplateparameters.textAlign) != 3 ? Convert.ToInt16(objtemplateparameters.textAlign) : 0) : 0, "" + tmpResult + "",
                                                        XPos - TtextblockX, YPos - TtextblockY, objtemplateparameters.orientation != "" ? Convert.ToSingle(objtemplateparameters.orientation) : 0);
                                                }
                                                TtextblockX = TtextblockX + Convert.ToInt32(objtemplateparameters.fontsize);
                                                TtextblockY = TtextblockY + 0;
                                            }
                                        }
                                        else if ((Convert.ToSingle(objtemplateparameters.orientation) == 45))
                                        {
                                            TtextblockX = 0; TtextblockY = 0;
                                            foreach (string tmpResult in wordresultarray)
                                            {
                                                if (!string.IsNullOrWhiteSpace(tmpResult))
                                                {
                                                    cb.ShowTextAligned(!string.IsNullOrWhiteSpace(objtemplateparameters.textAlign) ? (Convert.ToInt16(objtemplateparameters.textAlign) != 3 ? Convert.ToInt16(objtemplateparameters.textAlign) : 0) : 0, "" + tmpResult + "",
                                                        XPos + TtextblockX, YPos - TtextblockY, objtemplateparameters.orientation != "" ? Convert.ToSingle(objtemplateparameters.orientation) : 0);
                                                }
                                                TtextblockX = TtextblockX + 7;
                                                TtextblockY = TtextblockY + 7;
                                            }
                                        }
                                        else if (Convert.ToSingle(objtemplateparameters.orientation) == 360 || Convert.ToSingle(objtemplateparameters.orientation) == 0)
                                        {
                                            // Upright broken text: lines step down by the font
                                            // size from YPos.
                                            TtextblockX = 0; TtextblockY = 0;
                                            if (!string.IsNullOrWhiteSpace(objtemplateparameters.textAlign) && Convert.ToInt16(objtemplateparameters.textAlign) == 1)
                                            {
                                                frmgetsize hf = new frmgetsize(lstrWordWrappedConcatFinalResult, objtemplateparameters.fontsize);
                                                hf.Show();
                                                hf.Hide();
                                                string c = hf.valW;
                                                // Centred text shifts XPos right by valH / 3.5 and
                                                // starts 3 points above YPos.
                                                XPos = XPos + Convert.ToInt16(hf.valH) / 3.5f;
                                                hf.Close();
                                                TtextblockY = -3;
                                            }
                       
                                            foreach (string tmpResult in wordresultarray)
                                            {
                                                if (!string.IsNullOrWhiteSpace(tmpResult))
                                                {
                                                    cb.ShowTextAligned(!string.IsNullOrWhiteSpace(objtemplateparameters.textAlign) ? (Convert.ToInt16(objtemplateparameters.textAlign) != 3 ? Convert.ToInt16(objtemplateparameters.textAlign) : 0) : 0, "" + tmpResult+ "",
                                                        XPos +TtextblockX, YPos - TtextblockY, objtemplateparameters.orientation != "" ? Convert.ToSingle(objtemplateparameters.orientation) : 0);
                                                }
                                                TtextblockX = TtextblockX + 0;
                                                TtextblockY = TtextblockY + Convert.ToInt32(objtemplateparameters.fontsize);
                                            }
                                        }
                                    }

                                    else
                                    {
                                        
                                        // Single-line drawing. textAlign 3, and LabelAlign 1,
                                        // centre on the page at angle 0, whatever the orientation.
                                        if (!string.IsNullOrWhiteSpace(objtemplateparameters.textAlign))
                                        {
                                            if (Convert.ToInt16(objtemplateparameters.textAlign) == 3)
                                            {
                                                // Centred at half the page width, at YPos, and
                                                // upright even when an orientation is set.
                                                cb.ShowTextAligned(1, "" + val.ToString()+ "",
                                                                               (iBarcodeWidth / 2), YPos , 0);
                                            }
                                            else if (!string.IsNullOrWhiteSpace(objtemplateparameters.LabelAlign) && Convert.ToInt16(objtemplateparameters.LabelAlign) == 1)
                                            {
                                                System.Windows.Forms.Form f = new System.Windows.Forms.Form();
                                                Graphics g = f.CreateGraphics();
                                                System.Drawing.Font drawFont = new System.Drawing.Font("Arial", iFontSize, System.Drawing.FontStyle.Bold);
                                                // Centring measures the sample testdata, so a value
                                                // longer or shorter than the sample is off centre by
                                                // half the difference.
                                                Size textSize = g.MeasureString(objtemplateparameters.testdata.ToString(), drawFont).ToSize();
                                                drawFont.Dispose();
                                                g.Dispose();
                                                f.Dispose();
                                                float widthCenter = textSize.Width / 2;
                                                // Left start for a centred sample: a 384-point page
                                                // with a sample 100 wide gives 142.
                                                float TextCenter = iBarcodeWidth / 2 - widthCenter;

                                                cb.ShowTextAligned(0, ""+ val.ToString() + "",
                                                                               TextCenter, YPos , 0);
                                            }
                                        }

                                        // A blank or missing LabelAlign reads as 0, and textAlign
                                        // must be whole-number text here. With LabelAlign 0 and textAlign
                                        // 1 the value is centred on XPos plus half the sample
                                        // width, so a value as long as the sample starts at XPos.
                                        if ((string.IsNullOrWhiteSpace(objtemplateparameters.LabelAlign) || Convert.ToInt16(objtemplateparameters.LabelAlign) == 0) && (Convert.ToInt16(objtemplateparameters.textAlign) == 1))
                                        {
                                            System.Windows.Forms.Form f = new System.Windows.Forms.Form();
                                            Graphics g = f.CreateGraphics();
                                            System.Drawing.Font drawFont = new System.Drawing.Font("Arial", iFontSize, System.Drawing.FontStyle.Bold);
                                            Size textSize = g.MeasureString(objtemplateparameters.testdata.ToString(), drawFont).ToSize();
                                            drawFont.Dispose();
                                            g.Dispose();
                                            f.Dispose();
                                            float widthCenter = textSize.Width/2 ;
                                            widthCenter = XPos + widthCenter;
                                            cb.ShowTextAligned(1, ""+ val.ToString() + "",
                                                widthCenter , YPos , 0);                                            
                                        }
                                       
                                        if (string.IsNullOrWhiteSpace(objtemplateparameters.textAlign) || ((Convert.ToInt16(objtemplateparameters.textAlign) != 3) && (string.IsNullOrWhiteSpace(objtemplateparameters.LabelAlign) || Convert.ToInt16(objtemplateparameters.LabelAlign) != 1) && (Convert.ToInt16(objtemplateparameters.textAlign) != 1)))
                                        {
                                            // Default single line: alignment per textAlign at
                                            // (XPos, YPos), rotated by the orientation; a blank
                                            // orientation means 0.
                                            cb.ShowTextAligned(!string.IsNullOrWhiteSpace(objtemplateparameters.textAlign) ? (Convert.ToInt16(objtemplateparameters.textAlign) != 3 ? Convert.ToInt16(objtemplateparameters.textAlign) : 0) : 0, "" + val.ToString() + "",
                                                         XPos, YPos, objtemplateparameters.orientation != "" ? Convert.ToSingle(objtemplateparameters.orientation) : 0);
                                        }
                                    }
                                }             
                                // Closes the text object opened before the line loop.
                                cb.EndText();
                            }
                        }
                        // Advances the page counter that itemincrement reads for Assembly items.
                        printquantity++;
                        // A new page follows a pass only when SalesReceiptQuantity is above 1.
                        // With a value of 1, any pass after the first draws on the same page.
                        if (SalesReceiptQuantity > 1)
                        { doc.NewPage(); }
                    }
                }
                // Closing the document writes the PDF out; it is finished before the conversion
                // call below reads the template's files.
                doc.Close();
                writer.Close();

                if (objtemplatedetailslist.Count > 0)
                {
                    // The same 96 scaling as the page size, passed on with the template name, the
                    // printer name and an empty last argument.
                    LabelImageWidth = Convert.ToSingle(templateheaderwidth) * 96;
                    LabelImageHeight = Convert.ToSingle(templateheaderheight) * 96;
                    ConvertPdfToPrintMultipleImageCopies(Templatename, LabelImageWidth, LabelImageHeight, printerName, "");
                }
            }
            catch (Exception ex)
            {
                // Rethrows any error to the caller, so a failed job surfaces there.
                throw ex;
            }

            return lstrPrintResult;
        }
    }
}
