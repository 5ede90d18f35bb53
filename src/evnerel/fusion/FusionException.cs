using System;


namespace evnerel.fusion
{
	/// <summary>
	/// This is a general type of Fusion error.
	/// </summary>
	public class FusionException:System.Exception
	{
		/// <summary>
		/// A standard consturctor.
		/// </summary>
		/// <param name="msg_">Message describing the problem</param>
		public FusionException(string msg_):base(msg_)
		{
			Msg = msg_;
		}

		/// <summary>
		/// Holds the constructor text for ToString.
		/// </summary>
		private string Msg;

		/// <summary>
		/// Format message as a string.
		/// @return Formatted string representation
		/// </summary>
		public override string ToString()
		{
			// Returns only the message, without the type name and stack trace System.Exception
			// adds; UnexpectedError uses this as its message.
			return Msg;
		}
	}

	/// <summary>
	/// This type of exceptions describes problems with solutions.
	/// </summary>
	public class SolutionError:FusionException
	{
		/// <summary>
		/// Default message.
		/// </summary>
		public SolutionError():base("Solution is invalid or undefined")
		{
		}

		/// <summary>
		/// Specialized message.
		/// </summary>
		/// <param name="msg">Message</param>
		public SolutionError(string msg):base(msg)
		{
		}
	}
}
