using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using System.IO;

namespace PePTerminalNet
{

    public class XML
    {
        /// <summary>
        /// The root name and the property names become the element and attribute names the caller
        /// parses, so renaming a property changes the XML.
        /// </summary>
        [Serializable]
        [XmlRoot("DANE_OPERACJI")]
        public class XMLOperacja
        {
            /// <summary>
            /// dcc_data is always created, so the dcc_data element always appears in the output.
            /// When no currency conversion data was set, it is written as an empty element.
            /// </summary>
            public XMLOperacja()
            {
                this.dcc_data = new DCCData();
            }

            /// <summary>
            /// Every value is a string, so each caller decides its formatting. A property left null
            /// is omitted from the XML rather than written as an empty attribute.
            /// </summary>
            [XmlAttribute]
            public string amount { get; set; }
            [XmlAttribute]
            public string amount_cb { get; set; }
            [XmlAttribute]
            public string auth_mode { get; set; }
            [XmlAttribute]
            public string authorization_code { get; set; }
            [XmlAttribute]
            public string card_holder_auth_entity { get; set; }
            [XmlAttribute]
            public string card_holder_auth_method { get; set; }
            [XmlAttribute]
            public string card_holder_input_method { get; set; }
            [XmlAttribute]
            public string card_name { get; set; }
            [XmlElement]
            public DCCData dcc_data { get; set; }
            [XmlAttribute]
            public string masked_pan_number { get; set; }
            [XmlAttribute]
            public string operator_code { get; set; }
            [XmlAttribute]
            public string STAN { get; set; }
            [XmlAttribute]
            public string tid { get; set; }
            [XmlAttribute]
            public string trx_datetime { get; set; }
            [XmlAttribute]
            public string trx_type { get; set; }
        }

        /// <summary>
        /// Written as the dcc_data child element of DANE_OPERACJI. Each property becomes an
        /// attribute, and any attribute whose value is null is left out.
        /// </summary>
        public class DCCData
        {
            /* 
           amount 	 Kwota do obciążenia w walucie DCC *
dcc_decimal_digits	Ilość miejsc dziesiętnych *
           currency_code 	 Kod waluty DCC *
dcc_currency_rate	Kurs waluty DCC *
dcc_fee_descripion	Opis prowizji DCC *
                     */
            [XmlAttribute]
            public string dcc_currency_amount { get; set; }
            [XmlAttribute]
            public string dcc_decimal_digits { get; set; }
            [XmlAttribute]
            public string dcc_currency_code { get; set; }
            [XmlAttribute]
            public string dcc_currency_rate { get; set; }
            [XmlAttribute]
            public string dcc_fee_descripion { get; set; }
        }

        /// <summary>
        /// Serializes obiekt as typ into indented XML with a declaration and no namespace
        /// attributes. The result is returned as a string with no leading byte order mark.
        /// </summary>
        public static string OBJToXml(Type typ, object obiekt)
        {
            try
            {
                var ns = new XmlSerializerNamespaces();
                // Mapping an empty prefix to an empty namespace keeps XmlSerializer from adding
                // its default xmlns:xsi and xmlns:xsd attributes to the root element.
                ns.Add("", "");
                XmlSerializer xs = new XmlSerializer(typ, "");
                MemoryStream ms = new MemoryStream();
                XmlWriterSettings xWriterSettings = new XmlWriterSettings();
                // With Encoding.UTF8 the writer puts the preamble before the XML declaration, and
                // the declaration states encoding="utf-8" even though the string returned is .NET
                // text.
                xWriterSettings.Encoding = Encoding.UTF8;
                xWriterSettings.Indent = true;
                XmlWriter wtr = XmlWriter.Create(ms, xWriterSettings);
                xs.Serialize(wtr, obiekt, ns);
                // Decoding the three-byte UTF-8 preamble yields the single character U+FEFF.
                // GetString keeps that character at the start of the decoded stream text.
                String bom = Encoding.UTF8.GetString(Encoding.UTF8.GetPreamble());
                string result = Encoding.UTF8.GetString(ms.ToArray());
                // Without this removal, the first character of the returned text would be U+FEFF
                // rather than the '<' of the declaration.
                if (result.StartsWith(bom))
                {
                    result = result.Remove(0, bom.Length);
                }
                return result;
            }
            catch (Exception e)
            {

                throw e;
            }
        }

    }
    /// <summary>
    /// COM clients bind to this interface by its Guid and call its methods by slot order. Changing
    /// the Guid, reordering methods or altering a signature breaks clients built against it.
    /// </summary>
    [ComVisible(true)]
    [Guid("747A2157-F73A-4061-9BFB-3CB91D8620AD")]
    public interface IPePTerminal
    {
        /// <summary>
        /// Zwraca wersje biblioteki
        /// </summary>
        /// <returns></returns>
        string Wersja();

