/*
 * Carries a customer's checkout data: number, uid, current and total points, category, birthday,
 * new-customer flag, a discount switch and pass product usages. Every member is a plain getter and
 * setter with no logic. What callers see before anything is assigned comes from the field
 * defaults, which differ from member to member.
 */
using System;
using System.Collections.Generic;
using cn.dalrerio.peltalin.checkout.domain;

namespace cn.dalrerio.peltalin.checkout.vo
{
    public class Customer
    {
        private string customerNumber;
        private long uid;
        /// <summary>
        /// The points and category fields are nullable, so "not provided" reads null and stays
        /// distinct from zero.
        /// </summary>
        private decimal? point;
        private decimal? totalPoint;
        private long? customerCategoryUid;
        /// <summary>
        /// Defaults to 1, whereas the other numeric fields default to zero or null when unassigned.
        /// </summary>
        private int customerCategoryIsPoint = 1;
        private string birthday;
        private bool? isNewCustomer;
        public long? EnterpriseCategoryUid { get; set; }
        public virtual String CustomerNumber
       {
           get { return customerNumber; }
           set { this.customerNumber = value; }
        }
          public virtual long Uid
       {
           get { return uid; }
           set { this.uid = value; }
        }
        public virtual bool? IsNewCustomer
        {
            get { return isNewCustomer; }
            set { this.isNewCustomer = value; }
        }
        
        public virtual decimal? TotalPoint
       {
           get { return totalPoint; }
           set { this.totalPoint = value; }
        }
        
          public virtual decimal? Point
       {
           get { return point; }
           set { this.point = value; }
        }
          public virtual int CustomerCategoryIsPoint
       {
           get { return customerCategoryIsPoint; }
           set { this.customerCategoryIsPoint = value; }
        }
          public virtual String Birthday
       {
           get { return birthday; }
           set { this.birthday = value; }
        }
          public virtual long? CustomerCategoryUid
       {
           get { return customerCategoryUid; }
           set { this.customerCategoryUid = value; }
        }
        
        /// <summary>
        /// Defaults to true; only an explicit false assignment turns it off.
        /// </summary>
        private bool enableDiscount = true;
        public virtual bool EnableDiscount
        {
            get { return enableDiscount; }
            set { enableDiscount = value; }
        }

        /// <summary>
        /// Has no initializer, so it stays null until assigned and callers that enumerate it must
        /// check for null first.
        /// </summary>
        private IEnumerable<CustomerPassProductUsage> customerPassProductUsages;
        public virtual IEnumerable<CustomerPassProductUsage> CustomerPassProductUsages 
        {
        	get { return customerPassProductUsages; }
            set { this.customerPassProductUsages = value; }
        }
    }
}
