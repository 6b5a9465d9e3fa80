using System;
using System.IO;
using System.Threading;
using PePTerminalNet.Properties;
using PosBridgeProxy;

namespace PePTerminalNet
{
    /// <summary>
    /// One session with the terminal: the constructor initialises the bridge with the library's
    /// settings, each operation waits for the terminal's end-of-transaction event, and Dispose
    /// closes the bridge.
    /// </summary>
    internal sealed class PePTerminalF : IDisposable
    {
        /// <summary>
        /// STAN of the last successful sale. REVERSAL reverses that transaction, so the number has
        /// to outlive the session of the SALE call.
        /// </summary>
        private static int _ostatniSTAN;

        private readonly PosBridge _posBridge;
        private readonly string _tid;
        private readonly ManualResetEvent _koniecTransakcji = new ManualResetEvent(false);
        private PosBridge.TRX_STATUS _status;
        private PosBridge.PAYAPP_TRXEND? _dane;
        private string _bladProxy;

        public string LOGFolder { get; set; }
        public StatusChange OnStatusChange { get; set; }
        public int IntPtrOnStatusChange { get; set; }

        public PePTerminalF(string tid)
        {
            _tid = tid;
            var ustawienia = Settings.Default;
            var katalog = string.IsNullOrEmpty(ustawienia.StoragePath)
                ? Path.GetDirectoryName(typeof(PePTerminalF).Assembly.Location)
                : ustawienia.StoragePath;
            _posBridge = new PosBridge(katalog, ustawienia.ConnectionParams, tid, ustawienia.TransmissionTimeout,
                ustawienia.LoggingToFile, ustawienia.ReportDataCleaningDepth);
            _posBridge.ProcessInfo += Postep;
            _posBridge.PayAppTrxEnd += KoniecTransakcji;
        }

        /// <summary>
        /// True when the terminal answers the connection test with the TID it was opened for.
        /// </summary>
        public bool TestTerminala()
        {
            _posBridge.Synchronize();
            _posBridge.ConnectionTest(PosBridge.POS_APPS.PAYOPT, out string tidTerminala);
            LOG.Write(LOGFolder, "TID terminala: " + tidTerminala);
            return tidTerminala.Trim() == _tid;
        }

        public string SALE(int amount, out string DataOperation)
        {
            return Transakcja("Sell", () => _posBridge.PayAppSell(amount, null, null, PosBridge.APPTRX_FLAGS.DEAFULT, null), out DataOperation);
        }

        public string REVERSAL(int amount, int IdPlatnosci, out string DataOperation)
        {
            LOG.Write(LOGFolder, string.Format("IdPlatnosci: {0}, STAN: {1}", IdPlatnosci, _ostatniSTAN));
            return Transakcja("Reversal", () => _posBridge.PayAppReversal(amount, _ostatniSTAN, PosBridge.APPTRX_FLAGS.DEAFULT, null), out DataOperation);
        }

        public string REFUND(int amount, out string DataOperation)
        {
            return Transakcja("Refund", () => _posBridge.PayAppRefund(amount, PosBridge.APPTRX_FLAGS.DEAFULT, null), out DataOperation);
        }

        /// <summary>
        /// Returns Success, Fail (the terminal refused) or Error (the proxy could not read the
        /// result) followed by the operation's name. DataOperation is the result as XML.
        /// </summary>
        private string Transakcja(string operacja, Action zlecenie, out string DataOperation)
        {
            DataOperation = "";
            _posBridge.Synchronize();
            _posBridge.ConnectionTest(PosBridge.POS_APPS.PAYOPT, out string _);
            _koniecTransakcji.Reset();
            zlecenie();
            if (!_koniecTransakcji.WaitOne(Settings.Default.PaymentWaitingTime))
                throw new TimeoutException(string.Format("[{0}]: Brak odpowiedzi terminala", operacja.ToUpper()));
            if (_bladProxy != null)
                return "Error" + operacja;

            LOG.Write(LOGFolder, string.Format("Status transakcji: {0}\n{1}", _status, _dane));
            if (_dane.HasValue)
                DataOperation = XML.OBJToXml(typeof(XML.XMLOperacja), Operacja(_dane.Value));
            if (_status != PosBridge.TRX_STATUS.OK)
                return "Fail" + operacja;
            if (operacja == "Sell")
                _ostatniSTAN = _dane.Value.STAN;
            return "Success" + operacja;
        }

        private static XML.XMLOperacja Operacja(PosBridge.PAYAPP_TRXEND dane)
        {
            return new XML.XMLOperacja
            {
                amount = dane.amount.ToString(),
                amount_cb = dane.amount_cb?.ToString(),
                auth_mode = dane.auth_mode.ToString(),
                authorization_code = dane.authorization_code,
                card_holder_auth_entity = dane.card_holder_auth_entity.ToString(),
                card_holder_auth_method = dane.card_holder_auth_method.ToString(),
                card_holder_input_method = dane.card_holder_input_method.ToString(),
                card_name = dane.card_name,
                masked_pan_number = dane.masked_pan_number,
                operator_code = dane.operator_code?.ToString(),
                STAN = dane.STAN.ToString(),
                tid = dane.tid,
                trx_datetime = dane.trx_datetime.ToString("yyyy-MM-dd HH:mm:ss"),
                trx_type = dane.trx_type.ToString()
            };
        }

        /// <summary>
        /// Progress texts go to the log and to OnStatusChange; phase -1 is the proxy's own error,
        /// after which no end-of-transaction event comes.
        /// </summary>
        private void Postep(PosBridge.POS_APPS application, int phase_id, string phase_description)
        {
            LOG.Write(LOGFolder, string.Format("[{0}] {1}: {2}", application, phase_id, phase_description));
            OnStatusChange?.Invoke(phase_description);
            if (phase_id == -1)
            {
                _bladProxy = phase_description;
                _koniecTransakcji.Set();
            }
        }

        private void KoniecTransakcji(PosBridge.TRX_STATUS trx_status, PosBridge.PAYAPP_TRXEND? trx_details)
        {
            _status = trx_status;
            _dane = trx_details;
            _koniecTransakcji.Set();
        }

        public void Dispose()
        {
            _posBridge.Dispose();
            _koniecTransakcji.Dispose();
        }
    }
}
