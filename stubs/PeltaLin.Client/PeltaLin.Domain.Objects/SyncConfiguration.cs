// Stand-in for the POS client (PosTouch): the data-sync settings, here only the filters added to the sync and the
// first sync.
using System.Collections.Generic;

namespace PeltaLin.Domain.Objects
{
    public class SyncConfiguration
    {
        public List<object> SyncAndFirstSyncFilters { get; } = new List<object>();

        public void AddSyncAndFirstSyncFilter<T>(T filter)
        {
            SyncAndFirstSyncFilters.Add(filter);
        }
    }
}
