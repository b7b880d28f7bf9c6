/*
 * Per-customer extension record for a merchant, derived from Entity. It holds the customer uid, a
 * phone hash string, an owning user, a whitelist status, resident card face status and uid, and
 * created and updated times. Every public property is virtual and only reads or writes its own
 * private field, with no validation or conversion. Any value is therefore stored exactly as given,
 * including null for the nullable members. No member here carries UniqueField.
 */
using System;

namespace cn.dalrerio.peltalin.sync.entity
{
    public class SyncCustomerGroupCateExt : Entity
    {
        /// <summary>
        /// This is an int, while customerUid is a long, so merchant ids beyond int range cannot be
        /// held here.
        /// </summary>
        int _userId;

        long _customerUid;

        string _md5Tel;

        /// <summary>
        /// This is kept apart from userId, and nothing in the class relates the two or checks that
        /// they match.
        /// </summary>
        int _belongUserId;

        /// <summary>
        /// 白名单状态（0 不启用 1 启用）
        /// </summary>
        int? _whiteListStatus;

        /// <summary>
        /// 居民饮食卡人脸状态 0:未建档，1：已建档
        /// </summary>
        int? _residentCardStatus;

        /// <summary>
        /// 人脸正式Uid
        /// </summary>
        string _residentCardUid;

        /// <summary>
        /// Because this is non-nullable, an instance that was never set reports DateTime.MinValue
        /// rather than null.
        /// </summary>
        DateTime _createdDatetime;

        /// <summary>
        /// This is nullable and stays null until a setter assigns it, so a never-updated record can
        /// be told apart from one with a real update time.
        /// </summary>
        DateTime? _updatedDatetime;



        /// <summary>
        /// 商户ID
        /// </summary>
        public virtual int userId
        {
            get
            {
                return _userId;
            }
            set
            {
                _userId = value;
            }
        }

        /// <summary>
        /// 会员客户UID
        /// </summary>
        public virtual long customerUid
        {
            get
            {
                return _customerUid;
            }
            set
            {
                _customerUid = value;
            }
        }

        /// <summary>
        /// MD5后的手机号码
        /// </summary>
        public virtual string md5Tel
        {
            get
            {
                return _md5Tel;
            }

            // The setter keeps the string unchanged and does no hashing here, so whatever text is
            // passed is what gets synced.
            set
            {
                _md5Tel = value;
            }
        }

        /// <summary>
        /// 归属用户ID
        /// </summary>
        public virtual int belongUserId
        {
            get
            {
                return _belongUserId;
            }

            set
            {
                _belongUserId = value;
            }
        }

        /// <summary>
        /// 白名单状态（0 不启用 1 启用）
        /// </summary>
        public virtual int? whiteListStatus
        {
            get
            {
                return _whiteListStatus;
            }
            set
            {
                _whiteListStatus = value;
            }
        }

        /// <summary>
        /// 居民饮食卡人脸状态
        ///  0:未建档
        ///  1：已建档
        /// </summary>
        public virtual int? residentCardStatus
        {
            get
            {
                return _residentCardStatus;
            }

            set
            {
                _residentCardStatus = value;
            }
        }

        /// <summary>
        /// 人脸正式Uid
        /// </summary>
        public virtual string residentCardUid
        {
            get
            {
                return _residentCardUid;
            }

            set
            {
                _residentCardUid = value;
            }
        }

        /// <summary>
        /// 创建时间
        /// </summary>
        public virtual DateTime createdDatetime
        {
            get
            {
                return _createdDatetime;
            }
            set
            {
                _createdDatetime = value;
            }
        }

        /// <summary>
        /// 更新时间
        /// </summary>
        public virtual DateTime? updatedDatetime
        {
            get
            {
                return _updatedDatetime;
            }
            set
            {
                _updatedDatetime = value;
            }
        }
    }
}
