using Microsoft.Win32;

namespace Dravodor.PodgladPlikow
{
    /// <summary>
    /// Values under a key of the current user's registry (HKEY_CURRENT_USER\klucz).
    /// </summary>
    public static class UzytkiRejestr
    {
        public static void ZapiszDoRejestru(string klucz, string nazwa, object wartosc)
        {
            using (var k = Registry.CurrentUser.CreateSubKey(klucz))
                k.SetValue(nazwa, wartosc);
        }

        /// <summary>
        /// default(T) when the key or the value does not exist.
        /// </summary>
        public static T WczytajZRejestru<T>(string klucz, string nazwa)
        {
            using (var k = Registry.CurrentUser.OpenSubKey(klucz))
                return k?.GetValue(nazwa) is T wartosc ? wartosc : default(T);
        }
    }
}
