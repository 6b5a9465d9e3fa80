/*
 * Builds the terminal receipt for a single card transaction. Create returns a Document without
 * markup when the response failed or carries no transaction result. Otherwise it stacks header,
 * body and footer elements made through IXElementCreator inside a doc element. The footer uses the
 * date and time reported by the terminal, not the local clock.
 */
using Brarovo.Front.Api.Data.Print;
using Brarovo.Front.Api.RendaVik.Extension;
using Brarovo.Front.Api.RendaVik.Interfaces;
using Brarovo.Front.Api.RendaVik.Models;
using System.Collections.Generic;
using System.Xml.Linq;

namespace Brarovo.Front.Api.RendaVik.Service.Project
{
    internal sealed class DocumentTransaction : IDocumentTransaction
    {
        private readonly IXElementCreator _xElementCreator;
        private readonly ILog _log;

        public DocumentTransaction
        (
            IPluginContextWrapper pluginContext,
            IXElementCreator xElementCreator
        )
        {
            _xElementCreator = xElementCreator;
            _log = pluginContext.Log;
        }

        public Document Create(Response response)
        {
            _log.StartMethod();

            // Unlike DocumentReport, the empty case leaves Markup unset rather than supplying an
            // empty doc element.
            if (response.IsNotSuccess || !response.TransactionResult.HasValue)
            {
                _log.FinishMethod("Empty Document");
                return new Document();
            }

            var doc = new Document
            {
                Markup = new XElement("doc", BuildMarkup(response.TransactionResult.Value))
            };

            _log.FinishMethod("document", doc);
            return doc;
        }

        private IEnumerable<XElement> BuildMarkup(PB_PAYAPP_TRXEND trx)
        {
            var list = new List<XElement>();

            list.AddRange(AddHeader());
            list.AddRange(AddBody(trx));
            list.AddRange(AddFooter(trx));

            return list;
        }

        private IEnumerable<XElement> AddHeader()
        {
            return new List<XElement>(2)
            {
                _xElementCreator.GetCenter("PEP Polskie ePlatnosti", "f0"),
                _xElementCreator.GetCenter("Wydruk z terminala", "f1")
            };
        }

        private IEnumerable<XElement> AddBody(PB_PAYAPP_TRXEND trx)
        {
            // The operation label is the fixed text SPRZEDAZ; the transaction type is not read
            // here. The amount goes through ToMoneyDecimal and is formatted N2 under the current
            // culture.
            return new List<XElement>(7)
            {
                _xElementCreator.GetPair("STAN:", $"{trx.STAN}"),
                _xElementCreator.GetPair("TID:", trx.tid),
                _xElementCreator.GetPair("MID:", trx.outlet_Id),
                _xElementCreator.GetLeft(trx.masked_pan_number),
                _xElementCreator.GetLeft("KARTA: " + trx.card_name),
                _xElementCreator.GetCenter("SPRZEDAZ", "f1"),
                _xElementCreator.GetPair("KWOTA:", $"{trx.amount.ToMoneyDecimal():N2} zt", "f1")
            };
        }

        private IEnumerable<XElement> AddFooter(PB_PAYAPP_TRXEND trx)
        {
            // The DateTime constructor throws ArgumentOutOfRangeException if the terminal's fields
            // form no valid date, for example a month of 0.
            var time = new System.DateTime
            (
                trx.trx_datetime.wYear,
                trx.trx_datetime.wMonth,
                trx.trx_datetime.wDay,
                trx.trx_datetime.wHour,
                trx.trx_datetime.wMinute,
                trx.trx_datetime.wSecond
            );

            return new List<XElement>(5)
            {
                _xElementCreator.GetLine(),
                _xElementCreator.GetLeft("Kod autoryzacji: " + trx.authorization_code),
                _xElementCreator.GetPair($"Data: {time:dd.MM.yyyy}", $"GODZINA: {time:HH:mm:ss}"),
                _xElementCreator.GetLeft($"Operator: {trx.operator_code}"),
                _xElementCreator.GetLeft("Dziękujemy za skorzystanie z płatności kartą")
            };
        }
    }
}
