using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using LabelConnector;

namespace ALLALIO
{
    /// <summary>
    /// The label print screen's part that the macro screen uses: the template check and the
    /// templates and quantities of the last saved macro.
    /// </summary>
    public class frmPrintLabel : Form
    {
        public static ArrayList alSalesOrdersLinesaved = new ArrayList();

        /// <summary>
        /// Returns the template's name when the file at templatePath is a template the program
        /// prints: a label template (a QuickBooks/template element with its templatename) or a
        /// special report (root named XtraReport). Otherwise it saves "false" under
        /// "removetemplate" and returns "".
        /// </summary>
        public string GetselectedtemplateOnApps(string templatePath)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(templatePath);
                if (doc.SelectSingleNode("/QuickBooks/template[@templatename]") != null || doc.DocumentElement.GetAttribute("Name") == "XtraReport")
                    return Path.GetFileNameWithoutExtension(templatePath);
            }
            catch (Exception)
            { }
            new QBConfiguration().SaveLabelFilePathSettings("false", "removetemplate");
            return "";
        }
    }
}
