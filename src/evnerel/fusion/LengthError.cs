using System;

namespace evnerel.fusion
{
	/// <summary>
	/// Exception used for reporting length problems in arrays and sets.
	/// </summary>
	public class LengthError:FusionRuntimeException
	{
		/// <summary>
		/// A standard consturctor.
		/// </summary>
		/// <param name="msg">Message describing the problem</param>
		public LengthError(string msg):base(msg)
		{
		}
	}
}
