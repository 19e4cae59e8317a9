/*
 * Reads a template XML file with a forward-only reader and turns its elements into lists of
 * QuickBooksField entries, each pairing an element's trimmed name with its trimmed text, and
 * deletes a template's cached PDF and TIFF files under the roaming application data folder. Each
 * list method opens its own reader with whitespace ignored and document conformance and walks the
 * elements in file order. The methods differ only in which elements they keep, what placeholder
 * entry comes first and whether read errors are caught. They share no state, so they can be called
 * in any order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using NReco.PdfRenderer;
namespace LabelConnector
{
    public partial class clsTemplateLabelXmlwork
    {
        /// <summary>
        /// This Method will return Item related Custom fields from XML.
        /// </summary>
        /// <param name="pstrfilepath"></param>
        /// <returns></returns>
        public List<QuickBooksField> GetItemCustomFieldListfromxml(string pstrfilepath)
        {
            // Becomes true at the CustomItemFields start tag and is never reset, so every later
            // element start, even one after CustomItemFields closes, is added.
            bool flag = false;
            string str = string.Empty;
            string str1 = string.Empty;
            string str2 = string.Empty;

            List<QuickBooksField> getCustomFieldListfromxml = new List<QuickBooksField>();
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.IgnoreWhitespace = true;
            settings.ConformanceLevel = ConformanceLevel.Document;
            using (XmlReader reader = XmlReader.Create(pstrfilepath, settings))
            {
                // The placeholder always comes first, so the list holds at least this entry even
                // when the file has no CustomItemFields element.
                getCustomFieldListfromxml.Add(new QuickBooksField("0", "---Select field---"));
                while (reader.Read())
                {
                    // IsStartElement itself calls MoveToContent, skipping comments and processing
                    // instructions; end tags fail both checks and are passed over.
                    if (reader.IsStartElement() || reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.Name.Trim().ToString() == "CustomItemFields")
                        {
                            flag = true;
                        }
                        if (flag == true && reader.Name.Trim() != "CustomItemFields")
                        {
                            str = reader.Name.ToString().Trim();
                            // ReadString moves the reader past the element's text, so the next
                            // Read continues after it; an element without text gives an empty
                            // string.
                            str1 = reader.ReadString().Trim();
                            getCustomFieldListfromxml.Add(new QuickBooksField(str, str1));
                        }
                    }

                }

            }
            return getCustomFieldListfromxml;
        }

        /// <summary>
        /// This method will Return all AvailableFields after reading Xml.
        /// </summary>
        /// <param name="pstrfilepath"></param>
        /// <returns></returns>
        public List<QuickBooksField> GetMultiItemFieldListfromxml(string pstrfilepath)
        {
            int CustomIndexValue = 1;
            string str = string.Empty;
            string str1 = string.Empty;
            string str2 = string.Empty;
            List<QuickBooksField> getCustomFieldListfromxml = new List<QuickBooksField>();
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.IgnoreWhitespace = true;
            settings.ConformanceLevel = ConformanceLevel.Document;
            using (XmlReader reader = XmlReader.Create(pstrfilepath, settings))
            {
                while (reader.Read())
                {
                    if (reader.IsStartElement() || reader.MoveToContent() == XmlNodeType.Element)
                    {
                        // Drops only the QuickBooks, template and CustomItemFields wrappers and
                        // keeps every other element. For <template><Name>Box</Name></template> the
                        // result is one entry ("Name", "Box"), with no placeholder in front.
                        if (reader.Name.Trim().ToString() != "QuickBooks" && reader.Name.Trim().ToString() != "template" && reader.Name.Trim().ToString() != "CustomItemFields")
                        {
                            str = reader.Name.ToString().Trim();
                            str1 = reader.ReadString().Trim();
                            getCustomFieldListfromxml.Add(new QuickBooksField(str, str1));
                        }

                    }

                }

            }
            return getCustomFieldListfromxml;

        }

        /// <summary>
        /// This method will Return all Custom fields present in Xml.
        /// </summary>
        /// <param name="pstrfilepath"></param>
        /// <returns></returns>
        public List<QuickBooksField> FillCustomfieldListfromxml(string pstrfilepath)
        {
            string str = string.Empty;
            string str1 = string.Empty;
            string str2 = string.Empty;
            List<QuickBooksField> getCustomFieldListfromxml = new List<QuickBooksField>();

            XmlReaderSettings settings = new XmlReaderSettings();
            settings.IgnoreWhitespace = true;
            settings.ConformanceLevel = ConformanceLevel.Document;

            // Any failure while opening or reading, such as a missing file or malformed XML, still
            // returns the entries read so far, which always include the blank first entry.
            try
            {
                using (XmlReader reader = XmlReader.Create(pstrfilepath, settings))
                {
                    // The blank first entry gives a list that starts with an empty choice.
                    getCustomFieldListfromxml.Add(new QuickBooksField(" ", " "));
                    while (reader.Read())
                    {
                        if (reader.IsStartElement() || reader.MoveToContent() == XmlNodeType.Element)
                        {
                            if (reader.Name.Trim().ToString() != "QuickBooks" && reader.Name.Trim().ToString() != "template" && reader.Name.Trim().ToString() != "CustomItemFields")
                            {
                                str = reader.Name.ToString().Trim();
                                str1 = reader.ReadString().Trim();
                                getCustomFieldListfromxml.Add(new QuickBooksField(str, str1));
                            }

                        }

                    }

                }

            }
            catch (Exception ex)
            {


                return getCustomFieldListfromxml;
            }
            return getCustomFieldListfromxml;

        }


        /// <summary>
        /// Method to delete temp images file of the template.
        /// </summary>
        /// <param name="pstrTemplatename"></param>
        private void pdfImageDelete(string pstrTemplatename)
        {
            // Creates the PdfImagesList folder when it is absent.
            if (!Directory.Exists(Environment.ExpandEnvironmentVariables(@"%appdata%\QuickBooks Label Connector\PdfImagesList")))
                Directory.CreateDirectory(Environment.ExpandEnvironmentVariables
                    (@"%appdata%\QuickBooks Label Connector\PdfImagesList"));

            // For the template "Box1" this expands to %appdata%\QuickBooks Label
            // Connector\PdfImagesList\Box1\Box1.Tiff, one subfolder per template.
            string pdfFilename = Environment.ExpandEnvironmentVariables(@"%appdata%\QuickBooks Label Connector\PdfImagesList\" + pstrTemplatename + "\\" + pstrTemplatename + ".Tiff");

            // The PDF sits flat in the ZPLFormat folder, so "Box1" maps to ZPLFormat\Box1.pdf.
            string pdffilepath = Environment.ExpandEnvironmentVariables(@"%appdata%\QuickBooks Label Connector\ZPLFormat\" + pstrTemplatename + ".pdf");

            if (File.Exists(pdffilepath))
            {
                // Collecting and waiting for finalizers lets unreachable objects that still hold
                // the file open release it before File.Delete runs.
                GC.Collect();
                GC.WaitForPendingFinalizers();
                File.Delete(pdffilepath);
            }
            // Each file is checked on its own, so a missing PDF does not stop the TIFF from being
            // deleted.
            if (File.Exists(pdfFilename))
            {
                GC.Collect();
                GC.WaitForPendingFinalizers();
                File.Delete(pdfFilename);
            }


        }
        /// <summary>
        /// Keeps the same elements as FillCustomfieldListfromxml but builds three-argument entries
        /// with an empty third value. It has no try/catch, so a missing file or malformed XML
        /// throws to the caller.
        /// </summary>
        public List<QuickBooksField> FillCustomfieldListSingleInvoice(string pstrfilepath)
        {
            string str = string.Empty;
            string str1 = string.Empty;
            string str2 = string.Empty;
            List<QuickBooksField> getCustomFieldListfromxml = new List<QuickBooksField>();
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.IgnoreWhitespace = true;
            settings.ConformanceLevel = ConformanceLevel.Document;
            using (XmlReader reader = XmlReader.Create(pstrfilepath, settings))
            {
                // The first entry is blank in all three values.
                getCustomFieldListfromxml.Add(new QuickBooksField(" ", " ", " "));
                while (reader.Read())
                {
                    if (reader.IsStartElement() || reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.Name.Trim().ToString() != "QuickBooks" && reader.Name.Trim().ToString() != "template" && reader.Name.Trim().ToString() != "CustomItemFields")
                        {
                            str = reader.Name.ToString().Trim();
                            str1 = reader.ReadString().Trim();
                            // The third value is always empty for entries read from the file.
                            getCustomFieldListfromxml.Add(new QuickBooksField(str, str1, string.Empty));
                        }
                    }
                }
            }
            return getCustomFieldListfromxml;
        }
    }
}
