// Stand-in for the POS client (PosTouch): a member's pets and passes, loaded on request.
using System.Collections.Generic;

namespace PeltaLin.Domain.Objects
{
    public class CustomerAttachedInfo
    {
        public List<CustomerPet> customerPets { get; set; }
        public List<CustomerPassProduct> customerPassProducts { get; set; }
    }
}
