// Stand-in for the POS client (PosTouch): the member baby services. The client reads the brands from its synced baby tags and sends
// the baby data to its server; the stand-in holds both in lists (filled by the host or a test).
using System.Collections.Generic;
using PeltaLin.Domain.Objects;

namespace PeltaLin.Domain.Services.Implementations
{
    public class CustomerBabyServices : ICustomerBabyServices
    {
        public static List<CustomerBabyTag> DriedMilkBrands { get; } = new List<CustomerBabyTag>();
        public static List<CustomerBabyTag> PaperDiaperBrands { get; } = new List<CustomerBabyTag>();
        public static List<CustomerBaby> Babies { get; } = new List<CustomerBaby>();

        public List<CustomerBabyTag> GetDriedMilkBrands()
        {
            return new List<CustomerBabyTag>(DriedMilkBrands);
        }

        public List<CustomerBabyTag> GetPaperDiaperBrands()
        {
            return new List<CustomerBabyTag>(PaperDiaperBrands);
        }

        public bool SaveCustomerBaby(CustomerBaby customerBaby, out string errorMessage)
        {
            errorMessage = null;
            Babies.Add(customerBaby);
            return true;
        }
    }
}
