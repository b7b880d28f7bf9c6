// Stand-in for the POS client (PosTouch): another store of the same company.
using System.Collections.Generic;

namespace PeltaLin.Domain.Services
{
    public class BrotherUser
    {
        public long UserId { get; set; }
        public string Company { get; set; }
    }
}
