/*
 * Keeps every setting in one static Properties tree. Load swaps in the tree read from the XML
 * file, Get and Set work on whichever tree is current, and Save writes it under a WinClock root
 * element. Values read by Get before Load come from the empty starting tree.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;

namespace GalleTor.Core
{
    /// <summary>
    /// Holds the program's settings under one root Properties and keeps them in
    /// WinClock/WinClock.xml in the user's application data folder.
    /// </summary>
    public static class PropertyService
    {
        private static Properties properties = new Properties();

        private static string FileName
        {
            get
            {
                string folder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                return Path.Combine(Path.Combine(folder, "WinClock"), "WinClock.xml");
            }
        }

        /// <summary>
        /// Returns false, keeping the current settings, when there is no settings file.
        /// </summary>
        public static bool Load()
        {
            if (!File.Exists(FileName))
            {
                return false;
            }
            XmlDocument document = new XmlDocument();
            document.Load(FileName);
            // The tree is replaced only after the file has parsed, so a failing Load leaves the
            // old tree in place, while a successful one drops keys that were Set before it.
            properties = new Properties();
            properties.ReadXml(document.DocumentElement);
            return true;
        }

        public static void Save()
        {
            // CreateDirectory does nothing when the folder already exists.
            Directory.CreateDirectory(Path.GetDirectoryName(FileName));
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            // UTF8Encoding(false) writes no byte order mark.
            settings.Encoding = new UTF8Encoding(false);
            using (XmlWriter writer = XmlWriter.Create(FileName, settings))
            {
                writer.WriteStartElement("WinClock");
                properties.WriteXml(writer);
                writer.WriteEndElement();
            }
        }

        public static T Get<T>(string key, T defaultValue)
        {
            return properties.Get(key, defaultValue);
        }

        public static void Set<T>(string key, T value)
        {
            properties.Set(key, value);
        }
    }
}
