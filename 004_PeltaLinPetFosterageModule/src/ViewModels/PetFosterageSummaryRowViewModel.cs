/*
 * Summary row holding a title, a color string and its collection of count cells.
 */
using System.Collections.ObjectModel;

namespace PeltaLin.PetFosterageModule.ViewModels
{
    public class PetFosterageSummaryRowViewModel
    {
        public string Title { get; set; }

        public string Color { get; set; }

        public ObservableCollection<PetFosterageSummaryCellViewModel> Counts { get; set; }
    }
}
