// Stand-in for the POS client (PosTouch): its area repository, in memory (two boarding areas to start with).
using System.Collections.Generic;
using System.Linq;
using PeltaLin.Domain.Objects;

namespace PeltaLin.Domain.Repositories.Implementations
{
    public class RestaurantAreaRepsoitory : IRestaurantAreaRepsoitory
    {
        public static List<RestaurantArea> Areas { get; } = new List<RestaurantArea>
        {
            new RestaurantArea { UId = 101, Name = "猫房", SortNo = 1 },
            new RestaurantArea { UId = 102, Name = "狗房", SortNo = 1 }
        };

        public IEnumerable<RestaurantArea> GetRangesBySortNo(int sortNo)
        {
            lock (Areas)
            {
                return Areas.Where(o => o.SortNo == sortNo).ToList();
            }
        }
    }
}
