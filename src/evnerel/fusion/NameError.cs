namespace evnerel.fusion
{
	/// <summary>
	/// Used when naming a Set, Variable or Constraint fails.
	/// </summary>
	public class NameError:FusionRuntimeException
	{
		/// <summary>
		/// A standard consturctor.
		/// </summary>
		/// <param name="msg">Message describing the problem</param>
		public NameError(string msg):base(msg)
		{
		}
	}
}
