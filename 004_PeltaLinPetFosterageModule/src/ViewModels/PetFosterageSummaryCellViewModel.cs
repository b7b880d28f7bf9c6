/*
 * Pairs a count with a color string for one summary cell; both are set by the constructor and stay
 * writable.
 */
namespace PeltaLin.PetFosterageModule.ViewModels
{
    public class PetFosterageSummaryCellViewModel
    {
        public PetFosterageSummaryCellViewModel(int count, string color)
        {
            Count = count;
            Color = color;
        }

        public int Count { get; set; }

        public string Color { get; set; }
    }
}
