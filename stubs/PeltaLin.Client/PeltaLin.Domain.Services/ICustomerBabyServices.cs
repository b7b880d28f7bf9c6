// Stand-in for the POS client (PosTouch): the member baby services: the brand lists (baby tags) and a member's baby data.
using System.Collections.Generic;
using PeltaLin.Domain.Objects;

namespace PeltaLin.Domain.Services
{
    public interface ICustomerBabyServices
    {
        List<CustomerBabyTag> GetDriedMilkBrands();

        List<CustomerBabyTag> GetPaperDiaperBrands();

        bool SaveCustomerBaby(CustomerBaby customerBaby, out string errorMessage);
    }
}
