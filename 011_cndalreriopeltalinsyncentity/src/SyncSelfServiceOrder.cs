/*
 * Models one self-service order for sync: an order number marked UniqueField, customer details,
 * people count and table, status and fees, and the main order it adds dishes to. It also holds
 * payment details and JSON-formatted discount and extension strings. Every member is a non-virtual
 * auto-property, and the names mix camelCase with PascalCase (CreateTime, GuiderUid, Status).
 */
using System;
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
    //自助下单
    public class SyncSelfServiceOrder : Entity
    {
        /**
         * 订单编号. 自动生成.
         */
        [UniqueField()]
        public string orderNo
        {
            get;
            set;
        }

        //会员卡号.  该会员可以不存在相应的会员资料，仅仅记录这个会员卡号.
        //创建职位订单的时候也不判断这个会员卡是否存在
        public string customerNumber
        {
            get;
            set;
        }

        //客户电话. 当客户没有办会员卡的时候，用手机号码记录.
        public string customerTel
        {
            get;
            set;
        }

        //客户名称.
        public string customerName
        {
            get;
            set;
        }

        //就额的人数.
        public int? peopleNum
        {
            get;
            set;
        }

        //餐台区域
        public string restaurantAreaName
        {
            get;
            set;
        }

        //餐台名称.
        public string restaurantTableName
        {
            get;
            set;
        }

        //备注
        public string comment
        {
            get;
            set;
        }

        //自助点餐时间. 自动生成.
        //不需要传
        public DateTime CreateTime
        {
            // CreateTime is a non-nullable DateTime, so an order built without it holds
            // DateTime.MinValue.
            get;
            set;
        }

        public long? GuiderUid
        {
            // GuiderUid is long? and stays null when absent.
            get;
            set;
        }

        //订单状态. :  1， 已生成.  2, 已取消; 3:已结账 ; 
        // 已生成： 表示刚自助点餐进入列表，但是还没有做加菜操作. 在加菜之后， 表示订单已将提交了， 下单成功;
        // 已取消： 表示这个自助下单过程已经被放弃。自动取消后仍然可用订单查询接口查到;
        // 已结账 ：自动取消后仍然可用订单查询接口查到
        public int? Status
        {
            // Status is an int? that holds the codes 1, 2 or 3 listed above, or null when none is
            // set, and nothing here rejects other values.
            get;
            set;
        }

        //就餐费
        //前端点击加菜的时候，将就餐费传过来
        public decimal? seatingFee
        {
            get;
            set;
        }

        //主订单（单号）
        //自助点餐临时只是加菜给已经存在的订单. 这里传已有订单的订单号。
        public string mainOrderNo
        {
            get;
            set;
        }

        //本次加菜支付状态
        public short? payStatus
        {
            get;
            set;
        }

        //本次加菜支付金额
        public decimal? payAmount
        {
            // payAmount, seatingFee and serviceFee are separate decimal? values, each null when
            // absent, and none is computed from the others here.
            get;
            set;
        }

        //支付方式ID. 参考User.userKey.reserve3.myPayMethod
        public int? payMethodCode
        {
            get;
            set;
        }

        public long id
        {
            // id is a non-nullable long separate from orderNo, so it reads as 0 until assigned.
            // orderNo, not id, carries UniqueField.
            get;
            set;
        }

        //服务费
        public decimal? serviceFee
        {
            get;
            set;
        }

        //服务费明细
        public string serviceFeeDetail
        {
            get;
            set;
        }

        //订单折扣信息
        //参数格式：[{"code":2,"discountMode":2, "tagId”：5, “amount":-10}, {"code":3,"discountMode":2,  "tagId”：5, “amount":-20}]
        //discountMode.  1：加价。 2：折扣   "amount"表示不管是固定加价还是折扣都是绝对的金额
        public string discountInfo
        {
            // discountInfo is a plain string, so the JSON array it holds is neither parsed nor
            // validated here, and malformed text is stored as given.
            get;
            set;
        }

        //扩展信息. 可以将json格式化的字符串，传过来. 主要是自定义信息
        public string extData
        {
            // extData is likewise kept as raw text with no structure enforced.
            get;
            set;
        }
    }
}
