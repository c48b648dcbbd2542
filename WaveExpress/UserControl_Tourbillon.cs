/*
 * A WinForms control that edits a waveform's horizontal settings (sampling rate, total points,
 * frequency, phase or delay, cycles, and duty cycle or pulse width) and passes each entry to the
 * validation helper of the StdWaveform host. SetParent must run before GetValues or any event
 * handler, because every handler uses the stored host. GetValues copies the host's values into the
 * boxes and adapts the duty-cycle and phase rows to the selected function name. For each editable
 * box, KeyPress filters keys through the helper and TextChanged clears or sets an error on the
 * host's errorProvider1. Validating stores the value and checks it, and setting e.Cancel on
 * failure keeps focus in the box; Validated then clears the error.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;

namespace WaveExpress
{
	public class UserControl_Tourbillon : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Label label_T_SR;
		private System.Windows.Forms.GroupBox groupBox_H_Tourbillon;
		private System.Windows.Forms.TextBox textBox_T_Cycles;
		private System.Windows.Forms.TextBox textBox_T_TotalPts;
		/// <summary>
		/// Disabled in the designer, so only code sets its text; its TextChanged handler still
		/// passes that text to the helper.
		/// </summary>
		private System.Windows.Forms.TextBox textBox_T_SamplingRate;
		private System.Windows.Forms.Label label_T_DutyCycle;
		private System.Windows.Forms.Label label_T_Cycles;
		private System.Windows.Forms.Label label_T_Phase;
		private System.Windows.Forms.Label label_T_RepFreq;
		private System.Windows.Forms.Label labe_T_TotalPts;
		private System.Windows.Forms.TextBox textBox_T_RepFreq;
		private System.Windows.Forms.TextBox textBox_T_Phase;
		private System.Windows.Forms.TextBox textBox_T_DutyCycle;
		private System.Windows.Forms.Label label_Unit_SR;
		private System.Windows.Forms.Label label_Unit_RepFreq;
		private System.Windows.Forms.Label label_Unit_Phase;
		private System.Windows.Forms.Label label_Unit_DutyCycle;
		/// <summary>
		/// Shared out-buffer for the helper's error text; every handler overwrites it, so it holds
		/// only the message from the last call.
		/// </summary>
		private string m_sErrorMsg;
		/// <summary>
		/// Category string returned by IsNumberOfPointsValid; the Validating handler branches on
		/// "less", "greater", "zero" and the empty string.
		/// </summary>
		private string m_sData;
		/// <summary>
		/// Holds the duty-cycle row; GetValues shows it only for "Square" and "Pulse".
		/// </summary>
		private System.Windows.Forms.Panel panel_Square_Pulse;
		/// <summary>
		/// Host form that owns the helper, the error provider and the labels this control updates;
		/// it is null until SetParent runs.
		/// </summary>
		private StdWaveform m_objStdWfm;
		/// <summary>
		/// Function name compared against "Sine", "Triangle", "Square" and "Pulse"; any other value
		/// skips the function-specific branches below.
		/// </summary>
		private string m_sFunctionSelected;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public UserControl_Tourbillon()
		{
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBox_H_Tourbillon = new System.Windows.Forms.GroupBox();
			this.panel_Square_Pulse = new System.Windows.Forms.Panel();
			this.label_T_DutyCycle = new System.Windows.Forms.Label();
			this.textBox_T_DutyCycle = new System.Windows.Forms.TextBox();
			this.label_Unit_DutyCycle = new System.Windows.Forms.Label();
			this.label_Unit_Phase = new System.Windows.Forms.Label();
			this.label_Unit_RepFreq = new System.Windows.Forms.Label();
			this.label_Unit_SR = new System.Windows.Forms.Label();
			this.textBox_T_Cycles = new System.Windows.Forms.TextBox();
			this.textBox_T_TotalPts = new System.Windows.Forms.TextBox();
			this.textBox_T_SamplingRate = new System.Windows.Forms.TextBox();
			this.label_T_Cycles = new System.Windows.Forms.Label();
			this.label_T_Phase = new System.Windows.Forms.Label();
			this.label_T_RepFreq = new System.Windows.Forms.Label();
			this.labe_T_TotalPts = new System.Windows.Forms.Label();
			this.label_T_SR = new System.Windows.Forms.Label();
			this.textBox_T_RepFreq = new System.Windows.Forms.TextBox();
			this.textBox_T_Phase = new System.Windows.Forms.TextBox();
			this.groupBox_H_Tourbillon.SuspendLayout();
			this.panel_Square_Pulse.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox_H_Tourbillon
			// 
			this.groupBox_H_Tourbillon.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(216)), ((System.Byte)(230)), ((System.Byte)(253)));
			this.groupBox_H_Tourbillon.Controls.Add(this.panel_Square_Pulse);
			this.groupBox_H_Tourbillon.Controls.Add(this.label_Unit_Phase);
			this.groupBox_H_Tourbillon.Controls.Add(this.label_Unit_RepFreq);
			this.groupBox_H_Tourbillon.Controls.Add(this.label_Unit_SR);
			this.groupBox_H_Tourbillon.Controls.Add(this.textBox_T_Cycles);
			this.groupBox_H_Tourbillon.Controls.Add(this.textBox_T_TotalPts);
			this.groupBox_H_Tourbillon.Controls.Add(this.textBox_T_SamplingRate);
			this.groupBox_H_Tourbillon.Controls.Add(this.label_T_Cycles);
			this.groupBox_H_Tourbillon.Controls.Add(this.label_T_Phase);
			this.groupBox_H_Tourbillon.Controls.Add(this.label_T_RepFreq);
			this.groupBox_H_Tourbillon.Controls.Add(this.labe_T_TotalPts);
			this.groupBox_H_Tourbillon.Controls.Add(this.label_T_SR);
			this.groupBox_H_Tourbillon.Controls.Add(this.textBox_T_RepFreq);
			this.groupBox_H_Tourbillon.Controls.Add(this.textBox_T_Phase);
			this.groupBox_H_Tourbillon.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.groupBox_H_Tourbillon.Location = new System.Drawing.Point(0, 0);
			this.groupBox_H_Tourbillon.Name = "groupBox_H_Tourbillon";
			this.groupBox_H_Tourbillon.Size = new System.Drawing.Size(313, 216);
			this.groupBox_H_Tourbillon.TabIndex = 6;
			this.groupBox_H_Tourbillon.TabStop = false;
			this.groupBox_H_Tourbillon.Text = "Horizontal";
			// 
			// panel_Square_Pulse
			// 
			this.panel_Square_Pulse.Controls.Add(this.label_T_DutyCycle);
			this.panel_Square_Pulse.Controls.Add(this.textBox_T_DutyCycle);
			this.panel_Square_Pulse.Controls.Add(this.label_Unit_DutyCycle);
			this.panel_Square_Pulse.Location = new System.Drawing.Point(8, 184);
			this.panel_Square_Pulse.Name = "panel_Square_Pulse";
			this.panel_Square_Pulse.Size = new System.Drawing.Size(272, 24);
			this.panel_Square_Pulse.TabIndex = 22;
			// 
			// label_T_DutyCycle
			// 
			this.label_T_DutyCycle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label_T_DutyCycle.Location = new System.Drawing.Point(8, 0);
			this.label_T_DutyCycle.Name = "label_T_DutyCycle";
			this.label_T_DutyCycle.Size = new System.Drawing.Size(100, 16);
			this.label_T_DutyCycle.TabIndex = 11;
			this.label_T_DutyCycle.Text = "Duty Cycle";
			// 
			// textBox_T_DutyCycle
			// 
			this.textBox_T_DutyCycle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.textBox_T_DutyCycle.Location = new System.Drawing.Point(144, 0);
			this.textBox_T_DutyCycle.Name = "textBox_T_DutyCycle";
			this.textBox_T_DutyCycle.TabIndex = 17;
			this.textBox_T_DutyCycle.Text = "";
			this.textBox_T_DutyCycle.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.textBox_T_DutyCycle.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_T_DutyCycle_KeyPress);
			this.textBox_T_DutyCycle.Validating += new System.ComponentModel.CancelEventHandler(this.textBox_T_DutyCycle_Validating);
			this.textBox_T_DutyCycle.Validated += new System.EventHandler(this.textBox_T_DutyCycle_Validated);
			this.textBox_T_DutyCycle.TextChanged += new System.EventHandler(this.textBox_T_DutyCycle_TextChanged);
			// 
			// label_Unit_DutyCycle
			// 
			this.label_Unit_DutyCycle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label_Unit_DutyCycle.Location = new System.Drawing.Point(248, 4);
			this.label_Unit_DutyCycle.Name = "label_Unit_DutyCycle";
			this.label_Unit_DutyCycle.Size = new System.Drawing.Size(32, 16);
			this.label_Unit_DutyCycle.TabIndex = 21;
			this.label_Unit_DutyCycle.Text = "%";
			// 
			// label_Unit_Phase
			// 
			this.label_Unit_Phase.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label_Unit_Phase.Location = new System.Drawing.Point(256, 122);
			this.label_Unit_Phase.Name = "label_Unit_Phase";
			this.label_Unit_Phase.Size = new System.Drawing.Size(48, 16);
			this.label_Unit_Phase.TabIndex = 20;
			this.label_Unit_Phase.Text = "degrees";
			// 
			// label_Unit_RepFreq
			// 
			this.label_Unit_RepFreq.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label_Unit_RepFreq.Location = new System.Drawing.Point(256, 91);
			this.label_Unit_RepFreq.Name = "label_Unit_RepFreq";
			this.label_Unit_RepFreq.Size = new System.Drawing.Size(32, 16);
			this.label_Unit_RepFreq.TabIndex = 19;
			this.label_Unit_RepFreq.Text = "Hz";
			// 
			// label_Unit_SR
			// 
			this.label_Unit_SR.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label_Unit_SR.Location = new System.Drawing.Point(256, 27);
			this.label_Unit_SR.Name = "label_Unit_SR";
			this.label_Unit_SR.Size = new System.Drawing.Size(32, 16);
			this.label_Unit_SR.TabIndex = 18;
			this.label_Unit_SR.Text = "S/s";
			// 
			// textBox_T_Cycles
			// 
			this.textBox_T_Cycles.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.textBox_T_Cycles.Location = new System.Drawing.Point(152, 152);
			this.textBox_T_Cycles.Name = "textBox_T_Cycles";
			this.textBox_T_Cycles.TabIndex = 16;
			this.textBox_T_Cycles.Text = "";
			this.textBox_T_Cycles.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.textBox_T_Cycles.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_T_Cycles_KeyPress);
			this.textBox_T_Cycles.Validating += new System.ComponentModel.CancelEventHandler(this.textBox_T_Cycles_Validating);
			this.textBox_T_Cycles.Validated += new System.EventHandler(this.textBox_T_Cycles_Validated);
			this.textBox_T_Cycles.TextChanged += new System.EventHandler(this.textBox_T_Cycles_TextChanged);
			// 
			// textBox_T_TotalPts
			// 
			this.textBox_T_TotalPts.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.textBox_T_TotalPts.Location = new System.Drawing.Point(152, 56);
			this.textBox_T_TotalPts.Name = "textBox_T_TotalPts";
			this.textBox_T_TotalPts.TabIndex = 13;
			this.textBox_T_TotalPts.Text = "";
			this.textBox_T_TotalPts.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.textBox_T_TotalPts.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_T_TotalPts_KeyPress);
			this.textBox_T_TotalPts.Validating += new System.ComponentModel.CancelEventHandler(this.textBox_T_TotalPts_Validating);
			this.textBox_T_TotalPts.Validated += new System.EventHandler(this.textBox_T_TotalPts_Validated);
			this.textBox_T_TotalPts.TextChanged += new System.EventHandler(this.textBox_T_TotalPts_TextChanged);
			// 
			// textBox_T_SamplingRate
			// 
			this.textBox_T_SamplingRate.Enabled = false;
			this.textBox_T_SamplingRate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.textBox_T_SamplingRate.Location = new System.Drawing.Point(152, 24);
			this.textBox_T_SamplingRate.Name = "textBox_T_SamplingRate";
			this.textBox_T_SamplingRate.TabIndex = 12;
			this.textBox_T_SamplingRate.Text = "";
			this.textBox_T_SamplingRate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.textBox_T_SamplingRate.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_T_SamplingRate_KeyPress);
			this.textBox_T_SamplingRate.TextChanged += new System.EventHandler(this.textBox_T_SamplingRate_TextChanged);
			// 
			// label_T_Cycles
			// 
			this.label_T_Cycles.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label_T_Cycles.Location = new System.Drawing.Point(16, 152);
			this.label_T_Cycles.Name = "label_T_Cycles";
			this.label_T_Cycles.Size = new System.Drawing.Size(100, 16);
			this.label_T_Cycles.TabIndex = 10;
			this.label_T_Cycles.Text = "Cycles";
			// 
			// label_T_Phase
			// 
			this.label_T_Phase.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label_T_Phase.Location = new System.Drawing.Point(16, 120);
			this.label_T_Phase.Name = "label_T_Phase";
			this.label_T_Phase.Size = new System.Drawing.Size(100, 16);
			this.label_T_Phase.TabIndex = 9;
			this.label_T_Phase.Text = "Phase";
			// 
			// label_T_RepFreq
			// 
			this.label_T_RepFreq.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label_T_RepFreq.Location = new System.Drawing.Point(16, 88);
			this.label_T_RepFreq.Name = "label_T_RepFreq";
			this.label_T_RepFreq.Size = new System.Drawing.Size(100, 16);
			this.label_T_RepFreq.TabIndex = 8;
			this.label_T_RepFreq.Text = "Frequency";
			// 
			// labe_T_TotalPts
			// 
			this.labe_T_TotalPts.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labe_T_TotalPts.Location = new System.Drawing.Point(16, 56);
			this.labe_T_TotalPts.Name = "labe_T_TotalPts";
			this.labe_T_TotalPts.Size = new System.Drawing.Size(120, 16);
			this.labe_T_TotalPts.TabIndex = 7;
			this.labe_T_TotalPts.Text = "Total Number of Points";
			// 
			// label_T_SR
			// 
			this.label_T_SR.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label_T_SR.Location = new System.Drawing.Point(16, 24);
			this.label_T_SR.Name = "label_T_SR";
			this.label_T_SR.Size = new System.Drawing.Size(100, 16);
			this.label_T_SR.TabIndex = 6;
			this.label_T_SR.Text = "Sampling Rate";
			// 
			// textBox_T_RepFreq
			// 
			this.textBox_T_RepFreq.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.textBox_T_RepFreq.Location = new System.Drawing.Point(152, 88);
			this.textBox_T_RepFreq.Name = "textBox_T_RepFreq";
			this.textBox_T_RepFreq.TabIndex = 14;
			this.textBox_T_RepFreq.Text = "";
			this.textBox_T_RepFreq.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.textBox_T_RepFreq.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_T_RepFreq_KeyPress);
			this.textBox_T_RepFreq.Validating += new System.ComponentModel.CancelEventHandler(this.textBox_T_RepFreq_Validating);
			this.textBox_T_RepFreq.Validated += new System.EventHandler(this.textBox_T_RepFreq_Validated);
			this.textBox_T_RepFreq.TextChanged += new System.EventHandler(this.textBox_T_RepFreq_TextChanged);
			// 
			// textBox_T_Phase
			// 
			this.textBox_T_Phase.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.textBox_T_Phase.Location = new System.Drawing.Point(152, 120);
			this.textBox_T_Phase.Name = "textBox_T_Phase";
			this.textBox_T_Phase.TabIndex = 15;
			this.textBox_T_Phase.Text = "";
			this.textBox_T_Phase.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.textBox_T_Phase.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_T_Phase_KeyPress);
			this.textBox_T_Phase.Validating += new System.ComponentModel.CancelEventHandler(this.textBox_T_Phase_Validating);
			this.textBox_T_Phase.Validated += new System.EventHandler(this.textBox_T_Phase_Validated);
			this.textBox_T_Phase.TextChanged += new System.EventHandler(this.textBox_T_Phase_TextChanged);
			// 
			// UserControl_Tourbillon
			// 
			this.Controls.Add(this.groupBox_H_Tourbillon);
			this.Name = "UserControl_Tourbillon";
			this.Size = new System.Drawing.Size(313, 216);
			this.groupBox_H_Tourbillon.ResumeLayout(false);
			this.panel_Square_Pulse.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Stores the host and the function name that GetValues and the handlers rely on; call it
		/// again if the function changes.
		/// </summary>
		public void SetParent(StdWaveform p_objStdWfm,string p_sFunctionSelected)
		{
			try
			{
				this.m_objStdWfm = p_objStdWfm;
				this.m_sFunctionSelected =p_sFunctionSelected;
				
			}
			catch
			{
				Trace.WriteLine("Exception in SetParent");
			}
		}

		/// <summary>
		/// Assigning Text here raises each box's TextChanged, so loading values also pushes them
		/// back into the helper. For example, setting total points runs SetTotalNumOfPoints and
		/// rewrites the sampling rate box from the host. An unrecognised function name leaves the
		/// panel visibility and labels as they were.
		/// </summary>
		public void GetValues()
		{
			try
			{
				textBox_T_SamplingRate.Text = m_objStdWfm.m_objValidateUtil.FormatValue(m_objStdWfm.SamplingRate);
				textBox_T_TotalPts.Text = m_objStdWfm.m_objValidateUtil.FormatValue(m_objStdWfm.Totalpoints);
				textBox_T_RepFreq.Text = m_objStdWfm.m_objValidateUtil.FormatValue(m_objStdWfm.Frequency);
				// Phase and cycles use ToString, whereas the rate, point and frequency values go
				// through FormatValue.
				textBox_T_Phase.Text = m_objStdWfm.Phase.ToString();
				textBox_T_Cycles.Text = m_objStdWfm.Cycles.ToString();

				//Function specific default values
				switch(m_sFunctionSelected)
				{
					case "Sine":
					case "Triangle":
						panel_Square_Pulse.Visible = false;
						label_T_Phase.Text = "Phase";
						label_Unit_Phase.Text = "degrees";
						break;
					case "Square":
						panel_Square_Pulse.Visible = true;
						label_T_Phase.Text = "Phase";
						label_Unit_Phase.Text = "degrees";
						textBox_T_DutyCycle.Text = m_objStdWfm.DutyCycle.ToString();
						break;
					// For Pulse the phase box holds a delay in points and the duty-cycle box holds
					// a pulse width, so both captions and units change.
					case "Pulse":
						panel_Square_Pulse.Visible = true;
						label_T_DutyCycle.Text = "Pulse Width(50%)";
						label_Unit_DutyCycle.Text = "Pts";
						label_T_Phase.Text = "Delay";
						label_Unit_Phase.Text = "Pts";
						textBox_T_DutyCycle.Text = m_objStdWfm.PulseWidth.ToString();
						break;
					
				}
			}
			catch
			{
				Trace.WriteLine("Exception in GetValues()");
			}
		}

		#region Event Handlers
		/// <summary>
		/// Stores the point count on every edit, not only on leaving the box. The error is cleared
		/// first so that only a fresh failure is shown.
		/// </summary>
		private void textBox_T_TotalPts_TextChanged(object sender, System.EventArgs e)
		{
			//Set the total number of points
			m_objStdWfm.errorProvider1.SetError(textBox_T_TotalPts, "");
			try
			{
				if(!m_objStdWfm.m_objValidateUtil.SetTotalNumOfPoints(textBox_T_TotalPts.Text, out m_sErrorMsg))
				{
					m_objStdWfm.errorProvider1.SetError(textBox_T_TotalPts, m_sErrorMsg);
				}
				// Reads SamplingRate back from the host after the store; writing it to the box
				// fires that box's TextChanged, which passes it to the helper.
				textBox_T_SamplingRate.Text = m_objStdWfm.m_objValidateUtil.FormatValue(m_objStdWfm.SamplingRate);
				m_objStdWfm.label_Point_count.Text = "Total Points         : " + m_objStdWfm.m_objValidateUtil.FormatValue(m_objStdWfm.m_objValidateUtil.GetTotalNumOfPoints());
			}
			catch
			{
				Trace.WriteLine("Exception in TotalPts textchanged - StdUserCtrl");
			}
		}

		/// <summary>
		/// Stores the value again, then classifies the count. "less" shows the host's padding panel
		/// without blocking focus. "greater", "zero" and the empty string cancel and flag the box.
		/// Any other category hides the padding panel. When the check passes, the padding panel's
		/// visibility is left as it was.
		/// </summary>
		private void textBox_T_TotalPts_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				if(!m_objStdWfm.m_objValidateUtil.SetTotalNumOfPoints(textBox_T_TotalPts.Text, out m_sErrorMsg))
				{
					e.Cancel = true;
					m_objStdWfm.errorProvider1.SetError(textBox_T_TotalPts, m_sErrorMsg);
				}

				//Validate the number of points.
				if(!m_objStdWfm.m_objValidateUtil.IsNumberOfPointsValid(out m_sErrorMsg, out m_sData))
				{
					if(m_sData == "less")
						m_objStdWfm.panel_padding.Visible = true;
					else if(m_sData == "greater" || m_sData == "" || m_sData == "zero")
					{
						e.Cancel = true;
						m_objStdWfm.errorProvider1.SetError(textBox_T_TotalPts, m_sErrorMsg);
					}
					else
						m_objStdWfm.panel_padding.Visible = false;
				}
				m_objStdWfm.label_Point_count.Text = "Total Points         : " + m_objStdWfm.m_objValidateUtil.FormatValue(m_objStdWfm.m_objValidateUtil.GetTotalNumOfPoints());
			}
			catch
			{
				Trace.WriteLine("exception in textBox_T_TotalPts_Validating");
			}
		}
	
		private void textBox_T_TotalPts_Validated(object sender, System.EventArgs e)
		{
			m_objStdWfm.errorProvider1.SetError(textBox_T_TotalPts,"");				
		}

		/// <summary>
		/// Stores the frequency on each edit and flags a parse failure at once.
		/// </summary>
		private void textBox_T_RepFreq_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				//Set the Repetition frequency
				m_objStdWfm.errorProvider1.SetError(textBox_T_RepFreq, "");
				if(!m_objStdWfm.m_objValidateUtil.SetFrequencyValue(textBox_T_RepFreq.Text, out m_sErrorMsg))
				{
					m_objStdWfm.errorProvider1.SetError(textBox_T_RepFreq, m_sErrorMsg);
				}
			}
			catch
			{
				Trace.WriteLine("exception in textBox_T_RepFreq_TextChanged");
			}
		}
		
		/// <summary>
		/// Both checks run even if the first one fails, so the second message replaces the first on
		/// the error provider.
		/// </summary>
		private void textBox_T_RepFreq_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				if(!m_objStdWfm.m_objValidateUtil.SetFrequencyValue(textBox_T_RepFreq.Text, out m_sErrorMsg))
				{
					e.Cancel = true;
					m_objStdWfm.errorProvider1.SetError(textBox_T_RepFreq, m_sErrorMsg);
				}

				//Validate frequency
				if(!m_objStdWfm.m_objValidateUtil.IsFrequencyValid(out m_sErrorMsg))
				{
					e.Cancel = true;
					m_objStdWfm.errorProvider1.SetError(textBox_T_RepFreq, m_sErrorMsg);
				}
			}
			catch
			{
				Trace.WriteLine("exception in textBox_T_RepFreq_Validating");
			}
		}

		private void textBox_T_RepFreq_Validated(object sender, System.EventArgs e)
		{
			m_objStdWfm.errorProvider1.SetError(textBox_T_RepFreq, "");
		}

		/// <summary>
		/// Only clears the error; the phase or delay value is stored during Validating.
		/// </summary>
		private void textBox_T_Phase_TextChanged(object sender, System.EventArgs e)
		{
			m_objStdWfm.errorProvider1.SetError(textBox_T_Phase, "");
		}
	
		/// <summary>
		/// Sine, Square and Triangle treat the box as a phase; Pulse treats it as a delay in
		/// points. Any other function name runs no check.
		/// </summary>
		private void textBox_T_Phase_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				if(m_sFunctionSelected == "Square" || m_sFunctionSelected == "Sine" || m_sFunctionSelected == "Triangle")
				{
					if(!m_objStdWfm.m_objValidateUtil.SetPhaseValue(textBox_T_Phase.Text, out m_sErrorMsg))
					{
						e.Cancel = true;
						m_objStdWfm.errorProvider1.SetError(textBox_T_Phase, m_sErrorMsg);
					}

					//Validate the phase
					if(!m_objStdWfm.m_objValidateUtil.IsPhaseValid(textBox_T_Phase.Text, out m_sErrorMsg))
					{
						e.Cancel = true;
						m_objStdWfm.errorProvider1.SetError(textBox_T_Phase, m_sErrorMsg);
					}
				}
				else if(m_sFunctionSelected == "Pulse")
				{
					if(!m_objStdWfm.m_objValidateUtil.SetDelayValue(textBox_T_Phase.Text, out m_sErrorMsg))
					{
						e.Cancel = true;
						m_objStdWfm.errorProvider1.SetError(textBox_T_Phase, m_sErrorMsg);
					}

					//Validate the delay
					if(!m_objStdWfm.m_objValidateUtil.IsDelayValid(textBox_T_Phase.Text, out m_sErrorMsg))
					{
						e.Cancel = true;
						m_objStdWfm.errorProvider1.SetError(textBox_T_Phase, m_sErrorMsg);
					}
				}
			}
			catch
			{
				Trace.WriteLine("Exception in textBox_T_Phase_Validating");
			}
		}

		private void textBox_T_Phase_Validated(object sender, System.EventArgs e)
		{
			m_objStdWfm.errorProvider1.SetError(textBox_T_Phase, "");
		}

		/// <summary>
		/// Also clears the total-points error, because IsPointsPerCycleValid places its failure on
		/// that box and the cycle count can affect it.
		/// </summary>
		private void textBox_T_Cycles_TextChanged(object sender, System.EventArgs e)
		{
			m_objStdWfm.errorProvider1.SetError(textBox_T_TotalPts, "");
			m_objStdWfm.errorProvider1.SetError(textBox_T_Cycles,"");
		}

		private void textBox_T_Cycles_Validated(object sender, System.EventArgs e)
		{
			m_objStdWfm.errorProvider1.SetError(textBox_T_Cycles,"");
		}

		/// <summary>
		/// Stores the cycle count; there is no separate range check here as there is for frequency
		/// or phase.
		/// </summary>
		private void textBox_T_Cycles_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				if(!m_objStdWfm.m_objValidateUtil.SetCycleValue(textBox_T_Cycles.Text, out m_sErrorMsg))
				{
					e.Cancel = true;
					m_objStdWfm.errorProvider1.SetError(textBox_T_Cycles, m_sErrorMsg);
				}
			}
			catch
			{
				Trace.WriteLine("Exception in textBox_T_Cycles_Validating,userctrl");
			}
		}

		private void textBox_T_DutyCycle_TextChanged(object sender, System.EventArgs e)
		{
			m_objStdWfm.errorProvider1.SetError(textBox_T_DutyCycle, "");
		}
	
		/// <summary>
		/// The same box holds the duty cycle for Square and the pulse width for Pulse; other
		/// functions skip validation.
		/// </summary>
		private void textBox_T_DutyCycle_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				if(m_sFunctionSelected == "Square")
				{
					if(!m_objStdWfm.m_objValidateUtil.SetDutyCycleValue(textBox_T_DutyCycle.Text, out m_sErrorMsg))
					{
						e.Cancel = true;
						m_objStdWfm.errorProvider1.SetError(textBox_T_DutyCycle, m_sErrorMsg);
					}
				}
				else if(m_sFunctionSelected == "Pulse")
				{
					if(!m_objStdWfm.m_objValidateUtil.SetPulseWidthValue(textBox_T_DutyCycle.Text, out m_sErrorMsg))
					{
						e.Cancel = true;
						m_objStdWfm.errorProvider1.SetError(textBox_T_DutyCycle, m_sErrorMsg);
					}
				
				}
			}
			catch
			{
				Trace.WriteLine("Exception in textBox_T_DutyCycle_Validating,userctrl");
			}
		}

		private void textBox_T_DutyCycle_Validated(object sender, System.EventArgs e)
		{
			m_objStdWfm.errorProvider1.SetError(textBox_T_DutyCycle,"");
		}

		/// <summary>
		/// Called only when code writes the disabled box, for example from GetValues or the
		/// total-points handler.
		/// </summary>
		private void textBox_T_SamplingRate_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				if(!m_objStdWfm.m_objValidateUtil.SetSamplingRateValue(textBox_T_SamplingRate.Text, out m_sErrorMsg))
				{
					m_objStdWfm.errorProvider1.SetError(textBox_T_SamplingRate, m_sErrorMsg);
				}
			}
			catch
			{
				Trace.WriteLine("Exception in textBox_T_SamplingRate_TextChanged,userctrl");
			}
		}

		/// <summary>
		/// Passes the caret position and the current text so the helper can judge the key in
		/// context. Any rejection has to happen through e inside the helper.
		/// </summary>
		private void textBox_T_RepFreq_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			try
			{
				int nSelectionStart = textBox_T_RepFreq.SelectionStart;
				m_objStdWfm.m_objValidateUtil.IsValidKeyPressforFreq(e,nSelectionStart,textBox_T_RepFreq.Text);
			}
			catch
			{
				Trace.WriteLine("exception in textBox_T_RepFreq_KeyPress");
			}
		}

		/// <summary>
		/// Reuses the frequency key rules for the sampling rate.
		/// </summary>
		private void textBox_T_SamplingRate_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			try
			{
				int nSelectionStart = textBox_T_SamplingRate.SelectionStart;
				m_objStdWfm.m_objValidateUtil.IsValidKeyPressforFreq(e,nSelectionStart,textBox_T_SamplingRate.Text);
			}
			catch
			{
				Trace.WriteLine("exception in textBox_T_SamplingRate_KeyPress");
			}
		}

		private void textBox_T_TotalPts_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			try
			{
				int nSelectionStart = textBox_T_TotalPts.SelectionStart;
				m_objStdWfm.m_objValidateUtil.IsValidKeyPressForPoints(e,nSelectionStart,textBox_T_TotalPts.Text);
			}
			catch
			{
				Trace.WriteLine("exception in textBox_T_TotalPts_KeyPress");
			}
		}

		/// <summary>
		/// Phase rules receive only the caret position, not the current text.
		/// </summary>
		private void textBox_T_Phase_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			try
			{
				int nSelectionStart = textBox_T_Phase.SelectionStart;
				m_objStdWfm.m_objValidateUtil.IsValidKeyPressforPhase(e,nSelectionStart);
			}
			catch
			{
				Trace.WriteLine("exception in textBox_T_Phase_KeyPress");
			}
		}

		private void textBox_T_Cycles_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			try
			{
				int nSelectionStart = textBox_T_Cycles.SelectionStart;
				m_objStdWfm.m_objValidateUtil.IsValidKeyPress(e,nSelectionStart);
			}
			catch
			{
				Trace.WriteLine("exception in textBox_T_Cycles_KeyPress");
			}
		}

		/// <summary>
		/// Square uses the duty-cycle key rules, Pulse uses the generic rules, and other functions
		/// apply no key filtering.
		/// </summary>
		private void textBox_T_DutyCycle_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			try
			{
				int nSelectionStart = textBox_T_DutyCycle.SelectionStart;
				if(m_sFunctionSelected == "Square")
				{
					m_objStdWfm.m_objValidateUtil.IsValidKeyPressforDutyCycle(e,nSelectionStart);
				}
				else if(m_sFunctionSelected == "Pulse")
				{
					m_objStdWfm.m_objValidateUtil.IsValidKeyPress(e,nSelectionStart);
				}
			}
			catch
			{
				Trace.WriteLine("exception in textBox_T_DutyCycle_KeyPress");
			}
		}

		#endregion
		
		/// <summary>
		/// Returns false and flags the total-points box when the helper rejects the
		/// points-per-cycle ratio. A true result does not clear an earlier error on that box.
		/// </summary>
		public bool IsPointsPerCycleValid()
		{
			if(!m_objStdWfm.m_objValidateUtil.IsPointsPerCycleValid(out m_sErrorMsg))
			{
				m_objStdWfm.errorProvider1.SetError(textBox_T_TotalPts, m_sErrorMsg);
				return false;
			}
			return true;
		}
	}
}
