namespace Woodpecker.DbUpload
{
    /// <summary>
    /// 数据库上传: the state of the upload of the client's database to the diagnosis service.
    /// </summary>
    public class DbUploader
    {
        /// <summary>
        /// 上传状态
        /// </summary>
        public enum UploadState
        {
            /// <summary>
            /// 未上传
            /// </summary>
            IDLE,
            /// <summary>
            /// 上传中
            /// </summary>
            UPLOADING,
            /// <summary>
            /// 上传成功
            /// </summary>
            SUCCESS,
            /// <summary>
            /// 上传失败
            /// </summary>
            FAIL,
        }

        /// <summary>
        /// 当前上传状态
        /// </summary>
        public static UploadState State { get; set; } = UploadState.IDLE;
    }
}
