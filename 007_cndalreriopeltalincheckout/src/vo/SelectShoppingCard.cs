/*
 * Pairs a shopping card with the money taken from it; addUseMoney adds to that amount.
 */
namespace cn.dalrerio.peltalin.checkout.vo
{
    public class SelectShoppingCard
    {
        public ShoppingCard ShoppingCard { get; set; }

        public decimal UseMoney { get; set; } = 0;

        public SelectShoppingCard(ShoppingCard shoppingCard, decimal useMoney)
        {
            this.ShoppingCard = shoppingCard;
            this.UseMoney = useMoney;
        }

        public void addUseMoney(decimal useMoney)
        {
            this.UseMoney += useMoney;
        }
    }
}
