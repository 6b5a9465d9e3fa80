/*
 * Serves plugin configuration by reading each value from Properties.Settings.Default on every
 * property access. Nothing is cached, validated or converted here, so callers always see what the
 * settings object currently holds, typed as the settings declare.
 */
using Brarovo.Front.Api.RendaVik.Interfaces;
using System;

namespace Brarovo.Front.Api.RendaVik.Service.Project
{
    internal class SettingsService : ISettingsService
    {
        public string StoragePath =>
            Properties.Settings.Default.StoragePath;

        public string ConnectionParams =>
             Properties.Settings.Default.ConnectionParams;

        public string Tid =>
             Properties.Settings.Default.Tid;

        public uint TransmissionTimeout =>
             Properties.Settings.Default.TransmissionTimeout;

        public bool LoggingToFile =>
             Properties.Settings.Default.LoggingToFile;

        public uint ReportDataCleaningDepth =>
             Properties.Settings.Default.ReportDataCleaningDepth;

        public int OperatorCode =>
             Properties.Settings.Default.OperatorCode;

        public TimeSpan PaymentWaitingTime =>
             Properties.Settings.Default.PaymentWaitingTime;
    }
}
