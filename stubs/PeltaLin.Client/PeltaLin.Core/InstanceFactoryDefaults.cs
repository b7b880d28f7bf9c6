// Stand-in for the POS client (PosTouch): what the client registers in its instance factory at start-up — here
// the in-memory repositories and services of the stand-in (what is mapped already stays).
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
            factory.MapDelegateIfNotExit<IAppointmentServices>(() => new AppointmentServices());
            factory.MapDelegateIfNotExit<IPetAppointmentShoppingcartBridge>(() => new PetAppointmentShoppingcartBridge());
            factory.MapDelegateIfNotExit<IThirdPartyCouponServices>(() => new ThirdPartyCouponServices());
            factory.MapDelegateIfNotExit<IThirdCouponServices>(() => new ThirdCouponServices());
            factory.MapDelegateIfNotExit<IProductRepository>(() => new ProductRepository());
            factory.MapDelegateIfNotExit<IUserOptionRepository>(() => new UserOptionRepository());
            factory.MapDelegateIfNotExit<IHangOrderRepository>(() => new HangOrderRepository());
            factory.MapDelegateIfNotExit<IGuiderRepository>(() => new GuiderRepository());
            factory.MapDelegateIfNotExit<IAppointmentPlanRepository>(() => new AppointmentPlanRepository());
            factory.MapDelegateIfNotExit<IPaymentRepository>(() => new PaymentRepository());
            factory.MapDelegateIfNotExit<IRestaurantAreaRepsoitory>(() => new RestaurantAreaRepsoitory());
            factory.MapDelegateIfNotExit<IRestaurantTableRepository>(() => new RestaurantTableRepository());
            factory.MapDelegateIfNotExit<IPetRepository>(() => new PetRepository());
            factory.MapDelegateIfNotExit<IMessageController>(() => new MessageController());
        }
    }
}
