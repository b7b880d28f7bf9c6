namespace PeltaLin.PetFosterageModule.ViewModels
{
    /// <summary>
    /// One room a stay can be put in, for the room pick list of the appointment page.
    /// </summary>
    public class PetFosterageRoomOption
    {
        public PetFosterageRoomOption(long areaUid, string areaName, long tableUid, string roomName)
        {
            AreaUid = areaUid;
            AreaName = areaName;
            TableUid = tableUid;
            RoomName = roomName;
        }

        public long AreaUid { get; private set; }

        public string AreaName { get; private set; }

        public long TableUid { get; private set; }

        public string RoomName { get; private set; }

        /// <summary>
        /// 区域 房间, e.g. "猫房 C1".
        /// </summary>
        public string DisplayText
        {
            get { return string.IsNullOrEmpty(AreaName) ? RoomName : AreaName + " " + RoomName; }
        }
    }
}
