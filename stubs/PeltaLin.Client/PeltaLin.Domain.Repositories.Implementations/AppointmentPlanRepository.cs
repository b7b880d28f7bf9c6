// Stand-in for the POS client (PosTouch): the appointment plans' products, in memory.
using System.Collections.Generic;
using System.Linq;
using PeltaLin.Domain.Objects;

namespace PeltaLin.Domain.Repositories.Implementations
{
    public class AppointmentPlanRepository : IAppointmentPlanRepository
    {
        public static Dictionary<long, List<long>> PlanProducts { get; } = new Dictionary<long, List<long>>();

        public IEnumerable<long> GetAppointmentPlanProduct(long appointmentPlanUid)
        {
            return PlanProducts.TryGetValue(appointmentPlanUid, out var products) ? products : new List<long>();
        }
    }
}
