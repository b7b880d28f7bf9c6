using System;
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
    /// <summary>
    /// uid is a string and the only unique field, unlike the int id.
    /// </summary>
    public class SyncShortcutKey:Entity
	{
        /// <summary>
        /// 店家
        /// </summary>
        public  int userId { get; set; }

        /// <summary>
        /// 主键
        /// </summary>
        public  int id { get; set; }

        /// <summary>
        /// 渠道号
        /// </summary>
        public  int clientChannelCode { get; set; }

        /// <summary>
        /// 快捷键
        /// </summary>
        public  String shortcutKey { get; set; }

        /// <summary>
        /// 快捷键描述
        /// </summary>
        public  String shortcutKeyDesc { get; set; }

        /// <summary>
        /// 快捷键值
        /// </summary>
        public  String shortcutKeyValue { get; set; }

        /// <summary>
        /// 是否展示
        /// </summary>
        public  int isShow { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public  DateTime createDateTime { get; set; }

        /// <summary>
        /// 更新时间
        /// </summary>
        public  DateTime updateDateTime { get; set; }

        /// <summary>
        /// 功能修饰符
        /// </summary>
        public  String keyModifier { get; set; }

        /// <summary>
        /// 功能键
        /// </summary>
        public  String keys { get; set; }

        /// <summary>
        /// 数据ID
        /// </summary>
        [UniqueField]
        public String uid { get; set; }

        /// <summary>
        /// 快捷键行业ID
        /// </summary>
        public int IndustryVersion { get; set; }

        /// <summary>
        /// 快捷键二级行业ID
        /// </summary>
        public int SecondIndustryVersion { get; set; }
	}
}
