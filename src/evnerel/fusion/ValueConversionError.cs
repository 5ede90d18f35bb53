namespace evnerel.fusion
{
	/// <summary>
	/// This general type of exception indicates that types could not be converted
	/// or customized.
	/// </summary>
	public class ValueConversionError:FusionRuntimeException
	{
		/// <summary>
		/// A standard consturctor.
		/// </summary>
		/// <param name="msg">Message describing the problem</param>
		public ValueConversionError(string msg):base(msg)
		{
		}
	}
}
