namespace evnerel.fusion
{
	/// <summary>
	/// This class reports illegal values, subscripts or parameter combinations.
	/// </summary>
	public class RangeError:FusionRuntimeException
	{
		/// <summary>
		/// A standard consturctor.
		/// </summary>
		/// <param name="msg">Message describing the problem</param>
		public RangeError(string msg):base(msg)
		{
		}
	}
}
