/*
 * Immutable pair of a display name and an optional integer table state, both fixed by the
 * constructor.
 */
namespace PeltaLin.PetFosterageModule.ViewModels
{
    public class PetFosterageRealtimeTableStateOption
    {
        public PetFosterageRealtimeTableStateOption(string name, int? tableState)
        {
            Name = name;
            TableState = tableState;
        }

        public string Name { get; private set; }

        public int? TableState { get; private set; }
    }
}
