using System.Xml.Linq;

namespace Brarovo.Front.Api.RendaVik.Interfaces
{
    /// <summary>
    /// Printer markup elements; a fontTags name wraps the element.
    /// </summary>
    internal interface IXElementCreator
    {
        XElement GetLeft(string value, string fontTags = null);
        XElement GetCenter(string value, string fontTags = null);
        XElement GetPair(string valueLeft, string valueRight, string fontTags = null);
        XElement GetLine(string fontTags = null);
    }
}
