using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;


namespace PosBridgeProxy
{
    /// <summary>
    /// Wraps the native PBWrapper calls: the constructor initialises the library and Dispose closes
    /// it.
    /// </summary>
    class PosBridge : IDisposable
    {

        public delegate void FnAppsProcessInfo(POS_APPS application, int phase_id, string phase_description);

        /// <summary>
        /// Raised from the native progress callback with the application, the phase number and its
        /// text. Phase -1 is also used for errors raised inside this proxy.
        /// </summary>
        public event FnAppsProcessInfo ProcessInfo;
        /// <summary>
        /// Held in a field so the delegate stays reachable for the garbage collector while native
        /// code keeps the callback pointer it was given.
        /// </summary>
        private event PBWrapper.FnAppsProcessInfo internal_ProcessInfo;
        private string tid;

        public PosBridge(string storage_path, string connection_params, string tid, int transmission_timeout, bool logging_to_file, int report_data_cleaning_depth)
        {
            // Both callback delegates are created before Initialization, which already receives
            // internal_ProcessInfo.
            internal_PayAppTrxEnd = new PBWrapper.FnPayAppTrxEnd(PayAppInternalTrxEnd);
            internal_ProcessInfo = new PBWrapper.FnAppsProcessInfo(internal_ProcessInfoFn);
            this.tid = tid;
            // The timeout and cleaning depth are cast to uint unchecked, so -1 would arrive as
            // 4294967295. The bool is sent as 1 or 0.
            uint res = PBWrapper.Initialization(storage_path, connection_params, tid, internal_ProcessInfo, (uint)transmission_timeout, logging_to_file ? 1 : 0, (uint)report_data_cleaning_depth);
            // Any nonzero result throws. With no object created, Dispose and Close do not run for
            // a failed initialisation.
            if (res != 0)
                throw new PosBridgeException(res, "Initialization");
        }

        /// <summary>
        /// Called by native code. EnumCast throws for an application code not declared in POS_APPS.
        /// </summary>
        private void internal_ProcessInfoFn(uint app, uint phase_id, string phase_description)
        {
            // With no subscriber the progress report is dropped.
            if (ProcessInfo != null)
                ProcessInfo(EnumCast<POS_APPS>((int)app), (int)phase_id, phase_description);
        }

        public void Synchronize()
        {
            uint res = PBWrapper.Synchronize();
            if (res != 0)
                throw new PosBridgeException(res, "Synchronize");
        }

        #region IDisposable Members
        public void Dispose()
        {
            uint res = PBWrapper.Close();
            // A NOINIT result is accepted so that disposing without a live initialisation does not
            // throw; any other nonzero code does.
            if (res != 0 && res != (uint)PosBridgeException.FN_RES.NOINIT)
                throw new PosBridgeException(res, "Close");
        }
        #endregion


        #region Testy połączenia
        /// <summary>
        /// Test połączenia dla danej aplikacji
        /// </summary>
        /// <param name="application"></param>
        /// <param name="tid">otzrzymany od terminala TID</param>
        public void ConnectionTest(POS_APPS application, out string tid)
        {
            // The eight spaces passed in set the size of the string that the native side can fill
            // with the terminal's TID.
            tid = new string(' ', 8);
            uint res = PBWrapper.ConnectionTest((uint)application, ref tid);
            if (res != 0)
                throw new PosBridgeException(res, "ConnectionTest");
        }

        public void ConnectionTest(POS_APPS application)
        {
            // null is passed when the caller does not want the TID back.
            string tid = null;
            uint res = PBWrapper.ConnectionTest((uint)application, ref tid);
            if (res != 0)
                throw new PosBridgeException(res, "ConnectionTest");
        }

        /// <summary>
        /// Returns the TID given to the constructor, not one read by ConnectionTest.
        /// </summary>
        public string TID
        { get { return tid; } }

        #endregion

        #region Sprzedaż, Reversal, Refund

