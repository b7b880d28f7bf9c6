namespace DrataVel.Reader.Api.Protocol.Gx
{
	/// <summary>
	/// 盘点模式
	/// </summary>
	public enum eInventoryMode
	{
		/// <summary>
		/// Single is 0, so an unset mode means Single, not Inventory.
		/// </summary>
		Single = 0,
		Inventory = 1,
	}

}
