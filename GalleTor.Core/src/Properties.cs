/*
 * Keeps settings in a string-keyed dictionary and saves them to XML or loads them from it.
 * WriteXml writes plain values as Property elements with key and value, nested Properties as
 * Properties elements, and ArrayLists of Properties as List elements. ReadXml reads the same
 * shapes back but leaves plain values as strings. Get bridges the two: an entry already of the
 * requested type is returned directly, and anything else goes through that type's
 * invariant-culture converter.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml;

namespace GalleTor.Core
{
    /// <summary>
    /// Keyed settings. Values read back from XML are text until Get converts them to the type asked
    /// for; nested Properties and lists of Properties keep their structure.
    /// </summary>
    public class Properties
    {
        private Dictionary<string, object> properties = new Dictionary<string, object>();

        public T Get<T>(string key, T defaultValue)
        {
            object value;
            if (!properties.TryGetValue(key, out value) || value == null)
            {
                return defaultValue;
            }
            if (value is T)
            {
                return (T)value;
            }
            // Example: after ReadXml, Opacity holds the string 200. That is not a byte, so
            // ByteConverter turns it into (byte)200. Text the converter cannot parse throws
            // instead of returning the default.
            return (T)TypeDescriptor.GetConverter(typeof(T)).ConvertFromInvariantString(value.ToString());
        }

        public void Set<T>(string key, T value)
        {
            // Replaces any earlier value under the same key. Storing null makes Get return the
            // default and WriteXml skip the key.
            properties[key] = value;
        }

        internal void WriteXml(XmlWriter writer)
        {
            foreach (KeyValuePair<string, object> pair in properties)
            {
                if (pair.Value is Properties)
                {
                    writer.WriteStartElement("Properties");
                    writer.WriteAttributeString("key", pair.Key);
                    ((Properties)pair.Value).WriteXml(writer);
                    writer.WriteEndElement();
                }
                else if (pair.Value is ArrayList)
                {
                    writer.WriteStartElement("List");
                    writer.WriteAttributeString("key", pair.Key);
                    // Every list item must be a Properties. Items get no key attribute and are
                    // read back by position.
                    foreach (Properties item in (ArrayList)pair.Value)
                    {
                        writer.WriteStartElement("Properties");
                        item.WriteXml(writer);
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                }
                else if (pair.Value != null)
                {
                    writer.WriteStartElement("Property");
                    writer.WriteAttributeString("key", pair.Key);
                    // Uses the converter for the value's runtime type with the invariant culture,
                    // matching Get, so the double 0.5 is written as 0.5 under any culture.
                    writer.WriteAttributeString("value", TypeDescriptor.GetConverter(pair.Value).ConvertToInvariantString(pair.Value));
                    writer.WriteEndElement();
                }
            }
        }

        /// <summary>
        /// Adds to the existing entries instead of clearing them: keys not in the element keep
        /// their values, and a key that appears twice keeps its last value. Text nodes, comments
        /// and unknown element names are ignored.
        /// </summary>
        internal void ReadXml(XmlElement element)
        {
            foreach (XmlNode node in element.ChildNodes)
            {
                XmlElement child = node as XmlElement;
                if (child == null)
                {
                    continue;
                }
                string key = child.GetAttribute("key");
                if (child.Name == "Property")
                {
                    properties[key] = child.GetAttribute("value");
                }
                else if (child.Name == "Properties")
                {
                    Properties nested = new Properties();
                    nested.ReadXml(child);
                    properties[key] = nested;
                }
                else if (child.Name == "List")
                {
                    ArrayList list = new ArrayList();
                    // Every child element of a List becomes a Properties, whatever its element
                    // name.
                    foreach (XmlNode item in child.ChildNodes)
                    {
                        if (item is XmlElement)
                        {
                            Properties nested = new Properties();
                            nested.ReadXml((XmlElement)item);
                            list.Add(nested);
                        }
                    }
                    properties[key] = list;
                }
            }
        }
    }
}
