// Stand-in for the POS client (PosTouch): its room (table) repository, in memory (rooms of the sample areas).
using System.Collections.Generic;
using System.Linq;
using PeltaLin.Domain.Objects;

namespace PeltaLin.Domain.Repositories.Implementations
{
    public class RestaurantTableRepository : IRestaurantTableRepository
    {
        public static List<RestaurantTable> Tables { get; } = new List<RestaurantTable>
        {
            new RestaurantTable { UId = 1001, Name = "C1", RestaurantAreaUId = 101 },
            new RestaurantTable { UId = 1002, Name = "C2", RestaurantAreaUId = 101 },
            new RestaurantTable { UId = 2001, Name = "D1", RestaurantAreaUId = 102 },
            new RestaurantTable { UId = 2002, Name = "D2", RestaurantAreaUId = 102 },
            new RestaurantTable { UId = 2003, Name = "D3", RestaurantAreaUId = 102 }
        };

        public IEnumerable<RestaurantTable> GetRangesByAreaSort(int sortNo, long[] areaUids)
        {
            lock (Tables)
            {
                return Tables.Where(o => areaUids.Contains(o.RestaurantAreaUId)).ToList();
            }
        }
    }
}
