using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;

namespace IBM.Data.Prireria
{
    /// <summary>
    /// Message texts of the provider, looked up by key. The texts live in Res.xml, embedded in
    /// this assembly, as &lt;String Key="..."&gt;text&lt;/String&gt; elements; {0}, {1}, ... in a
    /// text are filled from the arguments the caller passes. A key without a text returns the key
    /// itself, so a missing entry still shows which message was meant.
    /// </summary>
    internal static class Res
    {
        // The SDK names an embedded file <RootNamespace>.<folder>.<file>.
        private const string ResourceName = "IBM.Data.Prireria.src.Res.xml";

        private static readonly Dictionary<string, string> texts = Load();

        private static Dictionary<string, string> Load()
        {
            Dictionary<string, string> table = new Dictionary<string, string>(StringComparer.Ordinal);
            Stream stream = typeof(Res).Assembly.GetManifestResourceStream(ResourceName);
            if (null == stream)
            {
                return table;
            }
            // No resolver, so nothing named in the file is fetched while loading.
            XmlDocument document = new XmlDocument();
            document.XmlResolver = null;
            using (stream)
            {
                document.Load(stream);
            }
            foreach (XmlElement element in document.DocumentElement.SelectNodes("String"))
            {
                table[element.GetAttribute("Key")] = element.InnerText;
            }
            return table;
        }

        internal static string GetString(string name)
        {
            string text;
            if ((null != name) && texts.TryGetValue(name, out text))
            {
                return text;
            }
            return name;
        }

        internal static string GetString(string name, params object[] args)
        {
            return GetString(CultureInfo.CurrentCulture, name, args);
        }

        /// <summary>
        /// The culture formats the arguments; there is one set of texts for all cultures.
        /// </summary>
        internal static string GetString(CultureInfo culture, string name, params object[] args)
        {
            string text = GetString(name);
            if ((null == args) || (0 == args.Length) || (null == text))
            {
                return text;
            }
            return String.Format(culture, text, args);
        }
    }
}
