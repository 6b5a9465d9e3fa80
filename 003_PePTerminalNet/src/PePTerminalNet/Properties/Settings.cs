using System;
using System.Configuration;

namespace PePTerminalNet.Properties
{
    /// <summary>
    /// Parameters of the terminal bridge. The calling program's config file may override each one in
    /// its applicationSettings section; an empty StoragePath keeps the terminal's journal beside
    /// this library.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        [ApplicationScopedSetting]
        [DefaultSettingValue("")]
        public string StoragePath => (string)this[nameof(StoragePath)];

        [ApplicationScopedSetting]
        [DefaultSettingValue("COM1")]
        public string ConnectionParams => (string)this[nameof(ConnectionParams)];

        [ApplicationScopedSetting]
        [DefaultSettingValue("30")]
        public int TransmissionTimeout => (int)this[nameof(TransmissionTimeout)];

        [ApplicationScopedSetting]
        [DefaultSettingValue("False")]
        public bool LoggingToFile => (bool)this[nameof(LoggingToFile)];

        [ApplicationScopedSetting]
        [DefaultSettingValue("7")]
        public int ReportDataCleaningDepth => (int)this[nameof(ReportDataCleaningDepth)];

        [ApplicationScopedSetting]
        [DefaultSettingValue("00:02:00")]
        public TimeSpan PaymentWaitingTime => (TimeSpan)this[nameof(PaymentWaitingTime)];
    }
}
