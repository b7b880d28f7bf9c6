/*
 * Records one attribute chosen for a self-service order item. productOrderItemId holds an item id,
 * productAttributeUid holds the attribute's uid, and group, name and value are kept as text. No
 * member carries UniqueField.
 */
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
    public class SyncSelfServiceOrderItemAttribute : Entity
    {
        public long id
        {
            get;
            set;
        }

        public long productOrderItemId
        {
            get;
            set;
        }

        public long productAttributeUid
        {
            get;
            set;
        }

        public string attributeGroup
        {
            get;
            set;
        }

        public string attributeName
        {
            get;
            set;
        }

        public string attributeValue
        {
            get;
            set;
        }
    }
}
