// Stand-in for the POS client (PosTouch): the held (hung) orders kept on the till.
namespace PeltaLin.Domain.Repositories
{
    public interface IHangOrderRepository
    {
        string GetHangOrderTableNameByAppointmentUid(long appointmentUid);

        bool IsExistHangOrderByAppointmentUid(long? appointmentUid);
    }
}
