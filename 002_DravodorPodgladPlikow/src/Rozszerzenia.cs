using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace Dravodor.PodgladPlikow
{
    public static class Rozszerzenia
    {
        public static bool ExtIsNullOrWhitespace(this string tekst)
        {
            return string.IsNullOrWhiteSpace(tekst);
        }

        public static T ExtXmlToObj<T>(this string xml)
        {
            using (var reader = new StringReader(xml))
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
        }

        /// <summary>
        /// The object as XML, without the declaration, without the xsi/xsd namespace attributes and
        /// indented, as each flag asks.
        /// </summary>
        public static string ExtToXml(this object obiekt, bool bezDeklaracji, bool bezPrzestrzeniNazw, bool zWcieciami)
        {
            var namespaces = new XmlSerializerNamespaces();
            if (bezPrzestrzeniNazw)
                namespaces.Add("", "");
            var tekst = new StringBuilder();
            var ustawienia = new XmlWriterSettings { OmitXmlDeclaration = bezDeklaracji, Indent = zWcieciami };
            using (var writer = XmlWriter.Create(tekst, ustawienia))
                new XmlSerializer(obiekt.GetType()).Serialize(writer, obiekt, namespaces);
            return tekst.ToString();
        }

        /// <summary>
        /// The messages of the exception and of its inner exceptions, joined by separator.
        /// </summary>
        public static string ExtZwrocWyjatki(this Exception wyjatek, string separator)
        {
            var komunikaty = new List<string>();
            for (var e = wyjatek; e != null; e = e.InnerException)
                komunikaty.Add(e.Message);
            return string.Join(separator, komunikaty);
        }
    }
}
