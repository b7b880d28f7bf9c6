// Stand-in for the POS client (PosTouch): how the cashier gets the payment context for an appointment's deposit.
// The module that owns appointments maps one in the instance factory.
namespace PeltaLin.Domain.Objects
{
    public delegate PaymentCaculateContext AppointmentDepositContextFactory(AppointmentModel appointment, Customer customer);
}
