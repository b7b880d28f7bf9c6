// Stand-in for the POS client (PosTouch): its object container, read through the client's instance factory.
using System;
using PeltaLin.Core;

namespace PeltaLin.Infrastructure
{
    public static class ObjectsContainer
    {
        /// <summary>The object mapped for T; when nothing is mapped, null if allowNull, else an exception.</summary>
        public static T GetObject<T>(bool allowNull = false)
        {
            var instance = InstanceFactory.Current.GetInstance<T>();
            if (instance == null && !allowNull)
            {
                throw new InvalidOperationException("No " + typeof(T).Name + " is registered.");
            }
            return instance;
        }
    }
}
