using System;

namespace Brarovo.Front.Api.RendaVik.Interfaces
{
    /// <summary>
    /// The terminal settings. Validator checks that every string property here is set.
    /// </summary>
    internal interface ISettingsService
    {
        string StoragePath { get; }
        string ConnectionParams { get; }
        string Tid { get; }
        uint TransmissionTimeout { get; }
        bool LoggingToFile { get; }
        uint ReportDataCleaningDepth { get; }
        int OperatorCode { get; }
        TimeSpan PaymentWaitingTime { get; }
    }
}
