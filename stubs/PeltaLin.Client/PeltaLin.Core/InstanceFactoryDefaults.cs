// Stand-in for the POS client (PosTouch): what the client registers in its instance factory at start-up — here
// the in-memory repositories and services of the stand-in.
using PeltaLin.Domain.Repositories;
using PeltaLin.Domain.Repositories.Implementations;
using PeltaLin.Domain.Services;
using PeltaLin.Domain.Services.Implementations;

namespace PeltaLin.Core
{
    internal static class InstanceFactoryDefaults
    {
        public static void Map(InstanceFactory factory)
        {
            factory.MapDelegate<IAppointmentServices>(() => new AppointmentServices());
            factory.MapDelegate<ICustomerServices>(() => new CustomerServices());
            factory.MapDelegate<IPetAppointmentShoppingcartBridge>(() => new PetAppointmentShoppingcartBridge());
            factory.MapDelegate<IThirdPartyCouponServices>(() => new ThirdPartyCouponServices());
            factory.MapDelegate<IThirdCouponServices>(() => new ThirdCouponServices());
            factory.MapDelegate<IProductRepository>(() => new ProductRepository());
            factory.MapDelegate<ISystemSettingRepository>(() => new SystemSettingRepository());
            factory.MapDelegate<IUserConfigRepository>(() => new UserConfigRepository());
            factory.MapDelegate<IUserOptionRepository>(() => new UserOptionRepository());
            factory.MapDelegate<IHangOrderRepository>(() => new HangOrderRepository());
            factory.MapDelegate<IGuiderRepository>(() => new GuiderRepository());
            factory.MapDelegate<IAppointmentPlanRepository>(() => new AppointmentPlanRepository());
            factory.MapDelegate<IPaymentRepository>(() => new PaymentRepository());
            factory.MapDelegate<IRestaurantAreaRepsoitory>(() => new RestaurantAreaRepsoitory());
            factory.MapDelegate<IRestaurantTableRepository>(() => new RestaurantTableRepository());
            factory.MapDelegate<IPetRepository>(() => new PetRepository());
        }
    }
}
