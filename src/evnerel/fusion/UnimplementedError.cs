using System;

namespace evnerel.fusion
{
	/// <summary>
	/// This exception should be thrown when an unimplemented feature is used.
	/// </summary>
	public class UnimplementedError:System.Exception
	{
		/// <summary>
		/// A standard consturctor.
		/// </summary>
		/// <param name="msg">Message describing the problem</param>
		public UnimplementedError(string msg):base(msg)
		{
		}
	}
}
