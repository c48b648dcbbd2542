using System;
using System.Windows.Forms;

namespace WaveExpress
{
	/// <summary>
	/// Asks for the name of a folder to create on the instrument (FileConnectivity.m_sNewFolderName).
	/// Placeholder with the members FileConnectivity uses; the issue that writes this dialog
	/// completes it.
	/// </summary>
	public class CreateFolderDlg : System.Windows.Forms.Form
	{
		public CreateFolderDlg(FileConnectivity p_objParent)
		{
			throw new NotImplementedException("CreateFolderDlg");
		}
	}
}
