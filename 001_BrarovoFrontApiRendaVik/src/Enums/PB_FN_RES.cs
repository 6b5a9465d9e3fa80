/*
 * Result codes for terminal API calls, numbered 0 to 8 in declaration order because only PB_FR_OK
 * has an explicit value. StringEnumConverter honours EnumMember, so JSON carries the description
 * text, such as Operation cancelled for PB_FR_CANCELED (8), instead of the identifier.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Runtime.Serialization;

namespace Brarovo.Front.Api.RendaVik.Enums
{
    /// <summary>
    /// Enumerates API functions execution results.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum PB_FN_RES
    {
        /// <summary>
        /// Inserting or reordering members shifts the numeric value of every member after the
        /// change.
        /// </summary>
        [EnumMember(Value = "Function executed successfully")]
        PB_FR_OK = 0,
        [EnumMember(Value = "Timeout occurred during POS operation")]
        PB_FR_TIMEOUT,
        [EnumMember(Value = "POS terminal returned invalid data")]
        PB_FR_POS_BROKEN_DATA,
        [EnumMember(Value = "POS terminal bound by another host")]
        PB_FR_POS_BINDED,
        [EnumMember(Value = "Incorrect argument values passed to function")]
        PB_FR_INCORRECT_PARAMS,
        [EnumMember(Value = "System resources access error (files, communication interfaces)")]
        PB_FR_RESOURCES_ERROR,
        [EnumMember(Value = "General error")]
        PB_FR_ERROR,
        [EnumMember(Value = "Library not initialized")]
        PB_FR_NOINIT,
        [EnumMember(Value = "Operation cancelled")]
        PB_FR_CANCELED
    };
}
