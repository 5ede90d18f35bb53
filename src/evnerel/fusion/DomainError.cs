namespace evnerel.fusion
{
	/// <summary>
	/// This exceptions occurs when handling wrong list of domains (usually)
	/// reported by the modeling API. E.g. a programming error when using
	/// the API.
	/// </summary>
	public class DomainError:FusionRuntimeException
	{
		/// <summary>
		/// A standard consturctor.
		/// </summary>
		/// <param name="msg">Message describing the problem</param>
		public DomainError(string msg):base(msg)
		{
		}
	}
}
