/*
 * Reads and writes objects as indented XML with XmlSerializer, to and from strings or UTF-8 files.
 * The single-object methods drop namespace declarations, while the list overloads build the
 * serializer from a list type plus extra element types. Every method swallows exceptions. String
 * writers return whatever text was produced, file writers return false, and readers return
 * default(T) or null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace DraraDor.Utils.Helpers
{
    public static class XmlHelper
    {
        public static string SerializeToString<T>(T obj) where T : new()
        {
            var desString = new StringBuilder();
            try
            {
                var namespaces = new XmlSerializerNamespaces();
                // Mapping the empty prefix to the empty namespace stops XmlSerializer from adding
                // xmlns:xsi and xmlns:xsd attributes to the root.
                namespaces.Add("", "");
                var serializer = new XmlSerializer(typeof(T));
                // StringWriter reports UTF-16, so the XML declaration written here says utf-16.
                var writer = new StringWriter(desString);
                using (var xmlWriter = XmlWriter.Create(writer, new XmlWriterSettings() { Indent = true }))
                {
                    serializer.Serialize(xmlWriter, obj, namespaces);
                }
            }
            catch
            {
            }
            // After a failure this returns an empty string or the XML written so far.
            return desString.ToString();
        }

        /// <summary>
        /// Returns false when the file could not be written or the object not serialized; the
        /// file may then be missing or partial.
        /// </summary>
        public static bool SerializeToFile<T>(T obj, string filePath) where T : new()
        {
            try
            {
                var namespaces = new XmlSerializerNamespaces();
                namespaces.Add("", "");
                var serializer = new XmlSerializer(typeof(T));
                // Encoding.UTF8 writes a byte-order mark, and passing append as false truncates
                // any existing file.
                var writer = new StreamWriter(filePath, false, Encoding.UTF8);
                // CloseOutput makes disposing the XmlWriter also close the StreamWriter and its
                // file.
                using (var xmlWriter = XmlWriter.Create(writer, new XmlWriterSettings() { Indent = true, CloseOutput = true }))
                {
                    serializer.Serialize(xmlWriter, obj, namespaces);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        public static T DeserializeFromString<T>(string xml) where T : new()
        {
            object obj = null;
            try
            {
                var xd = new XmlSerializer(typeof(T));
                var reader = new StringReader(xml);
                // Comments and whitespace-only text are skipped while reading.
                using (var xmlReader = XmlReader.Create(reader, new XmlReaderSettings() { IgnoreComments = true, IgnoreWhitespace = true }))
                {
                    obj = xd.Deserialize(xmlReader);
                }
            }
            catch
            {
            }
            // On failure the result is default(T): null for class types and a zero-valued instance
            // for structs.
            return obj == null ? default(T) : (T)obj;
        }

        public static T DeserializeFromFile<T>(string filePath) where T : new()
        {
            object obj = null;
            try
            {
                var xd = new XmlSerializer(typeof(T));
                var reader = new StreamReader(filePath, Encoding.UTF8);
                // CloseInput closes the StreamReader and its file when the XmlReader is disposed.
                using (var xmlReader = XmlReader.Create(reader, new XmlReaderSettings() { IgnoreComments = true, IgnoreWhitespace = true, CloseInput = true }))
                {
                    obj = xd.Deserialize(xmlReader);
                }
            }
            catch
            {
            }
            return obj == null ? default(T) : (T)obj;
        }

        public static string SerializeToString<T>(IList<T> objList, Type listType, Type[] objTypes) where T : new()
        {
            var desString = new StringBuilder();
            try
            {
                // objTypes lists extra types the serializer must know, such as derived element
                // types held in the list. No namespace mapping is passed, so the default xmlns
                // attributes appear.
                var serializer = new XmlSerializer(listType, objTypes);
                var writer = new StringWriter(desString);
                using (var xmlWriter = XmlWriter.Create(writer, new XmlWriterSettings() { Indent = true }))
                {
                    serializer.Serialize(xmlWriter, objList);
                }
            }
            catch
            {
            }
            return desString.ToString();
        }

        public static bool SerializeToFile<T>(IList<T> objList, Type listType, Type[] objTypes, string filePath) where T : new()
        {
            try
            {
                var serializer = new XmlSerializer(listType, objTypes);
                // Same file handling as the single-object SerializeToFile: a truncating UTF-8
                // write, closed on dispose, and false on any failure.
                var writer = new StreamWriter(filePath, false, Encoding.UTF8);
                using (var xmlWriter = XmlWriter.Create(writer, new XmlWriterSettings() { Indent = true, CloseOutput = true }))
                {
                    serializer.Serialize(xmlWriter, objList);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        public static IList<T> DeserializeFromString<T>(string xml, Type listType, Type[] objTypes) where T : new()
        {
            object objList = null;
            try
            {
                var xd = new XmlSerializer(listType, objTypes);
                var reader = new StringReader(xml);
                using (var xmlReader = XmlReader.Create(reader, new XmlReaderSettings() { IgnoreComments = true, IgnoreWhitespace = true }))
                {
                    objList = xd.Deserialize(xmlReader);
                }
            }
            catch
            {
            }
            // The cast runs outside the try, so a deserialized object that is not an IList<T>
            // throws InvalidCastException rather than returning null.
            return objList == null ? null : ((IList<T>)objList);
        }

        public static IList<T> DeserializeFromFile<T>(string filePath, Type listType, Type[] objTypes) where T : new()
        {
            object objList = null;
            try
            {
                var xd = new XmlSerializer(listType, objTypes);
                var reader = new StreamReader(filePath, Encoding.UTF8);
                using (var xmlReader = XmlReader.Create(reader, new XmlReaderSettings() { IgnoreComments = true, IgnoreWhitespace = true, CloseInput = true }))
                {
                    objList = xd.Deserialize(xmlReader);
                }
            }
            catch
            {
            }
            return objList == null ? null : ((IList<T>)objList);
        }
    }
}
