// Stand-in for the POS client (PosTouch): the client's container of repositories and services, mapped by
// interface and handed out as one shared instance each.
using System;
using System.Collections.Generic;

namespace PeltaLin.Infrastructure
{
    public static class ObjectsContainer
    {
        private static readonly Dictionary<Type, Type> maps = new Dictionary<Type, Type>();
        private static readonly Dictionary<Type, object> instances = new Dictionary<Type, object>();

        /// <summary>Maps TInterface to TImplementation; mapping it again to another class drops the old instance.</summary>
        public static void Map<TInterface, TImplementation>(string name = null) where TImplementation : TInterface, new()
        {
            lock (maps)
            {
                if (maps.TryGetValue(typeof(TInterface), out var mapped) && mapped == typeof(TImplementation))
                {
                    return;
                }
                maps[typeof(TInterface)] = typeof(TImplementation);
                instances.Remove(typeof(TInterface));
            }
        }

        /// <summary>The shared instance mapped for T (a fresh one when newInstance), or default when T is not mapped.</summary>
        public static T GetObject<T>(bool newInstance = false)
        {
            lock (maps)
            {
                if (!maps.TryGetValue(typeof(T), out var type))
                {
                    return default(T);
                }
                if (newInstance)
                {
                    return (T)Activator.CreateInstance(type);
                }
                if (!instances.TryGetValue(typeof(T), out var instance))
                {
                    instance = Activator.CreateInstance(type);
                    instances[typeof(T)] = instance;
                }
                return (T)instance;
            }
        }
    }
}
