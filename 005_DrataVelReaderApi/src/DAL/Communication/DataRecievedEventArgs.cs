using System;

namespace DrataVel.Reader.Api.DAL.Communication
{
	/// <summary>
	/// Event information for received data.
	/// </summary>
	public class DataRecievedEventArgs : EventArgs
	{
		/// <summary>
		/// receive buffer
		/// </summary>
		public readonly byte[] data;
		

		/// <summary>
		/// Initialize a new instance of the <see cref="DrataVel.Reader.Api.DAL.Communication.DataRecievedEventArgs"/> class.
		/// </summary>
		/// <param name="newData">Receive message</param>
		public DataRecievedEventArgs(byte[] newData)
		{
            // Drops the first byte, so 5 bytes in give 4. An empty array makes the length -1, and
            // the allocation throws.
            data = new byte[newData.Length - 1];
		    for (int i = 0; i < data.Length; i++)
		    {
		        data[i] = newData[i + 1];
		    }
		}
	}
}
