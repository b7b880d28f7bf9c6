// Stand-in for the POS client (PosTouch): its cart bridge. It puts each stay's products on the current ticket
// (a new ticket unless the items already on it are kept) and links the ticket to the appointment.
using System.Collections.Generic;
using System.Linq;
using PeltaLin.Domain.Objects;
using PeltaLin.Domain.Repositories;
using PeltaLin.Infrastructure;
using PosTouch;

namespace PeltaLin.Domain.Services.Implementations
{
    public class PetAppointmentShoppingcartBridge : IPetAppointmentShoppingcartBridge
    {
        public bool HasCurrentShoppingcartItems()
        {
            return GlobalProperty.CURRENTTICKET?.Items?.Any() == true;
        }

        public bool Apply(PetAppointmentShoppingcartRequest request, out string msg)
        {
            msg = string.Empty;
            if (request?.Appointments == null || !request.Appointments.Any())
            {
                msg = "没有可收银的寄养单据";
                return false;
            }
            var ticket = request.MergeCurrentShoppingcartItems && GlobalProperty.CURRENTTICKET != null ? GlobalProperty.CURRENTTICKET : new V_Ticket();
            if (ticket.Items == null)
            {
                ticket.Items = new List<V_TicketItem>();
            }
            var productRepository = ObjectsContainer.GetObject<IProductRepository>();
            var first = request.Appointments.First();
            ticket.AppointmentUid = first.uid ?? 0;
            ticket.Remark = first.remarks;
            ticket.Deposit = request.Appointments.Sum(o => o.prepayAount ?? 0m);
            foreach (var appointment in request.Appointments)
            {
                foreach (var line in appointment.products ?? new List<AppointmentProduct>())
                {
                    var product = productRepository.GetProductByUId(line.productUid);
                    if (product == null)
                    {
                        continue;
                    }
                    ticket.Items.Add(new V_TicketItem { BelongProduct = product, Quantity = line.quantity, GroupUId = line.promotionComboGroupUid, GroupBatchUId = line.groupBatchUid });
                }
            }
            GlobalProperty.CURRENTTICKET = ticket;
            return true;
        }
    }
}
