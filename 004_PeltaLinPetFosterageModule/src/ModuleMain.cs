using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using PeltaLin.Core;
using PeltaLin.Domain.Events;
using PeltaLin.Domain.Objects;
using PeltaLin.Domain.Repositories;
using PeltaLin.Domain.Services;
using PeltaLin.Infrastructure;
using PeltaLin.Infrastructure.Data.Log;
using PeltaLin.PetFosterageModule.ViewModels;
using PeltaLin.PetFosterageModule.Views;
using PeltaLin.PluginManage;
using PeltaLin.UIKit.Controls;
using PosTouch;

namespace PeltaLin.PetFosterageModule
{
    /// <summary>
    /// 模块主类
    /// 通过反射创建的模块入口：宠物寄养（日历房态、实时房态、寄养单、退款作废、预定金收银）
    /// </summary>
    public class ModuleMain : IModule
    {
        private const int PetFosterageAreaType = 1;

        private readonly object subscriptionLock = new object();

        public bool Init()
        {
            //主程序加载完成后，注册预定金收银并订阅宠物寄养模块事件
            new ApplicationEvent().AddEventHandler(InitModuleConfig,
                                                   ThreadOption.UIThread,
                                                   false,
                                                   eventItem => eventItem.ApplicationState == ApplicationState.AppLoaded);
            return true;
        }

        public bool Reset()
        {
            return true;
        }

        /// <summary>
        /// 增加模块配置
        /// </summary>
        public void InitModuleConfig(ApplicationEventArgs applicationEvent)
        {
            // The client's cashier takes an appointment's deposit through this module's payment
            // context.
            InstanceFactory.Current.MapDelegate<AppointmentDepositContextFactory>(
                () => (appointment, customer) => new AppointmentDepositPaymentCaculateContext(appointment, customer));

            //订阅宠物寄养模块事件（只订阅一次，即使再次收到 AppLoaded）
            lock (subscriptionLock)
            {
                var moduleEvent = new PetFosterageModuleEvent();
                moduleEvent.RemoveEventHandler(NotifyPetFosterageModuleEvent);
                moduleEvent.AddEventHandler(NotifyPetFosterageModuleEvent, ThreadOption.UIThread, false);
            }
        }

        private void NotifyPetFosterageModuleEvent(PetFosterageModuleArgs args)
        {
            try
            {
                switch (args.Action)
                {
                    case PetFosterageModuleAction.Delete:
                        DeleteAppointment(args);
                        break;
                    case PetFosterageModuleAction.Open:
                        // Kept in a method of its own: only opening the boards needs WPF.
                        OpenBoards(args);
                        break;
                }
            }
            catch (Exception exc)
            {
                args.IsSuccessful = false;
                LoggerFactory.GetLogger().ErrorAsync(LocalizeExtensions.Localize("宠物寄养模块处理失败：") + exc);
            }
        }

        /// <summary>
        /// 作废预约单：撤销优惠券、三方退款、服务端作废、删除本地单据
        /// </summary>
        private static void DeleteAppointment(PetFosterageModuleArgs args)
        {
            string msg;
            args.IsSuccessful = new AppointmentRefundViewModel(args.AppointmentUid, args.TicketPayments, args.LocalOrderNo, null).DeleteAppointment(out msg);
            args.Message = msg;
            if (!args.IsSuccessful)
            {
                ViewController.Current.ShowMessage(string.IsNullOrEmpty(msg) ? LocalizeExtensions.Localize("预订单作废失败！") : msg);
            }
        }

        private static void OpenBoards(PetFosterageModuleArgs args)
        {
            PetFosterageBoardPage.ShowBoards(args.OwnerWindow as Window);
            args.IsSuccessful = true;
        }

        /// <summary>
        /// 打开寄养单：新增（空房）或查看/编辑（已有寄养），保存后刷新房态
        /// </summary>
        internal static void OpenAppointment(RestaurantTable table, AppointmentModel appointment, DateTime date, List<AppointmentModel> appointments, Window owner, Action requestRefresh)
        {
            var viewModel = CreateAppointmentViewModel(table, appointment, date, appointments);
            INavigationWindowService navigationWindowService;
            var result = NavigationWindowService.ShowDialogWindow(new AddAppointmentForGuiderPageV2(viewModel), owner, out navigationWindowService);
            if (result == true && requestRefresh != null)
            {
                requestRefresh();
            }
        }

