namespace DrataVel.Reader.Api.Protocol.Gx
{
	/// <summary>
	/// TID读取参数定义
	/// </summary>
	public enum eParamTidMode
	{
		/// <summary>
		/// Auto is 0, so an unset mode reads as Auto.
		/// </summary>
		Auto = 0,
		Fixed = 1
	}

}
