using System;
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
    /// <summary>
    /// 自提点
    /// </summary>
    public class SyncSelfTakeLocation : Entity
    {
        /// <summary>
        /// 所属者用户编号
        /// </summary>
		public long userId { get; set; }

		/// <summary>
		/// uid is the unique field; userId is not part of the key.
		/// </summary>
		[UniqueField]
		public long uid { get; set; }

        /// <summary>
        /// 自提点名称
        /// </summary>
		public string locationName { get; set; }

        /// <summary>
        /// 自提点联系方式
        /// </summary>
		public string locationTel { get; set; }

        /// <summary>
        /// 自提点地址
        /// </summary>
		public string locationAddress { get; set; }

        /// <summary>
        /// 自提点状态(0:不启用,1:启用)
        /// </summary>
		public int enable { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
		public DateTime createdDateTime { get; set; }

        /// <summary>
        /// 自提点纬度
        /// </summary>
		public double locationLatitude { get; set; }

        /// <summary>
        /// 自提点经度
        /// </summary>
		public double locationLongitude { get; set; }
	}
}