        /// <summary>
        /// 寄养单页面模型：房间选项、所选房间、时间，已有寄养时还原其会员、宠物、项目和预定金
        /// </summary>
        internal static AddAppointmentViewModel CreateAppointmentViewModel(RestaurantTable table, AppointmentModel appointment, DateTime date, List<AppointmentModel> appointments)
        {
            // isAddPlan (IsSearch) opens a saved stay in view mode.
            var viewModel = new AddAppointmentViewModel(appointment, appointment != null);
            viewModel.IsPetFosterageAppointment = true;
            viewModel.CurrentAppointmentModels = appointments ?? new List<AppointmentModel>();
            viewModel.PetFosterageRoomOptions = new ObservableCollection<PetFosterageRoomOption>(GetRoomOptions());
            if (table != null)
            {
                viewModel.SetPetFosterageRoom(table.RestaurantAreaUId, table.UId, table.Name);
            }
            if (appointment == null)
            {
                // A new stay starts on the picked day: now (to the next quarter hour) when that
                // is today, else at noon; it ends at noon the day after.
                var begin = date.Date == DateTime.Now.Date
                    ? DateTime.Now.Date.AddMinutes(Math.Ceiling(DateTime.Now.TimeOfDay.TotalMinutes / 15) * 15)
                    : date.Date.AddHours(12);
                viewModel.AppointmentTime = begin;
                viewModel.AppointmentEndTime = begin.Date.AddDays(1).AddHours(12);
                return viewModel;
            }

            // A saved stay: its member (with pets) first, so the pet picked on it can be matched.
            viewModel.IsSearchCustomer = true;
            viewModel.AppointmentNo = appointment.appointmentNo;
            viewModel.AppointmentPlanUid = appointment.appointmentplanUid ?? 0;
            viewModel.CurrentCustomer = GetCustomer(appointment.customerUid);
            viewModel.CustomerNumber = appointment.customerTel;
            viewModel.CustomerName = appointment.customerName;
            viewModel.RestorePetFosterageAppointment();
            if (table == null)
            {
                var option = viewModel.PetFosterageRoomOptions.FirstOrDefault(o => o.TableUid.ToString() == appointment.markNumber);
                if (option != null)
                {
                    viewModel.SetPetFosterageRoom(option.AreaUid, option.TableUid, option.RoomName);
                }
            }
            return viewModel;
        }

        private static List<PetFosterageRoomOption> GetRoomOptions()
        {
            var areas = (InstanceFactory.Current.GetInstance<IRestaurantAreaRepsoitory>() ?? new PeltaLin.Domain.Repositories.Implementations.RestaurantAreaRepsoitory())
                .GetRangesBySortNo(PetFosterageAreaType).ToList();
            if (!areas.Any())
            {
                return new List<PetFosterageRoomOption>();
            }
            var tables = (InstanceFactory.Current.GetInstance<IRestaurantTableRepository>() ?? new PeltaLin.Domain.Repositories.Implementations.RestaurantTableRepository())
                .GetRangesByAreaSort(PetFosterageAreaType, areas.Select(o => o.UId).ToArray());
            return tables.Select(o => new PetFosterageRoomOption(o.RestaurantAreaUId, areas.FirstOrDefault(a => a.UId == o.RestaurantAreaUId)?.Name, o.UId, o.Name)).ToList();
        }

        /// <summary>
        /// 会员及其宠物；散客为空会员
        /// </summary>
        private static Customer GetCustomer(long? customerUid)
        {
            if (!customerUid.HasValue || customerUid.Value <= 0)
            {
                return new Customer();
            }
            var customerServices = ObjectsContainer.GetObject<ICustomerServices>(true);
            var customer = customerServices?.QueryCustomerByUid(customerUid.Value, 1)?.data;
            if (customer == null || customer.UId == 0)
            {
                return new Customer();
            }
            CustomerAttachedInfo attachedInfo;
            string message;
            var requestModel = new QueryAttachedInfoRequestModel(customer.UId, false, false, false, false, true, false, false, false, null, null, false, false, false, false);
            if (customerServices.QueryAttachedInfo(requestModel, out attachedInfo, out message))
            {
                customer.AttachedInfoResult = attachedInfo;
            }
            return customer;
        }
    }
}
