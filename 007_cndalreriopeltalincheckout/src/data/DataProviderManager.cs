/*
 * Holds one process-wide DataProvider in a static field. The getter returns null until something
 * assigns it.
 */
namespace cn.dalrerio.peltalin.checkout.data
{
    public class DataProviderManager
    {
        private static DataProvider dataProvider;

        public static DataProvider DataProvider
        {
            get
            {
                return DataProviderManager.dataProvider;
            }
            set
            {
                DataProviderManager.dataProvider = value;
            }
        }
    }
}
