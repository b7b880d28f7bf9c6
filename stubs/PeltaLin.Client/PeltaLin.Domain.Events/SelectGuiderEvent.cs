// Stand-in for the POS client (PosTouch): asks the client to pick guides (technicians) in its guide window.
using System.Collections.Generic;
using PeltaLin.Domain.Objects;

namespace PeltaLin.Domain.Events
{
    public class SelectGuiderEventArgs
    {
        public IEnumerable<Guider> SelectedGuiders { get; set; }
        public bool IsRequired { get; set; }
        public string GuiderTitle { get; set; }
        public bool IsSuccess { get; set; }
    }

    public class SelectGuiderEvent : PeltaLinEvent<SelectGuiderEventArgs>
    {
    }
}
