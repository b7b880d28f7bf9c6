namespace PeltaLin.PetFosterageModule.Locales
{
    /// <summary>
    /// The module's texts are localised through the client's Localize(); this namespace, which the
    /// appointment page imports, holds nothing of its own.
    /// </summary>
    internal static class LocalesNamespace
    {
    }
}
