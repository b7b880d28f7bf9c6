// Stand-in for the POS client (PosTouch): the bridge that puts boarding stays on the cashier's shopping cart.
using System;
using System.Collections.Generic;
using PeltaLin.Domain.Objects;

namespace PeltaLin.Domain.Services
{
    public interface IPetAppointmentShoppingcartBridge
    {
        bool HasCurrentShoppingcartItems();

        bool Apply(PetAppointmentShoppingcartRequest request, out string msg);
    }
}
