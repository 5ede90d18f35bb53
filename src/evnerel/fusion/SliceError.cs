namespace evnerel.fusion
{
	/// <summary>
	/// This type of exception occurs when an array or set slice is invalid. 
	/// </summary>
	public class SliceError:FusionRuntimeException
	{
		/// <summary>
		/// Default message.
		/// </summary>
		public SliceError():base("Invalid slice range")
		{
		}

		/// <summary>
		/// A standard consturctor.
		/// </summary>
		/// <param name="msg">Message describing the problem</param>
		public SliceError(string msg):base(msg)
		{
		}
	}
}
