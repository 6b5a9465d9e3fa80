/*
 * Assembly-level attribute that keeps a build date as text and parses it on each read of
 * BuildDateTime, day first as dd.MM.yyyy under en-US culture.
 */
using System;
using System.Globalization;

namespace Brarovo.Front.Api.RendaVik.Attributes
{
    [AttributeUsage(AttributeTargets.Assembly,
    Inherited = false, AllowMultiple = false)]
    internal sealed class BuildDateTimeAttribute : Attribute
    {
        private readonly string _date;

        public BuildDateTimeAttribute(string buildDateTime)
        {
            _date = buildDateTime;
        }

        /// <summary>
        /// ParseExact runs on every access and throws FormatException if the stored text does not
        /// match the pattern exactly.
        /// </summary>
        public DateTime BuildDateTime => DateTime.ParseExact(_date, "dd.MM.yyyy", new CultureInfo("en-US"));
    }
}
