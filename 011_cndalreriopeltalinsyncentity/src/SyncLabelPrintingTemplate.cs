/*
 * Holds a label template made of type codes, template text and JSON, print settings, a title and a
 * default flag as properties over private fields on an Entity subclass, with uid as the one
 * property marked [UniqueField].
 */
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
	public class SyncLabelPrintingTemplate : Entity
	{
		private int _userId;

		private long _uid;

		/// <summary>
		/// labelType and specType are short, so only values from -32768 to 32767 can be stored.
		/// </summary>
		private short _labelType;

		private short _specType;

		private string _template;

		/// <summary>
		/// template, templateJson and printSettingJson are kept as raw strings, and no JSON parsing
		/// or checking happens here.
		/// </summary>
		private string _templateJson;

		private string _printSettingJson;

		private string _title;

		private string _specTypeValue;

		/// <summary>
		/// isDefault is an int auto-property rather than a bool, so callers compare it to a number;
		/// it and printSettingJson are the only members that are not virtual.
		/// </summary>
		public int isDefault { get; set; }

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

		public virtual short labelType
		{
			get
			{
				return _labelType;
			}
			set
			{
				_labelType = value;
			}
		}

		public virtual short specType
		{
			get
			{
				return _specType;
			}
			set
			{
				_specType = value;
			}
		}

		public virtual string template
		{
			get
			{
				return _template;
			}
			set
			{
				_template = value;
			}
		}

		public virtual string templateJson
		{
			get
			{
				return _templateJson;
			}
			set
			{
				_templateJson = value;
			}
		}

		public string printSettingJson
		{
			get
			{
				return _printSettingJson;
			}
			set
			{
				_printSettingJson = value;
			}
		}

		public virtual string title
		{
			get
			{
				return _title;
			}
			set
			{
				_title = value;
			}
		}

		public virtual string specTypeValue
		{
			get
			{
				return _specTypeValue;
			}
			set
			{
				_specTypeValue = value;
			}
		}
	}
}
