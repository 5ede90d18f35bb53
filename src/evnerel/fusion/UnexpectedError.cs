using System;


namespace evnerel.fusion
{
	/// <summary>
	/// This error occurs when something happened which is unexpected. This
	/// is a severe bug.
	/// </summary>
	public class UnexpectedError:System.Exception
	{
		/// <summary>
		/// Problem initializer.
		/// </summary>
		/// <param name="e">Cause of the problem.</param>
		public UnexpectedError(FusionException e):base(e.ToString())
		{
		}

		/// <summary>
		/// The preferred constructor.
		/// </summary>
		/// <param name="msg">Message describing the problem</param>
		public UnexpectedError(string msg):base(msg)
		{
		}
	}
}
