using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Dravodor.PodgladPlikow.XmlObjects
{
    /// <summary>
    /// Named values: &lt;Parametry&gt;&lt;Parametr nazwa="..."&gt;value&lt;/Parametr&gt;...&lt;/Parametry&gt;.
    /// </summary>
    [XmlRoot("Parametry")]
    public class Parametry
    {
        [XmlElement("Parametr")]
        public List<ParametryParametr> Parametr { get; set; } = new List<ParametryParametr>();

        /// <summary>
        /// Sets the value of the parameter, adding it when it is not there.
        /// </summary>
        public void Zmien(string nazwa, string wartosc)
        {
            var parametr = Parametr.FirstOrDefault(x => x.nazwa == nazwa);
            if (parametr == null)
                Parametr.Add(new ParametryParametr { nazwa = nazwa, Value = wartosc });
            else
                parametr.Value = wartosc;
        }

        /// <summary>
        /// Null when there is no such parameter.
        /// </summary>
        public string ZwrocWartoscParametru(string nazwa)
        {
            return Parametr.FirstOrDefault(x => x.nazwa == nazwa)?.Value;
        }
    }

    public class ParametryParametr
    {
        [XmlAttribute]
        public string nazwa { get; set; }

        [XmlText]
        public string Value { get; set; }
    }
}
