// Stand-in for the POS client (PosTouch): the object container, which hands out what the instance factory maps.
using PeltaLin.Core;

namespace PeltaLin.Infrastructure
{
    public static class ObjectsContainer
    {
        public static T GetObject<T>()
        {
            return InstanceFactory.Current.GetInstance<T>();
        }
    }
}
