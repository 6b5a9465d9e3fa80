/*
 * Runs sell and reversal operations on the payment terminal through PosBridgeApi. Each method
 * converts the decimal sum to cents, stores OnTransactionEnd in the shared _trxEndCallback field
 * and logs the call arguments. It then runs the API call through DoOperation and blocks on the
 * result. Both calls pass PB_TF_AMOUNT_EDIT_DISABLE, so the logs show flags 32768 (1 << 15).
 */
using Brarovo.Front.Api.RendaVik.Enums;
using Brarovo.Front.Api.RendaVik.Extension;
using Brarovo.Front.Api.RendaVik.Interfaces;
using Brarovo.Front.Api.RendaVik.Models;
using Brarovo.Front.Api.UI;
using System;

namespace Brarovo.Front.Api.RendaVik.Service.PosApi
{
    /// <summary>
    /// Класс, который реализует " <see cref="IPosBridgePaymentOperation"/>" и отправляет набор (sell и return) операций в терминал.
    /// </summary>
    internal sealed class PosBridgePaymentOperation : PosBridgeBase, IPosBridgePaymentOperation
    {

        /// <param name="serviceProvider">Экземпляр <see cref="IServiceProvider"/>.</param>
        public PosBridgePaymentOperation(IServiceProvider serviceProvider)
            :base(serviceProvider)
        {

        }

        public Response Sell(decimal sum, IViewManager viewManager, Guid transactionId, uint cb_amount = 0, string payment_title = null)
        {
            _log.StartMethod();
            // For example, 25.50 becomes 2550; fractions of a cent round away from zero.
            uint amount = sum.ToCents();
            // The field must be set before DoOperation runs, because the lambda reads
            // _trxEndCallback at the moment it executes, not when it is created.
            _trxEndCallback = OnTransactionEnd;
            _log.DebugInfo($"PosBridgeApi.{nameof(PosBridgeApi.PayAppSell)}({nameof(_trxEndCallback)},amount: {amount},{nameof(cb_amount)}: {cb_amount},{nameof(payment_title)}: {payment_title}!,flags: {(uint)PB_APPTRX_FLAGS.PB_TF_AMOUNT_EDIT_DISABLE},operator_code: {_settingsService.OperatorCode})");
            // Result blocks the calling thread until DoOperation's task finishes, and any
            // exception from that task arrives wrapped in an AggregateException.
            Response response = DoOperation(() => PosBridgeApi.PayAppSell(_trxEndCallback, amount, cb_amount, payment_title, (uint)PB_APPTRX_FLAGS.PB_TF_AMOUNT_EDIT_DISABLE, _settingsService.OperatorCode), viewManager, transactionId).Result;
            _log.FinishMethod();
            return response;
        }

        public Response Reversal(decimal sum, uint stan, IViewManager viewManager)
        {
            _log.StartMethod();
            _trxEndCallback = OnTransactionEnd;
            uint amount = sum.ToCents();
            _log.DebugInfo($"PosBridgeApi.{nameof(PosBridgeApi.PayAppReversal)}({nameof(_trxEndCallback)}, {nameof(amount)}: {amount}, {nameof(stan)}: {stan}, flags: {(uint)PB_APPTRX_FLAGS.PB_TF_AMOUNT_EDIT_DISABLE}, operator_code: {_settingsService.OperatorCode})");
            // Unlike Sell, no transaction id is passed to DoOperation, and stan is sent to the
            // terminal unchanged.
            Response response = DoOperation(() => PosBridgeApi.PayAppReversal(_trxEndCallback, amount, stan, (uint)PB_APPTRX_FLAGS.PB_TF_AMOUNT_EDIT_DISABLE, _settingsService.OperatorCode), viewManager).Result;
            _log.FinishMethod();
            return response;
        }
    }
}
