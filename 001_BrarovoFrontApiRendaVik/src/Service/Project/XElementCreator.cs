/*
 * Produces the small XML elements that make up printable documents: left, right and center text,
 * label pairs, separator lines and QR codes. Each builder can wrap its element in an outer element
 * named by fontTags, which sets the font for that row.
 */
using Brarovo.Front.Api.RendaVik.Interfaces;
using System.Xml.Linq;

namespace Brarovo.Front.Api.RendaVik.Service.Project
{
    internal sealed class XElementCreator : IXElementCreator
    {
        private const string _defaultSizeQrCode = "small";
        private const string _defaultCorrectionQrCode = "high";

        public XElement GetLeft(string value, string fontTags = null)
        {
            var left = new XElement("left", value);

            return TryAddedFontTags(fontTags, left);
        }

        public XElement GetRight(string value, string fontTags = null)
        {
            var right = new XElement("right", value);

            return TryAddedFontTags(fontTags, right);
        }

        public XElement GetCenter(string value, string fontTags = null)
        {
            var center = new XElement("center", value);

            return TryAddedFontTags(fontTags, center);
        }

        /// <summary>
        /// Both sides become attributes, and XAttribute rejects null values, so both strings must
        /// be non-null.
        /// </summary>
        public XElement GetPair(string valueLeft, string valueRight, string fontTags = null)
        {
            var pair = new XElement
            (
                "pair",
                new XAttribute("left", valueLeft),
                new XAttribute("right", valueRight)
            );

            return TryAddedFontTags(fontTags, pair);
        }

        public XElement GetLine(string fontTags = null)
        {
            var line = new XElement("line");

            return TryAddedFontTags(fontTags, line);
        }

        /// <summary>
        /// The fontTags default is center, so by default the QR element sits inside a center
        /// element.
        /// </summary>
        public XElement GetQRCode(string qrCode, string sizeQr = _defaultSizeQrCode, string fontTags = "center", string correction = _defaultCorrectionQrCode)
        {
            var qr = new XElement("qrcode",
                new XAttribute("size", sizeQr),
                new XAttribute("correction", correction),
                qrCode
            );

            return TryAddedFontTags(fontTags, qr);
        }

        /// <summary>
        /// This Pair variant puts label and value in child elements rather than attributes and
        /// takes no fontTags.
        /// </summary>
        public XElement Pair(string label, string value)
        {
            return new XElement("pair",
                new XElement("left", label),
                new XElement("right", value)
            );
        }

        /// <summary>
        /// A null or empty tag returns the element unchanged; for example, GetCenter("Z Report",
        /// "f2") yields an f2 element that contains a center element holding the text Z Report.
        /// </summary>
        private static XElement TryAddedFontTags(string fontTags, XElement element)
        {
            if (!string.IsNullOrEmpty(fontTags))
                return new XElement(fontTags, element);

            return element;
        }
    }
}
