using System.IO;
using System.Xml.Serialization;

namespace Dravodor.PodgladPlikow.XmlObjects
{
    /// <summary>
    /// The list of files given to the form: &lt;Files&gt;&lt;File&gt;path&lt;/File&gt;...&lt;/Files&gt;.
    /// </summary>
    [XmlRoot("Files")]
    public class Files
    {
        [XmlElement("File")]
        public string[] File { get; set; }

        public static Files Deserialize(string xml)
        {
            using (var reader = new StringReader(xml))
                return (Files)new XmlSerializer(typeof(Files)).Deserialize(reader);
        }
    }
}
