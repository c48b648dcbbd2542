/*
 * Collects a folder name for the instrument: OK trims the typed text into the parent dialog's
 * m_sNewFolderName, and a blank result turns OK into Cancel.
 */
using System;
using System.Windows.Forms;

namespace WaveExpress
{
	/// <summary>
	/// Asks for the name of a folder to create on the instrument. OK hands the name to the file
	/// transfer dialog (FileConnectivity.m_sNewFolderName), which creates it.
	/// </summary>
	public class CreateFolderDlg : System.Windows.Forms.Form
	{
		private FileConnectivity m_objParent;
		private System.Windows.Forms.Label m_lblFolderName;
		private System.Windows.Forms.TextBox m_txtFolderName;
		private System.Windows.Forms.Button m_btnOK;
		private System.Windows.Forms.Button m_btnCancel;

		public CreateFolderDlg(FileConnectivity p_objParent)
		{
			m_objParent = p_objParent;
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.m_lblFolderName = new System.Windows.Forms.Label();
			this.m_txtFolderName = new System.Windows.Forms.TextBox();
			this.m_btnOK = new System.Windows.Forms.Button();
			this.m_btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// m_lblFolderName
			// 
			this.m_lblFolderName.Location = new System.Drawing.Point(12, 16);
			this.m_lblFolderName.Name = "m_lblFolderName";
			this.m_lblFolderName.Size = new System.Drawing.Size(90, 20);
			this.m_lblFolderName.Text = "Folder name:";
			// 
			// m_txtFolderName
			// 
			this.m_txtFolderName.Location = new System.Drawing.Point(104, 14);
			this.m_txtFolderName.Name = "m_txtFolderName";
			this.m_txtFolderName.Size = new System.Drawing.Size(180, 20);
			// 
			// m_btnOK
			// 
			this.m_btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.m_btnOK.Location = new System.Drawing.Point(118, 48);
			this.m_btnOK.Name = "m_btnOK";
			this.m_btnOK.Size = new System.Drawing.Size(80, 23);
			this.m_btnOK.Text = "OK";
			this.m_btnOK.Click += new System.EventHandler(this.m_btnOK_Click);
			// 
			// m_btnCancel
			// 
			this.m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_btnCancel.Location = new System.Drawing.Point(204, 48);
			this.m_btnCancel.Name = "m_btnCancel";
			this.m_btnCancel.Size = new System.Drawing.Size(80, 23);
			this.m_btnCancel.Text = "Cancel";
			// 
			// CreateFolderDlg
			// 
			this.AcceptButton = this.m_btnOK;
			this.CancelButton = this.m_btnCancel;
			this.ClientSize = new System.Drawing.Size(298, 84);
			this.Controls.Add(this.m_lblFolderName);
			this.Controls.Add(this.m_txtFolderName);
			this.Controls.Add(this.m_btnOK);
			this.Controls.Add(this.m_btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CreateFolderDlg";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Create Folder";
			this.ResumeLayout(false);
		}

		/// <summary>
		/// An empty name creates nothing: the dialog then ends as cancelled.
		/// </summary>
		private void m_btnOK_Click(object sender, System.EventArgs e)
		{
			m_objParent.m_sNewFolderName = m_txtFolderName.Text.Trim();
			if (m_objParent.m_sNewFolderName == "")
			{
				// The button sets the form's OK result before it raises Click, so this assignment
				// replaces it; input of only spaces trims to "" and ends here too.
				this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			}
		}
	}
}
