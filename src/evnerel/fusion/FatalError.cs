using System;


namespace evnerel.fusion
{
	/// <summary>
	/// Fatal error exceptions stop the current program without exiting. To be used
	/// e.g. when a back-end optimizer response indicates a serious internal
	/// error that must not be ignored.
	/// </summary>
	public class FatalError:System.Exception
	{
		/// <summary>
		/// A standard consturctor.
		/// </summary>
		/// <param name="msg">Message describing the problem</param>
		public FatalError(string msg):base(msg)
		{
		}
	}
}