        /// <summary>
        /// Deklaracja aplikacji
        /// </summary>
        public enum POS_APPS
        {
            /// <summary>
            /// Codes are sent as uint to the native side and checked by EnumCast on the way back,
            /// so they must match its values; 3 is not used.
            /// </summary>
            PAYOPT = 0x00000001,
            UTAOPT = 0x00000002,
            EVOPT = 0x00000004,
            BILLOPT = 0x00000005,
            DEVSRV = 0x00000006,
            LOYOPT = 0x00000007,
            BILLBB = 0x00000008,
            COUPAPP = 0x00000009,
            GIFTAPP = 0x0000000A

        }

        /// <summary>
        /// Flagi konfigurujące transakcje bankowe
        /// </summary>
        [Flags]
        public enum APPTRX_FLAGS
        {
            /// <summary>
            /// Same bit as AMOUNT_EDIT_DISABLE, so either name sends the same flag.
            /// </summary>
            DEAFULT = 0x8000,
            NONE = 0x00000000,
            /// <summary>
            /// W transakcji sprzedaży włącza obsługę kart zbliżeniowych:
            /// • Jeżeli w transakcji sprzedaży ustawiony jest parametr flags &
            /// CBP_PAYAPP_TRXFLAGS_CONTACLESS_CARD_REQUEST to transakcja
            /// sprzedaży uruchomi się w trybie rozruchowym zbliżeniowym.
            /// • Jeżeli transakcja sprzedaży się poprawnie wykona w jakikolwiek
            /// kanał zbliżeniowy, to parametr flags & CBP_PAYAPP_TRXFLAGS_CONTACLESS_CARD_REQUEST
            /// zostanie wyzerowany podczas zwrócenia informacji zwrotnej do POSa.
            /// • Jeżeli transakcja sprzedaży nie odbyła się w jakimkolwiek kanale
            /// zbliżeniowym to parametr flags & CBP_PAYAPP_TRXFLAGS_CONTACLESS_CARD_REQUEST
            /// zostanie wykasowany podczas zwrócenia informacji zwrotnej do
            /// POSa.
            /// • Jeżeli w transakcji sprzedaży nie ustawiony jest parametr flags &
            /// CBP_PAYAPP_TRXFLAGS_CONTACLESS_CARD_REQUEST to transakcja sprzedaży uruchomi się w trybie kartowym
            /// </summary>
            CONTACLESS_CARD_REQUEST = 0x00000001,
            /// <summary>
            /// Umożliwia odczyt tagów dodatkowych 9f36 oraz 9f26 po poprawnej
            /// transakcji bankowej. Tagi te zwrócone zostaną jako DOLKI
            /// </summary>
            EMV_ADDITIONAL_DATA = 0x00000002,
            /// <summary>
            /// Parametr określa, czy POS może zmieniać kwotę zakupu podczas
            /// dowolnej transakcji bankowej na terminalu Sprzedaży eksportowanej
            /// przed Reversal, Refund, Preauth, Read Card Data.
            /// </summary>
            AMOUNT_EDIT_DISABLE = 0x00008000,
            /// <summary>
            /// Parametr umożliwia wstrzymanie drukowania rozkazem CBP_MNG_FN_1
            /// oraz wznowienie drukowania rozkazem CBP_MNG_FN_2. Po wywołaniu
            /// rozkazu CBP_MNG_FN_1 POS przekazuje flagę
            /// CBP_PAYAPP_TRXFLAGS_EV_HOLD_PRINTING do banku. W rezultacie zostanie
            /// przygotowany i cyfrowo podpisany, ale niewydrukowany dowód z funkcji
            /// PayApp Sell, PayApp Refund oraz PayApp Reversal. Do wstrzymania usługi
            /// drukowania umożliwia użytkownikowi bezwzględne wymuszenie
            /// drukowania w sprzedaży (również jeżeli w poprzedniej transakcji flaga
            /// CBP_PAYAPP_TRXFLAGS_EV_HOLD_PRINTING była włączona). Parametr jest
            /// uszanowany tylko w przypadku gdy jesteśmy w trybie zdalnym.
            /// </summary>
            EV_HOLD_PRINTING = 0x00000004,
            /// <summary>
            ///Parametr umożliwia zwrócenie do POSa statusu transakcji
            ///EMV, który jest niżej opisany. Jeżeli ten parametr nie jest włączony, to
            ///status będzie zwracany dopiero po wykonaniu się całej transakcji (po
            ///zdjęciu karty). Do modularności
            /// </summary>
            EV_RETURN_CODE = 0x00000008,
            /// <summary>
            /// Parametr służy do resetowania flag, które mogły by blokować drukowanie
            /// np. partii po wysłaniu zapytania o zeszyt przez SAMBA.
            /// </summary>
            SILENT_MODE = 0x00000010
        }

