// Stand-in for the POS client (PosTouch): the other stores of the same company.
using System.Collections.Generic;

namespace PeltaLin.Domain.Services
{
    public interface IBrotherUserServices
    {
        IEnumerable<BrotherUser> QueryAllBrotherUsers();
    }
}
