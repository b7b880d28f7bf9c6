namespace PosUpdate.HttpModel.RequestModel
{
    /// <summary>
    /// One step of the upgrade log, posted to clientUpgrade/uploadUpgradeLog. The names are the API's
    /// parameters (see InstallPackage.UploadPosUpdateStepData).
    /// </summary>
    public class PosUpdateLogStepRequestModel
    {
        public PosUpdateLogStepRequestModel(string account, string fromVersion, string toVersion, int installSuccess, int upgradeCost, int migrateCost, string upgradeTime, string randomCode, string remark, int logType)
        {
            this.account = account;
            this.fromVersion = fromVersion;
            this.toVersion = toVersion;
            this.installSuccess = installSuccess;
            this.upgradeCost = upgradeCost;
            this.migrateCost = migrateCost;
            this.upgradeTime = upgradeTime;
            this.randomCode = randomCode;
            this.remark = remark;
            this.logType = logType;
        }

        public string account { get; set; }
        public string fromVersion { get; set; }
        public string toVersion { get; set; }
        // 1、成功; 2、失败
        public int installSuccess { get; set; }
        // ms
        public int upgradeCost { get; set; }
        // ms
        public int migrateCost { get; set; }
        public string upgradeTime { get; set; }
        public string randomCode { get; set; }
        public string remark { get; set; }
        // 1、posUpdate.ErrorLog 2、第三步安装数据上传; 3、API错误信息
        public int logType { get; set; }
    }
}
