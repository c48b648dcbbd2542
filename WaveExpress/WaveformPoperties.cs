using System;
using System.Windows.Forms;

namespace WaveExpress
{
	/// <summary>
	/// Waveform properties: the instrument the waveforms are made for, their number of points,
	/// their clock and how the samples follow a change of the number of points (kept and padded
	/// with zeros or cut, linear interpolation, resampling). It shows the active Wave Book's values
	/// (MainForm.GetWaveformProperties) and OK hands the new ones to MainForm.SetWaveformProperties;
	/// the caller then resizes the book (MainForm.ResizeWaveform). It is also the Waveform page of
	/// WfmProperties.
	/// </summary>
	public class WaveformPoperties : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lbl_Instrument;
		private System.Windows.Forms.ComboBox cmb_Instrument;
		private System.Windows.Forms.Label lbl_Points;
		private System.Windows.Forms.TextBox txt_Points;
		private System.Windows.Forms.Label lbl_Clock;
		private System.Windows.Forms.TextBox txt_Clock;
		private System.Windows.Forms.GroupBox grp_Resample;
		private System.Windows.Forms.RadioButton rb_Pad;
		private System.Windows.Forms.RadioButton rb_Linear;
		private System.Windows.Forms.RadioButton rb_Resample;
		private System.Windows.Forms.Button btn_Ok;
		private System.Windows.Forms.Button btn_Cancel;
		private MainForm m_objMainForm;
		private ValidateUtil m_objValidateUtil = new ValidateUtil();

		public WaveformPoperties(MainForm p_objMainForm)
		{
			m_objMainForm = p_objMainForm;
			InitializeComponent();
			cmb_Instrument.Items.AddRange(Enum.GetNames(typeof(SSPL_INSTRUMENTS)));

			// The active waveform's own values stand until GetWaveformProperties, which needs the
			// main window's instrument to be a known model, gives them.
			Utils objUtils = new Utils();
			int nInstr = 0;
			long nSize = m_objMainForm.m_nWaveformSize;
			double dbSR = m_objMainForm.m_dbSR;
			WaveformView objView = m_objMainForm.ActiveMdiChild as WaveformView;
			if (objView != null && objView.GetDocument().GetWaveformSeries(objView.ActiveWaveform) != null)
			{
				WaveformSeries objSeries = objView.GetDocument().GetWaveformSeries(objView.ActiveWaveform);
				nInstr = objSeries.InstrumentID;
				nSize = objView.GetWaveformSize(objView.ActiveWaveform);
				dbSR = objSeries.m_dbSamplingRate;
			}
			m_objMainForm.GetWaveformProperties(ref nInstr, ref nSize, ref dbSR);

			cmb_Instrument.SelectedItem = objUtils.GetFullInstrumentNameFromID(nInstr);
			if (cmb_Instrument.SelectedIndex < 0)
				cmb_Instrument.SelectedIndex = 0;
			// A blank waveform is 1024 points while no size is set.
			txt_Points.Text = (nSize > 0 ? nSize : 1024).ToString();
			txt_Clock.Text = m_objValidateUtil.FormatValue(dbSR);
			rb_Pad.Checked = true;
		}

