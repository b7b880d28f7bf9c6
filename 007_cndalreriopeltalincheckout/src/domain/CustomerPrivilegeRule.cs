/*
 * Pairs a card uid with a card rule uid; Clone returns a shallow MemberwiseClone copy.
 */
namespace cn.dalrerio.peltalin.checkout.domain
{
    public class CustomerPrivilegeRule
    {
        public long CardUid { get; set; }
        public long CardRuleUid { get; set; }

        public CustomerPrivilegeRule Clone()
        {
            return (CustomerPrivilegeRule)this.MemberwiseClone();
        }
    }
}
