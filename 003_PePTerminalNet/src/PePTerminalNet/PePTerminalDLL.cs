using System;
using System.Runtime.InteropServices;
using System.Reflection;
using PosBridgeProxy;

namespace PePTerminalNet
{
    /// <summary>
    /// COM clients bind to this fixed Guid. ClassInterface None exposes members only through
    /// IPePTerminal, so a new public method reaches COM only once it is added to that interface.
    /// </summary>
    [Guid("AEDFC153-3FF8-49FA-B898-A9CA4200CDFE")]
    [ClassInterface(ClassInterfaceType.None)]
    public class PePTerminalDLL : IPePTerminal
    {
        /// <summary>
        /// Zwraca wersje dll-a
        /// </summary>
        /// <returns>wersja</returns>
        public string Wersja()
        {
            // Reports the assembly version of this loaded component, in four parts such as
            // 1.0.0.0.
            return Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }
        /// <summary>
        /// Metoda wykonuje test połączenia z bankiem w sekwencji testująca bezpośrednie połączenie z bankiem i pośrednie połączenie z bankiem
        /// </summary>
        /// <param name="tid">Identyfikator terminala</param>
        /// <param name="LogFolder">Ścieżka do katalogu
        /// Sesje TestConnection, Sale, Reversal, Refund, EODReport stan jest raportowany do pliku LogFolder\PePTerminal.log
        /// </param>
        /// <param name="PtrStatusChange">Adres funkcji zwracającej bieżący stan realizacji operacji w terminalu</param>
        /// <param name="komunikat">W tym parametrze zostanie umieszczony komunikat o błędzie</param>
        /// <returns>Kod powodzenia 0 - test zaliczony, 1 - test niezaliczony</returns>
        public int TEST_CONN(string tid, string LogFolder, int PtrStatusChange, out string komunikat)
        {
            // Out parameters are set first so every return path, including the catch, hands back a
            // defined string. An empty komunikat means no error.
            komunikat = "";
            string session = "TestConn";
            // The blank line and header mark the start of each session in the shared log. They are
            // written before validation, so rejected calls are logged too.
            LOG.Write(LogFolder, "");     // LOG - separator
            LOG.Write(LogFolder, string.Format("=======  SESJA: {0}  ==============", session.ToUpper()));
            try
            {
                // Only the empty string is rejected; a null tid is passed on to PePTerminalF.
                if (tid == "")
                    throw new Exception(string.Format("[{0}]: Brak identyfikatora terminala", session.ToUpper()));

                // using disposes the terminal object on both the return path and the exception
                // path.
                using (var p = new PePTerminalF(tid))
                {
                    p.LOGFolder = LogFolder;
                    // The callback address arrives as an int; zero or a negative value means the
                    // caller wants no progress reports.
                    if (PtrStatusChange > 0)
                    {
                        // The delegate only wraps the native function, so the caller must keep
                        // that function valid until this method returns.
                        p.OnStatusChange = (StatusChange)Marshal.GetDelegateForFunctionPointer(new IntPtr(PtrStatusChange), typeof(StatusChange));
                    }
                    // 0 means the test passed, 1 that it failed without an exception.
                    if (p.TestTerminala())
                        return 0;
                    else
                        return 1;
                }
            }
            catch (Exception ex)
            {
                // Every exception, including the argument checks above, is turned into return code
                // 1, with its text in komunikat and a log entry.
                komunikat = ex.Message;
                LOG.WriteError(LogFolder, ex);
                return 1;
            }
        }
        /// <summary>
        /// Metoda wykonuje sprzedaż losowego towary za kwotę przekazaną w parametrze "amount"
        /// </summary>
        /// <param name="tid">Identyfikator terminala</param>
        /// <param name="amount">Kwota sprzedaży w groszach</param>
        /// <param name="LogFolder">Ścieżka do katalogu
        /// Sesje TestConnection, Sale, Reversal, Refund, EODReport stan jest raportowany do pliku LogFolder\PePTerminal.log
        /// </param>
        /// <param name="PtrStatusChange">Adres funkcji zwracającej bieżący stan realizacji operacji w terminalu</param>
        /// <param name="StatOperation">Status transakcji zwrócony przez Terminal POS PeP
        /// 1 - uzyskano dostep do kart, 2 - odczytano numer PAN, 3 - uzyskano autoryzacje EMV, 4 - wyswietlono kwote, 5 - zgoda na obciazenie (z uzyciem PINu), 6 - odebrano dane od banku, 7 - wydrukowano dowód, 8 - transakcja zakonczona powodzeniem, 9 - wydruk potwierdzenia, 10 - sprawdzono poprawność sygnatury
        /// </param>
        /// <param name="DataOperation">Data operacji w formacie yyyy-MM-dd HH:mm:ss</param>
        /// <param name="komunikat">W tym parametrze zostanie umieszczony komunikat o błędzie</param>
        /// <returns>
        /// Kod powodzenia
        /// 0 - transkacja zakonczona powodzeniem, 1 - transakcja zakonczona bledem (szczegoly bledu w parametrze komunikat, ErrorON - transakcja w trakcie wykonywania
        /// </returns>
        public int SALE(string tid, int amount, string LogFolder, int PtrStatusChange, out string StatOperation, out string DataOperation, out string komunikat)
        {
            StatOperation = "";
            komunikat = "";
            DataOperation = "";
            string session = "Sale";
            LOG.Write(LogFolder, "");     // LOG - separator
            // amount is in grosze and is logged in złoty with two decimals, e.g. 1999 becomes
            // 19.99. This runs before the amount check, so invalid amounts are logged as well.
            LOG.Write(LogFolder, string.Format("=======  SESJA: {0} (kwota: {1})   ==============", session.ToUpper(), decimal.Round((decimal)amount / 100m, 2)));      // LOG - nowa akcja
            try
            {
                if (tid == "")
                    throw new Exception(string.Format("[{0}]: Brak identyfikatora terminala", session.ToUpper()));
                // Zero and negative amounts are refused before any terminal object is created.
                if (amount <= 0)
                    throw new Exception(string.Format("[{0}]: Błędna kwota transakcji", session.ToUpper()));

                using (var p = new PePTerminalF(tid))
                {
                    p.LOGFolder = LogFolder;
                    // The raw address is handed over as well as the delegate, and is set even when
                    // it is zero.
                    p.IntPtrOnStatusChange = PtrStatusChange;
                    if (PtrStatusChange > 0)
                    {
                        p.OnStatusChange = (StatusChange)Marshal.GetDelegateForFunctionPointer(new IntPtr(PtrStatusChange), typeof(StatusChange));
                    }
                    // This method reports failure only when p.SALE throws; whatever p.SALE returns
                    // is passed back with code 0.
                    StatOperation = p.SALE(amount, out DataOperation);
                }
                // Reached after p is disposed. If disposing throws, the catch returns 1 even
                // though p.SALE has already returned.
                return 0;
            }
            catch (Exception ex)
            {
                komunikat = ex.Message;
                LOG.WriteError(LogFolder, ex);
                return 1;
            }
        }
        /// <summary>
        /// Metoda wykonuje reversal ostatniej wysłanej transakcji za kwote przekazaną w parametrze amount.
        /// Metoda wymaga aby ostatnia wykonana transakcja nie była potwierdzaona poprzez parametr /confirm podczas łączenia się do terminala POS PeP.
        /// </summary>
        /// <param name="tid">Identyfikator terminala</param>
        /// <param name="amount">Kwota reversal transakcji w groszach</param>
        /// <param name="IdPlatnosci">Id platność z tabeli cdn.Platnosci</param>
        /// <param name="LogFolder">Ścieżka do katalogu
        /// Sesje TestConnection, Sale, Reversal, Refund, EODReport stan jest raportowany do pliku LogFolder\PePTerminal.log
        /// </param>
        /// <param name="PtrStatusChange">Adres funkcji zwracającej bieżący stan realizacji operacji w terminalu</param>
        /// <param name="StatOperation">Status transakcji zwrócony przez Terminal POS PeP
        /// 1 - uzyskano dostep do kart, 2 - odczytano numer PAN, 3 - uzyskano autoryzacje EMV, 4 - wyswietlono kwote, 5 - zgoda na obciazenie (z uzyciem PINu), 6 - odebrano dane od banku, 7 - wydrukowano dowód, 8 - transakcja zakonczona powodzeniem, 9 - wydruk potwierdzenia, 10 - sprawdzono poprawność sygnatury
        /// </param>
        /// <param name="DataOperation">Data operacji w formacie yyyy-MM-dd HH:mm:ss</param>
        /// <param name="komunikat">W tym parametrze zostanie umieszczony komunikat o błędzie</param>
        /// <returns>
        /// Kod powodzenia
        /// 0 - transkacja zakonczona powodzeniem, 1 - transakcja zakonczona bledem (szczegoly bledu w parametrze komunikat, ErrorON - transakcja w trakcie wykonywania
        /// </returns>
        public int REVERSAL(string tid, int amount, int IdPlatnosci, string LogFolder, int PtrStatusChange, out string StatOperation, out string DataOperation, out string komunikat)
        {
            StatOperation = "";
            komunikat = "";
            DataOperation = "";
            string session = "Reversal";
            LOG.Write(LogFolder, "");     // LOG - separator
            // Same header layout as for a sale, e.g. an amount of 500 is logged as 5.00.
            LOG.Write(LogFolder, string.Format("=======  SESJA: {0} (kwota: {1})   ==============", session.ToUpper(), decimal.Round((decimal)amount / 100m, 2)));      // LOG - nowa akcja
            try
            {
                if (tid == "")
                    throw new Exception(string.Format("[{0}]: Brak identyfikatora terminala", session.ToUpper()));
                if (amount <= 0)
                    throw new Exception(string.Format("[{0}]: Błędna kwota transakcji", session.ToUpper()));

                using (var p = new PePTerminalF(tid))
                {
                    p.LOGFolder = LogFolder;
                    p.IntPtrOnStatusChange = PtrStatusChange;
                    if (PtrStatusChange > 0)
                    {
                        p.OnStatusChange = (StatusChange)Marshal.GetDelegateForFunctionPointer(new IntPtr(PtrStatusChange), typeof(StatusChange));
                    }
                    // IdPlatnosci is passed to p.REVERSAL unchanged, with no check of its value
                    // here.
                    StatOperation = p.REVERSAL(amount, IdPlatnosci, out DataOperation);
                }
                // As in SALE, 0 only means p.REVERSAL returned without throwing.
                return 0;
            }
            catch (Exception ex)
            {
                komunikat = ex.Message;
                LOG.WriteError(LogFolder, ex);
                return 1;
            }
        }
        /// <summary>
        /// Metoda wykonuje refund za kwotę przekazaną w parametrze "amount".
        /// </summary>
        /// <param name="tid">Identyfikator terminala</param>
        /// <param name="amount">Kwota refund w groszach</param>
        /// <param name="LogFolder">Ścieżka do katalogu
        /// Sesje TestConnection, Sale, Reversal, Refund, EODReport stan jest raportowany do pliku LogFolder\PePTerminal.log
        /// </param>
        /// <param name="PtrStatusChange">Adres funkcji zwracającej bieżący stan realizacji operacji w terminalu</param>
        /// <param name="StatOperation">Status transakcji zwrócony przez Terminal POS PeP
        /// 1 - uzyskano dostep do kart, 2 - odczytano numer PAN, 3 - uzyskano autoryzacje EMV, 4 - wyswietlono kwote, 5 - zgoda na obciazenie (z uzyciem PINu), 6 - odebrano dane od banku, 7 - wydrukowano dowód, 8 - transakcja zakonczona powodzeniem, 9 - wydruk potwierdzenia, 10 - sprawdzono poprawność sygnatury
        /// </param>
        /// <param name="DataOperation">Data operacji w formacie yyyy-MM-dd HH:mm:ss</param>
        /// <param name="komunikat">W tym parametrze zostanie umieszczony komunikat o błędzie</param>
        /// <returns>
        /// Kod powodzenia
        /// 0 - transkacja zakonczona powodzeniem, 1 - transakcja zakonczona bledem (szczegoly bledu w parametrze komunikat, ErrorON - transakcja w trakcie wykonywania
        /// </returns>
        public int REFUND(string tid, int amount, string LogFolder, int PtrStatusChange, out string StatOperation, out string DataOperation, out string komunikat)
        {
            StatOperation = "";
            komunikat = "";
            DataOperation = "";
            string session = "Refund";
            LOG.Write(LogFolder, "");     // LOG - separator
            LOG.Write(LogFolder, string.Format("=======  SESJA: {0} (kwota: {1})   ==============", session.ToUpper(), decimal.Round((decimal)amount / 100m, 2)));      // LOG - nowa akcja
            try
            {
                if (tid == "")
                    throw new Exception(string.Format("[{0}]: Brak identyfikatora terminala", session.ToUpper()));
                if (amount <= 0)
                    throw new Exception(string.Format("[{0}]: Błędna kwota transakcji", session.ToUpper()));

                using (var p = new PePTerminalF(tid))
                {
                    p.LOGFolder = LogFolder;
                    p.IntPtrOnStatusChange = PtrStatusChange;
                    if (PtrStatusChange > 0)
                    {
                        p.OnStatusChange = (StatusChange)Marshal.GetDelegateForFunctionPointer(new IntPtr(PtrStatusChange), typeof(StatusChange));
                    }
                    // As in SALE, failure is reported only when p.REFUND throws.
                    StatOperation = p.REFUND(amount, out DataOperation);
                }
                return 0;
            }
            catch (Exception ex)
            {
                komunikat = ex.Message;
                LOG.WriteError(LogFolder, ex);
                return 1;
            }
        }
    }
}
