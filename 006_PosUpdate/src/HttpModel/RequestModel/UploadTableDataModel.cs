namespace PosUpdate.HttpModel.RequestModel
{
    /// <summary>
    /// The rows of one table of the old database, posted to clientUpgrade/uploadTableData.
    /// </summary>
    public class UploadTableDataModel
    {
        public UploadTableDataModel(string userId, bool isHost, string fromVersion, string toVersion, string tableName, string value, int currentCount, int totalCount)
        {
            this.userId = userId;
            this.isHost = isHost;
            this.fromVersion = fromVersion;
            this.toVersion = toVersion;
            this.tableName = tableName;
            this.value = value;
            this.currentCount = currentCount;
            this.totalCount = totalCount;
        }

        public string userId { get; set; }
        // 主机 or 分机
        public bool isHost { get; set; }
        public string fromVersion { get; set; }
        public string toVersion { get; set; }
        public string tableName { get; set; }
        // one line per row: {'cell','cell',...}
        public string value { get; set; }
        public int currentCount { get; set; }
        public int totalCount { get; set; }
    }
}
