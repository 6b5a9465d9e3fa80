/*
 * Operation kinds written to JSON as their member names, Sell or Return; numbering starts at 1, so
 * a default zero value matches no member.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Runtime.Serialization;

namespace Brarovo.Front.Api.RendaVik.Enums
{
    [JsonConverter(typeof(StringEnumConverter))]
    internal enum OperationType
    {
        [EnumMember(Value = nameof(Sell))]
        Sell = 1,
        [EnumMember(Value = nameof(Return))]
        Return = 2
    };
}
