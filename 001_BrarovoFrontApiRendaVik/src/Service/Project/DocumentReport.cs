/*
 * Builds the printable X or Z report from a terminal response that lists many transactions. Create
 * returns a bare doc element when the response failed or holds no results. Otherwise it joins
 * header, body and footer elements made through IXElementCreator, in that order. The body groups
 * transactions by card name into sale lines and return lines, then prints sale, return and net
 * totals. The footer stamps the local time of printing, not any transaction time.
 */
using Brarovo.Front.Api.Data.Print;
using Brarovo.Front.Api.RendaVik.Enums;
using Brarovo.Front.Api.RendaVik.Extension;
using Brarovo.Front.Api.RendaVik.Interfaces;
using Brarovo.Front.Api.RendaVik.Models;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Brarovo.Front.Api.RendaVik.Service.Project
{
    internal sealed class DocumentReport : IDocumentReport
    {
        private readonly IXElementCreator _xElementCreator;
        private readonly ILog _log;

        public DocumentReport
        (
            IPluginContextWrapper pluginContext,
            IXElementCreator xElementCreator
        )
        {
            _xElementCreator = xElementCreator;
            _log = pluginContext.Log;
        }

        public Document Create(Response response, ReportType reportType)
        {
            _log.StartMethod();

            // Unlike DocumentTransaction, the empty case still sets Markup to an empty doc
            // element, so callers always receive markup.
            if (HasNoTransactionResults(response))
            {
                _log.FinishMethod("Empty Document");
                return new Document { Markup = new XElement("doc") };
            }

            var doc = new Document
            {
                Markup = new XElement("doc", BuildMarkup(response.TransactionResults, reportType))
            };

            _log.FinishMethod("document", doc);
            return doc;
        }

        private static bool HasNoTransactionResults(Response response)
        {
            // The null check runs before Count, so a successful response without a result list
            // returns true instead of throwing.
            return response.IsNotSuccess || response.TransactionResults is null || response.TransactionResults.Count == 0;
        }

        private IEnumerable<XElement> BuildMarkup(IReadOnlyList<PB_PAYAPP_TRXEND> transactionResults, ReportType reportType)
        {
            var list = new List<XElement>();

            list.AddRange(AddHeader(reportType));
            list.AddRange(AddBody(transactionResults));
            list.AddRange(AddFooter(transactionResults));

            return list;
        }

        private IEnumerable<XElement> AddHeader(ReportType reportType)
        {
            var nameReport = reportType == ReportType.XReport ? "X Report " : "Z Report";

            return new List<XElement>(2)
            {
                _xElementCreator.GetCenter("PEP Polskie ePlatnosci", "f0"),
                _xElementCreator.GetCenter(nameReport, "f2")
            };
        }

        private IEnumerable<XElement> AddBody(IReadOnlyList<PB_PAYAPP_TRXEND> transactionResults)
        {
            // Sale lines come before return lines, and each group is sorted by card name; amounts
            // use N2 under the current culture.
            var cardInfoSale = GetCardInfo(transactionResults, OperationType.Sell);
            var cardInfoReturn = GetCardInfo(transactionResults, OperationType.Return);

            var content = new List<XElement>();

            foreach (var cardInfo in cardInfoSale)
                content.Add(_xElementCreator.GetPair(cardInfo.CardName, string.Format("{0:N2}", cardInfo.Total)));

            foreach (var cardInfo in cardInfoReturn)
                content.Add(_xElementCreator.GetPair(cardInfo.CardName, string.Format("{0:N2} zwroty", cardInfo.Total)));

            // The capacity counts one column-header pair, the card lines, one separator and three
            // totals, i.e. 5 + content.Count; three sale cards and one return card give 9.
            var list = new List<XElement>(5 + content.Count)
            {
                _xElementCreator.GetPair(string.Empty, "KWOTA")
            };

            list.AddRange(content);
            list.Add(_xElementCreator.GetLine());
            // The totals split on trx_type 1 versus any other value, not on the OperationType
            // filter used for the card lines, and print with default decimal formatting. Example:
            // a sale whose ToMoneyDecimal amount is 10.00 and a return of 3.00 print 10.00, 3.00
            // and a closing balance of 7.00.
            list.Add(_xElementCreator.GetPair("Razem sprzedaż", $"{transactionResults.Where(x => x.trx_type == 1).Sum(x => x.amount.ToMoneyDecimal())}"));
            list.Add(_xElementCreator.GetPair("Razem zwroty", $"{transactionResults.Where(x => x.trx_type != 1).Sum(x => x.amount.ToMoneyDecimal())}"));
            list.Add(_xElementCreator.GetPair("Saldo końcowe", $"{transactionResults.Sum(x => x.trx_type == 1 ? x.amount.ToMoneyDecimal() : -x.amount.ToMoneyDecimal())}"));

            return list;
        }

        /// <summary>
        /// Grouping uses default string equality, so card names that differ in case or spacing
        /// produce separate lines.
        /// </summary>
        private static IOrderedEnumerable<CardInfo> GetCardInfo(IReadOnlyList<PB_PAYAPP_TRXEND> transactionResults, OperationType operationType) =>
            transactionResults
                .Where(x => x.trx_type == (int)operationType)
                .GroupBy(transaction => transaction.card_name)
                .Select(groupBy => CardInfo.Create(groupBy))
                .OrderBy(cardInfo => cardInfo.CardName);

        private IEnumerable<XElement> AddFooter(IReadOnlyList<PB_PAYAPP_TRXEND> transactionResults)
        {
            // The clock is read at print time, so printing the same response again shows a new
            // date and time.
            var time = System.DateTime.Now;

            return new List<XElement>(3)
            {
                _xElementCreator.GetPair($"Data: {time:dd.MM.yyyy}", $"GODZINA: {time:HH:mm:ss}"),
                _xElementCreator.GetCenter("SALDA LIZGINIE"),
                _xElementCreator.GetCenter("PROSIMY ZACHOWC WORKI")
            };
        }
    }
}
