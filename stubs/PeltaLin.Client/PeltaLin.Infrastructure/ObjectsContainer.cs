// Stand-in for the POS client (PosTouch): the object container, which hands out what the instance factory maps.
using PeltaLin.Core;

namespace PeltaLin.Infrastructure
{
    public static class ObjectsContainer
    {
        /// <summary>Maps TInterface to a new TImplementation, handed out as one shared instance. The client maps its
        /// objects once: an interface that is already mapped keeps its mapping.</summary>
        public static void Map<TInterface, TImplementation>(string name = null) where TImplementation : TInterface, new()
        {
            InstanceFactory.Current.MapDelegateIfNotExit<TInterface>(() => new TImplementation(), name);
        }

        /// <param name="allowNull">the client's flag that null may come back; the stand-in hands out null for an
        /// unmapped type either way</param>
        public static T GetObject<T>(bool allowNull = false)
        {
            return InstanceFactory.Current.GetInstance<T>();
        }
    }
}
