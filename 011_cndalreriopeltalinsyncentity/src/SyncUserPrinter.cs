/*
 * Holds one printer record for sync: an owning user id, a uid marked UniqueField, a name and an
 * int print type, plus area and rule strings and optional size and sort values.
 */
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
    public class SyncUserPrinter : Entity {

        private int _userId;
        public virtual int userId {
            get { return _userId; }
            set { _userId = value; }
        }

        private long _uid;
        [UniqueField]
        public virtual long uid {
            get { return _uid; }
            set { _uid = value; }
        }
        private string _name;
        public virtual string name {
            get { return _name; }
            set { _name = value; }
        }
        private int _printType;
        public virtual int printType {
            get { return _printType; }
            set { _printType = value; }
        }
        private string _restaurantArea;
        /// <summary>
        /// restaurantArea, orderPrintTypeRule and the auto-properties below are not virtual, unlike
        /// the first four members.
        /// </summary>
        public string restaurantArea {
            get { return _restaurantArea; }
            set { _restaurantArea = value; }
        }
        private string _orderPrintTypeRule;
        public string orderPrintTypeRule {
            get { return _orderPrintTypeRule; }
            set { _orderPrintTypeRule = value; }
        }
        /// <summary>
        /// These are nullable shorts, so an unset size or sort order is null rather than 0.
        /// </summary>
        public short? printSize { get; set; }
        public short? printSort { get; set; }
        public string portTypeRule { get; set; }
    }
}
