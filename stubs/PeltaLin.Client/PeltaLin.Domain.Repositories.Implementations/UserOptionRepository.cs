// Stand-in for the POS client (PosTouch): the store's options, in memory.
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
}
