namespace Dravodor.PodgladPlikow
{
    /// <summary>
    /// Obiekt odpowiddający za przechowywanie ustawień do wyświetlania
    /// </summary>
    public class ParametryPodgladu
    {
        public string SciezkaDoPliku;
        public FormatDanychEnum FormatDanych;
        public string NazwaPliku;
        public string ZablokowaneRozszerzenia;
        /// <summary>
        /// On close the form checks this on every row to warn that files may still be open
        /// elsewhere.
        /// </summary>
        public bool CzyOtwartoWZewnetrznymProgramie;
    }
}
