namespace evnerel.fusion
{
	/// <summary>
	/// This exception describe invalid expressions added to modeling code.
	/// </summary>
	public class ExpressionError:FusionRuntimeException
	{
		/// <summary>
		/// A standard consturctor.
		/// </summary>
		/// <param name="msg">Message describing the problem</param>
		public ExpressionError(string msg):base(msg)
		{
		}
	}
}
