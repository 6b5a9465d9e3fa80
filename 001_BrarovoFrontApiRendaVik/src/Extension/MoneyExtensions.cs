/*
 * Converts between decimal money amounts and whole cents held in a uint.
 */
using System;

namespace Brarovo.Front.Api.RendaVik.Extension
{
    internal static class MoneyExtensions
    {
        internal static uint ToCents(this decimal sum)
        {
            // For example, 12.345 becomes 1234.5, which rounds away from zero to 1235 cents.
            return (uint)decimal.ToInt64(decimal.Round(sum * 100, 0, MidpointRounding.AwayFromZero));
        }
        
        internal static decimal ToMoneyDecimal(this uint value)
        {
            // Division by 100 restores two decimal places: 1235 gives 12.35.
            return (decimal)value / 100;
        }
    }
}
