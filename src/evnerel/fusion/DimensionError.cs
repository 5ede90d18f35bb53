namespace evnerel.fusion
{
	/// <summary>
	/// This type of problem occurs with when mixing domains, expressions, matrices etc.
	/// of different dimensions.
	/// </summary>
	public class DimensionError:FusionRuntimeException
	{
		/// <summary>
		/// A standard consturctor.
		/// </summary>
		/// <param name="msg">Message describing the problem</param>
		public DimensionError(string msg):base(msg)
		{
		}
	}
}
