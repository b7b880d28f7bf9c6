using System;

namespace cn.dalrerio.peltalin.sync.entity
{
	/// <summary>
	/// 商品组合商品明细
	/// </summary>
    public class SyncProductPackageOption : Entity
	{
        /// <summary>
        /// 组合商品ID
        /// </summary>
        public  int packageUserId { get; set; }

        /// <summary>
        /// packageUserId and packageUid together point to the parent package.
        /// </summary>
        public  long packageUid { get; set; }

        /// <summary>
        /// 自选商品组名称
        /// </summary>
        public  String optionName { get; set; }

        /// <summary>
        /// 自选商品组序号
        /// </summary>
        public  int? orderIndex { get; set; }

        /// <summary>
        /// 固定明细商品ID，当组合商品类型为自选商品组时启用
        /// </summary>
        public  long optionProductUid { get; set; }
	}
}
