// Stand-in for the POS client (PosTouch): the object container, which hands out what the instance factory maps.
using PeltaLin.Core;

namespace PeltaLin.Infrastructure
{
    public static class ObjectsContainer
    {
        /// <param name="allowNull">the client's flag that null may come back; the stand-in hands out null for an
        /// unmapped type either way</param>
        public static T GetObject<T>(bool allowNull = false)
        {
            return InstanceFactory.Current.GetInstance<T>();
        }
    }
}
