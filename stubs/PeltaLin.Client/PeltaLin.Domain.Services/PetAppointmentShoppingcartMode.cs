// Stand-in for the POS client (PosTouch): how the cart bridge takes boarding stays: one, or several merged.
using System;
using System.Collections.Generic;
using PeltaLin.Domain.Objects;

namespace PeltaLin.Domain.Services
{
    public enum PetAppointmentShoppingcartMode
    {
        /// <summary>One stay to check out.</summary>
        Checkout,
        /// <summary>Several stays of one member checked out together.</summary>
        Merge
    }
}
