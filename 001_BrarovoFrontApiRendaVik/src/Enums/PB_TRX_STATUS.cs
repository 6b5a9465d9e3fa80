/*
 * Transaction outcome codes: 34 members numbered 0 to 33 in declaration order from PB_TS_OK. JSON
 * serialization writes the EnumMember description text instead of the identifier, so
 * PB_TS_CARD_EXPIRED appears as Card expired. Judging by their descriptions, the first four
 * members are successful or still in progress, and every later one is a rejection, card or
 * terminal error, timeout or cancellation.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Runtime.Serialization;

namespace Brarovo.Front.Api.RendaVik.Enums
{
    /// <summary>
    /// Enumerates transaction processing results.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum PB_TRX_STATUS
    {
        /// <summary>
        /// The explicit zero anchors the numbering, so PB_TS_REJECTED_BY_HOST is 4 and
        /// PB_TS_GENERAL_ERROR is 33. Adding or moving a member renumbers every member that follows
        /// it.
        /// </summary>
        [EnumMember(Value = "The operation was performed correctly")]
        PB_TS_OK = 0,
        /// <summary>
        /// Value 1: the operation succeeded but still waits for confirmation, unlike PB_TS_OK,
        /// which needs nothing further.
        /// </summary>
        [EnumMember(Value = "Operation successful – waiting for confirmation")]
        PB_TS_OK_WAIT_FOR_CONFIRM,
        /// <summary>
        /// Value 2: the transaction is not finished and is waiting for the cashier's decision.
        /// </summary>
        [EnumMember(Value = "Transaction in progress – waiting for cashier decision")]
        PB_TS_OK_WAIT_FOR_OPERATOR_DECISION,
        /// <summary>
        /// Value 3: the success state for report requests, meaning report data was retrieved.
        /// </summary>
        [EnumMember(Value = "Operation successful – report data retrieved")]
        PB_TS_OK_REPORT_DATA,
        /// <summary>
        /// From value 4 onward the descriptions report rejections and errors; the three host
        /// rejections are 4, 5 and 6.
        /// </summary>
        [EnumMember(Value = "Operation rejected by host")]
        PB_TS_REJECTED_BY_HOST,
        [EnumMember(Value = "Rejected due to incorrect data by host")]
        PB_TS_REJECTED_INCORRECT_DATA,
        [EnumMember(Value = "Rejected for unspecified reason by host")]
        PB_TS_REJECTED_UNSPECIFIED_REASON,
        [EnumMember(Value = "Transaction rejected – previous transaction pending approval")]
        PB_TS_REJECTED_LAST_TRX_UNAPPROVED,
        [EnumMember(Value = "Cash-back functionality not supported")]
        PB_TS_REJECTED_CB_UNSUPPORTED,
        [EnumMember(Value = "Insufficient parameters")]
        PB_TS_REJECTED_INSUFFICIENT_PARAMS,
        [EnumMember(Value = "Incorrect payment type")]
        PB_TS_REJECTED_INCORRECT_PAYMENT_TYPE,
        [EnumMember(Value = "Bill payment unsuccessful")]
        PB_TS_REJECTED_UNSUCCESFUL_PAYMENT,
        [EnumMember(Value = "Insufficient funds")]
        PB_TS_UNSUFFIFCIENT_FUNDS,
        [EnumMember(Value = "Card expired")]
        PB_TS_CARD_EXPIRED,
        [EnumMember(Value = "Card error (e.g., reading issue)")]
        PB_TS_CARD_ERROR,
        [EnumMember(Value = "PIN authorization failed")]
        PB_TS_PIN_UNAUTHORIZED,
        [EnumMember(Value = "Unsupported card")]
        PB_TS_CARD_UNSUPPORTED,
        [EnumMember(Value = "No paper in printer")]
        PB_TS_NO_PAPER_IN_PRINTER,
        [EnumMember(Value = "Cryptographic session key not set")]
        PB_TS_SESSION_KEY_HAS_NOT_SET,
        [EnumMember(Value = "Internal operation error")]
        PB_TS_INTERNAL_OPERATION_ERROR,
        [EnumMember(Value = "Transaction with partial authorization cancelled")]
        PB_TS_REJECTED_PARTIAL_AUTH_CANCELLED,
        [EnumMember(Value = "Card top-up issue")]
        PB_TS_CARD_TOP_UP_ISSUE,
        [EnumMember(Value = "Card read/write error")]
        PB_TS_CARD_READ_WRITE_ERROR,
        [EnumMember(Value = "Transaction interrupted due to memory card insertion")]
        PB_TS_CARD_MEMORY_USED_ERROR,
        [EnumMember(Value = "Transaction not found")]
        PB_TS_TRANSACTION_NOT_FOUND,
        /// <summary>
        /// Value 25: unsettled pre-authorization transactions on the terminal block the operation.
        /// </summary>
        [EnumMember(Value = "Terminal has unsettled pre-authorization transactions")]
        PB_TS_UNSETTLED_TRANSACTIONS,
        /// <summary>
        /// Value 26: a cancellation made on the POS terminal itself, kept separate from the timeout
        /// at 27.
        /// </summary>
        [EnumMember(Value = "Cancelled by user on POS terminal")]
        PB_TS_CANCELLED_BY_USER,
        [EnumMember(Value = "Operation timeout")]
        PB_TS_TIMEOUT,
        /// <summary>
        /// Value 28: the end-of-day report was not retrieved.
        /// </summary>
        [EnumMember(Value = "End-of-day report not retrieved")]
        PB_TS_EOD_REPORT_DOES_NOT_FETCHED,
        [EnumMember(Value = "Function not supported")]
        PB_TS_FUNCTION_NOT_SUPPORTED,
        [EnumMember(Value = "Rejected by host – unsupported product for card")]
        PB_TS_REJECTED_BY_HOST_NO_PRODUCT,
        [EnumMember(Value = "Product not found on terminal")]
        PB_TS_WARE_NOT_FOUND,
        [EnumMember(Value = "Rejected for undefined reason")]
        PB_TS_UNDEFINIED,
        [EnumMember(Value = "General error")]
        PB_TS_GENERAL_ERROR
    }
}
