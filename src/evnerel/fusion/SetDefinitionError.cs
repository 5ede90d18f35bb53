namespace evnerel.fusion
{
	/// <summary>
	/// This exception occurs when there is a  definition
	/// problem in a Set.
	/// </summary>
	public class SetDefinitionError:FusionRuntimeException
	{
		/// <summary>
		/// A standard consturctor.
		/// </summary>
		/// <param name="msg">Message describing the problem</param>
		public SetDefinitionError(string msg):base(msg)
		{
		}
	}
}
