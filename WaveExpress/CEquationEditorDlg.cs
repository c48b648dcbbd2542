/*
 * A modal editor that turns an equation into waveform data. SetInstrument chooses a validator
 * object for the instrument. That object filters keystrokes, stores the parsed rate and points,
 * checks their limits, and supplies the default field values. The OK handler checks the fields in
 * a fixed order, writes the editor text to m_sEquFile, and compiles that file into newly allocated
 * arrays. Only after a successful compile does it change the document's last series and the
 * document's size and rate. Sending to the instrument is optional and comes last.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace WaveExpress
{
	/// <summary>
	/// Equation editor: the equation text, the sampling rate and the total points (the range is
	/// points over rate), checked by the instrument's *EquValidate class, written to an equation
	/// file (.equ) and compiled through ArbEquInterface.WaveformEqu into the last waveform of the
	/// document (the one MainForm.New added). A compile error shows its line and keeps the dialog
	/// open; Cancel leaves the document untouched and MainForm removes it.
	/// </summary>
	public class CEquationEditorDlg : System.Windows.Forms.Form
	{
		/// <summary>
		/// Public, and passed by ref to InvokeWaveformProperties_Ex, so that call may replace the
		/// document this dialog edits.
		/// </summary>
		public CalibMDIDoc m_objDoc;

		private MainForm m_objMainForm;
		/// <summary>
		/// Enables the Send check box, and stops a change made in Properties from switching the
		/// instrument.
		/// </summary>
		private bool m_bConnected;
		private string m_sInstrName;
		/// <summary>
		/// Assigned in the constructor through SetInstrument before any handler runs. The key
		/// handlers call it without a null test, and OK reads the parsed rate and points back from
		/// it.
		/// </summary>
		private EquValidateUtil m_objEquValidate;
		/// <summary>
		/// The equation file compiled: one opened or saved by the user, else one in the temporary
		/// folder.
		/// </summary>
		private string m_sEquFile;

		private System.Windows.Forms.ErrorProvider errorProvider1;
		private System.Windows.Forms.Label label_InstrCaption;
		private System.Windows.Forms.Label label_Instrument;
		private System.Windows.Forms.Button btn_Properties;
		private System.Windows.Forms.GroupBox groupBox_Settings;
		private System.Windows.Forms.Label label_SamplingRate;
		private System.Windows.Forms.TextBox textBox_SamplingRate;
		private System.Windows.Forms.Label label_UnitSR;
		private System.Windows.Forms.Label label_Points;
		private System.Windows.Forms.TextBox textBox_Points;
		private System.Windows.Forms.Label label_Range;
		private System.Windows.Forms.TextBox textBox_Range;
		private System.Windows.Forms.Label label_UnitRange;
		private System.Windows.Forms.Label label_Equation;
		private System.Windows.Forms.TextBox textBox_Equation;
		private System.Windows.Forms.Label label_Status;
		private System.Windows.Forms.Button btn_Open;
		private System.Windows.Forms.Button btn_SaveAs;
		private System.Windows.Forms.CheckBox checkBox_Send;
		private System.Windows.Forms.Button btn_OK;
		private System.Windows.Forms.Button btn_Cancel;
		private System.Windows.Forms.Button btn_Help;

		/// <summary>
		/// The instrument is the connected one, else the one chosen in the waveform properties
		/// (MainForm.InstrName).
		/// </summary>
		public CEquationEditorDlg(CalibMDIDoc p_objDoc, MainForm p_objMainForm, bool p_bConnected, string p_sInstrName)
		{
			// Must run first, because SetInstrument writes into the label and the text boxes it
			// creates.
			InitializeComponent();
			m_objDoc = p_objDoc;
			m_objMainForm = p_objMainForm;
			m_bConnected = p_bConnected;
			checkBox_Send.Enabled = p_bConnected;
			m_sEquFile = Path.Combine(Path.GetTempPath(), "WaveBook" + p_objDoc.docID.ToString() + ".equ");
			// An empty or null connected name also falls back to MainForm.InstrName.
			SetInstrument(p_bConnected && !string.IsNullOrEmpty(p_sInstrName) ? p_sInstrName : p_objMainForm.InstrName);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// The rate and points boxes share one TextChanged handler. The range box is read-only and
		/// out of the tab order because it is always computed.
		/// </summary>
		private void InitializeComponent()
		{
			Color objButton = Color.FromArgb(((System.Byte)(165)), ((System.Byte)(187)), ((System.Byte)(225)));
			this.errorProvider1 = new System.Windows.Forms.ErrorProvider();
			this.label_InstrCaption = new System.Windows.Forms.Label();
			this.label_Instrument = new System.Windows.Forms.Label();
			this.btn_Properties = new System.Windows.Forms.Button();
			this.groupBox_Settings = new System.Windows.Forms.GroupBox();
			this.label_SamplingRate = new System.Windows.Forms.Label();
			this.textBox_SamplingRate = new System.Windows.Forms.TextBox();
			this.label_UnitSR = new System.Windows.Forms.Label();
			this.label_Points = new System.Windows.Forms.Label();
			this.textBox_Points = new System.Windows.Forms.TextBox();
			this.label_Range = new System.Windows.Forms.Label();
			this.textBox_Range = new System.Windows.Forms.TextBox();
			this.label_UnitRange = new System.Windows.Forms.Label();
			this.label_Equation = new System.Windows.Forms.Label();
			this.textBox_Equation = new System.Windows.Forms.TextBox();
			this.label_Status = new System.Windows.Forms.Label();
			this.btn_Open = new System.Windows.Forms.Button();
			this.btn_SaveAs = new System.Windows.Forms.Button();
			this.checkBox_Send = new System.Windows.Forms.CheckBox();
			this.btn_OK = new System.Windows.Forms.Button();
			this.btn_Cancel = new System.Windows.Forms.Button();
			this.btn_Help = new System.Windows.Forms.Button();
			this.groupBox_Settings.SuspendLayout();
			this.SuspendLayout();
			// 
			// errorProvider1
			// 
			this.errorProvider1.ContainerControl = this;
			// 
			// label_InstrCaption
			// 
			this.label_InstrCaption.Location = new System.Drawing.Point(16, 19);
			this.label_InstrCaption.Name = "label_InstrCaption";
			this.label_InstrCaption.Size = new System.Drawing.Size(80, 16);
			this.label_InstrCaption.Text = "Instrument";
			// 
			// label_Instrument
			// 
			this.label_Instrument.Location = new System.Drawing.Point(104, 19);
			this.label_Instrument.Name = "label_Instrument";
			this.label_Instrument.Size = new System.Drawing.Size(120, 16);
			// 
			// btn_Properties
			// 
			this.btn_Properties.BackColor = objButton;
			this.btn_Properties.Location = new System.Drawing.Point(360, 15);
			this.btn_Properties.Name = "btn_Properties";
			this.btn_Properties.Size = new System.Drawing.Size(88, 23);
			this.btn_Properties.TabIndex = 0;
			this.btn_Properties.Text = "&Properties...";
			this.btn_Properties.Click += new System.EventHandler(this.btn_Properties_Click);
			// 
			// groupBox_Settings
			// 
			this.groupBox_Settings.Controls.Add(this.label_SamplingRate);
			this.groupBox_Settings.Controls.Add(this.textBox_SamplingRate);
			this.groupBox_Settings.Controls.Add(this.label_UnitSR);
			this.groupBox_Settings.Controls.Add(this.label_Points);
			this.groupBox_Settings.Controls.Add(this.textBox_Points);
			this.groupBox_Settings.Controls.Add(this.label_Range);
			this.groupBox_Settings.Controls.Add(this.textBox_Range);
			this.groupBox_Settings.Controls.Add(this.label_UnitRange);
			this.groupBox_Settings.Location = new System.Drawing.Point(16, 48);
			this.groupBox_Settings.Name = "groupBox_Settings";
			this.groupBox_Settings.Size = new System.Drawing.Size(432, 104);
			this.groupBox_Settings.TabIndex = 1;
			this.groupBox_Settings.TabStop = false;
			this.groupBox_Settings.Text = "Settings";
			// 
			// label_SamplingRate
			// 
			this.label_SamplingRate.Location = new System.Drawing.Point(16, 24);
			this.label_SamplingRate.Name = "label_SamplingRate";
			this.label_SamplingRate.Size = new System.Drawing.Size(136, 16);
			this.label_SamplingRate.Text = "Sampling Rate";
			// 
			// textBox_SamplingRate
			// 
			this.textBox_SamplingRate.Location = new System.Drawing.Point(160, 21);
			this.textBox_SamplingRate.Name = "textBox_SamplingRate";
			this.textBox_SamplingRate.Size = new System.Drawing.Size(100, 20);
			this.textBox_SamplingRate.TabIndex = 0;
			this.textBox_SamplingRate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.textBox_SamplingRate.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_SamplingRate_KeyPress);
			this.textBox_SamplingRate.TextChanged += new System.EventHandler(this.textBox_Settings_TextChanged);
			// 
			// label_UnitSR
			// 
			this.label_UnitSR.Location = new System.Drawing.Point(264, 24);
			this.label_UnitSR.Name = "label_UnitSR";
			this.label_UnitSR.Size = new System.Drawing.Size(40, 16);
			this.label_UnitSR.Text = "S/s";
			// 
			// label_Points
			// 
			this.label_Points.Location = new System.Drawing.Point(16, 50);
			this.label_Points.Name = "label_Points";
			this.label_Points.Size = new System.Drawing.Size(136, 16);
			this.label_Points.Text = "Total Number of Points";
			// 
			// textBox_Points
			// 
			this.textBox_Points.Location = new System.Drawing.Point(160, 47);
			this.textBox_Points.Name = "textBox_Points";
			this.textBox_Points.Size = new System.Drawing.Size(100, 20);
			this.textBox_Points.TabIndex = 1;
			this.textBox_Points.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.textBox_Points.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_Points_KeyPress);
			this.textBox_Points.TextChanged += new System.EventHandler(this.textBox_Settings_TextChanged);
			// 
			// label_Range
			// 
			this.label_Range.Location = new System.Drawing.Point(16, 76);
			this.label_Range.Name = "label_Range";
			this.label_Range.Size = new System.Drawing.Size(136, 16);
			this.label_Range.Text = "Range";
			// 
			// textBox_Range
			// 
			this.textBox_Range.Location = new System.Drawing.Point(160, 73);
			this.textBox_Range.Name = "textBox_Range";
			this.textBox_Range.ReadOnly = true;
			this.textBox_Range.Size = new System.Drawing.Size(100, 20);
			this.textBox_Range.TabStop = false;
			this.textBox_Range.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// label_UnitRange
			// 
			this.label_UnitRange.Location = new System.Drawing.Point(264, 76);
			this.label_UnitRange.Name = "label_UnitRange";
			this.label_UnitRange.Size = new System.Drawing.Size(40, 16);
			this.label_UnitRange.Text = "s";
			// 
			// label_Equation
			// 
			this.label_Equation.Location = new System.Drawing.Point(16, 164);
			this.label_Equation.Name = "label_Equation";
			this.label_Equation.Size = new System.Drawing.Size(200, 16);
			this.label_Equation.Text = "Equation";
			// 
			// textBox_Equation
			// 
			this.textBox_Equation.AcceptsReturn = true;
			this.textBox_Equation.Font = new System.Drawing.Font("Courier New", 9F);
			this.textBox_Equation.HideSelection = false;
			this.textBox_Equation.Location = new System.Drawing.Point(16, 184);
			this.textBox_Equation.Multiline = true;
			this.textBox_Equation.Name = "textBox_Equation";
			this.textBox_Equation.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.textBox_Equation.Size = new System.Drawing.Size(432, 200);
			this.textBox_Equation.TabIndex = 2;
			this.textBox_Equation.WordWrap = false;
			this.textBox_Equation.TextChanged += new System.EventHandler(this.textBox_Equation_TextChanged);
			// 
			// label_Status
			// 
			this.label_Status.ForeColor = System.Drawing.Color.DarkRed;
			this.label_Status.Location = new System.Drawing.Point(16, 390);
			this.label_Status.Name = "label_Status";
			this.label_Status.Size = new System.Drawing.Size(432, 16);
			// 
			// btn_Open
			// 
			this.btn_Open.BackColor = objButton;
			this.btn_Open.Location = new System.Drawing.Point(16, 412);
			this.btn_Open.Name = "btn_Open";
			this.btn_Open.Size = new System.Drawing.Size(80, 23);
			this.btn_Open.TabIndex = 3;
			this.btn_Open.Text = "Op&en...";
			this.btn_Open.Click += new System.EventHandler(this.btn_Open_Click);
			// 
			// btn_SaveAs
			// 
			this.btn_SaveAs.BackColor = objButton;
			this.btn_SaveAs.Location = new System.Drawing.Point(104, 412);
			this.btn_SaveAs.Name = "btn_SaveAs";
			this.btn_SaveAs.Size = new System.Drawing.Size(80, 23);
			this.btn_SaveAs.TabIndex = 4;
			this.btn_SaveAs.Text = "&Save As...";
			this.btn_SaveAs.Click += new System.EventHandler(this.btn_SaveAs_Click);
			// 
			// checkBox_Send
			// 
			this.checkBox_Send.Location = new System.Drawing.Point(216, 414);
			this.checkBox_Send.Name = "checkBox_Send";
			this.checkBox_Send.Size = new System.Drawing.Size(232, 20);
			this.checkBox_Send.TabIndex = 5;
			this.checkBox_Send.Text = "Send to the connected instrument";
			// 
			// btn_OK
			// 
			this.btn_OK.BackColor = objButton;
			this.btn_OK.Location = new System.Drawing.Point(184, 448);
			this.btn_OK.Name = "btn_OK";
			this.btn_OK.Size = new System.Drawing.Size(80, 23);
			this.btn_OK.TabIndex = 6;
			this.btn_OK.Text = "&OK";
			this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
			// 
			// btn_Cancel
			// 
			this.btn_Cancel.BackColor = objButton;
			this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btn_Cancel.Location = new System.Drawing.Point(272, 448);
			this.btn_Cancel.Name = "btn_Cancel";
			this.btn_Cancel.Size = new System.Drawing.Size(80, 23);
			this.btn_Cancel.TabIndex = 7;
			this.btn_Cancel.Text = "&Cancel";
			// 
			// btn_Help
			// 
			this.btn_Help.BackColor = objButton;
			this.btn_Help.Location = new System.Drawing.Point(368, 448);
			this.btn_Help.Name = "btn_Help";
			this.btn_Help.Size = new System.Drawing.Size(80, 23);
			this.btn_Help.TabIndex = 8;
			this.btn_Help.Text = "&Help";
			this.btn_Help.Click += new System.EventHandler(this.btn_Help_Click);
			// 
			// CEquationEditorDlg
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(216)), ((System.Byte)(230)), ((System.Byte)(253)));
			this.CancelButton = this.btn_Cancel;
			this.ClientSize = new System.Drawing.Size(464, 484);
			this.Controls.Add(this.label_InstrCaption);
			this.Controls.Add(this.label_Instrument);
			this.Controls.Add(this.btn_Properties);
			this.Controls.Add(this.groupBox_Settings);
			this.Controls.Add(this.label_Equation);
			this.Controls.Add(this.textBox_Equation);
			this.Controls.Add(this.label_Status);
			this.Controls.Add(this.btn_Open);
			this.Controls.Add(this.btn_SaveAs);
			this.Controls.Add(this.checkBox_Send);
			this.Controls.Add(this.btn_OK);
			this.Controls.Add(this.btn_Cancel);
			this.Controls.Add(this.btn_Help);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CEquationEditorDlg";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Equation Editor";
			this.groupBox_Settings.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// The validator of the instrument's family (the base class, which takes any value, for a
		/// model none of them covers), and its default rate and points in the fields.
		/// </summary>
		private void SetInstrument(string p_sInstrName)
		{
			// Null becomes "", so the switch and the later StartsWith call always get a string.
			m_sInstrName = p_sInstrName == null ? "" : p_sInstrName;
			label_Instrument.Text = m_sInstrName;
			// Matching is exact and case-sensitive; any other spelling falls to the default
			// branch.
			switch (m_sInstrName)
			{
				case "AWG710":
					m_objEquValidate = new AWG710EquValidate();
					break;
				case "AWG710B":
					m_objEquValidate = new AWG710BEquValidate();
					break;
				case "AWG610":
					m_objEquValidate = new AWG610EquValidate();
					break;
				case "AWG615":
					m_objEquValidate = new AWG615EquValidate();
					break;
				case "AWG510":
				case "AWG520":
					m_objEquValidate = new AWG5X0EquValidate();
					break;
				case "AWG420":
				case "AWG430":
					m_objEquValidate = new AWG4X0EquValidate();
					break;
				case "AWG2021":
					m_objEquValidate = new AWG2021EquValidate();
					break;
				case "AWG2005":
					m_objEquValidate = new AWG2005EquValidate();
					break;
				case "AFG310":
				case "AFG320":
					m_objEquValidate = new AFG3X0EquValidate();
					break;
				default:
					// The spec lookups fill these zero-initialised objects, and a value still at
					// zero means the name is not in that table. Tourbillon is tested first, so it
					// wins if a name is in both tables.
					TourbillonInstSpec objTourbillon = new TourbillonInstSpec(0, 0);
					IndyShannonInstSpec_Equ objIndyShannon = new IndyShannonInstSpec_Equ(0, 0);
					InstrumentSpec objSpec = new InstrumentSpec();
					objSpec.GetInstSpecForTourbillon(ref objTourbillon, m_sInstrName);
					objSpec.GetInstSpecForIndyShannon(ref objIndyShannon, m_sInstrName);
					if (objTourbillon.StepOne_SR > 0)
						m_objEquValidate = new TourbillonEquValidate(m_sInstrName);
					else if (objIndyShannon.MaxSR > 0)
						m_objEquValidate = new IndyShannonEquValidate(m_sInstrName, m_objMainForm.option6Available);
					else
						m_objEquValidate = new EquValidateUtil();
					break;
			}
			// Each assignment fires textBox_Settings_TextChanged with the new validator already in
			// place. The range is therefore computed once with the old points, then again with the
			// new ones.
			textBox_SamplingRate.Text = m_objEquValidate.FormatValue(m_objEquValidate.GetSamplingRate());
			textBox_Points.Text = m_objEquValidate.GetTotalNumberOfPoints().ToString();
		}

		/// <summary>
		/// The range follows the rate and the points.
		/// </summary>
		private void textBox_Settings_TextChanged(object sender, System.EventArgs e)
		{
			string sErr;
			errorProvider1.SetError((Control)sender, "");
			// The setters store the parsed values in the validator, and the && skips the points
			// when the rate fails. With rate 1e9 and points 1000, the range reads 1E-06; if either
			// value fails to parse, the range is left empty. Messages are dropped here, since only
			// OK shows them.
			if (m_objEquValidate != null && m_objEquValidate.SetSamplingRate(textBox_SamplingRate.Text.Trim(), out sErr)
				&& m_objEquValidate.SetTotalNumberOfPoints(textBox_Points.Text.Trim(), out sErr))
				textBox_Range.Text = (m_objEquValidate.GetTotalNumberOfPoints() / m_objEquValidate.GetSamplingRate()).ToString("G6");
			else
				textBox_Range.Text = "";
		}

		private void textBox_SamplingRate_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// The return value is ignored, so only changes the validator makes to e take effect.
			m_objEquValidate.IsValidKeyPressForSamplingRate(e, textBox_SamplingRate.SelectionStart, textBox_SamplingRate.Text);
		}

		private void textBox_Points_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			m_objEquValidate.IsValidKeyPressForTotalPoints(e, textBox_Points.SelectionStart, textBox_Points.Text);
		}

		private void textBox_Equation_TextChanged(object sender, System.EventArgs e)
		{
			// Editing the equation clears the marks left by a failed compile.
			errorProvider1.SetError(textBox_Equation, "");
			label_Status.Text = "";
		}

		/// <summary>
		/// Opens the waveform properties for this dialog's document and takes up what was changed
		/// there: the instrument (MainForm.InstrName, unless one is connected), the points and the
		/// clock.
		/// </summary>
		private void btn_Properties_Click(object sender, System.EventArgs e)
		{
			// These are snapshots taken before Properties opens, so only values changed there
			// overwrite what the user typed.
			string sInstrName = m_objMainForm.InstrName;
			long nPoints = m_objMainForm.m_nWaveformSize;
			double dbSR = m_objMainForm.m_dbSR;
			m_objMainForm.InvokeWaveformProperties_Ex((ushort)WfmPropPages.WAVEFORM, true, ref m_objDoc, this);
			if (!m_bConnected && m_objMainForm.InstrName != sInstrName)
				SetInstrument(m_objMainForm.InstrName);
			if (m_objMainForm.m_nWaveformSize != nPoints)
				textBox_Points.Text = m_objMainForm.m_nWaveformSize.ToString();
			if (m_objMainForm.m_dbSR != dbSR)
				textBox_SamplingRate.Text = m_objEquValidate.FormatValue(m_objMainForm.m_dbSR);
		}

		private void btn_Open_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog objDlg = new OpenFileDialog();
			objDlg.Filter = "Equation files (*.equ)|*.equ|All files (*.*)|*.*";
			if (objDlg.ShowDialog(this) == DialogResult.OK)
			{
				// The opened file becomes the compile target, so OK later overwrites it with the
				// edited text.
				textBox_Equation.Text = File.ReadAllText(objDlg.FileName);
				m_sEquFile = objDlg.FileName;
			}
			objDlg.Dispose();
		}

		private void btn_SaveAs_Click(object sender, System.EventArgs e)
		{
			SaveFileDialog objDlg = new SaveFileDialog();
			objDlg.Filter = "Equation files (*.equ)|*.equ";
			if (objDlg.ShowDialog(this) == DialogResult.OK)
			{
				// After Save As, OK also writes the equation to this file.
				m_sEquFile = objDlg.FileName;
				File.WriteAllText(m_sEquFile, textBox_Equation.Text);
			}
			objDlg.Dispose();
		}

		private void btn_Help_Click(object sender, System.EventArgs e)
		{
			Help.ShowHelp(this, "ArbExpress.chm");
		}

		/// <summary>
		/// Marks and focuses the field only on failure. Because it returns the validity, the chain
		/// in OK stops at the first failing check.
		/// </summary>
		private bool Check(Control p_objField, bool p_bValid, string p_sErr)
		{
			if (!p_bValid)
			{
				errorProvider1.SetError(p_objField, p_sErr);
				p_objField.Focus();
			}
			return p_bValid;
		}

		/// <summary>
		/// Checks rate, points and range, compiles the equation file into the document's last
		/// series, sends it when asked, and closes with OK. A compile error is
		/// shown with its line, which is selected in the text.
		/// </summary>
		private void btn_OK_Click(object sender, System.EventArgs e)
		{
			string sErr;
			errorProvider1.Clear();
			label_Status.Text = "";
			EquValidateUtil objV = m_objEquValidate;
			// Each Set parses into the validator and the matching Is*Valid checks its limits, in
			// the order rate, points, range. The range is points over rate written with "R" so
			// that it parses back to the same double. For example, 1000 / 1e9 gives "1E-06". Range
			// errors are shown on the read-only range box.
			if (!Check(textBox_SamplingRate, objV.SetSamplingRate(textBox_SamplingRate.Text.Trim(), out sErr), sErr)
				|| !Check(textBox_SamplingRate, objV.IsSamplingRateValid(out sErr), sErr)
				|| !Check(textBox_Points, objV.SetTotalNumberOfPoints(textBox_Points.Text.Trim(), out sErr), sErr)
				|| !Check(textBox_Points, objV.IsTotalNumberOfPointsValid(out sErr), sErr)
				|| !Check(textBox_Range, objV.SetRange((objV.GetTotalNumberOfPoints() / objV.GetSamplingRate()).ToString("R"), out sErr), sErr)
				|| !Check(textBox_Range, objV.IsRangeValid(out sErr), sErr))
				return;
			// The arrays are sized from the validated point count, which is cast to int.
			int nPoints = (int)objV.GetTotalNumberOfPoints();
			double dbSR = objV.GetSamplingRate();
			double[] dbData = new double[nPoints];
			int[] nMarker1 = new int[nPoints];
			int[] nMarker2 = new int[nPoints];
			int nErrCode = 0;
			int nLine = 0;
			try
			{
				// The current editor text is written before compiling, so the compile always reads
				// what is shown.
				File.WriteAllText(m_sEquFile, textBox_Equation.Text);
				// The compile fills the data and the two marker arrays, and returns an error code
				// and a line through the ref arguments.
				int nRet = new ArbEquInterface().WaveformEqu(0, new StringBuilder(m_sEquFile), dbSR, nPoints, dbData, nMarker1, nMarker2, ref nErrCode, ref nLine);
				// Either a nonzero return or a nonzero error code counts as failure; the error
				// code is shown in preference to the return value.
				if (nRet != 0 || nErrCode != 0)
				{
					ShowCompileError(nErrCode != 0 ? nErrCode : nRet, nLine);
					return;
				}
			}
			catch (Exception objExc)
			{
				// A failure while writing the file or making the call keeps the dialog open, with
				// the message in the status line.
				label_Status.Text = objExc.Message;
				return;
			}

			WaveformSeries objSeries = (WaveformSeries)m_objDoc.WfmSeriesList[m_objDoc.WfmSeriesList.Count - 1];
			objSeries.SetWaveformData(dbData, nMarker1, nMarker2);
			// Data first, then the struct built from rate and points, then the rate.
			objSeries.CreateWFM2Struct(dbSR, nPoints, 0);
			objSeries.SetSamplingRate(dbSR);
			try
			{
				// If the ID lookup or the conversion throws, the exception is swallowed and
				// InstrumentID keeps its previous value.
				objSeries.InstrumentID = Convert.ToInt32(new Utils().GetIDFromInstrument(m_sInstrName));
			}
			catch
			{
			}
			// The document is changed only after a successful compile.
			m_objDoc.SetWaveformSize(nPoints);
			m_objDoc.SetWaveformSamplingRate(dbSR);
			if (checkBox_Send.Checked && m_bConnected)
				SendToInstrument(objSeries);
			// Setting DialogResult closes the modal dialog with OK.
			this.DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Saves the waveform in the file type of the instrument (.tfw for the AFG3000 table, .csv
		/// for an MDO) and sends it to channel 1 of the connected instrument through
		/// MainForm.SendWaveform. The save writes what the window shows, so the window is loaded
		/// first.
		/// </summary>
		private void SendToInstrument(WaveformSeries p_objSeries)
		{
			if (m_objEquValidate is TourbillonEquValidate)
				p_objSeries.SetFilePath(Path.ChangeExtension(p_objSeries.m_sFilePath, m_sInstrName.StartsWith("MDO") ? "csv" : "tfw"));
			m_objDoc.UpdateAllViews_EX();
			m_objDoc.LoadWaveform();
			// The second argument is true only for AWG2021 and AWG2005.
			m_objDoc.SaveDocument(m_objDoc.WfmSeriesList.Count - 1, m_sInstrName == "AWG2021" || m_sInstrName == "AWG2005");
			m_objMainForm.FromEquEditor = true;
			m_objMainForm.SendWaveform(p_objSeries.m_sFilePath, p_objSeries.Amplitude, p_objSeries.Offset);
		}

		/// <summary>
		/// Names the error and its line (1-based; 0 for the file as a whole) and selects the line.
		/// </summary>
		private void ShowCompileError(int p_nErrCode, int p_nLine)
		{
			string sErr = "Error " + p_nErrCode.ToString() + " in the equation, line " + p_nLine.ToString();
			label_Status.Text = sErr;
			errorProvider1.SetError(textBox_Equation, sErr);
			string[] aLines = textBox_Equation.Text.Split('\n');
			if (p_nLine < 1 || p_nLine > aLines.Length)
				return;
			int nStart = 0;
			for (int i = 0; i < p_nLine - 1; i++)
				nStart += aLines[i].Length + 1;
			textBox_Equation.Focus();
			textBox_Equation.Select(nStart, aLines[p_nLine - 1].TrimEnd('\r').Length);
		}
	}
}
