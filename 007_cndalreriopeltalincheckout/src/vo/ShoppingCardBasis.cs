/*
 * Holds an id and a category uid, each exposed through a virtual property over a private field.
 */
namespace cn.dalrerio.peltalin.checkout.vo
{
    public class ShoppingCardBasis
    {
        private long uid;

        private long categoryUid;

        /// <summary>id
        /// 
        /// </summary>
        public virtual long Uid
        {
            get { return uid; }
            set { uid = value; }
        }
        /// <summary>商品分类
        /// 
        /// </summary>
        public virtual long CategoryUid
        {
            get { return categoryUid; }
            set { categoryUid = value; }
        }
    }
}
