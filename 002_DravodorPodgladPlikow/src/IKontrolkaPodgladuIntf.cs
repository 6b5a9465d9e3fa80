using System;

namespace Dravodor.PodgladPlikow
{
    /// <summary>
    /// Kontrolka pokazująca podgląd pliku jednego rodzaju.
    /// </summary>
    public interface IKontrolkaPodgladuIntf : IDisposable
    {
        void Inicjalizuj(ParametryPodgladu parametryPodgladu);
        void Wyczysc();
    }
}
