using System;
using System.IO;
using System.Xml;

namespace LabelConnector
{
    /// <summary>
    /// The program's settings, one element per key in LabelConfigSettings.xml under the program's
    /// data folder. Every Get reads the file again, so a Save by one instance is seen by all. Until
    /// the first Save the default file shipped beside the program is read.
    /// </summary>
    public class QBConfiguration
    {
        private string settingsPath => Environment.ExpandEnvironmentVariables("%appdata%\\QuickBooks Label Connector\\LabelConfigSettings.xml");

        private XmlDocument LoadSettings()
        {
            XmlDocument doc = new XmlDocument();
            string defaultPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LabelConfigSettings.xml");
            if (File.Exists(settingsPath))
                doc.Load(settingsPath);
            else if (File.Exists(defaultPath))
                doc.Load(defaultPath);
            else
                doc.AppendChild(doc.CreateElement("LabelConfigSettings"));
            return doc;
        }

        /// <summary>
        /// A key never saved reads as "". Environment variables in the value are expanded, as the
        /// default template folder is given under %appdata%.
        /// </summary>
        public string GetLabelConfigSettings(string key)
        {
            XmlElement node = LoadSettings().DocumentElement[key];
            return node != null ? Environment.ExpandEnvironmentVariables(node.InnerText) : "";
        }

        public void SaveLabelFilePathSettings(string value, string key)
        {
            XmlDocument doc = LoadSettings();
            XmlElement node = doc.DocumentElement[key] ?? (XmlElement)doc.DocumentElement.AppendChild(doc.CreateElement(key));
            node.InnerText = value;
            Directory.CreateDirectory(Path.GetDirectoryName(settingsPath));
            doc.Save(settingsPath);
        }
    }
}
