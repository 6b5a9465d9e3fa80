/*
 * Decides whether a payment for an order still has to run on the terminal or was already completed
 * there. It looks up the order's receipt and its last open transaction in storage. It then asks
 * the terminal for its last transaction and compares the external reference with the stored id. On
 * a match it closes the stored transaction and passes the terminal response to the caller's
 * callback. A busy terminal raises an exception, and any other outcome tells the caller to process
 * anew.
 */
using Brarovo.Front.Api.Exceptions;
using Brarovo.Front.Api.RendaVik.Enums;
using Brarovo.Front.Api.RendaVik.Extension;
using Brarovo.Front.Api.RendaVik.Interfaces;
using Brarovo.Front.Api.RendaVik.Models;
using Brarovo.Front.Api.RendaVik.Resources;
using Brarovo.Front.Api.RendaVik.Service.Storages;
using System;

namespace Brarovo.Front.Api.RendaVik.Service.Project.Validators
{
    internal sealed class TransactionValidator : ITransactionValidator
    {
        private readonly IPosBridgeReportOperation _posBridgeReport;
        private readonly ILog _log;
        private readonly IStorage _storage;

        public TransactionValidator(IPosBridgeReportOperation posBridgeReportOperation, IPluginContextWrapper pluginContext, IStorage storage)
        {
            _posBridgeReport = posBridgeReportOperation;
            _log = pluginContext.Log;
            _storage = storage;
        }

        /// <summary>
        /// Returns true only when the stored open transaction matches the terminal's last one;
        /// action is invoked in exactly that case, after storage is updated.
        /// </summary>
        public bool IsTransactionAlreadyProcessed(Guid? orderId, Guid transactionId, Action<Response> action)
        {
            _log.StartMethod();

            if (!orderId.HasValue)
            {
                _log.FinishMethod($"OrderId is null. Transaction {transactionId} is not registered in the database. Initiating transaction processing.");
                return false;
            }

            if (!_storage.TryGetReceiptByOrderId(orderId.Value, out Receipt receipt))
            {
                _log.FinishMethod($"The {transactionId} transaction is new and not registered in the database. Initiating transaction processing.");
                return false;
            }

            if (receipt.LastTransactionIsClosed())
            {
                _log.FinishMethod($"The last {transactionId} transaction in the database closed. Initiating transaction processing.");
                return false;
            }

            // The incoming transactionId is replaced by the stored one, so the terminal comparison
            // and later messages use the stored id; Guid.Empty means the receipt held no usable
            // last transaction.
            transactionId = receipt.GetLastGuidTransaction();
            if (transactionId == Guid.Empty)
            {
                _log.FinishMethod($"Transaction {transactionId} not found on storage. Initiating transaction processing.");
                return false;
            }

            var notCloseResponse = _posBridgeReport.LastTrxPosReportRequest();
            // A timeout is thrown as PaymentActionFailedException instead of returning false, so
            // the caller stops rather than starting a new payment on a busy terminal.
            if (notCloseResponse.InitializationStatus == PB_FN_RES.PB_FR_TIMEOUT)
            {
                _log.DebugError("The terminal is busy; check the terminal and try again.");
                throw new PaymentActionFailedException(Language.TerminalIsBusy, false);
            }

            if (notCloseResponse.IsNotSuccess || !notCloseResponse.TransactionResult.HasValue)
            {
                _log.FinishMethod("response.IsNotSuccess on terminal. Initiating transaction processing.");
                return false;
            }

            if (notCloseResponse.TransactionResult.Value.external_ref_id == transactionId)
            {
                _log.FinishMethod($"Transaction recovery skipped. Transaction {transactionId} has already been successfully processed on terminal.");

                // Storage is closed before the callback runs, so the transaction stays marked
                // closed even if action throws.
                _storage.CloseTransactionById(orderId.Value, transactionId);
                action(notCloseResponse);
                return true;
            }
            else
            {
                _log.FinishMethod($"Transaction {transactionId} not found on terminal. Initiating transaction processing.");
                return false;
            }
        }
    }
}
