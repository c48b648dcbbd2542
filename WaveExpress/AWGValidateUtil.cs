namespace WaveExpress
{
	/// <summary>
	/// Summary description for AWGValidateUtil.
	/// </summary>
	public class AWGValidateUtil
	{
		
		/// <summary>
		/// The class has no members besides this constructor, so creating an instance does nothing.
		/// </summary>
		public AWGValidateUtil()
		{
		}


	}

}
