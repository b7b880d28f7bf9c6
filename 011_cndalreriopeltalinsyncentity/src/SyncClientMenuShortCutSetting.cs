using System;

namespace cn.dalrerio.peltalin.sync.entity
{
	/// <summary>
	/// SyncClientMenuShortCutSetting object for NHibernate mapped table '_client_menu_shortcut_setting'.
	/// </summary>
	public class SyncClientMenuShortCutSetting : Entity 
	{
		// UID
        [cn.dalrerio.peltalin.sync.mapping.UniqueField()]
        public long uid { get; set; }
        
		// 用户ID
		public long userId { get; set; }
        
		// 快捷菜单ID
		public long clientMenuId { get; set; }
        
		// 菜单ID
		public long menuId {get; set;}
        
		// 菜单显示位置
        public int dispalyLocation { get; set; }
        
		// 快捷菜单排序号 
		public int sortNumber { get; set; }
        
		// 建立时间
		public DateTime createDateTime { get; set; }
        
		// 修改时间
		public DateTime updateDateTime { get; set; }
	}
}
