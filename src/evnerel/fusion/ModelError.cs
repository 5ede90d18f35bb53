namespace evnerel.fusion
{
	/// <summary>
	/// This exception occurs when there is a modeling problem.
	/// </summary>
	public class ModelError:FusionRuntimeException
	{
		/// <summary>
		/// A standard consturctor.
		/// </summary>
		/// <param name="msg">Message describing the problem</param>
		public ModelError(string msg):base(msg)
		{
		}
	}
}
