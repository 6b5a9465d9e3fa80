namespace Dravodor.PodgladPlikow.Controls
{
    /// <summary>
    /// Tworzy kontrolkę podglądu dla rodzaju pliku.
    /// </summary>
    public static class FabrykaPodgladow
    {
        public static IKontrolkaPodgladuIntf ZwrocPodglad(FormatDanychEnum formatDanych)
        {
            if (formatDanych == FormatDanychEnum.Obraz)
                return new PodgladJpeg2();
            return new BrakPodgladu();
        }
    }
}
