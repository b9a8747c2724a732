namespace CyriFen {
    using System;
    using System.IO;
    using System.Xml;
    using System.Collections.Specialized;

    /// <summary>
    /// Read XML files.
    /// </summary>
    public class XmlHelper {
        /// <summary>
        /// Read the text of each child element of the root element, by element name.
        /// </summary>
        /// <param name="fileName">XML file.</param>
        /// <param name="rootName">name of the root element.</param>
        /// <param name="inBaseDirectory">true to read the file from the application's base directory.</param>
        /// <returns>the texts by element name; a name the file lacks reads as null.</returns>
        public static NameValueCollection readXmlText(string fileName, string rootName, bool inBaseDirectory) {
            string path = inBaseDirectory ? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, fileName) : fileName;
            var doc = new XmlDocument();
            using (var stream = File.OpenRead(path)) { doc.Load(stream); }
            XmlElement root = doc[rootName];
            if (root == null) throw new XmlException("The root element of " + path + " is not the one expected.");
            var settings = new NameValueCollection(StringComparer.Ordinal);
            foreach (XmlNode child in root.ChildNodes) {
                if (child is XmlElement) settings[child.Name] = child.InnerText;
            }
            return settings;
        }
    }
}