        /// <summary>
        /// Testuje połączenie z terminalem
        /// </summary>
        /// <param name="tid">id terminala</param>
        /// <param name="LogFolder">sciezka do voima log w postaci: c:\x\x\log.txt</param>
        /// <param name="PtrStatusChange">wskaznik na callback informujacy o statusie sprzedaży</param>
        /// <param name="komunikat">out parm komunikat z terminala</param>
        /// <returns>Zero wszystko ok, -10 - processing, -1 bledne parametry, -2 Initialization, -3 ConnectionTest, -4 CallBack error</returns>
        int TEST_CONN(string tid, string LogFolder, int PtrStatusChange, out string komunikat);

        /// <summary>
        /// Procedura wykonująca transakcję sell
        /// </summary>
        /// <param name="tid">id terminala</param>
        /// <param name="amount">kwota 0,20 zł = 20</param>
        /// <param name="LogFolder">sciezka do voima log w postaci: c:\x\x\log.txt</param>
        /// <param name="PtrStatusChange">wskaznik na callback informujacy o statusie sprzedaży</param>
        /// <param name="StatOperation">out parm sukces/porazka - to co wyslal callback SuccessSell / FailSell /ErreSell</param>
        /// <param name="DataOperation">out parm dane z operacji - to przesłał callback xml zawierający opis operacji</param>
        /// <param name="komunikat">out parm komunikat jeżeli wystąpił wyjątek przeglądaj EXcepLog.txt w katalogu z biblioteka</param>
        /// <returns>Zero wszystko ok, -10 - processing, -1 bledne parametry, -2 Initialization, -3 ConnectionTest, -4 SuccessSell failed, -5 FailSell failed, -6 ErrorSell, -7 CardHolderCancel, -8 CallBack error, 4 PayAppSell failed, 5 wyjatek</returns>
        int SALE(string tid, int amount, string LogFolder, int PtrStatusChange, out string StatOperation, out string DataOperation, out string komunikat);

        /// <summary>
        /// Procedura wykonująca transakcję reversal
        /// </summary>
        /// <param name="tid">id terminala</param>
        /// <param name="amount">kwota 0,20 zł = 20</param>
        /// <param name="LogFolder">sciezka do voima log w postaci: c:\x\x\log.txt</param>
        /// <param name="PtrStatusChange">wskaznik na callback informujacy o statusie sprzedaży</param>
        /// <param name="StatOperation">out parm sukces/porazka - to co wyslal callback SuccessSell / FailSell /ErreSell</param>
        /// <param name="DataOperation">out parm dane z operacji - to przesłał callback xml zawierający opis operacji</param>
        /// <param name="komunikat">out parm komunikat jeżeli wystąpił wyjątek przeglądaj EXcepLog.txt w katalogu z biblioteka</param>
        /// <returns>Zero wszystko ok, -10 - processing, -1 bledne parametry, -2 Initialization, -3 ConnectionTest, -4 SuccessSell failed, -5 FailSell failed, -6 ErrorSell, -7 CardHolderCancel, -8 CallBack error, 4 PayAppSell failed, 5 wyjatek</returns>
        int REVERSAL(string tid, int amount, int IdPlatnosci, string LogFolder, int PtrStatusChange, out string StatOperation, out string DataOperation, out string komunikat);

        /// <summary>
        /// Procedura wykonująca transakcję refund
        /// </summary>
        /// <param name="tid">id terminala</param>
        /// <param name="amount">kwota 0,20 zł = 20</param>
        /// <param name="LogFolder">sciezka do voima log w postaci: c:\x\x\log.txt</param>
        /// <param name="PtrStatusChange">wskaznik na callback informujacy o statusie sprzedaży</param>
        /// <param name="StatOperation">out parm sukces/porazka - to co wyslal callback SuccessSell / FailSell /ErreSell</param>
        /// <param name="DataOperation">out parm dane z operacji - to przesłał callback xml zawierający opis operacji</param>
        /// <param name="komunikat">out parm komunikat jeżeli wystąpił wyjątek przeglądaj EXcepLog.txt w katalogu z biblioteka</param>
        /// <returns>Zero wszystko ok, -10 - processing, -1 bledne parametry, -2 Initialization, -3 ConnectionTest, -4 SuccessSell failed, -5 FailSell failed, -6 ErrorSell, -7 CardHolderCancel, -8 CallBack error, 4 PayAppSell failed, 5 wyjatek</returns>
        int REFUND(string tid, int amount, string LogFolder, int PtrStatusChange, out string StatOperation, out string DataOperation, out string komunikat);
    }
    public delegate void StatusChange(string txt);
}
