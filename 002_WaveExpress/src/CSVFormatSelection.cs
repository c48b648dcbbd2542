using System;
using System.Windows.Forms;

namespace WaveExpress
{
	/// <summary>
	/// Asks for the layout of a text file the file reader does not recognise and stores it in
	/// CFileManager.m_nCsvFormat. Placeholder with the members CFileManager.FileDecode uses; the
	/// issue that writes this dialog completes it.
	/// </summary>
	public class CSVFormatSelection : System.Windows.Forms.Form
	{
		public CSVFormatSelection(ref int p_nFormat)
		{
			throw new NotImplementedException("CSVFormatSelection");
		}

		public void SetParent(CFileManager p_objParent)
		{
			throw new NotImplementedException();
		}
	}
}
