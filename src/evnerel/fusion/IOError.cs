namespace evnerel.fusion
{
	/// <summary>
	/// This exception occurs with a problem in input/output, files etc.
	/// </summary>
	public class IOError:FusionRuntimeException
	{
		/// <summary>
		/// A standard consturctor.
		/// </summary>
		/// <param name="msg">Message describing the problem</param>
		public IOError(string msg):base(msg)
		{
		}
	}
}
