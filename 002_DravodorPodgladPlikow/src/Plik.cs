/*
 * Holds one grid row: its number, shown name and format text, plus its preview parameters.
 */
namespace Dravodor.PodgladPlikow
{
    class Plik
    {
        public int Lp { get; set; }
        public string NazwaPliku { get; set; }
        public string RodzajPliku { get; set; }
        public ParametryPodgladu Parametry { get; set; }
    }
}
