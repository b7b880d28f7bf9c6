/*
 * Holds an image name and path with a timestamp under a user id. uid is marked [UniqueField], and
 * each property stores and returns its private field unchanged.
 */
using System;
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
	public class SyncPrinterImage : Entity
	{
		private int _userId;

		private long _uid;

		private string _imageName;

		private string _imagePath;

		/// <summary>
		/// Non-nullable DateTime, so an unset value reads as DateTime.MinValue.
		/// </summary>
		private DateTime _datetime;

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

		public virtual string imageName
		{
			get
			{
				return _imageName;
			}
			set
			{
				_imageName = value;
			}
		}

		public virtual string imagePath
		{
			get
			{
				return _imagePath;
			}
			set
			{
				_imagePath = value;
			}
		}

		public virtual DateTime datetime
		{
			get
			{
				return _datetime;
			}
			set
			{
				_datetime = value;
			}
		}
	}
}
