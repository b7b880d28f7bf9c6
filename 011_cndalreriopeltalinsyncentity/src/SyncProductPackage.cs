using System;
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
	/// <summary>
	/// 商品自包含组合
	/// </summary>
    public class SyncProductPackage : Entity
	{
		/// <summary>
		/// This is an int here, but a long in most sync entities.
		/// </summary>
		public  int userId { get; set; }

        [UniqueField]
		public  long uid { get; set; }

        /// <summary>
        /// 组合商品名称
        /// </summary>
		public  String name { get; set; }

        /// <summary>
        /// 商品组合是否启用，1启用0禁用
        /// </summary>
		public  short enable { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
		public  DateTime createdDateTime { get; set; }

        /// <summary>
        /// 组合计价方式，0按主商品计价，1按组合计价
        /// </summary>
		public  short? fixedCharge { get; set; }

        /// <summary>
        /// 自选规则，0按价格区间，1按商品数量，2按商品分类，3按菜品总金额，当组合商品类型为自选商品组时启用
        /// </summary>
		public  String modeWay { get; set; }

        /// <summary>
        /// 选购商品数量，当组合商品类型为自选商品组时启用
        /// </summary>
		public  int? bindProductNum { get; set; }

        /// <summary>
        /// 组合商品类型，1固定商品组合，2自选商品组
        /// </summary>
		public  short? packageType { get; set; }
	}
}
