// Stand-in for the POS client (PosTouch): rooms (tables) of areas.
using System.Collections.Generic;
using PeltaLin.Domain.Objects;

namespace PeltaLin.Domain.Repositories
{
    public interface IRestaurantTableRepository
    {
        IEnumerable<RestaurantTable> GetRangesByAreaSort(int sortNo, long[] areaUids);
    }
}
