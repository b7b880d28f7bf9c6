/*
 * Describes one promotion option package as a property bag deriving from Entity, with a name, an
 * order value and an option quantity. uid is tagged UniqueField. userId is a non-virtual
 * auto-property.
 */
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity {
    /// <summary> 促销选项套餐 </summary>
    public class SyncPromotionOptionPackage : Entity {
        /// <summary>
        /// Non-nullable long, so an unset package has uid 0.
        /// </summary>
        private long _uid;
        /// <summary> 唯一编号 </summary>
        [UniqueField]
        public virtual long uid {
            get { return _uid; }
            set { _uid = value; }
        }

        /// <summary>
        /// Decimal, so fractional quantities are kept.
        /// </summary>
        private decimal? _optionQuantity;
        /// <summary> 选项数量 </summary>
        public virtual decimal? optionQuantity {
            get { return _optionQuantity; }
            set { _optionQuantity = value; }
        }

        private string _packageName;
        /// <summary> 套餐名字 </summary>
        public virtual string packageName {
            get { return _packageName; }
            set { _packageName = value; }
        }

        private int? _packageOrder;
        /// <summary> 套餐排序值 </summary>
        public virtual int? packageOrder {
            get { return _packageOrder; }
            set { _packageOrder = value; }
        }

        /// <summary> 所属用户 </summary>
        public int userId { get; set; }
    }
}
