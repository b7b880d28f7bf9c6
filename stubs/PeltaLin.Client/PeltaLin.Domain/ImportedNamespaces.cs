// Stand-in for the POS client (PosTouch): namespaces of the client that the parts import but take nothing from.
namespace PeltaLin.Domain.Appointment
{
    internal static class DomainAppointmentNamespace
    {
    }
}

namespace PeltaLin.Domain.DataBase
{
    internal static class DomainDataBaseNamespace
    {
    }
}

namespace PeltaLin.Domain.Product
{
    internal static class DomainProductNamespace
    {
    }
}
