// Stand-in for the POS client (PosTouch): the store's guiders (plain: the list set in Guiders).
using System.Collections.Generic;
using System.Linq;
using PeltaLin.Domain.Objects;

namespace PosTouch
{
    public static class GuiderManager
    {
        public static List<Guider> Guiders { get; set; } = new List<Guider>();

        public static Guider GetGuiderByUId(long uid)
        {
            return Guiders.FirstOrDefault(g => g.UId == uid);
        }

        public static List<Guider> GetGuiders()
        {
            return Guiders.ToList();
        }
    }
}