        /// <summary>
        /// Wykonanie transakcji sprzedaży
        /// </summary>
        /// <param name="amount">kwota transakcji w groszach</param>
        /// <param name="cb_amount">kwota cashbacku w groszach</param>
        /// <param name="payment_title">tytuł operacji</param>
        /// <param name="flags">flagi konfigurujące transakcję</param>
        /// <param name="operator_code">kod operatora</param>
        public void PayAppSell(int amount, int? cb_amount, string payment_title, APPTRX_FLAGS flags, int? operator_code)
        {
            // amount and flags are cast to uint. A missing cashback is sent as 0 and a missing
            // operator code as -1. res only carries the call's result code; transaction details
            // come through internal_PayAppTrxEnd.
            uint res = PBWrapper.PayAppSell(
                internal_PayAppTrxEnd, 
                (uint)amount,
                (uint)(cb_amount ?? 0),
                payment_title, 
                (uint)flags,
                operator_code ?? -1);
            if (res != 0)
                throw new PosBridgeException(res, "PayAppSell");
        }

        /// <summary>
        /// Wykonanie refund
        /// </summary>
        /// <param name="amount">kwota transakcji w groszach</param>
        /// <param name="flags">flagi konfigurujące transakcję</param>
        /// <param name="operator_code">kod operatora</param>
        public void PayAppRefund(int amount, APPTRX_FLAGS flags, int? operator_code)
        {
            // A missing operator code is sent as -1, as in PayAppSell.
            uint res = PBWrapper.PayAppRefund(internal_PayAppTrxEnd, (uint)amount, (uint)flags, operator_code ?? -1);
            if (res != 0)
                throw new PosBridgeException(res, "PayAppRefund");
        }

        /// <summary>
        /// Wykonanie reversal
        /// </summary>
        /// <param name="amount">kwota transakcji w groszach</param>
        /// <param name="STAN">numer transakcji pobrany ze zwrotnej informacji banku z transakcji sprzedaży</param>
        /// <param name="flags">flagi konfigurujące transakcję</param>
        /// <param name="operator_code">kod operatora</param>
        public void PayAppReversal(int amount, int STAN, APPTRX_FLAGS flags, int? operator_code)
        {
            // STAN is the number from the original sale's bank response. It is sent as uint, so a
            // negative value wraps.
            uint res = PBWrapper.PayAppReversal(internal_PayAppTrxEnd, (uint)amount, (uint)STAN, (uint)flags, operator_code ?? -1);
            if (res != 0)
                throw new PosBridgeException(res, "PayAppReversal");
        }

        /// <summary>
        /// Wysyła do banku żądanie generacji dziennego raportu sprzedaży
        /// </summary>
        /// <param name="operator_code">kod operatora</param>
        public void PayAppEodReportRequest(int? operator_code)
        {
            // The report's outcome comes through the same internal_PayAppTrxEnd callback as sales.
            uint res = PBWrapper.PayAppEodReportRequest(internal_PayAppTrxEnd, operator_code ?? -1);
            if (res != 0)
                throw new PosBridgeException(res, "PayAppEodReportRequest");
        }

        /// <summary>
        /// Typ transakcji
        /// </summary>
        public enum TRXTYPE
        {
            /// <summary>
            /// Codes must match the native ones, since EnumCast rejects any other trx_type and the
            /// whole result is then dropped.
            /// </summary>
            SELL = 1,
            REVERSAL = 2,
            REFUND = 3,
            CASH = 4,
            PREAUTH = 5,
            PREAUTH_COMPLETION = 6,
            SELL_CB = 8,
            READ_CARD_DATA = 60,
            EOD_REPORT = 70,
            TRX_REPORT = 71
        }

        /// <summary>
        /// Status wykonania transakcji oraz zdarzenia na terminalu
        /// </summary>
        public enum TRX_STATUS
        {
            /// <summary>
            /// Transakcja bankowa zakończona
            /// </summary>
            OK = 0x00000000,

