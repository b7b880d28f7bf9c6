// Stand-in for the POS client (PosTouch): its guide window, which answers SelectGuiderEvent. The client lets the
// cashier pick from the guider repository; the stand-in keeps the guide the event names when the repository has it,
// else picks the repository's first.
using System;
using System.Linq;
using PeltaLin.Domain.Events;
using PeltaLin.Domain.Objects;
using PeltaLin.Domain.Repositories;
using PeltaLin.Infrastructure;

namespace PosTouch
{
    public static class GuiderPicker
    {
        /// <summary>Called once, by the first PosTouchHost.</summary>
        public static void Subscribe()
        {
            new SelectGuiderEvent().AddEventHandler(args =>
            {
                var guiders = ObjectsContainer.GetObject<IGuiderRepository>().GetGuiders();
                var guider = guiders.FirstOrDefault(g => args.SelectedGuiders?.Any(s => s?.UId == g.UId) == true) ?? guiders.FirstOrDefault();
                Console.WriteLine("{0}: {1}", args.GuiderTitle, guider?.Name);
                args.SelectedGuiders = guider == null ? new Guider[0] : new[] { guider };
                args.IsSuccess = guider != null;
            });
        }
    }
}
