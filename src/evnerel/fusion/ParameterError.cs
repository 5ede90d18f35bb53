namespace evnerel.fusion
{
	/// <summary>
	/// This exception type usually occurs when parameters or subscripts are of
	/// wrong type or value.
	/// </summary>
	public class ParameterError:FusionRuntimeException
	{
		/// <summary>
		/// A standard consturctor.
		/// </summary>
		/// <param name="msg">Message describing the problem</param>
		public ParameterError(string msg):base(msg)
		{
		}
	}
}
