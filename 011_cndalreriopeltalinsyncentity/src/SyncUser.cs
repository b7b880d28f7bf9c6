/*
 * Holds one user account as a property bag deriving from Entity, with contact, company and
 * industry details. Unlike the other entities, it has no numeric uid. Its only UniqueField member
 * is the string account. All members are strings and default to null.
 */
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
    /// <summary>
    /// 用户
    /// </summary>
    public class SyncUser:Entity
    {
        /// <summary>
        /// String key, so it is null until set; its format is not checked here.
        /// </summary>
        private string _account;
        /// <summary>
        /// 账户名称
        /// </summary>
        [UniqueField]
        public virtual string account
        {
            get { return _account; }
            set { _account = value; }
        }

        private string _email;
        /// <summary>
        /// 邮箱
        /// </summary>
        public virtual string email
        {
            get { return _email; }
            set { _email = value; }
        }

        private string _address;
        /// <summary>
        /// 地址
        /// </summary>
        public virtual string address
        {
            get { return _address; }
            set { _address = value; }
        }

        private string _tel;
        /// <summary>
        /// 联系电话
        /// </summary>
        public virtual string tel
        {
            get { return _tel; }
            set { _tel = value; }
        }

        private string _company;
        /// <summary>
        /// 公司
        /// </summary>
        public virtual string company
        {
            get { return _company; }
            set { _company = value; }
        }

        private string _industry;
        /// <summary>
        /// 行业
        /// </summary>
        public virtual string industry
        {
            get { return _industry; }
            set { _industry = value; }
        }

        /// <summary>
        /// Stored independently of industry; no link between the two levels is enforced here.
        /// </summary>
        private string _secondIndustry;
        /// <summary>
        /// 二级行业
        /// </summary>
        public virtual string secondIndustry
        {
            get { return _secondIndustry; }
            set { _secondIndustry = value; }
        }

        /// <summary>
        /// Plain string; the accessors store and return it exactly as given.
        /// </summary>
        private string _password;
        /// <summary>
        /// 密码
        /// </summary>
        public virtual string password
        {
            get { return _password; }
            set { _password = value; }
        }
    }
}
