// Stand-in for the POS client (PosTouch): appointment plans and the products each allows.
using System.Collections.Generic;

namespace PeltaLin.Domain.Repositories
{
    public interface IAppointmentPlanRepository
    {
        IEnumerable<long> GetAppointmentPlanProduct(long appointmentPlanUid);
    }
}
