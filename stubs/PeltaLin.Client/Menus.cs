// Stand-in for the POS client (PosTouch): the menu registry that plug-ins add their entries to.
using System.Collections.Generic;
using System.Windows.Input;
using PeltaLin.Domain.Objects;

namespace PeltaLin.Domain.Objects
{
    public enum MenuIds
    {
        _10000 = 10000
    }

    public enum MenuCategory
    {
        Menu
    }

    public enum IndustryVersion
    {
        None_n2,
        BeautyMedical,
        Leisure,
        通用,
        商超,
        烟酒,
        宠物服务,
        美发,
        餐饮,
        汽车服务,
        美容,
        Pet,
        Pet_FC,
        Default,
        Dog,
        PetArt,
        solvilia,
        XinFengPetIndustry
    }
}

namespace PeltaLin.PluginManage
{
    /// <summary>A menu entry that runs when the cashier picks it.</summary>
    public interface IMenuAction
    {
        void Execute();
    }

    /// <summary>One registered menu entry; the setters chain.</summary>
    public class MenuRegisterManager
    {
        private static readonly List<MenuRegisterManager> menus = new List<MenuRegisterManager>();

        public static IReadOnlyList<MenuRegisterManager> Menus
        {
            get { lock (menus) { return menus.ToArray(); } }
        }

        public string Caption { get; private set; }
        public MenuIds MenuId { get; private set; }
        public MenuCategory Category { get; private set; }
        public List<IndustryVersion> IndustryVersions { get; } = new List<IndustryVersion>();
        public bool InMainMenu { get; private set; }
        public int Sort { get; private set; }
        public string Image { get; private set; }
        public ICommand Command { get; private set; }

        public static MenuRegisterManager Create(string caption, MenuIds menuId, MenuCategory category)
        {
            var menu = new MenuRegisterManager { Caption = caption, MenuId = menuId, Category = category };
            lock (menus)
            {
                menus.Add(menu);
            }
            return menu;
        }

        public MenuRegisterManager AddIndustryVersion(IndustryVersion industryVersion)
        {
            IndustryVersions.Add(industryVersion);
            return this;
        }

        public MenuRegisterManager DisplayInMainMenu()
        {
            InMainMenu = true;
            return this;
        }

        public MenuRegisterManager SetSort(int sort)
        {
            Sort = sort;
            return this;
        }

        public MenuRegisterManager SetImage(string image, string imageUri)
        {
            Image = string.IsNullOrEmpty(imageUri) ? image : imageUri;
            return this;
        }

        public MenuRegisterManager SetCommand(ICommand command)
        {
            Command = command;
            return this;
        }
    }
}