            /// <summary>
            /// Transakcja wymaga potwierdznia
            /// </summary>
            OK_WAIT_FOR_CONFIRM = 0x00000001,

            /// <summary>
            /// Bank odrzucił transakcję bankową
            /// </summary>
            REJECTED_BY_HOST = 0x00000010,

            /// <summary>
            /// Transakcja odrzucona gdyż przekazane w transakcji dane są nieprawidłowe
            /// </summary>
            REJECTED_INCORRECT_DATA = 0x00000011,

            /// <summary>
            /// Inny nieokreślony powód
            /// </summary>
            REJECTED_UNSPECIFIED_REASON = 0x00000012,

            /// <summary>
            /// Transakcja odrzucona – poprzedniej transakcji brak potwierdznia.
            /// </summary>
            REJECTED_LAST_TRX_UNAPPROVED = 0x00000013,

            /// <summary>
            /// Transakcja odrzucona – terminal POS nie wpiera cashback
            /// </summary>
            REJECTED_CB_UNSUPPORTED = 0x00000014,

            /// <summary>
            /// Transakcja odrzucona – niewystarczające parametry
            /// </summary>
            REJECTED_INSUFFICIENT_PARAMS = 0x00000015,

            /// <summary>
            /// Transakcja odrzucona – niepoprawny typ płatności
            /// </summary>
            REJECTED_INCORRECT_PAYMENT_TYPE = 0x00000016,

            /// <summary>
            /// Płatność niezakończona pomyślnie
            /// </summary>
            REJECTED_UNSUCCESFUL_PAYMENT = 0x00000017,

            /// <summary>
            /// Brak wystarczających środków na koncie przypisanym do karty
            /// </summary>
            UNSUFFIFCIENT_FUNDS = 0x00000018,

            /// <summary>
            /// Termin ważności karty minął
            /// </summary>
            CARD_EXPIRED = 0x00000019,

            /// <summary>
            /// Nieusuwalny błąd karty
            /// </summary>
            CARD_ERROR = 0x00000020,

            /// <summary>
            /// Niepoprawny PIN
            /// </summary>
            PIN_UNAUTHORIZED = 0x00000021,

            /// <summary>
            /// Użycie nierozpoznawalne
            /// </summary>
            CARD_UNSUPPORTED = 0x00000022,

            /// <summary>
            /// Nie wykryto papieru w drukarce
            /// </summary>
            NO_PAPER_IN_PRINTER = 0x00000023,

            /// <summary>
            /// Użytkownik anulował transakcję z panelu na SPOS711
            /// </summary>
            CANCELLED_BY_USER = 0x00000040,

            /// <summary>
            /// Raport odsłonięcia został utracony
            /// </summary>
            EOD_REPORT_DOES_NOT_FETCHED = 0x00000042,

            /// <summary>
            /// Time out wywołania PayAppSell() / PayAppRefund() / PayAppReversal()
            /// </summary>
            TIMEOUT = 0x00000041,

            /// <summary>
            /// Nieokreślony stan transakcji
            /// </summary>
            UNDEFINIED = 0x00000080,

            /// <summary>
            /// Zdarzenie zgłaszane przez Terminal POS PeP oznaczające inny błąd
            /// </summary>
            GENERAL_ERROR = 0x00000081,
        }

        /// <summary>
        /// Wynik transakcji zwracany przez bank
        /// </summary>
        public struct PAYAPP_TRXEND
        {
            /// <summary>
            /// Managed copy of PB_PAYAPP_TRXEND built in PayAppInternalTrxEnd. It holds no native
            /// pointers, so it can be kept after the callback.
            /// </summary>
            public TRXTYPE trx_type;
            public int amount;
            public int STAN;
            public string authorization_code;
            /// <summary>
            /// null when the native side reports -1.
            /// </summary>
            public int? operator_code;
            public string tid;
            /// <summary>
            /// Built from year to second only; Kind is Unspecified.
            /// </summary>
            public DateTime trx_datetime;
            public string masked_pan_number;
            /// <summary>
            /// Kwota cashbacku w groszach
            /// </summary>
            public int? amount_cb;

            /// <summary>
            /// Nazwa karty
            /// </summary>
            public string card_name;

