/*
 * POS application identifiers numbered 0 to 6 in declaration order from PB_PA_PAYOPT; in JSON each
 * one appears as its EnumMember description, for example Fleet application for PB_PA_UTAOPT (1).
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Runtime.Serialization;

namespace Brarovo.Front.Api.RendaVik.Enums
{
    /// <summary>
    /// Enumerates POS applications available on POS terminal.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum PB_POS_APPS
    {
        /// <summary>
        /// Only this member has an explicit value; each later member is one higher than the one
        /// before it.
        /// </summary>
        [EnumMember(Value = "Payment application")]
        PB_PA_PAYOPT = 0,
        [EnumMember(Value = "Fleet application")]
        PB_PA_UTAOPT,
        [EnumMember(Value = "eVoucher application")]
        PB_PA_EVOPT,
        [EnumMember(Value = "Bill payment application")]
        PB_PA_BILLOPT,
        [EnumMember(Value = "Device server application")]
        PB_PA_DEVSVR,
        [EnumMember(Value = "Terminal communication management application")]
        PB_PA_DEVMAN,
        [EnumMember(Value = "Terminal management application")]
        PB_PA_TRMMGR
    }
}
