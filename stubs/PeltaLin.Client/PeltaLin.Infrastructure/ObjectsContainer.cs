// Stand-in for the POS client (PosTouch): its object container (the instances InstanceFactory maps).
using PeltaLin.Core;

namespace PeltaLin.Infrastructure
{
    public static class ObjectsContainer
    {
        /// <summary>The instance mapped for T, or null when nothing is mapped.</summary>
        public static T GetObject<T>()
        {
            return InstanceFactory.Current.GetInstance<T>();
        }
    }
}
