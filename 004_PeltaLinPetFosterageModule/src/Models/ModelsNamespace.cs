namespace PeltaLin.PetFosterageModule.Models
{
    /// <summary>
    /// The module works on the client's appointment objects; this namespace, which the appointment
    /// page imports, holds no model of its own.
    /// </summary>
    internal static class ModelsNamespace
    {
    }
}
