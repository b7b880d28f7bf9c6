/*
 * Holds a label printer setup with a name, a print type, area and rule strings, and optional size
 * and sort values, under userId and uid, both marked [UniqueField].
 */
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
	public class SyncUserLabelPrinter : Entity
	{
		private int _userId;

		private long _uid;

		private string _name;

		private int _printType;

		/// <summary>
		/// restaurantArea, orderPrintTypeRule and portTypeRule are stored as given strings, and no
		/// parsing or checking happens in this class.
		/// </summary>
		private string _restaurantArea;

		private string _orderPrintTypeRule;

		[UniqueField]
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

		public virtual int printType
		{
			get
			{
				return _printType;
			}
			set
			{
				_printType = value;
			}
		}

		public virtual string restaurantArea
		{
			get
			{
				return _restaurantArea;
			}
			set
			{
				_restaurantArea = value;
			}
		}

		public virtual string orderPrintTypeRule
		{
			get
			{
				return _orderPrintTypeRule;
			}
			set
			{
				_orderPrintTypeRule = value;
			}
		}

		/// <summary>
		/// printSize and printSort are short? auto-properties that are not virtual, so null stays
		/// distinct from 0.
		/// </summary>
		public short? printSize { get; set; }

		public short? printSort { get; set; }

		public string portTypeRule { get; set; }
	}
}
