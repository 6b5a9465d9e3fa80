namespace Dravodor.PodgladPlikow
{
    /// <summary>
    /// Rodzaj pliku, od którego zależy kontrolka podglądu.
    /// </summary>
    public enum FormatDanychEnum
    {
        PDF,
        Obraz,
        Inny
    }
}
