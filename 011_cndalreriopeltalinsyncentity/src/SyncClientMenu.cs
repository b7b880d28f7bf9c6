/*
 * Describes one client menu entry for an industry scheme, with its title, icon, display location,
 * sort numbers and shortcut-menu defaults, all as auto-properties. menuId, industryVersion and
 * secondIndustryVersion each carry UniqueField. The flags are plain ints rather than bools, so
 * values other than 0 and 1 are stored as given.
 */
namespace cn.dalrerio.peltalin.sync.entity
{
    public class SyncClientMenu : Entity
    {
        // 菜单ID
        [cn.dalrerio.peltalin.sync.mapping.UniqueField()]
        public long menuId
        {
            // menuId is a long, while the two version keys are strings and may be null.
            get;
            set;
        }

        // 行业方案版本
        [cn.dalrerio.peltalin.sync.mapping.UniqueField()]
        public string industryVersion
        {
            get;
            set;
        }

        //二级行业方案版本
        [cn.dalrerio.peltalin.sync.mapping.UniqueField()]
        public string secondIndustryVersion
        {
            get;
            set;
        }

        // 菜单终端类型
        public int clientType
        {
            // clientType is an int code with no enum in this class.
            get;
            set;
        }

        // 菜单标题 
        public string caption
        {
            get;
            set;
        }

        // 图标类型
        public int iconType
        {
            // iconType is stored apart from icon, and this class does not use one to interpret the
            // other.
            get;
            set;
        }

        // 菜单图标
        public string icon
        {
            get;
            set;
        }

        // 默认是否显示在快捷菜单
        public int defaultShowInShortcutMenu
        {
            get;
            set;
        }

        // 默认是否可以切换是否显示在快捷菜单
        public int enableShowInShortcutMenu
        {
            get;
            set;
        }

        // 默认快捷菜单排序号
        public int defaultShortcutMenuSortNumber
        {
            // This default shortcut sort number and menuSortNumber below are two separate values
            // that the class keeps independent.
            get;
            set;
        }

        // 菜单显示位置
        public int dispalyLocation
        {
            get;
            set;
        }

        // 是否必须显示
        public int @fixed
        {
            // The @ lets the C# keyword fixed be used as the property name; the name itself is
            // fixed, without the @, when read through reflection.
            get;
            set;
        }

        // 菜单排序号 
        public int menuSortNumber
        {
            get;
            set;
        }
    }
}
