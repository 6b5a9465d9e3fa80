/*
 * Implements the payment system interface the host calls for this plugin. Pay and ReturnPayment,
 * in the other parts of the class, do the real work. In this part, the silent and emergency paths
 * either do nothing, return false, or throw NotImplementedException. DoEndTransaction is the
 * shared last step of both payment paths and of the duplicate handling in the validator. It copies
 * the terminal result onto the payment context and prints a slip built from the response.
 */
using System;
using Brarovo.Front.Api.Data.Orders;
using Brarovo.Front.Api.Data.Organization;
using Brarovo.Front.Api.Data.Payments;
using Brarovo.Front.Api.Data.Security;
using Brarovo.Front.Api.RendaVik.Extension;
using Brarovo.Front.Api.RendaVik.Interfaces;
using Brarovo.Front.Api.RendaVik.Models;
using Brarovo.Front.Api.RendaVik.Resources;
using Brarovo.Front.Api.RendaVik.Service.PosApi;
using Brarovo.Front.Api.RendaVik.Service.Project;
using Brarovo.Front.Api.RendaVik.Service.Storages;
using Brarovo.Front.Api.UI;

namespace Brarovo.Front.Api.RendaVik.Service.PaymentProcessors
{
    internal sealed partial class PaymentProcessor : IPaymentProcessor
    {
        /// <summary>
        /// Supplies the log and the host operations used to find a printer and print.
        /// </summary>
        private IPluginContextWrapper _pluginContext;
        /// <summary>
        /// Builds the printable slip from a terminal response in DoEndTransaction.
        /// </summary>
        private IDocumentTransaction _documentTransaction;
        private readonly IPosBridgePaymentOperation _posBridgePayment;
        private readonly ITransactionValidator _transactionValidator;
        private readonly ILog _log;
        private readonly IStorage _storage;

        /// <summary>
        /// All dependencies come from the container as singletons, so every payment call shares one
        /// storage and one validator instance.
        /// </summary>
        public PaymentProcessor(IPosBridgePaymentOperation posBridgePaymentOperation,
            IPluginContextWrapper pluginContext,
            IDocumentTransaction documentManager, 
            ITransactionValidator transactionValidator,
            IStorage storage)
        {
            _pluginContext = pluginContext;
            _documentTransaction = documentManager;
            _posBridgePayment = posBridgePaymentOperation;
            _transactionValidator = transactionValidator;
            // The log is taken from the plugin context once, so it must be available when the
            // container creates this class.
            _log = _pluginContext.Log;
            _storage = storage;
        }
        
        
        /// <summary>
        /// Выполняет проверку возможности выполнения тихой оплаты. Возвращает false - чтобы всегда использовались Order-таблицы
        /// </summary>
        /// <param name="sum"></param>
        /// <param name="orderId"></param>
        /// <param name="paymentTypeId"></param>
        /// <param name="context"></param>
        /// <returns></returns>
        public bool CanPaySilently(decimal sum, Guid? orderId, Guid paymentTypeId, IPaymentDataContext context)
        {
            return false;
        }

        /// <summary>
        /// The interface requires this hook, but nothing is collected here. The terminal gathers
        /// card data during Sell or Reversal.
        /// </summary>
        public void CollectData(Guid orderId, Guid paymentTypeId, IUser cashier, IReceiptPrinter printer, IViewManager viewManager,
            IPaymentDataContext context)
        {
        }

        /// <summary>
        /// The interface requires this hook. Its body is empty.
        /// </summary>
        public void EmergencyCancelPayment(decimal sum, Guid? orderId, Guid paymentTypeId, Guid transactionId,
            IPointOfSale pointOfSale, IUser cashier, IReceiptPrinter printer, IViewManager viewManager,
            IPaymentDataContext context)
        {
        }

        public void EmergencyCancelPaymentSilently(decimal sum, Guid? orderId, Guid paymentTypeId, Guid transactionId,
            IPointOfSale pointOfSale, IUser cashier, IReceiptPrinter printer, IPaymentDataContext context)
        {
            throw new NotImplementedException(Language.EmergencyCancelPaymentSilentlyNotImplemented);
        }

        public void OnPaymentAdded(IOrder order, IPaymentItem paymentItem, IUser cashier, IOperationService operationService,
            IReceiptPrinter printer, IViewManager viewManager, IPaymentDataContext context)
        {
        }

        public void OnPaymentDeleting(IOrder order, IPaymentItem paymentItem, IUser cashier, IOperationService operationService,
            IReceiptPrinter printer, IViewManager viewManager, IPaymentDataContext context)
        {
        }

        /// <summary>
        /// This hook always returns false.
        /// </summary>
        public bool OnPreliminaryPaymentEditing(IOrder order, IPaymentItem paymentItem, IUser cashier, IOperationService operationService,
            IReceiptPrinter printer, IViewManager viewManager, IPaymentDataContext context)
        {
            return false;
        }

        public void PaySilently(decimal sum, IOrder order, IPaymentItem paymentItem, Guid transactionId,
            IPointOfSale pointOfSale, IUser cashier, IReceiptPrinter printer, IPaymentDataContext context)
        {
            throw new NotImplementedException();
        }

        public void ReturnPaymentSilently(decimal sum, Guid? orderId, Guid paymentTypeId, Guid transactionId,
            IPointOfSale pointOfSale, IUser cashier, IReceiptPrinter printer, IPaymentDataContext context)
        {
            throw new NotImplementedException(Language.ReturnPaymentSilentlyNotImplemented);
        }

        public void ReturnPaymentWithoutOrder(decimal sum, Guid? orderId, Guid paymentTypeId,
            IPointOfSale pointOfSale, IUser cashier, IReceiptPrinter printer, IViewManager viewManager)
        {
            throw new NotImplementedException(Language.ReturnPaymentWithoutOrderNotImplemented);
        }

        /// <summary>
        /// Ключ оплаты.потомучто записи по чекам в таблицу PaymentTransaction записываются там в одном экземпляре 
        /// </summary>
        public string PaymentSystemKey => GlobalConst.NamePlugin;
        
        /// <summary>
        /// ключ работает в паре с PaymentSystemKey
        /// </summary>
        public string PaymentSystemName => GlobalConst.NamePlugin;

        /// <summary>
        /// Completes a processed transaction by storing the terminal result on the context and
        /// printing a slip.
        /// </summary>
        private void DoEndTransaction(IPaymentDataContext context, Response response)
        {
            _log.StartMethod();
            // A response without a TransactionResult still gets printed below. Only the context
            // updates are skipped.
            if (response.TransactionResult.HasValue)
            {
                var tr = response.TransactionResult.Value;
                // The STAN is saved as text so that ReturnPayment can read it back with
                // uint.TryParse as the rollback data.
                var stan = tr.STAN.ToString();
                _log.DebugInfo($"context?.SetRollbackData({stan})");
                // The null-conditional call lets a caller pass no context and still get a printed
                // slip.
                context?.SetRollbackData(stan);
                var maks = tr.masked_pan_number;
                var banking = tr.card_name;
                _log.DebugInfo($"context?.SetInfoForReports({maks}, {banking})");
                // The masked card number and card name are stored for host reports.
                context?.SetInfoForReports(maks, banking);
            }
            // The slip goes to the printer the host reports for receipt cheques, not to the
            // printer passed into Pay or ReturnPayment.
            var printerQueue = _pluginContext.Operation.TryGetReceiptChequePrinter();
            _pluginContext.Operation.Print(printerQueue, _documentTransaction.Create(response));
            _log.FinishMethod();
        }
    }
}
