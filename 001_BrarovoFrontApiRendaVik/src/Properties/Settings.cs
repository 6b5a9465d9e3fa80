/*
 * Declares the plug-in's terminal settings as application-scoped values with text defaults
 * converted to each property's type. Each value is read through the base indexer under its own
 * property name, so a config entry must use exactly that name.
 */
using System;
using System.Configuration;

namespace Brarovo.Front.Api.RendaVik.Properties
{
    /// <summary>
    /// The plug-in's terminal settings. The host program's config file may override each one in its
    /// applicationSettings section.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the single shared instance so that several threads can read it.
        /// </summary>
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        [ApplicationScopedSetting]
        [DefaultSettingValue("PosBridge")]
        public string StoragePath => (string)this[nameof(StoragePath)];

        [ApplicationScopedSetting]
        [DefaultSettingValue("COM1")]
        public string ConnectionParams => (string)this[nameof(ConnectionParams)];

        [ApplicationScopedSetting]
        [DefaultSettingValue("T0000001")]
        public string Tid => (string)this[nameof(Tid)];

        [ApplicationScopedSetting]
        [DefaultSettingValue("30")]
        public uint TransmissionTimeout => (uint)this[nameof(TransmissionTimeout)];

        [ApplicationScopedSetting]
        [DefaultSettingValue("False")]
        public bool LoggingToFile => (bool)this[nameof(LoggingToFile)];

        [ApplicationScopedSetting]
        [DefaultSettingValue("7")]
        public uint ReportDataCleaningDepth => (uint)this[nameof(ReportDataCleaningDepth)];

        [ApplicationScopedSetting]
        [DefaultSettingValue("-1")]
        public int OperatorCode => (int)this[nameof(OperatorCode)];

        /// <summary>
        /// The default text becomes a TimeSpan of two minutes; a test sets one second and expects
        /// "did not answer within 1 seconds".
        /// </summary>
        [ApplicationScopedSetting]
        [DefaultSettingValue("00:02:00")]
        public TimeSpan PaymentWaitingTime => (TimeSpan)this[nameof(PaymentWaitingTime)];
    }
}
