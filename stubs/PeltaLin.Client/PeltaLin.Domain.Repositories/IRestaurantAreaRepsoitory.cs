// Stand-in for the POS client (PosTouch): areas of rooms (tables), by sort type (1 = boarding).
using System.Collections.Generic;
using PeltaLin.Domain.Objects;

namespace PeltaLin.Domain.Repositories
{
    public interface IRestaurantAreaRepsoitory
    {
        IEnumerable<RestaurantArea> GetRangesBySortNo(int sortNo);
    }
}
