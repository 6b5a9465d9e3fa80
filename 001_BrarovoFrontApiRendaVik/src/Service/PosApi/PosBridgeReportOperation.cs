/*
 * Runs X and Z reports and the last-transaction report request against the terminal. The report
 * methods first fetch report data with OnReportTransactionEnd as the callback and build a Document
 * through IDocumentReport. They print it to the report printer or, if there is none, to the
 * receipt printer. The Z report then sends the end-of-day request and returns that response
 * instead of the report data. Every terminal call blocks on its task's Result.
 */
using System;
using Brarovo.Front.Api.Data.Print;
using Brarovo.Front.Api.RendaVik.Enums;
using Brarovo.Front.Api.RendaVik.Extension;
using Brarovo.Front.Api.RendaVik.Interfaces;
using Brarovo.Front.Api.RendaVik.Models;
using Brarovo.Front.Api.UI;

namespace Brarovo.Front.Api.RendaVik.Service.PosApi
{
    /// <inheritdoc cref="IPosBridgeReportOperation" />
    internal sealed class PosBridgeReportOperation : PosBridgeBase, IPosBridgeReportOperation
    {
        /// <summary>
        /// Turns report responses into printable documents; it is set once in the constructor.
        /// </summary>
        private IDocumentReport _documentReport;

        /// <param name="serviceProvider">Экземпляр <see cref="IServiceProvider"/>.</param>
        /// <param name="documentReport">класс Report</param>
        public PosBridgeReportOperation(IServiceProvider serviceProvider, IDocumentReport documentReport)
            :base(serviceProvider)
        {
            _documentReport = documentReport;
        }

        public Response DoXReport(IViewManager viewManager)
        {
            _log.StartMethod();
            Response response = GetReportData(viewManager);
            Document document = _documentReport.Create(response, ReportType.XReport);
            PrintDocument(document);
            // A null TransactionResults is logged as count 0.
            _log.FinishMethod($"count {response.TransactionResults?.Count ?? 0}");
            // Returns the report data response itself; nothing more is sent to the terminal after
            // printing.
            return response;
        }

        public Response DoZReport(IViewManager viewManager)
        {
            _log.StartMethod();
            Response response = GetReportData(viewManager);
            Document document = _documentReport.Create(response, ReportType.ZReport);
            // Printing happens before the end-of-day request, so the report is already printed
            // even if that request fails afterwards.
            PrintDocument(document);
            // GetReportData left OnReportTransactionEnd in the field, so the normal callback must
            // be restored before the end-of-day request.
            _trxEndCallback = OnTransactionEnd;
            _log.DebugInfo($"PosBridgeApi.{nameof(PosBridgeApi.PayAppEodRequest)}({nameof(_trxEndCallback)}, operator_code: {_settingsService.OperatorCode})");
            Response responseClosed = DoOperation(() => PosBridgeApi.PayAppEodRequest(_trxEndCallback, _settingsService.OperatorCode), viewManager).Result;
            _log.FinishMethod(nameof(responseClosed), responseClosed);
            return responseClosed;
        }

        public Response LastTrxPosReportRequest()
        {
            _log.StartMethod();
            _trxEndCallback = OnTransactionEnd;
            _log.DebugInfo($"PosBridgeApi.{nameof(PosBridgeApi.PayAppLastTrxPosReportRequest)}({nameof(_trxEndCallback)})");
            // Called without a view manager or a transaction id.
            Response response = DoOperation(() => PosBridgeApi.PayAppLastTrxPosReportRequest(_trxEndCallback)).Result;
            _log.FinishMethod(nameof(response), response);
            return response;
        }

        private void PrintDocument(Document document)
        {
            _log.StartMethod(nameof(document), document);
            // GetReportPrinter is preferred; TryGetReceiptChequePrinter is used only when
            // GetReportPrinter returns null.
            IPrinterQueueRef reportPrinter = _pluginContext.Operation.GetReportPrinter() ?? _pluginContext.Operation.TryGetReceiptChequePrinter();
            _pluginContext.Operation.Print(reportPrinter, document);
        }

        private Response GetReportData(IViewManager viewManager)
        {
            _log.StartMethod();
            // Always false here, and logged as eod_report.
            bool dataFromLastClosed = false;
            // OnReportTransactionEnd stays in the field after this call, so any later terminal
            // call must set its own callback first.
            _trxEndCallback = OnReportTransactionEnd;
            _log.DebugInfo($"PosBridgeApi.{nameof(PosBridgeApi.PayAppPosReportRequest)}({nameof(_trxEndCallback)},eod_report: {dataFromLastClosed})");
            Response response = DoReportOperation(() =>
            {
                uint count;
                // The lambda returns the API result together with the count written to its out
                // parameter, and DoReportOperation receives both as one tuple.
                return (PosBridgeApi.PayAppPosReportRequest(_trxEndCallback, dataFromLastClosed, out count), count);
            }, viewManager).Result;
            _log.FinishMethod(nameof(response), response);
            return response;
        }
    }
}
