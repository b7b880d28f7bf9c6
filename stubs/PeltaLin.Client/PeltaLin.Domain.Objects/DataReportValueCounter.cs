// Stand-in for the POS client (PosTouch): a value reported to the client's usage statistics. The stand-in has no
// statistics server: Upload writes the value to the client's log.
using PeltaLin.Infrastructure.Data.Log;

namespace PeltaLin.Domain.Objects
{
    public enum DataReportKey
    {
        PosUpdateMigrateTableFailReason,
    }

    public class DataReportValueCounter
    {
        private readonly DataReportKey key;
        private string value;

        public DataReportValueCounter(DataReportKey key)
        {
            this.key = key;
        }

        public void SetValue(string value)
        {
            this.value = value;
        }

        public void Upload()
        {
            LoggerFactory.GetLogger()?.InfoAsync("data report " + key + ": " + value);
        }
    }
}
