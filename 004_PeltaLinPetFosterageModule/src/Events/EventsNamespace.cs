namespace PeltaLin.PetFosterageModule.Events
{
    /// <summary>
    /// The module listens to the client's PetFosterageModuleEvent (see ModuleMain); this namespace,
    /// which the appointment page imports, holds no event of its own.
    /// </summary>
    internal static class EventsNamespace
    {
    }
}
