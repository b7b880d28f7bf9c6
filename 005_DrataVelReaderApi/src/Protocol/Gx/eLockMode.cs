namespace DrataVel.Reader.Api.Protocol.Gx
{
	/// <summary>
	/// Unlock is 0, so the default value is Unlock, not Lock.
	/// </summary>
	public enum eLockMode
	{
		/// <summary>
		/// 解锁
		/// </summary>
		Unlock = 0,
		/// <summary>
		/// 加锁
		/// </summary>
		Lock = 1,
		/// <summary>
		/// 永久解锁
		/// </summary>
		PermanentUnlock = 2,
		/// <summary>
		/// 永久加锁
		/// </summary>
		PermanentLock = 3,
	}
}
