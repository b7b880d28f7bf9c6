// Stand-in for the POS client (PosTouch): a member (customer) as the client's services hand it out.
using System;

namespace PeltaLin.Domain.Objects
{
    public class Customer
    {
        public long UId { get; set; }
        /// <summary>The member's card number.</summary>
        public string Number { get; set; }
        public string Name { get; set; }
        public string Tel { get; set; }
        /// <summary>1 male, 0 female.</summary>
        public int? Sex { get; set; }
        public DateTime? Birthday { get; set; }
        public string Remarks { get; set; }
        /// <summary>The end of the card's validity; null: no end.</summary>
        public DateTime? ExpiryDate { get; set; }
        /// <summary>The member who recommended this one.</summary>
        public long? RecommendCustomerUid { get; set; }
        /// <summary>What was loaded about the member on request (pets, passes).</summary>
        public CustomerAttachedInfo AttachedInfoResult { get; set; }
    }
}
