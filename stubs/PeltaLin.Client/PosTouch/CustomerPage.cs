// Stand-in for the POS client (PosTouch): a page of members found.
using System.Collections.Generic;
using PeltaLin.Domain.Objects;
using PeltaLin.Domain.Services;
using PeltaLin.Infrastructure;

namespace PosTouch
{
    public class CustomerPage
    {
        public List<Customer> result { get; set; }
    }
}
