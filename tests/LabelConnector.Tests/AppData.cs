using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

// The program keeps its data under %appdata%, which every test points at a folder of its own.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LabelConnector.Tests
{
    /// <summary>
    /// A fresh %appdata% for one test: the folders the start creates, the template folder saved as
    /// groupOrderdate, and the message boxes the code shows, closed and kept.
    /// </summary>
    public class AppData : IDisposable
    {
        public readonly string Root, Data, Templates;
        public readonly List<string> Messages = new List<string>();
        private readonly Timer closer = new Timer { Interval = 30 };

        public AppData()
        {
            Root = Path.Combine(Path.GetTempPath(), "lc-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("appdata", Root);
            new QBConfiguration().SaveLabelFilePathSettings("", "groupOrderdate");
            Data = Directory.GetDirectories(Root).Single();
            Templates = Path.Combine(Data, "Templates");
            foreach (string folder in new[] { "Macros", "ZPLFormat", "TemplateImageslist", "Templates" })
                Directory.CreateDirectory(Path.Combine(Data, folder));
            new QBConfiguration().SaveLabelFilePathSettings(Templates, "groupOrderdate");
            closer.Tick += (s, e) =>
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                {
                    Messages.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                    box.Close();
                }
            };
            closer.Start();
        }

        /// <summary>Writes a label template header file in the template folder, as the program does.</summary>
        public string Template(string name, string transtype = "item list")
        {
            string path = Path.Combine(Templates, name + ".xml");
            new clsTemplateLabelXmlwork().CreateTemplateXml(new clsTemplateLabelXmlwork(name, name, transtype, "4", "2"), path);
            return path;
        }

        /// <summary>A field list as "id:name" entries.</summary>
        public static string[] Names(List<QuickBooksField> fields) => fields.Select(f => f.ItemFieldID + ":" + f.ItemFieldName).ToArray();

        public static void Pump()
        {
            for (int i = 0; i < 20; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(5); }
        }

        public static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(target, args);
        }

        public static T Get<T>(object target, string field)
        {
            return (T)target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(target);
        }

        public void Dispose()
        {
            closer.Stop();
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                form.Dispose();
            Directory.Delete(Root, true);
        }
    }
}
