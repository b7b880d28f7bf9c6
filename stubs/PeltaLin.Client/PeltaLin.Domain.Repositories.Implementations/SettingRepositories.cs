// Stand-in for the POS client (PosTouch): the back office's options, the held orders, guides, appointment plans and
// pay methods, all in memory.
using System.Collections.Generic;
using System.Linq;
using PeltaLin.Domain.Objects;

namespace PeltaLin.Domain.Repositories.Implementations
{
    public class UserOptionRepository : IUserOptionRepository
    {
        public static UserOption Option { get; set; } = new UserOption { showcustomersecretinfoatterminal = 1 };

        public UserOption Get()
        {
            return Option;
        }
    }

    public class HangOrderRepository : IHangOrderRepository
    {
        /// <summary>Held orders: appointment uid to the room (table) name it is held on.</summary>
        public static Dictionary<long, string> HeldAppointments { get; } = new Dictionary<long, string>();

        public string GetHangOrderTableNameByAppointmentUid(long appointmentUid)
        {
            lock (HeldAppointments)
            {
                return HeldAppointments.TryGetValue(appointmentUid, out var name) ? name : null;
            }
        }

        public bool IsExistHangOrderByAppointmentUid(long? appointmentUid)
        {
            lock (HeldAppointments)
            {
                return appointmentUid.HasValue && HeldAppointments.ContainsKey(appointmentUid.Value);
            }
        }
    }

    public class GuiderRepository : IGuiderRepository
    {
        public static List<Guider> Guiders { get; } = new List<Guider>
        {
            new Guider { UId = 11, Name = "小王", JobNumber = "11" }
        };

        public Guider GetGuiderByUId(long uid)
        {
            return Guiders.FirstOrDefault(o => o.UId == uid);
        }
    }

    public class AppointmentPlanRepository : IAppointmentPlanRepository
    {
        public static Dictionary<long, List<long>> PlanProducts { get; } = new Dictionary<long, List<long>>();

        public IEnumerable<long> GetAppointmentPlanProduct(long appointmentPlanUid)
        {
            return PlanProducts.TryGetValue(appointmentPlanUid, out var products) ? products : new List<long>();
        }
    }

    public class PaymentRepository : IPaymentRepository
    {
        public static List<PayMethod> ThirdPayments { get; } = new List<PayMethod>
        {
            new PayMethod { PayMethodCode = 13, Name = "微信" },
            new PayMethod { PayMethodCode = 14, Name = "支付宝" }
        };

        public IEnumerable<PayMethod> GetThirdPayments(bool enabledOnly)
        {
            return ThirdPayments.ToList();
        }
    }
}
