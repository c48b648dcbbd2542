/*
 * Mirrors four on/off settings of the main window in check boxes. The constructor reads them from
 * the MainForm it is given, and only the OK handler writes them back, to the form's properties and
 * then to the registry, one value per box. Cancel carries DialogResult.Cancel and writes nothing,
 * so the main window keeps its values.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace WaveExpress
{
	/// <summary>
	/// File > Preferences: the main window's preferences. OK sets them on the main window and
	/// stores them under Preferences in the registry ("true"/"false"), where MainForm_Load reads
	/// them back at the next start.
	/// </summary>
	public class Preferences : System.Windows.Forms.Form
	{
		private System.Windows.Forms.CheckBox chk_SetFile;
		private System.Windows.Forms.CheckBox chk_Norm;
		private System.Windows.Forms.CheckBox chk_ShowPaste;
		private System.Windows.Forms.CheckBox chk_Channel;
		private System.Windows.Forms.Button btn_Ok;
		private System.Windows.Forms.Button btn_Cancel;
		private MainForm m_objMainForm;

		public Preferences(MainForm p_objMainForm)
		{
			// Must run before the lines below, because it creates the check boxes they set.
			InitializeComponent();
			m_objMainForm = p_objMainForm;
			chk_SetFile.Checked = m_objMainForm.SaveSetFile;
			chk_Norm.Checked = m_objMainForm.NormOnSave;
			chk_ShowPaste.Checked = m_objMainForm.ShowPasteType;
			chk_Channel.Checked = m_objMainForm.ChannelOutput;
		}

		private void InitializeComponent()
		{
			this.chk_SetFile = new System.Windows.Forms.CheckBox();
			this.chk_Norm = new System.Windows.Forms.CheckBox();
			this.chk_ShowPaste = new System.Windows.Forms.CheckBox();
			this.chk_Channel = new System.Windows.Forms.CheckBox();
			this.btn_Ok = new System.Windows.Forms.Button();
			this.btn_Cancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// chk_SetFile
			// 
			this.chk_SetFile.Location = new System.Drawing.Point(16, 16);
			this.chk_SetFile.Name = "chk_SetFile";
			this.chk_SetFile.Size = new System.Drawing.Size(320, 20);
			this.chk_SetFile.Text = "Save a setup file (.set, .TFS) with each waveform";
			// 
			// chk_Norm
			// 
			this.chk_Norm.Location = new System.Drawing.Point(16, 40);
			this.chk_Norm.Name = "chk_Norm";
			this.chk_Norm.Size = new System.Drawing.Size(320, 20);
			this.chk_Norm.Text = "Normalize the waveform when saving";
			// 
			// chk_ShowPaste
			// 
			this.chk_ShowPaste.Location = new System.Drawing.Point(16, 64);
			this.chk_ShowPaste.Name = "chk_ShowPaste";
			this.chk_ShowPaste.Size = new System.Drawing.Size(320, 20);
			this.chk_ShowPaste.Text = "Ask for the paste type when pasting";
			// 
			// chk_Channel
			// 
			this.chk_Channel.Location = new System.Drawing.Point(16, 88);
			this.chk_Channel.Name = "chk_Channel";
			this.chk_Channel.Size = new System.Drawing.Size(320, 20);
			this.chk_Channel.Text = "Turn the channel output on after sending a waveform";
			// 
			// btn_Ok
			// 
			this.btn_Ok.Location = new System.Drawing.Point(176, 124);
			this.btn_Ok.Name = "btn_Ok";
			this.btn_Ok.Size = new System.Drawing.Size(80, 23);
			this.btn_Ok.Text = "&OK";
			this.btn_Ok.Click += new System.EventHandler(this.btn_Ok_Click);
			// 
			// btn_Cancel
			// 
			this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btn_Cancel.Location = new System.Drawing.Point(264, 124);
			this.btn_Cancel.Name = "btn_Cancel";
			this.btn_Cancel.Size = new System.Drawing.Size(80, 23);
			this.btn_Cancel.Text = "&Cancel";
			// 
			// Preferences
			// 
			this.AcceptButton = this.btn_Ok;
			this.CancelButton = this.btn_Cancel;
			this.ClientSize = new System.Drawing.Size(360, 160);
			this.Controls.Add(this.chk_SetFile);
			this.Controls.Add(this.chk_Norm);
			this.Controls.Add(this.chk_ShowPaste);
			this.Controls.Add(this.chk_Channel);
			this.Controls.Add(this.btn_Ok);
			this.Controls.Add(this.btn_Cancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Preferences";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Preferences";
			this.ResumeLayout(false);
		}

		private void btn_Ok_Click(object sender, System.EventArgs e)
		{
			// The MainForm properties change first, so the running program already has the new
			// values if a registry write below throws.
			m_objMainForm.SaveSetFile = chk_SetFile.Checked;
			m_objMainForm.NormOnSave = chk_Norm.Checked;
			m_objMainForm.ShowPasteType = chk_ShowPaste.Checked;
			m_objMainForm.ChannelOutput = chk_Channel.Checked;

			ArbRegistry Reg = new ArbRegistry();
			Reg.WriteRegistry((int)ArbRegistry.Registry.PREFERENCE, "Preferences", "SetFile", chk_SetFile.Checked ? "true" : "false");
			Reg.WriteRegistry((int)ArbRegistry.Registry.PREFERENCE, "Preferences", "Norm", chk_Norm.Checked ? "true" : "false");
			Reg.WriteRegistry((int)ArbRegistry.Registry.PREFERENCE, "Preferences", "ShowPaste", chk_ShowPaste.Checked ? "true" : "false");
			Reg.WriteRegistry((int)ArbRegistry.Registry.PREFERENCE, "Preferences", "Channel", chk_Channel.Checked ? "true" : "false");

			// btn_Ok has no DialogResult of its own, so this assignment is what closes the modal
			// dialog; without it OK would save and leave the dialog open.
			this.DialogResult = DialogResult.OK;
		}
	}
}