		private void InitializeComponent()
		{
			this.lbl_Instrument = new System.Windows.Forms.Label();
			this.cmb_Instrument = new System.Windows.Forms.ComboBox();
			this.lbl_Points = new System.Windows.Forms.Label();
			this.txt_Points = new System.Windows.Forms.TextBox();
			this.lbl_Clock = new System.Windows.Forms.Label();
			this.txt_Clock = new System.Windows.Forms.TextBox();
			this.grp_Resample = new System.Windows.Forms.GroupBox();
			this.rb_Pad = new System.Windows.Forms.RadioButton();
			this.rb_Linear = new System.Windows.Forms.RadioButton();
			this.rb_Resample = new System.Windows.Forms.RadioButton();
			this.btn_Ok = new System.Windows.Forms.Button();
			this.btn_Cancel = new System.Windows.Forms.Button();
			this.grp_Resample.SuspendLayout();
			this.SuspendLayout();
			// 
			// lbl_Instrument
			// 
			this.lbl_Instrument.Location = new System.Drawing.Point(16, 19);
			this.lbl_Instrument.Name = "lbl_Instrument";
			this.lbl_Instrument.Size = new System.Drawing.Size(120, 16);
			this.lbl_Instrument.Text = "&Instrument";
			// 
			// cmb_Instrument
			// 
			this.cmb_Instrument.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmb_Instrument.Location = new System.Drawing.Point(144, 16);
			this.cmb_Instrument.Name = "cmb_Instrument";
			this.cmb_Instrument.Size = new System.Drawing.Size(160, 21);
			// 
			// lbl_Points
			// 
			this.lbl_Points.Location = new System.Drawing.Point(16, 51);
			this.lbl_Points.Name = "lbl_Points";
			this.lbl_Points.Size = new System.Drawing.Size(120, 16);
			this.lbl_Points.Text = "&Points";
			// 
			// txt_Points
			// 
			this.txt_Points.Location = new System.Drawing.Point(144, 48);
			this.txt_Points.Name = "txt_Points";
			this.txt_Points.Size = new System.Drawing.Size(160, 20);
			// 
			// lbl_Clock
			// 
			this.lbl_Clock.Location = new System.Drawing.Point(16, 83);
			this.lbl_Clock.Name = "lbl_Clock";
			this.lbl_Clock.Size = new System.Drawing.Size(120, 16);
			this.lbl_Clock.Text = "&Clock (S/s)";
			// 
			// txt_Clock
			// 
			this.txt_Clock.Location = new System.Drawing.Point(144, 80);
			this.txt_Clock.Name = "txt_Clock";
			this.txt_Clock.Size = new System.Drawing.Size(160, 20);
			// 
			// grp_Resample
			// 
			this.grp_Resample.Controls.Add(this.rb_Pad);
			this.grp_Resample.Controls.Add(this.rb_Linear);
			this.grp_Resample.Controls.Add(this.rb_Resample);
			this.grp_Resample.Location = new System.Drawing.Point(16, 112);
			this.grp_Resample.Name = "grp_Resample";
			this.grp_Resample.Size = new System.Drawing.Size(288, 92);
			this.grp_Resample.Text = "When the points change";
			// 
			// rb_Pad
			// 
			this.rb_Pad.Location = new System.Drawing.Point(12, 20);
			this.rb_Pad.Name = "rb_Pad";
			this.rb_Pad.Size = new System.Drawing.Size(268, 20);
			this.rb_Pad.Text = "&Keep the samples (add zeros or cut)";
			// 
			// rb_Linear
			// 
			this.rb_Linear.Location = new System.Drawing.Point(12, 42);
			this.rb_Linear.Name = "rb_Linear";
			this.rb_Linear.Size = new System.Drawing.Size(268, 20);
			this.rb_Linear.Text = "&Linear interpolation";
			// 
			// rb_Resample
			// 
			this.rb_Resample.Location = new System.Drawing.Point(12, 64);
			this.rb_Resample.Name = "rb_Resample";
			this.rb_Resample.Size = new System.Drawing.Size(268, 20);
			this.rb_Resample.Text = "&Resample";
			// 
			// btn_Ok
			// 
			this.btn_Ok.Location = new System.Drawing.Point(136, 216);
			this.btn_Ok.Name = "btn_Ok";
			this.btn_Ok.Size = new System.Drawing.Size(80, 23);
			this.btn_Ok.Text = "&OK";
			this.btn_Ok.Click += new System.EventHandler(this.btn_Ok_Click);
			// 
			// btn_Cancel
			// 
			this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btn_Cancel.Location = new System.Drawing.Point(224, 216);
			this.btn_Cancel.Name = "btn_Cancel";
			this.btn_Cancel.Size = new System.Drawing.Size(80, 23);
			this.btn_Cancel.Text = "&Cancel";
			// 
			// WaveformPoperties
			// 
			this.AcceptButton = this.btn_Ok;
			this.CancelButton = this.btn_Cancel;
			this.ClientSize = new System.Drawing.Size(320, 252);
			this.Controls.Add(this.lbl_Instrument);
			this.Controls.Add(this.cmb_Instrument);
			this.Controls.Add(this.lbl_Points);
			this.Controls.Add(this.txt_Points);
			this.Controls.Add(this.lbl_Clock);
			this.Controls.Add(this.txt_Clock);
			this.Controls.Add(this.grp_Resample);
			this.Controls.Add(this.btn_Ok);
			this.Controls.Add(this.btn_Cancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "WaveformPoperties";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Waveform Properties";
			this.grp_Resample.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// Moves the fields (not the buttons) into p_objHost, a page of WfmProperties, whose
		/// buttons then close the dialog; this form itself is not shown.
		/// </summary>
		internal void ShowAsPage(Control p_objHost)
		{
			this.Controls.Remove(btn_Ok);
			this.Controls.Remove(btn_Cancel);
			Control[] aFields = new Control[this.Controls.Count];
			this.Controls.CopyTo(aFields, 0);
			p_objHost.Controls.AddRange(aFields);
		}

		/// <summary>
		/// Hands the values to the main window; false, after saying why, when the points or the
		/// clock are not a number above zero.
		/// </summary>
		internal bool ApplyProperties()
		{
			long nPoints = (long)m_objValidateUtil.GetValueFromString(txt_Points.Text);
			double dbSR = m_objValidateUtil.GetValueFromString(txt_Clock.Text);
			if (nPoints <= 0 || dbSR <= 0)
			{
				MessageBox.Show("The number of points and the clock must be numbers above zero.", "WaveExpress", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			int nInstr = (int)Enum.Parse(typeof(SSPL_INSTRUMENTS), (string)cmb_Instrument.SelectedItem);
			int nResample = rb_Linear.Checked ? 1 : (rb_Resample.Checked ? 2 : 0);
			m_objMainForm.SetWaveformProperties(nInstr, nPoints, dbSR, nResample);
			return true;
		}

		private void btn_Ok_Click(object sender, System.EventArgs e)
		{
			if (ApplyProperties())
				this.DialogResult = DialogResult.OK;
		}
	}
}
