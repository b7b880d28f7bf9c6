/*
 * Holds a card rule made of a name, a type, three money amounts, an optional validity window, an
 * enable flag, an optional link to a shopping card rule and several sale and transfer options. The
 * first twelve values sit in private fields behind virtual properties, and the nine options after
 * them are non-virtual auto-properties. Only uid is marked [UniqueField].
 */
using System;
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
	public class SyncPrepaidCardRule : Entity
	{
		/// <summary>
		/// userId is a long here, while shoppingCardRuleUserId is an int?, so copying one into the
		/// other needs a conversion.
		/// </summary>
		private long _userId;

		private long _uid;

		private string _name;

		private int? _prepaidCardType;

		/// <summary>
		/// cardAmount, depositAmount and sellPrice are non-nullable decimals and default to 0 when
		/// unset.
		/// </summary>
		private decimal _cardAmount;

		private decimal _depositAmount;

		private decimal _sellPrice;

		/// <summary>
		/// beginDateTime and endDateTime are nullable, so a missing bound stays null; nothing
		/// checks that begin comes before end.
		/// </summary>
		private DateTime? _beginDateTime;

		private DateTime? _endDateTime;

		private int _enable;

		/// <summary>
		/// shoppingCardRuleUserId and shoppingCardRuleUid are each nullable, so a rule may carry
		/// neither, one or both.
		/// </summary>
		private int? _shoppingCardRuleUserId;

		private long? _shoppingCardRuleUid;

		public virtual long userId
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

		[UniqueField]
		public virtual long uid
		{
			get
			{
				return _uid;
			}
			set
			{
				_uid = value;
			}
		}

		public virtual string name
		{
			get
			{
				return _name;
			}
			set
			{
				_name = value;
			}
		}

		public virtual int? prepaidCardType
		{
			get
			{
				return _prepaidCardType;
			}
			set
			{
				_prepaidCardType = value;
			}
		}

		public virtual decimal cardAmount
		{
			get
			{
				return _cardAmount;
			}
			set
			{
				_cardAmount = value;
			}
		}

		public virtual decimal depositAmount
		{
			get
			{
				return _depositAmount;
			}
			set
			{
				_depositAmount = value;
			}
		}

		public virtual decimal sellPrice
		{
			get
			{
				return _sellPrice;
			}
			set
			{
				_sellPrice = value;
			}
		}

		public virtual DateTime? beginDateTime
		{
			get
			{
				return _beginDateTime;
			}
			set
			{
				_beginDateTime = value;
			}
		}

		public virtual DateTime? endDateTime
		{
			get
			{
				return _endDateTime;
			}
			set
			{
				_endDateTime = value;
			}
		}

		public virtual int enable
		{
			get
			{
				return _enable;
			}
			set
			{
				_enable = value;
			}
		}

		public virtual int? shoppingCardRuleUserId
		{
			get
			{
				return _shoppingCardRuleUserId;
			}
			set
			{
				_shoppingCardRuleUserId = value;
			}
		}

		public virtual long? shoppingCardRuleUid
		{
			get
			{
				return _shoppingCardRuleUid;
			}
			set
			{
				_shoppingCardRuleUid = value;
			}
		}

		/// <summary>
		/// Several of these flags are short or short? rather than bool, and enjoyCustomerDiscount
		/// is bool?, so null, 0 and other numbers are separate states for readers.
		/// </summary>
		public short? editCardAmount { get; set; }

		public short sellInRShop { get; set; }

		public short sellInEShop { get; set; }

		public short? allowTransfer { get; set; }

		public string cardImgUrl { get; set; }

		public string remarks { get; set; }

		public short? allowTransferForRshop { get; set; }

		public int posPayCheckPwd { get; set; }

		public bool? enjoyCustomerDiscount { get; set; }
	}
}
