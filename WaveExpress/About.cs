/*
 * A fixed-size About dialog that names the program. Its single OK button is both the accept and
 * the cancel button, so Enter and Escape both close it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace WaveExpress
{
	/// <summary>
	/// Help > About: names the program.
	/// </summary>
	public class About : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lbl_Name;
		private System.Windows.Forms.Label lbl_Description;
		private System.Windows.Forms.Button btn_Ok;

		public About()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.lbl_Name = new System.Windows.Forms.Label();
			this.lbl_Description = new System.Windows.Forms.Label();
			this.btn_Ok = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lbl_Name
			// 
			this.lbl_Name.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Bold);
			this.lbl_Name.Location = new System.Drawing.Point(16, 16);
			this.lbl_Name.Name = "lbl_Name";
			this.lbl_Name.Size = new System.Drawing.Size(300, 28);
			this.lbl_Name.Text = "WaveExpress";
			// 
			// lbl_Description
			// 
			this.lbl_Description.Location = new System.Drawing.Point(16, 52);
			this.lbl_Description.Name = "lbl_Description";
			this.lbl_Description.Size = new System.Drawing.Size(300, 36);
			this.lbl_Description.Text = "Waveform creation and editing for arbitrary waveform and function generators";
			// 
			// btn_Ok
			// 
			this.btn_Ok.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btn_Ok.Location = new System.Drawing.Point(236, 96);
			this.btn_Ok.Name = "btn_Ok";
			this.btn_Ok.Size = new System.Drawing.Size(80, 23);
			this.btn_Ok.Text = "&OK";
			// 
			// About
			// 
			this.AcceptButton = this.btn_Ok;
			this.CancelButton = this.btn_Ok;
			this.ClientSize = new System.Drawing.Size(332, 132);
			this.Controls.Add(this.lbl_Name);
			this.Controls.Add(this.lbl_Description);
			this.Controls.Add(this.btn_Ok);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "About";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "About WaveExpress";
			this.ResumeLayout(false);
		}
	}
}
