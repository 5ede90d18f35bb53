namespace evnerel.fusion
{
	/// <summary>
	/// Problem in optimization.
	/// </summary>
	public class OptimizeError:FusionRuntimeException
	{
		/// <summary>
		/// A standard consturctor.
		/// </summary>
		/// <param name="msg">Message describing the problem</param>
		public OptimizeError(string msg):base(msg)
		{
		}
	}
}
