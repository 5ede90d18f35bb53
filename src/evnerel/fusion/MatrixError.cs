namespace evnerel.fusion
{
	/// <summary>
	/// This type of exception occurs with a problem in handling a Matrix.
	/// </summary>
	public class MatrixError:FusionRuntimeException
	{
		/// <summary>
		/// A standard consturctor.
		/// </summary>
		/// <param name="msg">Message describing the problem</param>
		public MatrixError(string msg):base(msg)
		{
		}
	}
}
