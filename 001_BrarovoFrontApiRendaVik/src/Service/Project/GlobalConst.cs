using System;

namespace Brarovo.Front.Api.RendaVik.Service.Project
{
    /// <summary>
    /// Contains the global constant value.
    /// Do not change any values.
    /// </summary>
    internal class GlobalConst
    {
        /// <summary>
        /// Server response timeout.
        /// </summary>
        internal static readonly TimeSpan TimeOutMessage = new TimeSpan(0, 0, 30);
        /// <summary>
        /// Plugin name.
        /// </summary>
        internal static readonly string NamePlugin = System.Reflection.Assembly.GetExecutingAssembly().GetName().Name;
        /// <summary>
        /// The period after which the trial of the plugin expires.
        /// </summary>
        internal static readonly TimeSpan TrialPeriod = TimeSpan.FromDays(7);

        /// <summary>
        /// This is a plain string constant, so renaming the attribute type it names elsewhere does
        /// not change this value.
        /// </summary>
        internal const string ConfigAttribute = "NullableAttribute";
    }
}
