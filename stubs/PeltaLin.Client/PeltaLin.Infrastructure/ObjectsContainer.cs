// Stand-in for the POS client (PosTouch): the object container, which hands out what the instance factory maps.
using System;
using PeltaLin.Core;

namespace PeltaLin.Infrastructure
{
    public static class ObjectsContainer
    {
        /// <summary>Maps TInterface to a new TClass (created with the argument when one is given), replacing any earlier map.</summary>
        public static void Map<TInterface, TClass>(object argument = null) where TClass : TInterface
        {
            InstanceFactory.Current.MapDelegate<TInterface>(() => argument == null
                ? (TInterface)Activator.CreateInstance(typeof(TClass))
                : (TInterface)Activator.CreateInstance(typeof(TClass), argument));
        }

        /// <param name="allowNull">the client's flag that null may come back; the stand-in hands out null for an
        /// unmapped type either way</param>
        public static T GetObject<T>(bool allowNull = false)
        {
            return InstanceFactory.Current.GetInstance<T>();
        }
    }
}
