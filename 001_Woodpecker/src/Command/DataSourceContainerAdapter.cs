using PeltaLin.Domain.Objects;
using PeltaLin.Domain.Repositories;
using PeltaLin.Domain.Repositories.Implementations;
using PeltaLin.Infrastructure;
using PeltaLin.Persistence;
using PeltaLin.POSExternalDeviceServiceFramework.Printer.Kds;

namespace Woodpecker.Command
{
    /// <summary>
    /// Registers the repository classes the command handlers resolve, and hands them out by
    /// interface. Construction stores the install path and then runs the whole mapping list.
    /// </summary>
    public class DataSourceContainerAdapter : DataSourceContainer
    {

        private string _installPath = "";
        private string _deviceId = "";
        private object containerObjectLock = new object();
        /// <summary>
        /// Both arguments are stored as given; empty or null values are not checked here.
        /// </summary>
        public DataSourceContainerAdapter(string installPath, string deviceId)
        {
            _installPath = installPath;
            _deviceId = deviceId;
            // The value is static, so the adapter constructed last decides it for every instance
            // and every reader. It is set before the mappings run.
            currentInstallPath = _installPath;
            // The mappings are registered on every construction. InitPeltalinObjectsContainer is
            // also public, so it can run again on the same adapter.
            InitPeltalinObjectsContainer();
        }

        /// <summary>
        /// Handlers ask for IOwnerRepository, ICashierRepository and IPaymentRepository, so the Map
        /// lines for those interfaces must stay.
        /// </summary>
        public override T GetContainerObject<T>()
        {
            // The false argument is the same for every T, and callers cannot change it.
            return ObjectsContainer.GetObject<T>(false);
        }

