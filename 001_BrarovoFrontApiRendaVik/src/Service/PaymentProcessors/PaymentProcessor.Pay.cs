/*
 * Handles the sale half of the card payment flow through the terminal bridge. A transaction the
 * validator reports as already processed is finished through DoEndTransaction and never sold
 * again. Otherwise a receipt record is saved, the sale is sent to the terminal, and the record is
 * closed only after a successful answer. DoEndTransaction then stores the terminal data on the
 * payment context and prints the slip.
 */
using System;
using Brarovo.Front.Api.Data.Common;
using Brarovo.Front.Api.Data.Orders;
using Brarovo.Front.Api.Data.Organization;
using Brarovo.Front.Api.Data.Payments;
using Brarovo.Front.Api.Data.Security;
using Brarovo.Front.Api.Exceptions;
using Brarovo.Front.Api.RendaVik.Extension;
using Brarovo.Front.Api.RendaVik.Models;
using Brarovo.Front.Api.UI;

namespace Brarovo.Front.Api.RendaVik.Service.PaymentProcessors
{
    internal sealed partial class PaymentProcessor
    {
        /// <summary>
        /// Выполняет оплату блюд RendaVik
        /// </summary>
        /// <param name="sum"></param>
        /// <param name="order"></param>
        /// <param name="paymentItem"></param>
        /// <param name="transactionId"></param>
        /// <param name="pointOfSale"></param>
        /// <param name="cashier"></param>
        /// <param name="operationService"></param>
        /// <param name="printer"></param>
        /// <param name="viewManager"></param>
        /// <param name="context"></param>
        /// <exception cref="PaymentActionFailedException"></exception>
        public void Pay(decimal sum, IOrder order, IPaymentItem paymentItem, Guid transactionId,
            IPointOfSale pointOfSale, IUser cashier, IOperationService operationService, IReceiptPrinter printer,
            IViewManager viewManager, IPaymentDataContext context)
        {
            _log.StartMethod($"sum :{sum}. order.id :{order.Id}. transactionId: {transactionId}");
            // The lambda hands DoEndTransaction to the validator, so a repeated transaction id can
            // still be completed on the context and printed without a second sale.
            if (_transactionValidator.IsTransactionAlreadyProcessed(order.Id, transactionId, response => DoEndTransaction(context, response)))
            {
               _log.FinishMethod();
               return;
            }
            
            // The receipt record is written before the terminal is contacted. If the sale fails or
            // is interrupted, the record stays unclosed because CloseTransactionById below is
            // never reached.
            _storage.SaveReceipt(order.Id, transactionId, order.Number, sum);
            // The same transactionId goes to the terminal, tying the sale to the stored receipt
            // and to the duplicate check above.
            var response = _posBridgePayment.Sell(sum, viewManager, transactionId);
            
            // On failure nothing is printed or written to the context. The exception carries the
            // terminal's error text back to the caller.
            if (response.IsNotSuccess)
            {
                _log.DebugError("Error pay " + response.Error);
                throw new PaymentActionFailedException(response.Error);
            }
            // The record is closed before printing, so a printing error cannot leave a successful
            // sale looking unfinished in storage.
            _storage.CloseTransactionById(order.Id, transactionId);
            DoEndTransaction(context, response);
            _log.FinishMethod();
        }


     }
}
