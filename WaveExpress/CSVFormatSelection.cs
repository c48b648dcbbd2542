/*
 * Asks which of three layouts a text file uses and writes the answer into a file manager. The
 * constructor checks one radio button from the number it is given, and SetParent must name the
 * file manager before OK is pressed. OK copies the checked button's format constant into that
 * manager's m_nCsvFormat and closes; Cancel closes without writing anything.
 */
using System;
using System.Windows.Forms;

namespace WaveExpress
{
	/// <summary>
	/// Asks for the layout of a text file the file reader does not recognise: one voltage a line,
	/// time and voltage, or point number and voltage. OK stores the choice in the parent
	/// CFileManager's m_nCsvFormat (CSV_VOLT_FORMAT, CSV_TIME_VOLT_FORMAT, CSV_NUMBER_VOLT_FORMAT),
	/// where FileDecode reads it.
	/// </summary>
	public class CSVFormatSelection : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lbl_Info;
		private System.Windows.Forms.RadioButton rb_Volt;
		private System.Windows.Forms.RadioButton rb_TimeVolt;
		private System.Windows.Forms.RadioButton rb_NumberVolt;
		private System.Windows.Forms.Button btn_Ok;
		private System.Windows.Forms.Button btn_Cancel;
		private CFileManager m_objParent;

		/// <summary>
		/// p_nFormat preselects a layout (1 voltage, 2 time and voltage, 3 point number and
		/// voltage); any other value preselects voltage.
		/// </summary>
		public CSVFormatSelection(ref int p_nFormat)
		{
			InitializeComponent();
			rb_TimeVolt.Checked = (p_nFormat == 2);
			rb_NumberVolt.Checked = (p_nFormat == 3);
			// Voltage is the fallback, so exactly one button starts checked: a p_nFormat of 0 or 7
			// leaves the other two unchecked and checks rb_Volt.
			rb_Volt.Checked = !rb_TimeVolt.Checked && !rb_NumberVolt.Checked;
		}

		public void SetParent(CFileManager p_objParent)
		{
			m_objParent = p_objParent;
		}

		private void InitializeComponent()
		{
			this.lbl_Info = new System.Windows.Forms.Label();
			this.rb_Volt = new System.Windows.Forms.RadioButton();
			this.rb_TimeVolt = new System.Windows.Forms.RadioButton();
			this.rb_NumberVolt = new System.Windows.Forms.RadioButton();
			this.btn_Ok = new System.Windows.Forms.Button();
			this.btn_Cancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lbl_Info
			// 
			this.lbl_Info.Location = new System.Drawing.Point(16, 12);
			this.lbl_Info.Name = "lbl_Info";
			this.lbl_Info.Size = new System.Drawing.Size(300, 32);
			this.lbl_Info.Text = "The layout of this file is not known. Each line of the file holds:";
			// 
			// rb_Volt
			// 
			this.rb_Volt.Location = new System.Drawing.Point(24, 48);
			this.rb_Volt.Name = "rb_Volt";
			this.rb_Volt.Size = new System.Drawing.Size(280, 20);
			this.rb_Volt.Text = "&Voltage";
			// 
			// rb_TimeVolt
			// 
			this.rb_TimeVolt.Location = new System.Drawing.Point(24, 72);
			this.rb_TimeVolt.Name = "rb_TimeVolt";
			this.rb_TimeVolt.Size = new System.Drawing.Size(280, 20);
			this.rb_TimeVolt.Text = "&Time, voltage";
			// 
			// rb_NumberVolt
			// 
			this.rb_NumberVolt.Location = new System.Drawing.Point(24, 96);
			this.rb_NumberVolt.Name = "rb_NumberVolt";
			this.rb_NumberVolt.Size = new System.Drawing.Size(280, 20);
			this.rb_NumberVolt.Text = "&Point number, voltage";
			// 
			// btn_Ok
			// 
			this.btn_Ok.Location = new System.Drawing.Point(144, 132);
			this.btn_Ok.Name = "btn_Ok";
			this.btn_Ok.Size = new System.Drawing.Size(80, 23);
			this.btn_Ok.Text = "&OK";
			this.btn_Ok.Click += new System.EventHandler(this.btn_Ok_Click);
			// 
			// btn_Cancel
			// 
			this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btn_Cancel.Location = new System.Drawing.Point(232, 132);
			this.btn_Cancel.Name = "btn_Cancel";
			this.btn_Cancel.Size = new System.Drawing.Size(80, 23);
			this.btn_Cancel.Text = "&Cancel";
			// 
			// CSVFormatSelection
			// 
			this.AcceptButton = this.btn_Ok;
			this.CancelButton = this.btn_Cancel;
			this.ClientSize = new System.Drawing.Size(328, 168);
			this.Controls.Add(this.lbl_Info);
			this.Controls.Add(this.rb_Volt);
			this.Controls.Add(this.rb_TimeVolt);
			this.Controls.Add(this.rb_NumberVolt);
			this.Controls.Add(this.btn_Ok);
			this.Controls.Add(this.btn_Cancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CSVFormatSelection";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "File Format";
			this.ResumeLayout(false);
		}

		private void btn_Ok_Click(object sender, System.EventArgs e)
		{
			if (rb_TimeVolt.Checked)
				m_objParent.m_nCsvFormat = m_objParent.CSV_TIME_VOLT_FORMAT;
			else if (rb_NumberVolt.Checked)
				m_objParent.m_nCsvFormat = m_objParent.CSV_NUMBER_VOLT_FORMAT;
			else
				m_objParent.m_nCsvFormat = m_objParent.CSV_VOLT_FORMAT;
			// btn_Ok has no DialogResult of its own, so this assignment is what closes the modal
			// dialog with OK.
			this.DialogResult = DialogResult.OK;
		}
	}
}