        /// <summary>
        /// Virtual, so a subclass can report an id other than the one passed to the constructor.
        /// </summary>
        public virtual string GetDeviceId()
        {
            return _deviceId;
        }
        /// <summary>
        /// Public and static, so it is shared by all adapters and writable from anywhere. Each
        /// constructor overwrites it.
        /// </summary>
        public static string currentInstallPath = "";
        #region 初始化容器对象
        /// <summary>
        /// Each line pairs an interface with the class handed out for it, always with a null
        /// argument. A repository that a new handler needs gets its own line here.
        /// </summary>
        public void InitPeltalinObjectsContainer()
        {
            ObjectsContainer.Map<IProductAttributeRepository, ProductAttributeRepository>(null);
            ObjectsContainer.Map<IProductImageRepository, ProductImageRepository>(null);
            ObjectsContainer.Map<IProductReminderRepository, ProductReminderRepository>(null);
            ObjectsContainer.Map<IProductRepository, ProductRepository>(null);
            ObjectsContainer.Map<IProductUnitRepository, ProductUnitRepository>(null);
            ObjectsContainer.Map<IProductPriceScheduleRepository, ProductPriceScheduleRepository>(null);
            ObjectsContainer.Map<IProductCategoryDisRepository, ProductCategoryDisRepository>(null);
            ObjectsContainer.Map<IApiConfigRepository, ApiConfigRepository>(null);
            ObjectsContainer.Map<IAreaDomainRepository, AreaDomainRepository>(null);
            ObjectsContainer.Map<ICouponRepository, CouponRepository>(null);
            ObjectsContainer.Map<ICustomerPassProductRepository, CustomerPassProductRepository>(null);
            ObjectsContainer.Map<ICustomerTagRepository, CustomerTagRepository>(null);
            ObjectsContainer.Map<IGuiderRepository, GuiderRepository>(null);
            ObjectsContainer.Map<IHangOrderRepository, HangOrderRepository>(null);
            ObjectsContainer.Map<ILabelPrintingTemplateRepository, LabelPrintingTemplateRepository>(null);
            ObjectsContainer.Map<ILocalDeviceRepository, LocalDeviceRepository>(null);
            ObjectsContainer.Map<IOwnerRepository, OwnerRepository>(null);
            ObjectsContainer.Map<IPaymentRepository, PaymentRepository>(null);
            ObjectsContainer.Map<IPrepaidCardRepository, PrepaidCardRepository>(null);
            ObjectsContainer.Map<IProductOrderRepository, ProductOrderRepository>(null);
            ObjectsContainer.Map<ISelfServiceSettingRepository, SelfServiceSettingRepository>(null);
            ObjectsContainer.Map<IServiceProjectTypeRepository, ServiceProjectTypeRepository>(null);
            ObjectsContainer.Map<IShoppingCardRepository, ShoppingCardRepository>(null);
            ObjectsContainer.Map<IShoppingCardRuleRepository, ShoppingCardRuleRepository>(null);
            ObjectsContainer.Map<ISyncImageRepository, SyncImageRepository>(null);
            ObjectsContainer.Map<ISyncRepository, SyncRepository>(null);
            ObjectsContainer.Map<ISystemSettingRepository, SystemSettingRepository>(null);
            ObjectsContainer.Map<IUserConfigRepository, UserConfigRepository>(null);
            ObjectsContainer.Map<IUserPrinterRepository, UserPrinterRepository>(null);
            ObjectsContainer.Map<IWxCardConfigRepository, WxCardConfigRepository>(null);
            ObjectsContainer.Map<IActivatePrepaidCardRepository, ActivatePrepaidCardRepository>(null);
            ObjectsContainer.Map<IActivatePrepaidCardListRepository, ActivatePrepaidCardListRepository>(null);
            ObjectsContainer.Map<ICustomerPassProductSaleRepository, CustomerPassProductSaleRepository>(null);
            ObjectsContainer.Map<IHotKeyRepository, HotKeyRepository>(null);
            ObjectsContainer.Map<IPassProductRepository, PassProductRepository>(null);
            ObjectsContainer.Map<IPassProductItemRepository, PassProductItemRepository>(null); ;
            ObjectsContainer.Map<IMenuItemsRepository, MenuItemsRepository>(null);
            ObjectsContainer.Map<IUserLabelPrinterRepository, UserLabelPrinterRepository>(null);
            ObjectsContainer.Map<ICateRepository, CateRepository>(null);
            ObjectsContainer.Map<ISocketOrderPayinfosRepository, SocketOrderPayinfosRepository>(null);
            ObjectsContainer.Map<IProductCategoriesRepository, ProductCategoriesRepository>(null);
            ObjectsContainer.Map<IBarcodeScaleDeviceRepository, BarcodeScaleDeviceRepository>(null);
            ObjectsContainer.Map<ISupplierRepository, SupplierRepository>(null);
            ObjectsContainer.Map<ICategoryRepository, CategoryRepository>(null);
            ObjectsContainer.Map<IUsingTableRepository, UsingTableRepository>(null);
            ObjectsContainer.Map<IProductColorSizeRepository, ProductColorSizeRepository>(null);
            ObjectsContainer.Map<IRestaurantTableRepository, RestaurantTableRepository>(null);
            ObjectsContainer.Map<ITicketPaymentRepository, TicketPaymentRepository>(null);
            ObjectsContainer.Map<ITicketRepository, TicketRepository>(null);
            ObjectsContainer.Map<IDataBaseForTestRepository, DataBaseForTestRepository>(null);
            ObjectsContainer.Map<ICashierAuthRepository, CashierAuthRepository>(null);
            ObjectsContainer.Map<ICashCouponRepository, CashCouponRepository>(null);
            ObjectsContainer.Map<IProductRapiCashierRepository, ProductRapiCashierRepository>(null);
            ObjectsContainer.Map<IGiftPackageRepository, GiftPackageRepository>(null);
            ObjectsContainer.Map<IProductPriceRepository, ProductPriceRepository>(null);
            ObjectsContainer.Map<IUserOperationReasonRepository, UserOperationReasonRepository>(null);
            ObjectsContainer.Map<IGiftPackageSaleRepository, GiftPackageSaleRepository>(null);
            ObjectsContainer.Map<IKdsLogRepository, KdsLogRepository>(null);
            // The full namespace fixes which KdsHistoryRepository is mapped, whatever else the
            // using directives bring in under the same short name.
            ObjectsContainer.Map<IKdsHistoryRepository, PeltaLin.Domain.Repositories.Implementations.KdsHistoryRepository>(null);
            ObjectsContainer.Map<IAIProductRepository, AIProductRepository>(null);
            ObjectsContainer.Map<ICashierRepository, CashierRepository>(null);
            ObjectsContainer.Map<ICashierResultRepository, CashierResultRepository>(null);
            ObjectsContainer.Map<IVersionOptionRepository, VersionOptionRepository>(null);
            ObjectsContainer.Map<IProductBatchRepository, ProductBatchRepository>(null);
            ObjectsContainer.Map<IRechargeRepository, RechargeRepository>(null);
            ObjectsContainer.Map<IProductRequestTemplateRepository, ProductRequestTemplateRepository>(null);
            ObjectsContainer.Map<IAppLogRepository, AppLogRepository>(null);
            ObjectsContainer.Map<ISocketOrderItemGuiderRepository, SocketOrderItemGuiderRepository>(null);
            ObjectsContainer.Map<IProductAttributePackageRepository, ProductAttributePackageRepository>(null);
            ObjectsContainer.Map<IRetailVersionGridColumnRepository, RetailVersionGridColumnRepository>(null);
            ObjectsContainer.Map<IProducerRepository, ProducerRepository>(null);
            ObjectsContainer.Map<IPromotionRuleRepository, PromotionRuleRepository>(null);
            ObjectsContainer.Map<IUserOptionRepository, UserOptionRepository>(null);
            ObjectsContainer.Map<IReportRepository, ReportRepository>(null);
            ObjectsContainer.Map<ICutsomerRepository, CutsomerRepository>(null);
            ObjectsContainer.Map<IPrintHistoryRepository, PrintHistoryRepository>(null);
            ObjectsContainer.Map<IProductTagMappingRepository, ProductTagMappingRepository>(null);
            ObjectsContainer.Map<IMessageNoticeSettingRepository, MessageNoticeSettingRepository>(null);
            ObjectsContainer.Map<IIncomeExpensesRepository, IncomeExpensesRepository>(null);
            ObjectsContainer.Map<IPromotionComboRepository, PromotionComboRepository>(null);
            ObjectsContainer.Map<IOrderOperateHistoryRepository, OrderOperateHistoryRepository>(null);
            ObjectsContainer.Map<INotifyFlagRepository, NotifyFlagRepository>(null);
            ObjectsContainer.Map<INotifyRecordsRepository, NotifyRecordsRepository>(null);
            ObjectsContainer.Map<IAppointmentPaymentRepository, AppointmentPaymentRepository>(null);
            ObjectsContainer.Map<IProductRequestTemplateRepository, ProductRequestTemplateRepository>(null);
            ObjectsContainer.Map<ICustomerPointExchangeAmountRepository, CustomerPointExchangeAmountRepository>(null);
            ObjectsContainer.Map<IStoreInfoRepository, StoreInfoRepository>(null);
            ObjectsContainer.Map<IAIProductImageRepository, AIProductImageRepository>(null);
            ObjectsContainer.Map<ITableStatusRepository, TableStatusRepository>(null);
            ObjectsContainer.Map<IRestaurantAreaRepsoitory, RestaurantAreaRepsoitory>(null);
            ObjectsContainer.Map<IProductArrivalRepository, ProductArrivalRepository>(null);
            ObjectsContainer.Map<ITicketExtRepository, TicketExtRepository>(null);
            ObjectsContainer.Map<ICustomerPayUpgradeCategory, CustomerPayUpgradeCategory>(null);
            ObjectsContainer.Map<IPendingOrderRepository, PendingOrderRepository>(null);
            ObjectsContainer.Map<IProductAttributeForClothingRepository, ProductAttributeForClothingRepository>(null);
            ObjectsContainer.Map<ITicketItemRepository, TicketItemRepository>(null);
            ObjectsContainer.Map<INotificationStatusRepository, NotificationStatusRepository>(null);
            ObjectsContainer.Map<IBarcodeRuleRepository, BarcodeRuleRepository>(null);
            ObjectsContainer.Map<IAppointmentTableStatusRepository, AppointmentTableStatusRepository>(null);

            // Both sides are written in full, so this line does not depend on the using directives
            // at the top of the file.
            ObjectsContainer.Map<PeltaLin.Domain.Repositories.IAttributeCustomRepository, PeltaLin.Domain.Repositories.Implementations.AttributeCustomRepository>(null);
        }
        #endregion
    }
}
