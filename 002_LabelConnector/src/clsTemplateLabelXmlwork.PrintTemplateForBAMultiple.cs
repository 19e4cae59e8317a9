/*
 * Renders one label template into a single-page PDF and then hands that file to
 * ConvertPdfToPrintImage. Each entry in objtemplatedetailslist is drawn in turn as a picture, a
 * barcode or text. Its value comes from a keyword, from a public property of each clsBuildAssembly
 * record read by reflection, or from a key in lobjDataExtension. The steps run in a fixed order:
 * old output is deleted, the folder is made and the document is opened, every field is drawn on
 * the direct content layer, and the document and writer are closed before the conversion reads the
 * file. The variable val carries each looked-up value between fields and records.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;
using ALLALIO;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Web;
using System.Windows.Forms;
using ZXing;
using ZXing.Rendering;
using ZXing.QrCode;
using System.Reflection;

namespace LabelConnector
{
    public partial class clsTemplateLabelXmlwork
    {
        /// <summary>
        /// Renders every field of a template onto one PDF page sized from the template header. The
        /// page is written under the application data folder and then passed to
        /// ConvertPdfToPrintImage for PrinterName. objtemplatedetailslist holds one entry per
        /// field. objdatasource items are read as ALLALIO.clsBuildAssembly through reflection.
        /// lobjDataExtension supplies values that are not properties of that type, and it is always
        /// searched with trimmed, upper-cased keys. Any exception in the body ends the render and
        /// reaches the caller, so one unparsable field value stops later fields from being drawn and
        /// stops the conversion from running.
        /// </summary>
        public string PrintTemplateForBAMultiple(string Templatename, string templateheaderwidth, string templateheaderheight, string TransType, int IdenticalCopyofLabel, List<clsTemplateLabelXmlwork> objtemplatedetailslist, ArrayList objdatasource, Dictionary<string, string> lobjDataExtension, string PrinterName)
        {
            // These start values are replaced by the header sizes before they are used, so the
            // page size always comes from templateheaderwidth and templateheaderheight.
            Single m_width = 48;
            Single m_height = 48;
            Single shopwidthinc = 48;
            Single shopheightinc = 48;

            Single width = 48; //Default width
            Single height = 48; //Default Height
            // One unit here is 0.010416 inch, so dividing an inch value by it gives about 96 units
            // per inch. For example, 1 inch becomes 96.006 and 0.5 inch becomes 48.003. The page
            // size uses an exact factor of 96, so field positions stay on nearly the same scale as
            // the page.
            Single absolutex = 0.010416f; //inch
            // posX and posY are set again at the start of every field. The line-break text path
            // adds shifts to them while it draws, and those shifts build up over the records of
            // that field until the next field resets both.
            Single posX;
            Single posY;
            // fontSize is the parsed size as a float for iText calls. The 90, 180, 270 and 0
            // degree multi-line paths parse clsmain.fontsize again with Convert.ToInt16 or
            // Convert.ToInt32, which accept "10" but throw on "10.5". Those paths sit outside any
            // inner try, so a fractional size that works for a single line ends the render there.
            Single fontSize;
            // The ternaries below always give these nullable sizes a number, 0 when the string is
            // empty, so the later (float)imghgt casts in the barcode branches never meet null.
            Single? imghgt;
            Single? imgwdth;
            Single? imgNewwdth;
            int countvar = 0;
            int PrintBreakOn = 0;
            int j;
            double xx = 0;
            string templateid = string.Empty;
            string FilePath = string.Empty;
            string jsonstring = string.Empty;
            string labelprintstatus = string.Empty;

            // These are running offsets for multi-line text. Each orientation branch resets both
            // before its first line and then steps them once per line, whether or not that line is
            // blank.
            Single on = 48;
            Single or = 48;

            // pngFile sits in a per-template subfolder of PdfPrintImagesList with a .Tiff
            // extension, while pdfFile sits directly in ZPLPrint. This method deletes pngFile when
            // it exists but never writes to it.
            String pngFile = string.Empty;
            String pdfFile = string.Empty;
            // Inputitextsharpsource is given a new list and then the split result for every
            // delimited field before it is read, so its starting null never reaches a foreach.
            List<string> Inputitextsharpsource = null;

            // imagewidth holds the QR size in page units as a double. The QR branch rounds it to a
            // whole number through decimal before passing it to the encoder.
            double? imagewidth;
            // Every setting below is fetched through GetLabelConfigSettings at the point of use,
            // and none is kept in a local. The same key can therefore be read many times in one
            // render, for example once per record for LineBreakEnable in the text loop.
            QBConfiguration ObjQBConfig = new QBConfiguration();

            // Both output paths depend only on the template name. A new render of the same
            // template therefore replaces the previous files.
            pngFile = Environment.ExpandEnvironmentVariables(@"%appdata%\QuickBooks Label Connector\PdfPrintImagesList\" + Templatename + @"\" + Templatename + ".Tiff");

            // pdfFile and templateid are built from the same expression. The cleanup works on
            // pdfFile and the writer on templateid, so a change to one must be made to the other,
            // or the old file would stay at one path while the new one is written to another.
            pdfFile = Environment.ExpandEnvironmentVariables(@"%appdata%\QuickBooks Label Connector\ZPLPrint\" + Templatename + ".pdf");

            // Everything from the cleanup to the conversion runs inside this try. Its catch only
            // rethrows with a bare throw, which keeps the original stack trace, so the caller sees
            // the exception where it arose.
            try
            {
                // Old output is removed before anything is drawn, so a render that fails part-way
                // leaves no file from an earlier run at this path. Forcing a collection and
                // waiting for finalizers lets unreachable objects from an earlier run release any
                // handle they still hold on the file. Without that, File.Delete can throw while
                // the handle is open.
                if (File.Exists(pdfFile))
                {
                    System.GC.Collect();
                    System.GC.WaitForPendingFinalizers();
                    // If the file is still held open after the collection, File.Delete throws
                    // IOException and the render stops before a new document is created.
                    File.Delete(pdfFile);
                }
                // The image file gets the same cleanup as the PDF.
                if (File.Exists(pngFile))
                {
                    System.GC.Collect();
                    System.GC.WaitForPendingFinalizers();
                    // The PDF is deleted before the image file. A failure here therefore leaves no
                    // PDF but the old image still in place.
                    File.Delete(pngFile);
                }
                // This instance is created only so that GetType can be called on it below; none of
                // its property values is read.
                ALLALIO.clsBuildAssembly objOLDBuildAssembly = null;

                objOLDBuildAssembly = new ALLALIO.clsBuildAssembly();
                // t is the declared type clsBuildAssembly. Every field name below is resolved as a
                // public property on this type, not on the runtime type of each record.
                Type t = objOLDBuildAssembly.GetType();
                // val is declared once for the whole method, so it is shared by every field and
                // every record. A branch that does not assign it, such as a Static1 name with no
                // matching marked part, reuses whatever the previous lookup left, even a value
                // from an earlier field.
                object val = null;

                // templateid is the same path as pdfFile. The PDF is written there, and the
                // conversion step later reads it from there.
                templateid = Environment.ExpandEnvironmentVariables(@"%appdata%\QuickBooks Label Connector\ZPLPrint\" + Templatename + ".pdf");

                ALLALIO.clsBuildAssembly objclsBuildAssembly = new ALLALIO.clsBuildAssembly();
                Type type = objOLDBuildAssembly.GetType();

                // The FileStream below needs this folder to exist.
                if (!System.IO.Directory.Exists(Environment.ExpandEnvironmentVariables(@"%appdata%\QuickBooks Label Connector\ZPLPrint")))
                {
                    // CreateDirectory also creates any missing parent folder, so on a profile
                    // where this code has never run the whole ZPLPrint path is built in one call.
                    System.IO.Directory.CreateDirectory(Environment.ExpandEnvironmentVariables(@"%appdata%\QuickBooks Label Connector\ZPLPrint"));
                }
                // Header sizes are strings in inches. A 4 by 2 inch template gives a page of 384
                // by 192 units. A header that does not parse as a number throws here, and nothing
                // is produced.
                m_width = Convert.ToSingle(templateheaderwidth) * 96;
                // m_width and m_height stay in page units for the rest of the method. They are the
                // reference for every centering step, such as m_width / 2 for a centered barcode
                // or m_height / 2 for centered 90 degree text.
                m_height = Convert.ToSingle(templateheaderheight) * 96;



                // Zero margins are used because every element below is placed absolutely on the
                // direct content layer. The document's own flow layout is never used.
                var document = new Document(new iTextSharp.text.Rectangle(m_width, m_height), 0, 0, 0, 0);

                // FileMode.Create truncates any file already at this path.
                PdfWriter writer = PdfWriter.GetInstance(document, new FileStream(templateid, FileMode.Create));
                // The document is opened before DirectContent is used, so the first page exists
                // when drawing starts. Nothing is added through the document's flow layout, so the
                // page holds only what is drawn on direct content.
                document.Open();

                // DirectContent draws in page coordinates with the origin at the bottom-left.
                // Larger posY values therefore sit higher on the label.
                PdfContentByte cb = writer.DirectContent;

                // With an empty field list nothing is drawn, and the conversion after the document
                // is closed is also skipped.
                if (objtemplatedetailslist.Count > 0)
                {
                    // Fields are drawn in list order and PDF painting follows that order, so where
                    // two fields overlap the later entry covers the earlier one.
                    foreach (clsTemplateLabelXmlwork clsmain in objtemplatedetailslist)
                    {
                        // Positions are stored in inches and converted to page units. For example,
                        // xposition "1.25" becomes about 120.0, and yposition "0.5" becomes about
                        // 48.0.
                        posX = Convert.ToSingle(clsmain.xposition) / absolutex; //X
                        // A null yposition converts to 0 and puts the field on the bottom edge. An
                        // empty or non-numeric yposition throws FormatException outside any inner
                        // try and ends the render.
                        posY = Convert.ToSingle(clsmain.yposition) / absolutex; //Y
                        // An empty fontsize gives 0. For Code 128 and Code 39, a size of 0 hides
                        // the human-readable text under the bars.
                        fontSize = clsmain.fontsize != "" ? Convert.ToSingle(clsmain.fontsize) : 0;
                        // Heights and widths get the same inch conversion as positions. However,
                        // only the barcode branches read imghgt, and the image branches size
                        // pictures from the raw imgwidth and imgheight strings.
                        imghgt = clsmain.imgheight != "" ? Convert.ToSingle(clsmain.imgheight) / absolutex : 0;
                        imgwdth = clsmain.imgwidth != "" ? Convert.ToSingle(clsmain.imgwidth) / absolutex : 0;
                        imgNewwdth = clsmain.imgnewwidth != "" ? Convert.ToSingle(clsmain.imgnewwidth) / absolutex : 0;

                        // Field types are compared trimmed and in lower case. "line" fields are
                        // drawn exactly like images, from their stored image data.
                        if (clsmain.fieldtype.ToLower().Trim() == "image" || clsmain.fieldtype.ToLower().Trim() == "line")
                        {
                            // A datasourcetext of "0" or blank means the picture is fixed in the
                            // template rather than looked up per record.
                            if (clsmain.datasourcetext == "0" || string.IsNullOrWhiteSpace(clsmain.datasourcetext))
                            {
                                // IsNullOrWhiteSpace treats an imagestring of only spaces or line
                                // breaks as no image. Such a field falls to the placeholder file
                                // instead of failing in Base64 decoding.
                                if (!string.IsNullOrWhiteSpace(clsmain.imagestring))
                                {
                                    byte[] bytes;
                                    // imagestring holds Base64-encoded image bytes. Malformed
                                    // Base64 throws FormatException, which ends the whole render.
                                    bytes = Convert.FromBase64String((clsmain.imagestring));
                                    // GetInstance reads the image format from the decoded bytes,
                                    // so the stored string may hold any format iTextSharp accepts.
                                    // Bytes it cannot recognise throw and end the render.
                                    iTextSharp.text.Image png = iTextSharp.text.Image.GetInstance(bytes);
                                    // The final size is set by ScaleAbsolute: half of imgwidth by
                                    // half of imgheight, with no aspect ratio kept. For example,
                                    // imgwidth 200 and imgheight 100 give a 100 by 50 picture.
                                    png.ScaleToFit(Convert.ToSingle(clsmain.imgwidth) / 2, Convert.ToSingle(clsmain.imgheight) / 2);
                                    png.ScaleAbsolute(Convert.ToSingle(clsmain.imgwidth) / 2, Convert.ToSingle(clsmain.imgheight) / 2);
                                    // The image is anchored by its lower-left corner at the
                                    // converted template position.
                                    png.SetAbsolutePosition(posX, posY);
                                    // A blank orientation means no rotation. Any other value must
                                    // parse as a number of degrees, or the render stops.
                                    png.RotationDegrees = clsmain.orientation != "" ? Convert.ToSingle(clsmain.orientation) : 0;
                                    // AddImage writes the picture straight onto the page at its
                                    // absolute position. It needs no open text block, so pictures
                                    // can sit between the BeginText and EndText pairs that text
                                    // fields use.
                                    cb.AddImage(png);
                                }
                                else
                                {
                                    // With no stored image, a placeholder file from the
                                    // application data Images folder is drawn. It is sized at the
                                    // full imgwidth by imgheight, not half. If that file is
                                    // missing, GetInstance throws and the render ends.
                                    iTextSharp.text.Image png = iTextSharp.text.Image.GetInstance(Environment.ExpandEnvironmentVariables(@"%appdata%\QuickBooks Label Connector\Images\default.png"));
                                    // ScaleAbsolute overrides the fit just computed, so a
                                    // placeholder asked for 100 by 40 ends up exactly 100 by 40
                                    // even if the file is square. A blank imgwidth or imgheight
                                    // throws here and ends the render.
                                    png.ScaleToFit(Convert.ToSingle(clsmain.imgwidth), Convert.ToSingle(clsmain.imgheight));
                                    png.ScaleAbsolute(Convert.ToSingle(clsmain.imgwidth), Convert.ToSingle(clsmain.imgheight));
                                    // The placeholder uses the same lower-left anchor as a stored
                                    // picture, so switching between the two changes only the size,
                                    // not the position.
                                    png.SetAbsolutePosition(posX, posY);
                                    // Positive angles turn the picture counterclockwise, the
                                    // direction PDF uses, so "90" turns it a quarter turn to the
                                    // left. A null orientation converts to 0, the same as a blank
                                    // one.
                                    png.RotationDegrees = clsmain.orientation != "" ? Convert.ToSingle(clsmain.orientation) : 0;
                                    cb.AddImage(png);
                                }

                            }
                            else
                            {
                                // imagename first receives the custom image folder. It may later
                                // be replaced by the spreadsheet file path, whose folder then
                                // becomes the base of the file name.
                                String imagename;
                                // This try covers only the key lookups. A null datasourcetext or
                                // datasource therefore ends here as an empty name instead of
                                // stopping the render.
                                try
                                {
                                    String valdata = string.Empty;
                                    // The looked-up value becomes a file name. The first key tried
                                    // is datasourcetext, then datasource, both trimmed and
                                    // upper-cased. Without a match the name is empty, and the
                                    // existence check below skips the field.
                                    if (lobjDataExtension.ContainsKey(clsmain.datasourcetext.Trim().ToUpper()))
                                    {
                                        // ContainsKey followed by TryGetValue looks the key up
                                        // twice. valdata then holds whatever the dictionary
                                        // stores, and that can itself be null.
                                        lobjDataExtension.TryGetValue(clsmain.datasourcetext.Trim().ToUpper(), out valdata);
                                        // A null stored value makes val null. The string
                                        // concatenation below treats it as empty, so the built
                                        // path ends in a backslash and the existence check skips
                                        // the field.
                                        val = valdata;
                                    }
                                    else if (lobjDataExtension.ContainsKey(clsmain.datasource.Trim().ToUpper()))
                                    {
                                        // datasource is tried only when datasourcetext has no
                                        // entry, so a key matching datasourcetext wins even when
                                        // its stored value is empty.
                                        lobjDataExtension.TryGetValue(clsmain.datasource.Trim().ToUpper(), out valdata);
                                        val = valdata;
                                    }
                                    else
                                    {
                                        // With neither key present the name is empty, and the
                                        // built path then ends in a backslash and names the folder
                                        // itself.
                                        val = string.Empty;
                                    }
                                }
                                catch (Exception)
                                {
                                    // Trim on a null datasourcetext or datasource throws
                                    // NullReferenceException. Landing here gives the same empty
                                    // name as a failed lookup.
                                    val = string.Empty;
                                }

                                // By default, pictures are read from the configured custom image
                                // folder.
                                imagename = ObjQBConfig.GetLabelConfigSettings("SelectedCustomImageDirectoryPath").ToString();

                                // The value is appended as a relative name, so it may contain
                                // subfolders.
                                string imgfilename = imagename + "\\" + val;

                                // When the spreadsheet sync setting is "1" and a spreadsheet path
                                // is configured, the folder that contains that file replaces the
                                // custom image folder.
                                if (ObjQBConfig.GetLabelConfigSettings("SOSyncExcelData").ToString() == "1")
                                    if (ObjQBConfig.GetLabelConfigSettings("SelectedExcelDirectoryPath").ToString() != "")
                                    {
                                        // The setting is read again here, after the test above has
                                        // already seen a non-empty value for it.
                                        imagename = ObjQBConfig.GetLabelConfigSettings("SelectedExcelDirectoryPath").ToString();

                                        if (imagename != null && imagename != "")
                                        {
                                            // The setting holds a path to a file, so only its
                                            // folder is kept.
                                            var PathFolder = Path.GetDirectoryName(imagename);

                                            // For example, a setting of D:\Data\stock.csv and a
                                            // value of cap.png give D:\Data\cap.png, which
                                            // replaces the path built from the custom folder.
                                            imgfilename = PathFolder + "\\" + val;
                                        }
                                    }

                                // A missing file skips the field without an error. This includes
                                // an empty value, where the path names a folder rather than a
                                // file.
                                if (File.Exists(imgfilename))
                                {
                                    // The picture is sized at half of imgwidth by half of
                                    // imgheight, the same as stored images.
                                    iTextSharp.text.Image png = iTextSharp.text.Image.GetInstance(Environment.ExpandEnvironmentVariables(imgfilename));
                                    // An empty imgwidth or imgheight throws FormatException here,
                                    // outside the lookup's try, and ends the render. A picture
                                    // that exists on disk therefore still needs both sizes set.
                                    png.ScaleToFit(Convert.ToSingle(clsmain.imgwidth) / 2, Convert.ToSingle(clsmain.imgheight) / 2);
                                    png.ScaleAbsolute(Convert.ToSingle(clsmain.imgwidth) / 2, Convert.ToSingle(clsmain.imgheight) / 2);
                                    // The same lower-left anchor as stored pictures applies, so a
                                    // looked-up picture and a fixed one at the same position line
                                    // up.
                                    png.SetAbsolutePosition(posX, posY);
                                    png.RotationDegrees = clsmain.orientation != "" ? Convert.ToSingle(clsmain.orientation) : 0;
                                    // A looked-up picture is drawn once per field, not once per
                                    // record, because the key lookup above does not depend on any
                                    // record.
                                    cb.AddImage(png);
                                }

                            }

                        }
                        else if (clsmain.fieldtype.ToLower().Trim() == "barcode")
                        {
                            // The barcode type is compared in lower case, so "Code128" and
                            // "CODE128" both match. An unrecognised type draws nothing for this
                            // field.
                            if (clsmain.barcodetype.ToString().ToLower() == "code128")
                            {
                                // One Barcode128 serves the whole field. Its Code is written once
                                // per record, and its display settings are applied only after the
                                // last record.
                                iTextSharp.text.pdf.Barcode128 bar = new iTextSharp.text.pdf.Barcode128();

                                // bar.Code is overwritten for each record, so the barcode carries
                                // the value built from the last record in objdatasource. With no
                                // records, bar.Code stays unset and the field is skipped.
                                for (int i = 0; i < objdatasource.Count; i++)
                                {
                                    // sb is created anew for every record. Unlike the QR and Data
                                    // Matrix branches, values from earlier records are therefore
                                    // dropped, and only the last record's joined text reaches
                                    // bar.Code.
                                    StringBuilder sb = new StringBuilder();

                                    // With a delimiter set, datasource lists several field names,
                                    // and their values are joined with that same delimiter.
                                    if (!string.IsNullOrEmpty(clsmain.delimiter))
                                    {
                                        // The list is replaced for each record, so the names are
                                        // split again from datasource on every pass and always
                                        // come out in the same order.
                                        Inputitextsharpsource = new List<string>();
                                        // delstaticrow counts the Static1 names met so far in this
                                        // record. The nth Static1 name therefore takes the nth
                                        // value from datasourcetext.
                                        int delstaticrow = 0;
                                        // delimeterval keeps the original delimiter for joining,
                                        // even though the names are split on '~'. With delimiter
                                        // "; ", the output has "; " between values.
                                        string delimeterval = clsmain.delimiter;
                                        // The delimiter is swapped for '~' before splitting, so a
                                        // '~' already present in datasource also separates names.
                                        string clsinput = clsmain.datasource.Replace(clsmain.delimiter, "~");
                                        // For example, delimiter "," and datasource "ItemName,Qty"
                                        // become "ItemName~Qty" and split into ItemName and Qty. A
                                        // trailing delimiter, as in "ItemName,", adds an empty
                                        // name, which matches no property and goes to the
                                        // fallback.
                                        Inputitextsharpsource = clsinput.Split(new char[] { '~' }).ToList();

                                        // Names are handled in the order they appear in
                                        // datasource, and that order becomes the order of the
                                        // values in the barcode.
                                        foreach (string strtxt in Inputitextsharpsource)
                                        {
                                            // Line breaks and outer spaces are stripped before the
                                            // lookup. GetProperty is case-sensitive, so names must
                                            // match the property exactly. When no property
                                            // matches, rInfo is null and GetValue below throws,
                                            // which sends the lookup to lobjDataExtension in the
                                            // catch.
                                            System.Reflection.PropertyInfo rInfo = t.GetProperty(strtxt.ToString().Replace(System.Environment.NewLine, string.Empty).Trim());
                                            // An exception from any branch, including a failed
                                            // cast or a null property value, moves to the fallback
                                            // before anything is appended for this name.
                                            try
                                            {
                                                // Keywords are compared ignoring case but without
                                                // trimming. A name padded with spaces therefore
                                                // falls through to the property lookup and then to
                                                // the fallback.
                                                if (strtxt.ToString().ToLower() == "static")
                                                {
                                                    // "static" uses the literal template text stored in
                                                    // testdata.
                                                    val = clsmain.testdata.ToString();
                                                }
                                                else if (strtxt.ToString().ToLower() == "Static1".ToLower())
                                                {
                                                    // datasourcetext holds the Static1 values, split
                                                    // with the same delimiter. Only parts that contain
                                                    // '∬' count, and the text after the first '∬' is the
                                                    // value. For example, with delimiter "|", datasource
                                                    // "Static1|Static1" and datasourcetext "a∬X|b∬Y",
                                                    // the first Static1 yields "X" and the second yields
                                                    // "Y".
                                                    string clsinput1 = clsmain.datasourcetext.Replace(clsmain.delimiter, "~");
                                                    // The split here uses the same delimiter as
                                                    // datasource, so the Static1 values in
                                                    // datasourcetext must be separated by that delimiter
                                                    // too.
                                                    List<string> Inputitextsharpsource1 = new List<string>();
                                                    Inputitextsharpsource1 = clsinput1.Split(new char[] { '~' }).ToList();

                                                    // k counts only the '∬'-marked parts passed over so
                                                    // far. It restarts at 0 for each Static1 name, so
                                                    // each search scans from the start of the list.
                                                    int k = 0;
                                                    foreach (string strtxt1 in Inputitextsharpsource1)
                                                    {
                                                        // Only the text between the first and second '∬' is
                                                        // read, so a part "a∬X∬Z" still yields "X", and the
                                                        // trailing "Z" is not used.
                                                        string[] valuearray = strtxt1.Split('∬');
                                                        if (valuearray.Length > 1)
                                                        {
                                                            // Parts without '∬' are skipped without advancing k,
                                                            // so they do not shift which value each Static1
                                                            // receives. If there are fewer marked parts than
                                                            // Static1 names, val keeps whatever it held before.
                                                            if (k == delstaticrow)
                                                            {
                                                                val = valuearray[1];
                                                                delstaticrow = delstaticrow + 1;
                                                                // break stops at the first matching part, so
                                                                // delstaticrow grows by at most one for each Static1
                                                                // name.
                                                                break;
                                                            }
                                                            else
                                                            {
                                                                k = k + 1;
                                                            }

                                                        }

                                                    }
                                                }
                                                else if (strtxt.ToLower() == "CurrentDate".ToLower())
                                                {
                                                    // Both date keywords produce today's date moved by
                                                    // ModGlobal.DateShift days and formatted with
                                                    // ModGlobal.DataStamp. They always give the same
                                                    // text.
                                                    DateTime dt = DateTime.Now;
                                                    // DateTime.Now is local time, so the date follows
                                                    // the machine's clock and time zone. For example, a
                                                    // DateShift of -1 prints yesterday's date.
                                                    dt = dt.AddDays(ModGlobal.DateShift);
                                                    // Convert.ToString turns a null DataStamp into an
                                                    // empty string. An empty format makes
                                                    // DateTime.ToString use the current culture's
                                                    // general date and time pattern.
                                                    val = dt.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                }
                                                else if (strtxt.ToLower() == "DateStamp".ToLower())
                                                {
                                                    DateTime dt = DateTime.Now;
                                                    dt = dt.AddDays(ModGlobal.DateShift);
                                                    val = dt.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                }
                                                else if (strtxt.ToLower() == "Assembly ItemName".ToLower())
                                                {
                                                    // When the SubItemOfBarcode setting is "1" and the
                                                    // record has a SubItemof value, the record's
                                                    // LineItemName is used.
                                                    if (ObjQBConfig.GetLabelConfigSettings("SubItemOfBarcode") == "1" && !string.IsNullOrEmpty(((ALLALIO.clsBuildAssembly)objdatasource[i]).SubItemof))
                                                    {
                                                        // A null LineItemName makes ToString throw. The name
                                                        // then goes to the fallback, where it is looked up
                                                        // as the key "ASSEMBLY ITEMNAME".
                                                        val = ((ALLALIO.clsBuildAssembly)objdatasource[i]).LineItemName.ToString();
                                                    }
                                                    else
                                                        val = rInfo.GetValue((ALLALIO.clsBuildAssembly)objdatasource[i], null);
                                                }
                                                else
                                                {
                                                    // Reads the named property from this record. A
                                                    // record that is not a clsBuildAssembly makes the
                                                    // cast throw, which also leads to the fallback.
                                                    val = rInfo.GetValue((ALLALIO.clsBuildAssembly)objdatasource[i], null);
                                                }
                                            }
                                            catch (Exception)
                                            {
                                                // The fallback order is the single name, then the
                                                // whole datasource string, each as a trimmed,
                                                // upper-cased key. Anything else yields an empty
                                                // value.
                                                val = string.Empty;
                                                try
                                                {
                                                    string valdata = string.Empty;
                                                    // lobjDataExtension is searched with upper-case
                                                    // keys. With the default comparer, an entry must be
                                                    // stored in upper case to match: "QTY" is found for
                                                    // the name "qty", but an entry stored as "Qty" is
                                                    // not.
                                                    if (lobjDataExtension.ContainsKey(strtxt.Trim().ToUpper()))
                                                    {
                                                        lobjDataExtension.TryGetValue(strtxt.Trim().ToUpper(), out valdata);
                                                        val = valdata;
                                                    }
                                                    else if (lobjDataExtension.ContainsKey(clsmain.datasource.Trim().ToUpper()))
                                                    {
                                                        // For example, names "X|Y" with no property and no
                                                        // key of their own, and a key "X|Y" holding "v",
                                                        // give "v" for both names and the joined text "v|v".
                                                        lobjDataExtension.TryGetValue(clsmain.datasource.Trim().ToUpper(), out valdata);
                                                        val = valdata;
                                                    }
                                                    else
                                                    {
                                                        val = string.Empty;
                                                    }
                                                }
                                                catch (Exception)
                                                {
                                                    val = string.Empty;
                                                }

                                            }

                                            // Empty values are left out entirely, so a blank field
                                            // adds neither text nor a doubled delimiter.
                                            if (!string.IsNullOrEmpty(Convert.ToString(val)))
                                            {
                                                // Append(object) calls ToString on the value, so
                                                // numbers and dates take the current culture's
                                                // format. A decimal 1.5 appears as "1,5" under a
                                                // culture that uses a decimal comma.
                                                sb.Append(val);
                                                // Each kept value is followed by the delimiter, the
                                                // last one included. The trim after the loop removes
                                                // that last delimiter.
                                                sb.Append(delimeterval);
                                            }
                                        }
                                        // If every value was empty, val keeps the last empty
                                        // lookup and the barcode is skipped.
                                        if (sb.Length != 0)
                                        {
                                            // Every kept value was followed by the delimiter, so
                                            // the last delimiter is cut off. For example,
                                            // delimiter ", " with values "A" and "B" builds "A, B,
                                            // " and leaves "A, B".
                                            val = sb.ToString() != string.Empty ? sb.ToString().Remove(sb.Length - clsmain.delimiter.Length, clsmain.delimiter.Length) : string.Empty;
                                            // Any "∬∬" pair is removed, and any "--" becomes one
                                            // space. For example, "A--B" prints as "A B".
                                            val = val.ToString().Replace("∬∬", "");
                                            val = val.ToString().Replace("--", " ");

                                        }
                                    }
                                    else
                                    {
                                        // Without a delimiter, datasourcetext names the single
                                        // field, and the same keyword, property and fallback rules
                                        // apply.
                                        System.Reflection.PropertyInfo rInfo = t.GetProperty(clsmain.datasourcetext.ToString().Replace(System.Environment.NewLine, string.Empty).Trim());
                                        // A null datasourcetext throws at the GetProperty call
                                        // just above, which is outside this try, and ends the
                                        // render.
                                        try
                                        {
                                            // Keywords are compared in lower case but without
                                            // trimming, so " static" with a leading space is not
                                            // treated as the keyword and goes through the property
                                            // lookup instead.
                                            if (clsmain.datasourcetext.ToString().ToLower() == "static")
                                            {
                                                // A null testdata makes ToString throw, so a static
                                                // field with no sample text falls to the dictionary
                                                // lookup.
                                                val = clsmain.testdata.ToString();
                                            }
                                            else if (clsmain.datasourcetext.ToString().ToLower() == "CurrentDate".ToLower())
                                            {
                                                DateTime dt = DateTime.Now;
                                                dt = dt.AddDays(ModGlobal.DateShift);
                                                val = dt.ToString(Convert.ToString(ModGlobal.DataStamp));
                                            }
                                            else if (clsmain.datasourcetext.ToString().ToLower() == "DateStamp".ToLower())
                                            {
                                                DateTime dt = DateTime.Now;
                                                dt = dt.AddDays(ModGlobal.DateShift);
                                                val = dt.ToString(Convert.ToString(ModGlobal.DataStamp));
                                            }
                                            else if (clsmain.datasourcetext.ToLower() == "FullName".ToLower())
                                            {
                                                // In this single-field mode the keyword for the
                                                // SubItemOfBarcode rule is "FullName"; in the
                                                // delimited list it is "Assembly ItemName".
                                                if (ObjQBConfig.GetLabelConfigSettings("SubItemOfBarcode") == "1" && !string.IsNullOrEmpty(((ALLALIO.clsBuildAssembly)objdatasource[i]).SubItemof))
                                                {
                                                    // In single-field mode "FullName" is also the
                                                    // property name tried when the SubItemOfBarcode rule
                                                    // does not apply, because rInfo was looked up from
                                                    // datasourcetext.
                                                    val = ((ALLALIO.clsBuildAssembly)objdatasource[i]).LineItemName.ToString();
                                                }
                                                else
                                                    val = rInfo.GetValue((ALLALIO.clsBuildAssembly)objdatasource[i], null);
                                            }
                                            else
                                            {
                                                // The property is read from the record at index i. A
                                                // record that is not a clsBuildAssembly fails the
                                                // cast and falls to the fallback, just as a missing
                                                // property does.
                                                val = rInfo.GetValue((ALLALIO.clsBuildAssembly)objdatasource[i], null);
                                            }
                                        }
                                        catch (Exception)
                                        {

                                            // The fallback order is datasourcetext, then
                                            // datasource, both as trimmed, upper-cased keys.
                                            val = string.Empty;
                                            try
                                            {
                                                string valdata = string.Empty;
                                                // datasourcetext is tried as a key first. For
                                                // example, with datasourcetext "Qty" the entry "QTY"
                                                // wins over any entry stored for datasource.
                                                if (lobjDataExtension.ContainsKey(clsmain.datasourcetext.Trim().ToUpper()))
                                                {
                                                    lobjDataExtension.TryGetValue(clsmain.datasourcetext.Trim().ToUpper(), out valdata);
                                                    val = valdata;
                                                }
                                                else if (lobjDataExtension.ContainsKey(clsmain.datasource.Trim().ToUpper()))
                                                {
                                                    lobjDataExtension.TryGetValue(clsmain.datasource.Trim().ToUpper(), out valdata);
                                                    val = valdata;
                                                }
                                                else
                                                {
                                                    val = string.Empty;
                                                }
                                            }
                                            catch (Exception)
                                            {
                                                // A failure in the key lookup itself leaves an empty
                                                // value for this record, and the barcode check below
                                                // then treats it as nothing to draw.
                                                val = string.Empty;
                                            }

                                        }

                                    }
                                    // A null value is stored as an empty code, which the check
                                    // below treats as nothing to draw.
                                    bar.Code = val != null ? val.ToString() : string.Empty;
                                    j = i;
                                }
                                // These settings are applied once, after the last record's code is
                                // set, so they hold when the image is created.
                                bar.StartStopText = false;
                                bar.ChecksumText = true;
                                bar.GenerateChecksum = true;
                                bar.CodeType = Barcode.EAN13;
                                bar.Extended = true;
                                // From here to the end of this barcode, everything is inside a try
                                // whose catch is empty. A bad DataCharView, barcharvisible or
                                // orientation, or an encoding error, skips only this barcode, and
                                // the render goes on with the next field.
                                try
                                {
                                    // An empty code skips the field, so no blank barcode is drawn.
                                    if (bar.Code != null && bar.Code != string.Empty)
                                    {

                                        // Text under the bars is hidden when fontsize is empty or
                                        // 0, or when barcharvisible is false. barcharvisible must
                                        // parse as a bool; any other text throws and skips this
                                        // barcode.
                                        if (fontSize == 0 || !Convert.ToBoolean(clsmain.barcharvisible))
                                        {
                                            // Convert.ToBoolean accepts "true" or "false" in any
                                            // case and turns a null string into false, so a
                                            // missing barcharvisible hides the text. A value such
                                            // as "1" or "yes" throws, and the barcode is skipped.
                                            bar.Font = null;
                                        }
                                        else
                                        {
                                            // Convert.ToInt32 turns a null DataCharView into 0, so
                                            // a missing value puts the text above the bars. An
                                            // empty string throws instead, and the barcode is
                                            // skipped.
                                            if (Convert.ToInt32(clsmain.DataCharView) == 0)
                                            {
                                                // When DataCharView is 0 the baseline is negative,
                                                // which puts the text above the bars; other values
                                                // put it below, at fontsize. The size is truncated
                                                // to a whole number before dividing, so fontsize 10
                                                // gives -2 and fontsize 7 gives -1.
                                                bar.Baseline = Convert.ToSingle(-(Convert.ToInt32(fontSize) / 4));
                                            }
                                            else
                                                bar.Baseline = Convert.ToSingle(fontSize);
                                            // DataCharAlign 0, 1 and 2 map to left, center and
                                            // right. Any other number centers the text.
                                            switch (Convert.ToInt32(clsmain.DataCharAlign))
                                            {
                                                // A null DataCharAlign converts to 0 and aligns the
                                                // text left. An empty string throws, and the barcode
                                                // is skipped.
                                                case 0:
                                                    bar.TextAlignment = Element.ALIGN_LEFT;
                                                    break;

                                                case 1:
                                                    bar.TextAlignment = Element.ALIGN_CENTER;
                                                    break;
                                                case 2:
                                                    bar.TextAlignment = Element.ALIGN_RIGHT;
                                                    break;
                                                default:
                                                    bar.TextAlignment = Element.ALIGN_CENTER;
                                                    break;
                                            }
                                            // Barcode text is always plain Helvetica, whatever
                                            // FontType the field has.
                                            bar.Font = iTextSharp.text.pdf.BaseFont.CreateFont("Helvetica", BaseFont.CP1252, false);
                                            // bar.Size takes the same fontSize that set the
                                            // baseline just above, so text size and spacing change
                                            // together.
                                            bar.Size = fontSize;
                                        }

                                        // For barcodes, imgwidth is the width of the narrowest bar
                                        // and is used without the inch conversion. The overall
                                        // width then follows from the length of the data.
                                        bar.X = Convert.ToSingle(clsmain.imgwidth);
                                        // Bars and text are both drawn in black.
                                        iTextSharp.text.Image img = bar.CreateImageWithBarcode(cb, iTextSharp.text.BaseColor.BLACK, iTextSharp.text.BaseColor.BLACK);
                                        // Keeps the generated width and stretches the height to
                                        // imgheight in page units. For example, imgheight "0.5"
                                        // gives about 48.0.
                                        img.ScaleAbsolute(img.Width, (float)imghgt);
                                        // LabelAlign "1" centers the barcode across the page and
                                        // keeps the other coordinate from the template.
                                        // orientation must be numeric here, even though a blank
                                        // orientation is accepted for the rotation below.
                                        if (clsmain.LabelAlign == "1")
                                        {
                                            // With LabelAlign "1", a blank or non-numeric
                                            // orientation throws here and the empty catch skips
                                            // the barcode, even though the rotation line below
                                            // accepts a blank one. A null orientation converts to
                                            // 0 and is centered horizontally.
                                            if (Convert.ToSingle(clsmain.orientation) == 0)
                                            {
                                                // At 0 degrees the barcode is centered horizontally.
                                                // For example, a 384-wide page and a 200-wide image
                                                // give x = 92.
                                                img.SetAbsolutePosition(m_width / 2 - img.Width / 2, posY);
                                            }
                                            else if (Convert.ToSingle(clsmain.orientation) == 90)
                                            {
                                                // At 90 degrees the image's width runs vertically,
                                                // so it is centered against the page height. For
                                                // example, a 192-high page and a 100-wide image give
                                                // y = 46.
                                                img.SetAbsolutePosition(posX, m_height / 2 - img.Width / 2);
                                            }
                                            else if (Convert.ToSingle(clsmain.orientation) == 180)
                                            {
                                                // Upside down, the barcode is centered horizontally,
                                                // the same as at 0 degrees.
                                                img.SetAbsolutePosition(m_width / 2 - img.Width / 2, posY);
                                            }
                                            else if (Convert.ToSingle(clsmain.orientation) == 270)
                                            {
                                                // At 270 degrees the barcode is centered vertically,
                                                // the same as at 90 degrees.
                                                img.SetAbsolutePosition(posX, m_height / 2 - img.Width / 2);
                                            }
                                            else
                                            {
                                                // Any other angle keeps the template position, even
                                                // with centering on.
                                                img.SetAbsolutePosition(posX, posY);
                                            }
                                        }
                                        else {
                                            // LabelAlign is compared as a string, so only exactly
                                            // "1" centers. " 1" or "01" keeps the template
                                            // position.
                                            img.SetAbsolutePosition(posX, posY);
                                        }

                                        // Rotation is set after positioning.
                                        img.RotationDegrees = clsmain.orientation != "" ? Convert.ToSingle(clsmain.orientation) : 0;
                                        // The image is added only after its code, size, position
                                        // and rotation are all set. Any failure before this line
                                        // leaves the page without this barcode.
                                        cb.AddImage(img);
                                    }
                                }
                                catch (Exception ex)
                                {

                                }
                            }
                            else if (clsmain.barcodetype.ToString().ToLower() == "qrcode")
                            {
                                // QR data is gathered in strbldr, which lives outside the record
                                // loop. In delimited mode the values of every record are therefore
                                // joined into one symbol.
                                string finaldatamatrixdata = string.Empty;
                                string data = string.Empty;
                                System.Text.StringBuilder strbldr = new System.Text.StringBuilder();
                                // Every record is visited even in single-field mode, where each
                                // pass replaces finaldatamatrixdata with that record's value.
                                for (int i = 0; i < objdatasource.Count; i++)
                                {
                                    // For example, with delimiter "|", names "Name|Qty" and two
                                    // records, the encoded text is "N1|Q1|N2|Q2". strbldr keeps
                                    // its trailing delimiter between records, so each record's
                                    // values follow cleanly.
                                    if (!string.IsNullOrEmpty(clsmain.delimiter))
                                    {
                                        Inputitextsharpsource = new List<string>();
                                        // delstaticrow restarts at 0 for each record, so Static1
                                        // values repeat for every record. For example, with
                                        // datasourcetext "a∬X", names "Static1|Qty" and two
                                        // records whose Qty values are 1 and 2, the text becomes
                                        // "X|1|X|2".
                                        int delstaticrow = 0;
                                        string delimeterval = clsmain.delimiter;
                                        // The names are split from datasource for each record, so
                                        // the list and its order are the same on every pass.
                                        string clsinput = clsmain.datasource.Replace(clsmain.delimiter, "~");
                                        Inputitextsharpsource = clsinput.Split(new char[] { '~' }).ToList();
                                        foreach (string strtxt in Inputitextsharpsource)
                                        {
                                            // Name lookup here follows the same rules as the Code
                                            // 128 branch: the name is trimmed and matched
                                            // case-sensitively, and an unmatched name falls to the
                                            // catch.
                                            System.Reflection.PropertyInfo rInfo = t.GetProperty(strtxt.ToString().Replace(System.Environment.NewLine, string.Empty).Trim());
                                            try
                                            {
                                                // testdata supplies the static text for every
                                                // record, so a static part appears once per record
                                                // in the joined QR text.
                                                if (strtxt.ToString().ToLower() == "static")
                                                {
                                                    val = clsmain.testdata.ToString();
                                                }
                                                else if (strtxt.ToString().ToLower() == "Static1".ToLower())
                                                {
                                                    // Static1 values are taken in order from
                                                    // datasourcetext, the same as in the Code 128
                                                    // branch.
                                                    string clsinput1 = clsmain.datasourcetext.Replace(clsmain.delimiter, "~");
                                                    List<string> Inputitextsharpsource1 = new List<string>();
                                                    Inputitextsharpsource1 = clsinput1.Split(new char[] { '~' }).ToList();

                                                    int k = 0;
                                                    foreach (string strtxt1 in Inputitextsharpsource1)
                                                    {
                                                        string[] valuearray = strtxt1.Split('∬');
                                                        if (valuearray.Length > 1)
                                                        {
                                                            if (k == delstaticrow)
                                                            {
                                                                val = valuearray[1];
                                                                delstaticrow = delstaticrow + 1;
                                                                break;
                                                            }
                                                            else
                                                            {
                                                                k = k + 1;
                                                            }

                                                        }

                                                    }
                                                }
                                                else if (strtxt.ToLower() == "CurrentDate".ToLower())
                                                {
                                                    DateTime dt = DateTime.Now;
                                                    dt = dt.AddDays(ModGlobal.DateShift);
                                                    // The date is computed once per record, so a render
                                                    // that crosses midnight can put two different dates
                                                    // into the same QR text.
                                                    val = dt.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                }
                                                else if (strtxt.ToLower() == "DateStamp".ToLower())
                                                {
                                                    DateTime dt = DateTime.Now;
                                                    dt = dt.AddDays(ModGlobal.DateShift);
                                                    val = dt.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                }
                                                else if (strtxt.ToLower() == "Assembly ItemName".ToLower())
                                                {
                                                    // The same SubItemOfBarcode rule applies: the
                                                    // record's LineItemName is used when the setting is
                                                    // "1" and SubItemof is set.
                                                    if (ObjQBConfig.GetLabelConfigSettings("SubItemOfBarcode") == "1" && !string.IsNullOrEmpty(((ALLALIO.clsBuildAssembly)objdatasource[i]).SubItemof))
                                                    {
                                                        // A null LineItemName makes ToString throw, and the
                                                        // catch then tries only the key "ASSEMBLY ITEMNAME".
                                                        val = ((ALLALIO.clsBuildAssembly)objdatasource[i]).LineItemName.ToString();
                                                    }
                                                    else
                                                        val = rInfo.GetValue((ALLALIO.clsBuildAssembly)objdatasource[i], null);
                                                }
                                                else
                                                {
                                                    // Convert.ToString below formats the property's
                                                    // value with the current culture. A null property
                                                    // value counts as empty and adds nothing.
                                                    val = rInfo.GetValue((ALLALIO.clsBuildAssembly)objdatasource[i], null);
                                                }

                                                // Unlike Code 128, values are appended inside the
                                                // try. A value found in the catch is appended there
                                                // instead, so no value is added twice.
                                                if (!string.IsNullOrEmpty(Convert.ToString(val)))
                                                {
                                                    // For example, values "Cap" and "12" with delimiter
                                                    // "|" leave strbldr as "Cap|12|". The trailing
                                                    // delimiter stays until the copy below trims it.
                                                    strbldr.Append(val);
                                                    strbldr.Append(delimeterval);
                                                }
                                            }
                                            catch (Exception)
                                            {
                                                // This fallback only tries the single name as a key.
                                                // It does not try the whole datasource string, and a
                                                // miss adds nothing.
                                                try
                                                {
                                                    string valdata = string.Empty;
                                                    if (lobjDataExtension.ContainsKey(strtxt.ToString().Trim().ToUpper()))
                                                    {
                                                        lobjDataExtension.TryGetValue(strtxt.ToString().Trim().ToUpper(), out valdata);
                                                        val = valdata;
                                                        // An entry stored with an empty or null value is
                                                        // found but adds nothing, so that name is left out
                                                        // of the joined text.
                                                        if (!string.IsNullOrEmpty(Convert.ToString(val)))
                                                        {
                                                            strbldr.Append(val);
                                                            strbldr.Append(delimeterval);
                                                        }
                                                    }
                                                }
                                                catch (Exception)
                                                {
                                                    val = string.Empty;
                                                }
                                            }
                                        }
                                        // When nothing has been gathered yet, finaldatamatrixdata
                                        // keeps its earlier content.
                                        if (strbldr.Length != 0)
                                        {
                                            // Drops the trailing delimiter from the copy only;
                                            // strbldr keeps it for the next record.
                                            finaldatamatrixdata = strbldr.ToString().Remove(strbldr.Length - delimeterval.Length, delimeterval.Length);
                                            // One delimiter length is cut from the end of the copy
                                            // only. strbldr keeps its delimiter, so the next
                                            // record's values follow after it.
                                            finaldatamatrixdata = finaldatamatrixdata.Replace("∬∬", "");
                                            finaldatamatrixdata = finaldatamatrixdata.Replace("--", " ");
                                        }
                                    }
                                    else
                                    {
                                        // Without a delimiter, datasourcetext names the single
                                        // field, with the same keywords and fallback as Code 128.
                                        System.Reflection.PropertyInfo rInfo = t.GetProperty(clsmain.datasourcetext.ToString().Replace(System.Environment.NewLine, string.Empty).Trim());
                                        // In single-field mode, a null datasourcetext throws at
                                        // the GetProperty call just above, outside this try, and
                                        // ends the render.
                                        try
                                        {
                                            // Keywords are compared without trimming here too, so
                                            // "static " with a trailing space goes to the property
                                            // lookup.
                                            if (clsmain.datasourcetext.ToString().ToLower() == "static")
                                            {
                                                val = clsmain.testdata.ToString();
                                            }
                                            else if (clsmain.datasourcetext.ToString().ToLower() == "CurrentDate".ToLower())
                                            {
                                                DateTime dt = DateTime.Now;
                                                dt = dt.AddDays(ModGlobal.DateShift);
                                                val = dt.ToString(Convert.ToString(ModGlobal.DataStamp));
                                            }
                                            else if (clsmain.datasourcetext.ToString().ToLower() == "DateStamp".ToLower())
                                            {
                                                DateTime dt = DateTime.Now;
                                                dt = dt.AddDays(ModGlobal.DateShift);
                                                val = dt.ToString(Convert.ToString(ModGlobal.DataStamp));
                                            }
                                            else if (clsmain.datasourcetext.ToLower() == "FullName".ToLower())
                                            {
                                                if (ObjQBConfig.GetLabelConfigSettings("SubItemOfBarcode") == "1" && !string.IsNullOrEmpty(((ALLALIO.clsBuildAssembly)objdatasource[i]).SubItemof))
                                                {
                                                    val = ((ALLALIO.clsBuildAssembly)objdatasource[i]).LineItemName.ToString();
                                                }
                                                else
                                                    val = rInfo.GetValue((ALLALIO.clsBuildAssembly)objdatasource[i], null);
                                            }
                                            else
                                            {
                                                // A value that is not a string is turned to text by
                                                // Convert.ToString after the lookup, so a number
                                                // such as 12 is encoded as "12".
                                                val = rInfo.GetValue((ALLALIO.clsBuildAssembly)objdatasource[i], null);
                                            }
                                        }
                                        catch (Exception)
                                        {
                                            // The fallback order is datasourcetext, then
                                            // datasource, both as trimmed, upper-cased keys.
                                            val = string.Empty;
                                            try
                                            {
                                                string valdata = string.Empty;
                                                if (lobjDataExtension.ContainsKey(clsmain.datasourcetext.Trim().ToUpper()))
                                                {
                                                    lobjDataExtension.TryGetValue(clsmain.datasourcetext.Trim().ToUpper(), out valdata);
                                                    val = valdata;
                                                }
                                                else if (lobjDataExtension.ContainsKey(clsmain.datasource.Trim().ToUpper()))
                                                {
                                                    lobjDataExtension.TryGetValue(clsmain.datasource.Trim().ToUpper(), out valdata);
                                                    // The whole datasource string is the second key
                                                    // tried, after datasourcetext has missed.
                                                    val = valdata;
                                                }
                                                else
                                                {
                                                    val = string.Empty;
                                                }
                                            }
                                            catch (Exception)
                                            {
                                                val = string.Empty;
                                            }
                                        }

                                        // In single-field mode each record replaces the text, so
                                        // only the last record is encoded.
                                        finaldatamatrixdata = Convert.ToString(val);
                                    }
                                    j = i;

                                }
                                // Encoding and drawing run inside this try, whose catch is empty.
                                // An encoder error, or a non-numeric orientation with centering
                                // on, skips the QR code without stopping the render.
                                try
                                {
                                    // Blank or whitespace-only data draws no symbol.
                                    if (!string.IsNullOrWhiteSpace(finaldatamatrixdata))
                                    {
                                        // imagehght is passed as both the width and the height
                                        // hint, so the requested QR image is square.
                                        int imagehght = 0;
                                        // The size hint is imgwidth plus a quarter inch, converted
                                        // to page units and rounded. For example, imgwidth "1"
                                        // gives 1.25 / 0.010416 = 120.01, so 120 is passed as both
                                        // width and height hints.
                                        xx = Convert.ToDouble(clsmain.imgwidth) + 0.25;
                                        imagewidth = clsmain.imgwidth != "" ? xx / absolutex : 0;

                                        // Math.Round on a decimal rounds halves to the even
                                        // neighbour, so 72.5 gives 72 and 73.5 gives 74. For
                                        // example, imgwidth "0.5" gives 0.75 / 0.010416 = 72.005,
                                        // which rounds to 72.
                                        imagehght = Convert.ToInt32(Math.Round(Convert.ToDecimal(imagewidth)));
                                        // The same cleanup as the delimited path is applied here,
                                        // so single values also lose "∬∬" pairs and turn "--" into
                                        // a space.
                                        finaldatamatrixdata = finaldatamatrixdata.Replace("∬∬", "");
                                        // The cleanup runs here for both modes. In delimited mode
                                        // it has already run once on the same text, and running it
                                        // again removes any new "∬∬" or "--" pair formed by the
                                        // first pass.
                                        finaldatamatrixdata = finaldatamatrixdata.Replace("--", " ");
                                        // null means no encoding hints, so the library defaults
                                        // apply.
                                        BarcodeQRCode pdf417 = new BarcodeQRCode(finaldatamatrixdata, imagehght, imagehght, null);
                                        // GetImage returns the image that is placed below, and its
                                        // Width is the value the centering formulas use.
                                        iTextSharp.text.Image img = pdf417.GetImage();
                                        // The QR image uses the same centering rules as Code 128,
                                        // based on its own width.
                                        if (clsmain.LabelAlign == "1")
                                        {
                                            // When LabelAlign is "1", a blank orientation throws
                                            // here and the catch skips the QR code. A null
                                            // orientation converts to 0.
                                            if (Convert.ToSingle(clsmain.orientation) == 0)
                                            {
                                                // For example, a 384-wide page and a 120-wide QR
                                                // image give x = 192 - 60 = 132.
                                                img.SetAbsolutePosition(m_width / 2 - img.Width / 2, posY);
                                            }
                                            else if (Convert.ToSingle(clsmain.orientation) == 90)
                                            {
                                                // For example, a 192-high page and a 120-wide QR
                                                // image give y = 96 - 60 = 36. The image's width is
                                                // used because a 90 degree turn lays that side along
                                                // the page height.
                                                img.SetAbsolutePosition(posX, m_height / 2 - img.Width / 2);
                                            }
                                            else if (Convert.ToSingle(clsmain.orientation) == 180)
                                            {
                                                img.SetAbsolutePosition(m_width / 2 - img.Width / 2, posY);
                                            }
                                            else if (Convert.ToSingle(clsmain.orientation) == 270)
                                            {
                                                img.SetAbsolutePosition(posX, m_height / 2 - img.Width / 2);
                                            }
                                            else
                                            {
                                                // An angle such as 45 keeps posX and posY even with
                                                // centering on, and the rotation below turns the
                                                // image about that position.
                                                img.SetAbsolutePosition(posX, posY);
                                            }
                                        }
                                        else
                                        {
                                            // Without LabelAlign "1", the QR image is anchored by
                                            // its lower-left corner at the converted template
                                            // position.
                                            img.SetAbsolutePosition(posX, posY);
                                        }
                                        // A blank orientation means no rotation.
                                        img.RotationDegrees = clsmain.orientation != "" ? Convert.ToSingle(clsmain.orientation) : 0;
                                        // The QR image is drawn once per field, after all records
                                        // have added their data.
                                        cb.AddImage(img);
                                    }
                                }
                                catch (Exception ex)
                                {

                                }
                            }

                            else if (clsmain.barcodetype.ToString().ToLower() == "datamatrix")
                            {
                                // Data Matrix data is gathered exactly as in the QR branch; only
                                // the encoder differs.
                                string finaldatamatrixdata = string.Empty;
                                string data = string.Empty;
                                // strbldr is shared by all records of this field, like the QR
                                // builder, so delimited values from every record end up in one
                                // symbol.
                                System.Text.StringBuilder strbldr = new System.Text.StringBuilder();
                                // As with QR, strbldr lives outside this loop, so delimited values
                                // from all records end up in one symbol.
                                for (int i = 0; i < objdatasource.Count; i++)
                                {
                                    // The same delimiter rules as in the QR branch decide between
                                    // joined names and a single datasourcetext field.
                                    if (!string.IsNullOrEmpty(clsmain.delimiter))
                                    {
                                        Inputitextsharpsource = new List<string>();
                                        int delstaticrow = 0;
                                        string delimeterval = clsmain.delimiter;
                                        // For example, delimiter ";" and datasource "Name;Lot"
                                        // split into Name and Lot, and a '~' inside datasource
                                        // would also split a name.
                                        string clsinput = clsmain.datasource.Replace(clsmain.delimiter, "~");
                                        Inputitextsharpsource = clsinput.Split(new char[] { '~' }).ToList();
                                        foreach (string strtxt in Inputitextsharpsource)
                                        {
                                            // The name is trimmed and matched case-sensitively; an
                                            // unmatched property name falls to the key lookup in
                                            // the catch.
                                            System.Reflection.PropertyInfo rInfo = t.GetProperty(strtxt.ToString().Replace(System.Environment.NewLine, string.Empty).Trim());
                                            // The keyword checks and the property read in this try
                                            // match the QR branch, so a template can switch
                                            // barcodetype between "qrcode" and "datamatrix" and
                                            // keep its data.
                                            try
                                            {
                                                if (strtxt.ToString().ToLower() == "static")
                                                {
                                                    val = clsmain.testdata.ToString();
                                                }
                                                else if (strtxt.ToString().ToLower() == "Static1".ToLower())
                                                {
                                                    // Static1 values are taken in order from
                                                    // datasourcetext.
                                                    string clsinput1 = clsmain.datasourcetext.Replace(clsmain.delimiter, "~");
                                                    List<string> Inputitextsharpsource1 = new List<string>();
                                                    Inputitextsharpsource1 = clsinput1.Split(new char[] { '~' }).ToList();

                                                    int k = 0;
                                                    foreach (string strtxt1 in Inputitextsharpsource1)
                                                    {
                                                        string[] valuearray = strtxt1.Split('∬');
                                                        if (valuearray.Length > 1)
                                                        {
                                                            if (k == delstaticrow)
                                                            {
                                                                val = valuearray[1];
                                                                delstaticrow = delstaticrow + 1;
                                                                break;
                                                            }
                                                            else
                                                            {
                                                                k = k + 1;
                                                            }

                                                        }

                                                    }
                                                }
                                                else if (strtxt.ToLower() == "CurrentDate".ToLower())
                                                {
                                                    DateTime dt = DateTime.Now;
                                                    dt = dt.AddDays(ModGlobal.DateShift);
                                                    // The date text is recomputed for each record, and
                                                    // in delimited mode every record's date is joined
                                                    // into the symbol.
                                                    val = dt.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                }
                                                else if (strtxt.ToLower() == "DateStamp".ToLower())
                                                {
                                                    DateTime dt = DateTime.Now;
                                                    dt = dt.AddDays(ModGlobal.DateShift);
                                                    val = dt.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                }
                                                else if (strtxt.ToLower() == "Assembly ItemName".ToLower())
                                                {
                                                    // The same SubItemOfBarcode rule applies as in the
                                                    // other barcode branches.
                                                    if (ObjQBConfig.GetLabelConfigSettings("SubItemOfBarcode") == "1" && !string.IsNullOrEmpty(((ALLALIO.clsBuildAssembly)objdatasource[i]).SubItemof))
                                                    {
                                                        val = ((ALLALIO.clsBuildAssembly)objdatasource[i]).LineItemName.ToString();
                                                    }
                                                    else
                                                        val = rInfo.GetValue((ALLALIO.clsBuildAssembly)objdatasource[i], null);
                                                }
                                                else
                                                {
                                                    // A property that does not exist leaves rInfo null,
                                                    // and this GetValue call then throws into the key
                                                    // fallback.
                                                    val = rInfo.GetValue((ALLALIO.clsBuildAssembly)objdatasource[i], null);
                                                }

                                                if (!string.IsNullOrEmpty(Convert.ToString(val)))
                                                {
                                                    // Only non-empty values are appended, each followed
                                                    // by the delimiter that the copy below removes at
                                                    // the end.
                                                    strbldr.Append(val);
                                                    strbldr.Append(delimeterval);
                                                }
                                            }
                                            catch (Exception)
                                            {
                                                // This fallback tries only the single name as a key
                                                // and appends only a non-empty hit.
                                                try
                                                {
                                                    string valdata = string.Empty;
                                                    if (lobjDataExtension.ContainsKey(strtxt.ToString().Trim().ToUpper()))
                                                    {
                                                        lobjDataExtension.TryGetValue(strtxt.ToString().Trim().ToUpper(), out valdata);
                                                        // The key is the single trimmed, upper-cased name;
                                                        // the whole datasource string is not tried in this
                                                        // fallback.
                                                        val = valdata;
                                                        if (!string.IsNullOrEmpty(Convert.ToString(val)))
                                                        {
                                                            strbldr.Append(val);
                                                            strbldr.Append(delimeterval);
                                                        }
                                                    }
                                                }
                                                catch (Exception)
                                                {
                                                    val = string.Empty;
                                                }
                                            }
                                        }
                                        if (strbldr.Length != 0)
                                        {
                                            // Drops the trailing delimiter and applies the "∬∬"
                                            // and "--" cleanup to the copy.
                                            finaldatamatrixdata = strbldr.ToString().Remove(strbldr.Length - delimeterval.Length, delimeterval.Length);
                                            // For example, "Lot--7∬∬" becomes "Lot 7" after both
                                            // replacements.
                                            finaldatamatrixdata = finaldatamatrixdata.Replace("∬∬", "");
                                            finaldatamatrixdata = finaldatamatrixdata.Replace("--", " ");
                                        }
                                    }
                                    else
                                    {
                                        // In single-field mode, datasourcetext names the property.
                                        System.Reflection.PropertyInfo rInfo = t.GetProperty(clsmain.datasourcetext.ToString().Replace(System.Environment.NewLine, string.Empty).Trim());
                                        // Single-field keywords are matched against datasourcetext
                                        // without trimming, as in the other barcode branches.
                                        try
                                        {
                                            if (clsmain.datasourcetext.ToString().ToLower() == "static")
                                            {
                                                val = clsmain.testdata.ToString();
                                            }
                                            else if (clsmain.datasourcetext.ToString().ToLower() == "CurrentDate".ToLower())
                                            {
                                                DateTime dt = DateTime.Now;
                                                dt = dt.AddDays(ModGlobal.DateShift);
                                                val = dt.ToString(Convert.ToString(ModGlobal.DataStamp));
                                            }
                                            else if (clsmain.datasourcetext.ToString().ToLower() == "DateStamp".ToLower())
                                            {
                                                DateTime dt = DateTime.Now;
                                                dt = dt.AddDays(ModGlobal.DateShift);
                                                val = dt.ToString(Convert.ToString(ModGlobal.DataStamp));
                                            }
                                            else if (clsmain.datasourcetext.ToLower() == "FullName".ToLower())
                                            {
                                                if (ObjQBConfig.GetLabelConfigSettings("SubItemOfBarcode") == "1" && !string.IsNullOrEmpty(((ALLALIO.clsBuildAssembly)objdatasource[i]).SubItemof))
                                                {
                                                    // With SubItemOfBarcode "1" and a non-empty
                                                    // SubItemof, LineItemName replaces the FullName
                                                    // property value for this record.
                                                    val = ((ALLALIO.clsBuildAssembly)objdatasource[i]).LineItemName.ToString();
                                                }
                                                else
                                                    val = rInfo.GetValue((ALLALIO.clsBuildAssembly)objdatasource[i], null);
                                            }
                                            else
                                            {
                                                val = rInfo.GetValue((ALLALIO.clsBuildAssembly)objdatasource[i], null);
                                            }
                                        }
                                        catch (Exception)
                                        {
                                            // The fallback order is datasourcetext, then
                                            // datasource, both trimmed and upper-cased.
                                            val = string.Empty;
                                            try
                                            {
                                                string valdata = string.Empty;
                                                // datasourcetext is tried first as a key, then
                                                // datasource, both trimmed and upper-cased.
                                                if (lobjDataExtension.ContainsKey(clsmain.datasourcetext.Trim().ToUpper()))
                                                {
                                                    lobjDataExtension.TryGetValue(clsmain.datasourcetext.Trim().ToUpper(), out valdata);
                                                    val = valdata;
                                                }
                                                else if (lobjDataExtension.ContainsKey(clsmain.datasource.Trim().ToUpper()))
                                                {
                                                    lobjDataExtension.TryGetValue(clsmain.datasource.Trim().ToUpper(), out valdata);
                                                    val = valdata;
                                                }
                                                else
                                                {
                                                    val = string.Empty;
                                                }
                                            }
                                            catch (Exception)
                                            {
                                                val = string.Empty;
                                            }
                                        }
                                        // Only the last record's value is kept in single-field
                                        // mode.
                                        finaldatamatrixdata = Convert.ToString(val);
                                    }
                                    j = i;

                                }

                                // As in the QR branch, the empty catch of this try skips the
                                // symbol on any encoder or placement error.
                                try
                                {
                                    // Whitespace-only data draws no symbol, so a field whose
                                    // records all gave empty values leaves no mark on the page.
                                    if (!string.IsNullOrWhiteSpace(finaldatamatrixdata))
                                    {
                                        // Both dimensions are taken from imgwidth, so the
                                        // requested symbol is square. The string must be a whole
                                        // number, because Convert.ToInt32 does not accept "1.5".
                                        int iwidth = Convert.ToInt32(clsmain.imgwidth);
                                        // Convert.ToInt32 also fails for an empty imgwidth. The
                                        // empty catch then swallows the error, and no Data Matrix
                                        // is drawn.
                                        int iheight = Convert.ToInt32(clsmain.imgwidth);
                                        // Margin 0 asks ZXing not to add a quiet zone around the
                                        // symbol.
                                        int margin = 0;
                                        // The writer is set up per field. Its Width and Height
                                        // options, both taken from imgwidth, give the requested
                                        // pixel size of the symbol.
                                        ZXing.BarcodeWriterPixelData barcodeWriter = new ZXing.BarcodeWriterPixelData
                                        {
                                            Format = ZXing.BarcodeFormat.DATA_MATRIX,
                                            Options = new QrCodeEncodingOptions
                                            {
                                                Height = iheight,
                                                Width = iwidth,
                                                Margin = margin
                                            }
                                        };
                                        // ZXing encodes to raw pixels; the bitmap built from them
                                        // is then wrapped as an iTextSharp image.
                                        var pixelData = barcodeWriter.Write(finaldatamatrixdata);

                                        // The pixel data becomes a Bitmap and then an iTextSharp
                                        // image, so the symbol is placed as a raster picture
                                        // rather than drawn as vectors.
                                        iTextSharp.text.Image jpgimage = iTextSharp.text.Image.GetInstance(pixelData.ToBitmap(), BaseColor.BLACK);
                                        // The null check guards the placement code that follows.
                                        if (jpgimage != null)
                                        {
                                            // The Data Matrix image uses the same centering rules
                                            // as the other barcodes, based on its own width.
                                            if (clsmain.LabelAlign == "1")
                                            {
                                                if (Convert.ToSingle(clsmain.orientation) == 0)
                                                {
                                                    // For example, a 384-wide page and a 60-wide image
                                                    // give x = 192 - 30 = 162.
                                                    jpgimage.SetAbsolutePosition(m_width / 2 - jpgimage.Width / 2, posY);
                                                }
                                                else if (Convert.ToSingle(clsmain.orientation) == 90)
                                                {
                                                    // For example, a 192-high page and a 60-wide image
                                                    // give y = 96 - 30 = 66.
                                                    jpgimage.SetAbsolutePosition(posX, m_height / 2 - jpgimage.Width / 2);
                                                }
                                                else if (Convert.ToSingle(clsmain.orientation) == 180)
                                                {
                                                    jpgimage.SetAbsolutePosition(m_width / 2 - jpgimage.Width / 2, posY);
                                                }
                                                else if (Convert.ToSingle(clsmain.orientation) == 270)
                                                {
                                                    jpgimage.SetAbsolutePosition(posX, m_height / 2 - jpgimage.Width / 2);
                                                }
                                                else
                                                {
                                                    // An unlisted angle keeps the template position, and
                                                    // the rotation below turns the symbol about it.
                                                    jpgimage.SetAbsolutePosition(posX, posY);
                                                }
                                            }
                                            else
                                            {
                                                jpgimage.SetAbsolutePosition(posX, posY);
                                            }
                                            // A blank orientation means no rotation.
                                            jpgimage.RotationDegrees = clsmain.orientation != "" ? Convert.ToSingle(clsmain.orientation) : 0;
                                            // The Data Matrix is added once per field, after all
                                            // records have contributed data.
                                            cb.AddImage(jpgimage);
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {

                                }
                            }
                            else if (clsmain.barcodetype.ToString().ToLower() == "upc-a")
                            {
                                // UPC-A has no delimited mode; datasourcetext always names a
                                // single field.
                                iTextSharp.text.pdf.BarcodeEAN bar = new iTextSharp.text.pdf.BarcodeEAN();
                                // Each record replaces the code, so the symbol carries the last
                                // record whose value passed the check.
                                for (int i = 0; i < objdatasource.Count; i++)
                                {
                                    // The name is trimmed and matched case-sensitively against
                                    // clsBuildAssembly properties.
                                    System.Reflection.PropertyInfo rInfo = t.GetProperty(clsmain.datasourcetext.ToString().Replace(System.Environment.NewLine, string.Empty).Trim());
                                    // A null datasourcetext throws at the GetProperty call just
                                    // above, outside this try, and ends the render rather than
                                    // skipping the UPC-A field.
                                    try
                                    {
                                        // Keywords are compared in lower case without trimming, as
                                        // in the other branches.
                                        if (clsmain.datasourcetext.ToString().ToLower() == "static")
                                        {
                                            val = clsmain.testdata.ToString();
                                        }
                                        else if (clsmain.datasourcetext.ToString().ToLower() == "CurrentDate".ToLower())
                                        {
                                            DateTime dt = DateTime.Now;
                                            dt = dt.AddDays(ModGlobal.DateShift);
                                            val = dt.ToString(Convert.ToString(ModGlobal.DataStamp));
                                        }
                                        else if (clsmain.datasourcetext.ToString().ToLower() == "DateStamp".ToLower())
                                        {
                                            DateTime dt = DateTime.Now;
                                            dt = dt.AddDays(ModGlobal.DateShift);
                                            val = dt.ToString(Convert.ToString(ModGlobal.DataStamp));
                                        }
                                        else if (clsmain.datasourcetext.ToLower() == "FullName".ToLower())
                                        {
                                            // The same SubItemOfBarcode rule applies with the
                                            // "FullName" keyword.
                                            if (ObjQBConfig.GetLabelConfigSettings("SubItemOfBarcode") == "1" && !string.IsNullOrEmpty(((ALLALIO.clsBuildAssembly)objdatasource[i]).SubItemof))
                                            {
                                                // A null LineItemName throws, and the fallback then
                                                // tries datasourcetext and datasource as keys.
                                                val = ((ALLALIO.clsBuildAssembly)objdatasource[i]).LineItemName.ToString();
                                            }
                                            else
                                                val = rInfo.GetValue((ALLALIO.clsBuildAssembly)objdatasource[i], null);
                                        }
                                        else
                                        {
                                            // The property value is read from the record at index
                                            // i, and the digit step after the catch is applied to
                                            // it as text.
                                            val = rInfo.GetValue((ALLALIO.clsBuildAssembly)objdatasource[i], null);
                                        }
                                    }
                                    catch (Exception)
                                    {
                                        // The fallback order is datasourcetext, then datasource,
                                        // both trimmed and upper-cased.
                                        val = string.Empty;
                                        // val is cleared before the fallback, so a failed lookup
                                        // gives an empty value and the digit step starts from
                                        // that.
                                        try
                                        {
                                            string valdata = string.Empty;
                                            if (lobjDataExtension.ContainsKey(clsmain.datasourcetext.Trim().ToUpper()))
                                            {
                                                lobjDataExtension.TryGetValue(clsmain.datasourcetext.Trim().ToUpper(), out valdata);
                                                val = valdata;
                                            }
                                            else if (lobjDataExtension.ContainsKey(clsmain.datasource.Trim().ToUpper()))
                                            {
                                                lobjDataExtension.TryGetValue(clsmain.datasource.Trim().ToUpper(), out valdata);
                                                val = valdata;
                                            }
                                            else
                                            {
                                                val = string.Empty;
                                            }
                                        }
                                        catch (Exception)
                                        {
                                            // A failure inside the lookup leaves val empty.
                                            val = string.Empty;
                                        }
                                    }
                                    // A digit from GetUPCDigit is appended to the value before
                                    // validation. A null value is treated as empty before the
                                    // digit is added.
                                    val = (val != null ? val.ToString() : null) + GetUPCDigit(Convert.ToString(val), openWith);

                                    // The code is accepted only when ValidateChecksumDigit passes
                                    // or the "Digit" entry of openWith is true. Otherwise bar.Code
                                    // keeps the previous record's code, or stays unset so that
                                    // nothing is drawn.
                                    if (ValidateChecksumDigit(Convert.ToString(val)) || openWith["Digit"])
                                    {
                                        // The concatenation above always produces a string, so
                                        // bar.Code receives the value plus the added digit and is
                                        // never null from this line.
                                        bar.Code = val != null ? val.ToString() : string.Empty;
                                    }
                                    j = i;

                                }
                                // StartStopText has no printed start or stop characters to show
                                // for UPC-A; it is set here with the other display settings.
                                bar.StartStopText = false;
                                // CodeType is set after the loop, so it is in effect when the
                                // image is created.
                                bar.CodeType = Barcode.UPCA;
                                // Extended is set after the loop together with CodeType, so both
                                // are in place before CreateImageWithBarcode runs.
                                bar.Extended = true;

                                // The empty catch of this try skips the UPC-A symbol on any error,
                                // including a code the encoder rejects.
                                try
                                {

                                    // Without an accepted code, the field is skipped.
                                    if (bar.Code != null && bar.Code != string.Empty)
                                    {
                                        // The font is set first and then cleared when
                                        // barcharvisible is false. Unlike Code 128, a fontsize of
                                        // 0 does not hide the text here.
                                        bar.Font = iTextSharp.text.pdf.BaseFont.CreateFont("Helvetica", BaseFont.CP1252, false);
                                        // The size is applied whenever a code exists. A fontsize
                                        // of 0 stays 0 here, and only barcharvisible decides
                                        // whether text is shown.
                                        bar.Size = fontSize;

                                        // Convert.ToBoolean turns a null barcharvisible into
                                        // false, which clears the font. "yes" or "1" throws, and
                                        // the empty catch skips the barcode.
                                        if (!Convert.ToBoolean(clsmain.barcharvisible))
                                        {
                                            bar.Font = null;
                                        }
                                        else
                                        {
                                            // A null DataCharView converts to 0 and puts the text
                                            // above the bars. An empty string throws, and the
                                            // barcode is skipped.
                                            if (Convert.ToInt32(clsmain.DataCharView) == 0)
                                            {
                                                // DataCharView 0 puts the text above the bars. For
                                                // example, fontsize 10 gives a baseline of -2.
                                                bar.Baseline = Convert.ToSingle(-(Convert.ToInt32(fontSize) / 4));
                                            }
                                            else
                                                bar.Baseline = Convert.ToSingle(fontSize);

                                            // DataCharAlign 0, 1 and 2 map to left, center and
                                            // right; any other number centers the text.
                                            switch (Convert.ToInt32(clsmain.DataCharAlign))
                                            {
                                                // A null DataCharAlign converts to 0 and selects
                                                // left alignment here.
                                                case 0:
                                                    bar.TextAlignment = Element.ALIGN_LEFT;
                                                    break;

                                                case 1:
                                                    bar.TextAlignment = Element.ALIGN_CENTER;
                                                    break;

                                                case 2:
                                                    bar.TextAlignment = Element.ALIGN_RIGHT;
                                                    break;

                                                default:
                                                    bar.TextAlignment = Element.ALIGN_CENTER;
                                                    break;
                                            }

                                        }


                                        // imgwidth is again the width of the narrowest bar,
                                        // without the inch conversion.
                                        bar.X = Convert.ToSingle(clsmain.imgwidth);
                                        // bar.X is the narrowest bar width. UPC-A has a fixed
                                        // number of modules, so the image width grows in
                                        // proportion to imgwidth.
                                        iTextSharp.text.Image img = bar.CreateImageWithBarcode(cb, iTextSharp.text.BaseColor.BLACK, iTextSharp.text.BaseColor.BLACK);

                                        // The height is stretched to imgheight in page units; the
                                        // width keeps what the encoder produced.
                                        img.ScaleAbsolute(img.Width, (float)imghgt);
                                        // The same centering rules as Code 128 apply.
                                        if (clsmain.LabelAlign == "1")
                                        {
                                            // As in Code 128, a blank orientation throws here when
                                            // centering is on, and the barcode is skipped.
                                            if (Convert.ToSingle(clsmain.orientation) == 0)
                                            {
                                                img.SetAbsolutePosition(m_width / 2 - img.Width / 2, posY);
                                            }
                                            else if (Convert.ToSingle(clsmain.orientation) == 90)
                                            {
                                                // For example, a 192-high page and an 80-wide image
                                                // give y = 96 - 40 = 56.
                                                img.SetAbsolutePosition(posX, m_height / 2 - img.Width / 2);
                                            }
                                            else if (Convert.ToSingle(clsmain.orientation) == 180)
                                            {
                                                img.SetAbsolutePosition(m_width / 2 - img.Width / 2, posY);
                                            }
                                            else if (Convert.ToSingle(clsmain.orientation) == 270)
                                            {
                                                img.SetAbsolutePosition(posX, m_height / 2 - img.Width / 2);
                                            }
                                            else
                                            {
                                                img.SetAbsolutePosition(posX, posY);
                                            }
                                        }
                                        else
                                        {
                                            img.SetAbsolutePosition(posX, posY);
                                        }

                                        img.RotationDegrees = clsmain.orientation != "" ? Convert.ToSingle(clsmain.orientation) : 0;
                                        // The UPC-A symbol is added once per field, carrying the
                                        // last accepted code.
                                        cb.AddImage(img);
                                    }
                                }
                                catch (Exception)
                                {
                                }
                            }
                            else if (clsmain.barcodetype.ToString().ToLower() == "code39")
                            {
                                // Code 39 gathers data like Code 128, including the Static1 rule
                                // and the fallback to the whole datasource string.
                                iTextSharp.text.pdf.Barcode39 bar = new iTextSharp.text.pdf.Barcode39();
                                // Each record overwrites bar.Code, so the last record's value is
                                // printed.
                                for (int i = 0; i < objdatasource.Count; i++)
                                {
                                    String strval;
                                    // sb is new for every record, so only the last record's joined
                                    // values reach bar.Code, as in Code 128.
                                    StringBuilder sb = new StringBuilder();

                                    if (!string.IsNullOrEmpty(clsmain.delimiter))
                                    {
                                        // The list is rebuilt from datasource for each record.
                                        Inputitextsharpsource = new List<string>();
                                        int delstaticrow = 0;
                                        string delimeterval = clsmain.delimiter;
                                        // The delimiter is swapped for '~' before splitting, so a
                                        // '~' in datasource also separates names.
                                        string clsinput = clsmain.datasource.Replace(clsmain.delimiter, "~");
                                        // For example, delimiter "/" and datasource "Part/Rev"
                                        // split into Part and Rev.
                                        Inputitextsharpsource = clsinput.Split(new char[] { '~' }).ToList();
                                        foreach (string strtxt in Inputitextsharpsource)
                                        {
                                            // The name is trimmed and matched case-sensitively; an
                                            // unmatched name falls to the catch.
                                            System.Reflection.PropertyInfo rInfo = t.GetProperty(strtxt.ToString().Replace(System.Environment.NewLine, string.Empty).Trim());
                                            // Any exception in this try, such as a failed cast or
                                            // a null property value, sends the name to the key
                                            // fallback.
                                            try
                                            {
                                                if (strtxt.ToString().ToLower() == "static")
                                                {
                                                    // A null testdata throws here and goes to the
                                                    // fallback.
                                                    val = clsmain.testdata.ToString();
                                                }
                                                else if (strtxt.ToString().ToLower() == "Static1".ToLower())
                                                {
                                                    // The nth Static1 name takes the nth '∬'-marked part
                                                    // of datasourcetext.
                                                    string clsinput1 = clsmain.datasourcetext.Replace(clsmain.delimiter, "~");
                                                    List<string> Inputitextsharpsource1 = new List<string>();
                                                    Inputitextsharpsource1 = clsinput1.Split(new char[] { '~' }).ToList();

                                                    int k = 0;
                                                    // Parts without '∬' are passed over without
                                                    // counting, so they do not change which value each
                                                    // Static1 name receives.
                                                    foreach (string strtxt1 in Inputitextsharpsource1)
                                                    {
                                                        string[] valuearray = strtxt1.Split('∬');
                                                        if (valuearray.Length > 1)
                                                        {
                                                            if (k == delstaticrow)
                                                            {
                                                                val = valuearray[1];
                                                                delstaticrow = delstaticrow + 1;
                                                                break;
                                                            }
                                                            else
                                                            {
                                                                k = k + 1;
                                                            }

                                                        }

                                                    }
                                                }
                                                else if (strtxt.ToLower() == "CurrentDate".ToLower())
                                                {
                                                    DateTime dt = DateTime.Now;
                                                    dt = dt.AddDays(ModGlobal.DateShift);
                                                    // The date format comes from ModGlobal.DataStamp, so
                                                    // the Code 39 text follows whatever pattern that
                                                    // holds.
                                                    val = dt.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                }
                                                else if (strtxt.ToLower() == "DateStamp".ToLower())
                                                {
                                                    DateTime dt = DateTime.Now;
                                                    dt = dt.AddDays(ModGlobal.DateShift);
                                                    val = dt.ToString(Convert.ToString(ModGlobal.DataStamp));
                                                }
                                                else if (strtxt.ToLower() == "Assembly ItemName".ToLower())
                                                {
                                                    // The same SubItemOfBarcode rule applies with the
                                                    // "Assembly ItemName" keyword.
                                                    if (ObjQBConfig.GetLabelConfigSettings("SubItemOfBarcode") == "1" && !string.IsNullOrEmpty(((ALLALIO.clsBuildAssembly)objdatasource[i]).SubItemof))
                                                    {
                                                        // A null LineItemName throws and sends the name to
                                                        // the fallback.
                                                        val = ((ALLALIO.clsBuildAssembly)objdatasource[i]).LineItemName.ToString();
                                                    }
                                                    else
                                                        val = rInfo.GetValue((ALLALIO.clsBuildAssembly)objdatasource[i], null);
                                                }
                                                else
                                                {
                                                    // A missing property leaves rInfo null, and GetValue
                                                    // throws into the fallback.
                                                    val = rInfo.GetValue((ALLALIO.clsBuildAssembly)objdatasource[i], null);
                                                }
                                            }
                                            catch (Exception)
                                            {
                                                // The fallback order is the single name, then the
                                                // whole datasource string, both trimmed and
                                                // upper-cased.
                                                val = string.Empty;
                                                try
                                                {
                                                    string valdata = string.Empty;
                                                    // The single trimmed, upper-cased name is tried
                                                    // first.
                                                    if (lobjDataExtension.ContainsKey(strtxt.Trim().ToUpper()))
                                                    {
                                                        lobjDataExtension.TryGetValue(strtxt.Trim().ToUpper(), out valdata);
                                                        val = valdata;
                                                    }
                                                    else if (lobjDataExtension.ContainsKey(clsmain.datasource.Trim().ToUpper()))
                                                    {
                                                        // For example, names "A/B" with no properties and a
                                                        // key "A/B" holding "7" give "7" for both names and
                                                        // the joined text "7/7".
                                                        lobjDataExtension.TryGetValue(clsmain.datasource.Trim().ToUpper(), out valdata);
                                                        val = valdata;
                                                    }
                                                    else
                                                    {
                                                        val = string.Empty;
                                                    }
                                                }
                                                catch (Exception)
                                                {
                                                    val = string.Empty;
                                                }
                                            }

                                            // Empty values are left out, so no doubled delimiter
                                            // appears.
                                            if (!string.IsNullOrEmpty(Convert.ToString(val)))
                                            {
                                                // Append uses the value's own ToString, so numbers
                                                // follow the current culture's format.
                                                sb.Append(val);
                                                sb.Append(delimeterval);
                                            }
                                        }
                                        // If every name gave an empty value, sb stays empty, and
                                        // val is the last name's empty result, which leaves
                                        // bar.Code empty.
                                        if (sb.Length != 0)
                                        {
                                            // Drops the trailing delimiter, then removes "∬∬"
                                            // pairs and turns "--" into a space.
                                            val = sb.ToString().Remove(sb.Length - clsmain.delimiter.Length, clsmain.delimiter.Length);
                                            val = val.ToString().Replace("∬∬", "");
                                            val = val.ToString().Replace("--", " ");
                                        }
                                    }
                                    else
                                    {
                                        // In single-field mode, datasourcetext names the property.
                                        System.Reflection.PropertyInfo rInfo = t.GetProperty(clsmain.datasourcetext.ToString().Replace(System.Environment.NewLine, string.Empty).Trim());
                                        // A null datasourcetext throws at the GetProperty call
                                        // just above, outside this try, and ends the render.
                                        try
                                        {
                                            // Keywords are matched against datasourcetext in lower
                                            // case without trimming.
                                            if (clsmain.datasourcetext.ToString().ToLower() == "static")
                                            {
                                                val = clsmain.testdata.ToString();
                                            }
                                            else if (clsmain.datasourcetext.ToString().ToLower() == "CurrentDate".ToLower())
                                            {
                                                DateTime dt = DateTime.Now;
                                                dt = dt.AddDays(ModGlobal.DateShift);
                                                val = dt.ToString(Convert.ToString(ModGlobal.DataStamp));
                                            }
                                            else if (clsmain.datasourcetext.ToString().ToLower() == "DateStamp".ToLower())
                                            {
                                                DateTime dt = DateTime.Now;
                                                dt = dt.AddDays(ModGlobal.DateShift);
                                                val = dt.ToString(Convert.ToString(ModGlobal.DataStamp));
                                            }
                                            else if (clsmain.datasourcetext.ToLower() == "FullName".ToLower())
                                            {
                                                if (ObjQBConfig.GetLabelConfigSettings("SubItemOfBarcode") == "1" && !string.IsNullOrEmpty(((ALLALIO.clsBuildAssembly)objdatasource[i]).SubItemof))
                                                {
                                                    val = ((ALLALIO.clsBuildAssembly)objdatasource[i]).LineItemName.ToString();
                                                }
                                                else
                                                    val = rInfo.GetValue((ALLALIO.clsBuildAssembly)objdatasource[i], null);
                                            }
                                            else
                                            {
                                                // The record at index i is read, and each later
                                                // record replaces the code.
                                                val = rInfo.GetValue((ALLALIO.clsBuildAssembly)objdatasource[i], null);
                                            }
                                        }
                                        catch (Exception)
                                        {
                                            // The fallback order is datasourcetext, then
                                            // datasource.
                                            val = string.Empty;
                                            try
                                            {
                                                string valdata = string.Empty;
                                                // datasourcetext is tried as a key first, then
                                                // datasource.
                                                if (lobjDataExtension.ContainsKey(clsmain.datasourcetext.Trim().ToUpper()))
                                                {
                                                    lobjDataExtension.TryGetValue(clsmain.datasourcetext.Trim().ToUpper(), out valdata);
                                                    val = valdata;
                                                }
                                                else if (lobjDataExtension.ContainsKey(clsmain.datasource.Trim().ToUpper()))
                                                {
                                                    lobjDataExtension.TryGetValue(clsmain.datasource.Trim().ToUpper(), out valdata);
                                                    val = valdata;
                                                }
                                                else
                                                {
                                                    val = string.Empty;
                                                }
                                            }
                                            catch (Exception)
                                            {
                                                val = string.Empty;
                                            }
                                        }

                                    }
                                    // A null value becomes an empty code and is skipped below.
                                    bar.Code = val != null ? val.ToString() : string.Empty;
                                    // The record index is kept in j after each pass.
                                    j = i;
                                }
                                // StartStopText false hides the '*' start and stop characters in
                                // the printed text. Extended allows the full ASCII range through
                                // extended Code 39.
                                bar.StartStopText = false;
                                bar.Extended = true;

                                // Failures from here on are swallowed by the empty catch, so a bad
                                // display setting skips only this Code 39 field.
                                try
                                {

                                    // An empty code draws nothing, so a record set that yields no
                                    // value leaves no mark for this field.
                                    if (bar.Code != null && bar.Code != string.Empty)
                                    {
                                        // Text is hidden when fontsize is empty or 0, or when
                                        // barcharvisible is false.
                                        if (fontSize == 0 || !Convert.ToBoolean(clsmain.barcharvisible))
                                        {
                                            // With the font cleared, no text is printed and the
                                            // baseline and alignment settings are not applied.
                                            bar.Font = null;
                                        }
                                        else
                                        {
                                            // For fontsize 3 the truncated division gives -(3 / 4)
                                            // = 0, and iText still places the text above the bars
                                            // for a baseline of 0.
                                            if (Convert.ToInt32(clsmain.DataCharView) == 0)
                                            {
                                                // The size is truncated before dividing. For
                                                // example, fontsize 9 gives a baseline of -2, which
                                                // places the text above the bars.
                                                bar.Baseline = Convert.ToSingle(-(Convert.ToInt32(fontSize) / 4));
                                            }
                                            else
                                                bar.Baseline = Convert.ToSingle(fontSize);
                                            // A null DataCharAlign converts to 0 and aligns left;
                                            // an empty string throws, and the barcode is skipped.
                                            switch (Convert.ToInt32(clsmain.DataCharAlign))
                                            {
                                                case 0:
                                                    bar.TextAlignment = Element.ALIGN_LEFT;
                                                    break;

                                                case 1:
                                                    bar.TextAlignment = Element.ALIGN_CENTER;
                                                    break;
                                                case 2:
                                                    bar.TextAlignment = Element.ALIGN_RIGHT;
                                                    break;
                                                default:
                                                    bar.TextAlignment = Element.ALIGN_CENTER;
                                                    break;
                                            }
                                            // The font is plain Helvetica with CP1252 encoding,
                                            // regardless of the field's FontType.
                                            bar.Font = iTextSharp.text.pdf.BaseFont.CreateFont("Helvetica", BaseFont.CP1252, false);
                                            bar.Size = fontSize;
                                        }

                                        // imgwidth is the width of the narrowest bar here too.
                                        bar.X = Convert.ToSingle(clsmain.imgwidth);
                                        // The image is built from the code with the settings
                                        // above, with bars and text both black.
                                        iTextSharp.text.Image img = bar.CreateImageWithBarcode(cb, iTextSharp.text.BaseColor.BLACK, iTextSharp.text.BaseColor.BLACK);

                                        // The height is stretched to imgheight in page units.
                                        img.ScaleAbsolute(img.Width, (float)imghgt);
                                        // The same centering rules as the other barcodes apply.
                                        if (clsmain.LabelAlign == "1")
                                        {
                                            if (Convert.ToSingle(clsmain.orientation) == 0)
                                            {
                                                // For example, a 384-wide page and a 150-wide image
                                                // give x = 192 - 75 = 117.
                                                img.SetAbsolutePosition(m_width / 2 - img.Width / 2, posY);
                                            }
                                            else if (Convert.ToSingle(clsmain.orientation) == 90)
                                            {
                                                // For example, a 192-high page and a 150-wide image
                                                // give y = 96 - 75 = 21.
                                                img.SetAbsolutePosition(posX, m_height / 2 - img.Width / 2);
                                            }
                                            else if (Convert.ToSingle(clsmain.orientation) == 180)
                                            {
                                                img.SetAbsolutePosition(m_width / 2 - img.Width / 2, posY);
                                            }
                                            else if (Convert.ToSingle(clsmain.orientation) == 270)
                                            {
                                                img.SetAbsolutePosition(posX, m_height / 2 - img.Width / 2);
                                            }
                                            else
                                            {
                                                img.SetAbsolutePosition(posX, posY);
                                            }
                                        }
                                        else
                                        {
                                            // Without LabelAlign "1", the barcode keeps its
                                            // template position.
                                            img.SetAbsolutePosition(posX, posY);
                                        }

                                        img.RotationDegrees = clsmain.orientation != "" ? Convert.ToSingle(clsmain.orientation) : 0;
                                        // The Code 39 symbol is added once per field, carrying the
                                        // last record's code.
                                        cb.AddImage(img);
                                    }
                                }
                                catch (Exception)
                                {
                                }
                            }
                        }
                        else
                        {

                            // istrue follows the LineBreakEnable setting, and istruefordesc marks
                            // description fields. Together they select the branch that keeps a
                            // description's own line breaks.
                            bool istrue = false;
                            // istruefordesc is set inside the record loop and never cleared, so
                            // once one record sees a description name, later records keep it.
                            bool istruefordesc = false;

                            // Helvetica is the starting value, so a code that matches no case
                            // still gives a valid font name.
                            String myfonttype = "Helvetica";

                            // FontType codes 0 to 13 map to the standard PDF fonts. A missing or
                            // unknown code gives Helvetica.
                            String fonttype = clsmain.FontType;
                            // A null FontType becomes "0" and gives Helvetica.
                            if (fonttype == null)
                                fonttype = "0";
                            // The code is compared as an exact string, so "9" gives Times-Bold but
                            // " 9" or "09" falls to the default Helvetica.
                            switch (fonttype)
                            {
                                case "0":
                                    myfonttype = "Helvetica";
                                    break;
                                case "1":
                                    myfonttype = "Helvetica-Bold";
                                    break;
                                case "2":
                                    myfonttype = "Helvetica-BoldOblique";
                                    break;
                                case "3":
                                    myfonttype = "Helvetica-Oblique";
                                    break;
                                case "4":
                                    myfonttype = "Courier";
                                    break;
                                case "5":
                                    myfonttype = "Courier-Bold";
                                    break;
                                case "6":
                                    myfonttype = "Courier-BoldOblique";
                                    break;
                                case "7":
                                    myfonttype = "Courier-Oblique";
                                    break;
                                case "8":
                                    myfonttype = "Times-Roman";
                                    break;
                                case "9":
                                    myfonttype = "Times-Bold";
                                    break;
                                case "10":
                                    myfonttype = "Times-BoldItalic";
                                    break;
                                case "11":
                                    myfonttype = "Times-Italic";
                                    break;
                                case "12":
                                    // Codes 12 and 13 pick symbol fonts, whose glyphs are not
                                    // Latin letters, so ordinary text prints as the symbols at the
                                    // same character codes.
                                    myfonttype = "Symbol";
                                    break;
                                case "13":
                                    myfonttype = "ZapfDingbats";
                                    break;
                                default:
                                    myfonttype = "Helvetica";
                                    break;
                            }
                            // FontColor codes 0 to 12 pick a named color. A missing or unknown
                            // code gives black.
                            String myfontcolor = clsmain.FontColor;

                            // A null FontColor becomes "0" and gives black.
                            if (myfontcolor == null)
                                myfontcolor = "0";

                            // Black is also the starting value, so an unmatched code gives black
                            // even before the default case.
                            BaseColor FontColor = iTextSharp.text.BaseColor.BLACK;
                            // The color code is matched as an exact string, like the font code;
                            // for example "11" gives red and "11 " gives black.
                            switch (myfontcolor)
                            {
                                case "0":
                                    FontColor = iTextSharp.text.BaseColor.BLACK;
                                    break;
                                case "1":
                                    FontColor = iTextSharp.text.BaseColor.GREEN;
                                    break;
                                case "2":
                                    // White text is drawn as given. On a white label it shows only
                                    // where an earlier field has painted a dark area beneath it.
                                    FontColor = iTextSharp.text.BaseColor.WHITE;
                                    break;
                                case "3":
                                    FontColor = iTextSharp.text.BaseColor.MAGENTA;
                                    break;
                                case "4":
                                    FontColor = iTextSharp.text.BaseColor.PINK;
                                    break;
                                case "5":
                                    FontColor = iTextSharp.text.BaseColor.GRAY;
                                    break;
                                case "6":
                                    FontColor = iTextSharp.text.BaseColor.BLUE;
                                    break;
                                case "7":
                                    FontColor = iTextSharp.text.BaseColor.CYAN;
                                    break;
                                case "8":
                                    FontColor = iTextSharp.text.BaseColor.DARK_GRAY;
                                    break;
                                case "9":
                                    FontColor = iTextSharp.text.BaseColor.LIGHT_GRAY;
                                    break;
                                case "10":
                                    FontColor = iTextSharp.text.BaseColor.ORANGE;
                                    break;
                                case "11":
                                    FontColor = iTextSharp.text.BaseColor.RED;
                                    break;
                                case "12":
                                    FontColor = iTextSharp.text.BaseColor.YELLOW;
                                    break;

                                default:
                                    FontColor = iTextSharp.text.BaseColor.BLACK;
                                    break;
                            }

                            // The fill color must be set before any text is shown; it stays in
                            // effect for every line of this field.
                            cb.SetColorFill(FontColor);
                            // Each text field is one text block, closed by EndText after all
                            // records are drawn.
                            cb.BeginText();
                            // fontSize 0 from an empty fontsize is passed on unchanged.
                            cb.SetFontAndSize(iTextSharp.text.FontFactory.GetFont(myfonttype).BaseFont, fontSize);
                            // ShowTextAligned sets its own position for each line, so this start
                            // point does not decide where text appears.
                            cb.SetTextMatrix(posX, posY);

                            // Text is drawn once per record, each time from the same template
                            // position.
                            for (int i = 0; i < objdatasource.Count; i++)
                            {
                                String strval;
                                // sb is new for every record, so each record's text is built
                                // separately and drawn on its own.
                                StringBuilder sb = new StringBuilder();

                                // Delimited mode joins several fields into one value, as in the
                                // barcode branches.
                                if (!string.IsNullOrEmpty(clsmain.delimiter))
                                {
                                    Inputitextsharpsource = new List<string>();
                                    // delstaticrow restarts for every record, so Static1 values
                                    // repeat for each record.
                                    int delstaticrow = 0;
                                    string delimeterval = clsmain.delimiter;
                                    // The delimiter is swapped for '~' before splitting.
                                    string clsinput = clsmain.datasource.Replace(clsmain.delimiter, "~");
                                    // For example, delimiter "," and datasource "Qty,Unit" split
                                    // into Qty and Unit.
                                    Inputitextsharpsource = clsinput.Split(new char[] { '~' }).ToList();
                                    foreach (string strtxt in Inputitextsharpsource)
                                    {
                                        // The name is trimmed and matched case-sensitively; an
                                        // unmatched name falls to the key lookup in the catch.
                                        System.Reflection.PropertyInfo rInfo = t.GetProperty(strtxt.ToString().Replace(System.Environment.NewLine, string.Empty).Trim());
                                        // Text fields have their own keywords: "AssemblyDesc" and
                                        // "LineItemDesc" get marker trimming, while "Assembly
                                        // ItemName" and "FullName" have no special rule and are
                                        // read as plain properties.
                                        try
                                        {
                                            if (strtxt.ToString().ToLower() == "static")
                                            {
                                                // A null testdata throws here, and the fallback
                                                // tries the single name as a key.
                                                val = clsmain.testdata.ToString();
                                            }
                                            else if (strtxt.ToString().ToLower() == "Static1".ToLower())
                                            {
                                                // The nth Static1 name takes the nth '∬'-marked part
                                                // of datasourcetext.
                                                string clsinput1 = clsmain.datasourcetext.Replace(clsmain.delimiter, "~");
                                                List<string> Inputitextsharpsource1 = new List<string>();
                                                Inputitextsharpsource1 = clsinput1.Split(new char[] { '~' }).ToList();

                                                int k = 0;
                                                foreach (string strtxt1 in Inputitextsharpsource1)
                                                {
                                                    string[] valuearray = strtxt1.Split('∬');
                                                    if (valuearray.Length > 1)
                                                    {
                                                        if (k == delstaticrow)
                                                        {
                                                            val = valuearray[1];
                                                            delstaticrow = delstaticrow + 1;
                                                            break;
                                                        }
                                                        else
                                                        {
                                                            k = k + 1;
                                                        }

                                                    }

                                                }
                                            }
                                            else if (strtxt.ToLower() == "CurrentDate".ToLower())
                                            {
                                                DateTime dt = DateTime.Now;
                                                dt = dt.AddDays(ModGlobal.DateShift);
                                                val = dt.ToString(Convert.ToString(ModGlobal.DataStamp));
                                            }
                                            else if (strtxt.ToLower() == "DateStamp".ToLower())
                                            {
                                                DateTime dt = DateTime.Now;
                                                dt = dt.AddDays(ModGlobal.DateShift);
                                                val = dt.ToString(Convert.ToString(ModGlobal.DataStamp));
                                            }
                                            else if (strtxt.ToLower() == "AssemblyDesc".ToLower())
                                            {
                                                // The property is read before the marker test. If no
                                                // AssemblyDesc property exists, rInfo is null and
                                                // this line throws, so the value is looked up under
                                                // the key "ASSEMBLYDESC".
                                                object AssDesc = rInfo.GetValue((ALLALIO.clsBuildAssembly)objdatasource[i], null);
                                                // A blank marker means no trimming. A null
                                                // description then throws in ToString, and the value
                                                // comes from the catch.
                                                if (clsmain.trimTextValue != null && clsmain.trimTextValue != "")
                                                {
                                                    // final is the first marker that splits the
                                                    // description.
                                                    string final = clsmain.trimTextValue;
                                                    // A null second marker becomes empty, which turns
                                                    // off the second split below.
                                                    string finalonly = clsmain.trimTextValue1 != null ? clsmain.trimTextValue1 : "";
                                                    string trimselection = clsmain.trimSelection;
                                                    // The marker goes into an array so that Split treats
                                                    // it as a whole string, not as a set of separate
                                                    // characters.
                                                    String[] strlist = { final };
                                                    // A null description gives an empty value when a
                                                    // marker is set.
                                                    if (AssDesc != null && AssDesc != "")
                                                    {
                                                        // For example, the description "Red cup - 12oz" with
                                                        // marker " - " splits into "Red cup" and "12oz";
                                                        // "trimafter" keeps "12oz" and "trimbefore" keeps
                                                        // "Red cup".
                                                        String[] output = AssDesc.ToString().Split(strlist, StringSplitOptions.None);
                                                        if ((output.Count()) > 1)
                                                        {
                                                            // Only the first two parts are ever used, so "A-B-C"
                                                            // with marker "-" and "trimafter" gives "B", not
                                                            // "B-C". trimSelection is matched exactly, so
                                                            // "TrimAfter" keeps the whole text.
                                                            if (trimselection == "trimafter")
                                                            {
                                                                val = output[1].ToString();
                                                            }
                                                            else if (trimselection == "trimbefore")
                                                            {
                                                                // "trimbefore" keeps everything before the first
                                                                // marker, so "A-B-C" with marker "-" gives "A".
                                                                val = output[0].ToString();
                                                            }
                                                            else
                                                            {
                                                                // Any other trimSelection, including null, keeps the
                                                                // whole description even when the marker is found.
                                                                val = AssDesc.ToString();
                                                            }

                                                        }
                                                        else
                                                        {
                                                            // When the first marker is absent, trimTextValue1 is
                                                            // tried as a second marker with the same rules.
                                                            // Without either marker, the whole text is kept.
                                                            if (finalonly != "")
                                                            {
                                                                // For example, with markers "|" and ";" and the
                                                                // description "Cap;Blue", the first split finds
                                                                // nothing and this second split gives "Cap" and
                                                                // "Blue".
                                                                String[] strlistfinal = { finalonly };
                                                                String[] outputfinal = AssDesc.ToString().Split(strlistfinal, StringSplitOptions.None);
                                                                if ((outputfinal.Count()) > 1)
                                                                {
                                                                    if (trimselection == "trimafter")
                                                                    {
                                                                        val = outputfinal[1].ToString();
                                                                    }
                                                                    else if (trimselection == "trimbefore")
                                                                    {
                                                                        val = outputfinal[0].ToString();
                                                                    }
                                                                    else
                                                                    {
                                                                        val = AssDesc.ToString();
                                                                    }

                                                                }
                                                                else
                                                                {
                                                                    val = AssDesc.ToString();
                                                                }
                                                            }
                                                            else {
                                                                val = AssDesc.ToString();
                                                            }

                                                        }
                                                    }
                                                    else
                                                    {
                                                        // A null or empty description gives an empty value
                                                        // when a marker is set.
                                                        val = "";
                                                    }
                                                }
                                                else
                                                {
                                                    val = AssDesc.ToString();
                                                }
                                            }
                                            else if (strtxt.ToLower() == "LineItemDesc".ToLower())
                                            {
                                                // LineItemDesc uses the same marker rules as
                                                // AssemblyDesc but reads the LineItemDesc property
                                                // of the record.
                                                object AssDesc = rInfo.GetValue((ALLALIO.clsBuildAssembly)objdatasource[i], null);
                                                // Without a first marker no trimming is done, and a
                                                // null description throws at the ToString in the
                                                // else branch.
                                                if (clsmain.trimTextValue != null && clsmain.trimTextValue != "")
                                                {
                                                    string final = clsmain.trimTextValue;
                                                    string finalonly = clsmain.trimTextValue1 != null ? clsmain.trimTextValue1 : "";
                                                    string trimselection = clsmain.trimSelection;
                                                    String[] strlist = { final };
                                                    // For example, the description "Bolt M6|zinc" with
                                                    // marker "|" and "trimbefore" gives "Bolt M6".
                                                    if (AssDesc != null && AssDesc != "")
                                                    {
                                                        String[] output = AssDesc.ToString().Split(strlist, StringSplitOptions.None);
                                                        if ((output.Count()) > 1)
                                                        {
                                                            if (trimselection == "trimafter")
                                                            {
                                                                val = output[1].ToString();
                                                            }
                                                            else if (trimselection == "trimbefore")
                                                            {
                                                                val = output[0].ToString();
                                                            }
                                                            else
                                                            {
                                                                val = AssDesc.ToString();
                                                            }

                                                        }
                                                        else
                                                        {
                                                            // The second marker is tried only when the first
                                                            // marker was not found in the text.
                                                            if (finalonly != "")
                                                            {
                                                                String[] strlistfinal = { finalonly };
                                                                String[] outputfinal = AssDesc.ToString().Split(strlistfinal, StringSplitOptions.None);
                                                                if ((outputfinal.Count()) > 1)
                                                                {
                                                                    if (trimselection == "trimafter")
                                                                    {
                                                                        val = outputfinal[1].ToString();
                                                                    }
                                                                    else if (trimselection == "trimbefore")
                                                                    {
                                                                        val = outputfinal[0].ToString();
                                                                    }
                                                                    else
                                                                    {
                                                                        val = AssDesc.ToString();
                                                                    }

                                                                }
                                                                else
                                                                {
                                                                    val = AssDesc.ToString();
                                                                }
                                                            }
                                                            else {
                                                                val = AssDesc.ToString();
                                                            }

                                                        }
                                                    }
                                                    else
                                                    {
                                                        val = "";
                                                    }
                                                }
                                                else
                                                {
                                                    // The whole description is used when no marker is
                                                    // set.
                                                    val = AssDesc.ToString();
                                                }
                                            }
                                            else
                                            {
                                                // Any other name is read as a property of this
                                                // record.
                                                val = rInfo.GetValue((ALLALIO.clsBuildAssembly)objdatasource[i], null);
                                            }
                                        }
                                        catch (Exception)
                                        {
                                            // The text fallback tries only the single name as a
                                            // key, not the whole datasource string.
                                            val = string.Empty;
                                            try
                                            {
                                                string valdata = string.Empty;
                                                // Here only the single name is tried as a key; for
                                                // example "lineitemdesc" is looked up as
                                                // "LINEITEMDESC".
                                                if (lobjDataExtension.ContainsKey(strtxt.Trim().ToUpper()))
                                                {
                                                    lobjDataExtension.TryGetValue(strtxt.Trim().ToUpper(), out valdata);
                                                    val = valdata;
                                                }
                                                else
                                                {
                                                    // With no key found the value is empty, and the name
                                                    // is left out of the joined text.
                                                    val = string.Empty;
                                                }
                                            }
                                            catch (Exception)
                                            {
                                                val = string.Empty;
                                            }

                                        }

                                        // Empty values are left out, so no doubled delimiter
                                        // appears.
                                        if (!string.IsNullOrEmpty(Convert.ToString(val)))
                                        {
                                            // Only non-empty values are appended, each followed by
                                            // the delimiter.
                                            sb.Append(val);
                                            sb.Append(delimeterval);
                                        }
                                    }
                                    // If no name yields text, sb stays empty, and val is the last
                                    // name's empty or null result, which prints as nothing.
                                    if (sb.Length != 0)
                                    {
                                        // Drops the trailing delimiter and applies the same "∬∬"
                                        // and "--" cleanup as the barcodes.
                                        val = sb.ToString().Remove(sb.Length - clsmain.delimiter.Length, clsmain.delimiter.Length);
                                        // The joined text gets the same "∬∬" removal and "--"
                                        // replacement as the barcode text, so "Size--L" prints as
                                        // "Size L".
                                        val = val.ToString().Replace("∬∬", "");
                                        val = val.ToString().Replace("--", " ");

                                    }
                                }
                                else
                                {
                                    // In this mode, keywords are matched against datasource while
                                    // the property name comes from datasourcetext.
                                    System.Reflection.PropertyInfo rInfo = t.GetProperty(clsmain.datasourcetext.ToString().Replace(System.Environment.NewLine, string.Empty).Trim());
                                    // A null datasourcetext throws at the GetProperty call just
                                    // above, outside this try, and ends the render.
                                    try
                                    {
                                        // A null datasource makes ToString throw, and the value is
                                        // then looked up under the key from datasourcetext.
                                        if (clsmain.datasource.ToString().ToLower() == "static")
                                        {
                                            // For example, datasource "static" prints testdata
                                            // whatever datasourcetext names.
                                            val = clsmain.testdata.ToString();
                                        }
                                        else if (clsmain.datasource.ToString().ToLower() == "CurrentDate".ToLower())
                                        {
                                            DateTime dt = DateTime.Now;
                                            dt = dt.AddDays(ModGlobal.DateShift);
                                            val = dt.ToString(Convert.ToString(ModGlobal.DataStamp));
                                        }
                                        else if (clsmain.datasource.ToString().ToLower() == "DateStamp".ToLower())
                                        {
                                            DateTime dt = DateTime.Now;
                                            dt = dt.AddDays(ModGlobal.DateShift);
                                            val = dt.ToString(Convert.ToString(ModGlobal.DataStamp));
                                        }
                                        else if (clsmain.datasource.ToString().ToLower() == "AssemblyDesc".ToLower())
                                        {
                                            // The same trimming rules apply as in delimited mode.
                                            object AssDesc = rInfo.GetValue((ALLALIO.clsBuildAssembly)objdatasource[i], null);

                                            // A blank first marker means no trimming, and the
                                            // whole description is used.
                                            if (clsmain.trimTextValue != null && clsmain.trimTextValue != "")
                                            {
                                                string final = clsmain.trimTextValue;
                                                string finalonly = clsmain.trimTextValue1 != null ? clsmain.trimTextValue1 : "";
                                                string trimselection = clsmain.trimSelection;
                                                String[] strlist = { final };
                                                if (AssDesc != null && AssDesc != "")
                                                {
                                                    // For example, "Steel plate / 2mm" with marker " / "
                                                    // and "trimafter" gives "2mm".
                                                    String[] output = AssDesc.ToString().Split(strlist, StringSplitOptions.None);
                                                    if ((output.Count()) > 1)
                                                    {
                                                        if (trimselection == "trimafter")
                                                        {
                                                            val = output[1].ToString();
                                                        }
                                                        else if (trimselection == "trimbefore")
                                                        {
                                                            val = output[0].ToString();
                                                        }
                                                        else
                                                        {
                                                            val = AssDesc.ToString();
                                                        }

                                                    }
                                                    else
                                                    {
                                                        if (finalonly != "")
                                                        {
                                                            String[] strlistfinal = { finalonly };
                                                            String[] outputfinal = AssDesc.ToString().Split(strlistfinal, StringSplitOptions.None);
                                                            if ((outputfinal.Count()) > 1)
                                                            {
                                                                if (trimselection == "trimafter")
                                                                {
                                                                    val = outputfinal[1].ToString();
                                                                }
                                                                else if (trimselection == "trimbefore")
                                                                {
                                                                    val = outputfinal[0].ToString();
                                                                }
                                                                else
                                                                {
                                                                    val = AssDesc.ToString();
                                                                }

                                                            }
                                                            else
                                                            {
                                                                val = AssDesc.ToString();
                                                            }
                                                        }
                                                        else {
                                                            val = AssDesc.ToString();
                                                        }

                                                    }
                                                }
                                                else
                                                {
                                                    val = "";
                                                }
                                            }
                                            else
                                            {
                                                // A null description throws here, and the fallback
                                                // tries the keys.
                                                val = AssDesc.ToString();
                                            }
                                        }
                                        else if (clsmain.datasource.ToString().ToLower() == "LineItemDesc".ToLower())
                                        {
                                            // The same trimming rules as "AssemblyDesc" apply.
                                            object AssDesc = rInfo.GetValue((ALLALIO.clsBuildAssembly)objdatasource[i], null);
                                            // The LineItemDesc property is read through rInfo,
                                            // which was looked up from datasourcetext.
                                            if (clsmain.trimTextValue != null && clsmain.trimTextValue != "")
                                            {
                                                string final = clsmain.trimTextValue;
                                                string finalonly = clsmain.trimTextValue1 != null ? clsmain.trimTextValue1 : "";
                                                string trimselection = clsmain.trimSelection;
                                                String[] strlist = { final };
                                                if (AssDesc != null && AssDesc != "")
                                                {
                                                    String[] output = AssDesc.ToString().Split(strlist, StringSplitOptions.None);
                                                    if ((output.Count()) > 1)
                                                    {
                                                        if (trimselection == "trimafter")
                                                        {
                                                            val = output[1].ToString();
                                                        }
                                                        else if (trimselection == "trimbefore")
                                                        {
                                                            val = output[0].ToString();
                                                        }
                                                        else
                                                        {
                                                            val = AssDesc.ToString();
                                                        }

                                                    }
                                                    else
                                                    {
                                                        if (finalonly != "")
                                                        {
                                                            String[] strlistfinal = { finalonly };
                                                            String[] outputfinal = AssDesc.ToString().Split(strlistfinal, StringSplitOptions.None);
                                                            if ((outputfinal.Count()) > 1)
                                                            {
                                                                if (trimselection == "trimafter")
                                                                {
                                                                    val = outputfinal[1].ToString();
                                                                }
                                                                else if (trimselection == "trimbefore")
                                                                {
                                                                    val = outputfinal[0].ToString();
                                                                }
                                                                else
                                                                {
                                                                    val = AssDesc.ToString();
                                                                }

                                                            }
                                                            else
                                                            {
                                                                val = AssDesc.ToString();
                                                            }
                                                        }
                                                        else {
                                                            val = AssDesc.ToString();
                                                        }

                                                    }
                                                }
                                                else
                                                {
                                                    val = "";
                                                }
                                            }
                                            else
                                            {
                                                // Without a marker the whole LineItemDesc text is
                                                // used.
                                                val = AssDesc.ToString();
                                            }
                                        }
                                        else
                                        {
                                            // Any other name is read as a property of this record.
                                            val = rInfo.GetValue((ALLALIO.clsBuildAssembly)objdatasource[i], null);
                                        }
                                    }
                                    catch (Exception)
                                    {
                                        // The fallback order is datasourcetext as a key, then
                                        // datasource, both trimmed and upper-cased.
                                        val = string.Empty;
                                        try
                                        {
                                            string valdata = string.Empty;
                                            // datasourcetext is tried as a key first, then
                                            // datasource.
                                            if (lobjDataExtension.ContainsKey(clsmain.datasourcetext.Trim().ToUpper()))
                                            {
                                                lobjDataExtension.TryGetValue(clsmain.datasourcetext.Trim().ToUpper(), out valdata);
                                                val = valdata;
                                            }
                                            else if (lobjDataExtension.ContainsKey(clsmain.datasource.Trim().ToUpper()))
                                            {
                                                // For example, datasource "Notes" with no property
                                                // gives the value stored under "NOTES".
                                                lobjDataExtension.TryGetValue(clsmain.datasource.Trim().ToUpper(), out valdata);
                                                val = valdata;
                                            }
                                            else
                                            {
                                                val = string.Empty;
                                            }
                                        }
                                        catch (Exception)
                                        {
                                            val = string.Empty;
                                        }
                                    }
                                }
                                // A field counts as a description when either name contains "desc"
                                // in any case. Once set, the flag stays true for the remaining
                                // records.
                                if (clsmain.datasource.ToString().ToLower().Contains("desc") || clsmain.datasourcetext.ToString().ToLower().Contains("desc"))
                                {
                                    // Both datasource and datasourcetext must be non-null here,
                                    // because ToString on either runs outside any inner try. For
                                    // example, "ItemDescription" counts as a description and
                                    // "Destination" does not.
                                    istruefordesc = true;
                                }
                                // The setting is read once per record. Any value other than "1"
                                // leaves line feeds in descriptions as plain text.
                                if (ObjQBConfig.GetLabelConfigSettings("LineBreakEnable").ToString() == "1")
                                {
                                    // LineBreakEnable must read as exactly "1". A null setting
                                    // makes ToString throw and ends the render.
                                    istrue = true;
                                }
                                // From here on val is never null, so val.ToString() below does not
                                // throw for a missing value.
                                if (val == null)
                                {
                                    // A null val becomes an empty string here, which every path
                                    // below prints as nothing.
                                    val = "";
                                }

                                // Branch order matters. Word wrap wins whenever wordwrap is above
                                // 0. Otherwise, a description with a line feed and line breaks
                                // enabled is split at its line feeds. Otherwise, any angle above 0
                                // goes through the wrap path, and 0 degrees draws a single line.
                                // wordwrap must parse as a whole number.
                                if (Convert.ToInt32(clsmain.wordwrap) > 0 && val != null)
                                {
                                    // WordWrap returns lines joined by "\r\n". sres is the sample
                                    // text from testdata, wrapped the same way. All measured
                                    // centering below uses the sample's width, not the record's
                                    // value, so a value of a different length is off-center by
                                    // half the difference.
                                    string cc = WordWrap(val.ToString(), Convert.ToInt32(clsmain.wordwrap), fontSize);
                                    // wordwrap was parsed by Convert.ToInt32 to reach here. A null
                                    // wordwrap counts as 0 and skips this branch, while an empty
                                    // string throws and ends the render.
                                    string sres = string.Empty;
                                    // A null testdata throws here and ends the render, because the
                                    // sample is wrapped even when no centering will use it.
                                    sres = WordWrap(clsmain.testdata.ToString(), Convert.ToInt32(clsmain.wordwrap), fontSize);
                                    // Only 30, 60, 90, 180, 270, 45, 0 and 360 have a branch
                                    // below, so at any other angle, such as 15, no line of a
                                    // wrapped field is drawn.
                                    string[] delimitedText = cc.Split(new[] { "\r\n" }, StringSplitOptions.None);
                                    // At 30 degrees each line steps 5 right and 8 down, following
                                    // the slant. Blank lines still advance the offsets.
                                    if (Convert.ToSingle(clsmain.orientation) == 30)
                                    {
                                        // The offsets start at 0, so the first line is drawn
                                        // exactly at posX, posY.
                                        on = 0;
                                        or = 0;
                                        foreach (var strres in delimitedText)
                                        {
                                            // Whitespace-only lines are not drawn, but the offsets
                                            // below still move, so a blank line leaves a visible
                                            // gap.
                                            if (!string.IsNullOrWhiteSpace(strres))
                                            {
                                                // textAlign 3 is drawn left-aligned here. Other
                                                // values go straight to iText as 0 left, 1 center, 2
                                                // right, and a blank value means left.
                                                cb.ShowTextAligned(
                                                       !string.IsNullOrWhiteSpace(clsmain.textAlign) ?
                                                       (Convert.ToInt16(clsmain.textAlign) == 3 ? Element.ALIGN_LEFT : Convert.ToInt16(clsmain.textAlign))
                                                       : Element.ALIGN_LEFT
                                                     , strres
                                                     , posX + on
                                                     , posY - or
                                                    , clsmain.orientation != "" ? Convert.ToSingle(clsmain.orientation) : 0);
                                            }

                                            // For example, the third line is drawn at posX + 10,
                                            // posY - 16.
                                            on = on + 5;
                                            or = or + 8;
                                        }
                                    }
                                    else if (Convert.ToSingle(clsmain.orientation) == 60)
                                    {
                                        // The offsets start at 0 here too.
                                        on = 0;
                                        or = 0;
                                        foreach (var strres in delimitedText)
                                        {
                                            if (!string.IsNullOrWhiteSpace(strres))
                                            {
                                                cb.ShowTextAligned(
                                                       !string.IsNullOrWhiteSpace(clsmain.textAlign) ?
                                                       (Convert.ToInt16(clsmain.textAlign) == 3 ? Element.ALIGN_LEFT : Convert.ToInt16(clsmain.textAlign))
                                                       : Element.ALIGN_LEFT
                                                     , strres
                                                     , posX + on
                                                     , posY - or
                                                    , clsmain.orientation != "" ? Convert.ToSingle(clsmain.orientation) : 0);
                                            }

                                            // At 60 degrees, the third line sits at posX + 16,
                                            // posY - 12.
                                            on = on + 8;
                                            or = or + 6;
                                        }
                                    }
                                    else if (Convert.ToSingle(clsmain.orientation) == 90)
                                    {
                                        // At 90 degrees the text runs upward and lines step right
                                        // by fontsize, starting one fontsize from posX. fontsize
                                        // must be a whole number for Convert.ToInt16.
                                        on = Convert.ToInt16(clsmain.fontsize);
                                        // or stays 0 in every 90 degree block, so each line starts
                                        // at the same height.
                                        or = 0;
                                        // A blank textAlign skips both blocks inside and leaves
                                        // the drawing to the last block of this angle.
                                        if (!string.IsNullOrWhiteSpace(clsmain.textAlign))
                                        {
                                            // textAlign 3 centers each line on the page height and
                                            // ignores posY.
                                            if (Convert.ToInt16(clsmain.textAlign) == 3)
                                            {
                                                // Blank lines still advance on, so a gap of one
                                                // fontsize is left for each blank line.
                                                foreach (string builder in delimitedText)
                                                {
                                                    if (!string.IsNullOrWhiteSpace(builder))
                                                    {
                                                        // For example, a 192-high page centers every line on
                                                        // y = 96, while x still steps by fontsize.
                                                        cb.ShowTextAligned(Element.ALIGN_CENTER, builder, posX + on, m_height / 2, 90);
                                                    }
                                                    // For example, fontsize "12" places lines at posX +
                                                    // 12, posX + 24 and posX + 36.
                                                    on = on + Convert.ToInt32(clsmain.fontsize);
                                                }
                                            }
                                            else if (!string.IsNullOrWhiteSpace(clsmain.LabelAlign) && Convert.ToInt16(clsmain.LabelAlign) == 1)
                                            {
                                                // A hidden form supplies a screen Graphics to
                                                // measure the sample in Arial Bold at fontSize. The
                                                // result is in pixels and is used directly in page
                                                // units.
                                                System.Windows.Forms.Form frm = new System.Windows.Forms.Form();
                                                // The form supplies a screen Graphics only for
                                                // measuring, and the form, font and graphics are all
                                                // disposed right after the measurement.
                                                System.Drawing.Graphics graphics = frm.CreateGraphics();
                                                System.Drawing.Font font = new System.Drawing.Font("Arial", fontSize, System.Drawing.FontStyle.Bold);
                                                System.Drawing.Size s = graphics.MeasureString(sres.ToString(), font).ToSize();
                                                font.Dispose();
                                                graphics.Dispose();
                                                frm.Dispose();
                                                // ToSize truncates the measured width and the
                                                // division by 2 is done on whole numbers, so a
                                                // measured width of 101.7 becomes 101 and then 50.
                                                float testd = s.Width / 2;
                                                // The text starts half the sample width below the
                                                // page's vertical center. For example, page height
                                                // 192 and sample width 100 give 142 − 50 = 46…
                                                // precisely, 96 − 50 = 46.
                                                testd = m_height / 2 - testd;

                                                // Every line starts at the same testd, so lines of
                                                // different lengths share a common starting edge.
                                                foreach (var builder in delimitedText)
                                                {
                                                    if (!string.IsNullOrWhiteSpace(builder))
                                                    {
                                                        // Left alignment at 90 degrees makes each line start
                                                        // at testd and run upward.
                                                        cb.ShowTextAligned(Element.ALIGN_LEFT, builder, posX + on, testd, 90);
                                                    }
                                                    on = on + Convert.ToInt32(clsmain.fontsize);
                                                    @or = @or + 0;
                                                }
                                            }
                                        }


                                        // LabelAlign 0 with textAlign 1 centers each line on a
                                        // point half the sample width above posY. A line as long
                                        // as the sample therefore starts at posY.
                                        if (!string.IsNullOrWhiteSpace(clsmain.textAlign) && !string.IsNullOrWhiteSpace(clsmain.LabelAlign) && Convert.ToInt16(clsmain.LabelAlign) == 0 && Convert.ToInt16(clsmain.textAlign) == 1)
                                        {
                                            // The measurement uses the wrapped sample, not the
                                            // record's value, so the center stays fixed however
                                            // long the value is.
                                            System.Windows.Forms.Form frm = new System.Windows.Forms.Form();
                                            System.Drawing.Graphics graphics = frm.CreateGraphics();
                                            System.Drawing.Font font = new System.Drawing.Font("Arial", fontSize, System.Drawing.FontStyle.Bold);
                                            System.Drawing.Size s = graphics.MeasureString(sres.ToString(), font).ToSize();
                                            font.Dispose();
                                            graphics.Dispose();
                                            frm.Dispose();
                                            float testd = s.Width / 2;
                                            // For example, posY 40 and a sample 80 wide give y =
                                            // 80, so the lines are centered 40 units above posY.
                                            testd = posY + testd;
                                            foreach (var builder in delimitedText)
                                            {
                                                if (!string.IsNullOrWhiteSpace(builder))
                                                {
                                                    // Center alignment at 90 degrees puts the middle of
                                                    // each line at testd.
                                                    cb.ShowTextAligned(Element.ALIGN_CENTER, builder, posX + on, testd, 90);
                                                }
                                                on = on + Convert.ToInt32(clsmain.fontsize);
                                                @or = @or + 0;
                                            }
                                        }


                                        // Only one of the three drawing blocks runs. textAlign 3
                                        // or LabelAlign 1 is handled by the first, LabelAlign 0
                                        // with textAlign 1 by the second, and every other
                                        // combination by this one.
                                        if (string.IsNullOrWhiteSpace(clsmain.textAlign) || (Convert.ToInt16(clsmain.textAlign) != 3 && (string.IsNullOrWhiteSpace(clsmain.LabelAlign) || Convert.ToInt16(clsmain.LabelAlign) != 1) && Convert.ToInt16(clsmain.textAlign) != 1))
                                        {
                                            // This block handles a blank textAlign and any
                                            // combination that the blocks above do not take.
                                            foreach (var builder in delimitedText)
                                            {
                                                if (!string.IsNullOrWhiteSpace(builder))
                                                {
                                                    cb.ShowTextAligned(
                                                       !string.IsNullOrWhiteSpace(clsmain.textAlign) ?
                                                       (Convert.ToInt16(clsmain.textAlign) == 3 ? Element.ALIGN_LEFT : Convert.ToInt16(clsmain.textAlign))
                                                       : Element.ALIGN_LEFT
                                                     , builder
                                                     , posX + on
                                                     , posY + or
                                                    , clsmain.orientation != "" ? Convert.ToSingle(clsmain.orientation) : 0);
                                                }
                                                // For example, fontsize "8" steps the lines to posX
                                                // + 8, posX + 16 and posX + 24.
                                                on = on + Convert.ToInt32(clsmain.fontsize);
                                                or = or + 0;
                                            }
                                        }
                                    }
                                    else if (Convert.ToSingle(clsmain.orientation) == 180)
                                    {
                                        // At 180 degrees the text is upside down and lines step
                                        // down by fontsize. on starts at -2, which moves each line
                                        // 2 units left.
                                        on = -2;
                                        // Each line in this angle steps downward by fontsize
                                        // through or.
                                        or = 0;
                                        if (!string.IsNullOrWhiteSpace(clsmain.textAlign))
                                        {
                                            // textAlign must parse as a whole number here, or the
                                            // render ends.
                                            if (Convert.ToInt16(clsmain.textAlign) == 3)
                                            {
                                                foreach (string pdfline in delimitedText)
                                                {
                                                    if (!string.IsNullOrWhiteSpace(pdfline))
                                                    {
                                                        // Each line is centered on the page width and
                                                        // ignores posX.
                                                        cb.ShowTextAligned(Element.ALIGN_CENTER, pdfline, m_width / 2, posY - or, 180);
                                                    }
                                                    on = on + 0;
                                                    // For example, fontsize "10" puts lines at posY,
                                                    // posY - 10 and posY - 20.
                                                    or = or + Convert.ToInt32(clsmain.fontsize);
                                                }
                                            }
                                            else if (!string.IsNullOrWhiteSpace(clsmain.LabelAlign) && Convert.ToInt16(clsmain.LabelAlign) == 1)
                                            {
                                                // The sample, not the record value, is measured, so
                                                // values that differ in length from the sample are
                                                // not centered exactly.
                                                System.Windows.Forms.Form frm = new System.Windows.Forms.Form();
                                                System.Drawing.Graphics graphics = frm.CreateGraphics();
                                                System.Drawing.Font font = new System.Drawing.Font("Arial", fontSize, System.Drawing.FontStyle.Bold);
                                                System.Drawing.Size s = graphics.MeasureString(sres.ToString(), font).ToSize();
                                                font.Dispose();
                                                graphics.Dispose();
                                                frm.Dispose();
                                                float testd = s.Width / 2;
                                                // With upside-down text the start point is on the
                                                // right. For example, page width 384 and sample
                                                // width 100 give 192 + 50 = 242.
                                                testd = m_width / 2 + testd;
                                                // Every line starts at the same testd, so the
                                                // upside-down lines share their right-hand starting
                                                // edge.
                                                foreach (var pdfline in delimitedText)
                                                {
                                                    if (!string.IsNullOrWhiteSpace(pdfline))
                                                    {
                                                        // Left alignment at 180 degrees makes each line run
                                                        // leftward from testd.
                                                        cb.ShowTextAligned(Element.ALIGN_LEFT, pdfline, testd, posY - or, 180);
                                                    }
                                                    on = on + 0;
                                                    or = or + Convert.ToInt32(clsmain.fontsize);
                                                }
                                            }
                                        }
                                        // The line order is reversed only for the two blocks
                                        // below; the blocks above draw in the original order.
                                        Array.Reverse(delimitedText);
                                        if (!string.IsNullOrWhiteSpace(clsmain.textAlign) && !string.IsNullOrWhiteSpace(clsmain.LabelAlign) && Convert.ToInt16(clsmain.LabelAlign) == 0 && Convert.ToInt16(clsmain.textAlign) == 1)
                                        {
                                            // After the reversal, the original last line is drawn
                                            // first at posY.
                                            System.Windows.Forms.Form frm = new System.Windows.Forms.Form();
                                            System.Drawing.Graphics graphics = frm.CreateGraphics();
                                            System.Drawing.Font font = new System.Drawing.Font("Arial", fontSize, System.Drawing.FontStyle.Bold);
                                            System.Drawing.Size s = graphics.MeasureString(sres.ToString(), font).ToSize();
                                            font.Dispose();
                                            graphics.Dispose();
                                            frm.Dispose();
                                            float testd = s.Width / 2;
                                            // Each line is centered half the sample width left of
                                            // posX, so a line as long as the sample spans leftward
                                            // from posX.
                                            testd = posX - testd;
                                            // For example, three lines with fontsize 10 are drawn
                                            // at posY, posY - 10 and posY - 20, in reversed order.
                                            foreach (var pdfline in delimitedText)
                                            {
                                                if (!string.IsNullOrWhiteSpace(pdfline))
                                                {
                                                    // Center alignment at 180 degrees puts the middle of
                                                    // each line at testd.
                                                    cb.ShowTextAligned(Element.ALIGN_CENTER, pdfline, testd, posY - or, 180);
                                                }
                                                on = on + 0;
                                                or = or + Convert.ToInt32(clsmain.fontsize);
                                            }
                                        }

                                        if (string.IsNullOrWhiteSpace(clsmain.textAlign) || (Convert.ToInt16(clsmain.textAlign) != 3 && (string.IsNullOrWhiteSpace(clsmain.LabelAlign) || Convert.ToInt16(clsmain.LabelAlign) != 1) && Convert.ToInt16(clsmain.textAlign) != 1))
                                        {
                                            // The reversed order also applies to this block.
                                            foreach (var pdfline in delimitedText)
                                            {
                                                if (!string.IsNullOrWhiteSpace(pdfline))
                                                {
                                                    cb.ShowTextAligned(
                                                       !string.IsNullOrWhiteSpace(clsmain.textAlign) ?
                                                       (Convert.ToInt16(clsmain.textAlign) == 3 ? Element.ALIGN_LEFT : Convert.ToInt16(clsmain.textAlign))
                                                       : Element.ALIGN_LEFT
                                                     , pdfline
                                                     , posX + on
                                                     , posY - or
                                                    , clsmain.orientation != "" ? Convert.ToSingle(clsmain.orientation) : 0);
                                                }
                                                on = on + 0;
                                                // or grows by fontsize, so with fontsize 9 the
                                                // second line is 9 units below the first.
                                                or = or + Convert.ToInt32(clsmain.fontsize);
                                            }
                                        }
                                    }
                                    else if (Convert.ToSingle(clsmain.orientation) == 270)
                                    {
                                        // At 270 degrees the text runs downward and lines step
                                        // left by fontsize, the first one 18 units left of posX.
                                        on = 18;
                                        // on starts at 18, so the first line's baseline is posX -
                                        // 18.
                                        or = 0;
                                        if (!string.IsNullOrWhiteSpace(clsmain.textAlign))
                                        {
                                            // textAlign 3 centers each line on the page height.
                                            if (Convert.ToInt16(clsmain.textAlign) == 3)
                                            {
                                                foreach (var builder in delimitedText)
                                                {
                                                    if (!string.IsNullOrWhiteSpace(builder))
                                                    {
                                                        // Each line is centered on the page height and
                                                        // ignores posY.
                                                        cb.ShowTextAligned(Element.ALIGN_CENTER, builder, posX - on, m_height / 2, 270);
                                                    }
                                                    // For example, fontsize "10" puts baselines at posX
                                                    // - 18, posX - 28 and posX - 38.
                                                    on = on + Convert.ToInt32(clsmain.fontsize);
                                                    @or = @or + 0;
                                                }
                                            }
                                            else if (!string.IsNullOrWhiteSpace(clsmain.LabelAlign) && Convert.ToInt16(clsmain.LabelAlign) == 1)
                                            {
                                                System.Windows.Forms.Form frm = new System.Windows.Forms.Form();
                                                System.Drawing.Graphics graphics = frm.CreateGraphics();
                                                System.Drawing.Font font = new System.Drawing.Font("Arial", fontSize, System.Drawing.FontStyle.Bold);
                                                System.Drawing.Size s = graphics.MeasureString(sres.ToString(), font).ToSize();
                                                font.Dispose();
                                                graphics.Dispose();
                                                frm.Dispose();
                                                // Integer division halves the truncated width, so a
                                                // width of 75 gives 37.
                                                float testd = s.Width / 2;
                                                // The start is half the sample width above the
                                                // page's vertical center, because the text reads
                                                // downward. For example, a 192-high page and a
                                                // 100-wide sample give 146.
                                                testd = m_height / 2 + testd;

                                                foreach (var builder in delimitedText)
                                                {
                                                    if (!string.IsNullOrWhiteSpace(builder))
                                                    {
                                                        // Left alignment at 270 degrees makes each line run
                                                        // downward from testd.
                                                        cb.ShowTextAligned(Element.ALIGN_LEFT, builder, posX - on, testd, 270);
                                                    }
                                                    on = on + Convert.ToInt32(clsmain.fontsize);
                                                    @or = @or + 0;
                                                }
                                            }
                                        }

                                        // LabelAlign 0 with textAlign 1 centers each line on a
                                        // point below posY.
                                        if (!string.IsNullOrWhiteSpace(clsmain.textAlign) && !string.IsNullOrWhiteSpace(clsmain.LabelAlign) && Convert.ToInt16(clsmain.LabelAlign) == 0 && Convert.ToInt16(clsmain.textAlign) == 1)
                                        {
                                            System.Windows.Forms.Form frm = new System.Windows.Forms.Form();
                                            System.Drawing.Graphics graphics = frm.CreateGraphics();
                                            System.Drawing.Font font = new System.Drawing.Font("Arial", fontSize, System.Drawing.FontStyle.Bold);
                                            System.Drawing.Size s = graphics.MeasureString(sres.ToString(), font).ToSize();
                                            font.Dispose();
                                            graphics.Dispose();
                                            frm.Dispose();
                                            float testd = s.Width / 2;
                                            // Each line is centered half the sample width below
                                            // posY, so a line as long as the sample starts at posY
                                            // and runs down.
                                            testd = posY - testd;

                                            foreach (var builder in delimitedText)
                                            {
                                                if (!string.IsNullOrWhiteSpace(builder))
                                                {
                                                    // Center alignment at 270 degrees puts the middle of
                                                    // each line at testd.
                                                    cb.ShowTextAligned(Element.ALIGN_CENTER, builder, posX - on, testd, 270);
                                                }
                                                on = on + Convert.ToInt32(clsmain.fontsize);
                                                @or = @or + 0;
                                            }
                                        }



                                        if (string.IsNullOrWhiteSpace(clsmain.textAlign) || (Convert.ToInt16(clsmain.textAlign) != 3 && (string.IsNullOrWhiteSpace(clsmain.LabelAlign) || Convert.ToInt16(clsmain.LabelAlign) != 1) && Convert.ToInt16(clsmain.textAlign) != 1))
                                        {
                                            // This block draws at posX - on and posY, in the
                                            // alignment mapped from textAlign.
                                            foreach (string pdfline in delimitedText)
                                            {
                                                if (!string.IsNullOrWhiteSpace(pdfline))
                                                {
                                                    cb.ShowTextAligned(
                                                       !string.IsNullOrWhiteSpace(clsmain.textAlign) ?
                                                       (Convert.ToInt16(clsmain.textAlign) == 3 ? Element.ALIGN_LEFT : Convert.ToInt16(clsmain.textAlign))
                                                       : Element.ALIGN_LEFT
                                                     , pdfline
                                                     , posX - on
                                                     , posY - or
                                                    , clsmain.orientation != "" ? Convert.ToSingle(clsmain.orientation) : 0);
                                                }
                                                // For example, fontsize "14" puts baselines at posX
                                                // - 18, posX - 32 and posX - 46.
                                                on = on + Convert.ToInt32(clsmain.fontsize);
                                                @or = @or + 0;
                                            }
                                        }
                                    }
                                    else if (Convert.ToSingle(clsmain.orientation) == 45)
                                    {
                                        // At 45 degrees lines step 7 right and 7 down.
                                        on = 0;
                                        // The offsets start at 0, so the first line is drawn at
                                        // posX, posY.
                                        or = 0;
                                        foreach (string pdfline in delimitedText)
                                        {
                                            if (!string.IsNullOrWhiteSpace(pdfline))
                                            {
                                                cb.ShowTextAligned(
                                                       !string.IsNullOrWhiteSpace(clsmain.textAlign) ?
                                                       (Convert.ToInt16(clsmain.textAlign) == 3 ? Element.ALIGN_LEFT : Convert.ToInt16(clsmain.textAlign))
                                                       : Element.ALIGN_LEFT
                                                     , pdfline
                                                     , posX + on
                                                     , posY - or
                                                    , clsmain.orientation != "" ? Convert.ToSingle(clsmain.orientation) : 0);
                                            }
                                            // For example, the second line sits at posX + 7, posY
                                            // - 7.
                                            on = on + 7;
                                            or = or + 7;
                                        }
                                    }
                                    else if (Convert.ToSingle(clsmain.orientation) == 360 || Convert.ToSingle(clsmain.orientation) == 0)
                                    {
                                        // At 0 or 360 degrees lines step down by fontsize.
                                        on = 0;
                                        // The offsets start at 0, and every line steps down by
                                        // fontsize.
                                        or = 0;
                                        if (!string.IsNullOrWhiteSpace(clsmain.textAlign))
                                        {
                                            if (Convert.ToInt16(clsmain.textAlign) == 3)
                                            {
                                                // textAlign 3 centers each line across the page
                                                // width.
                                                foreach (string pdfline in delimitedText)
                                                {
                                                    if (!string.IsNullOrWhiteSpace(pdfline))
                                                    {
                                                        // Each line is centered on the page width and
                                                        // ignores posX.
                                                        cb.ShowTextAligned(Element.ALIGN_CENTER, pdfline, m_width / 2, posY - or, 0);
                                                    }
                                                    on = on + 0;
                                                    // For example, fontsize "12" puts lines at posY,
                                                    // posY - 12 and posY - 24.
                                                    or = or + Convert.ToInt32(clsmain.fontsize);
                                                }
                                            }
                                            else if (!string.IsNullOrWhiteSpace(clsmain.LabelAlign) && Convert.ToInt16(clsmain.LabelAlign) == 1)
                                            {
                                                System.Windows.Forms.Form frm = new System.Windows.Forms.Form();
                                                System.Drawing.Graphics graphics = frm.CreateGraphics();
                                                System.Drawing.Font font = new System.Drawing.Font("Arial", fontSize, System.Drawing.FontStyle.Bold);
                                                System.Drawing.Size s = graphics.MeasureString(sres.ToString(), font).ToSize();
                                                font.Dispose();
                                                graphics.Dispose();
                                                frm.Dispose();
                                                // The halved width is truncated to a whole number
                                                // before it is used.
                                                float testd = s.Width / 2;
                                                // This is the left edge that centers the sample on
                                                // the page. For example, page width 384 and sample
                                                // width 100 give 142.
                                                float testd1 = m_width / 2 - testd;
                                                // All lines share the left edge testd1.
                                                foreach (string pdfline in delimitedText)
                                                {
                                                    if (!string.IsNullOrWhiteSpace(pdfline))
                                                    {
                                                        cb.ShowTextAligned(Element.ALIGN_LEFT, pdfline, testd1, posY - or, 0);
                                                    }
                                                    on = on + 0;
                                                    or = or + Convert.ToInt32(clsmain.fontsize);
                                                }
                                            }
                                        }

                                        // LabelAlign 0 with textAlign 1 centers the lines on a
                                        // point right of posX.
                                        if (!string.IsNullOrWhiteSpace(clsmain.textAlign) && !string.IsNullOrWhiteSpace(clsmain.LabelAlign) && Convert.ToInt16(clsmain.LabelAlign) == 0 && Convert.ToInt16(clsmain.textAlign) == 1)
                                        {
                                            System.Windows.Forms.Form frm = new System.Windows.Forms.Form();
                                            System.Drawing.Graphics graphics = frm.CreateGraphics();
                                            System.Drawing.Font font = new System.Drawing.Font("Arial", fontSize, System.Drawing.FontStyle.Bold);
                                            System.Drawing.Size s = graphics.MeasureString(sres.ToString(), font).ToSize();
                                            font.Dispose();
                                            graphics.Dispose();
                                            frm.Dispose();
                                            float testd = s.Width / 2;
                                            // Each line is centered half the sample width right of
                                            // posX, so a sample-length line starts at posX.
                                            testd = posX + testd;

                                            foreach (string pdfline in delimitedText)
                                            {
                                                if (!string.IsNullOrWhiteSpace(pdfline))
                                                {
                                                    // Center alignment at 0 degrees puts the middle of
                                                    // each line at testd.
                                                    cb.ShowTextAligned(Element.ALIGN_CENTER, pdfline, testd, posY - or, 0);
                                                }
                                                on = on + 0;
                                                or = or + Convert.ToInt32(clsmain.fontsize);
                                            }
                                        }



                                        if (string.IsNullOrWhiteSpace(clsmain.textAlign) || (Convert.ToInt16(clsmain.textAlign) != 3 && (string.IsNullOrWhiteSpace(clsmain.LabelAlign) || Convert.ToInt16(clsmain.LabelAlign) != 1) && Convert.ToInt16(clsmain.textAlign) != 1))
                                        {
                                            // This block draws at posX with the mapped alignment,
                                            // stepping down by fontsize.
                                            foreach (string pdfline in delimitedText)
                                            {
                                                if (!string.IsNullOrWhiteSpace(pdfline))
                                                {
                                                    cb.ShowTextAligned(
                                                       !string.IsNullOrWhiteSpace(clsmain.textAlign) ?
                                                       (Convert.ToInt16(clsmain.textAlign) == 3 ? Element.ALIGN_LEFT : Convert.ToInt16(clsmain.textAlign))
                                                       : Element.ALIGN_LEFT
                                                     , pdfline
                                                     , posX + on
                                                     , posY - or
                                                    , clsmain.orientation != "" ? Convert.ToSingle(clsmain.orientation) : 0);
                                                }
                                                on = on + 0;
                                                or = or + Convert.ToInt32(clsmain.fontsize);
                                            }
                                        }
                                    }
                                }
                                else if ((istruefordesc) && (istrue != false && val != null && val.ToString().Contains("\n")))
                                {
                                    // Description fields with line breaks enabled and at least one
                                    // line feed keep their own breaks; this path is reached only
                                    // when wordwrap is 0 or less. LineBreakByChar splits at "\n",
                                    // and its result is split again on "\r\n".
                                    string cc = LineBreakByChar(Convert.ToString(val), "\n", fontSize);
                                    // The split on "\r\n" gives the lines that LineBreakByChar
                                    // returned.
                                    string[] delimitedText = cc.Split(new[] { "\r\n" }, StringSplitOptions.None);

                                    // Here orientation is parsed with Convert.ToSingle, and a
                                    // blank value throws and ends the render.
                                    if (Convert.ToSingle(clsmain.orientation) == 30)
                                    {
                                        on = 0;
                                        or = 0;

                                        // With LabelAlign 1 and textAlign 3, the block is shifted
                                        // by a measure of its longest line. On equal lengths the
                                        // later line is taken, because OrderBy keeps input order.
                                        if (!string.IsNullOrWhiteSpace(clsmain.textAlign) && !string.IsNullOrWhiteSpace(clsmain.LabelAlign) && Convert.ToInt16(clsmain.LabelAlign) == 1 && Convert.ToInt16(clsmain.textAlign) == 3 && delimitedText.Length != 0)
                                        {
                                            // The lambda's index li is the line's position, so the
                                            // longest line's position is kept after sorting by
                                            // length.
                                            var index = (delimitedText.Select((x, li) => new { Length = x.Length, Index = li })).OrderBy(x => x.Length).Last().Index;
                                            // frmgetsize is shown and hidden before valH is read,
                                            // and valH must parse as a 16-bit whole number.
                                            frmgetsize frmgetsize = new frmgetsize(delimitedText[index].ToString(), clsmain.fontsize);
                                            // The form is shown and then hidden before valH is
                                            // read, which lets it measure the line.
                                            frmgetsize.Show();
                                            frmgetsize.Hide();
                                            // posX moves right by valH / 3.5, so valH 70 gives 20.
                                            // posX is not reset between records, so each further
                                            // record shifts it again.
                                            posX = posX + (Convert.ToInt16(frmgetsize.valH) / 3.5f);
                                            // The form is closed after each measurement, so a new
                                            // one is created for every record.
                                            frmgetsize.Close();
                                        }

                                        // Blank lines are not drawn, but the offsets below still
                                        // move.
                                        foreach (var data in delimitedText)
                                        {
                                            if (!string.IsNullOrWhiteSpace(data))
                                            {
                                                cb.ShowTextAligned(
                                                       !string.IsNullOrWhiteSpace(clsmain.textAlign) ?
                                                       (Convert.ToInt16(clsmain.textAlign) == 3 ? Element.ALIGN_LEFT : Convert.ToInt16(clsmain.textAlign))
                                                       : Element.ALIGN_LEFT
                                                     , data
                                                     , posX + on
                                                     , posY - or
                                                    , clsmain.orientation != "" ? Convert.ToSingle(clsmain.orientation) : 0);
                                            }
                                            on = on + 5;
                                            or = or + 8;

                                        }
                                    }
                                    else if (Convert.ToSingle(clsmain.orientation) == 60)
                                    {
                                        // The offsets start at 0 for every record.
                                        on = 0;
                                        or = 0;

                                        // The same longest-line shift applies at 60 degrees.
                                        if (!string.IsNullOrWhiteSpace(clsmain.textAlign) && !string.IsNullOrWhiteSpace(clsmain.LabelAlign) && Convert.ToInt16(clsmain.LabelAlign) == 1 && Convert.ToInt16(clsmain.textAlign) == 3 && delimitedText.Length != 0)
                                        {
                                            // On equal lengths the later line is chosen, as at 30
                                            // degrees.
                                            var index = (delimitedText.Select((x, li) => new { Length = x.Length, Index = li })).OrderBy(x => x.Length).Last().Index;
                                            frmgetsize frmgetsize = new frmgetsize(delimitedText[index].ToString(), clsmain.fontsize);
                                            frmgetsize.Show();
                                            frmgetsize.Hide();
                                            posX = posX + (Convert.ToInt16(frmgetsize.valH) / 3.5f);
                                            frmgetsize.Close();
                                        }

                                        // The lines step 8 right and 6 down for each line.
                                        foreach (var data in delimitedText)
                                        {
                                            if (!string.IsNullOrWhiteSpace(data))
                                            {
                                                cb.ShowTextAligned(
                                                       !string.IsNullOrWhiteSpace(clsmain.textAlign) ?
                                                       (Convert.ToInt16(clsmain.textAlign) == 3 ? Element.ALIGN_LEFT : Convert.ToInt16(clsmain.textAlign))
                                                       : Element.ALIGN_LEFT
                                                     , data
                                                     , posX + on
                                                     , posY - or
                                                    , clsmain.orientation != "" ? Convert.ToSingle(clsmain.orientation) : 0);
                                            }
                                            on = on + 8;
                                            or = or + 6;

                                        }
                                    }
                                    else if (Convert.ToSingle(clsmain.orientation) == 90)
                                    {
                                        // At 90 degrees lines step right by fontsize, starting one
                                        // fontsize from posX.
                                        on = Convert.ToInt16(clsmain.fontsize);
                                        // on starts at fontsize, which must parse as a whole
                                        // number.
                                        or = 0;
                                        if (!string.IsNullOrWhiteSpace(clsmain.textAlign) && Convert.ToInt16(clsmain.textAlign) == 3)
                                        {
                                            // With textAlign 3 the whole text is measured, and
                                            // posY moves up by a quarter of valH, so valH 80 gives
                                            // 20. With LabelAlign 1 as well, the longest line then
                                            // adds a second shift.
                                            frmgetsize frmgetsize = new frmgetsize(cc, clsmain.fontsize);
                                            // The whole text, with its line breaks, is measured
                                            // here, not a single line.
                                            frmgetsize.Show();
                                            frmgetsize.Hide();
                                            string valheight = frmgetsize.valH;
                                            // The division is by 4f, so it keeps fractions; valH
                                            // 82 gives 20.5.
                                            posY = posY + Convert.ToInt16(valheight) / 4f;
                                            frmgetsize.Close();
                                            or = 0;
                                        }

                                        // This second shift adds to the first, so posY moves up
                                        // twice when LabelAlign is also 1.
                                        if (!string.IsNullOrWhiteSpace(clsmain.textAlign) && !string.IsNullOrWhiteSpace(clsmain.LabelAlign) && Convert.ToInt16(clsmain.LabelAlign) == 1 && Convert.ToInt16(clsmain.textAlign) == 3 && delimitedText.Length != 0)
                                        {
                                            var index = (delimitedText.Select((x, li) => new { Length = x.Length, Index = li })).OrderBy(x => x.Length).Last().Index;
                                            frmgetsize frmgetsize = new frmgetsize(delimitedText[index].ToString(), clsmain.fontsize);
                                            frmgetsize.Show();
                                            frmgetsize.Hide();
                                            string valheight = frmgetsize.valH;
                                            frmgetsize.Close();
                                            // For example, a longest-line valH of 60 adds another
                                            // 15 to posY.
                                            posY = posY + Convert.ToInt16(valheight) / 4f;
                                        }
                                        // Each line is drawn at posX + on, stepping right by
                                        // fontsize.
                                        foreach (var data in delimitedText)
                                        {
                                            if (!string.IsNullOrWhiteSpace(data))
                                            {
                                                cb.ShowTextAligned(
                                                       !string.IsNullOrWhiteSpace(clsmain.textAlign) ?
                                                       (Convert.ToInt16(clsmain.textAlign) == 3 ? Element.ALIGN_LEFT : Convert.ToInt16(clsmain.textAlign))
                                                       : Element.ALIGN_LEFT
                                                     , data
                                                     , posX + on
                                                     , posY - or
                                                    , clsmain.orientation != "" ? Convert.ToSingle(clsmain.orientation) : 0);
                                            }
                                            on = on + Convert.ToInt32(clsmain.fontsize);
                                            or = or + 0;
                                        }
                                    }
                                    else if (Convert.ToSingle(clsmain.orientation) == 180)
                                    {
                                        // At 180 degrees lines step down by fontsize, starting 2
                                        // units left of posX.
                                        on = -2;
                                        // The offsets start at -2 and 0 for every record.
                                        or = 0;
                                        if (!string.IsNullOrWhiteSpace(clsmain.textAlign) && Convert.ToInt16(clsmain.textAlign) == 3)
                                        {
                                            // With textAlign 3, posX moves left by a quarter of
                                            // valH measured on the whole text.
                                            frmgetsize frmgetsize = new frmgetsize(cc, clsmain.fontsize);
                                            // The whole text is measured here, and valH sets the
                                            // leftward shift.
                                            frmgetsize.Show();
                                            frmgetsize.Hide();
                                            string valwidth = frmgetsize.valW;
                                            posX = posX - Convert.ToInt16(frmgetsize.valH) / 4f;
                                            frmgetsize.Close();
                                            or = 0;
                                        }
                                        // Once reversed, the original last line is drawn at posY
                                        // and earlier lines step downward.
                                        Array.Reverse(delimitedText);
                                        // The longest line is taken from the reversed list, so on
                                        // equal lengths the earlier line of the original text is
                                        // chosen.
                                        if (!string.IsNullOrWhiteSpace(clsmain.textAlign) && !string.IsNullOrWhiteSpace(clsmain.LabelAlign) && Convert.ToInt16(clsmain.LabelAlign) == 1 && Convert.ToInt16(clsmain.textAlign) == 3 && delimitedText.Length != 0)
                                        {
                                            var index = (delimitedText.Select((x, li) => new { Length = x.Length, Index = li })).OrderBy(x => x.Length).Last().Index;
                                            frmgetsize frmgetsize = new frmgetsize(delimitedText[index].ToString(), clsmain.fontsize);
                                            frmgetsize.Show();
                                            frmgetsize.Hide();
                                            // With LabelAlign 1 and textAlign 3, the longest line
                                            // adds a second leftward shift.
                                            posX = posX - Convert.ToInt16(frmgetsize.valH) / 4f;
                                            frmgetsize.Close();
                                        }

                                        // For example, fontsize "11" puts lines at posY, posY - 11
                                        // and posY - 22.
                                        foreach (var data in delimitedText)
                                        {
                                            if (!string.IsNullOrWhiteSpace(data))
                                            {
                                                cb.ShowTextAligned(
                                                       !string.IsNullOrWhiteSpace(clsmain.textAlign) ?
                                                       (Convert.ToInt16(clsmain.textAlign) == 3 ? Element.ALIGN_LEFT : Convert.ToInt16(clsmain.textAlign))
                                                       : Element.ALIGN_LEFT
                                                     , data
                                                     , posX + on
                                                     , posY - or
                                                    , clsmain.orientation != "" ? Convert.ToSingle(clsmain.orientation) : 0);
                                            }
                                            on = on + 0;
                                            or = or + Convert.ToInt32(clsmain.fontsize);

                                        }
                                    }
                                    else if (Convert.ToSingle(clsmain.orientation) == 270)
                                    {
                                        // At 270 degrees lines start 18 units left of posX and
                                        // step further left by fontsize.
                                        on = 18;
                                        // or starts at 0 and becomes 5 when textAlign is 3.
                                        or = 0;

                                        // With textAlign 3, posY moves down by a quarter of valH
                                        // and the first line drops another 5 units.
                                        if (!string.IsNullOrWhiteSpace(clsmain.textAlign) && Convert.ToInt16(clsmain.textAlign) == 3)
                                        {
                                            // on is set to 18 again here, the same value as just
                                            // above.
                                            on = 18;

                                            frmgetsize frmgetsize = new frmgetsize(cc, clsmain.fontsize);
                                            frmgetsize.Show();
                                            frmgetsize.Hide();
                                            string valheight = frmgetsize.valH;
                                            posY = posY - Convert.ToInt16(valheight) / 4f;
                                            frmgetsize.Close();
                                            // For example, the first line is drawn at posY - 5
                                            // after the quarter-valH shift.
                                            or = 5;
                                        }

                                        // The longest-line shift moves posY down again when
                                        // LabelAlign is also 1.
                                        if (!string.IsNullOrWhiteSpace(clsmain.textAlign) && !string.IsNullOrWhiteSpace(clsmain.LabelAlign) && Convert.ToInt16(clsmain.LabelAlign) == 1 && Convert.ToInt16(clsmain.textAlign) == 3 && delimitedText.Length != 0)
                                        {
                                            var index = (delimitedText.Select((x, li) => new { Length = x.Length, Index = li })).OrderBy(x => x.Length).Last().Index;
                                            frmgetsize frmgetsize = new frmgetsize(delimitedText[index].ToString(), clsmain.fontsize);
                                            frmgetsize.Show();
                                            frmgetsize.Hide();
                                            string valheight = frmgetsize.valH;
                                            frmgetsize.Close();
                                            posY = posY - Convert.ToInt16(valheight) / 4f;
                                        }

                                        // Lines step left by fontsize from posX - 18.
                                        foreach (var data in delimitedText)
                                        {
                                            if (!string.IsNullOrWhiteSpace(data))
                                            {
                                                cb.ShowTextAligned(
                                                       !string.IsNullOrWhiteSpace(clsmain.textAlign) ?
                                                       (Convert.ToInt16(clsmain.textAlign) == 3 ? Element.ALIGN_LEFT : Convert.ToInt16(clsmain.textAlign))
                                                       : Element.ALIGN_LEFT
                                                     , data
                                                     , posX - on
                                                     , posY - or
                                                    , clsmain.orientation != "" ? Convert.ToSingle(clsmain.orientation) : 0);
                                            }

                                            on = on + Convert.ToInt32(clsmain.fontsize);
                                            or = or + 0;
                                        }
                                    }
                                    else if (Convert.ToSingle(clsmain.orientation) == 45)
                                    {
                                        // At 45 degrees lines step 7 right and 7 down, after any
                                        // longest-line shift.
                                        on = 0;
                                        // The offsets start at 0 for every record.
                                        or = 0;
                                        if (!string.IsNullOrWhiteSpace(clsmain.textAlign) && !string.IsNullOrWhiteSpace(clsmain.LabelAlign) && Convert.ToInt16(clsmain.LabelAlign) == 1 && Convert.ToInt16(clsmain.textAlign) == 3 && delimitedText.Length != 0)
                                        {
                                            var index = (delimitedText.Select((x, li) => new { Length = x.Length, Index = li })).OrderBy(x => x.Length).Last().Index;
                                            frmgetsize frmgetsize = new frmgetsize(delimitedText[index].ToString(), clsmain.fontsize);
                                            frmgetsize.Show();
                                            frmgetsize.Hide();
                                            // For example, valH 35 moves posX right by 10.
                                            posX = posX + (Convert.ToInt16(frmgetsize.valH) / 3.5f);
                                            frmgetsize.Close();
                                        }



                                        // Lines step 7 right and 7 down.
                                        foreach (var data in delimitedText)
                                        {
                                            if (!string.IsNullOrWhiteSpace(data))
                                            {
                                                cb.ShowTextAligned(
                                                       !string.IsNullOrWhiteSpace(clsmain.textAlign) ?
                                                       (Convert.ToInt16(clsmain.textAlign) == 3 ? Element.ALIGN_LEFT : Convert.ToInt16(clsmain.textAlign))
                                                       : Element.ALIGN_LEFT
                                                     , data
                                                     , posX + on
                                                     , posY - or
                                                    , clsmain.orientation != "" ? Convert.ToSingle(clsmain.orientation) : 0);
                                            }
                                            on = on + 7;
                                            or = or + 7;

                                        }
                                    }
                                    else if (Convert.ToSingle(clsmain.orientation) == 360 || Convert.ToSingle(clsmain.orientation) == 0)
                                    {
                                        // At 0 or 360 degrees lines step down by fontsize.
                                        on = 0;
                                        // The offsets start at 0, and lines step down by fontsize.
                                        or = 0;

                                        // With textAlign 3, posX moves right by valH / 3.5
                                        // measured on the whole text, and lines start 3 units
                                        // above posY.
                                        if (!string.IsNullOrWhiteSpace(clsmain.textAlign) && Convert.ToInt16(clsmain.textAlign) == 3)
                                        {
                                            // The whole text is measured here; the result read is
                                            // valH.
                                            frmgetsize frmgetsize = new frmgetsize(cc, clsmain.fontsize);
                                            frmgetsize.Show();
                                            frmgetsize.Hide();
                                            string valwidth = frmgetsize.valW;
                                            posX = posX + Convert.ToInt16(frmgetsize.valH) / 3.5f;
                                            frmgetsize.Close();
                                            // or = -3 means the first line is drawn at posY + 3.
                                            or = -3;
                                        }

                                        // With LabelAlign 1 as well, the longest line adds a
                                        // second rightward shift.
                                        if (!string.IsNullOrWhiteSpace(clsmain.textAlign) && !string.IsNullOrWhiteSpace(clsmain.LabelAlign) && Convert.ToInt16(clsmain.LabelAlign) == 1 && Convert.ToInt16(clsmain.textAlign) == 3 && delimitedText.Length != 0)
                                        {
                                            var index = (delimitedText.Select((x, li) => new { Length = x.Length, Index = li })).OrderBy(x => x.Length).Last().Index;
                                            frmgetsize frmgetsize = new frmgetsize(delimitedText[index].ToString(), clsmain.fontsize);
                                            frmgetsize.Show();
                                            frmgetsize.Hide();
                                            // For example, a longest-line valH of 49 adds another
                                            // 14 to posX.
                                            posX = posX + (Convert.ToInt16(frmgetsize.valH) / 3.5f);
                                            frmgetsize.Close();
                                        }

                                        // For example, fontsize "10" with textAlign 3 puts lines
                                        // at posY + 3, posY - 7 and posY - 17.
                                        foreach (var data in delimitedText)
                                        {
                                            if (!string.IsNullOrWhiteSpace(data))
                                            {
                                                cb.ShowTextAligned(
                                                       !string.IsNullOrWhiteSpace(clsmain.textAlign) ?
                                                       (Convert.ToInt16(clsmain.textAlign) == 3 ? Element.ALIGN_LEFT : Convert.ToInt16(clsmain.textAlign))
                                                       : Element.ALIGN_LEFT
                                                     , data
                                                     , posX + on
                                                     , posY - or
                                                    , clsmain.orientation != "" ? Convert.ToSingle(clsmain.orientation) : 0);
                                            }
                                            on = on + 0;
                                            or = or + Convert.ToInt32(clsmain.fontsize);

                                        }
                                    }

                                }
                                else if (!string.IsNullOrWhiteSpace(clsmain.orientation) && Convert.ToInt32(clsmain.orientation) > 0 && val != null)
                                {
                                    // The value and the testdata sample are wrapped the same way,
                                    // and centering uses the sample's width.
                                    string cc = WordWrap(val.ToString(), Convert.ToInt32(clsmain.wordwrap), fontSize);
                                    // Reaching this path needs orientation to parse as a whole
                                    // number above 0, so "90.5" throws in the test above and ends
                                    // the render, and "0" goes to the single-line branch.
                                    string sres = string.Empty;
                                    sres = WordWrap(clsmain.testdata.ToString(), Convert.ToInt32(clsmain.wordwrap), fontSize);
                                    // The wrapped lines are split on "\r\n" and drawn one per step
                                    // of the offsets below.
                                    string[] delimitedText = cc.Split(new[] { "\r\n" }, StringSplitOptions.None);
                                    // At 30 degrees lines step 5 right and 8 down.
                                    if (Convert.ToSingle(clsmain.orientation) == 30)
                                    {
                                        // The offsets start at 0, so the first line is drawn at
                                        // posX, posY.
                                        on = 0;
                                        or = 0;
                                        foreach (var strres in delimitedText)
                                        {
                                            if (!string.IsNullOrWhiteSpace(strres))
                                            {
                                                cb.ShowTextAligned(
                                                       !string.IsNullOrWhiteSpace(clsmain.textAlign) ?
                                                       (Convert.ToInt16(clsmain.textAlign) == 3 ? Element.ALIGN_LEFT : Convert.ToInt16(clsmain.textAlign))
                                                       : Element.ALIGN_LEFT
                                                     , strres
                                                     , posX + on
                                                     , posY - or
                                                    , clsmain.orientation != "" ? Convert.ToSingle(clsmain.orientation) : 0);
                                            }

                                            on = on + 5;
                                            or = or + 8;
                                        }
                                    }
                                    else if (Convert.ToSingle(clsmain.orientation) == 60)
                                    {
                                        // The offsets start at 0 here too.
                                        on = 0;
                                        or = 0;
                                        foreach (var strres in delimitedText)
                                        {
                                            if (!string.IsNullOrWhiteSpace(strres))
                                            {
                                                cb.ShowTextAligned(
                                                       !string.IsNullOrWhiteSpace(clsmain.textAlign) ?
                                                       (Convert.ToInt16(clsmain.textAlign) == 3 ? Element.ALIGN_LEFT : Convert.ToInt16(clsmain.textAlign))
                                                       : Element.ALIGN_LEFT
                                                     , strres
                                                     , posX + on
                                                     , posY - or
                                                    , clsmain.orientation != "" ? Convert.ToSingle(clsmain.orientation) : 0);
                                            }

                                            on = on + 8;
                                            or = or + 6;
                                        }
                                    }
                                    else if (Convert.ToSingle(clsmain.orientation) == 90)
                                    {
                                        // At 90 degrees lines step right by fontsize, starting one
                                        // fontsize from posX.
                                        on = Convert.ToInt16(clsmain.fontsize);
                                        // or stays 0 in the 90 degree blocks.
                                        or = 0;
                                        if (!string.IsNullOrWhiteSpace(clsmain.textAlign))
                                        {
                                            if (Convert.ToInt16(clsmain.textAlign) == 3)
                                            {
                                                foreach (string builder in delimitedText)
                                                {
                                                    if (!string.IsNullOrWhiteSpace(builder))
                                                    {
                                                        // For example, a 288-high page centers the lines on
                                                        // y = 144.
                                                        cb.ShowTextAligned(Element.ALIGN_CENTER, builder, posX + on, m_height / 2, 90);
                                                    }
                                                    on = on + Convert.ToInt32(clsmain.fontsize);
                                                }
                                            }
                                            else if (!string.IsNullOrWhiteSpace(clsmain.LabelAlign) && Convert.ToInt16(clsmain.LabelAlign) == 1)
                                            {
                                                System.Windows.Forms.Form frm = new System.Windows.Forms.Form();
                                                System.Drawing.Graphics graphics = frm.CreateGraphics();
                                                System.Drawing.Font font = new System.Drawing.Font("Arial", fontSize, System.Drawing.FontStyle.Bold);
                                                System.Drawing.Size s = graphics.MeasureString(sres.ToString(), font).ToSize();
                                                font.Dispose();
                                                graphics.Dispose();
                                                frm.Dispose();
                                                // The halved width is truncated to a whole number.
                                                float testd = s.Width / 2;
                                                // The text starts half the sample width below the
                                                // page's vertical center.
                                                testd = m_height / 2 - testd;

                                                foreach (var builder in delimitedText)
                                                {
                                                    if (!string.IsNullOrWhiteSpace(builder))
                                                    {
                                                        // Left alignment at 90 degrees makes each line start
                                                        // at testd and run upward.
                                                        cb.ShowTextAligned(Element.ALIGN_LEFT, builder, posX + on, testd, 90);
                                                    }
                                                    on = on + Convert.ToInt32(clsmain.fontsize);
                                                    @or = @or + 0;
                                                }
                                            }
                                        }


                                        // The same sample-length rule applies as in the word-wrap
                                        // path: a line as long as the sample starts at posY.
                                        if (!string.IsNullOrWhiteSpace(clsmain.textAlign) && !string.IsNullOrWhiteSpace(clsmain.LabelAlign) && Convert.ToInt16(clsmain.LabelAlign) == 0 && Convert.ToInt16(clsmain.textAlign) == 1)
                                        {
                                            // The sample is measured in Arial Bold at fontSize.
                                            System.Windows.Forms.Form frm = new System.Windows.Forms.Form();
                                            System.Drawing.Graphics graphics = frm.CreateGraphics();
                                            System.Drawing.Font font = new System.Drawing.Font("Arial", fontSize, System.Drawing.FontStyle.Bold);
                                            System.Drawing.Size s = graphics.MeasureString(sres.ToString(), font).ToSize();
                                            font.Dispose();
                                            graphics.Dispose();
                                            frm.Dispose();
                                            float testd = s.Width / 2;
                                            // For example, posY 50 and a sample 60 wide give y =
                                            // 80.
                                            testd = posY + testd;
                                            foreach (var builder in delimitedText)
                                            {
                                                if (!string.IsNullOrWhiteSpace(builder))
                                                {
                                                    cb.ShowTextAligned(Element.ALIGN_CENTER, builder, posX + on, testd, 90);
                                                }
                                                on = on + Convert.ToInt32(clsmain.fontsize);
                                                @or = @or + 0;
                                            }
                                        }


                                        // As in the word-wrap path, exactly one of the three
                                        // drawing blocks runs.
                                        if (string.IsNullOrWhiteSpace(clsmain.textAlign) || (Convert.ToInt16(clsmain.textAlign) != 3 && (string.IsNullOrWhiteSpace(clsmain.LabelAlign) || Convert.ToInt16(clsmain.LabelAlign) != 1) && Convert.ToInt16(clsmain.textAlign) != 1))
                                        {
                                            // This block draws at posX + on and posY with the
                                            // mapped alignment.
                                            foreach (var builder in delimitedText)
                                            {
                                                if (!string.IsNullOrWhiteSpace(builder))
                                                {
                                                    cb.ShowTextAligned(
                                                       !string.IsNullOrWhiteSpace(clsmain.textAlign) ?
                                                       (Convert.ToInt16(clsmain.textAlign) == 3 ? Element.ALIGN_LEFT : Convert.ToInt16(clsmain.textAlign))
                                                       : Element.ALIGN_LEFT
                                                     , builder
                                                     , posX + on
                                                     , posY + or
                                                    , clsmain.orientation != "" ? Convert.ToSingle(clsmain.orientation) : 0);
                                                }
                                                on = on + Convert.ToInt32(clsmain.fontsize);
                                                or = or + 0;
                                            }
                                        }
                                    }
                                    else if (Convert.ToSingle(clsmain.orientation) == 180)
                                    {
                                        // At 180 degrees lines step down by fontsize, starting 2
                                        // units left of posX.
                                        on = -2;
                                        // The offsets start at -2 and 0.
                                        or = 0;
                                        if (!string.IsNullOrWhiteSpace(clsmain.textAlign))
                                        {
                                            if (Convert.ToInt16(clsmain.textAlign) == 3)
                                            {
                                                foreach (string pdfline in delimitedText)
                                                {
                                                    if (!string.IsNullOrWhiteSpace(pdfline))
                                                    {
                                                        // For example, a 384-wide page centers each line on
                                                        // x = 192.
                                                        cb.ShowTextAligned(Element.ALIGN_CENTER, pdfline, m_width / 2, posY - or, 180);
                                                    }
                                                    on = on + 0;
                                                    or = or + Convert.ToInt32(clsmain.fontsize);
                                                }
                                            }
                                            else if (!string.IsNullOrWhiteSpace(clsmain.LabelAlign) && Convert.ToInt16(clsmain.LabelAlign) == 1)
                                            {
                                                System.Windows.Forms.Form frm = new System.Windows.Forms.Form();
                                                System.Drawing.Graphics graphics = frm.CreateGraphics();
                                                System.Drawing.Font font = new System.Drawing.Font("Arial", fontSize, System.Drawing.FontStyle.Bold);
                                                System.Drawing.Size s = graphics.MeasureString(sres.ToString(), font).ToSize();
                                                font.Dispose();
                                                graphics.Dispose();
                                                frm.Dispose();
                                                float testd = s.Width / 2;
                                                // The start point is to the right of the page center
                                                // by half the sample width.
                                                testd = m_width / 2 + testd;
                                                // Every line starts at the same testd, running
                                                // leftward.
                                                foreach (var pdfline in delimitedText)
                                                {
                                                    if (!string.IsNullOrWhiteSpace(pdfline))
                                                    {
                                                        cb.ShowTextAligned(Element.ALIGN_LEFT, pdfline, testd, posY - or, 180);
                                                    }
                                                    on = on + 0;
                                                    or = or + Convert.ToInt32(clsmain.fontsize);
                                                }
                                            }
                                        }

                                        // Only the two blocks below draw in reversed order.
                                        Array.Reverse(delimitedText);
                                        // After the reversal, this block and the next draw the
                                        // original last line first.
                                        if (!string.IsNullOrWhiteSpace(clsmain.textAlign) && !string.IsNullOrWhiteSpace(clsmain.LabelAlign) && Convert.ToInt16(clsmain.LabelAlign) == 0 && Convert.ToInt16(clsmain.textAlign) == 1)
                                        {
                                            System.Windows.Forms.Form frm = new System.Windows.Forms.Form();
                                            System.Drawing.Graphics graphics = frm.CreateGraphics();
                                            System.Drawing.Font font = new System.Drawing.Font("Arial", fontSize, System.Drawing.FontStyle.Bold);
                                            System.Drawing.Size s = graphics.MeasureString(sres.ToString(), font).ToSize();
                                            font.Dispose();
                                            graphics.Dispose();
                                            frm.Dispose();
                                            float testd = s.Width / 2;
                                            // For example, posX 200 and a sample 100 wide give x =
                                            // 150.
                                            testd = posX - testd;
                                            foreach (var pdfline in delimitedText)
                                            {
                                                if (!string.IsNullOrWhiteSpace(pdfline))
                                                {
                                                    cb.ShowTextAligned(Element.ALIGN_CENTER, pdfline, testd, posY - or, 180);
                                                }
                                                on = on + 0;
                                                or = or + Convert.ToInt32(clsmain.fontsize);
                                            }
                                        }



                                        if (string.IsNullOrWhiteSpace(clsmain.textAlign) || (Convert.ToInt16(clsmain.textAlign) != 3 && (string.IsNullOrWhiteSpace(clsmain.LabelAlign) || Convert.ToInt16(clsmain.LabelAlign) != 1) && Convert.ToInt16(clsmain.textAlign) != 1))
                                        {
                                            // Lines step down by fontsize.
                                            foreach (var pdfline in delimitedText)
                                            {
                                                if (!string.IsNullOrWhiteSpace(pdfline))
                                                {
                                                    cb.ShowTextAligned(
                                                       !string.IsNullOrWhiteSpace(clsmain.textAlign) ?
                                                       (Convert.ToInt16(clsmain.textAlign) == 3 ? Element.ALIGN_LEFT : Convert.ToInt16(clsmain.textAlign))
                                                       : Element.ALIGN_LEFT
                                                     , pdfline
                                                     , posX + on
                                                     , posY - or
                                                    , clsmain.orientation != "" ? Convert.ToSingle(clsmain.orientation) : 0);
                                                }
                                                on = on + 0;
                                                or = or + Convert.ToInt32(clsmain.fontsize);
                                            }
                                        }
                                    }
                                    else if (Convert.ToSingle(clsmain.orientation) == 270)
                                    {
                                        // At 270 degrees lines start 18 units left of posX and
                                        // step further left by fontsize.
                                        on = 18;
                                        // on starts at 18.
                                        or = 0;
                                        if (!string.IsNullOrWhiteSpace(clsmain.textAlign))
                                        {
                                            if (Convert.ToInt16(clsmain.textAlign) == 3)
                                            {
                                                foreach (var builder in delimitedText)
                                                {
                                                    if (!string.IsNullOrWhiteSpace(builder))
                                                    {
                                                        // Each line is centered on the page height, stepping
                                                        // left by fontsize.
                                                        cb.ShowTextAligned(Element.ALIGN_CENTER, builder, posX - on, m_height / 2, 270);
                                                    }
                                                    on = on + Convert.ToInt32(clsmain.fontsize);
                                                    @or = @or + 0;
                                                }
                                            }
                                            else if (!string.IsNullOrWhiteSpace(clsmain.LabelAlign) && Convert.ToInt16(clsmain.LabelAlign) == 1)
                                            {
                                                System.Windows.Forms.Form frm = new System.Windows.Forms.Form();
                                                System.Drawing.Graphics graphics = frm.CreateGraphics();
                                                System.Drawing.Font font = new System.Drawing.Font("Arial", fontSize, System.Drawing.FontStyle.Bold);
                                                System.Drawing.Size s = graphics.MeasureString(sres.ToString(), font).ToSize();
                                                font.Dispose();
                                                graphics.Dispose();
                                                frm.Dispose();
                                                // The halved width is truncated to a whole number.
                                                float testd = s.Width / 2;
                                                // The start is half the sample width above the
                                                // page's vertical center.
                                                testd = m_height / 2 + testd;

                                                foreach (var builder in delimitedText)
                                                {
                                                    if (!string.IsNullOrWhiteSpace(builder))
                                                    {
                                                        cb.ShowTextAligned(Element.ALIGN_LEFT, builder, posX - on, testd, 270);
                                                    }
                                                    on = on + Convert.ToInt32(clsmain.fontsize);
                                                    @or = @or + 0;
                                                }
                                            }
                                        }
                                        // LabelAlign 0 with textAlign 1 centers the lines on a
                                        // point below posY.
                                        if (!string.IsNullOrWhiteSpace(clsmain.textAlign) && !string.IsNullOrWhiteSpace(clsmain.LabelAlign) && Convert.ToInt16(clsmain.LabelAlign) == 0 && Convert.ToInt16(clsmain.textAlign) == 1)
                                        {
                                            System.Windows.Forms.Form frm = new System.Windows.Forms.Form();
                                            System.Drawing.Graphics graphics = frm.CreateGraphics();
                                            System.Drawing.Font font = new System.Drawing.Font("Arial", fontSize, System.Drawing.FontStyle.Bold);
                                            System.Drawing.Size s = graphics.MeasureString(sres.ToString(), font).ToSize();
                                            font.Dispose();
                                            graphics.Dispose();
                                            frm.Dispose();
                                            float testd = s.Width / 2;
                                            // For example, posY 150 and a sample 80 wide give y =
                                            // 110.
                                            testd = posY - testd;

                                            foreach (var builder in delimitedText)
                                            {
                                                if (!string.IsNullOrWhiteSpace(builder))
                                                {
                                                    cb.ShowTextAligned(Element.ALIGN_CENTER, builder, posX - on, testd, 270);
                                                }
                                                on = on + Convert.ToInt32(clsmain.fontsize);
                                                @or = @or + 0;
                                            }
                                        }



                                        if (string.IsNullOrWhiteSpace(clsmain.textAlign) || (Convert.ToInt16(clsmain.textAlign) != 3 && (string.IsNullOrWhiteSpace(clsmain.LabelAlign) || Convert.ToInt16(clsmain.LabelAlign) != 1) && Convert.ToInt16(clsmain.textAlign) != 1))
                                        {
                                            // Lines are drawn at posX - on and step left by
                                            // fontsize.
                                            foreach (string pdfline in delimitedText)
                                            {
                                                if (!string.IsNullOrWhiteSpace(pdfline))
                                                {
                                                    cb.ShowTextAligned(
                                                       !string.IsNullOrWhiteSpace(clsmain.textAlign) ?
                                                       (Convert.ToInt16(clsmain.textAlign) == 3 ? Element.ALIGN_LEFT : Convert.ToInt16(clsmain.textAlign))
                                                       : Element.ALIGN_LEFT
                                                     , pdfline
                                                     , posX - on
                                                     , posY - or
                                                    , clsmain.orientation != "" ? Convert.ToSingle(clsmain.orientation) : 0);
                                                }
                                                on = on + Convert.ToInt32(clsmain.fontsize);
                                                or = or + 0;
                                            }
                                        }
                                    }
                                    else if (Convert.ToSingle(clsmain.orientation) == 45)
                                    {
                                        // At 45 degrees lines step 7 right and 7 down.
                                        on = 0;
                                        // The offsets start at 0.
                                        or = 0;
                                        foreach (string pdfline in delimitedText)
                                        {
                                            if (!string.IsNullOrWhiteSpace(pdfline))
                                            {
                                                cb.ShowTextAligned(
                                                       !string.IsNullOrWhiteSpace(clsmain.textAlign) ?
                                                       (Convert.ToInt16(clsmain.textAlign) == 3 ? Element.ALIGN_LEFT : Convert.ToInt16(clsmain.textAlign))
                                                       : Element.ALIGN_LEFT
                                                     , pdfline
                                                     , posX + on
                                                     , posY - or
                                                    , clsmain.orientation != "" ? Convert.ToSingle(clsmain.orientation) : 0);
                                            }
                                            on = on + 7;
                                            or = or + 7;
                                        }
                                    }
                                    else if (Convert.ToSingle(clsmain.orientation) == 360 || Convert.ToSingle(clsmain.orientation) == 0)
                                    {
                                        // At 0 or 360 degrees lines step down by fontsize.
                                        on = 0;
                                        // The offsets start at 0, and lines step down by fontsize.
                                        or = 0;
                                        if (!string.IsNullOrWhiteSpace(clsmain.textAlign))
                                        {
                                            if (Convert.ToInt16(clsmain.textAlign) == 3)
                                            {
                                                foreach (string pdfline in delimitedText)
                                                {
                                                    if (!string.IsNullOrWhiteSpace(pdfline))
                                                    {
                                                        // Each line is centered on the page width.
                                                        cb.ShowTextAligned(Element.ALIGN_CENTER, pdfline, m_width / 2, posY - or, 0);
                                                    }
                                                    on = on + 0;
                                                    or = or + Convert.ToInt32(clsmain.fontsize);
                                                }
                                            }
                                            else if (!string.IsNullOrWhiteSpace(clsmain.LabelAlign) && Convert.ToInt16(clsmain.LabelAlign) == 1)
                                            {
                                                // The sample is measured to find the left edge that
                                                // centers it.
                                                System.Windows.Forms.Form frm = new System.Windows.Forms.Form();
                                                System.Drawing.Graphics graphics = frm.CreateGraphics();
                                                System.Drawing.Font font = new System.Drawing.Font("Arial", fontSize, System.Drawing.FontStyle.Bold);
                                                System.Drawing.Size s = graphics.MeasureString(sres.ToString(), font).ToSize();
                                                font.Dispose();
                                                graphics.Dispose();
                                                frm.Dispose();
                                                float testd = s.Width / 2;
                                                // This is the left edge that centers the sample on
                                                // the page width.
                                                float testd1 = m_width / 2 - testd;
                                                foreach (string pdfline in delimitedText)
                                                {
                                                    if (!string.IsNullOrWhiteSpace(pdfline))
                                                    {
                                                        // All lines start at the same left edge, testd1.
                                                        cb.ShowTextAligned(Element.ALIGN_LEFT, pdfline, testd1, posY - or, 0);
                                                    }
                                                    on = on + 0;
                                                    or = or + Convert.ToInt32(clsmain.fontsize);
                                                }
                                            }
                                        }

                                        // LabelAlign 0 with textAlign 1 centers the lines right of
                                        // posX.
                                        if (!string.IsNullOrWhiteSpace(clsmain.textAlign) && !string.IsNullOrWhiteSpace(clsmain.LabelAlign) && Convert.ToInt16(clsmain.LabelAlign) == 0 && Convert.ToInt16(clsmain.textAlign) == 1)
                                        {
                                            System.Windows.Forms.Form frm = new System.Windows.Forms.Form();
                                            System.Drawing.Graphics graphics = frm.CreateGraphics();
                                            System.Drawing.Font font = new System.Drawing.Font("Arial", fontSize, System.Drawing.FontStyle.Bold);
                                            System.Drawing.Size s = graphics.MeasureString(sres.ToString(), font).ToSize();
                                            font.Dispose();
                                            graphics.Dispose();
                                            frm.Dispose();
                                            float testd = s.Width / 2;
                                            // A sample-length line starts at posX.
                                            testd = posX + testd;

                                            foreach (string pdfline in delimitedText)
                                            {
                                                if (!string.IsNullOrWhiteSpace(pdfline))
                                                {
                                                    // Center alignment puts the middle of each line at
                                                    // testd.
                                                    cb.ShowTextAligned(Element.ALIGN_CENTER, pdfline, testd, posY - or, 0);
                                                }
                                                on = on + 0;
                                                or = or + Convert.ToInt32(clsmain.fontsize);
                                            }
                                        }



                                        if (string.IsNullOrWhiteSpace(clsmain.textAlign) || (Convert.ToInt16(clsmain.textAlign) != 3 && (string.IsNullOrWhiteSpace(clsmain.LabelAlign) || Convert.ToInt16(clsmain.LabelAlign) != 1) && Convert.ToInt16(clsmain.textAlign) != 1))
                                        {
                                            // Lines are drawn at posX with the mapped alignment,
                                            // stepping down by fontsize.
                                            foreach (string pdfline in delimitedText)
                                            {
                                                if (!string.IsNullOrWhiteSpace(pdfline))
                                                {
                                                    cb.ShowTextAligned(
                                                       !string.IsNullOrWhiteSpace(clsmain.textAlign) ?
                                                       (Convert.ToInt16(clsmain.textAlign) == 3 ? Element.ALIGN_LEFT : Convert.ToInt16(clsmain.textAlign))
                                                       : Element.ALIGN_LEFT
                                                     , pdfline
                                                     , posX + on
                                                     , posY - or
                                                    , clsmain.orientation != "" ? Convert.ToSingle(clsmain.orientation) : 0);
                                                }
                                                on = on + 0;
                                                or = or + Convert.ToInt32(clsmain.fontsize);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // This draws a single line at 0 degrees, without wrapping.
                                    if (!string.IsNullOrWhiteSpace(clsmain.textAlign))
                                    {
                                        // A negative angle such as "-90" reaches this single-line
                                        // path. The last block below rotates by that angle, while
                                        // this block and the LabelAlign 1 block always draw at 0
                                        // degrees.
                                        if (Convert.ToInt16(clsmain.textAlign) == 3)
                                        {
                                            // textAlign 3 centers the line on the page width and
                                            // ignores posX.
                                            cb.ShowTextAligned(Element.ALIGN_CENTER, val.ToString(), m_width / 2, posY, 0);
                                        }
                                        else if (!string.IsNullOrWhiteSpace(clsmain.LabelAlign) && Convert.ToInt16(clsmain.LabelAlign) == 1)
                                        {
                                            // The form exists only to provide a Graphics for
                                            // measuring, and it is disposed right after.
                                            System.Windows.Forms.Form frm = new System.Windows.Forms.Form();
                                            System.Drawing.Graphics graphics = frm.CreateGraphics();
                                            System.Drawing.Font font = new System.Drawing.Font("Arial", fontSize, System.Drawing.FontStyle.Bold);
                                            // This branch measures testdata itself, unwrapped. A
                                            // value of a different length is off-center by half
                                            // the difference.
                                            System.Drawing.Size s = graphics.MeasureString(clsmain.testdata.ToString(), font).ToSize();
                                            font.Dispose();
                                            graphics.Dispose();
                                            frm.Dispose();
                                            float testd = s.Width / 2;
                                            // For example, a 384-wide page and a measured width of
                                            // 100 give a left edge of 142.
                                            float testd1 = m_width / 2 - testd;
                                            // The record's value is drawn from the left edge found
                                            // for the sample, so a longer value extends further to
                                            // the right.
                                            cb.ShowTextAligned(Element.ALIGN_LEFT, val.ToString(), testd1, posY, 0);

                                        }
                                    }
                                    // A sample-length line starts at posX. For example, a measured
                                    // width of 120 centers it at posX + 60.
                                    if (!string.IsNullOrWhiteSpace(clsmain.textAlign) && (string.IsNullOrWhiteSpace(clsmain.LabelAlign) || Convert.ToInt16(clsmain.LabelAlign) == 0) && Convert.ToInt16(clsmain.textAlign) == 1)
                                    {
                                        // Unlike the rotated paths, a blank LabelAlign also
                                        // selects this centered block.
                                        System.Windows.Forms.Form frm = new System.Windows.Forms.Form();
                                        System.Drawing.Graphics graphics = frm.CreateGraphics();
                                        System.Drawing.Font font = new System.Drawing.Font("Arial", fontSize, System.Drawing.FontStyle.Bold);
                                        System.Drawing.Size s = graphics.MeasureString(clsmain.testdata.ToString(), font).ToSize();
                                        font.Dispose();
                                        graphics.Dispose();
                                        frm.Dispose();
                                        float testd = s.Width / 2;
                                        // For example, posX 20 and a measured width of 120 give a
                                        // center at x = 80.
                                        testd = posX + testd;
                                        // Center alignment puts the middle of the value at testd,
                                        // on the line at posY.
                                        cb.ShowTextAligned(Element.ALIGN_CENTER, val.ToString(), testd, posY, 0);

                                    }
                                    // Every remaining combination draws at the template position
                                    // with the mapped alignment.
                                    if (string.IsNullOrWhiteSpace(clsmain.textAlign) || (Convert.ToInt16(clsmain.textAlign) != 3 && (string.IsNullOrWhiteSpace(clsmain.LabelAlign) || Convert.ToInt16(clsmain.LabelAlign) != 1) && Convert.ToInt16(clsmain.textAlign) != 1))
                                    {
                                        // This call honours orientation, so a single line can
                                        // still be rotated by any angle that did not reach the
                                        // rotated paths above.
                                        cb.ShowTextAligned(
                                           !string.IsNullOrWhiteSpace(clsmain.textAlign) ?
                                           (Convert.ToInt16(clsmain.textAlign) == 3 ? Element.ALIGN_LEFT : Convert.ToInt16(clsmain.textAlign))
                                           : Element.ALIGN_LEFT
                                          , val.ToString()
                                          , posX
                                          , posY
                                          , clsmain.orientation != "" ? Convert.ToSingle(clsmain.orientation) : 0);
                                    }
                                }

                                j = i;
                            }
                            // Ends the text block opened before the record loop, after every
                            // record has been drawn.
                            cb.EndText();
                        }
                    }
                }


                // The document must be closed before the conversion, so that the PDF on disk is
                // complete when it is read.
                document.Close();
                // writer.Close follows document.Close so that both are finished before the file is
                // read.
                writer.Close();
                // The conversion runs only when the template had fields. The page size is
                // recomputed with the same factor of 96 and passed on with "BA".
                if (objtemplatedetailslist.Count > 0)
                {
                    // The page size is computed again here from the header strings with the same
                    // factor of 96.
                    m_width = Convert.ToSingle(templateheaderwidth) * 96;
                    m_height = Convert.ToSingle(templateheaderheight) * 96;
                    // The PDF at templateid is complete on disk by this point, so the conversion
                    // reads the finished file.
                    ConvertPdfToPrintImage(Templatename, m_width, m_height, PrinterName,"BA");
                }
            }

            catch (Exception e)
            {
                // A bare throw keeps the original stack trace for the caller.
                throw;
            }

            // FilePath keeps the empty value it was given at the start, so the result is an empty
            // string, and the PDF is left at the templateid path.
            return FilePath;
        }
    }
}
