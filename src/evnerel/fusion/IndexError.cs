using System;


namespace evnerel.fusion
{
	/// <summary>
	/// Exception used for reporting problems when indexing arrays, sets
	/// or matrices.
	/// </summary>
	public class IndexError:FusionRuntimeException
	{
		/// <summary>
		/// A standard consturctor.
		/// </summary>
		/// <param name="msg">Message describing the problem</param>
		public IndexError(string msg):base(msg)
		{
		}
	}
}
