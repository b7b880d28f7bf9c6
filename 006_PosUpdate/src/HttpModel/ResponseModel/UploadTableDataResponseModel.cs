using System.Collections.Generic;

namespace PosUpdate.HttpModel.ResponseModel
{
    /// <summary>
    /// The upgrade API's reply: status "success", or an error with its messages.
    /// </summary>
    public class UploadTableDataResponseModel
    {
        public string status { get; set; }
        public List<string> messages { get; set; } = new List<string>();
    }
}