            /// <summary>
            /// Each of these four is set through EnumCast, so an undeclared native code stops the
            /// whole result from being delivered.
            /// </summary>
            public CARD_HOLDER_AUTH_METHOD card_holder_auth_method;
            public CARD_DATA_INPUT_METHOD card_holder_input_method;
            public CARD_HOLDER_AUTH_ENTITY card_holder_auth_entity;
            public AUTH_MODE auth_mode;

            /// <summary>
            /// Dane dodatkowe transakcji EMV
            /// </summary>
            public KeyValuePair<ushort, byte[]>[] additional_trx_data;

            /// <summary>
            /// Multi-line dump with "\n" line ends. Additional data is shown as its count, then one
            /// line per tag.
            /// </summary>
            public override string ToString()
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendFormat(
                    "trx_type:                  {0}\n" +
                    "amount:                    {1}\n" +
                    "STAN:                      {2}\n" +
                    "auth_code:                 {3}\n" +
                    "oper_code:                 {4}\n" +
                    "TID:                       {5}\n" +
                    "trx_datetime:              {6}\n" +
                    "masked_pan:                {7}\n" +
                    "amount_cb:                 {8}\n" +
                    "card_name:                 {9}\n" +
                    "card_holder_auth_method    {10}\n" +
                    "card_holder_input_method   {11}\n" +
                    "card_holder_auth_entity    {12}\n" +
                    "auth_mode                  {13}\n" +
                    "additional_trx_data        [{14}]\n"

                    , trx_type,
                    amount,
                    STAN,
                    authorization_code,
                    operator_code,
                    tid,
                    trx_datetime,
                    masked_pan_number,
                    amount_cb,
                    card_name,
                    card_holder_auth_method,
                    card_holder_input_method,
                    card_holder_auth_entity,
                    auth_mode,
                    additional_trx_data != null ? additional_trx_data.Length : 0
                    );

                // Each entry shows the tag in lower-case hex padded to four characters and the
                // value as unbroken hex. For example, tag 0x5a with bytes 01 AB prints "  5a:", a
                // tab, then "01AB".
                if (additional_trx_data != null)
                    foreach (var i in additional_trx_data)
                        sb.AppendFormat("\t{0,4:x}:\t{1}\n", i.Key, BitConverter.ToString(i.Value).Replace("-", string.Empty));

                return sb.ToString();
            }
        }

        /// <summary>
        /// -1 is UNDEFINIED. Other values must match the native codes because EnumCast rejects the
        /// rest.
        /// </summary>
        public enum CARD_HOLDER_AUTH_METHOD
        {
            UNDEFINIED = -1,
            NOT_AUTHENTICATED = 0,
            PIN = 1,
            MANUAL_SIGNATURE = 5
        }

        public enum CARD_DATA_INPUT_METHOD
        {
            UNDEFINIED = -1,
            MAGNETIC_STRIPE = 2,
            ICC = 5,
            MANUAL_ENTRY = 6,
            CONTACTLESS_ICC = 7,
            CONTACTLESS_MAG_STRIPE = 8,
        }

        public enum CARD_HOLDER_AUTH_ENTITY
        {
            UNDEFINIED = -1,
            NOT_AUTHENTICATED = 0,
            ICC = 1,
            AUTHORISING_AGENT = 3,
            MERCHANT = 4,
            OTHER = 5
        }

        public enum AUTH_MODE
        {
            UNDEFINIED = -1,
            ONLINE = 1,
            OFFLINE = 3,
            REFERRAL = 4

        }

        /// <summary>
        /// trx_details is null when the native callback passes no details.
        /// </summary>
        public delegate void FnPayAppTrxEnd(TRX_STATUS trx_status, PAYAPP_TRXEND? trx_details);
        public event FnPayAppTrxEnd PayAppTrxEnd;
        private event PBWrapper.FnPayAppTrxEnd internal_PayAppTrxEnd;

        /// <summary>
        /// Throws for any value not declared in T. Unboxing the boxed int as T works because each
        /// enum used here has int as its underlying type.
        /// </summary>
        private T EnumCast<T>(int val)
        {
            if (!Enum.IsDefined(typeof(T), val))
            {
                throw new Exception(string.Format("Nieprawidłowa wartość [{0}] przy próbie rzutowania na typ [{1}]", val, typeof(T).Name));
            }
            return (T)(object)val;
        }

