// Stand-in for the POS client (PosTouch): which of a member's attached data to load (pets, passes, coupons, ...).
namespace PeltaLin.Domain.Objects
{
    public class QueryAttachedInfoRequestModel
    {
        public QueryAttachedInfoRequestModel(long customerUid, bool queryPrivilegeCards, bool queryCoupons, bool queryPassProducts,
                                             bool queryPoints, bool queryPets, bool queryBabies, bool queryTags, bool queryShoppingCards,
                                             string beginDate, string endDate, bool queryKinships, bool queryPrepaidCards,
                                             bool queryGifts, bool queryLabels)
        {
            CustomerUid = customerUid;
            QueryCoupons = queryCoupons;
            QueryPassProducts = queryPassProducts;
            QueryPets = queryPets;
        }

        public long CustomerUid { get; private set; }
        public bool QueryCoupons { get; private set; }
        public bool QueryPassProducts { get; private set; }
        public bool QueryPets { get; private set; }
    }
}
