// Stand-in for the POS client (PosTouch): the base of the PeltaLin API requests (the signed-in account).
using System.Collections.Generic;

namespace PeltaLin.Domain.Objects
{
    public class ApiRequestModel
    {
        public ApiRequestModel(Owner owner)
        {
            account = owner?.Account;
            userId = owner?.UserId;
        }

        public string account { get; set; }
        public string userId { get; set; }
        public string password { get; set; }
    }
}
