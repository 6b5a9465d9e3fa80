using System.Collections.Generic;
using Brarovo.Front.Api.RendaVik.Enums;
using Brarovo.Front.Api.RendaVik.Resources;
using Newtonsoft.Json;

namespace Brarovo.Front.Api.RendaVik.Models
{
    /// <summary>
    /// Результат выполнения операции.
    /// </summary>
    internal sealed class Response
    {
        /// <summary>
        /// Текст сообщения.
        /// </summary>
        [JsonProperty]
        internal string Error { get; private set; } = string.Empty;

        /// <summary>
        /// Only JSON deserialization uses this constructor to restore every field. Code creates
        /// responses only through Ok, OkReport and Fail.
        /// </summary>
        [JsonConstructor]
        private Response(PB_FN_RES initializationStatus,
            PB_TRX_STATUS transactionStatus,
            PB_PAYAPP_TRXEND? transactionResult,
            bool isSuccess,
            string error,
            IReadOnlyList<PB_PAYAPP_TRXEND> transactionResults = null)
        {
            InitializationStatus = initializationStatus;
            TransactionResults = transactionResults;
            TransactionStatus = transactionStatus;
            TransactionResult = transactionResult;
            IsSuccess = isSuccess;
            Error = error;
        }

        /// <summary>
        /// Возвращаемый результат вызываемой функции.
        /// </summary>
        [JsonProperty]
        internal PB_FN_RES InitializationStatus { get; private set; }

        /// <summary>
        /// Статус транзакции.
        /// </summary>
        [JsonProperty]
        internal PB_TRX_STATUS TransactionStatus { get; private set; }

        /// <summary>
        /// Результат проведения транзакции.
        /// </summary>
        [JsonProperty]
        internal PB_PAYAPP_TRXEND? TransactionResult { get; private set; }

        /// <summary>
        /// Результаты проведения транзакций.
        /// </summary>
        [JsonProperty]
        internal IReadOnlyList<PB_PAYAPP_TRXEND> TransactionResults { get; private set; }

        /// <summary>
        /// Результат выполнения операции.
        /// </summary>
        [JsonProperty]
        internal bool IsSuccess { get; private set; }

        /// <summary>
        /// Результат выполнения операции.
        /// </summary>
        internal bool IsNotSuccess =>  !IsSuccess;

        /// <summary>
        /// Создает успешный ответ.
        /// </summary>
        /// <param name="transactionStatus">Статус транзакции.</param>
        /// <param name="transactionResult">Результат транзакции. </param>
        internal static Response Ok(PB_TRX_STATUS transactionStatus, PB_PAYAPP_TRXEND? transactionResult)
        {
            // Both PB_TS_OK and PB_TS_OK_REPORT_DATA count as success. Any other status becomes a
            // failure.
            var isSuccess = transactionStatus ==PB_TRX_STATUS.PB_TS_OK || transactionStatus == PB_TRX_STATUS.PB_TS_OK_REPORT_DATA;
            // On failure the message is the resource whose name equals the status enum member
            // name. ResourceManager.GetString returns null when no such resource exists.
            // InitializationStatus is PB_FR_ERROR here, unlike Fail(PB_TRX_STATUS, ...).
            return isSuccess
                ? new Response(PB_FN_RES.PB_FR_OK, transactionStatus, transactionResult, true, string.Empty)
                : Fail(Language.ResourceManager.GetString(transactionStatus.ToString()), PB_FN_RES.PB_FR_ERROR, transactionStatus, transactionResult);
        }

        /// <summary>
        /// Создает успешный ответ.
        /// </summary>
        /// <param name="result">Результат.</param>
        internal static Response Ok(PB_FN_RES result)
        {
            // A non-OK function result is passed to Fail(PB_FN_RES), which looks up the message by
            // the enum name.
            return result == PB_FN_RES.PB_FR_OK
                ? new Response(PB_FN_RES.PB_FR_OK, PB_TRX_STATUS.PB_TS_OK, null, true, string.Empty)
                : Fail(result);
        }

        /// <summary>
        /// Создает успешный ответ.
        /// </summary>
        /// <param name="transactionResults">Результат.</param>
        internal static Response OkReport(IReadOnlyList<PB_PAYAPP_TRXEND> transactionResults)
        {
            // This is always a success with status PB_TS_OK_REPORT_DATA. TransactionResult stays
            // null and the data is carried only in TransactionResults.
            return new Response(PB_FN_RES.PB_FR_OK, PB_TRX_STATUS.PB_TS_OK_REPORT_DATA, null, true, string.Empty,
                transactionResults);
        }

        /// <summary>
        /// Создает неудачный результат.
        /// </summary>
        /// <param name="message">Текст ошибки.</param>
        /// <param name="initializationStatus">Результат выполнения функции инициализации.</param>
        /// <param name="transactionStatus">Статус выполнения транзакции.</param>
        /// <param name="transactionResult">Результат проведения транзакции.</param>
        internal static Response Fail(string message, PB_FN_RES initializationStatus, PB_TRX_STATUS transactionStatus, PB_PAYAPP_TRXEND? transactionResult)
        {
            // The caller chooses both statuses, so InitializationStatus may be PB_FR_OK even
            // though IsSuccess is false.
            return new Response(initializationStatus, transactionStatus, transactionResult, false, message);
        }

        /// <summary>
        /// Создает неудачный результат.
        /// </summary>
        /// <param name="message">Текст ошибки.</param>
        internal static Response Fail(string message)
        {
            // This is a general failure with no terminal status. Both statuses are set to their
            // error values.
            return new Response(PB_FN_RES.PB_FR_ERROR, PB_TRX_STATUS.PB_TS_GENERAL_ERROR, null, false, message);
        }

        /// <summary>
        /// Создает неудачный результат.
        /// </summary>
        /// <param name="initializationStatus">Результат выполнения функции инициализации.</param>
        internal static Response Fail(PB_FN_RES initializationStatus)
        {
            // The message is looked up by the enum member name, for example "PB_FR_ERROR". It is
            // null if the resource is missing.
            var message = Language.ResourceManager.GetString(initializationStatus.ToString());
            return new Response(initializationStatus, PB_TRX_STATUS.PB_TS_GENERAL_ERROR, null, false, message);
        }

        /// <summary>
        /// Создает неудачный результат.
        /// </summary>
        /// <param name="transactionStatus">Статус выполнения транзакции.</param>
        /// <param name="transactionResult">Результат проведения транзакции.</param>
        internal static Response Fail(PB_TRX_STATUS transactionStatus, PB_PAYAPP_TRXEND? transactionResult)
        {
            var message = Language.ResourceManager.GetString(transactionStatus.ToString());
            // InitializationStatus is PB_FR_OK because the call itself completed; only the
            // transaction failed.
            return new Response(PB_FN_RES.PB_FR_OK, transactionStatus, transactionResult, false, message);
        }
    }
}
