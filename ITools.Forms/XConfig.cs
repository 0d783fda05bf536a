using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace ITools.Classes.Config {
    /// <summary>
    /// Settings kept in one XML file next to the executable, e.g. C:\app\tool.exe gives
    /// C:\app\tool.xml. Section and key names are stored as attribute values, so any text can be
    /// used for them.
    /// </summary>
    public static class XConfig {
        private static string FileName {
            get { return Path.ChangeExtension(Application.ExecutablePath, ".xml"); }
        }

        /// <summary>
        /// Returns the stored value, or defaultValue when the file, the section or the key is
        /// missing.
        /// </summary>
        public static object GetValue(string section, string key, object defaultValue) {
            if (!File.Exists(FileName))
                return defaultValue;
            var item = FindItem(XDocument.Load(FileName), section, key, false);
            return item == null ? defaultValue : item.Attribute("value").Value;
        }

        /// <summary>
        /// Stores the value at once, creating the file, the section and the key as needed.
        /// </summary>
        public static void SetValue(string section, string key, object value) {
            var doc = File.Exists(FileName) ? XDocument.Load(FileName) : new XDocument(new XElement("config"));
            FindItem(doc, section, key, true).SetAttributeValue("value", Convert.ToString(value, CultureInfo.InvariantCulture));
            doc.Save(FileName);
        }

        private static XElement FindItem(XDocument doc, string section, string key, bool create) {
            var sec = doc.Root.Elements("section").FirstOrDefault(e => (string)e.Attribute("name") == section);
            if (sec == null) {
                if (!create)
                    return null;
                sec = new XElement("section", new XAttribute("name", section));
                doc.Root.Add(sec);
            }
            var item = sec.Elements("item").FirstOrDefault(e => (string)e.Attribute("key") == key);
            if (item == null && create) {
                item = new XElement("item", new XAttribute("key", key));
                sec.Add(item);
            }
            return item;
        }
    }
}