        /// <summary>
        /// Native result callback. With no PayAppTrxEnd subscriber, nothing is read from
        /// trx_details_ptr.
        /// </summary>
        private void PayAppInternalTrxEnd(uint trx_status, IntPtr trx_details_ptr)
        {
            if (PayAppTrxEnd != null)
            {
                try
                {
                    TRX_STATUS status = EnumCast<TRX_STATUS>((int)trx_status);
                    PAYAPP_TRXEND? trx_details = null;

                    if (trx_details_ptr != IntPtr.Zero)
                    {
                        // Copies the native structure into managed memory before the fields are
                        // converted.
                        var t = (PBWrapper.PB_PAYAPP_TRXEND)Marshal.PtrToStructure(trx_details_ptr, typeof(PBWrapper.PB_PAYAPP_TRXEND));
                        List<KeyValuePair<UInt16, byte[]>> l = new List<KeyValuePair<UInt16, byte[]>>();

                        // Entries lie back to back from additional_data, so entry i starts at base
                        // + i * size. With a 16-byte entry, entry 2 is at base + 32. ToInt64 keeps
                        // the full address in a 64-bit process.
                        for (int i = 0; i < t.additional_data_count; i++)
                        {
                            var x = (PBWrapper.PB_PAYAPP_ADDITIONAL_DATA)Marshal.PtrToStructure(
                                new IntPtr(t.additional_data.ToInt64() + i * Marshal.SizeOf(typeof(PBWrapper.PB_PAYAPP_ADDITIONAL_DATA))),
                                typeof(PBWrapper.PB_PAYAPP_ADDITIONAL_DATA));
                            // Value bytes are copied into a managed array; a zero length gives an
                            // empty array.
                            byte[] y = new byte[x.length];
                            Marshal.Copy(x.value, y, 0, x.length);
                            l.Add(new KeyValuePair<ushort, byte[]>(x.tag, y));
                        }

                        // An operator code of -1 and a cashback of 0 become null, so a real zero
                        // cashback reads as none. An empty additional data list becomes null. A
                        // field that fails to convert, such as a zero year in the date, throws and
                        // skips delivery.
                        trx_details = new PAYAPP_TRXEND
                        {
                            amount = (int)t.amount,
                            authorization_code = t.authorization_code,
                            masked_pan_number = t.masked_pan_number,
                            operator_code = t.operator_code == -1 ? (int?)null : t.operator_code,
                            STAN = (int)t.STAN,
                            tid = t.tid,
                            trx_datetime = new DateTime(t.trx_datetime.wYear, t.trx_datetime.wMonth, t.trx_datetime.wDay, t.trx_datetime.wHour, t.trx_datetime.wMinute, t.trx_datetime.wSecond),
                            trx_type = EnumCast<TRXTYPE>(t.trx_type),
                            amount_cb = t.amount_cb == 0 ? (int?)null : (int)t.amount_cb,

                            card_name = t.card_name,
                            card_holder_auth_method = EnumCast<CARD_HOLDER_AUTH_METHOD>(t.card_holder_auth_method),
                            card_holder_input_method = EnumCast<CARD_DATA_INPUT_METHOD>(t.card_holder_input_method),
                            card_holder_auth_entity = EnumCast<CARD_HOLDER_AUTH_ENTITY>(t.card_holder_auth_entity),
                            auth_mode = EnumCast<AUTH_MODE>(t.auth_mode),
                            additional_trx_data = l.Count > 0 ? l.ToArray() : null



                        };
                    }



                    // Raised only when every conversion above succeeded; trx_details stays null
                    // for a null pointer.
                    PayAppTrxEnd(status, trx_details);
                }
                catch (Exception ex)
                {
                    // Errors from conversion or from the subscriber are reported as a PAYOPT
                    // progress event with phase -1 instead of leaving the callback.
                    if (ProcessInfo != null)
                        ProcessInfo(POS_APPS.PAYOPT, -1, "Błąd proxy: " + ex.Message);
                }
            }
        }

        #endregion
    }
}
