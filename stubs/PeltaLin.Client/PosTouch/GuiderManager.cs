// Stand-in for the POS client (PosTouch): the guides (technicians) cached by the client.
using PeltaLin.Domain.Objects;
using PeltaLin.Domain.Repositories;
using PeltaLin.Infrastructure;

namespace PosTouch
{
    public static class GuiderManager
    {
        public static Guider GetGuiderByUId(long uid)
        {
            return ObjectsContainer.GetObject<IGuiderRepository>().GetGuiderByUId(uid);
        }
    }
}
