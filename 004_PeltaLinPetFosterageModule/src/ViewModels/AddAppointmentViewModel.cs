/*
 * Drives the page for adding, viewing and editing appointments, including a pet fosterage variant,
 * through bound properties and command objects. Mode flags (IsPetFosterageAppointment, IsSearch,
 * IsPetFosterageEditing and Status) feed a set of derived Is* and Can* properties, and each setter
 * that changes a flag re-raises those names so the view re-reads them. Chosen project items and
 * sale items are kept in two collections that GetAppointmentProducts flattens into
 * AppointmentProduct records and a total. AddCommand and SavePetFosterageEdit validate through
 * isValidate, write an AppointmentModel through IAppointmentServices, may print, and then close
 * the navigation window. A saved fosterage record is copied into the page fields by
 * RestorePetFosterageAppointment, and member lookup goes through ViewController.SearchCustomer,
 * which calls back into ChangeCustomer. Further commands hand the appointment to the shopping cart
 * bridge or the hang-order screen, or raise a delete event.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using PeltaLin.Core;
using PeltaLin.Domain.Events;
using PeltaLin.Domain.Objects;
using PeltaLin.Domain.Repositories;
using PeltaLin.Infrastructure;
using PeltaLin.Infrastructure.Data;
using PeltaLin.Infrastructure.Data.Log;
using PeltaLin.Infrastructure.Helpers;
using PosTouch;
using PosTouch.P;
using PosTouch.DAL;
using PeltaLin.Domain.Services;
using PeltaLin.UIKit.Controls;
using PeltaLin.Infrastructure.Net.Http;
using PeltaLin.Infrastructure.Net.Http.Platform;
using System.Windows;
using PeltaLin.Infrastructure.Net.Http.Linq;
using PeltaLin.PetFosterageModule.Printing;
using PeltaLin.PetFosterageModule.Views;

namespace PeltaLin.PetFosterageModule.ViewModels
{
    /// <summary>
    /// Implements ICustomerSelectorActionHander so a member picker can call ChangeCustomer,
    /// OnCustomerChanging and OnCustomerChanged on this instance; SelectCustomer and
    /// GotoCustomerDetail pass this object to the picker as the handler.
    /// </summary>
    public class AddAppointmentViewModel : Bindable, ICustomerSelectorActionHander
    {
        /// <summary>
        /// 预约导航服务
        /// </summary>
        public INavigationWindowService navigationWindowService { get; set; } = null;

        /// <summary>
        /// Rooms offered in the fosterage room picker. The setter replaces null with an empty
        /// collection, and ApplySelectedPetFosterageRoom looks the selected room up here by
        /// TableUid.
        /// </summary>
        private ObservableCollection<PetFosterageRoomOption> petFosterageRoomOptions = new ObservableCollection<PetFosterageRoomOption>();
        /// <summary>
        /// Industries for which the staff member is labelled and titled as a guider; GuiderInfo and
        /// SelectGuider use the technician wording for every other industry.
        /// </summary>
        private IndustryVersion[] industryVersions = new IndustryVersion[] { IndustryVersion.通用, IndustryVersion.商超, IndustryVersion.烟酒 };

        /// <summary>
        /// 预约详情传入进来保存预约信息
        /// </summary>
        public List<AppointmentModel> CurrentAppointmentModels;
        /// <summary>
        /// Appointment being viewed or edited, null when adding. It supplies the uid for saves and
        /// conversions, the self-exclusion in the room conflict check, the customer uid matched by
        /// SearchCustomer, and the data RestorePetFosterageAppointment copies back into the page.
        /// </summary>
        AppointmentModel CurrentAppointment = null;

        private bool isPetFosterageAppointment = false;
        private bool isPetFosterageEditing = false;
        /// <summary>
        /// Extra deposit entered while editing a fosterage record. Null or zero means nothing is
        /// posted, and AddSupplementPrepayAmount clears it after a successful post.
        /// </summary>
        private decimal? supplementPrepayAmount = null;
        /// <summary>
        /// Backing field for the room picker. SetPetFosterageRoom writes it directly so the picker
        /// shows a room chosen elsewhere without running ApplySelectedPetFosterageRoom again.
        /// </summary>
        private long selectedPetFosterageTableUid = 0;
        private string petFosterageRoomName = string.Empty;
        private string petFosteragePetName = string.Empty;
        private string petFosteragePetTypeName = string.Empty;
        private string petFosteragePetSex = string.Empty;
        /// <summary>
        /// isAddPlan becomes IsSearch. When an appointment is given, its hang-order room name is
        /// shown as TableName. Every command that is stored rather than rebuilt on each read is
        /// created here.
        /// </summary>
        public AddAppointmentViewModel(AppointmentModel appointment = null, bool isAddPlan = false)
        {
            // The print switch starts from the 打印预约单 system setting, and a missing value counts as
            // "1". Assigning IsPrint runs its setter, which writes "1" back to that same setting.
            if (ObjectsContainer.GetObject<ISystemSettingRepository>().GetValue(SystemSettingKey.打印预约单, "1") == "1")
            {
                IsPrint = true;
            }
            IsSearch = isAddPlan;

            CurrentAppointment = appointment;
            if (CurrentAppointment != null)
            {
                // A missing uid is looked up as 0. An empty result leaves TableName empty, so the
                // label is never shown without a name.
                var tableName = ObjectsContainer.GetObject<IHangOrderRepository>().GetHangOrderTableNameByAppointmentUid(CurrentAppointment.uid ?? 0);
                TableName = string.IsNullOrEmpty(tableName) ? string.Empty : "房牌号".Localize() + tableName;
            }

            GuiderOpenCommand = new ActionCommand(SelectGuider);
            SearchCustomerCommand = new ActionCommand(SelectCustomer);
            GotoCustomerCommand = new ActionCommand(GotoCustomerDetail);
            // The fosterage commands ignore their parameter and call the private methods. The
            // print command passes printNum 1, while a save with IsPrint on passes 2.
            BeginPetFosterageEditCommand = new ActionCommand(obj => BeginPetFosterageEdit());
            CancelPetFosterageEditCommand = new ActionCommand(obj => CancelPetFosterageEdit());
            SavePetFosterageEditCommand = new ActionCommand(obj => SavePetFosterageEdit());
            SaleProductForGuiderCommand = new ActionCommand(obj => SelectSaleProducts());
            SetPrepayToTotalCommand = new ActionCommand(obj => SetPrepayToTotal());
            OpenPetFosterageTableCommand = new ActionCommand(obj => OpenPetFosterageTable());
            PrintPetFosterageCommand = new ActionCommand(obj => PrintPetFosterage(1));
        }

        /// <summary>
        /// 是否宠物寄养模式
        /// </summary>
        public bool IsPetFosterageAppointment
        {
            get { return isPetFosterageAppointment; }
            set
            {
                // Every derived fosterage flag and the page title depend on this value, so the
                // setter re-raises all of them through RaisePetFosterageModeChanged.
                isPetFosterageAppointment = value;
                RaisePetFosterageModeChanged();
            }
        }

        /// <summary>
        /// Created once in the constructor, like the guider and customer commands.
        /// OpenStartTimeCommand, ProductCommand, AddCommand and the other getter-built commands
        /// create a new ActionCommand on every read.
        /// </summary>
        public IViewCommand BeginPetFosterageEditCommand { get; private set; }
        public IViewCommand CancelPetFosterageEditCommand { get; private set; }
        public IViewCommand SavePetFosterageEditCommand { get; private set; }
        public IViewCommand OpenPetFosterageTableCommand { get; private set; }
        public IViewCommand PrintPetFosterageCommand { get; private set; }
        public IViewCommand SaleProductForGuiderCommand { get; private set; }
        public IViewCommand SetPrepayToTotalCommand { get; private set; }

        /// <summary>
        /// 是否编辑中
        /// </summary>
        public bool IsPetFosterageEditing
        {
            get { return isPetFosterageEditing; }
            private set
            {
                // Entering or leaving edit mode changes CanEditAppointment and
                // CanEditFosterageProducts. For that reason the delete buttons on the existing
                // item rows are refreshed after the mode notifications.
                isPetFosterageEditing = value;
                RaisePetFosterageModeChanged();
                RefreshProductCloseVisible();
            }
        }

        /// <summary>
        /// 是否宠物寄养查看模式
        /// </summary>
        public bool IsPetFosterageViewMode
        {
            // Read-only fosterage detail: an existing record (IsSearch) that is not being edited.
            // SelectGuider refuses to open in this same state.
            get { return IsPetFosterageAppointment && IsSearch && !IsPetFosterageEditing; }
        }

        /// <summary>
        /// 是否显示打印开关
        /// </summary>
        public bool CanShowPrintOption
        {
            // The print toggle appears while adding or while editing an existing record. IsPrint
            // is read only when saving through AddCommand or SavePetFosterageEdit.
            get { return !IsSearch || IsPetFosterageEditing; }
        }

        /// <summary>
        /// 是否显示入住按钮
        /// </summary>
        public bool CanOpenPetFosterageTable
        {
            get
            {
                // Check-in is offered only for a saved fosterage record in view mode that has not
                // been checked in yet. After a successful check-in, OpenPetFosterageTable sets
                // tableState to 10 and fills openTableTime, which turns this off.
                return IsPetFosterageViewMode
                    && CurrentAppointment != null
                    && CurrentAppointment.uid != null
                    && CurrentAppointment.tableState != 10
                    && CurrentAppointment.openTableTime == null;
            }
        }

        /// <summary>
        /// 是否可编辑
        /// </summary>
        public bool CanEditAppointment
        {
            get
            {
                // A Status of -1 or 1 makes IsEdit false and locks every kind of appointment. A
                // null status counts as editable.
                if (!IsEdit)
                {
                    return false;
                }
                if (!IsPetFosterageAppointment)
                {
                    return true;
                }
                // A new fosterage record is editable straight away. An existing one is editable
                // only after BeginPetFosterageEdit.
                return !IsSearch || IsPetFosterageEditing;
            }
        }

        /// <summary>
        /// 是否可编辑项目
        /// </summary>
        public bool CanEditFosterageProducts
        {
            get
            {
                if (!CanEditAppointment)
                {
                    return false;
                }
                // Once an existing fosterage record holds a deposit, its project items are locked.
                // For example, a PrepayAount of 0 or null allows changes, while 50 does not. Sale
                // items follow CanEditAppointment instead.
                if (IsPetFosterageAppointment && IsSearch)
                {
                    return (PrepayAount ?? 0m) <= 0m;
                }
                return true;
            }
        }

        /// <summary>
        /// 是否可选择宠物
        /// </summary>
        public bool CanSelectPetFosteragePet
        {
            // A pet can be chosen only when creating a fosterage record. An existing record keeps
            // the pet restored from serviceObjectEntityKey.
            get { return IsPetFosterageAppointment && !IsSearch; }
        }

        /// <summary>
        /// 是否可全款设置
        /// </summary>
        public bool CanSetPrepayToTotal
        {
            // The full-payment shortcut also needs IsSearchCustomer to be false. AddCommand uses
            // that same condition when deciding to send the deposit to the cashier.
            get { return HasPrepayAount && CanEditAppointment && !IsSearchCustomer; }
        }

        /// <summary>
        /// 页面标题
        /// </summary>
        public string PageTitle
        {
            get
            {
                // The title has four states, checked in this order: not fosterage, new fosterage
                // record, fosterage detail, fosterage editing.
                if (!IsPetFosterageAppointment)
                {
                    return "添加预约".Localize();
                }
                if (!IsSearch)
                {
                    return "添加寄养".Localize();
                }
                if (!IsPetFosterageEditing)
                {
                    return "寄养详情".Localize();
                }
                return "编辑寄养".Localize();
            }
        }

        /// <summary>
        /// 寄养补缴预定金
        /// </summary>
        public decimal? SupplementPrepayAmount
        {
            get { return supplementPrepayAmount; }
            set
            {
                supplementPrepayAmount = value;
                RaiseNotifyPropertyChanged("SupplementPrepayAmount");
            }
        }

        /// <summary>
        /// 寄养区域UID
        /// </summary>
        public long PetFosterageAreaUid { get; private set; }

        /// <summary>
        /// 寄养房间UID
        /// </summary>
        public long PetFosterageTableUid { get; private set; }

        /// <summary>
        /// 寄养房间选项
        /// </summary>
        public ObservableCollection<PetFosterageRoomOption> PetFosterageRoomOptions
        {
            get { return petFosterageRoomOptions; }
            set
            {
                petFosterageRoomOptions = value ?? new ObservableCollection<PetFosterageRoomOption>();
                RaiseNotifyPropertyChanged("PetFosterageRoomOptions");
            }
        }

        /// <summary>
        /// 已选寄养房间
        /// </summary>
        public long SelectedPetFosterageTableUid
        {
            get { return selectedPetFosterageTableUid; }
            set
            {
                // Assigning the same uid again is ignored, so the room fields are not recomputed
                // and no extra notification fires.
                if (selectedPetFosterageTableUid == value)
                {
                    return;
                }
                selectedPetFosterageTableUid = value;
                // The room fields are applied before the selected uid is announced. A listener on
                // SelectedPetFosterageTableUid therefore already sees the matching area, table and
                // name.
                ApplySelectedPetFosterageRoom();
                RaiseNotifyPropertyChanged("SelectedPetFosterageTableUid");
            }
        }

        /// <summary>
        /// 是否可选择寄养房间
        /// </summary>
        public bool CanSelectPetFosterageRoom
        {
            // Room choice follows the general edit rule, so a saved fosterage record can change
            // room only in edit mode.
            get { return IsPetFosterageAppointment && CanEditAppointment; }
        }

        /// <summary>
        /// 寄养房间名称
        /// </summary>
        public string PetFosterageRoomName
        {
            get { return petFosterageRoomName; }
            private set
            {
                petFosterageRoomName = value;
                RaiseNotifyPropertyChanged("PetFosterageRoomName");
            }
        }

        /// <summary>
        /// 寄养宠物名称
        /// </summary>
        public string PetFosteragePetName
        {
            get { return petFosteragePetName; }
            set
            {
                petFosteragePetName = value;
                // When the typed name no longer matches the pet chosen from the member's list, the
                // link to that pet is dropped and its type and sex are cleared.
                // ApplySelectedPetInfo assigns the option's own description, which matches, so
                // choosing a pet does not undo itself.
                var selectedPet = GetSelectedPetOption();
                if (selectedPet != null && selectedPet.Description != value)
                {
                    // The backing field is cleared directly and PetUid is raised by hand. Going
                    // through the setter would only call ApplySelectedPetInfo, which finds nothing
                    // once the uid is null.
                    petUid = null;
                    PetFosteragePetTypeName = string.Empty;
                    PetFosteragePetSex = string.Empty;
                    RaiseNotifyPropertyChanged("PetUid");
                }
                RaiseNotifyPropertyChanged("PetFosteragePetName");
            }
        }

        /// <summary>
        /// 寄养宠物品种
        /// </summary>
        public string PetFosteragePetTypeName
        {
            get { return petFosteragePetTypeName; }
            private set
            {
                petFosteragePetTypeName = value;
                RaiseNotifyPropertyChanged("PetFosteragePetTypeName");
            }
        }

        /// <summary>
        /// 寄养宠物性别
        /// </summary>
        public string PetFosteragePetSex
        {
            get { return petFosteragePetSex; }
            private set
            {
                petFosteragePetSex = value;
                RaiseNotifyPropertyChanged("PetFosteragePetSex");
            }
        }

        /// <summary>
        /// 设置当前消费明细选择的寄养房间
        /// </summary>
        public void SetPetFosterageRoom(long areaUid, long tableUid, string roomName)
        {
            // Takes a room chosen elsewhere. It writes selectedPetFosterageTableUid directly, so
            // the picker stays in step without a lookup in PetFosterageRoomOptions. It also raises
            // each uid by name, because those properties have private auto setters.
            PetFosterageAreaUid = areaUid;
            PetFosterageTableUid = tableUid;
            PetFosterageRoomName = roomName;
            selectedPetFosterageTableUid = tableUid;
            RaiseNotifyPropertyChanged("PetFosterageAreaUid");
            RaiseNotifyPropertyChanged("PetFosterageTableUid");
            RaiseNotifyPropertyChanged("SelectedPetFosterageTableUid");
        }

        /// <summary>
        /// 应用选中的寄养房间
        /// </summary>
        private void ApplySelectedPetFosterageRoom()
        {
            // Finds the option with the selected TableUid. When none matches, a positive uid
            // leaves the previous area, table and name untouched. A uid of 0 or less clears the
            // room through SetPetFosterageRoom(0, 0, empty).
            var selectedRoom = PetFosterageRoomOptions == null
                ? null
                : PetFosterageRoomOptions.FirstOrDefault(o => o.TableUid == selectedPetFosterageTableUid);
            if (selectedRoom == null)
            {
                if (selectedPetFosterageTableUid <= 0)
                {
                    SetPetFosterageRoom(0, 0, string.Empty);
                }
                return;
            }
            // PetFosterageRoomName raises its own notification in its setter. The two uid
            // properties have auto setters, so they are raised here.
            PetFosterageAreaUid = selectedRoom.AreaUid;
            PetFosterageTableUid = selectedRoom.TableUid;
            PetFosterageRoomName = selectedRoom.RoomName;
            RaiseNotifyPropertyChanged("PetFosterageAreaUid");
            RaiseNotifyPropertyChanged("PetFosterageTableUid");
        }

        /// <summary>
        /// 客户的宠物对应的字典 (宠物服务中的宠物信息)
        /// </summary>
        private ObservableCollection<Option> dicCustomerPets = null;
        /// <summary>
        /// Filled by the CurrentCustomer setter from the member's attached pets.
        /// GetSelectedPetOption searches it by Id, so it stays null until a member with pets is
        /// assigned.
        /// </summary>
        public ObservableCollection<Option> DicCustomerPets
        {
            get
            {
                return dicCustomerPets;
            }
            private set
            {
                dicCustomerPets = value;
                RaiseNotifyPropertyChanged("DicCustomerPets");
            }
        }

        /// <summary>
        /// 预约计划UID
        /// </summary>
        private long appointmentPlanUid;

        /// <summary>
        /// Passed to the product search in ProductCommand and stored on new appointments as
        /// appointmentplanUid.
        /// </summary>
        public long AppointmentPlanUid
        {
            get { return appointmentPlanUid; }
            set { appointmentPlanUid = value; RaiseNotifyPropertyChanged("AppointmentPlanUid"); }
        }

        /// <summary>
        /// 预约导购技师显示
        /// </summary>
        public string GuiderInfo
        {
            get
            {
                // An industry outside industryVersions gets the technician label. 通用, 商超 and 烟酒
                // get the guider label.
                if (!industryVersions.Contains(PosClientContext.IndustryVersion))
                {
                    return "技师姓名".Localize();
                }

                return "导       购".Localize();
            }
        }

        /// <summary>
        /// 服务地址显示(服务类型为上门服务时显示)
        /// </summary>
        public bool IsShowAddress
        {
            get
            {
                // A serviceMethod of 1 shows the address row. A null CurrentAppointment, or any
                // other method, hides it.
                if (CurrentAppointment?.serviceMethod == 1)
                    return true;
                return false;
            }
        }

        public string CustomerAddress
        {
            get
            {
                // Read only from the loaded appointment; AddCommand always sends customerAddress
                // as null.
                return CurrentAppointment?.customerAddress;
            }
        }

        /// <summary>
        /// 当前选择的宠物对应UID（传到后台可以修改）((宠物服务))
        /// </summary>
        private long? petUid = null;
        /// <summary>
        /// 当前选择的宠物对应UID（传到后台可以修改）((宠物服务))
        /// </summary>
        public long? PetUid
        {
            get { return petUid; }
            set { 
                // Before notifying, the setter pulls the chosen pet's name, type and sex from
                // DicCustomerPets. An id that is not in the list, or null, leaves those fields as
                // they are.
                petUid = value;
                ApplySelectedPetInfo();
                RaiseNotifyPropertyChanged("PetUid"); 
            }
        }

        /// <summary>
        /// 开始时间下来视图控制器
        /// </summary>
        private bool isOpenStartTime = false;
        public bool IsOpenStartTime
        {
            get { return isOpenStartTime; }
            set { isOpenStartTime = value; RaiseNotifyPropertyChanged("IsOpenStartTime"); }
        }

        /// <summary>
        /// 查询商品的状态(True表示查询商品)
        /// </summary>
        private bool isSearch = false;
        public bool IsSearch
        {
            get { return isSearch; }
            set
            {
                // IsSearch feeds IsPetFosterageViewMode, CanEditAppointment, PageTitle and the
                // other derived flags, so the mode notifications follow. Many actions set it to
                // false when not in edit mode, which takes a viewed record out of view mode.
                isSearch = value;
                RaiseNotifyPropertyChanged("IsSearch");
                RaisePetFosterageModeChanged();
            }
        }

        /// <summary>
        /// 是否查询过会员
        /// </summary>
        private bool isSearchCustomer = false;
        public bool IsSearchCustomer
        {
            get
            {
                return isSearchCustomer;
            }
            set
            {
                // IsShowSearchCustomer and CanSetPrepayToTotal both read this flag, so they are
                // raised along with it.
                isSearchCustomer = value;
                RaiseNotifyPropertyChanged("IsSearchCustomer");
                RaiseNotifyPropertyChanged("IsShowSearchCustomer");
                RaiseNotifyPropertyChanged("CanSetPrepayToTotal");
            }
        }

        /// <summary>
        /// 是否搜索过会员了
        /// </summary>
        public bool IsShowSearchCustomer
        {
            get
            {
                // The member block is shown after a search, or when a member with a positive UId
                // is loaded.
                return isSearchCustomer || CurrentCustomer?.UId > 0;
            }
        }

        /// <summary>
        /// 开始时间下来视图控制器
        /// </summary>
        public IViewCommand OpenStartTimeCommand
        {
            get
            {
                // Each read of the property builds a new command. Running it only opens the
                // start-time dropdown; OpenEndTimeCommand does the same for the end time.
                return new ActionCommand(obj => { IsOpenStartTime = true; });
            }
        }

        /// <summary>
        /// 结束时间下拉菜单
        /// </summary>
        private bool isOpenEndTime = false;
        public bool IsOpenEndTime
        {
            get { return isOpenEndTime; }
            set { isOpenEndTime = value; RaiseNotifyPropertyChanged("IsOpenEndTime"); }
        }

        /// <summary>
        /// 结束时间下来视图控制器
        /// </summary>
        public IViewCommand OpenEndTimeCommand
        {
            get
            {
                return new ActionCommand(obj => { IsOpenEndTime = true; });
            }
        }

        /// <summary>
        /// 是否显示宠物信息
        /// </summary> 
        public bool PetInfoShow
        {
            get
            {
                // Pet details are shown only for the 宠物服务 industry; the same test decides the pet
                // handling in AddCommand and the pet line in the printed template.
                return PosClientContext.IndustryVersion == IndustryVersion.宠物服务 ? true : false;
            }
        }

        #region 属性
        /// <summary>
        /// 预约单编号
        /// </summary>
        private string appointmentNo;
        public string AppointmentNo
        {
            get { return appointmentNo; }
            set { appointmentNo = value; RaiseNotifyPropertyChanged("AppointmentNo"); }
        }

        /// <summary>
        /// 是否需要保存
        /// </summary>
        /// <returns></returns>
        public bool EdittoSave()
        {
            // Offers to save only when a member search result is loaded and the page is not in
            // view mode. When ShowMessage returns true, the save runs through a freshly built
            // AddCommand, and the true result tells BackCommand to stop. AddCommand closes the
            // window itself when the save succeeds.
            if (IsSearchCustomer && !IsSearch && ViewController.Current.ShowMessage("是否保存?".Localize(), "取消".Localize(), "保存".Localize()))
            {
                // 执行保存操作
                AddCommand.Execute(null);
                return true;
            }
            return false;
        }

        /// <summary>
        /// 返回
        /// </summary>
        public IViewCommand BackCommand
        {
            get
            {
                return new ActionCommand(obj =>
                {
                    // 先保存
                    if (EdittoSave()) return;

                    // When there is no save prompt, or it is declined, the window closes with
                    // DialogResult false, so the caller can tell that nothing was saved.
                    if (navigationWindowService != null)
                    {
                        navigationWindowService.CurrentWindow.DialogResult = false;
                        navigationWindowService.CloseWindow();
                    }
                });
            }
        }

        /// <summary>
        /// 进入宠物寄养编辑模式
        /// </summary>
        private void BeginPetFosterageEdit()
        {
            // Edit mode can be entered only for a fosterage record whose Status allows editing.
            if (!IsPetFosterageAppointment || !IsEdit) return;
            IsPetFosterageEditing = true;
        }

        /// <summary>
        /// 取消宠物寄养编辑模式并恢复接口数据
        /// </summary>
        private void CancelPetFosterageEdit()
        {
            // Fields are restored while the page is still in edit mode. Clearing the flag
            // afterwards runs RefreshProductCloseVisible again, so the rebuilt item rows get the
            // view-mode delete-button state.
            if (!IsPetFosterageEditing) return;
            RestorePetFosterageAppointment();
            IsPetFosterageEditing = false;
        }

        /// <summary>
        /// 保存宠物寄养编辑
        /// </summary>
        private void SavePetFosterageEdit()
        {
            // Without a loaded appointment there is nothing to update. Both the general validation
            // and the non-negative supplement check must pass before anything is written.
            if (CurrentAppointment == null) return;
            if (!isValidate() || !ValidateSupplementPrepayAmount()) return;

            string str = string.Empty;
            try
            {
                // Edits are written in place into the loaded CurrentAppointment object, before the
                // service call.
                CurrentAppointment.beginDateTime = AppointmentTime;
                // The end time is stored 1 ms before the chosen boundary so a stay ending at 12:00
                // does not overlap one starting at 12:00; RestorePetFosterageAppointment adds the
                // millisecond back when loading. A stay without an end time keeps none.
                CurrentAppointment.endDateTime = AppointmentEndTime?.AddMilliseconds(-1);
                CurrentAppointment.remarks = Remark;
                // The out total is thrown away. appointAmount takes TotalAount, which the item
                // pickers and OnAppointmentProductsChanged keep equal to that sum. ProductName is
                // the first item's name, or empty.
                CurrentAppointment.products = GetAppointmentProducts(out decimal aAmount2);
                CurrentAppointment.appointAmount = TotalAount;
                CurrentAppointment.ProductName = CurrentAppointment.products?.FirstOrDefault()?.ProductName ?? string.Empty;
                CurrentAppointment.appointmentType = 1;
                // Room uids are stored as strings, and 0 becomes null. HasPetFosterageRoomConflict
                // compares markNumber with PetFosterageTableUid.ToString() in the same form.
                CurrentAppointment.areaNumber = PetFosterageAreaUid > 0 ? PetFosterageAreaUid.ToString() : null;
                CurrentAppointment.markNumber = PetFosterageTableUid > 0 ? PetFosterageTableUid.ToString() : null;
                CurrentAppointment.serviceObjectName = PetFosteragePetName;
                CurrentAppointment.serviceObjectEntityKey = PetUid != null ? PetUid.Value.ToString() : null;
                CurrentAppointment.serviceObjectTypeName = PetFosteragePetTypeName;
                CurrentAppointment.serviceObjectSex = PetFosteragePetSex;
                CurrentAppointment.beReservedorUid = GuiderUid;
                // Runs after the explicit pet fields, so a pet found in DicCustomerPets overrides
                // them with that option's description, id, type and sex.
                ApplyPetInfoToAppointment(CurrentAppointment);

                // The second argument is false here. AddCommand passes !IsSearchCustomer instead,
                // which is the same condition under which it creates a fresh uid.
                if (!ObjectsContainer.GetObject<IAppointmentServices>().EditAppomient(CurrentAppointment, false, ref str))
                {
                    ViewController.Current.ShowMessage(str);
                    return;
                }
                // The supplementary deposit is posted only after the appointment update succeeds.
                // If the post fails, the updated appointment stays saved and the window stays open
                // showing the message.
                if (!AddSupplementPrepayAmount(CurrentAppointment, out str))
                {
                    ViewController.Current.ShowMessage(str);
                    return;
                }

                // Printing uses the updated CurrentAppointment, after any supplement has been
                // added to its payments and prepayAount.
                if (IsPrint)
                {
                    PrintPetFosterage(2);
                }
                ViewController.Current.ShowMessage("寄养信息提交成功！".Localize());
                if (navigationWindowService != null)
                {
                    navigationWindowService.CurrentWindow.DialogResult = true;
                    navigationWindowService.CloseWindow();
                }
            }
            catch (Exception ex)
            {
                // Any exception from the update, the deposit post or printing ends up here. The
                // full exception is logged and the user sees its message.
                LoggerFactory.GetLogger().ErrorAsync("保存宠物寄养信息失败：".Localize() + ex.ToString());
                ViewController.Current.ShowMessage("保存宠物寄养信息失败，请稍后重试！".Localize() + Environment.NewLine + ex.Message);
            }
        }

        /// <summary>
        /// 打印宠物寄养小票
        /// </summary>
        private void PrintPetFosterage(int printNum)
        {
            // PrintWithChoice receives the appointment, printNum and the owner window from
            // GetOwnerWindow, which may be null. Failures are logged and shown, and are not passed
            // on to the caller.
            if (CurrentAppointment == null) return;
            try
            {
                PetFosteragePrintService.PrintWithChoice(CurrentAppointment, printNum, GetOwnerWindow());
            }
            catch (Exception ex)
            {
                LoggerFactory.GetLogger().ErrorAsync("宠物寄养打印失败：".Localize() + ex.ToString());
                ViewController.Current.ShowMessage("宠物寄养打印失败，请稍后重试！".Localize() + Environment.NewLine + ex.Message);
            }
        }

        /// <summary>
        /// 获取当前页面所属窗口
        /// </summary>
        private Window GetOwnerWindow()
        {
            // The owner window is looked up in this order: this page's navigation window, then the
            // appointment window while it is still open, otherwise null.
            if (navigationWindowService != null && navigationWindowService.CurrentWindow != null)
            {
                return navigationWindowService.CurrentWindow;
            }
            if (ViewController.Current != null &&
                ViewController.Current.AppointmentWindowService != null &&
                !ViewController.Current.AppointmentWindowService.IsWindowClosed())
            {
                return ViewController.Current.AppointmentWindowService.CurrentWindow;
            }
            return null;
        }

        /// <summary>
        /// 宠物寄养入住
        /// </summary>
        private void OpenPetFosterageTable()
        {
            // Check-in needs a saved appointment uid. Without one, the user is told and no service
            // is called.
            if (CurrentAppointment == null || CurrentAppointment.uid == null)
            {
                ViewController.Current.ShowMessage("寄养单据不存在，无法入住！".Localize());
                return;
            }

            string msg = string.Empty;
            bool isSuccessful = false;
            try
            {
                var appointmentServices = ObjectsContainer.GetObject<IAppointmentServices>();
                var messageController = InstanceFactory.Current.GetInstance<IMessageController>();
                // When both are present, the loading window is owned by this page's window.
                if (messageController != null && navigationWindowService != null)
                {
                    messageController.SetOwner(navigationWindowService.CurrentWindow);
                }

                // The service call is wrapped so it can run inside the loading window, or directly
                // when no message controller is available. isSuccessful and msg are captured so
                // the service outcome is known apart from whatever LoadingWindow returns.
                Func<bool> loadingAction = () =>
                {
                    isSuccessful = appointmentServices.OpenTable(CurrentAppointment.uid.Value, out msg);
                    return isSuccessful;
                };

                var loadResult = messageController == null
                    ? loadingAction()
                    : messageController.LoadingWindow("正在办理入住，请稍后...".Localize(), loadingAction);

                // Both the loading result and the captured service result must be true. An empty
                // service message is replaced by a generic failure text.
                if (loadResult != true || !isSuccessful)
                {
                    ViewController.Current.ShowMessage(string.IsNullOrEmpty(msg) ? "入住失败，请稍后重试！".Localize() : msg);
                    return;
                }

                // The local copy is marked as checked in (tableState 10, openTableTime set to now)
                // and CanOpenPetFosterageTable is raised, so the button hides even if the window
                // stays open.
                CurrentAppointment.tableState = 10;
                CurrentAppointment.openTableTime = DateTime.Now;
                RaiseNotifyPropertyChanged("CanOpenPetFosterageTable");
                ViewController.Current.ShowMessage("入住成功！".Localize());

                if (navigationWindowService != null)
                {
                    navigationWindowService.CurrentWindow.DialogResult = true;
                    navigationWindowService.CloseWindow();
                }
            }
            catch (Exception ex)
            {
                LoggerFactory.GetLogger().ErrorAsync("宠物寄养入住失败：".Localize() + ex.ToString());
                ViewController.Current.ShowMessage("宠物寄养入住失败，请稍后重试！".Localize() + Environment.NewLine + ex.Message);
            }
        }

        /// <summary>
        /// 校验补缴预定金
        /// </summary>
        private bool ValidateSupplementPrepayAmount()
        {
            // Null, or any value of 0 or more, passes. Only a negative amount is rejected; for
            // example, -10 shows the error and blocks saving.
            if (!SupplementPrepayAmount.HasValue || SupplementPrepayAmount.Value >= 0m)
            {
                return true;
            }
            ViewController.Current.ShowMessage("补缴预定金不能小于0".Localize());
            return false;
        }

        /// <summary>
        /// 宠物寄养补缴预定金
        /// </summary>
        private bool AddSupplementPrepayAmount(AppointmentModel appointment, out string msg)
        {
            msg = string.Empty;
            // Null, zero or negative amounts post nothing and count as success, so
            // SavePetFosterageEdit carries on.
            if (!SupplementPrepayAmount.HasValue || SupplementPrepayAmount.Value <= 0m)
            {
                return true;
            }

            // The request carries the appointment uid (0 if missing), a newly generated uid, the
            // appointment's remarks, payMethodCode 1 and the amount.
            var requestModel = new AddPrepayAmountRequestModel(SecurityContext.Account)
            {
                appointMentUid = appointment.uid ?? 0,
                uid = UIdGenerator.CreateNew(),
                remark = appointment.remarks,
                payMethodCode = 1,
                addAmount = SupplementPrepayAmount.Value,
            };

            // Posted as JSON with a 30000 ms timeout, and the reply is parsed as NewJsonResult.
            var result = PeltaLinHttp.UsePeltaLinApi()
                .SetApiPath("peltalin-api2/pos/v1/appointment/addPrepayAmount")
                .HttpPost()
                .SetTimeout(30000)
                .SetJsonContent(requestModel)
                .GetHttpJsonResult<NewJsonResult>();

            var resultObject = result == null ? null : result.Data;
            // Success needs a non-null result with IsSuccess true, non-null Data, and a Status
            // whose string form is "success". Anything else falls through to the error path below.
            if (result != null && result.IsSuccess && resultObject != null)
            {
                if (resultObject.Status.ToString() == "success")
                {
                    // A matching payment record (appointmentType 2, same amount and pay method) is
                    // stored locally through AppointmentService. It is also added to the
                    // appointment's own payments list, which is created first if it is null.
                    var payment = new AppointmentPayment();
                    payment.amount = requestModel.addAmount;
                    payment.appointmentType = 2;
                    payment.payMethod = requestModel.payMethodCode;
                    AppointmentService.AddAppointmentPayment(requestModel.appointMentUid, payment);

                    if (appointment.payments == null)
                    {
                        appointment.payments = new List<AppointmentPayment>();
                    }
                    appointment.payments.Add(payment);
                    // The deposit adds up: an existing prepayAount of 100 with addAmount 50
                    // becomes 150, with null counting as 0. The page PrepayAount follows it, and
                    // the supplement field is cleared so a second save does not post it again.
                    appointment.prepayAount = (appointment.prepayAount ?? 0m) + requestModel.addAmount;
                    PrepayAount = appointment.prepayAount;
                    SupplementPrepayAmount = null;
                    return true;
                }
            }

            // A failed request uses the result's own message. Otherwise Data's GetMsg is used, or
            // a generic text when Data is null. An empty message also falls back to the generic
            // text before it is logged.
            if (result != null && !result.IsSuccess)
            {
                msg = result.GetMessage();
            }
            else
            {
                msg = resultObject == null ? "预约信息预定金补缴提交失败，请稍后重试！".Localize() : resultObject.GetMsg();
            }

            if (string.IsNullOrEmpty(msg))
            {
                msg = "预约信息预定金补缴提交失败，请稍后重试！".Localize();
            }
            LoggerFactory.GetLogger().ErrorAsync("预约信息预定金补缴提交失败：".Localize() + msg);
            return false;
        }

        /// <summary>
        /// 恢复宠物寄养接口数据
        /// </summary>
        internal void RestorePetFosterageAppointment()
        {
            // Copies the stored appointment back into the page fields. It is used when cancelling
            // an edit, and being internal, other code in the assembly can call it too.
            if (CurrentAppointment == null) return;
            AppointmentTime = CurrentAppointment.beginDateTime;
            // For example, a stored end of 11:59:59.999 is shown as 12:00:00, and a null end stays
            // null.
            AppointmentEndTime = CurrentAppointment.endDateTime == null ? (DateTime?)null : CurrentAppointment.endDateTime.Value.AddMilliseconds(1);
            // PrepayAount and Status are set before the item rows are rebuilt, because
            // BuildAppointmentProducts reads CanEditFosterageProducts and CanEditAppointment for
            // each row's delete button.
            PrepayAount = CurrentAppointment.prepayAount;
            TotalAount = CurrentAppointment.appointAmount ?? 0m;
            Remark = CurrentAppointment.remarks;
            Status = CurrentAppointment.status;
            // Name, type and sex are written first. PetUid is set after them, and its setter
            // overwrites those three fields when the stored key matches a pet in DicCustomerPets.
            // A key that does not parse gives a null PetUid.
            PetFosteragePetName = CurrentAppointment.serviceObjectName;
            PetFosteragePetTypeName = CurrentAppointment.serviceObjectTypeName;
            PetFosteragePetSex = CurrentAppointment.serviceObjectSex;
            PetUid = ParseLong(CurrentAppointment.serviceObjectEntityKey);
            RestoreGuiderFromAppointment();
            // Any unsent supplement entered during the edit is thrown away.
            SupplementPrepayAmount = null;
            RestorePetFosterageProducts();
        }

        /// <summary>
        /// 恢复导购或技师信息
        /// </summary>
        private void RestoreGuiderFromAppointment()
        {
            // oldGuiderUid keeps the restored value alongside GuiderUid. A null or non-positive
            // uid clears the name, and an unknown positive uid gives a null name.
            GuiderUid = CurrentAppointment?.beReservedorUid;
            oldGuiderUid = GuiderUid;
            if (GuiderUid != null && GuiderUid.Value > 0)
            {
                var guider = PosTouch.GuiderManager.GetGuiderByUId(GuiderUid.Value);
                GuiderName = guider?.Name;
            }
            else
            {
                GuiderName = null;
            }
        }

        /// <summary>
        /// 恢复宠物寄养页面商品数据
        /// </summary>
        private void RestorePetFosterageProducts()
        {
            // No appointment, or no stored items, gives two empty collections rather than null, so
            // later loops and RefreshProductCloseVisible always find collections.
            if (CurrentAppointment == null || CurrentAppointment.products == null || !CurrentAppointment.products.Any())
            {
                CurrentProducts = new ObservableCollection<AppointmentProductViewModel>();
                CurrentSaleProducts = new ObservableCollection<AppointmentProductViewModel>();
                return;
            }

            // All product uids are looked up in one repository call. The result is split into
            // project rows (types 0 and 1) and sale rows (type 2).
            var products = ObjectsContainer.GetObject<IProductRepository>()
                .GetPoductListByUids(CurrentAppointment.products.Select(o => o.productUid)).ToList();
            CurrentProducts = BuildAppointmentProducts(products, CurrentAppointment.products, 1);
            CurrentSaleProducts = BuildAppointmentProducts(products, CurrentAppointment.products, 2);
        }

        /// <summary>
        /// 按商品类型还原项目列表
        /// </summary>
        private ObservableCollection<AppointmentProductViewModel> BuildAppointmentProducts(List<Product> products, IEnumerable<AppointmentProduct> appointmentProducts, int productType)
        {
            // A productType of 1 also takes stored items of type 0; any other argument takes type
            // 2 only.
            var filteredProducts = productType == 1
                ? appointmentProducts.Where(o => o.productType == 1 || o.productType == 0)
                : appointmentProducts.Where(o => o.productType == 2);
            var productViewModels = new List<AppointmentProductViewModel>();
            foreach (var item in filteredProducts)
            {
                var product = products.FirstOrDefault(o => o.uId == item.productUid);
                // Items whose product is no longer in the repository are skipped rather than shown
                // without product data.
                if (product == null)
                {
                    continue;
                }
                // Rows are restored as selected with the stored quantity. Project rows hide delete
                // when the deposit locks them, and sale rows follow CanEditAppointment only.
                productViewModels.Add(new AppointmentProductViewModel(product, null, false, this) { IsSelect = true, IsShowClose = productType == 1 ? CanEditFosterageProducts : CanEditAppointment, ProductType = productType, Quantity = item.quantity });
            }
            return new ObservableCollection<AppointmentProductViewModel>(productViewModels);
        }

        /// <summary>
        /// 通知项目选择或数量变化
        /// </summary>
        internal void OnAppointmentProductsChanged()
        {
            // Any change to an item while not editing takes the page out of view mode. The total
            // is then recomputed from both collections.
            if (!IsPetFosterageEditing)
            {
                IsSearch = false;
            }
            decimal total;
            GetAppointmentProducts(out total);
            TotalAount = total;
        }

        /// <summary>
        /// 刷新商品删除按钮显示状态
        /// </summary>
        private void RefreshProductCloseVisible()
        {
            // Null collections are replaced with empty ones first so the loops can run; this also
            // raises change notifications for them.
            if (CurrentProducts == null) CurrentProducts = new ObservableCollection<AppointmentProductViewModel>();
            if (CurrentSaleProducts == null) CurrentSaleProducts = new ObservableCollection<AppointmentProductViewModel>();
            foreach (var item in CurrentProducts)
            {
                // Uses the same split as BuildAppointmentProducts: project rows follow
                // CanEditFosterageProducts and sale rows follow CanEditAppointment.
                item.IsShowClose = CanEditFosterageProducts;
            }
            foreach (var item in CurrentSaleProducts)
            {
                item.IsShowClose = CanEditAppointment;
            }
        }

        /// <summary>
        /// 通知寄养相关显示状态变化
        /// </summary>
        private void RaisePetFosterageModeChanged()
        {
            // Every property derived from the fosterage flags, IsSearch or edit mode is listed
            // here. A new derived property must be added to this list, or the view will not
            // refresh it when the mode changes.
            RaiseNotifyPropertyChanged("IsPetFosterageAppointment");
            RaiseNotifyPropertyChanged("IsPetFosterageEditing");
            RaiseNotifyPropertyChanged("IsPetFosterageViewMode");
            RaiseNotifyPropertyChanged("CanShowPrintOption");
            RaiseNotifyPropertyChanged("CanOpenPetFosterageTable");
            RaiseNotifyPropertyChanged("CanEditAppointment");
            RaiseNotifyPropertyChanged("CanEditFosterageProducts");
            RaiseNotifyPropertyChanged("CanSelectPetFosterageRoom");
            RaiseNotifyPropertyChanged("CanSelectPetFosteragePet");
            RaiseNotifyPropertyChanged("CanSetPrepayToTotal");
            RaiseNotifyPropertyChanged("PageTitle");
        }

        /// <summary>
        /// 解析long
        /// </summary>
        private static long? ParseLong(string value)
        {
            long result;
            // Returns null for null, empty or non-numeric text. For example, "abc" gives null and
            // "42" gives 42.
            return long.TryParse(value, out result) ? (long?)result : null;
        }

        /// <summary>
        /// 应用当前选择的宠物信息
        /// </summary>
        private void ApplySelectedPetInfo()
        {
            // Nothing happens when no pet is selected or the id is not in DicCustomerPets, so
            // names typed by hand are kept.
            var selectedPet = GetSelectedPetOption();
            if (selectedPet == null)
            {
                return;
            }
            PetFosteragePetName = selectedPet.Description;
            PetFosteragePetTypeName = selectedPet.PetTypeName;
            PetFosteragePetSex = selectedPet.PetSex;
        }

        /// <summary>
        /// 把宠物信息写入预约单
        /// </summary>
        private void ApplyPetInfoToAppointment(AppointmentModel appointment)
        {
            // A listed pet replaces all four service object fields. Otherwise only a non-empty
            // type and sex are copied, and the name and entity key set by the caller stay as they
            // are.
            if (appointment == null)
            {
                return;
            }
            var selectedPet = GetSelectedPetOption();
            if (selectedPet != null)
            {
                appointment.serviceObjectName = selectedPet.Description;
                appointment.serviceObjectEntityKey = selectedPet.Id.ToString();
                appointment.serviceObjectTypeName = selectedPet.PetTypeName;
                appointment.serviceObjectSex = selectedPet.PetSex;
                return;
            }

            if (!string.IsNullOrEmpty(PetFosteragePetTypeName))
            {
                appointment.serviceObjectTypeName = PetFosteragePetTypeName;
            }
            if (!string.IsNullOrEmpty(PetFosteragePetSex))
            {
                appointment.serviceObjectSex = PetFosteragePetSex;
            }
        }

        /// <summary>
        /// 获取当前选择的宠物信息项
        /// </summary>
        private Option GetSelectedPetOption()
        {
            // Returns null until both a pet list and a pet uid exist. Otherwise it returns the
            // first option whose Id equals PetUid, or null.
            if (DicCustomerPets == null || PetUid == null)
            {
                return null;
            }
            return DicCustomerPets.FirstOrDefault(o => o.Id == PetUid.Value);
        }

        /// <summary>
        /// 获取宠物品种名称
        /// </summary>
        private string GetPetTypeName(CustomerPet pet)
        {
            // A null pet gives an empty string. The pet's own type name is used when present;
            // otherwise its petType id is looked up among all pet types.
            if (pet == null)
            {
                return string.Empty;
            }
            if (!string.IsNullOrEmpty(pet.petTypeName))
            {
                return pet.petTypeName;
            }
            try
            {
                // Uses the registered IPetRepository, or a new PetRepository when none is
                // registered. Lookup errors are logged and give an empty name, so building the pet
                // list carries on.
                var repository = InstanceFactory.Current.GetInstance<IPetRepository>() ?? new PeltaLin.Domain.Repositories.Implementations.PetRepository();
                var petTypes = repository.GetAllPetTypes();
                var petType = petTypes == null ? null : petTypes.FirstOrDefault(o => o.id == pet.petType);
                return petType == null ? string.Empty : petType.typeName;
            }
            catch (Exception ex)
            {
                LoggerFactory.GetLogger().ErrorAsync("获取宠物品种失败：".Localize() + ex.ToString());
                return string.Empty;
            }
        }

        /// <summary>
        /// 当前选择的会员
        /// </summary>
        Customer currentCustomer;
        public Customer CurrentCustomer
        {
            get
            {
                return currentCustomer;
            }
            set
            {
                // A null member is stored, but the setter returns before any notification or field
                // update, so the pet list and customer fields keep their previous values.
                currentCustomer = value;
                if (currentCustomer == null) return;
                // 客户的宠物对应的字典
                if (currentCustomer.AttachedInfoResult?.customerPets is { Count: > 0 })
                {
                    // One Option is made per attached pet. Index counts from 0 in list order, and
                    // Id holds the pet uid that PetUid is matched against.
                    List<Option> customerPets = new List<Option>();
                    int index = 0;
                    foreach (var customerPet in currentCustomer.AttachedInfoResult?.customerPets)
                    {
                        Option option = new Option()
                        {
                            Description = customerPet.petName,
                            Index = index,
                            Id = customerPet.uid,
                            PetSex = customerPet.petSex.ToString(),
                            PetType = customerPet.petType,
                            PetTypeName = GetPetTypeName(customerPet),
                        };
                        customerPets.Add(option);
                        index++;
                    }
                    // After the list is replaced, ApplySelectedPetInfo refreshes the pet fields
                    // for a PetUid that was already set.
                    DicCustomerPets = new ObservableCollection<Option>(customerPets);
                    ApplySelectedPetInfo();
                }
                // Only a member with a positive UId fills phone and name. These setters run after
                // currentCustomer is assigned, so their masking sees a loaded member.
                if (currentCustomer?.UId > 0)
                {
                    CustomerNumber = currentCustomer.Tel;
                    CustomerName = currentCustomer.Name;
                }
                RaiseNotifyPropertyChanged("CurrentCustomer");
                this.RaiseNotifyPropertyChanged("IsShowSearchCustomer");
            }
        }

        /// <summary>
        /// 当前选择的商品
        /// </summary>
        private Product currentProduct;
        public Product CurrentProduct
        {
            get { return currentProduct; }
            set { currentProduct = value; RaiseNotifyPropertyChanged("CurrentProduct"); }
        }

        /// <summary>
        /// 商品标题
        /// </summary>
        private string caption;
        public string Caption
        {
            get { return caption; }
            set { caption = value; RaiseNotifyPropertyChanged("Caption"); }
        }

        /// <summary>
        /// 预约开始时间
        /// </summary>
        private DateTime? appointmentTime;
        public DateTime? AppointmentTime
        {
            get { return appointmentTime; }
            set { appointmentTime = value; RaiseNotifyPropertyChanged("AppointmentTime"); }
        }

        /// <summary>
        /// 预约结束时间
        /// </summary>
        private DateTime? appointmentEndTime;
        public DateTime? AppointmentEndTime
        {
            get { return appointmentEndTime; }
            set { appointmentEndTime = value; RaiseNotifyPropertyChanged("AppointmentEndTime"); }
        }

        /// <summary>
        /// 是否打印预约单
        /// </summary>
        private bool isPrint;
        public bool IsPrint
        {
            get { return isPrint; }
            set
            {
                isPrint = value;
                // Each change is saved to the 打印预约单 setting, so the next page starts with the same
                // choice.
                ObjectsContainer.GetObject<ISystemSettingRepository>().Set(SystemSettingKey.打印预约单, isPrint ? "1" : "0", "");
                RaiseNotifyPropertyChanged("IsPrint");
            }
        }

        /// <summary>
        /// 预约状态
        /// </summary>
        private int? status;
        public int? Status
        {
            get { return status; }
            set
            {
                // IsEdit, and every Can* flag built on it, is raised together with the status.
                status = value;
                RaiseNotifyPropertyChanged("Status");
                RaiseNotifyPropertyChanged("IsEdit");
                RaiseNotifyPropertyChanged("CanOpenPetFosterageTable");
                RaiseNotifyPropertyChanged("CanEditAppointment");
                RaiseNotifyPropertyChanged("CanEditFosterageProducts");
                RaiseNotifyPropertyChanged("CanSelectPetFosterageRoom");
                RaiseNotifyPropertyChanged("CanSetPrepayToTotal");
            }
        }

        /// <summary>
        /// 是否可编辑状态
        /// </summary>
        public bool IsEdit
        {
            // A status of -1 or 1 blocks editing; any other value, including null, allows it.
            get { return Status != -1 && Status != 1; }
        }

        /// <summary>
        /// 是否预约状态
        /// </summary>
        public bool IsAppointment
        {
            // Only status -1 counts as IsAppointment.
            get { return Status == -1; }
        }

        /// <summary>
        /// 备注
        /// </summary>
        private string remark;
        public string Remark
        {
            get { return remark; }
            set { remark = value; RaiseNotifyPropertyChanged("Remark"); }
        }

        /// <summary>
        /// 顾客电话
        /// </summary>
        private string customerNumber;
        public string CustomerNumber
        {
            get { return customerNumber; }
            set
            {
                customerNumber = value;
                // Display masking applies only when a member object is loaded. Otherwise
                // ShowCustomerNumber is left unchanged.
                if (CurrentCustomer != null)
                {
                    if (ObjectsContainer.GetObject<IUserConfigRepository>().EqualsValue(UserConfigKeys.隐私信息加密开关, "1") && !string.IsNullOrEmpty(customerNumber))
                    {
                        // With the privacy switch on, an 11-character number keeps its first three
                        // and last four digits; for example, 13812345678 shows as 138****5678.
                        // Numbers of other lengths are shown as entered.
                        ShowCustomerNumber = customerNumber.Length == 11 ? Regex.Replace(customerNumber, @"(\d{3})\d{4}(\d{4})", "$1****$2") : customerNumber;
                    }
                    else
                    {
                        ShowCustomerNumber = customerNumber;
                    }
                    // When the terminal option showcustomersecretinfoatterminal is 0 and the
                    // member's UId is not 0, HideSensitiveInfo with 3 and 4 decides the shown
                    // number, replacing the result above.
                    if (ObjectsContainer.GetObject<IUserOptionRepository>().Get()?.showcustomersecretinfoatterminal == 0
                        && (CurrentCustomer == null || CurrentCustomer.UId != 0))
                    {
                        ShowCustomerNumber = HideInfoHelper.HideSensitiveInfo(customerNumber, 3, 4, false);
                    }
                }
                RaiseNotifyPropertyChanged("CustomerNumber");
            }
        }

        /// <summary>
        /// 按顾客电话查询预约会员
        /// </summary>
        public void SearchCustomer()
        {
            string msg = string.Empty;
            // Runs only when no member is loaded. The query runs inside WaitingWorkerThread.Lock
            // and reports through its return value and msg.
            if (CurrentCustomer == null)
            {
                List<Customer> customers = new List<Customer>();
                bool isSuccess = PosTouch.WaitingWorkerThread.Lock("查询会员".Localize(), "系统正在进行会员查询，请稍后...".Localize(), () =>
                {
                    string searchKey = CustomerNumber.ToDBC();
                    var page = PosTouch.CustomerManagerEx.QueryCustomer(SecurityContext.Account, searchKey, out msg, false);
                    if (page != null && page.result != null)
                    {
                        customers = page.result;
                        return true;
                    }
                    return false;
                });

                if (isSuccess)
                {
                    // Of the returned members, only the one whose UId equals the appointment's
                    // customerUid is taken. With no match, CurrentCustomer receives null, which
                    // the setter stores without updating the pet list or customer fields.
                    CurrentCustomer = customers.FirstOrDefault(o => o.UId == CurrentAppointment?.customerUid);
                    return;
                }
                ViewController.Current.ShowMessage(msg);
            }
        }

        /// <summary>
        /// 顾客姓名
        /// </summary>
        private string customerName;
        public string CustomerName
        {
            get { return customerName; }
            set
            {
                customerName = value;
                // With the privacy switch on, a name of exactly 11 characters goes through
                // HideSensitiveInfo with 3 and 4. Other names are shown as entered.
                if (ObjectsContainer.GetObject<IUserConfigRepository>().EqualsValue(UserConfigKeys.隐私信息加密开关, "1") && !string.IsNullOrEmpty(customerName))
                {
                    ShowCustomerName = customerName.Length == 11 ? HideInfoHelper.HideSensitiveInfo(customerName, 3, 4, false) : customerName;
                }
                else
                {
                    ShowCustomerName = customerName;
                }
                // The terminal option then overrides this with HideSensitiveInfo(0, 1, true)
                // whenever there is no member or the member's UId is not 0.
                if (ObjectsContainer.GetObject<IUserOptionRepository>().Get()?.showcustomersecretinfoatterminal == 0
                    && (CurrentCustomer == null || CurrentCustomer.UId != 0))
                {
                    ShowCustomerName = HideInfoHelper.HideSensitiveInfo(customerName, 0, 1, true);
                }
                RaiseNotifyPropertyChanged("CustomerName");
            }
        }

        /// <summary>
        /// 显示的顾客电话
        /// </summary>
        private string showCustomerNumber;
        public string ShowCustomerNumber
        {
            get { return showCustomerNumber; }
            set { showCustomerNumber = value; RaiseNotifyPropertyChanged("ShowCustomerNumber"); }
        }

        /// <summary>
        /// 显示的顾客姓名
        /// </summary>
        private string showCustomerName;
        public string ShowCustomerName
        {
            get { return showCustomerName; }
            set { showCustomerName = value; RaiseNotifyPropertyChanged("ShowCustomerName"); }
        }

        /// <summary>
        /// 房牌号
        /// </summary>
        private string tableName;
        public string TableName
        {
            get { return tableName; }
            set { tableName = value; RaiseNotifyPropertyChanged("TableName"); }
        }

        /// <summary>
        /// 是否显示预定金
        /// </summary>
        public bool HasPrepayAount
        {
            get
            {
                // The deposit is always shown for fosterage records and for the listed industries.
                // Other industries show it only when viewing an existing record that already has a
                // positive prepayAount.
                if (IsPetFosterageAppointment
                    || PosClientContext.IndustryVersion == IndustryVersion.美发
                    || PosClientContext.IndustryVersion == IndustryVersion.餐饮
                    || PosClientContext.IndustryVersion == IndustryVersion.通用
                    || PosClientContext.IndustryVersion == IndustryVersion.商超
                    || PosClientContext.IndustryVersion == IndustryVersion.烟酒)
                {
                    return true;
                }
                return IsSearch && CurrentAppointment?.prepayAount > 0m;
            }
        }

        /// <summary>
        /// 导购或技师UID
        /// </summary>
        private long? guiderUid;
        public long? GuiderUid
        {
            get { return guiderUid; }
            set { guiderUid = value; RaiseNotifyPropertyChanged("GuiderUid"); }
        }

        /// <summary>
        /// 原导购或技师UID
        /// </summary>
        public long? oldGuiderUid { get; set; }

        /// <summary>
        /// 导购或技师姓名
        /// </summary>
        private string guiderName;
        public string GuiderName
        {
            get { return guiderName; }
            set { guiderName = value; RaiseNotifyPropertyChanged("GuiderName"); }
        }

        /// <summary>
        /// 预定金
        /// </summary>
        private decimal? prepayAount;
        public decimal? PrepayAount
        {
            get { return prepayAount; }
            set
            {
                // CanEditFosterageProducts depends on the deposit, so it is raised too.
                prepayAount = value;
                RaiseNotifyPropertyChanged("PrepayAount");
                RaiseNotifyPropertyChanged("CanEditFosterageProducts");
            }
        }

        /// <summary>
        /// 合计金额
        /// </summary>
        private decimal totalAount;
        public decimal TotalAount
        {
            get { return totalAount; }
            set
            {
                // CanSetPrepayToTotal reads the total through its guard chain, so it is raised
                // whenever the total changes.
                totalAount = value;
                RaiseNotifyPropertyChanged("TotalAount");
                RaiseNotifyPropertyChanged("CanSetPrepayToTotal");
            }
        }

        /// <summary>
        /// 剩余金额
        /// </summary>
        private decimal? restAmount;
        public decimal? RestAmount
        {
            get { return restAmount; }
            set { restAmount = value; RaiseNotifyPropertyChanged("RestAmount"); }
        }

        /// <summary>
        /// 预定金设置为全款
        /// </summary>
        private void SetPrepayToTotal()
        {
            // Copies the total into the deposit (a total of 280 gives a deposit of 280) and leaves
            // view mode. CanSetPrepayToTotal is checked again in case the command runs while
            // disabled.
            if (!CanSetPrepayToTotal) return;
            PrepayAount = TotalAount;
            IsSearch = false;
        }

        /// <summary>
        /// 选择导购
        /// </summary>
        public IViewCommand GuiderOpenCommand { get; }

        /// <summary>
        /// 导购
        /// </summary>
        /// <returns></returns>
        private void SelectGuider()
        {
            // Blocked in fosterage view mode, the same state that IsPetFosterageViewMode reports.
            if (IsPetFosterageAppointment && IsSearch && !IsPetFosterageEditing)
            {
                return;
            }
            var repository = InstanceFactory.Current.GetInstance<IGuiderRepository>();
            // The current guider, or the lookup result for uid 0 when none is set, is passed as
            // the preselection. IsRequired is set, and the title depends on industryVersions.
            var guider = repository.GetGuiderByUId(GuiderUid ?? 0);
            var e = new SelectGuiderEventArgs();
            e.SelectedGuiders = new Guider[] { guider };
            e.IsRequired = true;
            e.GuiderTitle = industryVersions.Contains(PosClientContext.IndustryVersion) ? "导购".Localize() : "技师".Localize();
            new SelectGuiderEvent().RaiseEvent(e);
            // Only the first selected guider is kept. A successful choice outside edit mode also
            // leaves view mode.
            if (e.IsSuccess)
            {
                GuiderUid = e.SelectedGuiders?.FirstOrDefault()?.UId;
                GuiderName = e.SelectedGuiders?.FirstOrDefault()?.Name;
                if (!IsPetFosterageEditing)
                {
                    IsSearch = false;
                }
            }
        }

        /// <summary>
        /// 会员查询
        /// </summary>
        public IViewCommand SearchCustomerCommand { get; }


        /// <summary>
        /// 会员查询
        /// </summary>
        public IViewCommand GotoCustomerCommand { get; }


        /// <summary>
        /// 显示会员详情
        /// </summary>
        public void GotoCustomerDetail()
        {
            // The 烟酒 industry raises RequestCustomerEvent with this object as the selector handler
            // and FromType 2. Every other industry opens ViewController.SearchCustomer with the
            // shown number and status 2.
            if (PosClientContext.IndustryVersion == IndustryVersion.烟酒)
            {
                var eventArgs = new RequestCustomerArgs()
                {
                    CustomerNumber = customerNumber,
                    Customer = customer,
                    FromType = 2,
                    SelectorStyle = CustomerOperationType.结账,
                    CustomerSelectorActionHander = this
                };

                RequestCustomerEvent ev = new RequestCustomerEvent();
                ev.RaiseEvent(eventArgs);
                return;
            }

            ViewController.Current.SearchCustomer(ShowCustomerNumber, CurrentCustomer, this, 2);
        }

        /// <summary>
        /// 会员查询
        /// </summary>
        public void SelectCustomer()
        {
            // Before the first search, CurrentCustomer is reset to a new Customer and the shown
            // number is used as the search key. After a search, the key stays empty and status 2
            // is passed.
            string searchKey = string.Empty;
            int searchStatus = 0;
            if (!IsSearchCustomer)
            {
                CurrentCustomer = new Customer();                
            }
            else
            {
                searchStatus = 2;//查询状态为2  非刷新
            }
            if (!string.IsNullOrEmpty(ShowCustomerNumber) && !IsSearchCustomer)
            {
                searchKey = ShowCustomerNumber;
            }
            // The bound member field is reset, so Customer reflects only what ChangeCustomer
            // receives during this search.
            customer = new Customer();
            ViewController.Current.SearchCustomer(searchKey, CurrentCustomer, this, searchStatus);            

            // A member with a positive UId becomes CurrentCustomer. For 宠物服务 its attached info is
            // fetched first, so the CurrentCustomer setter can build the pet list from it. A
            // failed attached-info query keeps the member without pets.
            if (Customer != null && Customer.UId > 0)
            {
                if (PosClientContext.IndustryVersion == IndustryVersion.宠物服务)
                {
                    // 查询所有宠物列表
                    QueryAttachedInfoRequestModel requestModel = new QueryAttachedInfoRequestModel(Customer.UId, false, false, false, false, true, false, false, false, null, null, false, false, false, false);
                    ICustomerServices customerServices = ObjectsContainer.GetObject<ICustomerServices>();
                    CustomerAttachedInfo attachedInfo = null;
                    string message = string.Empty;
                    if (customerServices.QueryAttachedInfo(requestModel, out attachedInfo, out message))
                    {
                        customer.AttachedInfoResult = attachedInfo;
                    }
                }
                CurrentCustomer = customer;
            }
        }

        /// <summary>
        /// 商品搜索窗口导航
        /// </summary>
        private INavigationWindowService searchProductNavigation;

        /// <summary>
        /// 商品搜索
        /// </summary>
        public IViewCommand ProductCommand
        {
            get
            {
                return new ActionCommand(
                    obj =>
                    {
                        // Each read builds a new command. The search shows only appointment
                        // products for the current plan uid and starts from the current project
                        // rows.
                        var showOnlyAppointmentProducts = true;
                        var passProductAppointmentPlanUid = (long?)appointmentPlanUid;
                        var currentAppointmentProductList = CurrentProducts?.ToList();
                        var appointmentProducts = new AppointmentSearchProductViewModel(null, showOnlyAppointmentProducts, passProductAppointmentPlanUid, currentAppointmentProductList, null, true);
                        var form = new AppointmentSearchProductPage(appointmentProducts);
                        // 光效模式时打开二级窗口
                        navigationWindowService?.ShowChildWindow(form, true);
                        // On confirmation the project list is rebuilt from scratch. Only selected
                        // rows with a positive quantity are kept, linked back to this view model,
                        // typed as project items (1) and given the current delete-button state.
                        if (form.CurrentWindow.DialogResult == true)
                        {
                            CurrentProducts = new ObservableCollection<AppointmentProductViewModel>();
                            if (appointmentProducts.AllAppointmentProducts != null && appointmentProducts.AllAppointmentProducts.Count > 0)
                            {
                                foreach (var item in appointmentProducts.AllAppointmentProducts)
                                {
                                    if (item.IsSelect)
                                    {
                                        if (item.Quantity > 0)
                                        {
                                            CurrentProduct = item.Product;
                                            // Caption is the name, then an optional "-" plus
                                            // attribute6, then " *" and the quantity, for example
                                            // "A-B *2". CurrentProduct and Caption end up
                                            // describing the last row kept.
                                            Caption = item.Product?.name + (string.IsNullOrEmpty(currentProduct.attribute6) ? "" : "-" + currentProduct.attribute6) + " *" + item.Quantity;
                                            item.AttachAddAppointmentViewModel(this);
                                            item.IsShowClose = CanEditFosterageProducts;
                                            item.ProductType = 1;
                                            CurrentProducts.Add(item);
                                        }
                                    }
                                }
                            }
                            // The total is recomputed from both project and sale rows, not just
                            // the rows chosen here.
                            decimal aAmount2;
                            GetAppointmentProducts(out aAmount2);
                            TotalAount = aAmount2;
                        }
                    }
                );
            }
        }

        /// <summary>
        /// Each read builds a new command that opens the product search as a dialog owned by this
        /// page's window. On confirmation the project rows are rebuilt from the selected catalogue
        /// items and the checked pass products.
        /// </summary>
        public IViewCommand ProductForGuiderCommand
        {
            get
            {
                return new ActionCommand(
                    obj =>
                    {
                        AppointmentSearchProductViewModel appointmentProducts;
                        // Only the 美发 industry passes the current member to the product search;
                        // every other industry passes null.
                        if (PosClientContext.IndustryVersion != IndustryVersion.美发)
                        {
                            appointmentProducts = new AppointmentSearchProductViewModel(null, false, null, CurrentProducts?.ToList(), null, true);
                        }
                        else
                        {
                            appointmentProducts = new AppointmentSearchProductViewModel(CurrentCustomer, false, null, CurrentProducts?.ToList(), null, true);
                        }
                        var form = new AppointmentSearchProductPage(appointmentProducts);
                        // 光效模式时打开二级窗口
                        if (searchProductNavigation == null || searchProductNavigation.IsWindowClosed())
                        {
                            // A dialog is opened only when searchProductNavigation is null or
                            // closed, and the out parameter keeps it for the next check.
                            NavigationWindowService.ShowDialogWindow(form, navigationWindowService.CurrentWindow, out searchProductNavigation);
                        }
                        if (form.CurrentWindow.DialogResult == true)
                        {
                            CurrentProducts = new ObservableCollection<AppointmentProductViewModel>();
                            if (appointmentProducts.AllAppointmentProducts != null && appointmentProducts.AllAppointmentProducts.Count > 0)
                            {
                                foreach (var item in appointmentProducts.AllAppointmentProducts)
                                {
                                    if (item.IsSelect)
                                    {
                                        if (item.Quantity > 0)
                                        {
                                            item.AttachAddAppointmentViewModel(this);
                                            item.IsShowClose = CanEditFosterageProducts;
                                            item.ProductType = 1;
                                            CurrentProducts.Add(item);
                                        }
                                    }
                                }
                            }
                            // Each checked pass product adds one project row, carrying
                            // CustomerPassProductUid so the row stays tied to the member's pass.
                            if (appointmentProducts.AppointmentPassProducts != null && appointmentProducts.AppointmentPassProducts.Any())
                            {
                                foreach (var item in appointmentProducts.AppointmentPassProducts)
                                {
                                    if (item.IsChecked && item.CurrentProducts != null && item.CurrentProducts.Any())
                                    {
                                        foreach (var product in item.CurrentProducts)
                                        {
                                            var addAppointmentProduct = new AppointmentProductViewModel(product, null, false, this)
                                            {
                                                CustomerPassProductUid = product.CustomerPassProductUid,
                                                IsSelect = true,
                                                IsShowClose = CanEditFosterageProducts,
                                                ProductType = 1
                                            };
                                            CurrentProducts.Add(addAppointmentProduct);
                                        }
                                    }
                                }
                            }
                            // Unlike ProductCommand, confirming here also leaves view mode when
                            // not editing.
                            if (!IsPetFosterageEditing)
                            {
                                IsSearch = false;
                            }
                            decimal aAmount2;
                            GetAppointmentProducts(out aAmount2);
                            TotalAount = aAmount2;
                        }
                    }
                );
            }
        }

        /// <summary>
        /// 导购销售商品
        /// </summary>
        private void SelectSaleProducts()
        {
            // The candidates are the first 500 products from the repository, or an empty list when
            // none are returned. They are passed in as the list to choose from, along with the
            // current sale rows.
            var products = ObjectsContainer.GetObject<IProductRepository>().GetPoductList()?.Take(500).ToList();
            if (products == null)
            {
                products = new List<Product>();
            }
            var appointmentProducts = new AppointmentSearchProductViewModel(null, false, null, CurrentSaleProducts?.ToList(), products, false);
            var form = new AppointmentSearchProductPage(appointmentProducts);
            // 光效模式时打开二级窗口
            if (searchProductNavigation == null || searchProductNavigation.IsWindowClosed())
            {
                NavigationWindowService.ShowDialogWindow(form, navigationWindowService.CurrentWindow, out searchProductNavigation);
            }
            // Sale rows are typed 2 and use CanEditAppointment for delete, so a deposit does not
            // lock them the way it locks project rows.
            if (form.CurrentWindow.DialogResult == true)
            {
                CurrentSaleProducts = new ObservableCollection<AppointmentProductViewModel>();
                if (appointmentProducts.AllAppointmentProducts != null && appointmentProducts.AllAppointmentProducts.Count > 0)
                {
                    foreach (var item in appointmentProducts.AllAppointmentProducts)
                    {
                        if (item.IsSelect)
                        {
                            if (item.Quantity > 0)
                            {
                                item.AttachAddAppointmentViewModel(this);
                                item.IsShowClose = CanEditAppointment;
                                item.ProductType = 2;
                                CurrentSaleProducts.Add(item);
                            }
                        }
                    }
                }
                decimal aAmount2;
                GetAppointmentProducts(out aAmount2);
                TotalAount = aAmount2;
            }
        }

        /// <summary>
        /// 选择的商品
        /// </summary>
        private ObservableCollection<AppointmentProductViewModel> currentProducts = null;
        public ObservableCollection<AppointmentProductViewModel> CurrentProducts
        {
            get { return currentProducts; }
            set { currentProducts = value; RaiseNotifyPropertyChanged("CurrentProducts"); }
        }

        private ObservableCollection<AppointmentProductViewModel> currentSaleProducts = null;
        public ObservableCollection<AppointmentProductViewModel> CurrentSaleProducts
        {
            get { return currentSaleProducts; }
            set { currentSaleProducts = value; RaiseNotifyPropertyChanged("CurrentSaleProducts"); }
        }

        /// <summary>
        /// 主管管理员验证
        /// </summary>
        /// <param name="enableChangeCashier"></param>
        private bool CashierAuthentication(bool enableChangeCashier, CashierAuthVerify cashierAuthKey)
        {
            // Raises the supervisor request and returns whether it succeeded. enableChangeCashier
            // is passed through as EnableUseCashierManagerAuth.
            var eventArgs = new RequestCashierManagerEventArgs()
            {
                CashierAuthVerify = cashierAuthKey,
                EnableUseCashierManagerAuth = enableChangeCashier
            };

            var ev = new RequestCashierManagerEvent();
            ev.RaiseEvent(eventArgs);
            return eventArgs.IsSuccessed;
        }

        /// <summary>
        /// 添加会员
        /// </summary>
        /// <param name="number"></param>
        private void AddCustomer(string number)
        {
            string msg = "";
            List<Customer> pageCus = new List<Customer>();
            // The number is looked up inside a waiting lock. An empty result offers to add a
            // member, a non-empty result loads the first match as CurrentCustomer, and a failed
            // query shows msg.
            bool isSuccess = PosTouch.WaitingWorkerThread.Lock("查询会员".Localize(), "系统正在进行会员查询，请稍后...".Localize(), () =>
            {
                string searchKey = number.ToDBC();//转全角为半角
                var page = PosTouch.CustomerManagerEx.QueryCustomer(SecurityContext.Account, searchKey, out msg, false);
                if (page != null && page.result != null)
                {
                    pageCus = page.result;
                    return true;
                }
                return false;
            });

            if (isSuccess)
            {
                if (pageCus?.Any() != true)
                {
                    if (ViewController.Current.ShowMessage("遗憾，查找不到相关会员！".Localize(), "知道了".Localize(), "新增会员".Localize()))
                    {
                        // Adding is refused when the 允许新增会员 setting is "0". Otherwise it needs
                        // cashier authorisation with the 正常商品销售_增加会员 key before GotoAddCustomer
                        // opens with the number.
                        if (ObjectsContainer.GetObject<IUserConfigRepository>().EqualsValue(UserConfigKeys.允许新增会员, "0"))
                        {
                            ViewController.Current.ShowMessage("后台设置不允许新增会员！".Localize());
                            return;
                        }

                        if (!CashierAuthentication(true, new CashierAuthVerify(CashierAuthKey.正常商品销售_增加会员, true, 0)))
                        {
                            return;
                        }

                        ViewController.Current.GotoAddCustomer(number);
                    }

                }
                else
                {
                    CurrentCustomer = pageCus.FirstOrDefault();
                }
            }
            else
            {
                ViewController.Current.ShowMessage(msg);
            }
        }

        /// <summary>
        /// 添加预约信息
        /// </summary>
        public IViewCommand AddCommand
        {
            get
            {
                return new ActionCommand(obj =>
                {
                    // Every read builds a new command. The steps run in order: validation, guider
                    // time check, optional member creation, building the model, collecting the
                    // deposit, saving, printing and closing. A failure or cancel at any step stops
                    // the later steps.
                    if (!isValidate()) return;
                    // 判断预约时间和导购是否冲突
                    var dialogMessage = CurrentAppointmentModels?.FirstOrDefault(o => o.beReservedorUid == GuiderUid && o.beginDateTime >= AppointmentTime && o.endDateTime <= AppointmentEndTime);
                    // The clash test looks for a loaded appointment with the same guider that
                    // starts at or after the new start and ends at or before the new end. Choosing
                    // to change the time stops the save; choosing to continue goes on.
                    if (dialogMessage != null
                    && ViewController.Current.ShowMessage("该时间段已有预约记录,是否需要更改到其他时间段?".Localize(), "继续提交".Localize(), "更改".Localize())) return;

                    // A loaded member (UId not 0) supplies the raw phone and name; otherwise the
                    // shown values are used. isValidate makes the same choice.
                    var CustomerNumber2 = (currentCustomer?.UId ?? 0) != 0 ? this.customerNumber : this.showCustomerNumber;
                    var CustomerName2 = (currentCustomer?.UId ?? 0) != 0 ? this.customerName : this.showCustomerName;
                    // 添加会员
                    if ((CurrentCustomer?.UId ?? 0) == 0 && PosClientContext.IndustryVersion == IndustryVersion.美发) { AddCustomer(CustomerNumber2); }

                    // A new record gets a fresh uid; with a member search loaded, the loaded
                    // appointment's uid is reused. The items are flattened twice, once for
                    // products and once for the first name, and appointAmount uses TotalAount.
                    AppointmentModel appointment = new AppointmentModel()
                    {
                        uid = !IsSearchCustomer ? UIdGenerator.CreateNew() : CurrentAppointment?.uid,
                        createdDatetime = DateTime.Now,
                        cashierUid = Cashier.Current.UId,
                        beginDateTime = AppointmentTime,
                        endDateTime = AppointmentEndTime?.AddMilliseconds(-1),
                        customerName = CustomerName2,
                        customerTel = CustomerNumber2,
                        customerUid = CurrentCustomer?.UId ?? 0,
                        remarks = remark,
                        pickupType = null,
                        pickupStoreId = null,
                        produceStoreId = null,
                        customerAddress = null,
                        appointmentplanUid = appointmentPlanUid,
                        products = GetAppointmentProducts(out decimal aAmount),
                        appointAmount = TotalAount,
                        ProductName = GetAppointmentProducts(out aAmount)?.FirstOrDefault()?.ProductName ?? "",
                        appointmentNo = AppointmentNo,
                        beReservedorUid = GuiderUid,
                    };

                    // For 宠物服务, a selected pet id is stored as the entity key along with its
                    // listed name, falling back to the typed name. A fosterage record without a
                    // selected pet keeps the typed name. ApplyPetInfoToAppointment then fills in
                    // type and sex.
                    if (PosClientContext.IndustryVersion == IndustryVersion.宠物服务)
                    {
                        if (PetUid != null)
                        {
                            appointment.serviceObjectEntityKey = PetUid.ToString();
                            var selectedPet = DicCustomerPets == null ? null : DicCustomerPets.FirstOrDefault(o => o.Id == PetUid.Value);
                            appointment.serviceObjectName = selectedPet == null ? PetFosteragePetName : selectedPet.Description;
                        }
                        else if (IsPetFosterageAppointment)
                        {
                            appointment.serviceObjectName = PetFosteragePetName;
                        }
                        ApplyPetInfoToAppointment(appointment);
                    }

                    // Fosterage records are appointmentType 1, with area and room uids stored as
                    // strings (0 gives null). They start with empty check-in and clear-table
                    // state.
                    if (IsPetFosterageAppointment)
                    {
                        appointment.appointmentType = 1;
                        appointment.areaNumber = PetFosterageAreaUid > 0 ? PetFosterageAreaUid.ToString() : null;
                        appointment.markNumber = PetFosterageTableUid > 0 ? PetFosterageTableUid.ToString() : null;
                        appointment.tableState = null;
                        appointment.openTableTime = null;
                        appointment.clearTableTime = null;
                    }

                    var message = string.Empty;
                    // A positive deposit on a new record goes to the cashier deposit screen first.
                    // If that returns false the save is abandoned; otherwise the global current
                    // member is reset.
                    if (PrepayAount > 0 && !IsSearchCustomer)
                    {
                        appointment.prepayAount = PrepayAount;
                        if (ViewController.Current.GotoCashierDeposit(appointment, currentCustomer))
                        {
                            PosTouch.GlobalProperty.CURRENTCUSTOMER = new Customer();
                        }
                        else
                        {
                            return;
                        }
                    }

                    // On success the appointment is also stored locally through
                    // AppointmentService.
                    if (ObjectsContainer.GetObject<IAppointmentServices>().EditAppomient(appointment, !IsSearchCustomer, ref message))
                    {
                        AppointmentService.AddAppointment(appointment);

                        // Fosterage records print through the fosterage print service with
                        // printNum 2. Other records fill the text template below and queue it as
                        // one ticket item.
                        if (IsPrint)
                        {
                            if (IsPetFosterageAppointment)
                            {
                                PetFosteragePrintService.PrintWithChoice(appointment, 2, GetOwnerWindow());
                            }
                            else
                            {
                                string template = getPointTemplate();
                                // Item names are joined as name*quantity with commas, and WrapText
                                // breaks the result every 15 characters.
                                string showProductName = WrapText(string.Join(",", appointment.products.Select(o => o.ProductName + "*" + o.quantity).ToArray()), 15);
                                string printInfo = template.Replace("#{收银员}".Localize(), SecurityContext.Cashier.Name + "(" + SecurityContext.Cashier.JobNumber + ")").Replace("#{门店}".Localize(), SecurityContext.Account.Company).Replace("#{预约项目}".Localize(), showProductName)
                                    .Replace("#{预约时间}".Localize(), AppointmentTime?.ToString("yyyy-MM-dd HH:mm") + "～" + appointment.endDateTime?.ToString("HH:mm")).Replace("#{客户姓名}".Localize(), CustomerName2).Replace("#{联系电话}".Localize(), CustomerNumber2).Replace("#{操作时间}".Localize(), appointment.createdDatetime?.ToString("yyyy-MM-dd HH:mm:ss"))
                                    .Replace("#{备注}".Localize(), appointment.remarks);
                                // The pet and deposit placeholders are replaced only under the
                                // same conditions getPointTemplate used to add those lines.
                                if (PosClientContext.IndustryVersion == IndustryVersion.宠物服务)
                                {
                                    printInfo = printInfo.Replace("#{宠物信息}".Localize(), appointment.serviceObjectName);
                                }
                                if (HasPrepayAount)
                                {
                                    // 根据是否查询会员来显示预定金
                                    printInfo = printInfo.Replace("#{预定金}".Localize(), IsSearchCustomer ? CurrentAppointment.prepayAount.GetValueOrDefault().ToString() : appointment.prepayAount.GetValueOrDefault().ToString());
                                }
                                AppPrinter.getAppPrinter().AddTicketItem("", new TextTemp(printInfo), false, 1, false, "");
                            }
                        }


                        ViewController.Current.ShowMessage("预约信息提交成功！".Localize());
                        // The global current member is reset after every successful save, whether
                        // or not a deposit was taken.
                        PosTouch.GlobalProperty.CURRENTCUSTOMER = new Customer();
                        if (navigationWindowService != null)
                        {
                            navigationWindowService.CurrentWindow.DialogResult = true;
                            navigationWindowService.CloseWindow();
                        }
                    }
                    else
                    {
                        ViewController.Current.ShowMessage(message);
                    }
                });
            }
        }

        /// <summary>
        /// 换行
        /// </summary>
        /// <param name="data"></param>
        /// <param name="maxWidth"></param>
        /// <returns></returns>
        private string WrapText(string data, int maxWidth)
        {
            // Inserts Environment.NewLine after every maxWidth characters of the original text. A
            // maxWidth of 0 or less, or text no longer than maxWidth, is returned unchanged.
            int size = data.Length;
            if (maxWidth > 0 && size > maxWidth)
            {
                StringBuilder htmlBuilder = new StringBuilder(data);
                // The number of passes is fixed from the original length. For example, 32
                // characters at width 15 gives 32 / 15 + 1 = 3 passes, and pass 0 inserts nothing.
                int count = htmlBuilder.Length / maxWidth + 1;
                for (int i = 0; i < count; ++i)
                {
                    int position = i * maxWidth;
                    if (position != 0)
                    {
                        // Each earlier break shifts the text by the length of Environment.NewLine,
                        // two characters on Windows, which is the (i - 1) * 2 offset. With width
                        // 15 the breaks go in at 15 and then 32, which is original index 30.
                        int htmlCount = (i - 1) * 2;
                        htmlBuilder.Insert(position + htmlCount, Environment.NewLine);
                    }
                }
                return htmlBuilder.ToString();
            }
            return data;
        }

        /// <summary>
        /// 转化为AppointmentProduct
        /// </summary>
        /// <returns></returns>
        private List<AppointmentProduct> GetAppointmentProducts(out decimal aAmount)
        {
            // Project rows are flattened first as type 1, then sale rows as type 2. Their totals
            // are summed into aAmount, which starts at 0.
            List<AppointmentProduct> productAppointmemts = new List<AppointmentProduct>();
            aAmount = 0;
            AppendAppointmentProducts(CurrentProducts, 1, productAppointmemts, ref aAmount);
            AppendAppointmentProducts(CurrentSaleProducts, 2, productAppointmemts, ref aAmount);

            return productAppointmemts;
        }

        /// <summary>
        /// 追加预约商品
        /// </summary>
        private void AppendAppointmentProducts(IEnumerable<AppointmentProductViewModel> products, int productType, List<AppointmentProduct> productAppointmemts, ref decimal aAmount)
        {
            // A null collection adds nothing. A row must be selected and have a non-zero quantity
            // to be included.
            if (products != null)
            {
                foreach (var item in products)
                {
                    if (item.IsSelect && item.Quantity != 0)
                    {
                        AppointmentProduct productAppointmemt = new AppointmentProduct(item.Product.uId, 1);
                        // The price times quantity is worked out before ?? applies, so a null
                        // result adds 0. A price of 25 with a quantity of 3 adds 75.
                        aAmount += item.Product.sellPrice * item.Quantity ?? 0;
                        productAppointmemt.ProductName = item.Product.name ?? "";
                        productAppointmemt.productType = productType;
                        productAppointmemt.quantity = item.Quantity ?? 0;
                        productAppointmemt.sellPrice = item.Product.sellPrice;
                        // Only sale rows carry appointAmount, and it is set to the unit sell price
                        // rather than the line total.
                        if (productType == 2)
                        {
                            productAppointmemt.appointAmount = item.Product.sellPrice;
                        }
                        productAppointmemts.Add(productAppointmemt);
                    }
                }
            }
        }

        /// <summary>
        /// 验证数据
        /// </summary>
        /// <returns></returns>
        private bool isValidate()
        {
            // Phone and name come from the member when one is loaded (UId not 0), otherwise from
            // the shown values.
            var customerTel2 = (currentCustomer?.UId ?? 0) != 0 ? this.customerNumber : this.showCustomerNumber;
            var customerName2 = (currentCustomer?.UId ?? 0) != 0 ? this.customerName : this.showCustomerName;

            // If either privacy setting is on, the phone format check below is skipped.
            bool isSecret = ObjectsContainer.GetObject<IUserConfigRepository>().EqualsValue(UserConfigKeys.隐私信息加密开关, "1") || ObjectsContainer.GetObject<IUserOptionRepository>().Get()?.showcustomersecretinfoatterminal == 0;

            // The checks run in this order, and the first failure shows its message: at least one
            // selected project row with a positive quantity; a phone, well formed unless private;
            // a name; an end after the start; then the fosterage room, pet and room-conflict
            // checks.
            if (CurrentProducts == null || !CurrentProducts.Any(o => o.IsSelect && o.Quantity > 0))
            {
                ViewController.Current.ShowMessage("未选择商品,请添加商品！".Localize());
                return false;
            }

            if (string.IsNullOrEmpty(customerTel2))
            {
                ViewController.Current.ShowMessage("请填写顾客电话".Localize());
                return false;
            }
            if (!isSecret && !PosTouch.StringHelper.IsTel(customerTel2.Trim()))
            {
                ViewController.Current.ShowMessage("请填写正确的顾客电话".Localize());
                return false;
            }

            if (string.IsNullOrEmpty(customerName2))
            {
                ViewController.Current.ShowMessage("请填写顾客姓名".Localize());
                return false;
            }

            // Checked only when both times are set; an end equal to the start is also rejected.
            if (AppointmentEndTime != null && AppointmentTime != null && AppointmentEndTime <= AppointmentTime)
            {
                ViewController.Current.ShowMessage("预约的开始时间大于结束时间,请重新选择！".Localize());
                return false;
            }
            if (IsPetFosterageAppointment && PetFosterageTableUid <= 0)
            {
                ViewController.Current.ShowMessage("请选择寄养房间".Localize());
                return false;
            }
            // A pet counts as chosen when either PetUid or a typed name is present.
            if (IsPetFosterageAppointment && PetUid == null && string.IsNullOrEmpty(PetFosteragePetName))
            {
                ViewController.Current.ShowMessage("请选择寄养宠物".Localize());
                return false;
            }
            if (IsPetFosterageAppointment && HasPetFosterageRoomConflict())
            {
                ViewController.Current.ShowMessage("该寄养房间在所选时间段已有预约，请重新选择！".Localize());
                return false;
            }
            return true;
        }

        /// <summary>
        /// 判断所选寄养房间在当前预约时间内是否已有其他预约
        /// </summary>
        private bool HasPetFosterageRoomConflict()
        {
            // No list, no room, or a missing start or end time counts as no conflict.
            if (CurrentAppointmentModels == null || PetFosterageTableUid <= 0 || !AppointmentTime.HasValue || !AppointmentEndTime.HasValue)
            {
                return false;
            }
            var beginTime = AppointmentTime.Value;
            // The new stay's end is moved back by the same millisecond used when saving, so it
            // compares like the stored ends. Two stays clash when the other starts before that end
            // and ends at or after the new start.
            var endTime = AppointmentEndTime.Value.AddMilliseconds(-1);
            // Example: a new stay from 10:00 to 12:00 uses an end of 11:59:59.999. Another record
            // for the room starting at 12:00 does not clash, and neither does one stored to end at
            // 09:59:59.999. Records with the same uid are skipped; a missing start counts as
            // DateTime.MinValue and a missing end as DateTime.MaxValue.
            return CurrentAppointmentModels.Any(o =>
                o != null
                && o.uid != CurrentAppointment?.uid
                && o.markNumber == PetFosterageTableUid.ToString()
                && (o.beginDateTime ?? DateTime.MinValue) < endTime
                && (o.endDateTime ?? DateTime.MaxValue) >= beginTime);
        }

        /// <summary>
        /// 获取打印预约单模板
        /// </summary>
        private string getPointTemplate()
        {
            // Builds one placeholder per line. The pet line is added only for 宠物服务 and the deposit
            // line only when HasPrepayAount is true, matching the replacements made in AddCommand.
            StringBuilder strTemp = new StringBuilder();
            strTemp.AppendLine("      预约".Localize());
            strTemp.AppendLine("门店：#{门店}".Localize());
            strTemp.AppendLine("收银员：#{收银员}".Localize());
            strTemp.AppendLine("预约项目：#{预约项目}".Localize());
            strTemp.AppendLine("预约时间：#{预约时间}".Localize());
            strTemp.AppendLine("客户姓名：#{客户姓名}".Localize());
            if (PosClientContext.IndustryVersion == IndustryVersion.宠物服务)
            {
                strTemp.AppendLine("宠物信息：#{宠物信息}".Localize());
            }
            if (HasPrepayAount)
            {
                strTemp.AppendLine("预定金：#{预定金}".Localize());
            }
            strTemp.AppendLine("联系电话：#{联系电话}".Localize());
            strTemp.AppendLine("操作时间：#{操作时间}".Localize());
            strTemp.AppendLine("备注：#{备注}".Localize());
            return strTemp.ToString();
        }

        /// <summary>
        /// 预约转购物车
        /// </summary>
        public IViewCommand AppointmentToTicketCommand
        {
            get
            {
                return new ActionCommand(obj =>
                {
                    string msg = "";
                    // Converts the loaded appointment for checkout and shows any failure message.
                    // When a navigation window exists, it closes with DialogResult false and the
                    // appointment window closes too, whether or not the conversion succeeded.
                    if (!AppointmentToTicket(CurrentAppointment, out msg))
                    {
                        ViewController.Current.ShowMessage(msg);
                    }
                    // 关闭相关页面
                    if (navigationWindowService != null)
                    {
                        navigationWindowService.CurrentWindow.DialogResult = false;
                        navigationWindowService.CloseWindow();
                        ViewController.Current.AppointmentWindowService.CloseWindow();
                    }
                });
            }
        }

        /// <summary>
        /// 预约转挂单
        /// </summary>
        public IViewCommand AppointmentToHangOrderCommand
        {
            get
            {
                return new ActionCommand(obj =>
                {
                    string msg = "";
                    // Converts first and shows any failure. It then opens the hang-order screen
                    // with mode 1 for the appointment uid (0 if missing) and closes this window
                    // with DialogResult true.
                    if (!AppointmentToTicket(CurrentAppointment, out msg))
                    {
                        ViewController.Current.ShowMessage(msg);
                    }

                    ViewController.Current.GotoHangOrder(CurrentAppointment?.uid ?? 0, 1);
                    // 关闭相关页面
                    if (navigationWindowService != null)
                    {
                        navigationWindowService.CurrentWindow.DialogResult = true;
                        navigationWindowService.CloseWindow();
                    }
                });
            }
        }

        /// <summary>
        /// 兑换
        /// </summary>
        public IViewCommand TakeOrderCommand
        {
            get
            {
                return new ActionCommand(obj =>
                {
                    // Opens the hang-order screen with mode 2 without converting. It then closes
                    // this window with false and, if present, the appointment window with true.
                    ViewController.Current.GotoHangOrder(CurrentAppointment?.uid ?? 0, 2);

                    // 关闭相关页面
                    if (navigationWindowService != null)
                    {
                        navigationWindowService.CurrentWindow.DialogResult = false;
                        navigationWindowService.CloseWindow();
                    }
                    if (ViewController.Current.AppointmentWindowService != null)
                    {
                        ViewController.Current.AppointmentWindowService.CurrentWindow.DialogResult = true;
                        ViewController.Current.AppointmentWindowService.CloseWindow();
                    }
                });
            }
        }

        /// <summary>
        /// 删除预约单
        /// </summary>
        public IViewCommand DeleteAppointmentCommand
        {
            get
            {
                return new ActionCommand(obj =>
                {
                    // The delete is handled by whatever listens to PetFosterageModuleEvent, which
                    // gets the uid, the payments and the local order number. The window closes
                    // only when IsSuccessful comes back true.
                    if (CurrentAppointment == null)
                    {
                        return;
                    }

                    // 删除预约单
                    var eventArg = new PetFosterageModuleArgs()
                    {
                        AppointmentUid = CurrentAppointment.uid.Value,
                        TicketPayments = CurrentAppointment.payments,
                        Action = PetFosterageModuleAction.Delete,
                        LocalOrderNo = CurrentAppointment.localOrderNo
                    };

                    new PetFosterageModuleEvent().RaiseEvent(eventArg);

                    // 关闭相关页面
                    if (eventArg.IsSuccessful && navigationWindowService != null)
                    {
                        navigationWindowService.CurrentWindow.DialogResult = true;
                        navigationWindowService.CloseWindow();
                    }
                });
            }
        }

        /// <summary>
        /// 转为ticket
        /// </summary>
        /// <param name="appointment"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        private bool AppointmentToTicket(AppointmentModel appointment, out string msg)
        {
            bool flag = false;
            msg = "";
            try
            {
                // A new ticket uid links the status record to the cart request. Any exception
                // returns false with its message.
                long appointmentTicketUid = UIdGenerator.CreateNew();
                // A null bridge stops here with a message, before anything is changed.
                var shoppingcartBridge = ObjectsContainer.GetObject<IPetAppointmentShoppingcartBridge>(true);
                if (shoppingcartBridge == null)
                {
                    msg = "宠物预约购物车桥接服务未初始化！".Localize();
                    return flag;
                }
                // 当前购物车已有商品时，让店员选择是否把商品一起收银，避免误追加。
                if (!ConfirmMergeCurrentShoppingcartItems(shoppingcartBridge, out var mergeCurrentShoppingcartItems))
                {
                    return flag;
                }

                // An existing status record is updated and a missing one is added, both with
                // Status 1 and the new ticket uid. A record already turned into a hang order stops
                // here with a message, before its status is touched.
                AppointmentStatus appointmentStatus = AppointmentStatusService.GetByAppointmentUId(appointment.uid);
                if (appointmentStatus != null)
                {
                    if (ObjectsContainer.GetObject<IHangOrderRepository>(false).IsExistHangOrderByAppointmentUid(appointmentStatus.AppointmentUId))
                    {
                        msg = "该预约单据已到店挂单，请前往挂单界面编辑！".Localize();
                        return flag;
                    }
                    AppointmentStatusService.ModifyAppointmentStatus(new AppointmentStatus
                    {
                        Id = appointmentStatus.Id,
                        AppointmentUId = appointment.uid,
                        AppointmentTicketUId = appointmentTicketUid,
                        Status = 1
                    });
                }
                else
                {
                    AppointmentStatusService.AddAppointmentStatus(new AppointmentStatus
                    {
                        AppointmentUId = appointment.uid,
                        AppointmentTicketUId = appointmentTicketUid,
                        Status = 1
                    });
                }

                // The cart receives just this appointment in Checkout mode, stamped with the
                // current time and the merge choice. The status record above is already written by
                // this point.
                var shoppingcartRequest = new PetAppointmentShoppingcartRequest
                {
                    Appointments = new List<AppointmentModel> { appointment },
                    AppointmentTicketUId = appointmentTicketUid,
                    Mode = PetAppointmentShoppingcartMode.Checkout,
                    SettlementTime = DateTime.Now,
                    MergeCurrentShoppingcartItems = mergeCurrentShoppingcartItems
                };

                if (!shoppingcartBridge.Apply(shoppingcartRequest, out msg))
                {
                    return flag;
                }

                // After the cart accepts the request, the appointment is updated locally if it
                // exists and added otherwise.
                if (AppointmentService.IsExist(appointment?.uid ?? 0))
                {
                    AppointmentService.ModifyAppointment(appointment);
                }
                else
                {
                    AppointmentService.AddAppointment(appointment);
                }
                flag = true;
            }
            catch (Exception ex)
            {
                flag = false;
                msg = ex.Message;
            }
            return flag;
        }

        /// <summary>
        /// 当前购物车已有商品时确认是否一起结算
        /// </summary>
        private bool ConfirmMergeCurrentShoppingcartItems(IPetAppointmentShoppingcartBridge shoppingcartBridge, out bool mergeCurrentShoppingcartItems)
        {
            // 只有真正存在普通商品时才询问，空购物车保持原直接结账流程。
            mergeCurrentShoppingcartItems = false;
            // Returns true with no merge when the bridge is null or the cart is empty. Otherwise
            // the answer is both the merge flag and the return value, so declining cancels the
            // whole conversion.
            if (shoppingcartBridge == null || !shoppingcartBridge.HasCurrentShoppingcartItems())
            {
                return true;
            }

            string message = "当前购物车已有商品，是否一起收银？".Localize();
            if (ViewController.Current != null)
            {
                mergeCurrentShoppingcartItems = ViewController.Current.ShowMessage(message, "取消".Localize(), "一起收银".Localize());
                return mergeCurrentShoppingcartItems;
            }

            // Without a ViewController, the question goes through a plain OK/Cancel box, where OK
            // means merge.
            mergeCurrentShoppingcartItems = PeltaLin.UIKit.Controls.MessageBox.OKCancelShow(
                null,
                message,
                "提示".Localize(),
                "一起收银".Localize(),
                "取消".Localize()) == PeltaLin.UIKit.Controls.MessageBoxResult.OK;
            return mergeCurrentShoppingcartItems;
        }


        /// <summary>
        /// Builds a V_Ticket from an appointment: the deposit, remarks, reservation times and
        /// pickup details, one item for each stored product found in the repository, and the
        /// reserved guider attached to every item.
        /// </summary>
        private V_Ticket ConvertAppointmentToVTicket(AppointmentModel appointment)
        {
            string company = string.Empty;
            // The pickup store's company name is looked up among brother users only when
            // pickupStoreId is set; no match gives an empty name.
            if (appointment.pickupStoreId != null)
            {
                company = (from o in ObjectsContainer.GetObject<PeltaLin.Domain.Services.IBrotherUserServices>().QueryAllBrotherUsers()?.ToList()
                           where o.UserId == appointment.pickupStoreId
                           select o).FirstOrDefault()?.Company ?? string.Empty;
            }
            V_Ticket vTicket = new V_Ticket()
            {
                Deposit = appointment.prepayAount,
                Remark = appointment.remarks,
                AppointmentUid = appointment.uid ?? 0,
                pickerName = appointment.pickerName,
                pickerTel = appointment.pickerTel,
                pickupStoreName = company,
                ReservationBeginTime = appointment.beginDateTime,
                ReservationEndTime = appointment.endDateTime,
                ReservationDeliveryType = appointment.pickupType
            };
            var products = ObjectsContainer.GetObject<IProductRepository>().GetPoductList()?.ToList();
            if (appointment.products != null && appointment.products.Any())
            {
                vTicket.Items = new List<V_TicketItem>();
                foreach (var item in appointment.products)
                {
                    // Stored items whose product is missing are skipped. Stored attributes are
                    // copied into ProductAttribute objects, and the item is built through
                    // ViewController.SetItem with its combo group and batch uids.
                    var product = products.FirstOrDefault(t => t.uId == item.productUid);
                    if (product == null) continue;
                    List<ProductAttribute> productAttributes = new List<ProductAttribute>();
                    if (item.attributes?.Count > 0)
                    {
                        productAttributes = item.attributes.Select(t => new ProductAttribute()
                        {
                            attributeGroup = t.attributeGroup,
                            attributeName = t.attributeName,
                            attributeValue = t.attributeValue,
                            discountPrice = t.discountPrice,
                            enjoyDiscount = t.enjoyDiscount,
                            packageUid = t.packageUid,
                            uid = t.productAttributeUid
                        }).ToList();
                    }

                    product.CustomerPassProductUid = item.customerPassProductUid;
                    var ticketTtem = ViewController.Current.SetItem(product, item.quantity, productAttributes, item.promotionComboGroupUid, item.groupBatchUid);
                    ticketTtem.GroupUId = item.promotionComboGroupUid;
                    ticketTtem.GroupBatchUId = item.groupBatchUid;
                    vTicket.Items.Add(ticketTtem);
                }
            }

            #region 识别导购
            if (appointment.beReservedorUid > 0)
            {
                // Every item gets the guider as main guider. The commission rule source is the
                // technician rule when the product has noStock 1 and the industry is in this list;
                // otherwise it is the guider rule.
                var useTechnician = new IndustryVersion[] { IndustryVersion.美发, IndustryVersion.宠物服务, IndustryVersion.汽车服务, IndustryVersion.餐饮, IndustryVersion.美容 };
                var guider = PosTouch.GuiderManager.GetGuiderByUId(appointment.beReservedorUid.Value);
                if (guider != null && guider.UId > 0 && vTicket.Items != null && vTicket.Items.Count > 0)
                {
                    foreach (var item in vTicket.Items)
                    {
                        List<NewSchemeCommission> newSchemeCommissions = new List<NewSchemeCommission>();
                        //item:设置导购提成规则来源类型;美发、餐饮给了一个无货物的成本价项目;
                        newSchemeCommissions.Add(new NewSchemeCommission() { CommissionRuleSourceType = item.BelongProduct.noStock == 1 && useTechnician.Contains(PosClientContext.IndustryVersion) ? CommissionRuleSourceType.技师提成规则 : CommissionRuleSourceType.导购提成规则 });
                        item.GuiderList = new List<SaleGuider>();
                        item.GuiderList.Add(new SaleGuider() { GuiderJobNumber = guider.JobNumber, GuiderName = guider.Name, GuiderType = SaleGuiderType.主导购, GuiderUid = guider.UId, NewSchemeCommissions = newSchemeCommissions });
                    }
                }
            }

            // The global current ticket and ticket item are reset to fresh objects before the
            // built ticket is returned.
            GlobalProperty.CURRENTTICKET = new V_Ticket();
            GlobalProperty.CURRENTTICKETITEM = new V_TicketItem();
            return vTicket;
            #endregion
        }
        #endregion

        /// <summary>
        /// Filled by ChangeCustomer when the member picker calls back. SelectCustomer resets it
        /// before each search and reads it afterwards.
        /// </summary>
        public Customer Customer => customer;    // 绑定会员
        Customer customer;

        /// <summary>
        /// 只会员搜索
        /// </summary>
        /// <param name="customer"></param>
        /// <param name="msg"></param>
        public bool ChangeCustomer(Customer customer, out string msg)
        {
            msg = string.Empty;

            // For 美发, a non-null member whose UId is not 0 has its attached info fetched under a
            // wait lock, then refreshed, and its pass products reloaded. A failed query only skips
            // those updates.
            if (PosClientContext.IndustryVersion == IndustryVersion.美发)
            {
                WaitingWorkerThread.LockForWPF("正在查询会员信息，请稍等。。。".Localize(), () =>
                {
                    if (customer == null || customer.UId == 0)
                    {
                        return false;
                    }

                    CustomerAttachedInfo result = null;
                    string message = "";
                    // 优惠券始终展示（领取优惠券）
                    var cashCouponRepository = ObjectsContainer.GetObject<ICashCouponRepository>();
                    QueryAttachedInfoRequestModel requestModel = new QueryAttachedInfoRequestModel(customer.UId, false, true, false, false, false, false, false, false, null, null, false, false, false, false);
                    ICustomerServices customerServices = ObjectsContainer.GetObject<ICustomerServices>();
                    if (customerServices.QueryAttachedInfo(requestModel, out result, out message))
                    {
                        customer.AttachedInfoResult = result;
                        customerServices.RefreshAttachedInfo(customer);
                        CustomerPassProductManager.ReloadCustomerPassProduct(customer.UId, result?.customerPassProducts);
                    }
                    return true;
                });
            }

            // The member is stored and true is returned in every case, including when the member
            // is null.
            this.customer = customer;
            return true;
        }

        /// <summary>
        /// 切换前事件处理
        /// </summary>
        /// <param name="currentCustomer">当前选择的会员信息</param>
        /// <param name="newCustomer">需要切换到的会员信息</param>
        /// <returns>是否能切换</returns>
        public bool OnCustomerChanging(Customer currentCustomer, Customer newCustomer)
        {
            // Switching members is never refused, and OnCustomerChanged does nothing.
            return true;
        }

        /// <summary>
        /// 切换完成后事件处理
        /// </summary>
        /// <param name="previousCustomer">上一个会员</param>
        /// <param name="currentCustomer">当前选择的会员信息</param>
        public void OnCustomerChanged(Customer previousCustomer, Customer currentCustomer)
        {
        }
    }
}
