namespace Brarovo.Front.Api.RendaVik.Interfaces
{
    /// <summary>
    /// Checks the plug-in's settings; error names every setting that is missing.
    /// </summary>
    internal interface IValidator
    {
        bool IsValidConfig(out string error);
    }
}
