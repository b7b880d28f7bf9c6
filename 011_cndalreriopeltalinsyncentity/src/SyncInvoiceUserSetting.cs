/*
 * Holds one merchant's invoice settings as a plain Entity with no logic of its own. Almost every
 * value is a string or a nullable number, so an unset setting stays null instead of turning into
 * 0.
 */
using System;
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
    public class SyncInvoiceUserSetting : Entity
	{
		public  long userId { get; set; }
		
		/// <summary>
		/// uid is the only property in this class tagged UniqueField; userId is not tagged.
		/// </summary>
		[UniqueField]
		public  long uid { get; set; }
		
        /// <summary>
        /// 纳税人名称
        /// </summary>
		public  String taxpayerName { get; set; }
		
		public  String taxpayerNumber { get; set; }
		
		public  String companyAddress { get; set; }
		
		public  String depositBank { get; set; }
		
		public  String bankAccount { get; set; }
		
		public  String contactTel { get; set; }
		
		public  String invoicePlatform { get; set; }
		
		public  String authorizationCode { get; set; }
		
		/// <summary>
		/// This is nullable, so a missing limit reads as null rather than as a limit of 0 days.
		/// </summary>
		public  int? applyInvoiceLimitDay { get; set; }
		
		/// <summary>
		/// KPY, FHR and SKY are stored as given; nothing in this class reads or checks them.
		/// </summary>
		public  String KPY { get; set; }
		
		public  String FHR { get; set; }
		
		public  String SKY { get; set; }
		
		/// <summary>
		/// This is a nullable int, while the print-type and enable switches below are nullable
		/// shorts, so readers must handle null before they compare with 0 or 1.
		/// </summary>
		public  int? invoiceEnable { get; set; }
		
		public  String invoiceContentType { get; set; }
		
        /// <summary>
        /// 不允许开票的支付类型之间英文逗号分开
        /// </summary>
		public  String notAllowPaymethodCode { get; set; }
		
		public  int? showTicketSn { get; set; }

        /// <summary>
        /// 小程序自动开票0关闭1打开
        /// </summary>
		public  short? miniAppInvoiceEnable { get; set; }

        /// <summary>
        /// 当日小票打印方式0 为默认，默认按照订单实收金额小于最小开票限额则不开具发票1代表返回下单成功后都开发票
        /// </summary>
		public  short? placeOrderPrintType { get; set; }

        /// <summary>
        /// 充值小票打印方式，0 为默认（小于最小开票限额则不开具发票）、1代表返回下单成功后始终允许开发票
        /// </summary>
		public  short? rechargePrintType { get; set; }
		
		public  short? thirdOrderInvoiceEnable { get; set; }
		
		/// <summary>
		/// As a short, this amount holds at most 32767, and it holds no fraction.
		/// </summary>
		public  short? thirdOrderInoviceAmount { get; set; }
		
		public  short? customerRechargeInvoiceSetting { get; set; }
		
		public  short? invoiceMethod { get; set; }
		
		public  String invoiceIssueKindCode { get; set; }

        /// <summary>
        /// 开通转账开票时该值为1
        /// </summary>
		public  short? specialInvoice { get; set; }
		
		public  short? clientCustomerRechargeInvoiceSetting { get; set; }

        /// <summary>
        /// 二维码有效时间
        /// </summary>
		public  int? qrCodeEffectiveDay { get; set; }
		
		public  short? invoiceRequiredSetting { get; set; }
	}
}
