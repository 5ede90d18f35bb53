using System;

namespace evnerel.fusion
{
	/// <summary>
	/// This general type of runtime exception reflects an error upstream
	/// in the modeling code. 
	/// </summary>
	public class FusionRuntimeException:System.Exception
	{
		/// <summary>
		/// A standard consturctor.
		/// </summary>
		/// <param name="msg_">Message describing the problem</param>
		public FusionRuntimeException(string msg_):base(msg_)
		{
			Msg = msg_;
		}

		private string Msg;

		/// <summary>
		/// Format message as a string.
		/// @return Formatted string representation
		/// </summary>
		public override string ToString()
		{
			// Returns only the message, so printing this exception omits the type name and stack
			// trace System.Exception.ToString would add.
			return Msg;
		}
	}

	/// <summary>
	/// Caught by any handler for FusionRuntimeException.
	/// </summary>
	public class SparseFormatError:FusionRuntimeException
	{
		/// <summary>
		/// A standard consturctor.
		/// </summary>
		/// <param name="msg">Message describing the problem</param>
		public SparseFormatError(string msg):base(msg)
		{
		}
	}
}
