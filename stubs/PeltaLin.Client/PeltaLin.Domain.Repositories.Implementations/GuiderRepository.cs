// Stand-in for the POS client (PosTouch): the store's guides, in memory.
using System.Collections.Generic;
using System.Linq;
using PeltaLin.Domain.Objects;

namespace PeltaLin.Domain.Repositories.Implementations
{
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

        public List<Guider> GetGuiders()
        {
            return Guiders.ToList();
        }
    }
}
