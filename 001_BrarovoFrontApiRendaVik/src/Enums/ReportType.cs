/*
 * Report kinds XReport (1) and ZReport (2), serialized to JSON under their member names; zero is
 * not a defined member.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Runtime.Serialization;

namespace Brarovo.Front.Api.RendaVik.Enums
{
    [JsonConverter(typeof(StringEnumConverter))]
    internal enum ReportType
    {
        [EnumMember(Value = nameof(XReport))]
        XReport = 1,
        [EnumMember(Value = nameof(ZReport))]
        ZReport = 2
    }
}
