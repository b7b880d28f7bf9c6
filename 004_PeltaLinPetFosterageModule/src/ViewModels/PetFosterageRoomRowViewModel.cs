/*
 * Plain data row for the room grid. It holds area and room names with their ids, ordering values
 * for grouping areas and sorting rooms, a total text and the row's cells.
 */
using System.Collections.ObjectModel;

namespace PeltaLin.PetFosterageModule.ViewModels
{
    public class PetFosterageRoomRowViewModel
    {
        public string AreaName { get; set; }

        public string RoomName { get; set; }

        public string TotalRoomText { get; set; }

        public long AreaUid { get; set; }

        public string AreaGroupKey { get; set; }

        public int AreaGroupOrder { get; set; }

        public int RoomOrder { get; set; }

        public long RoomUid { get; set; }

        public ObservableCollection<PetFosterageRoomCellViewModel> Cells { get; set; }
    }
}
